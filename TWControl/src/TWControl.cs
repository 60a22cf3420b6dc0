/*
 * Serves as a WinForms user control base that stores communication settings (port, device, comm
 * frame, I2C address, password enable, record mode) and raises a matching event each time one of
 * them is set through its property. It converts register values between hex bytes, hex strings,
 * decimal strings, lookup-based custom formats and MSA formats, with the MSA methods calling each
 * other and a native driver. Native calls write their status into the shared ByteArr_Error buffer,
 * which ErrorcodeControl turns into a message box. It also owner-draws tooltips in a configurable
 * font and colour, and the constructor loads a static test configuration from XML until one load
 * succeeds.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO;

using eDriver_IO;
using Customize_Format_Center;
using Utility;

namespace TWControl
{
    public partial class TWControl : UserControl
    {
        /// <summary>
        /// Backing fields for Default_Port, Default_Dev and I2C_Addr; assigning them directly skips
        /// the change events that the properties raise.
        /// </summary>
        private int int_default_port = 31;
        private int int_default_dev = 1;
        private int int_i2c = 0xA0;

        /// <summary>
        /// Static, so one setting covers every instance; while true, the Bl_EN_PW getter reports
        /// false whatever value was stored.
        /// </summary>
        private static bool isGUICustomerMode = false;
        public static bool IsGUICustomerMode
        {
            set
            {
                isGUICustomerMode = value;
            }
            get
            {
                return isGUICustomerMode;
            }
        }

        /// <summary>
        /// ReadTestConfigFile sets this to false when the config file is missing or reading it
        /// throws; nothing in this class sets it to true.
        /// </summary>
        private bool isGUITestMode = false;
        public bool IsGUITestMode
        {
            set
            {
                isGUITestMode = value;
            }
            get
            {
                return isGUITestMode;
            }
        }

        /// <summary>
        /// Starts as ten null entries; SetCommand replaces the reference rather than copying into
        /// it.
        /// </summary>
        private string[] strarrcommand = new string[10];

        private bool bl_EN_PW = false;
        public bool Bl_EN_PW
        {
            set
            {
                bl_EN_PW = value;
            }
            get
            {
                // Customer mode only masks the stored value; the setter still stores it, so
                // clearing customer mode shows the earlier setting again.
                if (IsGUICustomerMode == true)
                    return false;
                else
                    return bl_EN_PW;
            }
        }

        /// <summary>
        /// RecordMode wraps Bl_EN_Records; writing this field directly raises no RecordModeChanged.
        /// </summary>
        public bool Bl_EN_Records = false;
        public bool Bl_EN_Multi_Instance = false;

        public bool bl_use_global_comm_frame = false;
        /// <summary>
        /// Backing field for Comm_Frame.
        /// </summary>
        int int_comm_frame = 0;

        public bool bl_use_global_i2c_addr = false;

        public string str_port_setting = "";
        public string str_dev_setting = "";
        public string str_i2c_setting = "";

        /// <summary>
        /// Passed as an out argument to each native call, so after the call the field holds
        /// whatever array the call assigned; the Length passed as capacity is read before the call.
        /// </summary>
        public byte[] ByteArr_Error = new byte[200];

        /// <summary>
        /// Keeps more than one error box from being open at a time: set before MessageBox.Show and
        /// cleared only when Show returns OK, so while it stays true later errors show nothing.
        /// </summary>
        bool bl_messagebox = false;

        /// <summary>
        /// Created in the constructor and disposed in TWControl_Disposed; ft_tt and clr_tt are read
        /// again each time a tooltip is sized and drawn.
        /// </summary>
        public ToolTip tt = null;
        public Font ft_tt = new Font("Tahoma", 12, FontStyle.Bold);
        public Color clr_tt = Color.Black;

        public bool Bl_First_Load = true;

        #region "Event Handle and Procedure"

        /// <summary>
        /// Each settings event below is raised by its property setter after the new value is
        /// stored, so handlers see the new value; handlers run synchronously on the setter's
        /// thread.
        /// </summary>
        public event PortChangedEvent PortChanged;
        public delegate void PortChangedEvent();

        public event DevChangedEvent DevChanged;
        public delegate void DevChangedEvent();

        public event CommFrameChangedEvent CommFrameChanged;
        public delegate void CommFrameChangedEvent();

        public event I2CAddrChangedEvent I2CChanged;
        public delegate void I2CAddrChangedEvent();

        public event ENPWChangedEvent ENPWChanged;
        public delegate void ENPWChangedEvent();

        /// <summary>
        /// Handlers get the same array reference that SetCommand stored, not a copy.
        /// </summary>
        public event RecordEvnet CommandRecord;
        public delegate void RecordEvnet(string[] strarr_command);

        public event RecordChangedEvent RecordModeChanged;
        public delegate void RecordChangedEvent();

        public event USBChangedEvent USBChanged;
        /// <summary>
        /// Raised only from USBIsChanged, which forwards its two arguments unchanged.
        /// </summary>
        public delegate void USBChangedEvent(int selected_index, int selected_addr);

        public enum Module
        {
            BOA,
            SFP,
            SFP_PLUS,
            SFP_PLUS_GENERIC,
            CFP,
            CXP,
            QSFP,
            QSFP28,
            XFP,
            AOC,
            MSA
        }

        /// <summary>
        /// The setter raises PortChanged even when the value is the same as before.
        /// </summary>
        public int Default_Port
        {
            set
            {
                int_default_port = value;
                if (PortChanged != null)
                { PortChanged(); }
            }
            get
            {
                return int_default_port;
            }
        }

        public int Default_Dev
        {
            set
            {
                int_default_dev = value;
                if (DevChanged != null)
                { DevChanged(); }
            }
            get
            {
                return int_default_dev;
            }
        }

        public int Comm_Frame
        {
            set
            {
                int_comm_frame = value;
                if (CommFrameChanged != null)
                { CommFrameChanged(); }
            }
            get
            {
                return int_comm_frame;
            }
        }

        public int I2C_Addr
        {
            set
            {
                int_i2c = value;
                if (I2CChanged != null)
                { I2CChanged(); }
            }
            get
            {
                return int_i2c;
            }
        }

        /// <summary>
        /// Goes through Bl_EN_PW, so in customer mode the getter returns false even right after
        /// true is set; ENPWChanged fires regardless.
        /// </summary>
        public bool ENPW
        {
            set
            {
                Bl_EN_PW = value;
                if (ENPWChanged != null)
                { ENPWChanged(); }
            }
            get
            {
                return Bl_EN_PW;
            }
        }

        /// <summary>
        /// Replaces the command array and passes that same reference to CommandRecord handlers.
        /// </summary>
        public string[] SetCommand
        {
            set
            {
                strarrcommand = value;
                if (CommandRecord != null)
                { CommandRecord(strarrcommand); }
            }

            get
            {
                return strarrcommand;
            }
        }

        /// <summary>
        /// Stores into Bl_EN_Records and then raises RecordModeChanged.
        /// </summary>
        public bool RecordMode
        {
            set
            {
                Bl_EN_Records = value;
                if (RecordModeChanged != null)
                { RecordModeChanged(); }
            }

            get
            {
                return Bl_EN_Records;
            }
        }

        /// <summary>
        /// Raises USBChanged for callers that learned of a USB change elsewhere; it does nothing
        /// when there are no subscribers.
        /// </summary>
        public void USBIsChanged(int selected_index, int selected_addr)
        {
            if (USBChanged != null)
            { USBChanged(selected_index, selected_addr); }

        }

        #endregion

        #region "Customize Format"

        /// <summary>
        /// Only hex strings of up to four characters, e.g. "01F4", are looked up; longer input
        /// shows a warning and returns "". A null str_hexdata throws on Length.
        /// </summary>
        public string HEXString_To_CustomizeFormatString(string str_format_word, string str_hexdata)
        {
            string str_formatdata = "";

            if (str_hexdata.Length <= 4)
            {
                str_formatdata = Cls_Customize_Format_Center.FindFormatdata(str_format_word, str_hexdata);
            }
            else
            {
                MessageBox.Show("hex data: 0x" + str_hexdata + " is more than 4 bytes ", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            return str_formatdata;
        }

        /// <summary>
        /// Builds uppercase two-digit hex per byte: {0x01,0xF4} with start 0, count 2 gives "01F4".
        /// Three or more bytes give six or more characters, which
        /// HEXString_To_CustomizeFormatString rejects with its own warning.
        /// </summary>
        public string HEXBytes_To_CustomizeFormatString(string str_format_word, byte[] byarr_hexdata, int int_startbyte, int int_bytecount)
        {
            string str_formatdata = "";
            string str_hexdata = "";

            if (byarr_hexdata.Length >= int_startbyte + int_bytecount)
            {
                for (int i = int_startbyte; i < int_startbyte + int_bytecount; i++)
                {
                    str_hexdata += byarr_hexdata[i].ToString("X2");
                }
                str_formatdata = HEXString_To_CustomizeFormatString(str_format_word, str_hexdata);
            }
            else
            {
                MessageBox.Show("byte array length :" + byarr_hexdata.Length.ToString() + "should be larger than start byte: " + int_startbyte.ToString() + "+ byte count: " + int_bytecount.ToString(), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            return str_formatdata;
        }

        /// <summary>
        /// A parse failure shows the exception text and leaves -1, so the result is ""; negative
        /// input also returns "" silently. Accepted values are 0 to 65534: 500 becomes lowercase
        /// unpadded "1f4" before lookup, and 65535 itself is rejected.
        /// </summary>
        public string DECString_To_CustomizeFormatString(string str_format_word, string str_decdata)
        {
            string str_formatdata = "";
            int int_decdata = -1;

            try
            {
                int_decdata = Convert.ToInt32(str_decdata);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            if (int_decdata >= 0)
            {
                if (int_decdata < 65535)
                {
                    string str_hexdata = Convert.ToString(int_decdata, 16);
                    str_formatdata = HEXString_To_CustomizeFormatString(str_format_word, str_hexdata);
                }
                else
                {
                    MessageBox.Show("dec data: " + str_decdata + " is larger than 65535 (0xFFFF).", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }

            return str_formatdata;
        }

        /// <summary>
        /// An empty result is treated as "no data" by the two callers below.
        /// </summary>
        public string CustomizeFormatString_To_HEXString(string str_format_word, string str_formatdata)
        {
            string str_hexdata = "";
            str_hexdata = Cls_Customize_Format_Center.FindHEXdata(str_format_word, str_formatdata);
            return str_hexdata;
        }

        /// <summary>
        /// Hex longer than two characters is padded to four and split: "1F4" gives "01F4" and
        /// {0x01,0xF4}; "A" gives "0A" and {0x0A}. Only the first four characters are used, and ""
        /// yields null.
        /// </summary>
        public byte[] CustomizeFormatString_To_HEXBytes(string str_format_word, string str_formatdata)
        {
            byte[] byarr_hexdata = null;
            string str_hexdata = CustomizeFormatString_To_HEXString(str_format_word, str_formatdata);

            if (str_hexdata != "")
            {
                if (str_hexdata.Length > 2)
                {
                    str_hexdata = str_hexdata.PadLeft(4, '0');
                    byarr_hexdata = new byte[2];
                    byarr_hexdata[0] = Convert.ToByte(Convert.ToInt32(str_hexdata.Substring(0, 2), 16));
                    byarr_hexdata[1] = Convert.ToByte(Convert.ToInt32(str_hexdata.Substring(2, 2), 16));
                }
                else
                {
                    str_hexdata = str_hexdata.PadLeft(2, '0');
                    byarr_hexdata = new byte[1];
                    byarr_hexdata[0] = Convert.ToByte(Convert.ToInt32(str_hexdata.Substring(0, 2), 16));
                }
            }

            return byarr_hexdata;
        }

        /// <summary>
        /// Parses the looked-up hex as base 16, e.g. "1F4" gives "500"; an empty lookup gives "".
        /// </summary>
        public string CustomizeFormatString_To_DECString(string str_format_word, string str_formatdata)
        {
            string str_decdata = "";
            string str_hexdata = CustomizeFormatString_To_HEXString(str_format_word, str_formatdata);
            if (str_hexdata != "")
                str_decdata = Convert.ToInt32(str_hexdata, 16).ToString();
            return str_decdata;
        }

        #endregion

        #region "MSA Format"

        /// <summary>
        /// A format word containing "hex" (any case) just concatenates bytes as hex, stopping early
        /// at the array end; a null array throws on that path. Otherwise the format word is turned
        /// into single bytes (characters above 0xFF throw) and sent to the native formatter. A null
        /// array on that path returns "" with no message.
        /// </summary>
        public string HEXBytes_To_MSAFormatString(string str_msa_format_word, byte[] byarr_hexdata, int int_startbyte, int int_bytecount)
        {
            string str_msadata = "";

            if (str_msa_format_word.IndexOf("hex", StringComparison.OrdinalIgnoreCase) != -1)
            {
                for (int i = int_startbyte; i < int_startbyte + int_bytecount && i < byarr_hexdata.Length; i++)
                {
                    str_msadata += byarr_hexdata[i].ToString("X2");
                }
            }
            else
            {
                byte[] byarr_format_word = new byte[str_msa_format_word.Length];
                for (int i = 0; i < str_msa_format_word.Length; i++)
                {
                    byarr_format_word[i] = Convert.ToByte(str_msa_format_word[i]);
                }

                if (byarr_hexdata != null)
                {
                    if (byarr_hexdata.Length >= int_startbyte + int_bytecount)
                    {
                        byte[] byarr_data = new byte[int_bytecount];
                        for (int i = 0; i < int_bytecount; i++)
                        {
                            byarr_data[i] = byarr_hexdata[int_startbyte + i];
                        }

                        // A single byte is widened to two with a zero high byte, {0x7F} becoming
                        // {0x00,0x7F}, so the native formatter always gets at least two bytes.
                        if (byarr_data.Length == 1)
                        {
                            byte[] byarr_single = byarr_data;
                            byarr_data = new byte[2];
                            byarr_data[0] = 0;
                            byarr_data[1] = byarr_single[0];
                        }

                        // Sized at 20 bytes for the capacity argument; the loop below reads
                        // whatever array the native call assigns to the out parameter.
                        byte[] byarr_msadata = new byte[20];
                        int int_result = Cls_edriver_mem_dll.Edriver_MSA_Format(byarr_format_word, byarr_data, out byarr_msadata, byarr_msadata.Length, out ByteArr_Error, ByteArr_Error.Length);
                        // Status 1 means success; any other code shows a message through
                        // ErrorcodeControl, and the result stays "".
                        ErrorcodeControl("HEXBytes_To_MSAFormatString ", int_result, ByteArr_Error);

                        if (int_result == 1)
                        {
                            for (int i = 0; i < byarr_msadata.Length; i++)
                            {
                                str_msadata += Convert.ToChar(byarr_msadata[i]).ToString();
                            }
                            // Removes only trailing NULs that pad the fixed output buffer; NULs in
                            // the middle remain.
                            str_msadata = str_msadata.TrimEnd('\0');
                        }
                    }
                    else
                    {
                        MessageBox.Show("byte array length :" + byarr_hexdata.Length.ToString() + "should be larger than start byte: " + int_startbyte.ToString() + "+ byte count: " + int_bytecount.ToString(), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
            }

            return str_msadata;
        }

        /// <summary>
        /// If the data format word lacks "hex", str_data is parsed by MSAFormatString_To_HEXBytes
        /// using str_msa_format_word. Otherwise it is read as hex: for one byte "F" gives "0F" and
        /// "ABC" gives "AB"; for two bytes "1F4" gives {0x01,0xF4}. Any other count leaves a
        /// zero-filled array, and non-hex characters throw FormatException.
        /// </summary>
        public string DataString_To_MSAFormatString(string str_data_format_word, string str_msa_format_word, string str_data, int int_bytecount)
        {
            string str_msadata = "";
            byte[] byarr_hexdata = null;

            if (str_data_format_word.IndexOf("hex", StringComparison.OrdinalIgnoreCase) == -1)
            {
                byarr_hexdata = MSAFormatString_To_HEXBytes(str_msa_format_word, str_data, int_bytecount);
            }
            else
            {
                byarr_hexdata = new byte[int_bytecount];
                if (int_bytecount == 1)
                {
                    if (str_data.Length < 2)
                        str_data = str_data.PadLeft(2, '0');
                    else if (str_data.Length > 2)
                        str_data = str_data.Substring(0, 2);

                    byarr_hexdata[0] = Convert.ToByte(Convert.ToInt32(str_data.Substring(0, 2), 16));
                }
                else if (int_bytecount == 2)
                {
                    if (str_data.Length < 4)
                        str_data = str_data.PadLeft(4, '0');
                    else if (str_data.Length > 4)
                        str_data = str_data.Substring(0, 4);

                    byarr_hexdata[0] = Convert.ToByte(Convert.ToInt32(str_data.Substring(0, 2), 16));
                    byarr_hexdata[1] = Convert.ToByte(Convert.ToInt32(str_data.Substring(2, 2), 16));
                }
            }

            if (byarr_hexdata != null)
            {
                // The bytes from either branch are then rendered in the MSA format.
                str_msadata = HEXBytes_To_MSAFormatString(str_msa_format_word, byarr_hexdata, 0, byarr_hexdata.Length);
            }

            return str_msadata;
        }

        /// <summary>
        /// The hex branch pads or truncates to two or four characters, like
        /// DataString_To_MSAFormatString. The other branch sends the format word and text to the
        /// native converter, which fills a two-byte result. One byte takes the low (second) byte,
        /// two bytes return the result array itself, other counts give zeros, and a failed
        /// conversion returns null.
        /// </summary>
        public byte[] MSAFormatString_To_HEXBytes(string str_msa_format_word, string str_msadata, int int_bytecount)
        {
            byte[] byarr_hexdata = null;

            if (str_msa_format_word.IndexOf("hex", StringComparison.OrdinalIgnoreCase) != -1)
            {
                byarr_hexdata = new byte[int_bytecount];
                if (int_bytecount == 1)
                {
                    if (str_msadata.Length < 2)
                        str_msadata = str_msadata.PadLeft(2, '0');
                    else if (str_msadata.Length > 2)
                        str_msadata = str_msadata.Substring(0, 2);

                    byarr_hexdata[0] = Convert.ToByte(Convert.ToInt32(str_msadata.Substring(0, 2), 16));
                }
                else if (int_bytecount == 2)
                {
                    if (str_msadata.Length < 4)
                        str_msadata = str_msadata.PadLeft(4, '0');
                    else if (str_msadata.Length > 4)
                        str_msadata = str_msadata.Substring(0, 4);

                    byarr_hexdata[0] = Convert.ToByte(Convert.ToInt32(str_msadata.Substring(0, 2), 16));
                    byarr_hexdata[1] = Convert.ToByte(Convert.ToInt32(str_msadata.Substring(2, 2), 16));
                }
            }
            else
            {
                byte[] byarr_format_word = new byte[str_msa_format_word.Length];
                for (int i = 0; i < str_msa_format_word.Length; i++)
                {
                    byarr_format_word[i] = Convert.ToByte(str_msa_format_word[i]);
                }

                byte[] byarr_msadata = new byte[str_msadata.Length];
                for (int i = 0; i < byarr_msadata.Length; i++)
                {
                    byarr_msadata[i] = Convert.ToByte(str_msadata[i]);
                }

                byte[] byarr_result = new byte[2];
                int int_result = Cls_edriver_mem_dll.Edriver_MSA_Convert(byarr_format_word, byarr_msadata, out byarr_result, byarr_result.Length, out ByteArr_Error, ByteArr_Error.Length);
                ErrorcodeControl("Convert ", int_result, ByteArr_Error);

                if (int_result == 1)
                {
                    byarr_hexdata = new byte[int_bytecount];
                    if (int_bytecount == 1)
                    {
                        byarr_hexdata[0] = byarr_result[1];
                    }
                    else if (int_bytecount == 2)
                    {
                        byarr_hexdata = byarr_result;
                    }
                }
            }

            return byarr_hexdata;
        }

        /// <summary>
        /// Parses the MSA text into bytes and then writes them in the data format: a "hex" word
        /// gives uppercase hex such as "01F4", and any other word goes back through
        /// HEXBytes_To_MSAFormatString. A failed parse returns "".
        /// </summary>
        public string MSAFormatString_To_DataString(string str_msa_format_word, string str_data_format_word, string str_msadata, int int_bytecount)
        {
            string str_data = "";
            byte[] byarr_hexdata = null;

            byarr_hexdata = MSAFormatString_To_HEXBytes(str_msa_format_word, str_msadata, int_bytecount);

            if (byarr_hexdata == null)
            {
                return str_data;
            }

            if (str_data_format_word.IndexOf("hex", StringComparison.OrdinalIgnoreCase) != -1)
            {
                for (int i = 0; i < byarr_hexdata.Length; i++)
                {
                    str_data += byarr_hexdata[i].ToString("X2");
                }
            }
            else
            {
                str_data = HEXBytes_To_MSAFormatString(str_data_format_word, byarr_hexdata, 0, byarr_hexdata.Length);
            }

            return str_data;
        }

        #endregion

        #region "Progressbar"
        /// <summary>
        /// Doing and Done only raise these events; any progress display belongs to the subscribers.
        /// </summary>
        public event DoingEvent IsDoing;
        public delegate void DoingEvent(string text);

        public event DoneEvent IsDone;
        public delegate void DoneEvent();


        public void Doing(string text)
        {
            if(IsDoing!=null)
            {IsDoing(text);}

        }

        public void Done()
        {
            if(IsDone!=null)
            {IsDone();}
        }

        #endregion

        #region "Error Control"

        /// <summary>
        /// A status of 1 is success and shows nothing; otherwise the modal box blocks until it is
        /// dismissed.
        /// </summary>
        public void ErrorcodeControl(string message, int i, byte[] error)
        {
            if (i != 1 && bl_messagebox == false)
            {
                bl_messagebox = true;
                if (MessageBox.Show(message + " " + ErrorMessage(error), "Message", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) == DialogResult.OK)
                {
                    bl_messagebox = false;
                }
            }
        }

        /// <summary>
        /// Maps each byte to the character with that code point and stops right after appending the
        /// first zero byte, so the NUL is kept. For example, {0x41,0x42,0x00} gives "AB\0" followed
        /// by two spaces. Without a zero, the whole buffer is converted.
        /// </summary>
        public string ErrorMessage(byte[] error)
        {
            string str_error = "";

            for (int i = 0; i < error.Length; i++)
            {
                str_error += System.Char.ConvertFromUtf32(System.Convert.ToInt32(error[i].ToString()));
                if (str_error[i] == 0)
                {
                    break;
                }
            }
            str_error += "  ";

            return str_error;

        }

        #endregion

        #region "ToolTip"

        /// <summary>
        /// Sizes the owner-drawn tooltip to the text as measured in ft_tt on this control's
        /// graphics, so the larger font is not clipped.
        /// </summary>
        private void tt_Popup(Object sender, PopupEventArgs e)
        {
            Control c = e.AssociatedControl;
            Graphics g= CreateGraphics();
            string text = this.tt.GetToolTip(e.AssociatedControl);
            e.ToolTipSize = new Size(Convert.ToInt32(g.MeasureString(text, ft_tt).Width), Convert.ToInt32(g.MeasureString(text, ft_tt).Height));
        }

        /// <summary>
        /// Uses the default background and border, then draws the text at the top-left of the
        /// bounds in clr_tt.
        /// </summary>
        private void tt_Draw(Object sender, DrawToolTipEventArgs e)
        {
            string text = e.ToolTipText;
            SolidBrush bb = new SolidBrush(clr_tt);
            e.DrawBackground();
            e.DrawBorder();
            e.Graphics.DrawString(text, ft_tt, bb, e.Bounds.Location);
        }

        #endregion 

        #region "TestConfiguration.xml"
        /// <summary>
        /// Repeats the designer's colour and scaling, wires the owner-drawn tooltip with 500 ms
        /// delays and 20 s visibility, and reads the test configuration last.
        /// </summary>
        public TWControl()
        {
            
            InitializeComponent();
            
            this.BackColor = Color.White;

            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;

            this.Disposed += new EventHandler(TWControl_Disposed);

            tt = new ToolTip();
            tt.OwnerDraw = true;
            tt.Popup += new PopupEventHandler(tt_Popup);
            tt.Draw += new DrawToolTipEventHandler(tt_Draw);
            tt.AutomaticDelay = 500; 
            tt.InitialDelay = 500;
            tt.ReshowDelay = 500;
            tt.AutoPopDelay = 20000;

            ReadTestConfigFile();
        }

        /// <summary>
        /// Disposes the tooltip created in the constructor when the control is disposed.
        /// </summary>
        private void TWControl_Disposed(object sender, EventArgs e)
        {
            if (tt != null)
            {
                tt.Dispose();
            }
        }

        /// <summary>
        /// Static and shared by every instance; once a load succeeds, later controls reuse it and
        /// do not read the file again.
        /// </summary>
        public static TestConfiguration TestConfig;

        /// <summary>
        /// Returns at once if a configuration is already loaded. It looks for "Unit
        /// Test/TestConfig.xml" under GlobalPaths.DataFolderFullPath, and a missing file turns test
        /// mode off. A deserialization error is only written to the console, leaving TestConfig
        /// null so the next control retries, while other exceptions also turn test mode off.
        /// </summary>
        private void ReadTestConfigFile()
        {
            try
            {
                if (TestConfig != null) return;
                string MyPath = System.IO.Path.Combine(GlobalPaths.DataFolderFullPath, "Unit Test", "TestConfig.xml");

                if (!System.IO.File.Exists(MyPath))
                {
                    IsGUITestMode = false;
                    return;
                }

                XmlSerializer mySerializer = new XmlSerializer(typeof(TestConfiguration));

                using (StreamReader reader = new StreamReader(MyPath))
                {
                    try
                    {
                        TestConfig = (TestConfiguration)mySerializer.Deserialize(reader);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                IsGUITestMode = false;
                Console.WriteLine(ex.ToString());
            }
        }

        #endregion
    }
}

/*
 * Shows DOM readings as a row of WPF slider bars hosted in Windows Forms, one bar per
 * comma-separated name in DOM_Name. On the first Load, LoadItems builds the bars from Range and,
 * when all five Str_DOM_ strings are set, gives each bar tooltips naming its device, frame and
 * register addresses in hex. ReadValue asks the eDriver library for every row's four thresholds
 * and, only if that succeeds, for the live values, and draws both onto the bars. The I2CChanged
 * and CommFrameChanged handlers rebuild the tooltips. DOM_Name, Range and the address strings must
 * be set before the control first loads.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Resources;
using TWControl;
using System.Drawing;
using System.Windows.Forms.Integration;
using System.Windows.Controls;

using eDriver_IO;


namespace DOM
{
    /// <summary>
    /// Each row is a Sliders bar inside its own ElementHost; BarArr and EHArr share the row index,
    /// and int_row_num bounds the row loops.
    /// </summary>
    public class DOM_Bar : TWControl.TWControl
    {
        #region "Constructor"
        public DOM_Bar()
        {
            InitializeComponent();

            // User painting with double buffering and repainting on resize, and a transparent back
            // color is allowed.
            SetStyle(ControlStyles.UserPaint |
                        ControlStyles.AllPaintingInWmPaint |
                        ControlStyles.ResizeRedraw |
                        ControlStyles.Selectable |
                        ControlStyles.SupportsTransparentBackColor |
                        ControlStyles.OptimizedDoubleBuffer, true);

            this.Disposed += new EventHandler(DOM_Bar_Disposed);

            this.I2CChanged += new I2CAddrChangedEvent(DOM_Bar_I2CChanged);//2012.11.30

            this.CommFrameChanged += new CommFrameChangedEvent(DOM_Bar_CommFrameChanged);
        }


        #endregion

        #region "CommFrameChanged"
        /// <summary>
        /// Rebuilds every bar's tooltips using each row's own device address from Str_DOM_Dev and
        /// the single Comm_Frame value for all rows; it also re-splits dev, th, val and attrib into
        /// the shared fields.
        /// </summary>
        private void DOM_Bar_CommFrameChanged()
        {
            // If any of the five strings is empty, the tooltips keep their previous text.
            if (Str_DOM_Dev != "" && Str_DOM_Comm_Frame != "" &&
                Str_DOM_TH_Addr != "" && Str_DOM_Val_Addr != "" &&
                Str_DOM_Attrib != "")
            {
                dev = Str_DOM_Dev.Split(','); string temp0;
                th = Str_DOM_TH_Addr.Split(','); string temp1, temp2, temp3, temp4;
                val = Str_DOM_Val_Addr.Split(',');
                attrib = Str_DOM_Attrib.Split(',');

                for (int row = 0; row < int_row_num; row++)
                {
                    // BarArr stays null until LoadItems has built the bars, so a change before the
                    // first load updates nothing.
                    if (BarArr != null && BarArr[row] != null && 
                        dev != null && th != null && val != null)
                    {
                        // Parsing as hex and printing back normalises the text: "0a0" or "0xa0"
                        // both become "I2C: 0xA0".
                        temp0 = "I2C: 0x" + Convert.ToString(
                                Convert.ToInt32(dev[row], 16), 16).ToUpper();
                        temp1 = "Comm_Frame: 0x" + Convert.ToString(
                                Comm_Frame, 16).ToUpper();
                        // th holds four addresses per row in the order alarm low, warn low, warn
                        // high, alarm high, so row 1 reads th[4] to th[7]; this order matches
                        // DisplayThreshold.
                        temp2 = "Addr: 0x" + Convert.ToString(
                                Convert.ToInt32(th[row * 4], 16), 16).ToUpper();
                        temp3 = "Addr: 0x" + Convert.ToString(
                                Convert.ToInt32(th[row * 4 + 1], 16), 16).ToUpper();
                        temp4 = "Addr: 0x" + Convert.ToString(
                               Convert.ToInt32(th[row * 4 + 2], 16), 16).ToUpper();
                        string temp13 = "Addr: 0x" + Convert.ToString(
                               Convert.ToInt32(th[row * 4 + 3], 16), 16).ToUpper();
                        string temp14 = "Addr: 0x" + Convert.ToString(
                               Convert.ToInt32(val[row], 16), 16).ToUpper();

                        // A tooltip reads like "I2C: 0xA0 , Comm_Frame: 0x2 , Addr: 0x0".
                        BarArr[row].Alrm_L_Tt = temp0 + " , " + temp1 + " , " + temp2; 
                        BarArr[row].Alrm_H_Tt = temp0 + " , " + temp1 + " , " + temp13; 
                        BarArr[row].Wrn_H_Tt = temp0 + " , " + temp1 + " , " + temp4; 
                        BarArr[row].Wrn_L_Tt = temp0 + " , " + temp1 + " , " + temp3;
                        BarArr[row].Value_Tt = temp0 + " , " + temp1 + " , " + temp14;
                    }
                }
            }
        }
        #endregion

        #region "I2CChanged"
        /// <summary>
        /// Mirror of the frame handler: the single I2C_Addr value is used for all rows, while the
        /// frame comes from each row's entry in Str_DOM_Comm_Frame.
        /// </summary>
        private void DOM_Bar_I2CChanged()
        {
            if (Str_DOM_Dev != "" && Str_DOM_Comm_Frame != "" &&
                Str_DOM_TH_Addr != "" && Str_DOM_Val_Addr != "" &&
                Str_DOM_Attrib != "")
            {
                comm = Str_DOM_Comm_Frame.Split(','); string temp1;
                th = Str_DOM_TH_Addr.Split(','); string temp2, temp3, temp4;
                val = Str_DOM_Val_Addr.Split(',');
                attrib = Str_DOM_Attrib.Split(',');

                for (int row = 0; row < int_row_num; row++)
                {
                    // dev is not split here, so this guard passes only after LoadItems or the
                    // frame handler has filled it.
                    if (BarArr != null && BarArr[row] != null && 
                        dev != null && comm != null && th != null && val != null)
                    {
                        temp1 = "I2C: 0x" + Convert.ToString(
                                I2C_Addr, 16).ToUpper();
                        string temp0 = "Comm_Frame: 0x" + Convert.ToString(
                                Convert.ToInt32(comm[row], 16), 16).ToUpper();
                        temp2 = "Addr: 0x" + Convert.ToString(
                                Convert.ToInt32(th[row * 4], 16), 16).ToUpper();
                        temp3 = "Addr: 0x" + Convert.ToString(
                                Convert.ToInt32(th[row * 4 + 1], 16), 16).ToUpper();
                        temp4 = "Addr: 0x" + Convert.ToString(
                               Convert.ToInt32(th[row * 4 + 2], 16), 16).ToUpper();
                        string temp13 = "Addr: 0x" + Convert.ToString(
                               Convert.ToInt32(th[row * 4 + 3], 16), 16).ToUpper();
                        string temp14 = "Addr: 0x" + Convert.ToString(
                               Convert.ToInt32(val[row], 16), 16).ToUpper();

                        BarArr[row].Alrm_L_Tt = temp1 + " , " + temp0 + " , " + temp2; 
                        BarArr[row].Alrm_H_Tt = temp1 + " , " + temp0 + " , " + temp13; 
                        BarArr[row].Wrn_H_Tt = temp1 + " , " + temp0 + " , " + temp4; 
                        BarArr[row].Wrn_L_Tt = temp1 + " , " + temp0 + " , " + temp3;
                        BarArr[row].Value_Tt = temp1 + " , " + temp0 + " , " + temp14;
                    }
                }
            }
        }
        #endregion

        #region "Disposed event."

        //　Note: When this instance is destroyd, this function will be 
        //　      executed.
        private void DOM_Bar_Disposed(object sender, EventArgs e)
        {
        }
        #endregion

        #region "Windows Forms Designer generated code."

        /// <summary>
        /// Releases the designer components before the base control is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer. 
        //Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            //DOM_Bar
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.Name = "DOM_Bar";
            this.Size = new Size(200, 320);
            this.Load += new EventHandler(DOM_Bar_Load);
            this.ResumeLayout(false);
        }
        #endregion
        #region "Property"
        string str_dom_name = "";
        int int_row_num = 0;
        /// <summary>
        /// Width and height of one bar's host in pixels.
        /// </summary>
        int int_cell_width = 155;
        int int_cell_height = 320;
        string str_range = "";
        ElementHost[] EHArr;
        WpfUserControlLib.Sliders[] BarArr;
        /// <summary>
        /// Comma-separated hex register addresses, four per row, in the threshold order used by the
        /// tooltips and the threshold request.
        /// </summary>
        public string Str_DOM_TH_Addr = "";
        /// <summary>
        /// One hex value-register address per row.
        /// </summary>
        public string Str_DOM_Val_Addr = "";
        /// <summary>
        /// One entry per row, sent after each row's addresses in both requests.
        /// </summary>
        public string Str_DOM_Attrib = "";
        /// <summary>
        /// One hex I2C device address per row; ReadValue uses only the first.
        /// </summary>
        public string Str_DOM_Dev = "";
        /// <summary>
        /// One hex frame per row; ReadValue uses only the first.
        /// </summary>
        public string Str_DOM_Comm_Frame = "";

        [Browsable(true)]
        [Category("DOM_bar")]
        [Description("Name")]
        public string DOM_Name
        {
            get
            {
                return str_dom_name;
            }
            // The row count is the number of comma parts: "Temp,Vcc,Tx" gives 3. An empty name
            // leaves the row count as it was.
            set
            {
                str_dom_name = value;

                if (str_dom_name != "")
                    int_row_num = str_dom_name.Split(',').Length;
            }
        }
        [Browsable(true)]
        [Category("DOM_bar")]
        [Description("Range")]
        public string Range
        {
            get
            {
                return str_range;
            }
            // Expected as three numbers per row, in the order max, min, tick.
            set
            {
                str_range = value;
            }
        }
        #endregion

        #region "Method"


        private void DOM_Bar_Load(object sender, EventArgs e)
        {
            // Bl_First_Load ensures the bars and hosts are created only once, even if Load runs
            // again.
            if (Bl_First_Load == true)
            {
                LoadItems();
                Bl_First_Load = false;
            }
        }
        private void LoadItems()
        {
            if (int_row_num > 0 && str_range != "")
            {
                string[] range_arr = str_range.Split(',');
                string[] name_arr = str_dom_name.Split(',');
                // A Range with the wrong number of parts builds nothing, leaving BarArr null and
                // the size unchanged.
                if (range_arr.Length == int_row_num * 3)
                {
                    // The width fits the hosts exactly: for 3 rows, (155 + 2) * 3 + 3 = 474, and
                    // the last host spans 319 to 474.
                    Size = new Size((int_cell_width + 2) * int_row_num + 3, int_cell_height);
                    EHArr = new ElementHost[int_row_num];
                    BarArr = new WpfUserControlLib.Sliders[int_row_num];
                    // When any address string is empty, the arrays keep their earlier contents
                    // (null on a first load) and the tooltip step below is skipped.
                    if (Str_DOM_Dev != "" && Str_DOM_Comm_Frame != "" &&
                        Str_DOM_TH_Addr != "" && Str_DOM_Val_Addr != "" &&
                        Str_DOM_Attrib != "")

                    {
                        dev = Str_DOM_Dev.Split(',');
                        comm = Str_DOM_Comm_Frame.Split(',');
                        th = Str_DOM_TH_Addr.Split(',');
                        val = Str_DOM_Val_Addr.Split(',');
                        attrib = Str_DOM_Attrib.Split(',');
                    }

                    for (int i = 0; i < int_row_num; i++)
                    {
                        EHArr[i] = new ElementHost();
                        BarArr[i] = new WpfUserControlLib.Sliders();

                        BarArr[i].Background = System.Windows.Media.Brushes.WhiteSmoke;
                        // Range parts for row i are at 3i, 3i+1 and 3i+2; "100,0,10" gives Max
                        // 100, Min 0, Tick 10.
                        BarArr[i].Max = Convert.ToDouble(range_arr[3 * i]);
                        BarArr[i].Min = Convert.ToDouble(range_arr[3 * i + 1]);
                        BarArr[i].Title = name_arr[i];
                        // Thresholds and value start at zero until ReadValue fills them.
                        BarArr[i].Alarm_H = 0;
                        BarArr[i].Alarm_L = 0;
                        BarArr[i].Warn_H = 0;
                        BarArr[i].Warn_L = 0;
                        BarArr[i].Value = 0;
                        BarArr[i].Tick = Convert.ToDouble(range_arr[3 * i + 2]);
                        BarArr[i].Clr_in = System.Windows.Media.Brushes.Red;
                        BarArr[i].Clr_mid = System.Windows.Media.Brushes.Yellow;
                        BarArr[i].Clr_out = System.Windows.Media.Brushes.LightGreen;
                        BarArr[i].Ctrl_font = new System.Windows.Media.FontFamily("Times");
                        BarArr[i].Font_style = System.Windows.FontStyles.Normal;

                        if (dev != null && comm != null && th != null && val != null)
                        {
                            string temp0 = "I2C: 0x" + Convert.ToString(
                                Convert.ToInt32(dev[i], 16), 16).ToUpper();
                            string temp1 = "Comm_Frame: 0x" + Convert.ToString(
                                Convert.ToInt32(comm[i], 16), 16).ToUpper();
                            string temp2 = "Addr: 0x" + Convert.ToString(
                                Convert.ToInt32(th[i * 4], 16), 16).ToUpper();
                            string temp3 = "Addr: 0x" + Convert.ToString(
                                Convert.ToInt32(th[i * 4 + 1], 16), 16).ToUpper();
                            string temp4 = "Addr: 0x" + Convert.ToString(
                                Convert.ToInt32(th[i * 4 + 2], 16), 16).ToUpper();
                            string temp13 = "Addr: 0x" + Convert.ToString(
                                Convert.ToInt32(th[i * 4 + 3], 16), 16).ToUpper();
                            string temp14 = "Addr: 0x" + Convert.ToString(
                                Convert.ToInt32(val[i], 16), 16).ToUpper();

                            BarArr[i].Alrm_L_Tt = temp0 + " , " + temp1 + " , " + temp2;
                            BarArr[i].Alrm_H_Tt = temp0 + " , " + temp1 + " , " + temp13;
                            BarArr[i].Wrn_H_Tt = temp0 + " , " + temp1 + " , " + temp4;
                            BarArr[i].Wrn_L_Tt = temp0 + " , " + temp1 + " , " + temp3;
                            BarArr[i].Value_Tt = temp0 + " , " + temp1 + " , " + temp14;
                        }

                        EHArr[i].Size = new Size(int_cell_width, int_cell_height);
                        EHArr[i].BackColor = Color.Transparent;
                        // Hosts sit 157 pixels apart starting at x = 5: rows 0, 1 and 2 are at 5,
                        // 162 and 319.
                        EHArr[i].Location = new Point(5 + (int_cell_width + 2) * i, 0);
                        Controls.Add(EHArr[i]);
                        // The WPF bar becomes the host's content only after the host is on the
                        // form.
                        EHArr[i].Child = BarArr[i];
                    }
                }
            }

        }
        #region "DOM Read"
        byte[] ByteArr_Read;

        string[] dev;
        string[] comm;
        string[] th;
        string[] val;
        string[] attrib;

        /// <summary>
        /// Returns the status of the last driver call made, or 0 when an address string is empty; a
        /// status of 1 is treated as success.
        /// </summary>
        public int ReadValue()
        {
            int status = 0;

            if (Str_DOM_Dev != "" && Str_DOM_Comm_Frame != "" &&
                Str_DOM_TH_Addr != "" && Str_DOM_Val_Addr != "" &&
                Str_DOM_Attrib != "")
            {
                // These locals shadow the fields of the same names, so a read leaves the fields
                // untouched.
                string[] dev = Str_DOM_Dev.Split(',');
                string[] comm = Str_DOM_Comm_Frame.Split(',');
                string[] th = Str_DOM_TH_Addr.Split(',');
                string[] val = Str_DOM_Val_Addr.Split(',');
                string[] attrib = Str_DOM_Attrib.Split(',');

                string Str_Pump = "";
                for (int i = 0; i < int_row_num; i++)
                {
                    // For one row with th "10,12,14,16" and attrib "1", the request is
                    // "10,12,14,16,1"; with more rows the groups are appended, and the trailing
                    // comma is trimmed below.
                    Str_Pump = Str_Pump
                        + th[i * 4] + "," + th[i * 4 + 1] + "," + th[i * 4 + 2] + ","
                        + th[i * 4 + 3] + "," + attrib[i] + ",";
                }
                Str_Pump = Str_Pump.TrimEnd(',');
                // The request is sent as ASCII text, one byte per character; a character above 255
                // makes Convert.ToByte throw OverflowException.
                byte[] SendArr = new byte[Str_Pump.Length];
                for (int i = 0; i < Str_Pump.Length; i++)
                {
                    SendArr[i] = Convert.ToByte(Str_Pump[i]);
                }

                // The threshold reply buffer allows 35 bytes per row.
                ByteArr_Read = new byte[35 * int_row_num];
                // The first row's device address is used for the whole read unless the global
                // address flag is set.
                int i2c_addr_for_bar = Convert.ToInt32(dev[0], 16);
                if (bl_use_global_i2c_addr == true)
                    i2c_addr_for_bar = I2C_Addr;
                // This frame is parsed as hex, like the device and register addresses.
                int Comm_for_bar = Convert.ToInt32(comm[0], 16);
                if (bl_use_global_comm_frame == true)
                    Comm_for_bar = Comm_Frame;
                // The driver fills ByteArr_Read with the reply and ByteArr_Error with error
                // details, which ErrorcodeControl reports under the given label.
                status = Cls_edriver_msa_dll.Edriver_DOM_MSA(
                                   i2c_addr_for_bar, Comm_for_bar,
                                   int_row_num, SendArr, out ByteArr_Read, ByteArr_Read.Length,
                                   out ByteArr_Error, ByteArr_Error.Length);
                ErrorcodeControl("Read DOM Threshold", status, ByteArr_Error);
                // Values are requested only after the threshold read returns 1, so a failed
                // threshold read leaves both thresholds and values unchanged.
                if (status == 1)
                {
                    DisplayThreshold();
                    Str_Pump = "";
                    for (int i = 0; i < int_row_num; i++)
                    {
                        // The value request is one "val,attrib" pair per row, e.g. "60,1,62,1" for
                        // two rows.
                        Str_Pump = Str_Pump + val[i] + "," + attrib[i] + ",";
                    }
                    Str_Pump = Str_Pump.TrimEnd(',');
                    SendArr = new byte[Str_Pump.Length];
                    for (int i = 0; i < Str_Pump.Length; i++)
                    {
                        SendArr[i] = Convert.ToByte(Str_Pump[i]);
                    }
                    // The value reply buffer allows 50 bytes per row.
                    ByteArr_Read = new byte[50 * int_row_num];
                    status = Cls_edriver_msa_dll.Edriver_DOM_Value(
                                        i2c_addr_for_bar, Comm_for_bar,
                                        int_row_num, SendArr, out ByteArr_Read, ByteArr_Read.Length,
                                        out ByteArr_Error, ByteArr_Error.Length);
                    ErrorcodeControl("Read DOM Value", status, ByteArr_Error);
                    if (status == 1)
                    {
                        DisplayValue();
                    }
                }
            }
            return status;
        }
        #region "Other Function"
        private void DisplayThreshold()
        {
            string Str_Pump = "";
            for (int i = 0; i < ByteArr_Read.Length; i++)
            {
                Str_Pump = Str_Pump + Convert.ToChar(ByteArr_Read[i]).ToString();
            }
            string[] temp = Str_Pump.Trim().Split(',');
            for (int i = 0; i < int_row_num; i++)
            {
                double t_AlrmL = Convert.ToDouble(temp[i * 5]);
                double t_WrnL = Convert.ToDouble(temp[i * 5 + 1]);
                double t_WrnH = Convert.ToDouble(temp[i * 5 + 2]);
                double t_AlrmH = Convert.ToDouble(temp[i * 5 + 3]);

                BarArr[i].Alarm_H = t_AlrmH;
                BarArr[i].Alarm_L = t_AlrmL;
                BarArr[i].Warn_H = t_WrnH;
                BarArr[i].Warn_L = t_WrnL;
            }

        }
        /// <summary>
        /// Expects two comma fields per row; the first, trimmed, becomes the bar's value and the
        /// second is skipped, so "23.5,1" sets 23.5.
        /// </summary>
        private void DisplayValue()
        {
            string Str_Pump = "";
            for (int i = 0; i < ByteArr_Read.Length; i++)
            {
                Str_Pump = Str_Pump + Convert.ToChar(ByteArr_Read[i]).ToString();
            }
            string[] temp = Str_Pump.Trim().Split(',');
            for (int i = 0; i < int_row_num; i++)
            {
                BarArr[i].Value = Convert.ToDouble(temp[2 * i].Trim());
            }
        }
        #endregion
        #endregion
        #endregion
    }
}

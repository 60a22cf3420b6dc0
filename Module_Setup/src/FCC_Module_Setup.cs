/*
 * Drives an I2C-connected module from a Windows form. It finds the module's device address, writes
 * a password, opens a second "back door" device address, and then reads or writes the module's
 * EEPROM, RAM and scratch register (SCR) space through the shared ModImage arrays.
 * Globals.uPselect picks one of three families of low-level routines (FCC02/FCC03, iCDR/Sldpa,
 * qCDR/i32XCDR), each with its own register offsets, address widths and handshakes. File handlers
 * move code images (.eep) and setup CSV files between disk and ModImage, and a MapDef session
 * turns named setup entries into byte addresses. Every routine that restarts the module clears
 * ModImage.PasswordSet and BackDoorOpen, then finds the device address again and reopens the back
 * door before reporting; status appears green, yellow or pink, and callers sometimes test that
 * color to decide whether to continue.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Security.Cryptography;
using System.Windows.Forms;
using eDriver_IO;
using FileIO;
using Utility;

namespace Module_Setup
{
    /// <summary>
    /// The form keeps only UI flags and a few presets of its own. The module images, the I2C device
    /// address and the processor choice live in the static Globals, I2C, ModImage and MapDef
    /// classes, so any other code using those classes sees and changes the same module state this
    /// form does.
    /// </summary>
    public class FCC_Module_Setup : Form
    {
        public delegate void DoingEvent();
        /// <summary>
        /// Raised at the start of the code-file write, program-module, setup-file write and
        /// setup-module actions, each paired with Is_Done at the end. In the setup-file and
        /// code-file writes, Is_Done fires after the dialogs but before the module read and disk
        /// write that follow.
        /// </summary>
        public event DoingEvent Is_Saving;
        public event DoingEvent Is_Loading;
        public delegate void DoneEvent();
        /// <summary>
        /// Raised when a guarded action finishes. This includes the early return in
        /// btProgramModule_Click when the code file fails to load, so a subscriber that locks the
        /// UI on Is_Saving is always released on those paths.
        /// </summary>
        public event DoneEvent Is_Done;

        const int  dataGridView1_MAX_ROW = 15;
        const int  dataGridView1_MAX_COL = 15;

        /// <summary>
        /// Run-control value written by btRunUp_Click for the iCDR/Sldpa and qCDR/i32XCDR families.
        /// btHaltUp_Click writes 0x33 to the same registers to halt.
        /// </summary>
        public const short RunBothCPU = 0x44;

        /// <summary>
        /// Start address for the single-page RAM and SCR reads. It is initialised to 0 and not
        /// assigned anywhere else in this form, so those page reads start at address 0.
        /// </summary>
        private int imageIndex = 0;
        private int currentTabImageSelect = 0;
	    /// <summary>
	    /// Public pair with ModuleStatus. btFindI2Caddress_Click, btWritePassword_Click and the
	    /// setup-file reader fill these first and then copy them into Tslb_Status, so another form
	    /// can read the last module status without parsing the label.
	    /// </summary>
	    public Color ModuleStatusBackColor;
        /// <summary>
        /// Set false by icc_init05 and true by icc_go05. icc_wait05 reads it to decide whether a
        /// status byte of 0x10 also counts as "done", which it does only once a command has been
        /// started.
        /// </summary>
        private bool icc_first_cmd;
        /// <summary>
        /// Cleared at the start of btDiskReadSetupFile_Click and set only after a non-empty CSV has
        /// been parsed into the images. btSetupModule_Click aborts when it is still false after
        /// calling the reader.
        /// </summary>
        private bool setupFileLoaded = false;
        public uint updatemask = 0x40000000;
        private short[] editArray = new short[256];
        private int lastTabImageSelect = 1;
        /// <summary>
        /// Scroll presets for the EEPROM, RAM and two SCR views. Each value is size/16 - 16:
        /// size/16 counts 16-byte rows, and subtracting 16 rows backs off one 256-byte page. For
        /// example, an 8192-byte EEPROM gives 512 - 16 = 496.
        /// </summary>
        private int[] tbAddressScroll_Preserve = new int[4];
        /// <summary>
        /// Text half of the public status pair; see ModuleStatusBackColor.
        /// </summary>
        public string ModuleStatus = "";

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox txtSerialIDFilePath;
        private System.Windows.Forms.Button btBrowseSerialIDFile;
        private System.Windows.Forms.Button btLoadSerialIDFile2Module;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox txtCodeFilePath;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TextBox txtSetupFilePath;
        private System.Windows.Forms.Button btBrowseSetupFile;
        private System.Windows.Forms.Button btDiskWriteSetupFile;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.TextBox txtMapDefFilePath;
        private System.Windows.Forms.StatusStrip Ssp;
        private System.Windows.Forms.ToolStripStatusLabel Tslb_Status;
        private System.Windows.Forms.Button btProgramModule;
        private System.Windows.Forms.Button btBrowseCodeFile;
        private System.Windows.Forms.Button btBrowseMapDef;
        private System.Windows.Forms.Button btSetupModule;
        private System.Windows.Forms.Button btDiskWriteCodeFile;
        private System.Windows.Forms.TextBox txtSetupModelFilePath;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button btGetMdForCurrentFw;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btFindI2Caddress;
        private System.Windows.Forms.Button btDiskWriteSerialIDFile;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btSelectPw_Finisar;
        private System.Windows.Forms.Button btSelectPw_User;
        private System.Windows.Forms.Button btWritePassword;
        private System.Windows.Forms.ComboBox cmbEEsize;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btDiskReadSerialIDFile;
        private System.Windows.Forms.Button btDiskReadCodeFile;
        private System.Windows.Forms.Button btDiskReadSetupFile;
        private System.Windows.Forms.Button btBrowseSetupModelFile;
        private System.Windows.Forms.Button btDiskReadMapDef;
        private System.Windows.Forms.TextBox txtI2CdeviceAddress;
        private System.Windows.Forms.CheckBox cbScarecrowMode;
        private System.Windows.Forms.ToolStripStatusLabel lblModuleFileStatus;
        private System.Windows.Forms.ComboBox cmbUpSelect;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btCreateCsv;
        private System.Windows.Forms.ToolStripSplitButton toolStripSplitButton1;


        /// <summary>
        /// Sets the EEPROM size selector, forces the processor choice, computes scroll presets for
        /// that choice, and loads the matching password text. No I2C traffic happens here apart
        /// from whatever the processor-change handler triggers through Globals.
        /// </summary>
        public FCC_Module_Setup()
        {
            InitializeComponent();
            // Index 2 is "8K", which getEEsize_selection turns into 8192 bytes.
            cmbEEsize.SelectedIndex = 2;
            // Globals.uPselect is set before the combo box so that code reading it during the
            // SelectedIndexChanged handler already sees the forced choice.
            Globals.uPselect = 5;
            // InitializeComponent has already wired cmbUpSelect_SelectedIndexChanged, so changing
            // the index from -1 to 5 runs that handler. It stores the index into Globals.uPselect,
            // recomputes the scroll presets and calls Globals.call_uPselect_changed. The combo
            // index is used directly as the processor type, so the item order must match
            // Globals.uPdefs and uPtypes.
            cmbUpSelect.SelectedIndex = Globals.uPselect;
            cmbEEsize.SelectedIndex = 2;

            // The same preset calculation as cmbUpSelect_SelectedIndexChanged, repeated here so
            // the presets exist even if that handler did not fire.
            tbAddressScroll_Preserve[0] = Globals.uPdefs[Globals.uPselect].eesize / 16 - 16;
            tbAddressScroll_Preserve[1] = Globals.uPdefs[Globals.uPselect].ramsize / 16 - 16;
            tbAddressScroll_Preserve[2] = Globals.uPdefs[Globals.uPselect].scrsize / 16 - 16;
            tbAddressScroll_Preserve[3] = Globals.uPdefs[Globals.uPselect].scrsize / 16 - 16;
            // Only copies the per-processor password from Globals.uPdefs into txtPassword; nothing
            // is written to the module until btWritePassword_Click runs.
            btSelectPw_Finisar.PerformClick();


        }


        /// <summary>
        /// Converts the combo index to a byte count as 2^(index + 11): index 0 gives 2048, index 2
        /// gives 8192 and index 5 gives 65536. With no selection (index -1) the result is 1024.
        /// </summary>
        private int getEEsize_selection()
        {
            int EEsize = 0x10000;

            // Math.Pow returns a double; the cast is exact because every result is a power of two.
            EEsize = (int)Math.Pow(2, cmbEEsize.SelectedIndex + 11);

            return EEsize;
        }

        /// <summary>
        /// Maps the size string returned by EEPfileIO.EEPROMsize to the combo index. Any string not
        /// listed falls back to index 2, so getEEsize_selection then reports 8192 bytes.
        /// </summary>
        private void setEEsize_selection(string Kb)
        {
            switch (Kb)
            {
                case "2K":
                    cmbEEsize.SelectedIndex = 0;
                    break;
                case "4K":
                    cmbEEsize.SelectedIndex = 1;
                    break;
                case "8K":
                    cmbEEsize.SelectedIndex = 2;
                    break;
                case "16K":
                    cmbEEsize.SelectedIndex = 3;
                    break;
                case "32K":
                    cmbEEsize.SelectedIndex = 4;
                    break;
                case "64K":
                    cmbEEsize.SelectedIndex = 5;
                    break;
                default:
                    cmbEEsize.SelectedIndex = 2;
                    break;
            }

        }


        /// <summary>
        /// Enables or disables only the direct children of con; controls nested inside a child
        /// group keep their own Enabled value, though a disabled parent still blocks them visually.
        /// </summary>
        private void Waiting(Control con, bool flag)
        {
            foreach (Control cons in con.Controls)
            {
                cons.Enabled = flag;
            }
        }


        /// <summary>
        /// A value of 1 means success and shows nothing. Any other value pops an information box
        /// holding the message followed by the text decoded from the error bytes.
        /// </summary>
        private void ErrorcodeControl(String message, int i, byte[] error)
        {
            if (i != 1)
            {
                MessageBox.Show(message + " " + ErrorMessage(error), "Message", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

        }

        /// <summary>
        /// Turns each error byte into the character with that code and appends it, then adds two
        /// trailing spaces before returning.
        /// </summary>
        private String ErrorMessage(byte[] error)
        {

            int i;
            String strEr = "";

            for (i = 0; i < error.Length; i++)
            {

                strEr += Char.ConvertFromUtf32(Convert.ToInt32(error[i].ToString()));
                if (strEr[i] == 0)
                    break;

            }
            strEr += "  ";
            return strEr;
        }



        /// <summary>
        /// Appends the current status label on a new line to the shared I2C message log, copies the
        /// label color, and asks the I2C class to publish the update.
        /// send_image_status_i2c_comm_msg does the same; the two names only separate the callers.
        /// </summary>
        private void send_mod_status_i2c_comm_msg()
        {
            I2C.I2C_comm_msg += ("\r\n" + Tslb_Status.Text);
            I2C.I2C_comm_color = Tslb_Status.BackColor;
            I2C.call_i2c_status_update();
        }

  

        /// <summary>
        /// Same steps as send_mod_status_i2c_comm_msg: append the label text, copy its color,
        /// publish.
        /// </summary>
        private void send_image_status_i2c_comm_msg()
        {
            I2C.I2C_comm_msg += ("\r\n" + Tslb_Status.Text);
            I2C.I2C_comm_color = Tslb_Status.BackColor;
            I2C.call_i2c_status_update();
        }



        // Code write notes
        //.   00 and 03 need to open back door to descend past address F4 into RAM+LSCR
        //.   00 and 03 need to close back door to run code
        //.   00 and 03 don't need to run up to run setup
        //.   04 and 05 need to open back door to write code

        
        // Back door key based on control register password
        private int OpenBackDoor()
        {
            // update Password in UI to match current uP selection
            btSelectPw_Finisar_Click(this, null);

            // write the password from the PW text box into the control register
            btWritePassword_Click(this, null);
            
            // FCC02 needs only the password write just performed and returns at once. The key
            // register and device address are not touched, and ModImage.BackDoorOpen is not set on
            // this path.
            if (Globals.uPselect == (int)Globals.uPtypes.FCC02)                   // FCC02 - A0 password allows back door access
            {
                // I2C.I2C_comm_msg is appended so the label shows the I2C layer's last message
                // next to the result.
                Tslb_Status.Text = "FCC02 A0 password entered  " + I2C.I2C_comm_msg;
                Tslb_Status.BackColor = System.Drawing.Color.LawnGreen;
                return I2C.I2C_comm_status;
            }

            else
            {
                    // Set the backdoor key bits in the key register
                    // Be sure to read first and modify

                int pwkey_addr = Globals.uPdefs[Globals.uPselect].backdoorkey_addr;
                // Each family's entry in Globals.uPdefs supplies the key register address and the
                // bits to OR into it.
                int pwkey_bits = Globals.uPdefs[Globals.uPselect].backdoorkey;
                // Value to store into the device-address register; it is written to SCRimage at
                // bd_addr in the step below.
                int bd_addr = Globals.uPdefs[Globals.uPselect].backdoor_devaddr;
                // Number of address bytes used by the test read through the back door; the caller
                // passes this on to I2C_Read.
                int bd_scraddr = Globals.uPdefs[Globals.uPselect].backdoor_scraddrbytes;

                // Table 32 is selected first. The read then uses the register's low byte with bit
                // 7 set as the on-wire offset, while the low byte alone is the slot in SCRimage
                // that receives the value.
                I2C.setTable(32);
                I2C.I2C_Read(I2C.I2C_dev_addr, pwkey_addr & 0xFF | 0x80, 1, ref ModImage.SCRimage, 1, pwkey_addr & 0xFF);

                // Read-modify-write: ORing keeps every bit already set in the key register and
                // adds the key bits. For example, a current value of 0x05 with key bits 0x80 would
                // become 0x85.
                ModImage.SCRimage[pwkey_addr & 0xFF] = (short)(ModImage.SCRimage[pwkey_addr & 0xFF] | (short) pwkey_bits);
                // setBytes returns a negative value on failure; each later step runs only if the
                // one before it succeeded.
                if (I2C.setBytes(ModImage.SCRimage, pwkey_addr, 1, false) >= 0)
                {
                    // set the upper level I2C device address field to the backdoor address
                    ModImage.setSCRimage(bd_addr, 0xF8);
					
                    // Writes the device-address register so the module also answers at 0xF8, the
                    // address the back-door readers and EEPROM routines use.
                    if (I2C.setBytes(ModImage.SCRimage, bd_addr, 1, false) >= 0)
                    {
                        // test by trying a read from 0xF8
                        if (I2C.I2C_Read(0xF8, 0, bd_scraddr, ref ModImage.SCRimage, 32, 0) >= 0)
                        {
                            // BackDoorOpen is set only after a real read at 0xF8 succeeds.
                            // ReadAllSCR_BackDoor and ReadSCRpage_BackDoor call OpenBackDoor again
                            // whenever this flag or PasswordSet is false.
                            ModImage.BackDoorOpen = true;
                            Tslb_Status.Text = "Back Door OPEN OK  ";
                            Tslb_Status.BackColor = System.Drawing.Color.LawnGreen;
                        }
                        else
                        {
                            Tslb_Status.Text = "Can't read back @ F8  " + I2C.I2C_comm_msg;
                            Tslb_Status.BackColor = System.Drawing.Color.Pink;
                        }
                    }
                    else
                    {
                        Tslb_Status.Text = "Error setting backdoor address F8  " + I2C.I2C_comm_msg;
                        Tslb_Status.BackColor = System.Drawing.Color.Pink;
                    }				
                }
                else
                {
                    Tslb_Status.Text = "Error setting backdoor key  " + I2C.I2C_comm_msg;
                    Tslb_Status.BackColor = System.Drawing.Color.Pink;
                }
            }
            // Returns whatever I2C_comm_status holds after the last transfer. A step that fails
            // early changes the label, but the return value still comes from that last transfer.
            // WriteEE, ReadEE and btDiskWriteSetupFile_Click continue only when it is not
            // negative.
            return I2C.I2C_comm_status;
        }



        /// <summary>
        /// Halts the cores by writing the processor's password with its fifth byte forced to E0.
        /// btWritePassword_Click sees 0xE0 as a valid fifth byte and sends all five bytes instead
        /// of four.
        /// </summary>
        private int WriteE0HaltPW()
        {
            // update Password in UI to match current uP selection
            btSelectPw_Finisar_Click(this, null);


            // replace the last byte in the password string with E0 to halt
            txtPassword.Text = txtPassword.Text.Substring(0, 12) + "E0";
            // Refresh makes the modified password visible before the blocking I2C write that
            // follows.
            txtPassword.Refresh();
            // Relies on the password text being at least 12 characters long so Substring(0, 12)
            // keeps the first four "HH " groups. Shorter text makes the Substring call above throw
            // ArgumentOutOfRangeException.
            btWritePassword_Click(this, null);
            // btWritePassword_Click leaves its own result in I2C_comm_status, which decides the
            // halted or error message.
            if (I2C.I2C_comm_status < 0)
            {
                Tslb_Status.Text = "I2C error attempting to halt FCC cores";
                Tslb_Status.BackColor = System.Drawing.Color.Pink;
            }
            else
            {
                Tslb_Status.Text = "FCC cores halted";
                Tslb_Status.BackColor = System.Drawing.Color.LawnGreen;
            }
            // Pushes the halt result into the shared I2C message log so it shows up beside other
            // module traffic.
            send_mod_status_i2c_comm_msg();
            return I2C.I2C_comm_status;
        }


        ////////////////////
        // write the eeprom
        private int WriteEE(int srcaddr, int destaddr, int bytes2burn)
        // writes to eeprom from EEPROMimage array
        // checks uPselect before it writes
        {
            // Stays -1 when no case matches, so an unknown processor type reports failure.
            int status = -1;
            
            // Every known family uses the same three-step order: halt the cores with the E0
            // password, open the back door, then run its family-specific burn routine. A negative
            // status at any step skips the rest and is returned as-is.
            switch (Globals.uPselect)
            {
                case (int)Globals.uPtypes.FCC02:
                case (int)Globals.uPtypes.FCC03:
                    if ((status = WriteE0HaltPW()) >= 0)
                    {
                        if ((status = OpenBackDoor()) >= 0)
                            status = WriteEE_FCC03(srcaddr, destaddr, bytes2burn);
                    }
                    break;

                case (int)Globals.uPtypes.iCDR:
                case (int)Globals.uPtypes.Sldpa:
                    if ((status = WriteE0HaltPW()) >= 0)
                    {
                        if ((status = OpenBackDoor()) >= 0)
                            status = WriteEE_FCC04(srcaddr, destaddr, bytes2burn);
                    }
                    break;

                case (int)Globals.uPtypes.qCDR:
                case (int)Globals.uPtypes.i32XCDR:
                    if ((status = WriteE0HaltPW()) >= 0)
                    {
                        if ((status = OpenBackDoor()) >= 0)
                        {
                            status = WriteEE_FCC05(srcaddr, destaddr, bytes2burn);
                        }
                    }
                    break;

                // Processor types not handled above (including "none") land here and report
                // failure without any I2C traffic.
                default:
                    status = WriteEE_bogus();
                    break;
            }
            return status;
        }


        // ////////////////////
        // uP is not FCC or 4224
        private int WriteEE_bogus()
        {
            // Can't download code without uP selection
            Tslb_Status.Text = "EEPROM write failed: processor type unknown";
            // Fails with no I2C traffic; the caller sees -1.
            Tslb_Status.BackColor = System.Drawing.Color.Pink;
            return -1;
        }
 

        ////////////////////
        // fcc f4
        private int WriteEE_FCC03(int sourceaddr, int destaddr, int bytes2burn)
        {
            // fcc writes to eeprom and generally uses 32 byte writes - EEPROM_CHUNK
            int status = -1;
            // src and dest are byte addresses into EEPROMimage and into the module's EEPROM, both
            // kept aligned to 32-byte pages.
            int src, dest;
            int i, chunk;

            // scratchpad addresses
            int src_lo_noffset = 0x1005;		// source address low offset
            // Control register offset: 0x2 starts a buffer-to-EEPROM burn and 0x3 (in
            // ReadEE_FCC03) starts an EEPROM-to-buffer copy. quiesce_wait03 treats a value of 0 as
            // idle.
            int ctl_noffset = 0x10E5;		// control address offset
            // The window register selects which half of the 64-byte transfer buffer the next burn
            // takes its data from.
            int win_noffset = 0x10E6; 		// window offset
            // Destination EEPROM address word. It sits right after the 2-byte window word, which
            // is why one 4-byte setBytes from win_noffset updates both.
            int hi_noffset = 0x10E8;		// destination address high offset
            // Writing 0x01 here after the loop asks the module to restart; see the handshake write
            // below.
            int hndshk_noffset = 0x109F;        // handshake register

            // The transfer buffer is used in two 32-byte halves at offsets 0 and 32. The loop
            // fills them in turn, so one half can be loaded while the burn from the other half
            // runs.
            int SRC_ADDR = 0;
            int DEST_ADDR = 32;
            int EEPROM_CHUNK = 32;
            // ~(32 - 1) clears the low five bits, aligning an address down to a 32-byte page:
            // 0x1234 & ~31 = 0x1220.
            int SRC_SIZE = ~(EEPROM_CHUNK - 1);

            // Writes are capped at 4096 bytes on this family, whatever the caller asks for.
            if (bytes2burn > 4096)
                bytes2burn = 4096;
            // Unaligned start addresses are rounded down, so a request starting at 0x0010 actually
            // burns from page 0x0000.
            src = sourceaddr & SRC_SIZE;
            dest = destaddr & SRC_SIZE;
            i = 0;

            // quiesce_wait03 returns exactly 0 when the control register reads idle, so the whole
            // burn is skipped if the module is still busy. The handshake and restart below still
            // run.
            if ((status = quiesce_wait03()) == 0)
            {
                // The same fixed word is written to this offset before every burn and every
                // ReadEE_FCC03 read.
                ModImage.setSCRimageWord(src_lo_noffset, 0xE0E);
                I2C.setBytes(ModImage.SCRimage, src_lo_noffset, 2, false);

                // Each pass handles up to two pages: the first goes through buffer half 0, the
                // second through half 32. i counts the bytes accounted for so far.
                while (i < bytes2burn)
                {
                    // copy from PC to 32 byte buffer on fcc prior to program
                    chunk = bytes2burn - i;
                    // The last chunk may be shorter than a page; it only shortens the progress
                    // count, because the I2C write below always sends a full page.
                    if (chunk > EEPROM_CHUNK)
                        chunk = EEPROM_CHUNK;
                    // Always sends a full 32-byte page from EEPROMimage[src], so with bytes2burn =
                    // 40 the second chunk counts 8 bytes but still transfers 32.
                    if ((status = I2C.I2C_Write(I2C.I2C_dev_addr, SRC_ADDR, 1, ModImage.EEPROMimage,
                                           EEPROM_CHUNK, src)) < 0)
                        break;

                    // The module must finish the previous burn before the window and address
                    // registers are rewritten.
                    if ((status = quiesce_wait03()) < 0)
                        break;

                    // updated eeprom source and destination address registers
                    ModImage.setSCRimageWord(win_noffset, SRC_ADDR);	// set source window address 
                    // Stores the window and destination words in SCRimage; the 4-byte setBytes
                    // below sends both together.
                    ModImage.setSCRimageWord(hi_noffset, dest);     // set destination address
                    if ((status = I2C.setBytes(ModImage.SCRimage, win_noffset, 4, false)) < 0)
                        break;

                    // run it
                    ModImage.setSCRimage(ctl_noffset, 0x2);		// transfer src to eprom
                    // Writing the control byte starts the burn; the next quiesce_wait03 in the
                    // loop waits for it to finish.
                    if ((status = I2C.setBytes(ModImage.SCRimage, ctl_noffset, 1, false)) < 0)
                        break;

                    // check progress
                    i += chunk;
                    // src and dest stay in step, so page N of the image always goes to page N of
                    // the EEPROM, offset by the aligned start.
                    src += chunk;
                    dest += chunk;
                    // Shows the running count while the loop blocks the UI thread.
                    Tslb_Status.Text = "EEPROM bytes written: " + i.ToString();

                    // second half of 64 byte chunk
                    if (i >= bytes2burn)
                        break;
                    // Second half of the pass: the same steps as the first, but through buffer
                    // offset DEST_ADDR (32).
                    chunk = bytes2burn - i;
                    if (chunk > EEPROM_CHUNK)
                        chunk = EEPROM_CHUNK;
                    if ((status = I2C.I2C_Write(I2C.I2C_dev_addr, DEST_ADDR, 1, ModImage.EEPROMimage,
                                           EEPROM_CHUNK, src)) < 0)
                        break;

                    if ((status = quiesce_wait03()) < 0)
                        break;

                    // updated eeprom source and destination address registers
                    ModImage.setSCRimageWord(win_noffset, DEST_ADDR);	// set source window address 
                    ModImage.setSCRimageWord(hi_noffset, dest);     // set destination address
                    if ((status = I2C.setBytes(ModImage.SCRimage, win_noffset, 4, false)) < 0)
                        break;

                    // run it
                    ModImage.setSCRimage(ctl_noffset, 0x2);		// transfer src to eprom
                    if ((status = I2C.setBytes(ModImage.SCRimage, ctl_noffset, 1, false)) < 0)
                        break;

                    // check progress
                    i += chunk;
                    src += chunk;
                    dest += chunk;
                    Tslb_Status.Text = "EEPROM bytes written: " + i.ToString();
                }
            }
            // ORing keeps any negative result. A clean loop (0) combined with a timeout (-1) gives
            // -1, and an earlier failure stays negative.
            status |= quiesce_wait03();

            // request that FCC soft-restart medaka
            ModImage.setSCRimage(hndshk_noffset, 0x01);
            // Handshake write that asks the module to restart. It runs even if the burn failed, so
            // the module is never left halted after a failed burn.
            I2C.setBytes(ModImage.SCRimage, hndshk_noffset, 1, false);

            // A restart drops the password and the back-door address, so both flags are cleared to
            // make later readers open the back door again.
            ModImage.PasswordSet = false;
            ModImage.BackDoorOpen = false;

            // Waits 200 ms for the restart before searching the bus again.
            Globals.pause_mS(200);

            // The restarted module may answer at a different address, so the search runs first and
            // OpenBackDoor then writes the password to whatever address it found.
            btFindI2Caddress_Click(this,null);
            OpenBackDoor();

            // Folds in the result of reopening the back door, so a burn that completed but could
            // not be reattached still reports failure.
            status |= I2C.I2C_comm_status;
            if (status >= 0)
            {
                Tslb_Status.Text = "EEPROM write " + i.ToString() + " bytes OK";
                Tslb_Status.BackColor = System.Drawing.Color.LawnGreen;
            }
            else
            {
                Tslb_Status.Text = "EEPROM write failed after " + i.ToString() + " bytes";
                Tslb_Status.BackColor = System.Drawing.Color.Pink;
            }
            return status;
        }


        ////////////////////
        // 4224
        private int WriteEE_FCC04(int sourceaddr, int destaddr, int bytes2burn)
        {
            int status = -1;
            int src, dest;
            int i, chunk;

            // Unlike the FCC03 routine, half 0 is loaded first under the name DEST_ADDR and half
            // 32 second under SRC_ADDR; the window register is set to whichever half was just
            // loaded.
            int DEST_ADDR = 0;                  // first half of buffer window
            int SRC_ADDR = 32;                  // second half of buffer window
            int EEPROM_CHUNK = 32;              // EEPROM:  ATMEL hardware 32 bytes/page
            // Same 32-byte page alignment mask as in WriteEE_FCC03.
            int EEPROM_SIZE = ~(EEPROM_CHUNK - 1);

            // Control registers are reached through the back-door device address with one address
            // byte, while the transfer buffer sits at device 0xFA with two address bytes.
            int scr = 0xF8;                     // back door device address
            int scraddrbytes = 1;
            int eeprom = 0xFA;                  // EEPROM buffer device address

            // scratchpad addresses
            int ctl_noffset = 0x00E1;		// control address offset EEPROM_CNTRL_ADDR
            // The window word (0xE2-0xE3) and destination word (0xE4-0xE5) are contiguous, so one
            // 4-byte write from win_noffset updates both.
            int win_noffset = 0x00E2; 		// window offset EEPROM_REMAP_ADDR
            int scrdest = 0x00E4;		// destination address in EEPROM
            // Handshake register for the restart request after the burn.
            int scrhndshk = 0x0078;        // handshake register

            // Writes are capped at 8192 bytes on this family.
            if (bytes2burn > 8192)
                bytes2burn = 8192;
            src = sourceaddr & EEPROM_SIZE;
            dest = destaddr & EEPROM_SIZE;
            i = 0;
            Tslb_Status.Text = "Writing EEPROM from PC image";
            Tslb_Status.BackColor = System.Drawing.Color.Yellow;

            // Unlike the FCC03 routine, any non-negative result from quiesce_wait04 lets the burn
            // start.
            if ((status = quiesce_wait04()) >= 0)
            {
                while (i < bytes2burn)
                {
                    // write block to 32 byte buffer on fcc prior to program
                    chunk = bytes2burn - i;
                    if (chunk > EEPROM_CHUNK)
                        chunk = EEPROM_CHUNK;
                    // Sends a full 32-byte page into buffer half 0 at device 0xFA, whatever chunk
                    // size is being counted.
                    if ((status = I2C.I2C_Write(eeprom, DEST_ADDR, 2, ModImage.EEPROMimage,
                                           EEPROM_CHUNK, src)) < 0)
                        break;

                    // Waits for the previous burn to finish before retargeting the window, so the
                    // buffer half being loaded is not the one still being burned.
                    if ((status = quiesce_wait04()) < 0)
                        break;

                    // updated eeprom source and destination address registers
                    ModImage.setSCRimageWord(win_noffset, DEST_ADDR);	// set source window address 
                    ModImage.setSCRimageWord(scrdest, dest);     // set destination address
 
                    // Writes straight to the back-door address rather than through setBytes,
                    // sending SCRimage[0xE2..0xE5] so the window and destination words go out
                    // together.
                    if ((status = I2C.I2C_Write(scr, win_noffset, scraddrbytes, ModImage.SCRimage, 4, win_noffset)) < 0)  
                        break;

                    // run it
                    ModImage.setSCRimage(ctl_noffset, 0x02);		// transfer src to eeprom
                    // Writing 0x02 to the control register starts the burn from the selected half.
                    if ((status = I2C.I2C_Write(scr, ctl_noffset, scraddrbytes, ModImage.SCRimage, 1, ctl_noffset)) < 0)
                        break;

                    // check progress
                    i += chunk;
                    src += chunk;
                    dest += chunk;
                    Tslb_Status.Text = "EEPROM bytes written: " + i.ToString();

                    // second half of 64 byte chunk
                    if (i >= bytes2burn)
                        break;
                    // Second half of the pass, loaded into buffer offset 32 and burned to the next
                    // page.
                    chunk = bytes2burn - i;
                    if (chunk > EEPROM_CHUNK)
                        chunk = EEPROM_CHUNK;
                    if ((status = I2C.I2C_Write(eeprom, SRC_ADDR, 2, ModImage.EEPROMimage,
                                           EEPROM_CHUNK, src)) < 0)
                        break;

                    if ((status = quiesce_wait04()) < 0)
                        break;

                    // updated eeprom source and destination address registers
                    ModImage.setSCRimageWord(win_noffset, SRC_ADDR);	// set source window address 
                    ModImage.setSCRimageWord(scrdest, dest);     // set destination address

                    if ((status = I2C.I2C_Write(scr, win_noffset, scraddrbytes, ModImage.SCRimage, 4, win_noffset)) < 0)
                        break;

                    // run it
                    ModImage.setSCRimage(ctl_noffset, 0x02);		// transfer src to eeprom
                    if ((status = I2C.I2C_Write(scr, ctl_noffset, scraddrbytes, ModImage.SCRimage, 1, ctl_noffset)) < 0)
                        break;

                    // check progress
                    i += chunk;
                    src += chunk;
                    dest += chunk;
                    Tslb_Status.Text = "EEPROM bytes written: " + i.ToString();
                }
            }
            // The final wait makes sure the last burn finished before the restart request is sent.
            status |= quiesce_wait04();

                // request that FCC soft-restart medaka
            ModImage.setSCRimage(scrhndshk, 0x01);
            // Restart request through setBytes. The flags are cleared next, and the address search
            // and back-door reopen follow, as in the FCC03 routine.
            I2C.setBytes(ModImage.SCRimage, scrhndshk, 1, false);

            ModImage.PasswordSet = false;
            ModImage.BackDoorOpen = false;

            Globals.pause_mS(200);
            btFindI2Caddress_Click(this, null);
            OpenBackDoor();

            // A failure to find the module or reopen the back door after the restart also turns
            // the result negative.
            status |= I2C.I2C_comm_status;
            if (status >= 0)
            {
                Tslb_Status.Text = "EEPROM write " + i.ToString() + " bytes OK";
                Tslb_Status.BackColor = System.Drawing.Color.LawnGreen;
            }
            else
            {
                Tslb_Status.Text = "EEPROM write failed after " + i.ToString() + " bytes";
                Tslb_Status.BackColor = System.Drawing.Color.Pink;
            }
            return status;
        }


        ////////////////////
        // 4384
        private int WriteEE_FCC05(int sourceaddr, int destaddr, int bytes2burn)
        {
            int status = -1;
            int src, dest;
            int i = 0;
            int chunk;

            // scratch pad locations - ICC registers
            int imsg_eeprom_scr = 0x10087;
            // Four-byte command block: armcmd+2 (0x100DA) is the run byte and armcmd+3 (0x100DB)
            // the status byte, the same two that icc_go05 and icc_wait05 use.
            int armcmd = 0x100D8;
            int scrhndshk = 0x100BF;
            // The 10-byte command message is built in RAMimage[0x40..0x49] and copied to the same
            // offset in the module's RAM at device 0xFA.
            int eepramcmd = 0x40;       // command message in RAM
            int fcc = 0xF8;             // back door device address
            int ram = 0xFA;             // RAM and EEPROM buffer device address

            // Data pages go into module RAM at offset 0 and offset 32 in turn, and each message's
            // pointer field tells the module which half holds the page.
            int DEST_ADDR = 0;                  // first half of buffer
            int SRC_ADDR = 32;                  // second half of buffer
            int EEPROM_CHUNK = 32;              // EEPROM:  ATMEL hardware 32 bytes/page, FCC: message chunk is 32 bytes
            // Same 32-byte page alignment mask as in the other burn routines.
            int EEPROM_SIZE = ~(EEPROM_CHUNK - 1);
 
            // There is no size cap on this family; bytes2burn is used as given.
            src = sourceaddr & EEPROM_SIZE;
            dest = destaddr & EEPROM_SIZE;
            Tslb_Status.Text = "Writing EEPROM from PC image";
            Tslb_Status.BackColor = System.Drawing.Color.Yellow;
            
            // Nothing is sent until quiesce_wait05 sees the state register read 0x20.
            if ((status = quiesce_wait05()) >= 0)
            {
                // Sets the value that the code's note calls "enable EEPROM RAM" before any data is
                // staged in module RAM.
                ModImage.SCRimage[imsg_eeprom_scr & 0xffff] = 0x40; //0x40 to enable EEPROM RAM
                if ((status = I2C.I2C_Write(fcc, imsg_eeprom_scr, 2, ModImage.SCRimage, 1, imsg_eeprom_scr)) >= 0)
                {
                    // Resets icc_first_cmd so the first icc_wait05 in the loop requires a status
                    // of 0. After icc_go05 runs once, a status of 0x10 is also accepted.
                    icc_init05();
                    // Clears the run and status bytes and sets the second byte to 0x40 in the
                    // local copy; all four bytes go out in one transfer below.
                    ModImage.SCRimage[armcmd & 0xffff] = 0x00;  // set cmd none
                    ModImage.SCRimage[(armcmd + 1) & 0xffff] = 0x40;
                    ModImage.SCRimage[(armcmd + 2) & 0xffff] = 0x00;
                    ModImage.SCRimage[(armcmd + 3) & 0xffff] = 0x00;  // reserved
                    if ((status = I2C.I2C_Write(fcc, armcmd, 2, ModImage.SCRimage, 4, armcmd)) >= 0)
                    {
                        // Each pass stages up to two pages: data into RAM, wait for the core,
                        // message into RAM, run byte, go. i counts the bytes accounted for.
                        while (i < bytes2burn)
                        {
                            // write block
                            chunk = bytes2burn - i;
                            if (chunk > EEPROM_CHUNK)
                                chunk = EEPROM_CHUNK;
  
                            // Always stages a full 32-byte page at RAM offset 0, even when fewer
                            // bytes remain to be counted.
                            if ((status = I2C.I2C_Write(ram, DEST_ADDR, 2, ModImage.EEPROMimage, EEPROM_CHUNK, src)) < 0)
                                break; // error

                            // wait for FCC not busy
                            if ((status = icc_wait05()) < 0) 
                                break;   //abort - Fcc not responding

                            // build fcc message out
                            ModImage.RAMimage[eepramcmd + 0] = 0x09;    //opcode for transfer from ram to eeprom
                            // Message layout: opcode, flag, control, 16-bit length, 24-bit EEPROM
                            // address and 16-bit buffer pointer, all most significant byte first.
                            ModImage.RAMimage[eepramcmd + 1] = (short)(0x42);       //Flag
                            ModImage.RAMimage[eepramcmd + 2] = (short)(0x02);       // continue control message
                            // Splits the length into two bytes: a 32-byte chunk gives 0x00 and
                            // 0x20.
                            ModImage.RAMimage[eepramcmd + 3] = (short)((chunk >> 8) & 0xff); //OUTLEN_MSB
                            ModImage.RAMimage[eepramcmd + 4] = (short)((chunk) & 0xff); // OUTLEN_LSB
                            // Splits dest into three bytes: dest 0x001240 becomes 0x00, 0x12,
                            // 0x40.
                            ModImage.RAMimage[eepramcmd + 5] = (short)((dest >> 16) & 0xff);  //Address_2
                            ModImage.RAMimage[eepramcmd + 6] = (short)((dest >> 8) & 0xff);  //Address_1
                            ModImage.RAMimage[eepramcmd + 7] = (short)((dest >> 0) & 0xff);  //Address_0
                            // Points the module at buffer half 0, where the page was just staged.
                            ModImage.RAMimage[eepramcmd + 8] = (short)((DEST_ADDR >> 8) & 0xff); //OutPtr_MSB
                            ModImage.RAMimage[eepramcmd + 9] = (short)((DEST_ADDR >> 0) & 0xff); //OutPtr_LSB                 

                            // load message to fcc
                            if ((status = I2C.I2C_Write(ram, eepramcmd, 2, ModImage.RAMimage, 10, eepramcmd)) < 0)
                                break;
                            
                            // write command byte to logic scratch RAM
                            ModImage.SCRimage[(armcmd + 2) & 0xffff] = 0x03;  // set cmd run
                            // Sets the run byte in the local copy and sends it; icc_go05 then
                            // sends the run byte again together with a cleared status byte.
                            if ((status = I2C.I2C_Write(fcc, armcmd + 2, 2, ModImage.SCRimage, 1, armcmd + 2)) < 0) 
                                break;
                                                   
                            // icc_go05 also sets icc_first_cmd, so every later icc_wait05 accepts
                            // a status of 0x10 as well as 0.
                            if ((status = icc_go05()) < 0)    
                                break; //abort communication issue

                            // check progress
                            i += chunk;
                            // Progress advances by the chunk counted, not by the 32 bytes sent.
                            src += chunk;
                            dest += chunk;
                            Tslb_Status.Text = "EEPROM bytes written: " + i.ToString();
                            // second half of 64 byte chunk
                            if (i >= bytes2burn)
                                break;
                            // Second half: the page is staged at RAM offset 32, and the message
                            // below points the module at that half.
                            chunk = bytes2burn - i;
                            if (chunk > EEPROM_CHUNK)
                                chunk = EEPROM_CHUNK;

                            if ((status = I2C.I2C_Write(ram, SRC_ADDR, 2, ModImage.EEPROMimage, EEPROM_CHUNK, src)) < 0)
                                break; // error

                            // wait for FCC not busy
                            if ((status = icc_wait05()) < 0)
                                break;   //abort - Fcc not responding

                            // build fcc message out
                            ModImage.RAMimage[eepramcmd + 0] = 0x09;    //opcode for transfer from ram to eeprom
                            ModImage.RAMimage[eepramcmd + 1] = (short)(0x42);       //Flag
                            ModImage.RAMimage[eepramcmd + 2] = (short)(0x02);       // continue control message
                            // Opcode, flag and control byte are unchanged from the first message,
                            // so only bytes 3 to 9 (seven bytes) are resent for this half.
                            ModImage.RAMimage[eepramcmd + 3] = (short)((chunk >> 8) & 0xff); //OUTLEN_MSB
                            ModImage.RAMimage[eepramcmd + 4] = (short)((chunk) & 0xff); // OUTLEN_LSB
                            ModImage.RAMimage[eepramcmd + 5] = (short)((dest >> 16) & 0xff);  //Address_2
                            ModImage.RAMimage[eepramcmd + 6] = (short)((dest >> 8) & 0xff);  //Address_1
                            ModImage.RAMimage[eepramcmd + 7] = (short)((dest >> 0) & 0xff);  //Address_0
                            // Points the module at buffer half 32.
                            ModImage.RAMimage[eepramcmd + 8] = (short)((SRC_ADDR >> 8) & 0xff); //OutPtr_MSB
                            ModImage.RAMimage[eepramcmd + 9] = (short)((SRC_ADDR >> 0) & 0xff); //OutPtr_LSB    

                            // load changed part of message to fcc
                            if ((status = I2C.I2C_Write(ram, eepramcmd + 3, 2, ModImage.RAMimage, 7, eepramcmd + 3)) < 0)
                                break;

                            // write command byte to logic scratch RAM
                            ModImage.SCRimage[(armcmd + 2) & 0xffff] = 0x03;  // set cmd run
                            // Starts the second half's command, the same way as for the first
                            // half.
                            if ((status = I2C.I2C_Write(fcc, armcmd + 2, 2, ModImage.SCRimage, 1, armcmd + 2)) < 0)
                                break;

                            if ((status = icc_go05()) < 0)
                                break; //abort communication issue

                            // check progress
                            i += chunk;
                            src += chunk;
                            dest += chunk;
                            Tslb_Status.Text = "EEPROM bytes written: " + i.ToString();
                        }
                    }
                }
           }
            // Waits for the last command before the restart request, folding any timeout into the
            // result.
            status |= icc_wait05();

            // request that FCC soft-restart medaka
            ModImage.setSCRimage(scrhndshk, 0x01);
            // Restart request sent with setBytes to the qCDR/i32XCDR handshake register;
            // btRestartuP_Click uses the same register.
            I2C.setBytes(ModImage.SCRimage, scrhndshk, 1, false);

            ModImage.PasswordSet = false;
            ModImage.BackDoorOpen = false;

            Globals.pause_mS(200);
            btFindI2Caddress_Click(this, null);
            OpenBackDoor();

            status |= I2C.I2C_comm_status;
            if (status >= 0)
            {
                // This family reports its result in lblModuleFileStatus, while the FCC03 and FCC04
                // routines write Tslb_Status.
                lblModuleFileStatus.Text = "EEPROM write " + i.ToString() + " bytes OK";
                lblModuleFileStatus.BackColor = System.Drawing.Color.LawnGreen;
            }
            else
            {
                lblModuleFileStatus.Text = "EEPROM write failed after " + i.ToString() + " bytes";
                lblModuleFileStatus.BackColor = System.Drawing.Color.Pink;
            }
            return status;
        }




        //////////////////////////////////
        // read the eeprom
        public int ReadEE(int srcaddr, int destaddr, int bytes2read)
        {
            // Mirrors WriteEE: halt with E0, open the back door, then run the family-specific
            // reader. It returns -1 for an unknown type and otherwise the first negative status.
            int status = -1;

            // Selection follows the same family grouping as WriteEE.
            switch (Globals.uPselect)
            {
                case (int)Globals.uPtypes.FCC02:
                case (int)Globals.uPtypes.FCC03:
                    if ((status = WriteE0HaltPW()) >= 0)
                    {
                        if ((status = OpenBackDoor()) >= 0)
                            status = ReadEE_FCC03(srcaddr, destaddr, bytes2read);
                    }
                    break;

                case (int)Globals.uPtypes.iCDR:
                case (int)Globals.uPtypes.Sldpa:
                    if ((status = WriteE0HaltPW()) >= 0)
                    {
                        if ((status = OpenBackDoor()) >= 0)
                            status = ReadEE_FCC04(srcaddr, destaddr, bytes2read);
                    }
                    break;

                case (int)Globals.uPtypes.qCDR:
                case (int)Globals.uPtypes.i32XCDR:
                                        
                    if ((status = WriteE0HaltPW()) >= 0)
                    {
                        if ((status = OpenBackDoor()) >= 0)
                            status = ReadEE_FCC05(srcaddr, destaddr, bytes2read);
                    }
                    break;

                default:
                    // Unknown processor types report failure without any I2C traffic.
                    status = ReadEE_bogus();
                    break;
            }
            return status;
        }


        ////////////////////
        // uP is not FCC or 4224
        private int ReadEE_bogus(int a=0, int b=0, int c=0)
        {
            // Can't read code without uP selection
            Tslb_Status.Text = "EEPROM read failed: unknown processor type";
            // The three parameters are ignored; the method only reports failure.
            Tslb_Status.BackColor = System.Drawing.Color.Pink;
            return -1;
        }


        ////////////////////
        // fcc f4
        private int ReadEE_FCC03(int sourceaddr, int destaddr, int bytes2get)
        {
            // Flows like WriteEE_FCC03 in reverse: for each page the module copies EEPROM into
            // buffer half 0, and the PC then reads from that buffer.
            int status = -1;

            // fcc reads buffer and generally uses 32 byte reads - EEPROM_CHUNK

            if (bytes2get > 4096)
                bytes2get = 4096;
            int src, dest;
            int i, chunk;

            // scratchpad addresses
            short src_lo_noffset = 0x1005;		// source address low offset
            // Same control register as the FCC03 burn; the value 0x3 here starts the
            // EEPROM-to-buffer copy.
            short ctl_noffset = 0x10E5;		// control address offset
            short win_noffset = 0x10E6; 		// window offset
            short hi_noffset = 0x10E8;		// destination address high offset
            short hndshk_noffset = 0x109F;      // handshake register

            int SRC_ADDR = 0;
            int EEPROM_CHUNK = 32;              // BURN size is 32 bytes
            // Aligns the EEPROM address written to the destination register down to its 32-byte
            // page.
            int EEPROM_SIZE = ~(EEPROM_CHUNK - 1);

            // Sent before the idle check, so it goes out even when the read loop is skipped.
            ModImage.setSCRimageWord(src_lo_noffset, 0xE0E);
            I2C.setBytes(ModImage.SCRimage, src_lo_noffset, 2, false);

            // src is kept unaligned. Each pass reads the page containing src and takes only the
            // bytes from src to the end of that page.
            src = sourceaddr;
            dest = destaddr;
            i = 0;
            // Requires exactly 0 from quiesce_wait03 before reading. quiesce_wait03 also selects
            // table 33, which the control write below relies on.
            if ((status = quiesce_wait03()) == 0)
            {
                while (i < bytes2get)
                {
                    // updated eeprom source and destination address registers
                    ModImage.setSCRimageWord(win_noffset, SRC_ADDR);	// set source window address 
                    // The page address (src rounded down to 32) goes into the address word next to
                    // the window word, and both are sent in one 4-byte write.
                    ModImage.setSCRimageWord(hi_noffset, src & EEPROM_SIZE);     // set destination address
                    if ((status = I2C.setBytes(ModImage.SCRimage, win_noffset, 4, false)) < 0)
                        break;

                    // run it
                    ModImage.setSCRimage(ctl_noffset, 0x3);		// transfer eeprom to buffer
                    // Written with I2C_Write to the low byte 0xE5 on the current device address,
                    // one address byte, instead of through setBytes.
                    if ((status = I2C.I2C_Write(I2C.I2C_dev_addr, ctl_noffset & 0xff, 1, ModImage.SCRimage, 1, ctl_noffset & 0xff)) < 0)
                        break;

                    // wait for fcc to finish - quiesce - note very long max wait time
                    if ((status = quiesce_wait03()) < 0)
                        break;

                    // read buffer until end of segment or eeprom page size
                    if (src % EEPROM_CHUNK == 0)
                    {
                        // Aligned start: read up to one page, or fewer if less remains.
                        chunk = bytes2get - i;
                        if (chunk > EEPROM_CHUNK)
                            chunk = EEPROM_CHUNK;
                    }
                    else
                    {
                        // Unaligned start: read to the end of the page so the next pass starts
                        // aligned. For src 0x26 this reads 26 bytes from buffer offset 6, and the
                        // next src is 0x40.
                        chunk = EEPROM_CHUNK - (src % EEPROM_CHUNK); // src=0x0006/ chunk = 32-6=26
                    }

                    // increment destination and write to buffer
                    if ((status = I2C.I2C_Read(I2C.I2C_dev_addr, SRC_ADDR + (src % EEPROM_CHUNK), 1, ref ModImage.EEPROMimage,
                                           chunk, dest)) < 0)
                        break;

                    // dest and src advance by the same amount, so the image keeps the EEPROM's
                    // layout offset by destaddr - sourceaddr.
                    i += chunk;
                    dest += chunk;

                    // increment source by same amount as dest
                    src += chunk;

                    Tslb_Status.Text = "EEPROM bytes read: " + i.ToString();

                }
            }

            // The restart request goes out even when the read failed, so the module is not left
            // halted.
            ModImage.setSCRimage(hndshk_noffset, 0x01);		// request FCC restart medaka to clear EEPROM window
            I2C.setBytes(ModImage.SCRimage, hndshk_noffset, 1, false);

            // Same after-restart sequence as the burn routines: clear the flags, wait, search for
            // the address, reopen the back door.
            ModImage.PasswordSet = false;
            ModImage.BackDoorOpen = false;

            Globals.pause_mS(200);
            btFindI2Caddress_Click(this, null);
            OpenBackDoor();

            // The outcome of the reattach steps is folded into the read result.
            status |= I2C.I2C_comm_status;
            if (status >= 0)
            {
                Tslb_Status.Text = "EEPROM read " + i.ToString() + " bytes OK";
                Tslb_Status.BackColor = System.Drawing.Color.LawnGreen;
            }
            else
            {
                Tslb_Status.Text = "EEPROM read failed after " + i.ToString() + " bytes";
                Tslb_Status.BackColor = System.Drawing.Color.Pink;
            }
            return status;
        }

        
        ////////////////////
        // 4224
        private int ReadEE_FCC04(int sourceaddr, int destaddr, int bytes2get)
        {
            int status = -1;

            // FCC reads buffer and generally uses 32 byte reads - EEPROM_CHUNK

            int DEST_ADDR = 0;              // buffer window address
            // 32-byte pages, aligned with EEPROM_SIZE when the EEPROM address is set.
            int EEPROM_CHUNK = 32;          // EEPROM:  ATMEL hardware 32 bytes/page
            int EEPROM_SIZE = ~(EEPROM_CHUNK - 1);

            // Control registers are reached at the back-door address with one address byte; the
            // buffer at 0xFA is read with two.
            int scr = 0xF8;                 // back door device address
            int scraddrbytes = 1;
            int eeprom = 0xFA;              // EEPROM buffer device address

            // scratchpad addresses
            int ctl_noffset = 0x00E1 & 0x7ff;       // EEPROM control EEPROM_CNTRL_ADDR
            int win_noffset = 0x00E2 & 0x7ff;       // EEPROM window offset EEPROM_REMAP_ADDR
            int scrdest = 0x00E4 & 0x7ff;       // EEPROM address to read
            int scrhndshk = 0x0078;        // handshake register

            // Reads are capped at 8192 bytes on this family.
            if (bytes2get > 8192)
                bytes2get = 8192;
            int src, dest;
            int i, chunk;

            Tslb_Status.Text = "Reading EEPROM to PC image";
            Tslb_Status.BackColor = System.Drawing.Color.Yellow;

 
            src = sourceaddr;
            dest = destaddr;
            i = 0;
            // Requires exactly 0 from quiesce_wait04 before starting.
            if ((status = quiesce_wait04()) == 0)
            {
                while (i < bytes2get)
                {
                    // Buffer half 0 and the page address containing src are set together in one
                    // 4-byte write to 0xE2..0xE5.
                    ModImage.setSCRimageWord(win_noffset, DEST_ADDR);	// set source window address to DEST_ADDR buffer offset
                    ModImage.setSCRimageWord(scrdest, src & EEPROM_SIZE);     // set eeprom address selected by src 
                    if ((status = I2C.I2C_Write(scr, win_noffset, scraddrbytes, ModImage.SCRimage, 4, win_noffset)) < 0)
                        break;
            
                    // 0x03 in the control register starts the EEPROM-to-buffer copy;
                    // quiesce_wait04 then polls the same register until it returns to 0.
                    ModImage.setSCRimage(ctl_noffset, 0x03);		// transfer eeprom to buffer
                    if ((status = I2C.I2C_Write(scr, ctl_noffset, scraddrbytes, ModImage.SCRimage, 1, ctl_noffset)) < 0)
                        break;

                    // wait for fcc to finish - quiesce - note very long max wait time
                    if ((status = quiesce_wait04()) < 0)
                        break;

                    // Same chunk rule as ReadEE_FCC03: a full or remaining page when aligned,
                    // otherwise to the end of the page.
                    if (src % EEPROM_CHUNK == 0)
                    {
                        chunk = bytes2get - i;
                        if (chunk > EEPROM_CHUNK)
                            chunk = EEPROM_CHUNK;
                    }
                    else
                    {
                        chunk = EEPROM_CHUNK - (src % EEPROM_CHUNK); // src=0x0006/ chunk = 32-6=26
                    }

                    // increment destination and write to buffer
                    if ((status = I2C.I2C_Read(eeprom, DEST_ADDR + (src % EEPROM_CHUNK), 2, ref ModImage.EEPROMimage,
                                           chunk, dest)) < 0)
                        break;

                    // src and dest advance together, keeping image offsets in step with EEPROM
                    // addresses.
                    i += chunk;
                    dest += chunk;

                    // increment source by same amount as dest
                    src += chunk;

                    Tslb_Status.Text = "EEPROM bytes read: " + i.ToString();

                }
            }


            // request FCC to restart medaka
            ModImage.setSCRimage(scrhndshk, 0x01);
            // Restart request through setBytes at offset 0x0078, after which the reattach sequence
            // runs.
            I2C.setBytes(ModImage.SCRimage, scrhndshk, 1, false);

            ModImage.PasswordSet = false;
            ModImage.BackDoorOpen = false;

            Globals.pause_mS(200);
            btFindI2Caddress_Click(this, null);
            OpenBackDoor();

            status |= I2C.I2C_comm_status;
            if (status >= 0)
            {
                Tslb_Status.Text = "EEPROM read " + i.ToString() + " bytes OK";
                Tslb_Status.BackColor = System.Drawing.Color.LawnGreen;
            }
            else
            {
                Tslb_Status.Text = "EEPROM read failed after " + i.ToString() + " bytes";
                Tslb_Status.BackColor = System.Drawing.Color.Pink;
            }
            return status;
        }

        ////////////////////
        // 4384
        private int ReadEE_FCC05(int srcaddr, int destaddr, int bytes2get)
        {
            // k counts bytes copied into the image. It always advances in whole 32-byte steps.
            int status = -1;
            int src, dest;
            int k = 0;

            // Same enable register, command block, handshake and device addresses as
            // WriteEE_FCC05.
            int imsg_eeprom_scr = 0x10087;
            int armcmd = 0x100D8;
            int scrhndshk = 0x100BF;
            // The module places each page it reads at RAM offset 0, and the PC reads it from
            // there.
            int sramstackbase = 0x00;   // read buffer in RAM
            int eepramcmd = 0x40;       // command message in RAM
            int fcc = 0xF8;             // back door device address
            int ram = 0xFA;             // RAM device address

            // Every command asks for exactly 32 bytes.
            int EEPROM_CHUNK = 32;      // FCC: message chunk is 32 bytes

            Tslb_Status.Text = "Reading EEPROM to PC image";
            Tslb_Status.BackColor = System.Drawing.Color.Yellow;

            // fill buffer with 0xff to identify empty region
            ModImage.Fill(ref ModImage.EEPROMimage, (short)(-1));
            // Clears every EEPROMimage tag. Together with the -1 fill above this runs before any
            // I2C traffic, so a failed read leaves a blank, untagged image. EEPROMcompare is not
            // touched, so btProgramModule_Click can still compare a readback against the disk
            // file.
            ModImage.Fill(ref ModImage.EEPROMimageTags, (uint)(0x0));

            // The same start-up sequence as WriteEE_FCC05: wait for idle, enable, reset the
            // first-command flag, clear the command block.
            if ((status = quiesce_wait05()) >= 0)
            {
                ModImage.SCRimage[imsg_eeprom_scr & 0xffff] = 0x40; //0x40 to enable EEPROM RAM
                if ((status = I2C.I2C_Write(fcc, imsg_eeprom_scr, 2, ModImage.SCRimage, 1, imsg_eeprom_scr)) >= 0)
                {
                    icc_init05();
                    ModImage.SCRimage[armcmd & 0xffff] = 0x00; 
                    ModImage.SCRimage[(armcmd + 1) & 0xffff] = 0x40;
                    ModImage.SCRimage[(armcmd + 2) & 0xffff] = 0x00;
                    ModImage.SCRimage[(armcmd + 3) & 0xffff] = 0x00;  // reserved
                    if ((status = I2C.I2C_Write(fcc, armcmd, 2, ModImage.SCRimage, 4, armcmd)) >= 0)
                    {
                        dest = destaddr;
                        src = srcaddr;
                        // A request that is not a multiple of 32 is rounded up: 40 bytes takes two
                        // passes and copies 64.
                        while (k < bytes2get)
                        {
                            // build fcc message out
                            ModImage.RAMimage[eepramcmd + 0] = 0x0A;    //opcode for FCC mem -> SDC copy
                            ModImage.RAMimage[eepramcmd + 1] = (short)(0x42);       //Flag
                            ModImage.RAMimage[eepramcmd + 2] = (short)(0x03);       // continue control message
                            // The length is fixed at 32, giving 0x00 and 0x20.
                            ModImage.RAMimage[eepramcmd + 3] = (short)((EEPROM_CHUNK >> 8) & 0xff); //OUTLEN_MSB
                            ModImage.RAMimage[eepramcmd + 4] = (short)((EEPROM_CHUNK) & 0xff); // OUTLEN_LSB
                            // Splits the 24-bit source address most significant byte first, like
                            // the destination in WriteEE_FCC05.
                            ModImage.RAMimage[eepramcmd + 5] = (short)((src >> 16) & 0xff);  //Address_2
                            ModImage.RAMimage[eepramcmd + 6] = (short)((src >> 8) & 0xff);  //Address_1
                            ModImage.RAMimage[eepramcmd + 7] = (short)((src >> 0) & 0xff);  //Address_0
                            // Points the module at RAM offset 0 for its output.
                            ModImage.RAMimage[eepramcmd + 8] = (short)((sramstackbase >> 8) & 0xff); //OutPtr_MSB
                            ModImage.RAMimage[eepramcmd + 9] = (short)((sramstackbase >> 0) & 0xff); //OutPtr_LSB                 

                            // load message to fcc
                            if ((status = I2C.I2C_Write(ram, eepramcmd, 2, ModImage.RAMimage, 10, eepramcmd)) < 0)
                                break;

                            // tell the fcc to run the command
                            if ((status = icc_go05()) < 0)
                                break; //abort communication issue

                            // wait for FCC not busy
                            if ((status = icc_wait05()) < 0)
                                break;   //abort - Fcc not responding

                            // read it from fcc buffer memory
                            if ((status = I2C.I2C_Read(ram, sramstackbase, 2, ref ModImage.RAMimage, EEPROM_CHUNK, sramstackbase)) < 0)
                                break;

                            // RAMimage[0..31] is the staging area for each page, so after this
                            // read the PC's RAM image no longer holds module RAM in those bytes or
                            // at 0x40..0x49.
                            for (int j = 0; j < EEPROM_CHUNK; j++)
                                ModImage.EEPROMimage[dest + j] = ModImage.RAMimage[j];

                            // check progress
                            k += EEPROM_CHUNK;
                            // dest and src advance together, one page per pass.
                            dest += EEPROM_CHUNK; // increment destination
                            src += EEPROM_CHUNK; // increment source by same amount as dest
                            Tslb_Status.Text = "EEPROM bytes read: " + k.ToString();
                            // Each page is also logged to the shared I2C message window.
                            send_image_status_i2c_comm_msg();
                        }
                    }
                }
            }


            // request that FCC soft-restart medaka
            ModImage.SCRimage[scrhndshk & 0xffff] = 0x01;
            // Restart request written straight to the back-door address rather than through
            // setBytes; then the reattach sequence runs.
            I2C.I2C_Write(fcc, scrhndshk, 2, ModImage.SCRimage, 1, scrhndshk);

            ModImage.PasswordSet = false;
            ModImage.BackDoorOpen = false;

            Globals.pause_mS(200);
            btFindI2Caddress_Click(this, null);
            OpenBackDoor();

            status |= I2C.I2C_comm_status;
            if (status >= 0)
            {
                Tslb_Status.Text = "EEPROM read " + k.ToString() + " bytes OK";
                Tslb_Status.BackColor = System.Drawing.Color.LawnGreen;
            }
            else
            {
                Tslb_Status.Text = "EEPROM read failed after " + k.ToString() + " bytes";
                Tslb_Status.BackColor = System.Drawing.Color.Pink;
            }
            return status;
        }


        ////////////////////
        // 4384 inter core command handling
        private void icc_init05()
        {
            // Called after the enable write in both FCC05 routines, so the first icc_wait05
            // accepts only a status of 0.
            icc_first_cmd = false;
        }

        /// <summary>
        /// Starts the staged command by setting the run byte to 3 and clearing the status byte,
        /// sending both as one 2-byte write to 0x100DA..0x100DB. icc_first_cmd is set before the
        /// write, whatever its result.
        /// </summary>
        private int icc_go05()
        {
            int armcmd_run = 0x100DA;
            int armcmd_status = 0x100DB;

            ModImage.SCRimage[armcmd_run & 0xffff] = 0x03;      // set cmd run
            ModImage.SCRimage[armcmd_status & 0xffff] = 0x00;
            icc_first_cmd = true;
            return I2C.I2C_Write(0xF8, armcmd_run, 2, ModImage.SCRimage, 2, armcmd_run);
        }

        /// <summary>
        /// Polls the run and status bytes until the module has taken the command and reports a done
        /// status. Returns 0 on success, or -1 on a read error or when the polls run out.
        /// </summary>
        private int icc_wait05()
        {
            int status = -1;
            int armcmd_run = 0x100DA;
            int armcmd_status = 0x100DB;
            // The loop steps by 10000, so there are at most five polls. This method adds no delay
            // between them, so the wait time depends on how long each I2C read takes.
            int MAX_WAIT = 50000;

            for (int t = 0; t < MAX_WAIT; t += 10000)
            {
                // A failed read ends the wait at once with -1.
                if (I2C.I2C_Read(0xF8, armcmd_run, 2, ref ModImage.SCRimage, 2, armcmd_run) < 0)
                    break;

                // A run byte of 0 means the module has taken the command; the status byte then
                // decides whether it finished.
                if (ModImage.SCRimage[armcmd_run & 0xffff] == 0)
                {
                    if (icc_first_cmd)
                    {
                        // Once a command has been started, status 0x10 and status 0 both count as
                        // done.
                        if (ModImage.SCRimage[armcmd_status & 0xffff] == 0x10 || ModImage.SCRimage[armcmd_status & 0xffff] == 0)
                        {
                            status = 0;
                            break;
                        }
                    }
                    else if (ModImage.SCRimage[armcmd_status & 0xffff] == 0)
                    {
                        // Before any icc_go05, only status 0 counts as done.
                        status = 0;
                        break;
                    }
                }
            }
            return status;
        }


        ////////////////////
        // wait for the FCC to go idle
        private int quiesce_wait05()
        {
            // Returns 0 once the state register reads 0x20, otherwise -1 after 263 polls (t = 0,
            // 16000 … 4192000).
            int status = -1;
            int scrstate = 0x1009F;
            int IDLE = 0x20;
            int MAX_WAIT = 4200000;

            for (int t = 0; t < MAX_WAIT; t += 16000)
            {
                // A failed read is not checked here; the loop keeps polling with whatever value
                // SCRimage already holds.
                I2C.I2C_Read(0xF8, scrstate, 2, ref ModImage.SCRimage, 1, scrstate);
                if (ModImage.SCRimage[scrstate & 0xffff] == IDLE)
                {
                    status = 0;
                    break;
                }
            }
            return status;
        }

        /// <summary>
        /// Polls the control register at 0xE1 through the back door until it reads 0, for at most
        /// 263 reads. Read errors do not stop the loop.
        /// </summary>
        private int quiesce_wait04()
        {
            int status = -1;
            int IDLE = 0;
            int MAX_WAIT = 4200000;
            int scr = 0xF8;
            int scraddrbytes = 1;
            int ctl_noffset = 0x00E1;

            for (int t = 0; t < MAX_WAIT; t += 16000)
            {
                // The value lands at SCRimage[0xE1], the same slot the burn and read routines use
                // when building control writes.
                I2C.I2C_Read(scr, ctl_noffset, scraddrbytes, ref ModImage.SCRimage, 1, ctl_noffset & 0x7ff);
                if (ModImage.SCRimage[ctl_noffset & 0x7ff] == IDLE)
                {
                    status = 0;
                    break;
                }
            }
            return status;
        }

        /// <summary>
        /// Selects table 33 once, then polls the control offset 0xE5 on the current device address
        /// until it reads 0, for at most 263 reads.
        /// </summary>
        private int quiesce_wait03()
        {
            int status = -1;
            int IDLE = 0;
            int MAX_WAIT = 4200000;
            int ctl_noffset = 0xE5;
            int table = 33;

            I2C.setTable(table);
            for (int t = 0; t < MAX_WAIT; t += 16000)
            {
                // The value is stored at SCRimage[0xE5], not at the 0x10E5 offset the FCC03
                // routines pass to setBytes.
                I2C.I2C_Read(I2C.I2C_dev_addr, ctl_noffset, 1, ref ModImage.SCRimage, 1, ctl_noffset);
                if (ModImage.SCRimage[ctl_noffset] == IDLE)
                {
                    status = 0;
                    break;
                }
            }
            return status;
        }



        ////////////////////
        public void btReadRam_Click(object sender, EventArgs e)
        {
            int status = 0;

            lblModuleFileStatus.Text = "Reading module RAM";
            lblModuleFileStatus.BackColor = System.Drawing.Color.Yellow;
            // Reads the whole RAM of the selected type into the PC image through whichever family
            // reader ReadRAM picks.
            status = ReadRAM(0, Globals.uPdefs[Globals.uPselect].ramsize);
            if (status < 0)
            {
                lblModuleFileStatus.Text = "Module RAM Read FAILED";
                lblModuleFileStatus.BackColor = System.Drawing.Color.Pink;
            }
            else
            {
                lblModuleFileStatus.Text = "Module RAM Read OK";
                lblModuleFileStatus.BackColor = System.Drawing.Color.LawnGreen;
                // After a good read, looks for a MapDef file whose name contains the firmware
                // version and loads it.
                btGetMdForCurrentFw_Click(this, null);
            }

            // Tells any grid showing the image that the data changed, whether the read succeeded
            // or not.
            MapDef.call_dgv_edit_status_update();

            send_image_status_i2c_comm_msg();
        }


        private void btReadRamPage_Click(object sender, EventArgs e)
        {
            int status = 0;

            lblModuleFileStatus.Text = "Reading module RAM";
            lblModuleFileStatus.BackColor = System.Drawing.Color.Yellow;
            // Reads one 256-byte page starting at imageIndex.
            status = ReadRAM(imageIndex, 256);
            if (status < 0)
            {
                lblModuleFileStatus.Text = "Module RAM Read FAILED";
                lblModuleFileStatus.BackColor = System.Drawing.Color.Pink;
            }
            else
            {
                lblModuleFileStatus.Text = "Module RAM Read OK";
                lblModuleFileStatus.BackColor = System.Drawing.Color.LawnGreen;
            }

            MapDef.call_dgv_edit_status_update();

            send_image_status_i2c_comm_msg();
        }


        private void btWriteRamSetup_Click(object sender, EventArgs e)
        {
            int status = 0;

            lblModuleFileStatus.Text = "Writing Setups to module from RAM image";
            lblModuleFileStatus.BackColor = System.Drawing.Color.Yellow;
            // Writes every tagged byte of the RAM image through the front door.
            status = WriteSetupRAM();
            // Runs the CPUs whatever the write returned. The run handler leaves its own result in
            // Tslb_Status, and lblModuleFileStatus below shows the write result.
            btRunUp_Click(sender, e);

            if (status < 0)
            {
                lblModuleFileStatus.Text = "Setup Write FAILED";
                lblModuleFileStatus.BackColor = System.Drawing.Color.Pink;
            }
            else
            {
                lblModuleFileStatus.Text = "Setup Write OK";
                lblModuleFileStatus.BackColor = System.Drawing.Color.LawnGreen;
            }

            MapDef.call_dgv_edit_status_update();

            send_mod_status_i2c_comm_msg();
        }


        ////////////////////
        public int WriteSetupRAM()
        {
            // Scans a fixed 4096 bytes whatever the selected type's RAM size.
            int RamSize = 4096;
            Tslb_Status.Text = "Writing Setups in PC image to RAM";
            Tslb_Status.BackColor = System.Drawing.Color.Yellow;

            int status, i;
            // Works in 8-byte groups. Inside each group, every run of consecutive TAG_SET bytes is
            // sent in one transfer, so no transfer crosses an 8-byte boundary. With tags at
            // 0x10..0x12 and 0x15, it writes three bytes at 0x10 and then one at 0x15.
            ushort chunk = 8;
            int bytes_written = 0;
            ushort n = 0;
            ushort numbytes = 0;
            int m;
            int page;
            // -1 forces a table select before the first write.
            int pagenow = -1;

            status = 0;
            i = 0;

            while (i < RamSize)
            {
                n = (ushort)i;
                while (n < i + chunk)
                {
                    if ((ModImage.RAMimageTags[n] & ModImage.TAG_SET) != 0)
                    {
                        for (m = n + 1; m < i + chunk; m++)
                        {
                            if ((ModImage.RAMimageTags[m] & ModImage.TAG_SET) == 0)
                                break;
                        }
                        numbytes = (ushort)(m - n);

                        // One table covers 128 bytes: address 0x1A0 is in table 3. The table is
                        // selected again only when a run falls in a different table from the
                        // previous one.
                        page = n >> 7;
                        if (page != pagenow)
                        {
                            if ((status = I2C.setTable(page)) < 0)
                                break;
                            pagenow = page;
                        }

                        // getFrontDoorDataAddress converts the image address into the on-wire
                        // offset for the current table.
                        if ((status = I2C.I2C_Write(I2C.I2C_dev_addr, I2C.getFrontDoorDataAddress(n), 1, ModImage.RAMimage, numbytes, n)) < 0)
                            break;
                        // A 5 ms pause after each transfer.
                        Globals.pause_mS(5);
                        bytes_written += numbytes;
                        Tslb_Status.Text = "Setup bytes written: " + bytes_written.ToString();
                        // Jumps to the first untagged byte after the run, so each tagged byte is
                        // written only once.
                        n = (ushort) m;
                    }
                    else
                        ++n;
                    
                }
                // Stops the whole write at the first failed transfer, keeping that negative status
                // for the caller.
                if (status < 0)
                    break;
                i += chunk;
            }

            if (status >= 0)
            {
                Tslb_Status.Text = "Setup write " + bytes_written.ToString() + "bytes to RAM OK";
                Tslb_Status.BackColor = System.Drawing.Color.LawnGreen;
            }
            else
            {
                Tslb_Status.Text = "Setup write failed after " + bytes_written.ToString() + " bytes";
                Tslb_Status.BackColor = System.Drawing.Color.Pink;
            }
            // The summary is also logged to the shared I2C message window.
            send_image_status_i2c_comm_msg();
            return status;
        }

        
        ////////////////////
        public int ReadRAM(int ramaddr, int bytes2read)
        {

            // front or back door, depending on uP selected 
            int status = -1;

            // The reader is chosen once by processor type and then called with the same address
            // and length.
            Func<int, int, int> ReadRAM_uP;
            switch (Globals.uPselect)
            {
                case (int) Globals.uPtypes.FCC02:
                case (int) Globals.uPtypes.FCC03:
                    // FCC02/FCC03 go through the paged front door.
                    ReadRAM_uP = ReadRAM_FCC0203;
                    break;

                case (int) Globals.uPtypes.iCDR:
                case (int) Globals.uPtypes.Sldpa:
                case (int) Globals.uPtypes.qCDR:
                case (int) Globals.uPtypes.i32XCDR:
                    // The other four types read RAM directly at device 0xFA.
                    ReadRAM_uP = ReadRAM_FCC0405;
                    break;

                default:
                    // Unknown types get a reader that only reports failure.
                    ReadRAM_uP = ReadRAM_bogus;
                    break;
            }

            status = ReadRAM_uP(ramaddr, bytes2read);
            return status;
        }


        /// <summary>
        /// Both parameters are ignored; the method always returns -1.
        /// </summary>
        public int ReadRAM_bogus(int ignore0, int ignore1)
        {
            Tslb_Status.Text = "RAM read failed: unknown processor type";
            Tslb_Status.BackColor = System.Drawing.Color.Pink;
            return -1;
        }

        public int ReadRAM_FCC0203(int startaddr, int bytes2read)
        {
            int status = -1;
            
            Tslb_Status.Text = "Reading RAM to PC image (back door)";
            Tslb_Status.BackColor = System.Drawing.Color.Yellow;
            
            int bytes_read, chunk, chunk1, i;
            // Requests are trimmed so they stop at this type's RAM size.
            int ramsize = Globals.uPdefs[Globals.uPselect].ramsize;
            // Reads never cross a 128-byte table boundary.
            chunk = 128;

            int addr, base_addr;

            int start_addr = startaddr;
            // Only the low 15 bits of the start address are used.
            start_addr &= 0x7fff;

            // Trims the length to the end of RAM: with ramsize 4096, start 4000 and 256 requested,
            // 96 bytes are read.
            if (start_addr + bytes2read >= ramsize)
                bytes2read = ramsize - start_addr;

            // An unaligned start reads only to the end of its 128-byte block first: start 0x1A0
            // has base 0x180 and a first chunk of 96 bytes.
            base_addr = start_addr & (~(chunk - 1));
            addr = start_addr;
            chunk1 = chunk;
            if (addr % chunk != 0)
                chunk1 = chunk - (addr % chunk);


            // Clears the low three tag bits over the requested range and sets bit 0x4. The
            // unmasked startaddr is used here, while the read itself uses the masked start.
            ModImage.clrTags(ModImage.RAMimageTags, startaddr, bytes2read, 0x7u);
            ModImage.setTags(ModImage.RAMimageTags, startaddr, bytes2read, 0x4u);


            bytes_read = 0;
            while (bytes_read < bytes2read)
            {
                // Selects the table that holds addr before each block.
                if ((status = I2C.setTableByAddress(addr)) < 0)
                    break;                              // fatal abort
                
                // Addresses above 0x7F are reached through the upper half of the window: 0x1A0
                // becomes offset 0xA0, while 0x40 stays 0x40.
                if (addr > 0x07f)
                    i = (addr & 0x7f) | 0x80;
                else
                    i = addr;

                // The value read lands at RAMimage[addr], keeping the image indexed by RAM
                // address.
                if ((status = I2C.I2C_Read(I2C.I2C_dev_addr, i, 1, ref ModImage.RAMimage, chunk1, addr)) < 0)
                    break;                              // fatal abort

                bytes_read += chunk1;
                // After the first block, base_addr steps by 128, so every later block starts
                // aligned.
                base_addr += chunk;
                addr = base_addr;

                // The last block reads only what remains.
                if (bytes2read - bytes_read >= chunk)
                    chunk1 = chunk;
                else
                    chunk1 = bytes2read - bytes_read;
            }
             
            if (status >= 0)
            {
                Tslb_Status.Text = "RAM read " + bytes_read.ToString() + " bytes OK";
                Tslb_Status.BackColor = System.Drawing.Color.LawnGreen;
            }
            else
            {
                Tslb_Status.Text = "RAM read failed after " + bytes_read.ToString() + " bytes";
                Tslb_Status.BackColor = System.Drawing.Color.Pink;
            }
            return status;
        }


        public int ReadRAM_FCC0405(int startaddr, int bytes2read)
        {
            int status = -1;

            Tslb_Status.Text = "Reading RAM to PC image (back door)";
            Tslb_Status.BackColor = System.Drawing.Color.Yellow;
            
            int bytes_read, chunk, chunk1;
            int ramsize = Globals.uPdefs[Globals.uPselect].ramsize;
            chunk = 128;
            // This reader talks to device 0xFA with two address bytes, so no table switching is
            // needed.
            int ram = 0xFA;         // RAM device address
            int ramaddrbytes = 2;
            
            int addr;

            int start_addr = startaddr;
            // Same 15-bit mask and end-of-RAM trim as the FCC02/FCC03 reader.
            start_addr &= 0x7fff;

            if (start_addr + bytes2read >= ramsize)
                bytes2read = ramsize - start_addr;


            // Same tag update as the FCC02/FCC03 reader: the low three bits are cleared, then bit
            // 0x4 is set.
            ModImage.clrTags(ModImage.RAMimageTags, startaddr, bytes2read, 0x7u);
            ModImage.setTags(ModImage.RAMimageTags, startaddr, bytes2read, 0x4u);


            bytes_read = 0;
            // Blocks start at the given address and are not aligned; each is 128 bytes except
            // possibly the last.
            addr = start_addr;
            while (bytes_read < bytes2read)
            {
                if (bytes2read - bytes_read >= chunk)
                    chunk1 = chunk; // buffer read of 128
                else
                    chunk1 = bytes2read - bytes_read;   // read remainder



                // The value read lands at RAMimage[addr].
                if ((status = I2C.I2C_Read(ram, addr, ramaddrbytes, ref ModImage.RAMimage, chunk1, addr)) < 0)
                    break;

                addr += chunk1;
                bytes_read += chunk1;


                Tslb_Status.Text = "RAM bytes read: " + bytes_read.ToString();
            }
            
            if (status >= 0)
            {
                Tslb_Status.Text = "RAM read " + bytes_read.ToString() + " bytes OK";
                Tslb_Status.BackColor = System.Drawing.Color.LawnGreen;
            }
            else
            {
                Tslb_Status.Text = "RAM read failed after " + bytes_read.ToString() + " bytes";
                Tslb_Status.BackColor = System.Drawing.Color.Pink;
            }

            // This reader also logs to the I2C window and refreshes any grid, which the
            // FCC02/FCC03 reader leaves to its callers.
            send_image_status_i2c_comm_msg();
            MapDef.call_dgv_edit_status_update();

            return status;

        }


        ////////////////////
        public int ReadSetupRAM()
        {

            int status, bytes_read, i, j;
            // Scans a fixed 4096 bytes in 128-byte segments.
            int RamSize = 4096;
            Tslb_Status.Text = "Reading Setups in RAM to PC image";
            Tslb_Status.BackColor = System.Drawing.Color.Yellow;
            int chunk = 128;


            int bytes2read;
            bytes_read = 0;
            status = 0;
            i = 0; // segment
             j = 0;
            bytes2read = 0;

            while (i < RamSize)
            {
                // Finds the first tagged byte j in the segment, then walks back from the segment's
                // end to the last tagged byte k. The whole span j..k is read in one ReadRAM call,
                // including untagged bytes between them. Tags at 0x105 and 0x130 give one 44-byte
                // read from 0x105.
                for (j = i; j < i + chunk; j++)
                {
                    if ((ModImage.RAMimageTags[j] & ModImage.TAG_SET) == ModImage.TAG_SET)
                    {
                        for (int k = i + chunk - 1; k >= j; k--)
                        {
                            if ((ModImage.RAMimageTags[k] & ModImage.TAG_SET) == ModImage.TAG_SET)
                            {
                                bytes2read = k - j + 1;

                                // ReadRAM updates the tags over the span it reads (low three bits
                                // cleared, bit 0x4 set), and its status messages are replaced by
                                // the running count below.
                                if ((status = ReadRAM(j, bytes2read)) < 0)
                                    break;

                                bytes_read += bytes2read;
                                Tslb_Status.Text = "Setup bytes read: " + bytes_read.ToString();
                                // Both breaks are needed: the inner one after the span is read,
                                // and the outer one so the segment scan moves on to the next
                                // segment.
                                break;
                            }
                        }
                        break;
                    }
                }
                // A failed read stops the scan, and the count shows bytes read before the failure.
                if (status < 0)
                    break;

                i += chunk;
            }

            if (status >= 0)
            {
                Tslb_Status.Text = "Setup read " + bytes_read.ToString() + " bytes from RAM OK";
                Tslb_Status.BackColor = System.Drawing.Color.LawnGreen;
            }
            else
            {
                Tslb_Status.Text = "Setup read failed after " + bytes_read.ToString() + " bytes";
                Tslb_Status.BackColor = System.Drawing.Color.Pink;
            }

            send_image_status_i2c_comm_msg();
            return status;
        }


        ////////////////////
        public int WriteSetupSCR()
        {
            // Scans the whole SCR size of the selected type, in 128-byte segments.
            int RamSize = Globals.uPdefs[Globals.uPselect].scrsize;
            Tslb_Status.Text = "Writing Setups in PC image to SCR";
            Tslb_Status.BackColor = System.Drawing.Color.Yellow;

            int status, i;
            // Runs are grouped within 128-byte segments, not the 8-byte groups WriteSetupRAM uses.
            ushort chunk = 128;
            int bytes_written = 0;
            ushort n = 0;
            ushort numbytes = 0;
            int m;

            // scr stuff for back door
            int I2C_device = 0xF8; // back door device address
            // Back-door SCR writes use two address bytes.
            int scraddrbytes = 2;
            

            int page;
            int pagenow = -1;

            status = 0;
            i = 0;

            while (i < RamSize)
            {
                n = (ushort)i;
                while (n < i + chunk)
                {
                    if ((ModImage.SCRimageTags[n] & ModImage.TAG_SET) != 0)
                    {
                        for (m = n + 1; m < i + chunk; m++)
                        {
                            if ((ModImage.SCRimageTags[m] & ModImage.TAG_SET) == 0)
                                break;
                        }
                        numbytes = (ushort)(m - n);

                        // The table is still selected per 128-byte page, as in the front-door
                        // writer, even though the data goes to the back-door address.
                        page = n >> 7;
                        if (page != pagenow)
                        {
                            if ((status = I2C.setTable(page)) < 0)
                                break;
                            pagenow = page;
                        }
                        // Bit 16 is added to the image offset on the wire, so SCR byte n goes to
                        // register 0x10000 | n.
                        if ((status = I2C.I2C_Write(I2C_device, n | 0x010000, scraddrbytes, ModImage.SCRimage, numbytes, n)) < 0)
                            break;
                        Globals.pause_mS(5);
                        bytes_written += numbytes;
                        Tslb_Status.Text = "Setup bytes written: " + bytes_written.ToString();
                        // Moves past the run just written, as in WriteSetupRAM.
                        n = (ushort)m;
                    }
                    else
                        ++n;

                }
                if (status < 0)
                    break;
                i += chunk;
            }

            if (status >= 0)
            {
                Tslb_Status.Text = "Setup write " + bytes_written.ToString() + "bytes to SCR OK";
                Tslb_Status.BackColor = System.Drawing.Color.LawnGreen;
            }
            else
            {
                Tslb_Status.Text = "Setup write failed after " + bytes_written.ToString() + " bytes";
                Tslb_Status.BackColor = System.Drawing.Color.Pink;
            }
            send_image_status_i2c_comm_msg();
            return status;
        }

        ////////////////////////
        /// run control
        /// 
        public void btRunUp_Click(object sender, EventArgs e)
        {
            // Loads and writes the per-type password first, so the run-control register can be
            // written.
            btSelectPw_Finisar.PerformClick();
            btWritePassword.PerformClick();

            switch(Globals.uPselect)
            {
                case (int)Globals.uPtypes.FCC02:
                case (int)Globals.uPtypes.FCC03:
                    // FCC02/FCC03 run control is one byte at 0x104B: 1 runs, and 0 halts (in
                    // btHaltUp_Click).
                    ModImage.setSCRimage(0x104B, 1);
                    I2C.setBytes(ModImage.SCRimage, 0x104B, 1, false);
                    break;

                case (int)Globals.uPtypes.iCDR:
                case (int)Globals.uPtypes.Sldpa:
                    // iCDR/Sldpa run control lives at 0x10056, qCDR/i32XCDR at 0x100A1; both take
                    // RunBothCPU to run and 0x33 to halt.
                    ModImage.setSCRimage(0x10056, RunBothCPU); // run both cores
                    I2C.setBytes(ModImage.SCRimage, 0x10056, 1, false);
                    break;

                case (int)Globals.uPtypes.qCDR:
                case (int)Globals.uPtypes.i32XCDR:  
                    ModImage.setSCRimage(0x100A1, RunBothCPU);
                    I2C.setBytes(ModImage.SCRimage, 0x100A1, 1, false);
                    break;

                default:
                    Tslb_Status.Text = "Processor type unknown";
                    Tslb_Status.BackColor = System.Drawing.Color.Pink;
                    break;
            }

            // The final label is decided by I2C_comm_status after the password and register
            // writes. For an unknown type that is the password write's status, so its message is
            // replaced.
            if (I2C.I2C_comm_status < 0)
            {
                Tslb_Status.Text = "Run CPUs failed";
                Tslb_Status.BackColor = System.Drawing.Color.Pink;
            }
            else
            {
                Tslb_Status.Text = "Run CPUs Succeded";
                Tslb_Status.BackColor = System.Drawing.Color.LawnGreen;
            }
        }

        public void btHaltUp_Click(object sender, EventArgs e)
        {
            // Same password step as btRunUp_Click.
            btSelectPw_Finisar.PerformClick();
            btWritePassword.PerformClick();

            switch (Globals.uPselect)
            {
                case (int)Globals.uPtypes.FCC02:
                case (int)Globals.uPtypes.FCC03:
                    // Writing 0 to the FCC02/FCC03 run byte halts it.
                    ModImage.setSCRimage(0x104B, 0);
                    I2C.setBytes(ModImage.SCRimage, 0x104B, 1, false);
                    break;

                case (int)Globals.uPtypes.iCDR:
                case (int)Globals.uPtypes.Sldpa:
                    ModImage.setSCRimage(0x10056, 0x33);  // halt both cores
                    I2C.setBytes(ModImage.SCRimage, 0x10056, 1, false);
                    break;

                case (int)Globals.uPtypes.qCDR:
                case (int)Globals.uPtypes.i32XCDR: 
                    ModImage.setSCRimage(0x100A1, 0x33);
                    I2C.setBytes(ModImage.SCRimage, 0x100A1, 1, false);
                    break;

                default:
                    Tslb_Status.Text = "Processor type unknown";
                    Tslb_Status.BackColor = System.Drawing.Color.Pink;
                    break;
            }

            if (I2C.I2C_comm_status < 0)
            {
                Tslb_Status.Text = "Halt CPUs failed";
                Tslb_Status.BackColor = System.Drawing.Color.Pink;
            }
            else
            {
                Tslb_Status.Text = "Halt CPUs Succeded";
                Tslb_Status.BackColor = System.Drawing.Color.LawnGreen;
            }
        }

        public void btRestartuP_Click(object sender, EventArgs e)
        {
            // Same password step as btRunUp_Click.
            btSelectPw_Finisar.PerformClick();
            btWritePassword.PerformClick();

            switch (Globals.uPselect)
            {
                case (int)Globals.uPtypes.FCC02:
                case (int)Globals.uPtypes.FCC03:
                    // Writes 0x01 to the handshake register to ask for a restart; FCC03 and FCC05
                    // use the same registers as after their EEPROM writes.
                    ModImage.setSCRimage(0x109F, 0x01);
                    I2C.setBytes(ModImage.SCRimage, 0x109F, 1, false);
                    break;

                case (int)Globals.uPtypes.iCDR:
                case (int)Globals.uPtypes.Sldpa:
                    ModImage.setSCRimage(0x10078, 0x01);
                    I2C.setBytes(ModImage.SCRimage, 0x10078, 1, false);
                    break;

                case (int)Globals.uPtypes.qCDR:
                case (int)Globals.uPtypes.i32XCDR: 
                    ModImage.setSCRimage(0x100BF, 0x01);
                    I2C.setBytes(ModImage.SCRimage, 0x100BF, 1, false);
                    break;

                default:
                    Tslb_Status.Text = "CPU type unknown";
                    Tslb_Status.BackColor = System.Drawing.Color.Pink;
                    break;
            }
            // Gives the module 200 ms to restart before the address search.
            Globals.pause_mS(200);

            // The restart drops the password and back-door state, so the flags are cleared; unlike
            // the EEPROM routines, the back door is not reopened here.
            ModImage.PasswordSet = false;
            ModImage.BackDoorOpen = false;

            // Rediscovering the address also sets I2C_comm_status, which decides the reboot
            // message.
            btFindI2Caddress_Click(sender, e);

            if (I2C.I2C_comm_status < 0)
            {
                Tslb_Status.Text = "Reboot CPUs failed";
                Tslb_Status.BackColor = System.Drawing.Color.Pink;
            }
            else
            {
                Tslb_Status.Text = "Reboot CPUs Succeded";
                Tslb_Status.BackColor = System.Drawing.Color.LawnGreen;
            }
        }


        //////////////////////
        /// Read SCR
        /// 
        /// 
        public void btReadAllSCR_Click(object sender, EventArgs e)
        {

            // FCC02/FCC03 read SCR through the paged front door. The other families read it
            // through the back door, with one address byte for iCDR/Sldpa and two for
            // qCDR/i32XCDR.
            switch (Globals.uPselect)
            {
                case (int)Globals.uPtypes.FCC02:
                case (int)Globals.uPtypes.FCC03:
                    ReadAllSCR_FrontDoor();
                    break;
                
                case (int)Globals.uPtypes.iCDR:
                case (int)Globals.uPtypes.Sldpa:
                    ReadAllSCR_BackDoor(1);
                    break;

                case (int)Globals.uPtypes.qCDR:
                case (int)Globals.uPtypes.i32XCDR: 
                    ReadAllSCR_BackDoor(2);
                    break;

                default:
                    Tslb_Status.Text = "SCR read aborted: processor type unknown";
                    Tslb_Status.BackColor = System.Drawing.Color.Pink;
                    break;
            }
        }

        public int ReadAllSCR_FrontDoor()
        {
            int status = -1;
            // Reads the whole SCR of the selected type in 128-byte blocks.
            int ScrSize = Globals.uPdefs[Globals.uPselect].scrsize;
            int chunk = 128;
            int bytes_read = 0;
            // Used as the I2C address-byte count, not as a length.
            int bytes2read = 1;

            Tslb_Status.Text = "Reading SCR to PC image (front door)";
            Tslb_Status.BackColor = System.Drawing.Color.Yellow;

            // The image is cleared to -1 with tags reset before reading, so a failed read leaves
            // untouched bytes visible as -1.
            ModImage.clrTags(ModImage.SCRimageTags, 0, ScrSize, 0x7u);
            ModImage.Fill(ref ModImage.SCRimage, (short)(-1));
            
            // If no password has been written since the last restart, finds the module and writes
            // the per-type password first.
            if (!ModImage.PasswordSet)
            {
                btFindI2Caddress_Click(this, null);
                btSelectPw_Finisar_Click(this, null);
                this.btWritePassword_Click(this, null);
            }

            bytes_read = 0;
            while (bytes_read < ScrSize)
            {
                // SCR tables start at 32: bytes_read 0x180 selects table 35.
                if ((status = I2C.setTable(32 + (bytes_read >> 7))) < 0) // scr select
                    break;                              // fatal abort

                // bytes_read is always a multiple of 128, so the offset is always 0x80, the upper
                // half of the table window.
                if ((status = I2C.I2C_Read(I2C.I2C_dev_addr, (bytes_read & 0x07f) | 0x80, bytes2read, ref ModImage.SCRimage, chunk, bytes_read)) < 0)
                    break;                              // fatal abort

                // The label shows the count before this block is added.
                Tslb_Status.Text = "SCR bytes read: " + bytes_read.ToString();
                bytes_read += chunk;
            }

            if (status >= 0)
            {
                Tslb_Status.Text = "SCR read " + bytes_read.ToString() + " bytes OK";
                Tslb_Status.BackColor = System.Drawing.Color.LawnGreen;
            }
            else
            {
                Tslb_Status.Text = "SCR read failed after " + bytes_read.ToString() + " bytes";
                Tslb_Status.BackColor = System.Drawing.Color.Pink;
            }
            return status;
        }


        public int ReadAllSCR_BackDoor(int addrsize)
        {
            int status = -1;
            int ScrSize = Globals.uPdefs[Globals.uPselect].scrsize;
            int chunk = 128;
            int bytes_read = 0;

            Tslb_Status.Text = "Reading SCR to PC image (back door)";
            Tslb_Status.BackColor = System.Drawing.Color.Yellow;

            ModImage.clrTags(ModImage.SCRimageTags, 0, ScrSize, 0x7u);
            ModImage.Fill(ref ModImage.SCRimage, (short)(-1));

            // Reopens the back door when either flag was cleared by a restart.
            if (!ModImage.PasswordSet || !ModImage.BackDoorOpen)
            {
                this.OpenBackDoor();
            }


            bytes_read = 0;
            while (bytes_read < ScrSize)
            {
                // The back door gives a flat address space, so the read address is simply
                // bytes_read.
                if ((status = I2C.I2C_Read(0xF8, (bytes_read), addrsize, ref ModImage.SCRimage, chunk, bytes_read)) < 0)
                    break;                              // fatal abort

                Tslb_Status.Text = "SCR bytes read: " + bytes_read.ToString();
                bytes_read += chunk;
            }

            if (status >= 0)
            {
                Tslb_Status.Text = "SCR read " + bytes_read.ToString() + " bytes OK";
                Tslb_Status.BackColor = System.Drawing.Color.LawnGreen;
            }
            else
            {
                Tslb_Status.Text = "SCR read failed after " + bytes_read.ToString() + " bytes";
                Tslb_Status.BackColor = System.Drawing.Color.Pink;
            }
            return status;
        }

        // read one segment at a time
        public void btReadSCRpage_click(object sender, EventArgs e)
        {
            switch (Globals.uPselect)
            {
                case (int)Globals.uPtypes.FCC02:
                case (int)Globals.uPtypes.FCC03:
                    // Reads 256 bytes from imageIndex; the back-door variants get the same
                    // address-byte counts as btReadAllSCR_Click.
                    ReadSCRpage_FrontDoor(imageIndex, 256);
                    break;

                case (int)Globals.uPtypes.iCDR:
                case (int)Globals.uPtypes.Sldpa:
                    ReadSCRpage_BackDoor(imageIndex, 256, 1);
                    break;

                case (int)Globals.uPtypes.qCDR:
                case (int)Globals.uPtypes.i32XCDR:
                    ReadSCRpage_BackDoor(imageIndex, 256, 2);
                    break;

                default:
                    Tslb_Status.Text = "SCR read aborted: processor type unknown";
                    Tslb_Status.BackColor = System.Drawing.Color.Pink;
                    break;
            }
        }


        public int ReadSCRpage_FrontDoor(int startaddr, int bytes2read)
        {
            int status = -1;
            int ScrSize = Globals.uPdefs[Globals.uPselect].scrsize;
            int chunk = 128;
            int bytes_read = 0;
            int bytes2get = 1;
            int addr, chunk1;
            int base_addr;
            int new_addr;
            // -1 never matches a table number, so the first block always selects its table.
            int last_addr = -1; // force a change

            Tslb_Status.Text = "Reading SCR to PC image (front door)";
            Tslb_Status.BackColor = System.Drawing.Color.Yellow;

            // Same password step as ReadAllSCR_FrontDoor.
            if (!ModImage.PasswordSet)
            {
                btFindI2Caddress_Click(this, null);
                btSelectPw_Finisar_Click(this, null);
                this.btWritePassword_Click(this, null);
            }

            int start_addr = startaddr;
            // Keeps only the bits allowed by ModImage.MAX_SCR_MASK.
            start_addr &= ModImage.MAX_SCR_MASK;

            // Trims the length to the end of SCR.
            if (start_addr + bytes2read >= ScrSize)
                bytes2read = ScrSize - start_addr;
            
            // Aligns down to 128 within 17 bits (0x20000 - 0x80 = 0x1FF80): start 0x1A0 gives base
            // 0x180, and the first chunk is 96 bytes.
            base_addr = start_addr & (0x20000 - chunk);
            addr = start_addr;
            chunk1 = chunk;

            if (addr % chunk != 0)
                chunk1 = chunk - (addr % chunk);

            while (bytes_read < bytes2read)
            {

                // Table = block number + 32: address 0x1A0 is in block 3, so table 35.
                new_addr = (addr >> 7) + 0x20;      // set to table 32 or 33, most used cases
                // The table is selected only when a block falls in a different table from the one
                // before.
                if (new_addr != last_addr)
                {
                    if ((status = I2C.setTable(new_addr)) < 0)
                        break;
                    last_addr = new_addr;
                }
                // The offset within the table is the low seven bits with bit 7 set, and the value
                // lands at SCRimage[addr].
                if ((status = I2C.I2C_Read(I2C.I2C_dev_addr, (addr & 0x07f) | 0x80, bytes2get, ref ModImage.SCRimage, chunk1, addr)) < 0)
                    break;                              // fatal abort


                bytes_read += chunk1;
                // After the first block, every later block starts on a 128-byte boundary.
                base_addr += chunk;
                addr = base_addr;

                if (bytes2read - bytes_read >= chunk)
                    chunk1 = chunk;
                else
                    chunk1 = bytes2read - bytes_read;
            }

            if (status >= 0)
            {
                Tslb_Status.Text = "SCR read " + bytes_read.ToString() + " bytes OK";
                Tslb_Status.BackColor = System.Drawing.Color.LawnGreen;
            }
            else
            {
                Tslb_Status.Text = "SCR read failed after " + bytes_read.ToString() + " bytes";
                Tslb_Status.BackColor = System.Drawing.Color.Pink;
            }
            return status;
        }


        public int ReadSCRpage_BackDoor(int startaddr, int bytes2read, int addrsize)
        {
            int status = -1;
            int ScrSize = Globals.uPdefs[Globals.uPselect].scrsize;
            int chunk = 128;
            int bytes_read = 0;
            int addr;

            Tslb_Status.Text = "Reading SCR to PC image (back door)";
            Tslb_Status.BackColor = System.Drawing.Color.Yellow;

            // Clears the whole SCR image and its tags, not just the page being read.
            ModImage.clrTags(ModImage.SCRimageTags, 0, ScrSize, 0x7u);
            ModImage.Fill(ref ModImage.SCRimage, (short)(-1));

            // Reopens the back door when either flag was cleared by a restart.
            if (!ModImage.PasswordSet || !ModImage.BackDoorOpen)
            {
                this.OpenBackDoor();
            }

            addr = startaddr;
            // Applies the same SCR address mask as the front-door page reader.
            addr &= ModImage.MAX_SCR_MASK;

            if (addr + bytes2read >= ScrSize)
                bytes2read = ScrSize - addr;

            bytes_read = 0;
            // Always reads exactly two 128-byte blocks (0x100 bytes) from addr.
            while (bytes_read < 0x100) // only one page
            {
                // The flat back-door address and the image index are the same value.
                if ((status = I2C.I2C_Read(0xF8, (addr), addrsize, ref ModImage.SCRimage, chunk, addr)) < 0)
                    break;                              // fatal abort

                Tslb_Status.Text = "SCR bytes read: " + bytes_read.ToString();
                addr += chunk;
                bytes_read += chunk;
            }

            if (status >= 0)
            {
                Tslb_Status.Text = "SCR read " + bytes_read.ToString() + " bytes OK";
                Tslb_Status.BackColor = System.Drawing.Color.LawnGreen;
            }
            else
            {
                Tslb_Status.Text = "SCR read failed after " + bytes_read.ToString() + " bytes";
                Tslb_Status.BackColor = System.Drawing.Color.Pink;
            }
            return status;
        }

       
        ////////////////////////
        /// MapDefs
        /// 

        public void getMapDef()
        {
            int status;
            String errorMsg = "";

            // turn off reports
            MapDef.DoMapDefReport = false;

            // Nothing else happens if the path in the text box does not exist.
            if (File.Exists(txtMapDefFilePath.Text))
            {

                try
                {
                    // errorMsg is updated before each step so the catch block can report which
                    // step threw.
                    errorMsg = "Exception attempting to shut previous mapdef session";
                    // Any existing session is closed before a new one starts, so only one mapdef
                    // is loaded at a time.
                    if (MapDef.SessionExists())
                        MapDef.StopSession();

                    errorMsg = "Exception attempting to start new mapdef session";
                    MapDef.StartSession();

                    // The load is attempted only if StartSession actually produced a session.
                    if (MapDef.SessionExists())
                    {
                        errorMsg = "Exception attempting to load mapdef file";
                        // LoadFile returns 0 on success; any other value is shown as the error
                        // code.
                        if ((status = MapDef.LoadFile(txtMapDefFilePath.Text)) == 0)
                        {
                            Tslb_Status.Text = "mapdef file read, session opened OK: " + MapDef.GetEntryCount().ToString() + " entries parsed";
                            Tslb_Status.BackColor = System.Drawing.Color.LawnGreen;
                        }
                        else
                        {
                            Tslb_Status.Text = "MapDef error: " + status.ToString() + " can't open file";
                            Tslb_Status.BackColor = System.Drawing.Color.Pink;
                        }
                    }
                    else
                    {
                        Tslb_Status.Text = "MapDef error: can't start session";
                        Tslb_Status.BackColor = System.Drawing.Color.Pink;
                    }
                }
                catch
                {
                    Tslb_Status.Text = errorMsg;
                    Tslb_Status.BackColor = System.Drawing.Color.Pink;
                }
            }
            else
            {
                Tslb_Status.Text = "MapDef file not found";
                Tslb_Status.BackColor = System.Drawing.Color.Pink;
            }
        }

        ////////////////////////
        /// FileIO
        /// 

        private DialogResult Speedbump(String title)
        {
            // The text passed in becomes the question body; the fixed text is the window caption.
            return MessageBox.Show(title, "Do really want to do this?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
        }

        private void btBrowseCodeFile_Click(object sender, EventArgs e)
        {
            // If the last '.' is within the last five characters, the path is treated as a file
            // name and cut back to its folder: "C:\a\b.eep" opens the dialog in "C:\a".
            string curpath = txtCodeFilePath.Text;
            if (curpath != "")
                if (curpath.LastIndexOf(".") >= curpath.Length - 5)
                    curpath = curpath.Substring(0, curpath.LastIndexOf("\\"));

            OpenFileDialog openFile1 = new OpenFileDialog();
            openFile1.InitialDirectory = curpath;
            openFile1.Filter = ".eep files (*.eep)|*.eep|All files (*.*)|*.*";
            openFile1.FilterIndex = 1;
            openFile1.Title = "Open CODE (*.eep) file";

            // Only a confirmed choice replaces the path; cancelling leaves the text box unchanged.
            if (openFile1.ShowDialog() == DialogResult.OK)
            {
                txtCodeFilePath.Text = openFile1.FileName;
                // Moves the caret to the end so the file name part of a long path is visible.
                txtCodeFilePath.Select(txtCodeFilePath.Text.Length, 0);
            }
        }

        private void btDiskReadCodeFile_Click(object sender, EventArgs e)
        {
            int i;

            // A missing or empty path opens the browse dialog first.
            if (!File.Exists(txtCodeFilePath.Text))
            {
                btBrowseCodeFile_Click(sender, e);
                // Redraws the form after the dialog closes and before the blocking file read.
                this.Refresh();
            }

            if (File.Exists(txtCodeFilePath.Text))
            {
                Tslb_Status.Text = "Reading code file to EEPROM image in PC";
                Tslb_Status.BackColor = System.Drawing.Color.Yellow;

                try
                {
                    // errStr is updated before each step so the result can say how far loading
                    // got.
                    String errStr = "Exception attempting to instantiate EEPfileIO";
                    EEPfileIO csvFile = new EEPfileIO();

                    errStr = "Exception attempting to read " + txtCodeFilePath.Text;
                    csvFile.ReadFile(txtCodeFilePath.Text);
                    errStr = "Read: " + txtCodeFilePath.Text + " Failed";
                    // EEPfileIO reports success through EEPFileRead rather than by throwing.
                    if (csvFile.EEPFileRead)
                    {
                        // transfer eep file to eeprom image
                        for (i = 0; i < 32768; i++)
                        {
                            // Copies 32768 entries into both EEPROMimage and EEPROMcompare. The
                            // compare copy is the reference btProgramModule_Click checks the
                            // module readback against, and ReadEE leaves it alone.
                            ModImage.EEPROMimage[i] = csvFile[i];
                            ModImage.EEPROMcompare[i] = ModImage.EEPROMimage[i];
                            // Marks every byte of the EEPROM image as set.
                            ModImage.Fill(ref ModImage.EEPROMimageTags, ModImage.TAG_SET);
                        }

                        // select new eeprom size
                        setEEsize_selection(csvFile.EEPROMsize());

                        // show results
                        Tslb_Status.Text = csvFile.EEPfileStatus + "..   " + csvFile.IMAGEsize().ToString() + " bytes loaded to " + csvFile.EEPROMsize() + " EEPROM image";
                        // Green is how btProgramModule_Click tells that the file loaded; any other
                        // color makes it stop.
                        Tslb_Status.BackColor = System.Drawing.Color.LawnGreen;
                    }
                    else
                    {
                        // This message carries the last value errStr was given.
                        Tslb_Status.Text = errStr;
                        Tslb_Status.BackColor = System.Drawing.Color.Pink;
                    }
                }
                catch
                {
                    Tslb_Status.Text = "EEPfileIO instance failed";
                    Tslb_Status.BackColor = System.Drawing.Color.Pink;
                }
            }
            else
            {
                Tslb_Status.Text = "EEP file not found";
                Tslb_Status.BackColor = System.Drawing.Color.Pink;
            }
        }

        private void btDiskWriteCodeFile_Click(object sender, EventArgs e)
        {
            // One EEPfileIO object serves both the writability test and the final image write.
            EEPfileIO fileobj = new EEPfileIO();
            int i;
            bool justwrite = false;
            string msg;

            // The EEPROM size comes from the combo box, not from the processor definition.
            int size = getEEsize_selection();

            // Every path decision happens inside this confirmation; justwrite stays false when the
            // user declines.
            if (Speedbump("Write CODE FILE to disk?") == DialogResult.Yes)
            {

                // Raised before any dialogs or disk access in this handler.
                if (Is_Saving != null)
                    Is_Saving.Invoke();

                if (txtCodeFilePath.Text == "")
                {
                    // With an empty path, a timestamped name is built in a CodeFiles folder next
                    // to the executable and shown for approval.
                    txtCodeFilePath.Text = Application.ExecutablePath.Remove(Application.ExecutablePath.LastIndexOf("P4tester")) + "CodeFiles\\code_image_" + DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss") + ".eep";
                    txtCodeFilePath.Select(txtCodeFilePath.Text.Length, 0);
                    txtCodeFilePath.Refresh();
                    // The code writes (char)13 + (char)10 as a CR/LF line break so the proposed
                    // path shows on its own line.
                    msg = "Is the automatically selected path & file name acceptable?" + (char)13 + (char)10 + txtCodeFilePath.Text;
                    if (Speedbump(msg) == DialogResult.Yes)
                    {
                        justwrite = true; // path does not exist
                    }
                    else
                    {
                        Tslb_Status.Text = "Automatically selected file name rejected: edit file name && retry";
                        Tslb_Status.BackColor = System.Drawing.Color.Pink;
                    }
                }
                else if (File.Exists(txtCodeFilePath.Text))
                {
                    // An existing file is overwritten only after a second confirmation.
                    if (Speedbump("Overwrite existing file?") == DialogResult.Yes)
                        justwrite = true;
                    else
                    {
                        Tslb_Status.Text = "File not overwritten";
                        Tslb_Status.BackColor = System.Drawing.Color.Pink;
                    }
                }
                else
                {
                    // For a new path, a one-byte file is written to check that the path can be
                    // written; EEPFileWrite holds the result.
                    fileobj.WriteFile(txtCodeFilePath.Text, 1, 0);
                    justwrite = fileobj.EEPFileWrite;
                    if(!justwrite)
                    {
                        Tslb_Status.Text = "Path or file name cannot be written";
                        Tslb_Status.BackColor = System.Drawing.Color.Pink;
                    }
                }

                // Is_Done fires here, before the module is read and the file written below.
                if (Is_Done != null)
                    Is_Done.Invoke();

            }

            this.Refresh();
            // The module is read and saved only if one of the path checks above set justwrite.
            if (justwrite)
            {
                Tslb_Status.Text = "Writing code file to disk";
                Tslb_Status.BackColor = System.Drawing.Color.Yellow;

                // read the module into the eeprom
                size = getEEsize_selection();
                // ReadEE halts the cores and restarts the module when done. The image it fills is
                // what gets saved.
                if (ReadEE(0, 0, size) >= 0)
                {
                    // write it out
                    try
                    {

                        // Copies exactly size bytes from the image into the file object.
                        for (i = 0; i < size; i++)
                        {
                            fileobj[i] = ModImage.EEPROMimage[i];
                        }

                        fileobj.WriteFile(txtCodeFilePath.Text, size, 0);

                        // This intermediate text is replaced by the result messages just below.
                        Tslb_Status.Text = fileobj.EEPfileStatus + "    Rev: " + fileobj.Revision();
                        if (fileobj.EEPFileWrite)
                        {
                            Tslb_Status.Text = "Code file written to disk OK";
                            Tslb_Status.BackColor = System.Drawing.Color.LawnGreen;
                        }
                        else
                        {
                            Tslb_Status.Text = "ERROR:  Code file NOT WRITTEN to disk!";
                            Tslb_Status.BackColor = System.Drawing.Color.Pink;
                        }
                    }
                    catch
                    {
                        Tslb_Status.Text = "Exception writing code file, file not written to disk!";
                        Tslb_Status.BackColor = System.Drawing.Color.Pink;
                    }
                }
            }
            this.Refresh();
        }

        private void btProgramModule_Click(object sender, EventArgs e)
        {
            // Flow: confirm, find the module, load the code file, burn, find the module again,
            // read back, and count mismatches against the file copy.
            bool justdoit = false;
            int i, n;
            int nsize = 0;

            if (Speedbump("Program Module?") == DialogResult.Yes)
            {
                justdoit = true;
            }

            this.Refresh();
            if (justdoit)
            {
                if (Is_Saving != null)
                    Is_Saving.Invoke();


                // make sure module found by searching through 0x00 - 0xfe I2C addresses if necessary
                this.btFindI2Caddress_Click(this, null);
                // Nothing is loaded or burned unless the address search left a non-negative I2C
                // status.
                if (I2C.I2C_comm_status >= 0)
                {
                    // update EEPROM image from file
                    btDiskReadCodeFile_Click(this, null);
                    // Stops when the label is not green after the file read, since
                    // btDiskReadCodeFile_Click gives no other result.
                    if (Tslb_Status.BackColor != System.Drawing.Color.LawnGreen)
                    {
                        if (Is_Done != null)
                            Is_Done.Invoke();
                        return;
                    }

                    // 'burn' eeprom image
                    nsize = getEEsize_selection();
                    // Burns as many bytes as the EEPROM size combo box selects.
                    Tslb_Status.Text = "Writing EEPROM from PC image, please wait";
                    Tslb_Status.BackColor = System.Drawing.Color.Yellow;
                    // WriteEE halts the cores, opens the back door, burns, then restarts and
                    // reattaches.
                    if (WriteEE(0, 0, nsize) >= 0)
                    {
                        Tslb_Status.Text = "EEPROM written OK";
                        Tslb_Status.BackColor = System.Drawing.Color.LawnGreen;

                        // Gives the module 200 ms to settle before it is searched for again.
                        Globals.pause_mS(200);

                        // readback and compare
                        this.btFindI2Caddress_Click(this, null);
                        if (I2C.I2C_comm_status >= 0)
                        {
                            Tslb_Status.Text = "Reading back EEPROM";
                            Tslb_Status.BackColor = System.Drawing.Color.Yellow;
                            // The readback overwrites EEPROMimage with module contents;
                            // EEPROMcompare still holds the file data for the check below.
                            if (ReadEE(0, 0, nsize) >= 0)
                            {
                                Tslb_Status.Text = "EEPROM readback OK";
                                Tslb_Status.BackColor = System.Drawing.Color.LawnGreen;

                                // compare all
                                i = 256;
                                // i (set to 256 above) is the mismatch limit: under 256 differing
                                // bytes still counts as loaded (green), and 256 or more counts as
                                // failed.
                                n = 0;
                                // Compares only the burned size: for nsize 8192 and n 10, the
                                // label says 8182 bytes matched.
                                for (long j = 0; j < nsize; j++)
                                {
                                    if (ModImage.EEPROMimage[j] != ModImage.EEPROMcompare[j])
                                    {
                                        n++;
                                    }
                                }

                                if (n == 0)
                                {
                                    Tslb_Status.Text = "Code file loaded to module EEPROM OK: " + nsize.ToString() + " bytes exactly matched disk file";
                                    Tslb_Status.BackColor = System.Drawing.Color.LawnGreen;
                                }
                                else if (n < i)
                                {
                                    // Reached when some bytes differ but fewer than the limit; the
                                    // label gives the matching count.
                                    Tslb_Status.Text = "Code file loaded to module EEPROM OK: " + (nsize - n).ToString() + " bytes matched disk file out of " + nsize.ToString() + " bytes in disk file";
                                    Tslb_Status.BackColor = System.Drawing.Color.LawnGreen;
                                }
                                else
                                {
                                    // Reached when 256 or more bytes differ.
                                    Tslb_Status.Text = "Code file load failed: " + n.ToString() + " bytes did not match disk file";
                                    Tslb_Status.BackColor = System.Drawing.Color.Pink;
                                }
                            }
                            else
                            {
                                Tslb_Status.Text = "EEPROM readback failed";
                                Tslb_Status.BackColor = System.Drawing.Color.Pink;
                                Tslb_Status.Text = "Module status uncertain: EEPROM readback failed";
                                Tslb_Status.BackColor = System.Drawing.Color.Pink;
                            }
                        }
                        else
                        {
                            Tslb_Status.Text = "EEPROM write appears OK but module not found after write";
                            Tslb_Status.BackColor = System.Drawing.Color.Pink;
                            Tslb_Status.Text = "Module status uncertain: EEPROM write OK but module not found after write";
                            Tslb_Status.BackColor = System.Drawing.Color.Pink;
                        }
                    }
                    else
                    {
                        Tslb_Status.Text = "EEPROM write failed";
                        Tslb_Status.BackColor = System.Drawing.Color.Pink;
                        Tslb_Status.Text = "EEPROM load failed: EEPROM error";
                        Tslb_Status.BackColor = System.Drawing.Color.Pink;
                    }
                }
                else
                {
                    Tslb_Status.Text = "";
                    Tslb_Status.BackColor = System.Drawing.Color.White;
                    Tslb_Status.Text = "Code file NOT loaded: no module found";
                    Tslb_Status.BackColor = System.Drawing.Color.Pink;
                }

                if (Is_Done != null)
                    Is_Done.Invoke();
            }
            else
            {
                Tslb_Status.Text = "";
                Tslb_Status.BackColor = System.Drawing.Color.White;
                Tslb_Status.Text = "Code file NOT loaded: aborted by user";
                Tslb_Status.BackColor = System.Drawing.Color.White;

            }

        }


        private void btFindI2Caddress_Click(object sender, EventArgs e)
        {
            int status;
            int i;
            int I2Caddr = -1;
            // Reads the first two characters of the address box as hex. Text shorter than two
            // characters makes Substring throw. Every branch below assigns I2Caddr before using
            // it.
            int.TryParse(txtI2CdeviceAddress.Text.Substring(0, 2), NumberStyles.HexNumber, CultureInfo.CreateSpecificCulture("en-US"), out I2Caddr);

            // ModuleStatus and its color are set first and copied to the label, so other forms can
            // read the same text.
            ModuleStatus = "Searching for module";
            ModuleStatusBackColor = System.Drawing.Color.Yellow;
            Tslb_Status.Text = ModuleStatus;
            Tslb_Status.BackColor = ModuleStatusBackColor;

            // Probe order is 0xA2, then 0xA0, then 0xFE with two address bytes, then a downward
            // scan. The first address that answers becomes I2C.I2C_dev_addr.
            if (I2C.I2C_Read(0xa2, 0x0, 1, ref ModImage.RAMimage, 1, 0) < 0)
            {
                if (I2C.I2C_Read(0xa0, 0x0, 1, ref ModImage.RAMimage, 1, 0) >= 0)
                {
                    txtI2CdeviceAddress.Text = "A0";
                    // The address box and I2C.I2C_dev_addr are always updated together, so later
                    // handlers reading the box see the address in use.
                    I2C.I2C_dev_addr = 0xa0;
                    ModuleStatus = "I2C Device found at address A0, MSA address";
                    ModuleStatusBackColor = System.Drawing.Color.LawnGreen;
                }
                else if ((status = I2C.I2C_Read(0xfe, 0x0, 2, ref ModImage.RAMimage, 1, 0)) < 0)
                {
                    // search the I2C addresses downward from 0xfe
                    for (I2Caddr = 0xfe, i = 0; i < 125; i++)
                    {
                        // Decrements before probing, so the scan starts at 0xFC. ANDing with 0xFE
                        // keeps the value even and wraps -2 to 0xFE.
                        I2Caddr -= 2;
                        // Together with the decrement, this gives 125 even candidates in
                        // descending order.
                        I2Caddr &= 0xfe;
                        // never write to microcontroller
                        if (I2Caddr == 0xae || I2Caddr == 0xa2)
                            I2Caddr -= 2;
                        // Shows each candidate while scanning, so a long search is visible.
                        txtI2CdeviceAddress.Text = I2Caddr.ToString("X2");
                        txtI2CdeviceAddress.Refresh();
                        if ((status = I2C.I2C_Read(I2Caddr, 0x0, 1, ref ModImage.RAMimage, 1, 0x0)) >= 0)
                            break;
                    }
                    // i below 125 means the loop stopped on a successful read.
                    if (i < 125)
                    {
                        I2C.I2C_dev_addr = I2Caddr;
                        ModuleStatus = "I2C Device found at address " + txtI2CdeviceAddress.Text;
                        ModuleStatusBackColor = System.Drawing.Color.LawnGreen;
                    }
                    else
                    {
                        ModuleStatus = "No I2C device found";
                        ModuleStatusBackColor = System.Drawing.Color.Pink;
                    }
                }
                else
                {
                    txtI2CdeviceAddress.Text = "FE";
                    I2C.I2C_dev_addr = 0xfe;
                    ModuleStatus = "I2C Device found at address FE, default back door address";
                    ModuleStatusBackColor = System.Drawing.Color.LawnGreen;
                }
            }
            else
            {
                txtI2CdeviceAddress.Text = "A2";
                I2C.I2C_dev_addr = 0xa2;
                ModuleStatus = "I2C Device found at address A2, MSA address";
                ModuleStatusBackColor = System.Drawing.Color.LawnGreen;

            }
            // Every branch ends here, so the label always shows the search result.
            Tslb_Status.Text = ModuleStatus;
            Tslb_Status.BackColor = ModuleStatusBackColor;
        }


        ////////////////////////
        /// Eval functions
        /// 

        private void btSelectPw_Finisar_Click(object sender, EventArgs e)
        {
            // Loads the password stored for the selected processor type.
            txtPassword.Text = Globals.uPdefs[Globals.uPselect].pw;
        }

        private void btSelectPw_User_Click(object sender, EventArgs e)
        {
            // Loads the password stored in the first entry of Globals.uPdefs, whatever type is
            // selected.
            txtPassword.Text = Globals.uPdefs[0].pw;
        }

        private void btWritePassword_Click(object sender, EventArgs e)
        {
            // The first four bytes must all parse; the fifth is optional.
            bool status = false;
            // set up to write control reg with 4-5 bytes
            int i = 4;
            // RAMimage[0x7B..0x7F] doubles as the transmit buffer, so writing a password
            // overwrites those bytes of the PC RAM image.
            int pw = 0x7b;

            // Parses two-character hex fields at positions 0, 3, 6, 9 and 12, the layout "HH HH HH
            // HH HH". Text shorter than 14 characters throws ArgumentOutOfRangeException.
            status = short.TryParse(txtPassword.Text.Substring(0, 2), NumberStyles.HexNumber, CultureInfo.CreateSpecificCulture("en-US"), out ModImage.RAMimage[pw]);
            status &= short.TryParse(txtPassword.Text.Substring(3, 2), NumberStyles.HexNumber, CultureInfo.CreateSpecificCulture("en-US"), out ModImage.RAMimage[pw + 1]);
            status &= short.TryParse(txtPassword.Text.Substring(6, 2), NumberStyles.HexNumber, CultureInfo.CreateSpecificCulture("en-US"), out ModImage.RAMimage[pw + 2]);
            status &= short.TryParse(txtPassword.Text.Substring(9, 2), NumberStyles.HexNumber, CultureInfo.CreateSpecificCulture("en-US"), out ModImage.RAMimage[pw + 3]);
            // The fifth byte is sent only when it parses to 0xA0, 0xE0, 0xA1 or 0xE1;
            // WriteE0HaltPW depends on 0xE0 being accepted.
            if (short.TryParse(txtPassword.Text.Substring(12, 2), NumberStyles.HexNumber, CultureInfo.CreateSpecificCulture("en-US"), out ModImage.RAMimage[pw + 4]))
                if (ModImage.RAMimage[pw + 4] == 0xa0
                    || ModImage.RAMimage[pw + 4] == 0xe0
                    || ModImage.RAMimage[pw + 4] == 0xa1
                    || ModImage.RAMimage[pw + 4] == 0xe1)
                        i = 5;

            if (status)
            {
                // Tries the current device address first, then 0xFE, and switches I2C.I2C_dev_addr
                // to 0xFE if only that write works.
                if (I2C.I2C_Write(I2C.I2C_dev_addr, pw, 1, ModImage.RAMimage, i, pw) >= 0)
                {
                    ModuleStatus = "Password write OK";
                    ModuleStatusBackColor = System.Drawing.Color.LawnGreen;
                    // Only a successful write sets PasswordSet; the SCR readers check this flag
                    // before deciding to write the password again.
                    ModImage.PasswordSet = true;
                }
                else if (I2C.I2C_Write(0xfe, pw, 1, ModImage.RAMimage, i, pw) >= 0)
                {
                    I2C.I2C_dev_addr = 0xfe;
                    ModuleStatus = "Password write OK to default I2C address 0x" + 0xfe.ToString("X2") + ". " + (char)13 + (char)10 + "I2C Address changed to 0x" + 0xfe.ToString("X2");
                    ModuleStatusBackColor = System.Drawing.Color.LawnGreen;
                    ModImage.PasswordSet = true;
                }
                else
                {
                    ModuleStatus = "Password write failed";
                    ModuleStatusBackColor = System.Drawing.Color.Pink;
                }
            }
            else
            {
                // Reached when one of the first four fields is not two hex digits.
                ModuleStatus = "Bad Password format.  Enter as HH HH HH HH and maybe A0 to run, E0 to halt";
                ModuleStatusBackColor = System.Drawing.Color.Pink;
            }
            Tslb_Status.Text = ModuleStatus;
            Tslb_Status.BackColor = ModuleStatusBackColor;
        }




        ////////////////////////
        /// Serial ID user tab functions
        /// 
        private void btBrowseSerialIDFile_Click(object sender, EventArgs e)
        {
            // Same folder logic as btBrowseCodeFile_Click, filtered for .hex files.
            string curpath = txtSerialIDFilePath.Text;
            if (curpath != "")
                if (curpath.LastIndexOf(".") >= curpath.Length - 5)
                    curpath = curpath.Substring(0, curpath.LastIndexOf("\\"));

            OpenFileDialog openFile1 = new OpenFileDialog();
            openFile1.InitialDirectory = curpath;
            openFile1.Filter = ".hex files (*.hex)|*.hex|All files (*.*)|*.*";
            openFile1.FilterIndex = 1;
            openFile1.Title = "Open Serial ID (*.hex) file";

            if (openFile1.ShowDialog() == DialogResult.OK)
            {
                txtSerialIDFilePath.Text = openFile1.FileName;
                txtSerialIDFilePath.Select(txtSerialIDFilePath.Text.Length, 0);
            }
        }

        private void btDiskReadSerialIDFile_Click(object sender, EventArgs e)
        {
            String errStr = "";

            // A missing path opens the browse dialog first.
            if (!File.Exists(txtSerialIDFilePath.Text))
            {
                btBrowseSerialIDFile_Click(sender, e);
            }


            if (File.Exists(txtSerialIDFilePath.Text))
            {
                try
                {
                    errStr = "Exception attempting to open SerialIDfileIO";

                    // Only creates the reader object; no file content is read and the images are
                    // untouched.
                    SerialIDfileIO hexFile = new SerialIDfileIO();
                    Tslb_Status.Text = "SerialIDfileIO OK but haven't built Serial ID file reader yet";
                    Tslb_Status.BackColor = System.Drawing.Color.LawnGreen;

                }
                catch
                {
                    Tslb_Status.Text = errStr;
                    Tslb_Status.BackColor = System.Drawing.Color.Pink;
                }
            }
            else
            {
                Tslb_Status.Text = "Serial ID file not found";
                Tslb_Status.BackColor = System.Drawing.Color.Pink;
            }
        }

        private void btDiskWriteSerialIDFile_Click(object sender, EventArgs e)
        {
            // Only sets the label after confirmation; no file or module access happens here.
            if (Speedbump("Write SERIAL ID FILE to disk?") == DialogResult.Yes)
            {
                Tslb_Status.Text = "Serial ID file written to disk OK";
            }
        }

        private void btLoadSerialIDFile2Module_Click(object sender, EventArgs e)
        {
            // Only sets the label after confirmation; nothing is sent to the module.
            if (Speedbump("Load Serial ID to module?") == DialogResult.Yes)
            {
                Tslb_Status.Text = "Serial ID file loaded to module OK";
            }
        }


        ////////////////////////
        /// MapDef user tab functions
        /// 
        private void btBrowseMapDef_Click(object sender, EventArgs e)
        {
            // Same folder logic as btBrowseCodeFile_Click, filtered for .fcmd files.
            string curpath = txtMapDefFilePath.Text;
            if (curpath != "")
                if (curpath.LastIndexOf(".") >= curpath.Length - 5)
                    curpath = curpath.Substring(0, curpath.LastIndexOf("\\"));

            OpenFileDialog openFile1 = new OpenFileDialog();
            openFile1.InitialDirectory = curpath;
            openFile1.Filter = ".fcmd files (*.fcmd)|*.fcmd|All files (*.*)|*.*";
            openFile1.FilterIndex = 1;
            openFile1.Title = "Open MapDef (*.fcmd) file";

            if (openFile1.ShowDialog() == DialogResult.OK)
            {
                txtMapDefFilePath.Text = openFile1.FileName;
                txtMapDefFilePath.Select(txtMapDefFilePath.Text.Length, 0);
            }
        }

        private void btDiskReadMapDef_Click(object sender, EventArgs e)
        {

            // Prompts for a file when the stored path is missing; getMapDef then starts a fresh
            // session.
            if (!File.Exists(txtMapDefFilePath.Text))
            {
                btBrowseMapDef_Click(sender, e);
            }

            if (File.Exists(txtMapDefFilePath.Text))
            {
                    getMapDef();
            }
            else
            {
                Tslb_Status.Text = "MapDef file not found";
                Tslb_Status.BackColor = System.Drawing.Color.Pink;
            }


        }

        private void btGetMdForCurrentFw_Click(object sender, EventArgs e)
        {
            // Matches MapDef files by file name containing the firmware version string. An empty
            // version string matches every name, so the first file listed is taken.
            string fwstr = Globals.get_FirmwareVersion_string();
            string path = GlobalPaths.MapDefFilesDataFolderFullPath;
            bool filefound = false;
            DirectoryInfo dir = new DirectoryInfo(path);
            // When several names match, the first one GetFiles lists is loaded.
            var E = dir.GetFiles("*.fcmd");



            foreach (var v in E)
            {
                if (v.Name.IndexOf(fwstr) > -1)
                {

                    // Sets the path box and loads that mapdef at once.
                    txtMapDefFilePath.Text = path + "\\" + v.Name;
                    getMapDef();
                    filefound = true;
                    break;
                }
            }

            if (!filefound)
            {
                Tslb_Status.Text = "MapDef file not found";
                Tslb_Status.BackColor = System.Drawing.Color.Pink;
            }
        }



        ////////////////////////
        /// Setup user tab functions
        /// 

        private void btBrowseSetupModelFile_Click(object sender, EventArgs e)
        {
            // Same folder logic as btBrowseCodeFile_Click, filtered for .csv files.
            string curpath = txtSetupModelFilePath.Text;
            if (curpath != "")
                if (curpath.LastIndexOf(".") >= curpath.Length - 5)
                    curpath = curpath.Substring(0, curpath.LastIndexOf("\\"));

            OpenFileDialog openFile1 = new OpenFileDialog();
            openFile1.InitialDirectory = curpath;
            openFile1.Filter = ".csv files (*.csv)|*.csv|All files (*.*)|*.*";
            openFile1.FilterIndex = 1;
            openFile1.Title = "Open Module Setup MODEL (*.csv) file";

            if (openFile1.ShowDialog() == DialogResult.OK)
            {
                txtSetupModelFilePath.Text = openFile1.FileName;
                txtSetupModelFilePath.Select(txtSetupModelFilePath.Text.Length, 0);

            }
        }

        private void btBrowseSetupFile_Click(object sender, EventArgs e)
        {
            // Same folder logic as btBrowseCodeFile_Click, filtered for .csv files.
            string curpath = txtSetupFilePath.Text;
            if (curpath != "")
                if (curpath.LastIndexOf(".") >= curpath.Length - 5)
                    curpath = curpath.Substring(0, curpath.LastIndexOf("\\"));

            OpenFileDialog openFile1 = new OpenFileDialog();
            openFile1.InitialDirectory = curpath;
            openFile1.Filter = ".csv files (*.csv)|*.csv|All files (*.*)|*.*";
            openFile1.FilterIndex = 1;
            openFile1.Title = "Open Module Setup (*.csv) file";

            if (openFile1.ShowDialog() == DialogResult.OK)
            {
                txtSetupFilePath.Text = openFile1.FileName;
                txtSetupFilePath.Select(txtSetupFilePath.Text.Length, 0);

            }
        }

        private void btDiskReadSetupFile_Click(object sender, EventArgs e)
        {
            int i, j, n;
            int badaddr = 0;
            int status = 0; //no error
            // MapDef.setupStr2RAMbytes sets this per entry. Below 0x10000 means a RAM address;
            // 0x1xxxx means SCR, indexed by its low 16 bits.
            int address = -1; // ram/scr flag
            int numBytes = 0;
            // Receives the bytes MapDef produces for one entry; numBytes says how many are valid.
            short[] inBytes = new short[1024];
            String x,E, A, U;
            String errStr = "Bogus path or file name";
            // Cleared before any work, so btSetupModule_Click can tell whether this run loaded a
            // file.
            setupFileLoaded = false;

            if (!File.Exists(txtSetupFilePath.Text))
            {
                btBrowseSetupFile_Click(sender, e);
            }

            if (File.Exists(txtSetupFilePath.Text))
            {
                // Entries cannot be turned into addresses without a mapdef, so one is loaded first
                // if no session exists.
                if (!MapDef.SessionExists())
                {
                    btDiskReadMapDef_Click(sender, e);
                }

                if (MapDef.SessionExists())
                {

                    try
                    {
                        // get the setup file and set the RAM and SCR from it.
                        errStr = "Exception attempting to open CSVfileIO";
                        CSVfileIO csvFile = new CSVfileIO();

                        errStr = "Exception attempting to read " + txtSetupFilePath.Text;
                        csvFile.ReadFile(txtSetupFilePath.Text);
                        // From here a failed read reports the CSV reader's own status text.
                        errStr = csvFile.CSVFileStatus;
                        if (csvFile.CSVFileRead)
                        {

                            // cycle through creating the RAM image file and the SCR image
                            errStr = "Exception parsing: " + txtSetupFilePath.Text;
                            if ((n = csvFile.Count) > 0)
                            {
                                // clear tags first
                                for (i = 0; i < ModImage.RAMimageTags.Length; i++)
                                    ModImage.RAMimageTags[i] &= ~ModImage.TAG_SET;
                                for (i = 0; i < ModImage.SCRimageTags.Length; i++)
                                    ModImage.SCRimageTags[i] &= ~ModImage.TAG_SET;

                                status = 0;
                                i = 0;
                                badaddr = 0;
                                MapDef.UnMappedSetupEntries = "";

                                for (j = 0; j < n; j++)
                                {
                                    x = csvFile[j];
                                    E = csvFile.get_ElementName(j);
                                    A = csvFile.get_DataValue(j);
                                    U = csvFile.get_Units(j);

                                    // MapDef turns one CSV row (top name, element, value, units)
                                    // into an address and bytes. A status of 0 means the row
                                    // mapped.
                                    status = MapDef.setupStr2RAMbytes(x, E, A, U, ref address, ref inBytes, ref numBytes);

                                    if (status == 0)
                                    {
                                        // RAM entries go straight into RAMimage at their address.
                                        // SCR entries drop bit 16, so 0x10087 goes to
                                        // SCRimage[0x87].
                                        if (address < 0x10000)
                                        {
                                            for (int k = 0; k < numBytes; k++)
                                            {
                                                ModImage.RAMimage[address + k] = inBytes[k];
                                                // TAG_SET marks the byte for WriteSetupRAM or
                                                // WriteSetupSCR. The next line clears tag bits 0x1
                                                // and 0x4.
                                                ModImage.RAMimageTags[address + k] |= ModImage.TAG_SET;
                                                ModImage.RAMimageTags[address + k] &= ~5u;
                                            }
                                        }
                                        else
                                        {
                                            for (int k = 0; k < numBytes; k++)
                                            {
                                                ModImage.SCRimage[(address & 0xffff) + k] = inBytes[k];
                                                ModImage.SCRimageTags[(address & 0xffff) + k] |= ModImage.TAG_SET;
                                                ModImage.SCRimageTags[(address & 0xffff) + k] &= ~5u;
                                            }
                                        }
                                        // i counts mapped rows and badaddr counts rows MapDef
                                        // rejected; both are reported below.
                                        i++; // count it OK
                                    }
                                    else
                                        badaddr++; // count it as bad
                                }
                                // Set even when some rows failed, because the mapped ones are
                                // already in the images.
                                setupFileLoaded = true;

                                // Only the final row's status decides between a full and a partial
                                // read. 0 and -1002 to -1004 count as full.
                                if (status == 0 || (status <= -1002 && status > -1005))
                                {
                                    Tslb_Status.Text = "Setup File Read OK: " + j.ToString("0") + " entries parsed";
                                    Tslb_Status.BackColor = System.Drawing.Color.LawnGreen;
                                    // RAM or SCR in the summary is chosen by the last row's
                                    // address.
                                    if (address < 0x10000)
                                        ModuleStatus = "RAM image modified with " + i.ToString("0") + " parsed entries";
                                    else
                                        ModuleStatus = "SCR image modified with " + i.ToString("0") + " parsed entries";

                                    if (badaddr > 0)
                                        ModuleStatus += " and " + badaddr.ToString("0") + " unknown entries ignored";
                                    ModuleStatusBackColor = System.Drawing.Color.LawnGreen;
                                }
                                else
                                {
                                    Tslb_Status.Text = "Setup File Partial Read: " + i.ToString("0") + " entries parsed out of " + j.ToString("0") + " entries";
                                    Tslb_Status.BackColor = System.Drawing.Color.Yellow;
                                    if (address < 0x10000)
                                        ModuleStatus = "RAM image modified with " + i.ToString("0") + " parsed entries";
                                    else
                                        ModuleStatus = "SCR image modified with " + i.ToString("0") + " parsed entries";

                                    if (badaddr > 0)
                                        ModuleStatus += " and " + badaddr.ToString("0") + " unknown entries ignored";
                                    ModuleStatusBackColor = System.Drawing.Color.Yellow;
                                }


                                if (MapDef.UnMappedSetupEntries != "")
                                {
                                    int m = 0;
                                    int nextindex = 0;

                                    // Counts up to 30 CR/LF-ended lines in the list of unmapped
                                    // entries; nextindex ends just past the last one counted.
                                    while (((i = MapDef.UnMappedSetupEntries.IndexOf("\r\n", nextindex)) > -1) && (m < 30)) // no more than 30 entries!
                                    {
                                        m++;
                                        nextindex = i + 2;
                                    }


                                    // Shows at most those first 30 lines.
                                    errStr = "Setup File Read OK..." + (char)13 + (char)10 + " but these items were not found in the current mapdef:" + (char)13 + (char)10 + (char)13 + (char)10 + MapDef.UnMappedSetupEntries.Substring(0, nextindex);
                                    // Adds a "more" marker when the shown lines do not reach the
                                    // end of the list.
                                    if (nextindex < (MapDef.UnMappedSetupEntries.Length - 2))
                                        errStr += "   ...more...";

                                    if (MessageBox.Show(errStr, "Save list of unmapped setup entries to \"UnmappedSetupEntries.txt\" ?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                                    {
                                        // dump the list to file
                                        errStr = "Exception writing 'UnmappedSetupEntries.txt'";
                                        // The list file goes in the same folder as the setup file.
                                        string txtpath = txtSetupFilePath.Text.Substring(0, txtSetupFilePath.Text.LastIndexOf("\\") + 1) + "UnmappedSetupEntries.txt";
                                        // The using block disposes the writer, so the file is
                                        // flushed and closed even if a write throws.
                                        using (StreamWriter writer = new StreamWriter(txtpath))
                                        {
                                            writer.WriteLine(Tslb_Status.Text);
                                            writer.WriteLine(System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                                            writer.WriteLine("");
                                            writer.WriteLine("Mapdef:          " + txtMapDefFilePath.Text);
                                            writer.WriteLine("Setup File:      " + txtSetupFilePath.Text);
                                            writer.WriteLine("");
                                            writer.WriteLine("Setup File entries not found in current mapdef:");
                                            writer.WriteLine("");
                                            writer.Write(MapDef.UnMappedSetupEntries);
                                        }
                                        Tslb_Status.Text = "SETUP file read OK: " + n.ToString() + " items, UnmappedSetupEntries.txt written OK";
                                        Tslb_Status.BackColor = System.Drawing.Color.LawnGreen;


                                    }
                                }


                            }
                            else // null setup file
                            {
                                Tslb_Status.Text = "No items found in .csv file to parse";
                                Tslb_Status.BackColor = System.Drawing.Color.Pink;
                            }
                        }
                        else // csv not read
                        {
                            Tslb_Status.Text = errStr;
                            Tslb_Status.BackColor = System.Drawing.Color.Pink;
                            ModuleStatus = "No setups entered";
                            ModuleStatusBackColor = System.Drawing.Color.Pink;
                        }
                    }
                    catch
                    {
                        Tslb_Status.Text = errStr;
                        Tslb_Status.BackColor = System.Drawing.Color.Pink;
                    }
                }
                else
                {
                    Tslb_Status.Text = "MapDef session not found, load a mapdef file and try again";
                    Tslb_Status.BackColor = System.Drawing.Color.Pink;
                }
            }
            else
            {
                Tslb_Status.Text = "Setup file not found";
                Tslb_Status.BackColor = System.Drawing.Color.Pink;
            }

            // Ends by showing ModuleStatus. On paths that set only Tslb_Status, such as a missing
            // file, the label returns to the last ModuleStatus.
            Tslb_Status.Text = ModuleStatus;
            Tslb_Status.BackColor = ModuleStatusBackColor;
        }





        private void btDiskWriteSetupFile_Click(object sender, EventArgs e)
        {
            // The same CSV object is used to test the path, then reloaded with the model file and
            // written out to the target path.
            CSVfileIO fileobj = new CSVfileIO();
            int i, n;
            bool justwrite = false;
            string msg = "";
            int status = 0;

            int size = Globals.uPdefs[Globals.uPselect].ramsize;

            string top, name, val, units;
            int em2, abc;
            int address, numbytes;


            // Path decisions happen inside this confirmation; justwrite stays false if the user
            // declines.
            if (Speedbump("Write SETUP FILE to disk?") == DialogResult.Yes)
            {

                if (Is_Saving != null)
                    Is_Saving.Invoke();

                if (txtSetupFilePath.Text == "")
                {
                    // With an empty path, a timestamped name is built in a SetupFiles folder next
                    // to the executable, as for code files.
                    txtSetupFilePath.Text = Application.ExecutablePath.Remove(Application.ExecutablePath.LastIndexOf("P4tester")) + "SetupFiles\\setup_" + DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss") + ".csv";
                    txtSetupFilePath.Select(txtSetupFilePath.Text.Length, 0);
                    txtSetupFilePath.Refresh();
                    msg = "Is the automatically selected path & file name acceptable?" + (char)13 + (char)10 + txtSetupFilePath.Text;
                    if (Speedbump(msg) == DialogResult.Yes)
                    {
                        justwrite = true; // path does not exist
                    }
                    else
                    {
                        Tslb_Status.Text = "Automatically selected file name rejected: edit file name && retry";
                        Tslb_Status.BackColor = System.Drawing.Color.Pink;
                    }
                }
                else if (File.Exists(txtSetupFilePath.Text)) // existing file - just save it
                {
                    // don't overwrite model in particular
                    msg = txtSetupFilePath.Text.ToUpper();
                    // Paths containing GENERIC or MODEL, in any case, get an extra warning before
                    // being overwritten.
                    if (msg.IndexOf("GENERIC") != -1 || msg.IndexOf("MODEL") != -1)
                    {
                        msg = "You are about to trash a model setup file !" + (char)13 + (char)10 + "You really should think this through and pick " + (char)13 + (char)10 + "a different target file so you don't hurt yourself." + (char)13 + (char)10 + "I did that once and I wasn't happy about it." + (char)13 + (char)10 + "Still want to write?";
                        if (Speedbump(msg) == DialogResult.Yes)
                        {
                            justwrite = true;
                        }
                        else
                        {
                            Tslb_Status.Text = "Existing Model Setup file not overwritten";
                            Tslb_Status.BackColor = System.Drawing.Color.Pink;
                        }
                    }
                    else if (Speedbump("Overwrite existing file?") == DialogResult.Yes)
                        justwrite = true;
                    else
                    {
                        Tslb_Status.Text = "Existing file not overwritten";
                        Tslb_Status.BackColor = System.Drawing.Color.Pink;
                    }

                }
                else// not existing file
                {
                    // An empty CSV is written to check that the new path can be written.
                    fileobj.Count = 0;
                    fileobj.WriteFile(txtSetupFilePath.Text);
                    justwrite = fileobj.CSVFileWrite;
                    if (!justwrite)
                    {
                        Tslb_Status.Text = "Path or file name cannot be written";
                        Tslb_Status.BackColor = System.Drawing.Color.Pink;
                    }
                }

                // Is_Done fires before the model is read, the module read and the file written.
                if (Is_Done != null)
                    Is_Done.Invoke();

            }

            this.Refresh();
            if (justwrite)
            {
                // The output layout comes from a model CSV, so one must be chosen before anything
                // is read from the module.
                if (!File.Exists(txtSetupModelFilePath.Text))
                {
                    btBrowseSetupModelFile_Click(sender, e);
                }

                if (File.Exists(txtSetupModelFilePath.Text))
                {
                    // get the model csv into the csvFile
                    // iterate through the mapdef entries for the names and addresses
                    // use mapdefs to format and write the csv output to txtSetupFilePath.Text

                    try
                    {
                        // read the model csv file
                        msg = "Exception attempting to read setup model file at: " + txtSetupModelFilePath.Text;
                        // The model file's rows name the entries to save; their values are
                        // replaced below.
                        fileobj.ReadFile(txtSetupModelFilePath.Text);
                        msg = fileobj.CSVFileStatus;
                        if (fileobj.CSVFileRead)
                        {
                            // modify fileobj according to setup
                            n = fileobj.Count;
                            if (n > 0)
                            {
                                msg = "Exception attempting to read mapdef at: " + txtMapDefFilePath.Text;
                                // Reloads the mapdef from its path box before addresses are looked
                                // up.
                                btDiskReadMapDef_Click(this, null);



                                size = 0;
                                abc = 0;

                                // tag the bytes named in the model file
                                for (i = 0; i < ModImage.RAMimageTags.Length; i++)
                                    ModImage.RAMimageTags[i] &= ~ModImage.TAG_SET;
                                // Clears TAG_SET on both images so only entries named in the model
                                // are read from the module.
                                for (i = 0; i < ModImage.SCRimageTags.Length; i++)
                                    ModImage.SCRimageTags[i] &= ~ModImage.TAG_SET;

                                MapDef.UnMappedSetupEntries = "";

                                // Tags the bytes of every model row using the mapdef address and
                                // size, with the same RAM/SCR split as the setup reader.
                                for (i = 0; i < n; i++)
                                {
                                    top = fileobj[i];
                                    name = fileobj.get_ElementName(i);
                                    address = MapDef.GetAddress(top, name);
                                    numbytes = MapDef.GetSize(top, name);
                                    if (address < 0x10000)
                                    {
                                        for (int k = 0; k < numbytes; k++)
                                        {
                                            ModImage.RAMimageTags[address + k] |= ModImage.TAG_SET;
                                            ModImage.RAMimageTags[address + k] &= ~5u;
                                        }
                                    }
                                    else
                                    {
                                        for (int k = 0; k < numbytes; k++)
                                        {
                                            ModImage.SCRimageTags[(address & 0xffff) + k] |= ModImage.TAG_SET;
                                            ModImage.SCRimageTags[(address & 0xffff) + k] &= ~5u;
                                        }
                                    }
                                    // Counts every model row, whether or not the mapdef knows it.
                                    abc++;
                                }

                                // Finds the module and opens the back door before reading; a
                                // failure ends the handler without writing the file.
                                btFindI2Caddress_Click(this, null);
                                OpenBackDoor();
                                status |= I2C.I2C_comm_status;
                                if (status >= 0)
                                {
                                    lblModuleFileStatus.Text = "Open back door OK";
                                    lblModuleFileStatus.BackColor = System.Drawing.Color.LawnGreen;
                                }
                                else
                                {
                                    lblModuleFileStatus.Text = "Open back door failed.";
                                    lblModuleFileStatus.BackColor = System.Drawing.Color.Pink;
                                    // Returning here is safe for listeners, since Is_Done was
                                    // already raised above.
                                    return;
                                }

                                // set csv params
                                if (MapDef.SessionExists())
                                {
                                    // The header fields record the file name, module type,
                                    // firmware and app versions, and the mapdef and model file
                                    // names.
                                    fileobj.TargetCSVfileName = txtSetupFilePath.Text.Substring(txtSetupFilePath.Text.LastIndexOf("\\") + 1);
                                    fileobj.ModuleType = Globals.uPdefs[Globals.uPselect].name + " SFP";
                                    fileobj.FirmwareRevision = Globals.get_FirmwareVersion_string();
                                    fileobj.AppRevision = Globals.VersionString;
                                    fileobj.MapDefFileName = txtMapDefFilePath.Text.Substring(txtMapDefFilePath.Text.LastIndexOf("\\") + 1);
                                    fileobj.ModelCSVfileName = txtSetupModelFilePath.Text.Substring(txtSetupModelFilePath.Text.LastIndexOf("\\") + 1);


                                    msg = "Exception parsing setup model file at: " + txtSetupModelFilePath.Text;
                                    MapDef.UnMappedSetupEntries = "";

                                    // em2 counts rows that could not be formatted and abc counts
                                    // rows formatted.
                                    em2 = 0;
                                    abc = 0;

                                    // just read whatever the module has in there now...
                                    if (ReadSetupRAM() < 0)
                                    {
                                        // Reached when ReadSetupRAM, which reads only the tagged
                                        // spans, fails; the file is not written.
                                        Tslb_Status.Text = "Ram cannot be read.";
                                        Tslb_Status.BackColor = System.Drawing.Color.Pink;
                                        return;
                                    }


                                    for (i = 0; i < n; i++)
                                    {
                                        top = fileobj[i];
                                        name = fileobj.get_ElementName(i);
                                        units = fileobj.get_Units(i);


                                        val = "";


                                        // Formats the entry's value from the RAM image just read.
                                        // Rows that fail are written as "???" rather than dropped.
                                        status = MapDef.RAMbytes2setupStr(top, name, ref val, units);


                                        if (status >= 0)
                                        {
                                            fileobj.set_DataValue(i, val);
                                            abc++; // count it OK
                                        }
                                        else
                                        {
                                            fileobj.set_DataValue(i, "???");
                                            em2++;
                                        }
                                    }

                                    msg = "Exception writing setup target file at: " + txtSetupFilePath.Text;
                                    // Writes the model rows with the module's values to the target
                                    // path.
                                    fileobj.WriteFile(txtSetupFilePath.Text);
                                    if (fileobj.CSVFileWrite)
                                    {
                                        Tslb_Status.Text = "SETUP file written to disk OK: " + n.ToString() + " items, " + abc.ToString() + " parsed OK, " + em2.ToString() + " unknown";
                                        Tslb_Status.BackColor = System.Drawing.Color.LawnGreen;
                                    }
                                    else
                                    {
                                        Tslb_Status.Text = "SETUP file write FAILED: " + n.ToString() + " items, " + abc.ToString() + " parsed OK, " + em2.ToString() + " unknown";
                                        Tslb_Status.BackColor = System.Drawing.Color.Pink;
                                    }


                                    // report stuff that wasn't found in current mapdef
                                    if (MapDef.UnMappedSetupEntries != "")
                                    {
                                        int m = 0;
                                        int nextindex = 0;

                                        // Same 30-line preview of unmapped entries as the setup
                                        // reader.
                                        while (((i = MapDef.UnMappedSetupEntries.IndexOf("\r\n", nextindex)) > -1) && (m < 30)) // no more than 30 entries!
                                        {
                                            m++;
                                            nextindex = i + 2;
                                        }


                                        msg = "Setup File Write OK..." + (char)13 + (char)10 + " but these items were not found in the current mapdef:" + (char)13 + (char)10 + (char)13 + (char)10 + MapDef.UnMappedSetupEntries.Substring(0, nextindex);
                                        if (nextindex < (MapDef.UnMappedSetupEntries.Length - 2))
                                            msg += "\r\n" + "   ...more...";

                                        if (MessageBox.Show(msg, "Save list of unmapped setup entries to \"UnmappedSetupEntries.txt\" ?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                                        {
                                            msg = "Exception writing 'UnmappedSetupEntries.txt'";
                                            // The list file goes in the same folder as the target
                                            // setup file.
                                            string txtpath = txtSetupFilePath.Text.Substring(0, txtSetupFilePath.Text.LastIndexOf("\\") + 1) + "UnmappedSetupEntries.txt";
                                            using (StreamWriter writer = new StreamWriter(txtpath))
                                            {
                                                writer.WriteLine(Globals.VersionString);
                                                writer.WriteLine(System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                                                writer.WriteLine("");
                                                writer.WriteLine("Mapdef:          " + txtMapDefFilePath.Text);
                                                writer.WriteLine("Setup Model File:" + txtSetupModelFilePath.Text);
                                                writer.WriteLine("");
                                                writer.WriteLine("Setup Model File entries not found in current mapdef:");
                                                writer.WriteLine("");
                                                writer.Write(MapDef.UnMappedSetupEntries);
                                            }
                                            Tslb_Status.Text = "SETUP file written to disk OK: " + n.ToString() + " items, UnmappedSetupEntries.txt written OK";
                                            Tslb_Status.BackColor = System.Drawing.Color.LawnGreen;
                                        }
                                    }


                                }
                                else
                                {
                                    Tslb_Status.Text = "MapDef session not found, load a mapdef file and try again";
                                    Tslb_Status.BackColor = System.Drawing.Color.Pink;
                                }
                            }
                        }
                        else // model setup not read
                        {
                            Tslb_Status.Text = "Setup model file not read";
                            Tslb_Status.BackColor = System.Drawing.Color.Pink;
                        }
                    }
                    catch
                    {
                        Tslb_Status.Text = msg;
                        Tslb_Status.BackColor = System.Drawing.Color.Pink;
                    }
                }
                else
                {
                    Tslb_Status.Text = "Model setup file not found";
                    Tslb_Status.BackColor = System.Drawing.Color.Pink;
                }
            }
        }


        private void btSetupModule_Click(object sender, EventArgs e)
        {
            // Flow: confirm, load the mapdef and setup file, snapshot, halt or open the back door,
            // write the tagged bytes, read them back, run again, and compare.
            int status;
            int n;

            if (Speedbump("Set up module?") == DialogResult.Yes)
            {

                if (Is_Saving != null)
                    Is_Saving.Invoke();


                // make sure the mapdef file is there
                btDiskReadMapDef_Click(this, null);


                // make sure the setup csv file is there
                btDiskReadSetupFile_Click(this, null);
                // The setup reader leaves this flag false on any failure, so the module is only
                // touched after a successful parse.
                if (!setupFileLoaded)
                {
                    Tslb_Status.Text = "Setup file load failed";
                    Tslb_Status.BackColor = System.Drawing.Color.Pink;
                    if (Is_Done != null)
                        Is_Done.Invoke();
                    return;
                }


                // setCompareBuf runs after the setup file is parsed, so the snapshot holds the
                // values about to be written. Types up to iCDR in uPtypes are halted next;
                // later types only get the back door opened.
                ModImage.setCompareBuf();

                // halt the chip for write later
                if (Globals.uPselect <= (int)Globals.uPtypes.iCDR)
                    this.btHaltUp_Click(sender, e);
                else
                    this.OpenBackDoor();


                // Write setups into module RAM image
                if (!cbScarecrowMode.Checked) // normal mode
                {
                    // Normal mode writes the tagged RAM bytes through the front door.
                    Tslb_Status.Text = "Writing Setups to module from RAM image";
                    Tslb_Status.BackColor = System.Drawing.Color.Yellow;
                    if ((status = WriteSetupRAM()) >= 0)
                    {

                        Tslb_Status.Text = "Reading back Setups from module to RAM image for validation";
                        Tslb_Status.BackColor = System.Drawing.Color.Yellow;
                        // ReadSetupRAM reads back only the spans holding tagged bytes, refreshing
                        // RAMimage for the comparison.
                        if ((status = ReadSetupRAM()) >= 0)
                        {

                            // Only types up to iCDR were halted above, so only they are run again
                            // here.
                            if (Globals.uPselect <= (int)Globals.uPtypes.iCDR)
                                this.btRunUp_Click(sender, e);

                            // Compare what was written to what was read back
                            int validatedBytes = 0;
                            int mismatches = 0;
                            // Counts mismatches only among tagged bytes below this type's RAM
                            // size, comparing the readback against the snapshot.
                            for (n = 0; n < Globals.uPdefs[Globals.uPselect].ramsize; n++)
                            {
                                if ((ModImage.RAMimageTags[n] & ModImage.TAG_SET) != 0)
                                {
                                    validatedBytes++;

                                    if (ModImage.RAMimage[n] != ModImage.RAMcompare[n])
                                    {
                                        mismatches++;
                                    }
                                }
                            }
                            // For example, 40 tagged bytes with 3 mismatches gives "37 out of 40"
                            // and a yellow label.
                            if (mismatches == 0)
                                Tslb_Status.Text = "Module setup verified " + validatedBytes.ToString() + " bytes 100% OK ";
                            else if (mismatches < validatedBytes)
                                Tslb_Status.Text = "Module setup verified " + (validatedBytes - mismatches).ToString() + " out of " + validatedBytes.ToString() + " bytes";
                            else
                                Tslb_Status.Text = "Complete and total FAILURE of setup: " + validatedBytes.ToString() + " bytes";

                            if (mismatches == 0)
                                Tslb_Status.BackColor = System.Drawing.Color.LawnGreen;
                            else if (mismatches < validatedBytes)
                                Tslb_Status.BackColor = System.Drawing.Color.Yellow;
                            else
                                Tslb_Status.BackColor = System.Drawing.Color.Pink;
                        }
                        else // failed read after write
                        {
                            // On the failure paths the CPUs are run again for every type, not just
                            // those that were halted.
                            this.btRunUp_Click(sender, e);
                            Tslb_Status.Text = "Module setup write seemed to be OK but readback failed: no verification of setup";
                            Tslb_Status.BackColor = System.Drawing.Color.Pink;
                        }
                    }
                    else
                    {
                        this.btRunUp_Click(sender, e);
                        Tslb_Status.Text = "Module setup write failed";
                        Tslb_Status.BackColor = System.Drawing.Color.Pink;
                    }
                }
                else // use SCR instead of RAM
                {
                    Tslb_Status.Text = "Writing Setups to module from SCR image / Scarecrow Mode";
                    Tslb_Status.BackColor = System.Drawing.Color.Yellow;
                    // S mode writes the tagged SCR bytes through the back door and skips the
                    // readback check.
                    status = WriteSetupSCR();

                }

                // This final text replaces the verification message, while the color set above
                // remains.
                if (status >= 0)
                    Tslb_Status.Text = "Setup file loaded to module OK";
                else
                    Tslb_Status.Text = "Setup file load failed";

                if (Is_Done != null)
                    Is_Done.Invoke();
            }
        }

        private void cmbUpSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The combo index becomes the processor type directly, so the item order must match
            // Globals.uPdefs.
            Globals.uPselect = (int)cmbUpSelect.SelectedIndex;

            // reset defaults - these are into 256 byte blocks
            tbAddressScroll_Preserve[0] = Globals.uPdefs[Globals.uPselect].eesize / 16 - 16;
            // Recomputes the scroll presets for the new type using the same size/16 - 16 rule as
            // the constructor.
            tbAddressScroll_Preserve[1] = Globals.uPdefs[Globals.uPselect].ramsize / 16 - 16;
            tbAddressScroll_Preserve[2] = Globals.uPdefs[Globals.uPselect].scrsize / 16 - 16;
            tbAddressScroll_Preserve[3] = tbAddressScroll_Preserve[2];
            
            // Lets other code react to the new processor type.
            Globals.call_uPselect_changed();

        }

        private void btCreateCsv_Click(object sender, EventArgs e)
        {
            // Builds a setup CSV template from every mapdef entry, with values left empty.
            int i;
            string[] eD = new string[4];
            string[] x;
            CSVfileIO fileobj = new CSVfileIO();

            if (!File.Exists(txtMapDefFilePath.Text))
            {
                btBrowseMapDef_Click(sender, e);
            }

            if (File.Exists(txtMapDefFilePath.Text))
            {
                getMapDef();




                // Needs only a path in the setup box; the file does not have to exist, since it is
                // created.
                if (txtSetupFilePath.Text != "")
                {
                    if (MapDef.SessionExists())
                    {
                        // These header fields are filled the same way as in
                        // btDiskWriteSetupFile_Click.
                        fileobj.TargetCSVfileName = txtSetupFilePath.Text.Substring(txtSetupFilePath.Text.LastIndexOf("\\") + 1);
                        fileobj.ModuleType = Globals.uPdefs[Globals.uPselect].name + " SFP";
                        fileobj.FirmwareRevision = Globals.get_FirmwareVersion_string();
                        fileobj.AppRevision = Globals.VersionString;
                        fileobj.MapDefFileName = txtMapDefFilePath.Text.Substring(txtMapDefFilePath.Text.LastIndexOf("\\") + 1);
                        fileobj.ModelCSVfileName = txtSetupModelFilePath.Text.Substring(txtSetupModelFilePath.Text.LastIndexOf("\\") + 1);

                        for (i = 0; i < MapDef.GetEntryCount(); i++)
                        {
                            // first three are top name, element name and value
                            x = MapDef.GetMdValue(i);
                            // Each row keeps the top name and element name and leaves the value
                            // empty. Its fourth field is "ENUM" when the mapdef type is ENUM and
                            // empty otherwise.
                            eD[0] = x[0];
                            eD[1] = x[1];
                            eD[2] = "";
                            // mapdef enum becomes setup enum
                            if (x[2].ToUpper() == "ENUM")
                                eD[3] = "ENUM";
                            else // make it a decoded field but not an enum
                                eD[3] = ""; // this becomes a string decoder

                            // The same four-element array is refilled and passed on each pass.
                            fileobj.AddElement(ref eD);
                        }

                        // write it out
                        fileobj.WriteFile(txtSetupFilePath.Text);
                        // CSVfileIO reports the write result through CSVFileWrite.
                        if (fileobj.CSVFileWrite)
                        {
                            Tslb_Status.Text = "SETUP file written to disk OK: ";
                            Tslb_Status.BackColor = System.Drawing.Color.LawnGreen;
                        }
                        else
                        {
                            Tslb_Status.Text = "SETUP file write FAILED: ";
                            Tslb_Status.BackColor = System.Drawing.Color.Pink;
                        }
                    }
                    else
                    {
                        Tslb_Status.Text = "MapDef session not found, load a mapdef file and try again";
                        Tslb_Status.BackColor = System.Drawing.Color.Pink;
                    }
                }
                else
                {
                    Tslb_Status.Text = "CSV file not found";
                    Tslb_Status.BackColor = System.Drawing.Color.Pink;
                }
            }
            else
            {
                Tslb_Status.Text = "MapDef file not found";
                Tslb_Status.BackColor = System.Drawing.Color.Pink;
            }
        }


        /// <summary>
        /// Disposes the designer container, then lets the Form release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: five group boxes docked top or fill plus a status strip, and each
        /// button's Click wired to its handler. Because cmbUpSelect's SelectedIndexChanged is wired
        /// here, the constructor's later index assignment runs that handler. The serial ID buttons
        /// start disabled.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btDiskReadSerialIDFile = new System.Windows.Forms.Button();
            this.btDiskWriteSerialIDFile = new System.Windows.Forms.Button();
            this.txtSerialIDFilePath = new System.Windows.Forms.TextBox();
            this.btBrowseSerialIDFile = new System.Windows.Forms.Button();
            this.btLoadSerialIDFile2Module = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btDiskReadCodeFile = new System.Windows.Forms.Button();
            this.btDiskWriteCodeFile = new System.Windows.Forms.Button();
            this.txtCodeFilePath = new System.Windows.Forms.TextBox();
            this.btBrowseCodeFile = new System.Windows.Forms.Button();
            this.btProgramModule = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.cbScarecrowMode = new System.Windows.Forms.CheckBox();
            this.btDiskReadSetupFile = new System.Windows.Forms.Button();
            this.btBrowseSetupModelFile = new System.Windows.Forms.Button();
            this.txtSetupModelFilePath = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btSetupModule = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.txtSetupFilePath = new System.Windows.Forms.TextBox();
            this.btBrowseSetupFile = new System.Windows.Forms.Button();
            this.btDiskWriteSetupFile = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.btCreateCsv = new System.Windows.Forms.Button();
            this.btDiskReadMapDef = new System.Windows.Forms.Button();
            this.btGetMdForCurrentFw = new System.Windows.Forms.Button();
            this.btBrowseMapDef = new System.Windows.Forms.Button();
            this.txtMapDefFilePath = new System.Windows.Forms.TextBox();
            this.Ssp = new System.Windows.Forms.StatusStrip();
            this.Tslb_Status = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblModuleFileStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.cmbUpSelect = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtI2CdeviceAddress = new System.Windows.Forms.TextBox();
            this.btSelectPw_Finisar = new System.Windows.Forms.Button();
            this.btSelectPw_User = new System.Windows.Forms.Button();
            this.btWritePassword = new System.Windows.Forms.Button();
            this.cmbEEsize = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btFindI2Caddress = new System.Windows.Forms.Button();
            this.toolStripSplitButton1 = new System.Windows.Forms.ToolStripSplitButton();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.Ssp.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.PaleTurquoise;
            this.groupBox1.Controls.Add(this.btDiskReadSerialIDFile);
            this.groupBox1.Controls.Add(this.btDiskWriteSerialIDFile);
            this.groupBox1.Controls.Add(this.txtSerialIDFilePath);
            this.groupBox1.Controls.Add(this.btBrowseSerialIDFile);
            this.groupBox1.Controls.Add(this.btLoadSerialIDFile2Module);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.ForeColor = System.Drawing.Color.Black;
            this.groupBox1.Location = new System.Drawing.Point(0, 77);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(462, 86);
            this.groupBox1.TabIndex = 62;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Serial ID Hex File (.HEX)";
            // 
            // btDiskReadSerialIDFile
            // 
            this.btDiskReadSerialIDFile.AutoSize = true;
            this.btDiskReadSerialIDFile.BackColor = System.Drawing.Color.White;
            this.btDiskReadSerialIDFile.Enabled = false;
            this.btDiskReadSerialIDFile.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btDiskReadSerialIDFile.Location = new System.Drawing.Point(87, 21);
            this.btDiskReadSerialIDFile.Name = "btDiskReadSerialIDFile";
            this.btDiskReadSerialIDFile.Size = new System.Drawing.Size(98, 25);
            this.btDiskReadSerialIDFile.TabIndex = 46;
            this.btDiskReadSerialIDFile.Text = "Read from Disk";
            this.btDiskReadSerialIDFile.UseVisualStyleBackColor = false;
            this.btDiskReadSerialIDFile.Click += new System.EventHandler(this.btDiskReadSerialIDFile_Click);
            // 
            // btDiskWriteSerialIDFile
            // 
            this.btDiskWriteSerialIDFile.AutoSize = true;
            this.btDiskWriteSerialIDFile.BackColor = System.Drawing.Color.White;
            this.btDiskWriteSerialIDFile.Enabled = false;
            this.btDiskWriteSerialIDFile.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btDiskWriteSerialIDFile.Location = new System.Drawing.Point(191, 21);
            this.btDiskWriteSerialIDFile.Name = "btDiskWriteSerialIDFile";
            this.btDiskWriteSerialIDFile.Size = new System.Drawing.Size(88, 25);
            this.btDiskWriteSerialIDFile.TabIndex = 45;
            this.btDiskWriteSerialIDFile.Text = "Write to Disk";
            this.btDiskWriteSerialIDFile.UseVisualStyleBackColor = false;
            this.btDiskWriteSerialIDFile.Click += new System.EventHandler(this.btDiskWriteSerialIDFile_Click);
            // 
            // txtSerialIDFilePath
            // 
            this.txtSerialIDFilePath.BackColor = System.Drawing.Color.White;
            this.txtSerialIDFilePath.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSerialIDFilePath.Location = new System.Drawing.Point(6, 52);
            this.txtSerialIDFilePath.Name = "txtSerialIDFilePath";
            this.txtSerialIDFilePath.Size = new System.Drawing.Size(450, 22);
            this.txtSerialIDFilePath.TabIndex = 37;
            // 
            // btBrowseSerialIDFile
            // 
            this.btBrowseSerialIDFile.AutoSize = true;
            this.btBrowseSerialIDFile.BackColor = System.Drawing.Color.White;
            this.btBrowseSerialIDFile.Enabled = false;
            this.btBrowseSerialIDFile.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btBrowseSerialIDFile.Location = new System.Drawing.Point(6, 21);
            this.btBrowseSerialIDFile.Name = "btBrowseSerialIDFile";
            this.btBrowseSerialIDFile.Size = new System.Drawing.Size(75, 25);
            this.btBrowseSerialIDFile.TabIndex = 39;
            this.btBrowseSerialIDFile.Text = "Browse...";
            this.btBrowseSerialIDFile.UseVisualStyleBackColor = false;
            this.btBrowseSerialIDFile.Click += new System.EventHandler(this.btBrowseSerialIDFile_Click);
            // 
            // btLoadSerialIDFile2Module
            // 
            this.btLoadSerialIDFile2Module.AutoSize = true;
            this.btLoadSerialIDFile2Module.BackColor = System.Drawing.Color.White;
            this.btLoadSerialIDFile2Module.Enabled = false;
            this.btLoadSerialIDFile2Module.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btLoadSerialIDFile2Module.Location = new System.Drawing.Point(285, 21);
            this.btLoadSerialIDFile2Module.Margin = new System.Windows.Forms.Padding(3, 3, 19, 3);
            this.btLoadSerialIDFile2Module.Name = "btLoadSerialIDFile2Module";
            this.btLoadSerialIDFile2Module.Size = new System.Drawing.Size(107, 25);
            this.btLoadSerialIDFile2Module.TabIndex = 44;
            this.btLoadSerialIDFile2Module.Text = "Program Modulle";
            this.btLoadSerialIDFile2Module.UseVisualStyleBackColor = false;
            this.btLoadSerialIDFile2Module.Click += new System.EventHandler(this.btLoadSerialIDFile2Module_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.groupBox2.Controls.Add(this.btDiskReadCodeFile);
            this.groupBox2.Controls.Add(this.btDiskWriteCodeFile);
            this.groupBox2.Controls.Add(this.txtCodeFilePath);
            this.groupBox2.Controls.Add(this.btBrowseCodeFile);
            this.groupBox2.Controls.Add(this.btProgramModule);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox2.ForeColor = System.Drawing.Color.MidnightBlue;
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(462, 77);
            this.groupBox2.TabIndex = 63;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Code Image File (.EEP)";
            // 
            // btDiskReadCodeFile
            // 
            this.btDiskReadCodeFile.AutoSize = true;
            this.btDiskReadCodeFile.BackColor = System.Drawing.Color.White;
            this.btDiskReadCodeFile.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btDiskReadCodeFile.Location = new System.Drawing.Point(87, 18);
            this.btDiskReadCodeFile.Margin = new System.Windows.Forms.Padding(3, 3, 19, 3);
            this.btDiskReadCodeFile.Name = "btDiskReadCodeFile";
            this.btDiskReadCodeFile.Size = new System.Drawing.Size(98, 24);
            this.btDiskReadCodeFile.TabIndex = 47;
            this.btDiskReadCodeFile.Text = "Read from Disk";
            this.btDiskReadCodeFile.UseVisualStyleBackColor = false;
            this.btDiskReadCodeFile.Click += new System.EventHandler(this.btDiskReadCodeFile_Click);
            // 
            // btDiskWriteCodeFile
            // 
            this.btDiskWriteCodeFile.AutoSize = true;
            this.btDiskWriteCodeFile.BackColor = System.Drawing.Color.White;
            this.btDiskWriteCodeFile.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btDiskWriteCodeFile.Location = new System.Drawing.Point(191, 18);
            this.btDiskWriteCodeFile.Margin = new System.Windows.Forms.Padding(3, 3, 19, 3);
            this.btDiskWriteCodeFile.Name = "btDiskWriteCodeFile";
            this.btDiskWriteCodeFile.Size = new System.Drawing.Size(88, 24);
            this.btDiskWriteCodeFile.TabIndex = 46;
            this.btDiskWriteCodeFile.Text = "Write to Disk";
            this.btDiskWriteCodeFile.UseVisualStyleBackColor = false;
            this.btDiskWriteCodeFile.Click += new System.EventHandler(this.btDiskWriteCodeFile_Click);
            // 
            // txtCodeFilePath
            // 
            this.txtCodeFilePath.BackColor = System.Drawing.Color.White;
            this.txtCodeFilePath.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCodeFilePath.Location = new System.Drawing.Point(6, 49);
            this.txtCodeFilePath.Name = "txtCodeFilePath";
            this.txtCodeFilePath.Size = new System.Drawing.Size(450, 22);
            this.txtCodeFilePath.TabIndex = 40;
            // 
            // btBrowseCodeFile
            // 
            this.btBrowseCodeFile.AutoSize = true;
            this.btBrowseCodeFile.BackColor = System.Drawing.Color.White;
            this.btBrowseCodeFile.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btBrowseCodeFile.Location = new System.Drawing.Point(6, 18);
            this.btBrowseCodeFile.Name = "btBrowseCodeFile";
            this.btBrowseCodeFile.Size = new System.Drawing.Size(75, 25);
            this.btBrowseCodeFile.TabIndex = 42;
            this.btBrowseCodeFile.Text = "Browse...";
            this.btBrowseCodeFile.UseVisualStyleBackColor = false;
            this.btBrowseCodeFile.Click += new System.EventHandler(this.btBrowseCodeFile_Click);
            // 
            // btProgramModule
            // 
            this.btProgramModule.AutoSize = true;
            this.btProgramModule.BackColor = System.Drawing.Color.White;
            this.btProgramModule.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btProgramModule.Location = new System.Drawing.Point(287, 18);
            this.btProgramModule.Margin = new System.Windows.Forms.Padding(3, 3, 19, 3);
            this.btProgramModule.Name = "btProgramModule";
            this.btProgramModule.Size = new System.Drawing.Size(105, 24);
            this.btProgramModule.TabIndex = 44;
            this.btProgramModule.Text = "Program Module";
            this.btProgramModule.UseVisualStyleBackColor = false;
            this.btProgramModule.Click += new System.EventHandler(this.btProgramModule_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.BackColor = System.Drawing.Color.DeepSkyBlue;
            this.groupBox3.Controls.Add(this.cbScarecrowMode);
            this.groupBox3.Controls.Add(this.btDiskReadSetupFile);
            this.groupBox3.Controls.Add(this.btBrowseSetupModelFile);
            this.groupBox3.Controls.Add(this.txtSetupModelFilePath);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Controls.Add(this.btSetupModule);
            this.groupBox3.Controls.Add(this.label9);
            this.groupBox3.Controls.Add(this.txtSetupFilePath);
            this.groupBox3.Controls.Add(this.btBrowseSetupFile);
            this.groupBox3.Controls.Add(this.btDiskWriteSetupFile);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox3.ForeColor = System.Drawing.Color.Black;
            this.groupBox3.Location = new System.Drawing.Point(0, 236);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(462, 135);
            this.groupBox3.TabIndex = 64;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Setup Data File (.CSV)";
            // 
            // cbScarecrowMode
            // 
            this.cbScarecrowMode.AutoSize = true;
            this.cbScarecrowMode.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbScarecrowMode.Location = new System.Drawing.Point(395, 68);
            this.cbScarecrowMode.Name = "cbScarecrowMode";
            this.cbScarecrowMode.Size = new System.Drawing.Size(67, 18);
            this.cbScarecrowMode.TabIndex = 60;
            this.cbScarecrowMode.Text = "S Mode";
            this.cbScarecrowMode.UseVisualStyleBackColor = true;
            // 
            // btDiskReadSetupFile
            // 
            this.btDiskReadSetupFile.AutoSize = true;
            this.btDiskReadSetupFile.BackColor = System.Drawing.Color.White;
            this.btDiskReadSetupFile.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btDiskReadSetupFile.Location = new System.Drawing.Point(87, 64);
            this.btDiskReadSetupFile.Margin = new System.Windows.Forms.Padding(3, 3, 19, 3);
            this.btDiskReadSetupFile.Name = "btDiskReadSetupFile";
            this.btDiskReadSetupFile.Size = new System.Drawing.Size(98, 25);
            this.btDiskReadSetupFile.TabIndex = 59;
            this.btDiskReadSetupFile.Text = "Read from Disk";
            this.btDiskReadSetupFile.UseVisualStyleBackColor = false;
            this.btDiskReadSetupFile.Click += new System.EventHandler(this.btDiskReadSetupFile_Click);
            // 
            // btBrowseSetupModelFile
            // 
            this.btBrowseSetupModelFile.AutoSize = true;
            this.btBrowseSetupModelFile.BackColor = System.Drawing.Color.White;
            this.btBrowseSetupModelFile.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btBrowseSetupModelFile.Location = new System.Drawing.Point(362, 23);
            this.btBrowseSetupModelFile.Name = "btBrowseSetupModelFile";
            this.btBrowseSetupModelFile.Size = new System.Drawing.Size(75, 25);
            this.btBrowseSetupModelFile.TabIndex = 58;
            this.btBrowseSetupModelFile.Text = "Browse...";
            this.btBrowseSetupModelFile.UseVisualStyleBackColor = false;
            this.btBrowseSetupModelFile.Click += new System.EventHandler(this.btBrowseSetupModelFile_Click);
            // 
            // txtSetupModelFilePath
            // 
            this.txtSetupModelFilePath.BackColor = System.Drawing.Color.White;
            this.txtSetupModelFilePath.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSetupModelFilePath.Location = new System.Drawing.Point(75, 25);
            this.txtSetupModelFilePath.Name = "txtSetupModelFilePath";
            this.txtSetupModelFilePath.ReadOnly = true;
            this.txtSetupModelFilePath.Size = new System.Drawing.Size(281, 22);
            this.txtSetupModelFilePath.TabIndex = 57;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.DeepSkyBlue;
            this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(6, 102);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 14);
            this.label1.TabIndex = 56;
            this.label1.Text = "Data File";
            // 
            // btSetupModule
            // 
            this.btSetupModule.AutoSize = true;
            this.btSetupModule.BackColor = System.Drawing.Color.White;
            this.btSetupModule.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btSetupModule.Location = new System.Drawing.Point(285, 64);
            this.btSetupModule.Margin = new System.Windows.Forms.Padding(3, 3, 19, 3);
            this.btSetupModule.Name = "btSetupModule";
            this.btSetupModule.Size = new System.Drawing.Size(105, 25);
            this.btSetupModule.TabIndex = 55;
            this.btSetupModule.Text = "Program Module";
            this.btSetupModule.UseVisualStyleBackColor = false;
            this.btSetupModule.Click += new System.EventHandler(this.btSetupModule_Click);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.BackColor = System.Drawing.Color.DeepSkyBlue;
            this.label9.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(6, 28);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(60, 14);
            this.label9.TabIndex = 41;
            this.label9.Text = "Model File";
            // 
            // txtSetupFilePath
            // 
            this.txtSetupFilePath.BackColor = System.Drawing.Color.White;
            this.txtSetupFilePath.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSetupFilePath.Location = new System.Drawing.Point(75, 99);
            this.txtSetupFilePath.Name = "txtSetupFilePath";
            this.txtSetupFilePath.Size = new System.Drawing.Size(381, 22);
            this.txtSetupFilePath.TabIndex = 40;
            // 
            // btBrowseSetupFile
            // 
            this.btBrowseSetupFile.AutoSize = true;
            this.btBrowseSetupFile.BackColor = System.Drawing.Color.White;
            this.btBrowseSetupFile.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btBrowseSetupFile.Location = new System.Drawing.Point(6, 64);
            this.btBrowseSetupFile.Name = "btBrowseSetupFile";
            this.btBrowseSetupFile.Size = new System.Drawing.Size(75, 25);
            this.btBrowseSetupFile.TabIndex = 42;
            this.btBrowseSetupFile.Text = "Browse...";
            this.btBrowseSetupFile.UseVisualStyleBackColor = false;
            this.btBrowseSetupFile.Click += new System.EventHandler(this.btBrowseSetupFile_Click);
            // 
            // btDiskWriteSetupFile
            // 
            this.btDiskWriteSetupFile.AutoSize = true;
            this.btDiskWriteSetupFile.BackColor = System.Drawing.Color.White;
            this.btDiskWriteSetupFile.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btDiskWriteSetupFile.Location = new System.Drawing.Point(191, 64);
            this.btDiskWriteSetupFile.Margin = new System.Windows.Forms.Padding(3, 3, 19, 3);
            this.btDiskWriteSetupFile.Name = "btDiskWriteSetupFile";
            this.btDiskWriteSetupFile.Size = new System.Drawing.Size(88, 25);
            this.btDiskWriteSetupFile.TabIndex = 44;
            this.btDiskWriteSetupFile.Text = "Write to Disk";
            this.btDiskWriteSetupFile.UseVisualStyleBackColor = false;
            this.btDiskWriteSetupFile.Click += new System.EventHandler(this.btDiskWriteSetupFile_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.BackColor = System.Drawing.Color.LightSkyBlue;
            this.groupBox4.Controls.Add(this.btCreateCsv);
            this.groupBox4.Controls.Add(this.btDiskReadMapDef);
            this.groupBox4.Controls.Add(this.btGetMdForCurrentFw);
            this.groupBox4.Controls.Add(this.btBrowseMapDef);
            this.groupBox4.Controls.Add(this.txtMapDefFilePath);
            this.groupBox4.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox4.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox4.ForeColor = System.Drawing.Color.Orange;
            this.groupBox4.Location = new System.Drawing.Point(0, 163);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(462, 73);
            this.groupBox4.TabIndex = 65;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "MapDef File (.fcmd)";
            // 
            // btCreateCsv
            // 
            this.btCreateCsv.AutoSize = true;
            this.btCreateCsv.BackColor = System.Drawing.Color.White;
            this.btCreateCsv.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btCreateCsv.Location = new System.Drawing.Point(364, 14);
            this.btCreateCsv.Name = "btCreateCsv";
            this.btCreateCsv.Size = new System.Drawing.Size(92, 25);
            this.btCreateCsv.TabIndex = 48;
            this.btCreateCsv.Text = "Create CSV";
            this.btCreateCsv.UseVisualStyleBackColor = false;
            this.btCreateCsv.Click += new System.EventHandler(this.btCreateCsv_Click);
            // 
            // btDiskReadMapDef
            // 
            this.btDiskReadMapDef.AutoSize = true;
            this.btDiskReadMapDef.BackColor = System.Drawing.Color.White;
            this.btDiskReadMapDef.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btDiskReadMapDef.Location = new System.Drawing.Point(87, 14);
            this.btDiskReadMapDef.Name = "btDiskReadMapDef";
            this.btDiskReadMapDef.Size = new System.Drawing.Size(98, 25);
            this.btDiskReadMapDef.TabIndex = 47;
            this.btDiskReadMapDef.Text = "Read from Disk";
            this.btDiskReadMapDef.UseVisualStyleBackColor = false;
            this.btDiskReadMapDef.Click += new System.EventHandler(this.btDiskReadMapDef_Click);
            // 
            // btGetMdForCurrentFw
            // 
            this.btGetMdForCurrentFw.AutoSize = true;
            this.btGetMdForCurrentFw.BackColor = System.Drawing.Color.White;
            this.btGetMdForCurrentFw.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btGetMdForCurrentFw.Location = new System.Drawing.Point(191, 14);
            this.btGetMdForCurrentFw.Name = "btGetMdForCurrentFw";
            this.btGetMdForCurrentFw.Size = new System.Drawing.Size(167, 25);
            this.btGetMdForCurrentFw.TabIndex = 46;
            this.btGetMdForCurrentFw.Text = "Get mapdef for current FW";
            this.btGetMdForCurrentFw.UseVisualStyleBackColor = false;
            this.btGetMdForCurrentFw.Click += new System.EventHandler(this.btGetMdForCurrentFw_Click);
            // 
            // btBrowseMapDef
            // 
            this.btBrowseMapDef.AutoSize = true;
            this.btBrowseMapDef.BackColor = System.Drawing.Color.White;
            this.btBrowseMapDef.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btBrowseMapDef.Location = new System.Drawing.Point(6, 14);
            this.btBrowseMapDef.Name = "btBrowseMapDef";
            this.btBrowseMapDef.Size = new System.Drawing.Size(75, 25);
            this.btBrowseMapDef.TabIndex = 45;
            this.btBrowseMapDef.Text = "Browse...";
            this.btBrowseMapDef.UseVisualStyleBackColor = false;
            this.btBrowseMapDef.Click += new System.EventHandler(this.btBrowseMapDef_Click);
            // 
            // txtMapDefFilePath
            // 
            this.txtMapDefFilePath.BackColor = System.Drawing.Color.White;
            this.txtMapDefFilePath.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtMapDefFilePath.Location = new System.Drawing.Point(6, 45);
            this.txtMapDefFilePath.Name = "txtMapDefFilePath";
            this.txtMapDefFilePath.ReadOnly = true;
            this.txtMapDefFilePath.Size = new System.Drawing.Size(450, 22);
            this.txtMapDefFilePath.TabIndex = 40;
            // 
            // Ssp
            // 
            this.Ssp.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Ssp.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Tslb_Status,
            this.toolStripSplitButton1,
            this.lblModuleFileStatus});
            this.Ssp.Location = new System.Drawing.Point(0, 459);
            this.Ssp.Name = "Ssp";
            this.Ssp.Size = new System.Drawing.Size(462, 22);
            this.Ssp.TabIndex = 66;
            this.Ssp.Text = "statusStrip1";
            // 
            // Tslb_Status
            // 
            this.Tslb_Status.AutoSize = false;
            this.Tslb_Status.BackColor = System.Drawing.SystemColors.Control;
            this.Tslb_Status.Margin = new System.Windows.Forms.Padding(10, 3, 0, 2);
            this.Tslb_Status.Name = "Tslb_Status";
            this.Tslb_Status.Size = new System.Drawing.Size(200, 17);
            this.Tslb_Status.Text = "Ready";
            this.Tslb_Status.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblModuleFileStatus
            // 
            this.lblModuleFileStatus.Name = "lblModuleFileStatus";
            this.lblModuleFileStatus.Size = new System.Drawing.Size(83, 17);
            this.lblModuleFileStatus.Text = "Module Status";
            // 
            // groupBox5
            // 
            this.groupBox5.AutoSize = true;
            this.groupBox5.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBox5.BackColor = System.Drawing.Color.Beige;
            this.groupBox5.Controls.Add(this.cmbUpSelect);
            this.groupBox5.Controls.Add(this.label5);
            this.groupBox5.Controls.Add(this.txtI2CdeviceAddress);
            this.groupBox5.Controls.Add(this.btSelectPw_Finisar);
            this.groupBox5.Controls.Add(this.btSelectPw_User);
            this.groupBox5.Controls.Add(this.btWritePassword);
            this.groupBox5.Controls.Add(this.cmbEEsize);
            this.groupBox5.Controls.Add(this.label4);
            this.groupBox5.Controls.Add(this.txtPassword);
            this.groupBox5.Controls.Add(this.label3);
            this.groupBox5.Controls.Add(this.label2);
            this.groupBox5.Controls.Add(this.btFindI2Caddress);
            this.groupBox5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox5.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox5.ForeColor = System.Drawing.SystemColors.Highlight;
            this.groupBox5.Location = new System.Drawing.Point(0, 371);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(462, 88);
            this.groupBox5.TabIndex = 67;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "I2C selection";
            // 
            // cmbUpSelect
            // 
            this.cmbUpSelect.FormattingEnabled = true;
            this.cmbUpSelect.Items.AddRange(new object[] {
            "none",
            "FCC (FCC02)",
            "FCC (FCC03)",
            "SmartLDPA (FCC04)",
            "iCDR (FCC04)",
            "i32XCDR (FCC05)",
            "qCDR (FCC05)"});
            this.cmbUpSelect.Location = new System.Drawing.Point(6, 50);
            this.cmbUpSelect.Name = "cmbUpSelect";
            this.cmbUpSelect.Size = new System.Drawing.Size(125, 24);
            this.cmbUpSelect.TabIndex = 70;
            this.cmbUpSelect.SelectedIndexChanged += new System.EventHandler(this.cmbUpSelect_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(6, 31);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(73, 16);
            this.label5.TabIndex = 69;
            this.label5.Text = "FCC Target";
            // 
            // txtI2CdeviceAddress
            // 
            this.txtI2CdeviceAddress.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtI2CdeviceAddress.ForeColor = System.Drawing.SystemColors.Highlight;
            this.txtI2CdeviceAddress.Location = new System.Drawing.Point(331, 57);
            this.txtI2CdeviceAddress.Name = "txtI2CdeviceAddress";
            this.txtI2CdeviceAddress.Size = new System.Drawing.Size(37, 23);
            this.txtI2CdeviceAddress.TabIndex = 68;
            this.txtI2CdeviceAddress.Text = "A0";
            // 
            // btSelectPw_Finisar
            // 
            this.btSelectPw_Finisar.AutoSize = true;
            this.btSelectPw_Finisar.BackColor = System.Drawing.Color.White;
            this.btSelectPw_Finisar.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btSelectPw_Finisar.Location = new System.Drawing.Point(407, 23);
            this.btSelectPw_Finisar.Name = "btSelectPw_Finisar";
            this.btSelectPw_Finisar.Size = new System.Drawing.Size(49, 24);
            this.btSelectPw_Finisar.TabIndex = 67;
            this.btSelectPw_Finisar.Text = "Finisar";
            this.btSelectPw_Finisar.UseVisualStyleBackColor = false;
            this.btSelectPw_Finisar.Click += new System.EventHandler(this.btSelectPw_Finisar_Click);
            // 
            // btSelectPw_User
            // 
            this.btSelectPw_User.AutoSize = true;
            this.btSelectPw_User.BackColor = System.Drawing.Color.White;
            this.btSelectPw_User.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btSelectPw_User.Location = new System.Drawing.Point(354, 23);
            this.btSelectPw_User.Name = "btSelectPw_User";
            this.btSelectPw_User.Size = new System.Drawing.Size(47, 24);
            this.btSelectPw_User.TabIndex = 66;
            this.btSelectPw_User.Text = "User";
            this.btSelectPw_User.UseVisualStyleBackColor = false;
            this.btSelectPw_User.Click += new System.EventHandler(this.btSelectPw_User_Click);
            // 
            // btWritePassword
            // 
            this.btWritePassword.AutoSize = true;
            this.btWritePassword.BackColor = System.Drawing.Color.White;
            this.btWritePassword.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btWritePassword.Location = new System.Drawing.Point(301, 23);
            this.btWritePassword.Name = "btWritePassword";
            this.btWritePassword.Size = new System.Drawing.Size(47, 24);
            this.btWritePassword.TabIndex = 65;
            this.btWritePassword.Text = "Write";
            this.btWritePassword.UseVisualStyleBackColor = false;
            this.btWritePassword.Click += new System.EventHandler(this.btWritePassword_Click);
            // 
            // cmbEEsize
            // 
            this.cmbEEsize.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbEEsize.ForeColor = System.Drawing.SystemColors.Highlight;
            this.cmbEEsize.FormattingEnabled = true;
            this.cmbEEsize.Items.AddRange(new object[] {
            "2K",
            "4K",
            "8K",
            "16K",
            "32K",
            "64K"});
            this.cmbEEsize.Location = new System.Drawing.Point(227, 58);
            this.cmbEEsize.Name = "cmbEEsize";
            this.cmbEEsize.Size = new System.Drawing.Size(52, 24);
            this.cmbEEsize.TabIndex = 64;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(137, 60);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(84, 16);
            this.label4.TabIndex = 63;
            this.label4.Text = "EEPROM Size";
            // 
            // txtPassword
            // 
            this.txtPassword.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPassword.ForeColor = System.Drawing.SystemColors.Highlight;
            this.txtPassword.Location = new System.Drawing.Point(195, 26);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(100, 23);
            this.txtPassword.TabIndex = 62;
            this.txtPassword.Text = "0102030405";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(123, 29);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(76, 16);
            this.label3.TabIndex = 61;
            this.label3.Text = "PASSWORD";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(290, 60);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(35, 16);
            this.label2.TabIndex = 60;
            this.label2.Text = "Addr";
            // 
            // btFindI2Caddress
            // 
            this.btFindI2Caddress.AutoSize = true;
            this.btFindI2Caddress.BackColor = System.Drawing.Color.White;
            this.btFindI2Caddress.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btFindI2Caddress.Location = new System.Drawing.Point(374, 57);
            this.btFindI2Caddress.Name = "btFindI2Caddress";
            this.btFindI2Caddress.Size = new System.Drawing.Size(82, 25);
            this.btFindI2Caddress.TabIndex = 58;
            this.btFindI2Caddress.Text = "Find Module";
            this.btFindI2Caddress.UseVisualStyleBackColor = false;
            this.btFindI2Caddress.Click += new System.EventHandler(this.btFindI2Caddress_Click);
            // 
            // toolStripSplitButton1
            // 
            this.toolStripSplitButton1.AutoSize = false;
            this.toolStripSplitButton1.AutoToolTip = false;
            this.toolStripSplitButton1.BackColor = System.Drawing.Color.Transparent;
            this.toolStripSplitButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripSplitButton1.Image = global::Module_Setup.Properties.Resources.bar;
            this.toolStripSplitButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripSplitButton1.Name = "toolStripSplitButton1";
            this.toolStripSplitButton1.Size = new System.Drawing.Size(32, 20);
            // 
            // FCC_Module_Setup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(462, 481);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.Ssp);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FCC_Module_Setup";
            this.Text = "FCC Module Setup";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.Ssp.ResumeLayout(false);
            this.Ssp.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

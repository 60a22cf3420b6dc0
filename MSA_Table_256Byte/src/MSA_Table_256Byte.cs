/*
 * Holds the state of a WinForms control, derived from TWControl, that shows a 256-byte table. The
 * state includes its layout sizes, fonts, arrays of generated grid, tab and button controls, read
 * and compare buffers, and table settings. The constructor turns on custom double-buffered
 * painting and subscribes to the control's own Disposed and I2CChanged events. Each time the I2C
 * address changes, the handler reparses the '#'-separated Str_Checksum entries. It then rewrites
 * each matching checksum checkbox's Name so that it carries the new address and that entry's
 * start, end and checksum-location fields.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using TWControl;
using MSA_Table_256Byte;
using Table_Mapping;

namespace MSA_Table_256Byte
{
    //New MSA TableI2C EEPROM Tool - 256Byte
    public partial class MSA_Table_256Byte : TWControl.TWControl
	{
        public bool Bl_Multi_I2C = false;
        bool bl_is_nvr = false;
        bool bl_tab_clear = false;
        bool bl_open_compare_buffer = false;
        bool bl_view_compare_buffer = false;
        /// <summary>
        /// This initializer runs once per instance, before the constructor body. It copies the
        /// global data folder path at that moment, so later changes to the global value do not
        /// reach this field.
        /// </summary>
        public string Str_Source_Path = Utility.GlobalPaths.MSATableDataFolderFullPath;

        public bool Bl_Is_RightDocked = true;

        private Point old_location = new Point(0, 0);

        /// <summary>
        /// With 16 columns, 16 rows and one byte per cell, the default grid has 16 × 16 × 1 = 256
        /// cells.
        /// </summary>
        private int int_column = 16;
        private int int_cell_byte = 1;
        private int int_row = 16;
        private int int_base_row = 8;
        private float flt_zoom_factor = 1;
        private int int_info_item_num = 4;
        private bool bl_need_zoom = true;

        private int int_title_height_comp = 22;
        private int int_title_chk_width = 70;
        private int int_title_bt_width = 120;
        private int int_title_height = 18;

        private int int_hor_tab_height = 22;
        private int int_ver_tab_width = 15;
        private int int_hor_lb_height = 18;
        private int int_ver_lb_width = 20;

        private int int_base_height = 18;
        private int int_base_width = 26;

        private int int_control_base_height = 22;
        private int int_control_base_width = 45;

        private int int_info_base_height = 22;
        private int int_info_lb_width = 80;
        private int int_info_lb_height = 18;

        private int int_checksum_width = 85;
        private int int_checksum_height = 18;
        private int int_checksum_bt_width = 128;

        public string[] StrArr_MSA_Table_Config = null;
        private string[,] part_config = null;
        private string[] table_info_config = null;

        /// <summary>
        /// The three base fonts and the three working fonts start identical, but each is a separate
        /// Font object. Replacing or disposing one leaves the others untouched.
        /// </summary>
        private Font ft_base = new Font("Tahoma", 8);
        private Font ft1_base = new Font("Tahoma", 8);
        private Font ft2_base = new Font("Tahoma", 8);
        private Font ft = new Font("Tahoma", 8);
        private Font ft1 = new Font("Tahoma", 8);
        private Font ft2 = new Font("Tahoma", 8);
        private System.Windows.Forms.CheckBox[] Chk_Checksum;
        private System.Windows.Forms.TextBox[] Tb_Addr_Init;
        private System.Windows.Forms.TextBox[] Tb_Addr_End;
        private System.Windows.Forms.TextBox[] Tb_Addr_Checksum;
        private System.Windows.Forms.TextBox[] Tb_Checksum;
        private System.Windows.Forms.PictureBox[] Pb_Checksum;
        private System.Windows.Forms.Label[] Lb_Part_Index;
       
        private System.Windows.Forms.TabControl[] Tab_Tables;
        private System.Windows.Forms.TabControl[] Tab_Table_Group;
        private System.Windows.Forms.TabPage[,] Tp_Group;
        private System.Windows.Forms.TabPage[][] Tp_Tables;
        private System.Windows.Forms.Panel[] Pl_Tables;
        private System.Windows.Forms.PictureBox[] Pb_Simbol;
        private System.Windows.Forms.PictureBox[] Pb_Visual;
        private System.Windows.Forms.Button[] Bt_Read;
        private System.Windows.Forms.Button[] Bt_Write;
        private System.Windows.Forms.Button[] Bt_Save;
        private System.Windows.Forms.Button[] Bt_Clear;

        private System.Windows.Forms.RadioButton[] Rb_HEX;
        private System.Windows.Forms.RadioButton[] Rb_ASC;
        private System.Windows.Forms.RadioButton[] Rb_DEC;
        private System.Windows.Forms.Label[,] Lb_Horizontal;
        private System.Windows.Forms.Label[,] Lb_Vertical;
        /// <summary>
        /// This is a jagged array of two-dimensional TextBox grids. Each outer element is its own
        /// [,] grid, so each grid can have its own dimensions, and each must be allocated
        /// separately before use.
        /// </summary>
        private System.Windows.Forms.TextBox[][,] Tb_Data;

        /// <summary>
        /// This is a two-dimensional array whose elements are two-dimensional string arrays. Both
        /// the outer array and every inner array are null until allocated, so reading a cell before
        /// allocation throws NullReferenceException.
        /// </summary>
        private string[,][,] StrArr_Read_Buffer;
        private string[,][,] StrArr_Read_Compare_Buffer;

        private bool bl_read_success = true;

        private bool bl_first_load = true;

        public TWControl.TWControl.Module connectedModule;

        public string Str_Save_MSA_Table_Path = "";
        
        public string Str_MSA_Table_Dev = "";
        public string Str_MSA_Table_Comm_Frame = "";
        public string Str_MSA_Table_Init_Addr = "";
        public string Str_MSA_Table_Data_Format = "";
        public string Str_MSA_Table_Data_Length = "";
        public string Str_MSA_Table_Name = "";
        public string Str_MSA_Table_Des = "";
        public string Str_MSA_Table_Delay = "";

        private byte[] ByteArr_Read;
        private byte[] ByteArr_Write;

        public int pageSelectByteIndex;
        public int SfpPlusA2h01TabIndex = 0;
        public int SfpPlusA2h02TabIndex = 0;
        public int SfpPlusA2h03HTabIndex = 0;
        public int QSFP28Page00TabIndex = 0;
        public int QSFP28Page01TabIndex = 0;
        public int QSFP28Page02TabIndex = 0;
        public int QSFP28Page03TabIndex = 0;

        /// <summary>
        /// These single panels, group boxes and buttons are created by field initializers. They
        /// therefore exist for every instance before InitializeComponent runs in the constructor.
        /// </summary>
        private System.Windows.Forms.Panel Pl_Table = new System.Windows.Forms.Panel();
        private System.Windows.Forms.GroupBox Grb_Comp_Buf = new System.Windows.Forms.GroupBox();
        private System.Windows.Forms.Button Bt_Set_Comp_Buf = new System.Windows.Forms.Button();
        private System.Windows.Forms.Button Bt_View_Comp_Buf = new System.Windows.Forms.Button();
        private System.Windows.Forms.CheckBox Chk_Comp_Buf = new System.Windows.Forms.CheckBox();
        
        private System.Windows.Forms.GroupBox Grb_Info = new System.Windows.Forms.GroupBox();
        private System.Windows.Forms.Panel Pl_Info = new System.Windows.Forms.Panel();
        private System.Windows.Forms.Label Lb_PN = new System.Windows.Forms.Label();
        private System.Windows.Forms.TextBox Tb_PN = new System.Windows.Forms.TextBox();
        private System.Windows.Forms.Button Bt_Read_PN = new System.Windows.Forms.Button();
        private System.Windows.Forms.Button Bt_Set_PN = new System.Windows.Forms.Button();
        private System.Windows.Forms.Label Lb_SN = new System.Windows.Forms.Label();
        private System.Windows.Forms.TextBox Tb_SN = new System.Windows.Forms.TextBox();
        private System.Windows.Forms.Button Bt_Read_SN = new System.Windows.Forms.Button();
        private System.Windows.Forms.Button Bt_Set_SN = new System.Windows.Forms.Button();
        private System.Windows.Forms.Label Lb_FW = new System.Windows.Forms.Label();
        private System.Windows.Forms.TextBox Tb_FW = new System.Windows.Forms.TextBox();
        private System.Windows.Forms.Button Bt_Read_FW = new System.Windows.Forms.Button();

        private System.Windows.Forms.GroupBox Grb_Control = new System.Windows.Forms.GroupBox();
        private System.Windows.Forms.Panel Pl_Control = new System.Windows.Forms.Panel();
        private System.Windows.Forms.Button Bt_FwImage_Control = new System.Windows.Forms.Button();
        private System.Windows.Forms.Button Bt_Module_Setup = new System.Windows.Forms.Button();
        private System.Windows.Forms.Button Bt_Trigger_Flash = new System.Windows.Forms.Button();
        private System.Windows.Forms.Button Bt_Config_Tables = new System.Windows.Forms.Button();
        private System.Windows.Forms.Button Bt_Zoom = new System.Windows.Forms.Button();
      

        private System.Windows.Forms.GroupBox Grb_Checksum = new System.Windows.Forms.GroupBox();
        private System.Windows.Forms.Panel Pl_Checksum = new System.Windows.Forms.Panel();
        private System.Windows.Forms.Label Lb_Checksum_Title = new System.Windows.Forms.Label();
        private System.Windows.Forms.ComboBox Cmb_Checksum_Mode = new System.Windows.Forms.ComboBox();

        private System.Windows.Forms.GroupBox Grb_FWImage = new System.Windows.Forms.GroupBox();
        private System.Windows.Forms.Panel Pl_FWImage = new System.Windows.Forms.Panel();
        private System.Windows.Forms.CheckBox Chk_Checksum_All = new System.Windows.Forms.CheckBox();
        private System.Windows.Forms.Button Bt_Clear_Checksum = new System.Windows.Forms.Button();
        private System.Windows.Forms.Button Bt_Calculate = new System.Windows.Forms.Button();
        private System.Windows.Forms.Button Bt_Update = new System.Windows.Forms.Button();
        private System.Windows.Forms.Button Bt_Clear_FWImage = new System.Windows.Forms.Button();

        private System.Windows.Forms.SaveFileDialog Sfd = new System.Windows.Forms.SaveFileDialog();


        /// <summary>
        /// Both counts default to one, so the table starts with a single tab and a single group
        /// until they are reassigned.
        /// </summary>
        int Int_MSA_Table_Tab_Num = 1;
        int Int_MSA_Table_Table_Group_Num = 1;

        ZoomInEvent zoomInHandler;
        ZoomOutEvent zoomOutHandler;

        private System.ComponentModel.IContainer components = null;

        #region Loading Initialize

        public MSA_Table_256Byte()
		{
			InitializeComponent();
            // UserPaint, AllPaintingInWmPaint and OptimizedDoubleBuffer together make the control
            // paint itself into an off-screen buffer, which cuts flicker. ResizeRedraw repaints
            // the whole control on every resize, and SupportsTransparentBackColor allows a
            // transparent BackColor.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            this.Disposed += new EventHandler(MSA_Table_256Byte_Disposed);
            // I2CChanged is declared on the TWControl base class. Subscribing here keeps the
            // checksum checkbox names in step with every later address change.
            this.I2CChanged += new TWControl.TWControl.I2CAddrChangedEvent(MSA_Table_256Byte_I2CChanged);
		}

        void MSA_Table_256Byte_I2CChanged()
        {
            // Convert.ToString with base 16 gives lowercase hex with no padding, so the result is
            // uppercased and prefixed; for example, address 160 becomes "0xA0".
            string tmp = "0x" + System.Convert.ToString(this.I2C_Addr, 16).ToUpper();

            // The handler does nothing until checksum entries exist and the checksum checkbox
            // array has been created, so an address change before that point has no effect.
            if (Str_Checksum != null && Str_Checksum != "" && Chk_Checksum != null)
            {
                // Entry i pairs with Chk_Checksum[i], so the checkbox array needs at least as many
                // elements as there are '#'-separated entries.
                string[] Arr = Str_Checksum.Split('#');
                int Len = Arr.Length;
                string[] str_Chsm = new string[] { "---" };

                for (int i = 0; i < Len; i++)
                {
                    // RemoveEmptyEntries drops empty fields, so "a------b" yields two fields, not
                    // three. Each entry must still produce at least six fields, because indexes 3,
                    // 4 and 5 are read next.
                    string[] Arr_Chsm = Arr[i].Split(str_Chsm, StringSplitOptions.RemoveEmptyEntries);
                    // For an entry "p---q---r---10---7F---80" at address 0xA0, the Name becomes
                    // four lines: i2c_addr:0xA0, addr_ini:10, addr_end:7F and
                    // checksum_location:80. The trimmed fields are placed as-is, without being
                    // parsed as numbers.
                    Chk_Checksum[i].Name = "i2c_addr:" + tmp + "\r\naddr_ini:" + Arr_Chsm[3].Trim() + "\r\naddr_end:" + Arr_Chsm[4].Trim() + "\r\nchecksum_location:" + Arr_Chsm[5].Trim();
                }
            }
        }


        private void MSA_Table_256Byte_Disposed(object sender, EventArgs e)
        {
            
            
        }
        

        #endregion
    }
}

///=============================================================================================
/// MSA_Table_256Byte_Class
///=============================================================================================
/// 
///#Description 
/// MSA_Table_256Byte
///
///=============================================================================================
/// 
using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;
using System.Xml.Schema;
using System.Xml.XPath;

using TWControl;
using Module_Setup;
using Table_Mapping;

namespace MSA_Table_256Byte
{
    public partial class MSA_Table_256Byte : TWControl.TWControl
    {
        #region Function

        #region CheckSum

        //Load CheckSum Table if exist.
        private void LoadChecksumTable()
        {

            string name = "MSA";

            // A return value of 1 marks a successful read; only then is
            // Cls_ReadTableXmlFile.Str_Checksum copied into Str_Checksum. Any other value skips
            // the whole rebuild.
            if (Cls_ReadTableXmlFile.ReadChecksum(name) == 1)
            {
                Str_Checksum = Cls_ReadTableXmlFile.Str_Checksum;

                // A null or empty checksum string also leaves the old panel in place. Splitting an
                // empty string would still give one empty record, and that record would fail when
                // its fields are indexed below.
                if ((Str_Checksum != null) && (Str_Checksum != ""))
                {

                    #region 表格解析
                    // Each '#'-separated piece is one checksum record, so the piece count sets the
                    // row count and the size of every per-row array. For example,
                    // "A---...#B---..." gives two rows.
                    string[] Str_CheckSum_Table = Str_Checksum.Split(new char[] { '#' });
                    int int_checksum_num = Str_CheckSum_Table.Length;
                    // The old group box is emptied and detached from the control before a new one
                    // replaces it. Without this, the previous panel would stay on screen beneath
                    // the new one.
                    Grb_Checksum.Controls.Clear();
                    this.Controls.Remove(Grb_Checksum);

                    Grb_Checksum = new System.Windows.Forms.GroupBox();

                    Grb_Checksum.BackColor = System.Drawing.Color.White;
                    Grb_Checksum.Text = "Checksum (HEX)";
                    Grb_Checksum.ForeColor = System.Drawing.Color.Black;
                    Grb_Checksum.Font = new System.Drawing.Font(ft1.Name, ft1.Size, System.Drawing.FontStyle.Bold);
                    // The panel height allows one row per record plus two extra rows for the title
                    // and button areas, plus 20 pixels. For example, with int_info_base_height 20,
                    // zoom 1 and 3 records, the height is 20*1*5+20 = 120. The width follows the
                    // control's current width minus 5.
                    Grb_Checksum.Size = new System.Drawing.Size(Convert.ToInt32(this.Width - 5), Convert.ToInt32(int_info_base_height * flt_zoom_factor * (int_checksum_num + 2) + 20));
                    // The panel sits directly under Grb_Control, so the control's height computed
                    // next ends at the panel's bottom edge.
                    Grb_Checksum.Location = new System.Drawing.Point(2, Grb_Control.Bottom);
                    this.Controls.Add(Grb_Checksum);
                    Grb_Checksum.BringToFront();
                    // A 16-row layout leaves int_ver_tab_width out of the width. Every other row
                    // count adds that width for the extra vertical tab strip.
                    if (int_row == 16)
                    {
                        // The width counts one full cell plus (columns-1) cells that each overlap
                        // by 2 pixels, plus the vertical label width and 5. For example, 16
                        // columns, base width 20, zoom 1 and cell byte 1 give 15*18+20 = 290, plus
                        // int_ver_lb_width and 5.
                        this.Size = new Size(Convert.ToInt32((int_column - 1) * (int_base_width * flt_zoom_factor * int_cell_byte - 2) + int_base_width * flt_zoom_factor * int_cell_byte + int_ver_lb_width * flt_zoom_factor + 5), Grb_Checksum.Top + Grb_Checksum.Height);
                    }
                    else
                    {
                        this.Size = new Size(Convert.ToInt32((int_column - 1) * (int_base_width * flt_zoom_factor * int_cell_byte - 2) + int_base_width * flt_zoom_factor * int_cell_byte + int_ver_tab_width * flt_zoom_factor + int_ver_lb_width * flt_zoom_factor + 5), Grb_Checksum.Top + Grb_Checksum.Height);

                    }
                    #region CheckBox_Title
                    // The title row's check box is wired to Chk_Checksum_All_Click, which acts for
                    // all rows at once. Its Bottom is the y origin for the data rows created
                    // later.
                    Chk_Checksum_All = new CheckBox();
                    Chk_Checksum_All.BackColor = System.Drawing.Color.White;
                    Chk_Checksum_All.Font = ft;
                    Chk_Checksum_All.Text = "Name";
                    Chk_Checksum_All.Size = new System.Drawing.Size(Convert.ToInt32(int_checksum_width * flt_zoom_factor), Convert.ToInt32(int_checksum_height * flt_zoom_factor));
                    Chk_Checksum_All.Location = new System.Drawing.Point(5, 15);
                    Grb_Checksum.Controls.Add(Chk_Checksum_All);
                    Chk_Checksum_All.Click += new EventHandler(Chk_Checksum_All_Click);
                    #endregion

                    #region Start_Addr_Title
                    Label Lb_Start_Addr_Title = new Label();
                    // Each title label is placed 2 pixels to the right of the previous one, using
                    // int_right. This keeps the titles aligned with the data columns, which are
                    // chained the same way.
                    int int_right = Chk_Checksum_All.Right;
                    Lb_Start_Addr_Title = new Label();
                    Lb_Start_Addr_Title.BackColor = System.Drawing.Color.White;
                    Lb_Start_Addr_Title.TextAlign = System.Drawing.ContentAlignment.TopCenter;
                    Lb_Start_Addr_Title.Text = "Start_Addr";
                    Lb_Start_Addr_Title.Font = ft;
                    Lb_Start_Addr_Title.Size = new System.Drawing.Size(Convert.ToInt32(int_checksum_width * flt_zoom_factor), Convert.ToInt32(int_checksum_height * flt_zoom_factor));
                    Lb_Start_Addr_Title.Location = new System.Drawing.Point(int_right + 2, 18);
                    Grb_Checksum.Controls.Add(Lb_Start_Addr_Title);

                    #endregion

                    #region End_Addr_Title
                    int_right = Lb_Start_Addr_Title.Right;
                    // Lb_Start_Addr_Title is reused as a scratch variable for every title label.
                    // Each label is already added to Grb_Checksum before the variable is
                    // reassigned, so the earlier labels stay in the panel.
                    Lb_Start_Addr_Title = new Label();
                    Lb_Start_Addr_Title.BackColor = System.Drawing.Color.White;
                    Lb_Start_Addr_Title.TextAlign = System.Drawing.ContentAlignment.TopCenter;
                    Lb_Start_Addr_Title.Text = "End_Addr";
                    Lb_Start_Addr_Title.Font = ft;
                    Lb_Start_Addr_Title.Size = new System.Drawing.Size(Convert.ToInt32(int_checksum_width * flt_zoom_factor), Convert.ToInt32(int_checksum_height * flt_zoom_factor));
                    Lb_Start_Addr_Title.Location = new System.Drawing.Point(int_right + 2, 18);
                    Grb_Checksum.Controls.Add(Lb_Start_Addr_Title);

                    #endregion

                    #region Checksum_Location_Title
                    int_right = Lb_Start_Addr_Title.Right;
                    Lb_Start_Addr_Title = new Label();
                    Lb_Start_Addr_Title.BackColor = System.Drawing.Color.White;
                    Lb_Start_Addr_Title.TextAlign = System.Drawing.ContentAlignment.TopCenter;
                    Lb_Start_Addr_Title.Text = "Checksum_Addr";
                    Lb_Start_Addr_Title.Font = ft;
                    Lb_Start_Addr_Title.Size = new System.Drawing.Size(Convert.ToInt32(int_checksum_width * flt_zoom_factor), Convert.ToInt32(int_checksum_height * flt_zoom_factor));
                    Lb_Start_Addr_Title.Location = new System.Drawing.Point(int_right + 2, 18);
                    Grb_Checksum.Controls.Add(Lb_Start_Addr_Title);

                    #endregion

                    #region Value_Title
                    int_right = Lb_Start_Addr_Title.Right;
                    Lb_Start_Addr_Title = new Label();
                    Lb_Start_Addr_Title.BackColor = System.Drawing.Color.White;
                    Lb_Start_Addr_Title.TextAlign = System.Drawing.ContentAlignment.TopCenter;
                    Lb_Start_Addr_Title.Text = "Value";
                    Lb_Start_Addr_Title.Font = ft;
                    // The Value title uses the fixed width 40 (scaled by zoom) so it lines up with
                    // the Tb_Checksum boxes below, which use the same width.
                    Lb_Start_Addr_Title.Size = new System.Drawing.Size(Convert.ToInt32(40 * flt_zoom_factor), Convert.ToInt32(int_checksum_height * flt_zoom_factor));
                    Lb_Start_Addr_Title.Location = new System.Drawing.Point(int_right + 2, 18);
                    Grb_Checksum.Controls.Add(Lb_Start_Addr_Title);

                    #endregion

                    #region Status_Title
                    int_right = Lb_Start_Addr_Title.Right;
                    Lb_Start_Addr_Title = new Label();
                    Lb_Start_Addr_Title.BackColor = System.Drawing.Color.White;
                    Lb_Start_Addr_Title.TextAlign = System.Drawing.ContentAlignment.TopCenter;
                    Lb_Start_Addr_Title.Text = "Status";
                    Lb_Start_Addr_Title.Font = ft;
                    // The Status title width 38 matches the width of the Pb_Checksum pictures
                    // created for each row.
                    Lb_Start_Addr_Title.Size = new System.Drawing.Size(Convert.ToInt32(38 * flt_zoom_factor), Convert.ToInt32(int_checksum_height * flt_zoom_factor));
                    Lb_Start_Addr_Title.Location = new System.Drawing.Point(int_right + 2, 18);
                    Grb_Checksum.Controls.Add(Lb_Start_Addr_Title);

                    #endregion

                    #region Note
                    // The note label does not use int_right. It is anchored to the panel's right
                    // edge, 5 pixels in, at the same y as the titles.
                    Lb_Start_Addr_Title = new Label();
                    Lb_Start_Addr_Title.BackColor = System.Drawing.Color.Gainsboro;
                    Lb_Start_Addr_Title.ForeColor = System.Drawing.Color.Black;
                    Lb_Start_Addr_Title.Font = ft;
                    Lb_Start_Addr_Title.Size = new System.Drawing.Size(Convert.ToInt32(205 * flt_zoom_factor), Convert.ToInt32(85 * flt_zoom_factor));
                    Lb_Start_Addr_Title.Location = new System.Drawing.Point(Grb_Checksum.Width - 5 - Lb_Start_Addr_Title.Width, 18);
                    // The note shows how an I2C page:offset pair or an MDIO address is typed into
                    // the address boxes as one hex string without the 0x prefix.
                    Lb_Start_Addr_Title.Text = "Note: \r\n   I2C:   (MSA) page:offset = 0x01:0x7E\r\n             (GUI)  input = 017E\r\n\r\n   MDIO:(MSA)  addr = 0x807E\r\n             (GUI)  input = 807E";
                    Grb_Checksum.Controls.Add(Lb_Start_Addr_Title);
                    #endregion

                    #region Checksum
                    // Within a record, fields are separated by "---". Empty pieces are dropped, so
                    // repeated separators do not create empty fields.
                    string[] Names = { "---" };

                    // All five arrays are sized to the record count, so index i refers to the same
                    // row in each array.
                    Chk_Checksum = new CheckBox[int_checksum_num];

                    Tb_Addr_Init = new TextBox[int_checksum_num];
                    Tb_Addr_End = new TextBox[int_checksum_num];
                    Tb_Addr_Checksum = new TextBox[int_checksum_num];
                    Tb_Checksum = new TextBox[int_checksum_num];
                    Pb_Checksum = new PictureBox[int_checksum_num];

                    for (int i = 0; i < int_checksum_num; i++)
                    {

                        // In the fields read here, index 0 is the name, index 1 the I2C address,
                        // index 3 the start address, index 4 the end address and index 5 the
                        // checksum location. Index 2 is not read. A record needs at least six
                        // fields, or the indexing below throws.
                        string[] str_checksum_temp = Str_CheckSum_Table[i].Split(Names, StringSplitOptions.RemoveEmptyEntries);

                        Chk_Checksum[i] = new CheckBox();
                        Chk_Checksum[i].BackColor = System.Drawing.Color.White;
                        Chk_Checksum[i].Font = ft;
                        Chk_Checksum[i].Text = str_checksum_temp[0].Trim();
                        // The check box Name holds a four-line text built from the record's
                        // address fields. The MouseHover and MouseLeave handlers are attached to
                        // this same box.
                        Chk_Checksum[i].Name = "i2c_addr:" + str_checksum_temp[1].Trim() + "\r\naddr_ini:" + str_checksum_temp[3].Trim() + "\r\naddr_end:" + str_checksum_temp[4].Trim() + "\r\nchecksum_location:" + str_checksum_temp[5].Trim();
                        Chk_Checksum[i].Size = new System.Drawing.Size(Convert.ToInt32(int_checksum_width * flt_zoom_factor), Convert.ToInt32(int_checksum_height * flt_zoom_factor));
                        // Rows are stacked under the title check box, int_info_base_height apart.
                        // For example, row 2 starts at Chk_Checksum_All.Bottom +
                        // 2*int_info_base_height.
                        Chk_Checksum[i].Location = new System.Drawing.Point(5, Chk_Checksum_All.Bottom + i * int_info_base_height);
                        Grb_Checksum.Controls.Add(Chk_Checksum[i]);
                        Chk_Checksum[i].MouseHover += new EventHandler(Chk_Checksum_MouseHover);
                        Chk_Checksum[i].MouseLeave += new EventHandler(Chk_Checksum_MouseLeave);
                        Chk_Checksum[i].Click += new EventHandler(Chk_Checksum_Click);
                        Chk_Checksum[i].BringToFront();

                        #region Start_Addr
                        Tb_Addr_Init[i] = new TextBox();
                        // The address boxes start disabled and upper-cased. Their key presses go
                        // through Tb_Checksum_KeyPress, the same handler used by the value box.
                        Tb_Addr_Init[i].Enabled = false;
                        Tb_Addr_Init[i].CharacterCasing = CharacterCasing.Upper;
                        Tb_Addr_Init[i].TextAlign = HorizontalAlignment.Center;
                        Tb_Addr_Init[i].BackColor = System.Drawing.Color.White;
                        Tb_Addr_Init[i].Font = ft;
                        // Only the text after the first 'x' is kept, so "0x017E" becomes "017E". A
                        // field with no 'x' makes Split return one element, and index [1] then
                        // throws.
                        Tb_Addr_Init[i].Text = str_checksum_temp[3].Trim().Split('x')[1];
                        Tb_Addr_Init[i].Size = new System.Drawing.Size(Convert.ToInt32(int_checksum_width * flt_zoom_factor), Convert.ToInt32(int_checksum_height * flt_zoom_factor));
                        // Each box in a row is placed 2 pixels right of its left neighbour and
                        // shares that neighbour's Top. This chains the columns under the title
                        // labels.
                        Tb_Addr_Init[i].Location = new System.Drawing.Point(Chk_Checksum[i].Right + 2, Chk_Checksum[i].Top);
                        Grb_Checksum.Controls.Add(Tb_Addr_Init[i]);
                        Tb_Addr_Init[i].KeyPress += new KeyPressEventHandler(Tb_Checksum_KeyPress);
                        Tb_Addr_Init[i].BringToFront();
                        #endregion

                        #region End_Addr
                        Tb_Addr_End[i] = new TextBox();
                        Tb_Addr_End[i].Enabled = false;
                        Tb_Addr_End[i].CharacterCasing = CharacterCasing.Upper;
                        Tb_Addr_End[i].TextAlign = HorizontalAlignment.Center;
                        Tb_Addr_End[i].BackColor = System.Drawing.Color.White;
                        Tb_Addr_End[i].Font = ft;
                        Tb_Addr_End[i].Text = str_checksum_temp[4].Trim().Split('x')[1];
                        Tb_Addr_End[i].Size = new System.Drawing.Size(Convert.ToInt32(int_checksum_width * flt_zoom_factor), Convert.ToInt32(int_checksum_height * flt_zoom_factor));
                        Tb_Addr_End[i].Location = new System.Drawing.Point(Tb_Addr_Init[i].Right + 2, Tb_Addr_Init[i].Top);
                        Grb_Checksum.Controls.Add(Tb_Addr_End[i]);
                        Tb_Addr_End[i].KeyPress += new KeyPressEventHandler(Tb_Checksum_KeyPress);
                        Tb_Addr_End[i].BringToFront();
                        #endregion

                        #region Checksum_Addr
                        Tb_Addr_Checksum[i] = new TextBox();
                        Tb_Addr_Checksum[i].Enabled = false;
                        Tb_Addr_Checksum[i].CharacterCasing = CharacterCasing.Upper;
                        Tb_Addr_Checksum[i].TextAlign = HorizontalAlignment.Center;
                        Tb_Addr_Checksum[i].BackColor = System.Drawing.Color.White;
                        Tb_Addr_Checksum[i].Font = ft;
                        Tb_Addr_Checksum[i].Text = str_checksum_temp[5].Trim().Split('x')[1];
                        Tb_Addr_Checksum[i].Size = new System.Drawing.Size(Convert.ToInt32(int_checksum_width * flt_zoom_factor), Convert.ToInt32(int_checksum_height * flt_zoom_factor));
                        Tb_Addr_Checksum[i].Location = new System.Drawing.Point(Tb_Addr_End[i].Right + 2, Tb_Addr_End[i].Top);
                        Grb_Checksum.Controls.Add(Tb_Addr_Checksum[i]);
                        Tb_Addr_Checksum[i].KeyPress += new KeyPressEventHandler(Tb_Checksum_KeyPress);
                        Tb_Addr_Checksum[i].BringToFront();
                        #endregion

                        #region Value
                        Tb_Checksum[i] = new TextBox();
                        // The value box is read-only and blank at first. It is filled by other
                        // code, not typed by the user.
                        Tb_Checksum[i].ReadOnly = true;
                        Tb_Checksum[i].CharacterCasing = CharacterCasing.Upper;
                        Tb_Checksum[i].TextAlign = HorizontalAlignment.Center;
                        Tb_Checksum[i].BackColor = System.Drawing.Color.Lavender;
                        Tb_Checksum[i].Font = ft;
                        Tb_Checksum[i].Text = "";
                        // The value box Name keeps the whole trimmed record text, so a handler
                        // holding only this box can still get back every field of its row.
                        Tb_Checksum[i].Name = Str_CheckSum_Table[i].Trim();
                        Tb_Checksum[i].Size = new System.Drawing.Size(Convert.ToInt32(40 * flt_zoom_factor), Convert.ToInt32(int_checksum_height * flt_zoom_factor));
                        Tb_Checksum[i].Location = new System.Drawing.Point(Tb_Addr_Checksum[i].Right + 2, Tb_Addr_Checksum[i].Top);
                        Grb_Checksum.Controls.Add(Tb_Checksum[i]);
                        Tb_Checksum[i].KeyPress += new KeyPressEventHandler(Tb_Checksum_KeyPress);
                        Tb_Checksum[i].BringToFront();
                        #endregion

                        #region PictureBox
                        // The status picture centres its image and is 15 pixels high (scaled),
                        // which is smaller than the text boxes beside it.
                        Pb_Checksum[i] = new PictureBox();
                        Pb_Checksum[i].BackColor = System.Drawing.Color.White;
                        Pb_Checksum[i].Size = new System.Drawing.Size(Convert.ToInt32(38 * flt_zoom_factor), Convert.ToInt32(15 * flt_zoom_factor));
                        Pb_Checksum[i].SizeMode = PictureBoxSizeMode.CenterImage;
                        Pb_Checksum[i].Location = new System.Drawing.Point(Tb_Checksum[i].Right + 2, Tb_Addr_Checksum[i].Top);
                        Grb_Checksum.Controls.Add(Pb_Checksum[i]);
                        Pb_Checksum[i].BringToFront();
                        #endregion













                    }
                    #endregion

                    #region Buttom
                    // The Clear, Update and Calculate buttons are existing fields, not created
                    // here. Each is resized and re-added to the new panel because the old panel
                    // was discarded.
                    Bt_Clear_Checksum.BackColor = System.Drawing.Color.White;
                    Bt_Clear_Checksum.Font = ft;
                    Bt_Clear_Checksum.Size = new System.Drawing.Size(Convert.ToInt32(int_checksum_bt_width * flt_zoom_factor), Convert.ToInt32(int_info_base_height * flt_zoom_factor));
                    Bt_Clear_Checksum.Text = "Clear";
                    // Clear sits at the bottom-right corner, 5 pixels from the right edge and 2
                    // from the bottom. Update is placed to its left, and Calculate to the left of
                    // Update, so each position depends on the button placed before it.
                    Bt_Clear_Checksum.Location = new System.Drawing.Point(Grb_Checksum.Width - 5 - Bt_Clear_Checksum.Width, Grb_Checksum.Height - Bt_Clear_Checksum.Height - 2);
                    Grb_Checksum.Controls.Add(Bt_Clear_Checksum);
                    Bt_Clear_Checksum.Click += new EventHandler(Bt_Clear_Checksum_Click);
                    Bt_Clear_Checksum.BringToFront();

                    Bt_Update.BackColor = System.Drawing.Color.White;
                    Bt_Update.Font = ft;
                    Bt_Update.Size = new System.Drawing.Size(Convert.ToInt32(int_checksum_bt_width * flt_zoom_factor), Convert.ToInt32(int_info_base_height * flt_zoom_factor));
                    Bt_Update.Text = "Set Selected Checksum";
                    Bt_Update.Location = new System.Drawing.Point(Bt_Clear_Checksum.Left - Bt_Update.Width, Grb_Checksum.Height - Bt_Update.Height - 2);
                    Grb_Checksum.Controls.Add(Bt_Update);
                    Bt_Update.Click += new EventHandler(Bt_Update_Click);

                    Bt_Calculate.BackColor = System.Drawing.Color.White;
                    Bt_Calculate.Font = ft;
                    Bt_Calculate.Size = new System.Drawing.Size(Convert.ToInt32(int_checksum_bt_width * flt_zoom_factor), Convert.ToInt32(int_info_base_height * flt_zoom_factor));
                    Bt_Calculate.Text = "Calculate Selected Checksum";
                    Bt_Calculate.Location = new System.Drawing.Point(Bt_Update.Left - Bt_Calculate.Width, Grb_Checksum.Height - Bt_Calculate.Height - 2);
                    Grb_Checksum.Controls.Add(Bt_Calculate);
                    Bt_Calculate.Click += new EventHandler(Bt_Calculate_Click);
                    #endregion

                    #region Mode Chooser
                    Lb_Checksum_Title = new Label();
                    Lb_Checksum_Title.BackColor = System.Drawing.Color.White;
                    Lb_Checksum_Title.Text = "Update Mode";
                    Lb_Checksum_Title.Font = ft;
                    Lb_Checksum_Title.Size = new System.Drawing.Size(75, 22);
                    // The label is 4 pixels lower than the combo box beside it, which lines up
                    // their text baselines. Neither uses the zoom factor.
                    Lb_Checksum_Title.Location = new System.Drawing.Point(3, Grb_Checksum.Height - 22 - 5 + 4);
                    Grb_Checksum.Controls.Add(Lb_Checksum_Title);

                    Cmb_Checksum_Mode.BackColor = System.Drawing.Color.White;
                    Cmb_Checksum_Mode.Font = ft;
                    // DropDownList restricts the mode to the two listed items. Index 0 ("Manual")
                    // is the starting selection.
                    Cmb_Checksum_Mode.DropDownStyle = ComboBoxStyle.DropDownList;
                    Cmb_Checksum_Mode.Items.Add("Manual");
                    Cmb_Checksum_Mode.Items.Add("Auto");
                    Cmb_Checksum_Mode.SelectedIndex = 0;
                    Cmb_Checksum_Mode.Size = new System.Drawing.Size(65, 22);
                    Cmb_Checksum_Mode.Location = new System.Drawing.Point(Lb_Checksum_Title.Right, Grb_Checksum.Height - 22 - 5);
                    // Only a user-committed change raises SelectionChangeCommitted. Setting
                    // SelectedIndex in code just above does not trigger the handler.
                    Cmb_Checksum_Mode.SelectionChangeCommitted += new EventHandler(Cmb_Checksum_Mode_SelectionChangeCommitted);
                    Grb_Checksum.Controls.Add(Cmb_Checksum_Mode);
                    #endregion


                    #endregion
                }
            }

        }


        #endregion



        /// <summary>
        /// Opens a device setup window chosen by the device address list. A single address uses
        /// Module_Setup; addresses that change between entries use MultiI2C_Module_Setup. The
        /// button stays disabled until that window closes and Ms_FormClosing re-enables it.
        /// </summary>
        private void Bt_Module_Setup_Click(object sender, EventArgs e)
        {
            Doing("Loading");

            string[] Names = { "---" };
            Bt_Module_Setup.Enabled = false;

            // Device addresses are hex strings separated by "---". Each one is parsed with base
            // 16, so a non-hex entry throws at Convert.ToInt32.
            String[] Str_Table_dev = Cls_ReadTableXmlFile.Str_Table_Dev.Split(Names, StringSplitOptions.RemoveEmptyEntries);
            int int_multi_i2c_c = 0;
            for (int i = 0; i < Str_Table_dev.Length; i++)
            {


                // Only neighbouring entries are compared. For example, "A0---A0---A2" gives a
                // count of 1 and "A0---A2---A0" gives 2. Any count above zero selects the
                // multi-address window.
                if (i != Str_Table_dev.Length - 1)
                {
                    if (Convert.ToInt32(Str_Table_dev[i], 16) != Convert.ToInt32(Str_Table_dev[i + 1], 16))
                    {
                        int_multi_i2c_c++;
                    }
                }

            }
            if (int_multi_i2c_c == 0)
            {
                Bl_Multi_I2C = false;
            }
            else
            {
                Bl_Multi_I2C = true;
            }

            if (!Bl_Multi_I2C)
            {
                Module_Setup.Module_Setup Module_Setup = new Module_Setup.Module_Setup();
                Module_Setup.Str_Table_Dev = Cls_ReadTableXmlFile.Str_Table_Dev.Split(Names, StringSplitOptions.RemoveEmptyEntries);
                // By default the single-address window uses the first device entry. When
                // bl_use_global_i2c_addr is set, this control's I2C_Addr replaces it and the
                // window is told a global address is in use.
                Module_Setup.Int_I2C_Addr = Convert.ToInt32(Module_Setup.Str_Table_Dev[0].Trim(), 16);
                if (bl_use_global_i2c_addr)
                {
                    Module_Setup.Bl_USE_Global_I2C = bl_use_global_i2c_addr;
                    Module_Setup.Int_I2C_Addr = this.I2C_Addr;
                }
                // The first comm frame entry, parsed as hex, is the default.
                // bl_use_global_comm_frame replaces it with this control's Comm_Frame.
                Module_Setup.Int_Comm_Frame = Convert.ToInt32(Cls_ReadTableXmlFile.Str_Table_Comm_Frame.Split(Names, StringSplitOptions.RemoveEmptyEntries)[0], 16);

                if (bl_use_global_comm_frame)
                {
                    Module_Setup.Int_Comm_Frame = this.Comm_Frame;
                }
                Module_Setup.Str_Table_Init_Addr = Cls_ReadTableXmlFile.Str_Table_Addr.Split(Names, StringSplitOptions.RemoveEmptyEntries);
                Module_Setup.Str_Table_Data_Format = Cls_ReadTableXmlFile.Str_Table_Data_Format.Split(Names, StringSplitOptions.RemoveEmptyEntries);
                Module_Setup.Str_Table_Data_Length = Cls_ReadTableXmlFile.Str_Table_Data_Length.Split(Names, StringSplitOptions.RemoveEmptyEntries);
                // The save/load configuration is passed on only when the config ini reads with
                // result 1 and the string is non-empty. Otherwise the window's own default for
                // that array stays.
                if (Cls_ReadTableXmlFile.Read_Table_Config_ini(Str_Source_Path, "MSA") == 1)
                {
                    if (Cls_ReadTableXmlFile.Str_Table_Save_Load_Config != "")
                    {
                        Module_Setup.StrArr_Table_Save_Load_Config = Cls_ReadTableXmlFile.Str_Table_Save_Load_Config.Split(new char[] { '#' });
                    }

                }
                Module_Setup.IsMSATable = true;
                // Show is not modal and returns at once. The closing and progress events are
                // hooked right after it, and Done clears the busy state set at the start of this
                // method.
                Module_Setup.Show();
                Module_Setup.FormClosing += new FormClosingEventHandler(Ms_FormClosing);
                // The window's Is_Saving, Is_Loading and Is_Done events are forwarded to this
                // control's Doing/Done progress display through the Ms_ handlers below.
                Module_Setup.Is_Saving += new Module_Setup.Module_Setup.DoingEvent(Ms_Is_Saving);
                Module_Setup.Is_Loading += new Module_Setup.Module_Setup.DoingEvent(Ms_Is_Loading);
                Module_Setup.Is_Done += new Module_Setup.Module_Setup.DoneEvent(Ms_Is_Done);
                Done();
            }


            else
            {
                // The multi-address window gets the whole device list and no single I2C address.
                // Its frame is set here only when the global comm frame is in use.
                Module_Setup.MultiI2C_Module_Setup Module_Setup = new Module_Setup.MultiI2C_Module_Setup();
                Module_Setup.Str_Table_Dev = Cls_ReadTableXmlFile.Str_Table_Dev.Split(Names, StringSplitOptions.RemoveEmptyEntries);
                if (bl_use_global_comm_frame)
                {
                    Module_Setup.Int_Default_Frame = this.Comm_Frame;
                }
                Module_Setup.Str_Table_Init_Addr = Cls_ReadTableXmlFile.Str_Table_Addr.Split(Names, StringSplitOptions.RemoveEmptyEntries);
                Module_Setup.Str_Table_Data_Format = Cls_ReadTableXmlFile.Str_Table_Data_Format.Split(Names, StringSplitOptions.RemoveEmptyEntries);
                Module_Setup.Str_Table_Data_Length = Cls_ReadTableXmlFile.Str_Table_Data_Length.Split(Names, StringSplitOptions.RemoveEmptyEntries);
                if (Cls_ReadTableXmlFile.Read_Table_Config_ini(Str_Source_Path, "MSA") == 1)
                {
                    if (Cls_ReadTableXmlFile.Str_Table_Save_Load_Config != "")
                    {
                        Module_Setup.StrArr_Table_Save_Load_Config = Cls_ReadTableXmlFile.Str_Table_Save_Load_Config.Split(new char[] { '#' });
                    }

                }
                // Bl_Can_Load is set only for the multi-address window.
                Module_Setup.Bl_Can_Load = true;
                Module_Setup.IsMSATable = true;
                Module_Setup.Show();
                Module_Setup.FormClosing += new FormClosingEventHandler(Ms_FormClosing);
                Module_Setup.Is_Saving += new Module_Setup.MultiI2C_Module_Setup.DoingEvent(Ms_Is_Saving);
                Module_Setup.Is_Loading += new Module_Setup.MultiI2C_Module_Setup.DoingEvent(Ms_Is_Loading);
                Module_Setup.Is_Done += new Module_Setup.MultiI2C_Module_Setup.DoneEvent(Ms_Is_Done);
                Done();
            }



        }

        private void Bt_FwImage_Control_Click(object sender, EventArgs e)
        {
            // The firmware image window is shown non-modally with no data passed and no events
            // hooked.
            Module_Setup.Firmware_Image_Control_CDB firmware_image_control_cdb = new Module_Setup.Firmware_Image_Control_CDB();
            firmware_image_control_cdb.Show();
        }

        private void Ms_Is_Done()
        {
            Done();
        }

        private void Ms_Is_Loading()
        {
            Doing("Loading");
        }

        private void Ms_Is_Saving()
        {
            Doing("Saving");
        }

        /// <summary>
        /// Runs when either setup window closes. It re-enables the setup button disabled in
        /// Bt_Module_Setup_Click and brings the parent container forward again.
        /// </summary>
        private void Ms_FormClosing(object sender, FormClosingEventArgs e)
        {
            Bt_Module_Setup.Enabled = true;
            this.Parent.BringToFront();
        }


        /// <summary>
        /// Opens the table mapping editor with copies of the current table strings from
        /// Cls_ReadTableXmlFile. The button stays disabled until Tm_FormClosing runs.
        /// </summary>
        private void Bt_Config_Tables_Click(object sender, EventArgs e)
        {
            Doing("Loading");
            Bt_Config_Tables.Enabled = false;
            Table_Mapping.Table_Mapping tm = new Table_Mapping.Table_Mapping();
            tm.Str_Type = "MSA";
            tm.Int_Table_Tab_Num = Int_MSA_Table_Tab_Num;
            tm.Int_Table_Table_Group_Num = Int_MSA_Table_Table_Group_Num;
            // The config path depends on whether Str_Source_Path contains "Table", matched
            // case-sensitively. If it does, the MSA_Table folder is used; otherwise the MSA folder
            // is used.
            if (Str_Source_Path.IndexOf("Table") == -1)
            {
                tm.str_path = @"\MSA\MSA_Config.ini";
            }
            else
            {
                tm.str_path = @"\MSA_Table\MSA_Config.ini";
            }

            // These are the raw strings, not split like those given to Module_Setup. The mapping
            // window receives them unsplit.
            tm.Str_Table_Dev = Cls_ReadTableXmlFile.Str_Table_Dev;
            tm.Str_Table_Comm_Frame = Cls_ReadTableXmlFile.Str_Table_Comm_Frame;
            tm.Str_Table_Init_Addr = Cls_ReadTableXmlFile.Str_Table_Addr;
            tm.Str_Table_Data_Format = Cls_ReadTableXmlFile.Str_Table_Data_Format;
            tm.Str_Table_Data_Length = Cls_ReadTableXmlFile.Str_Table_Data_Length;
            tm.Str_Table_Name = Cls_ReadTableXmlFile.Str_Table_Name;
            tm.Str_Table_Des = Cls_ReadTableXmlFile.Str_Table_Description;
            tm.Str_Table_Delay = Cls_ReadTableXmlFile.Str_Table_Delay;
            if (Cls_ReadTableXmlFile.Read_Table_Config_ini(Str_Source_Path, "MSA") == 1)
            {
                // The two config arrays are passed only when both strings are non-empty. If either
                // is empty, neither array is set.
                if (Cls_ReadTableXmlFile.Str_Table_Config != "" && Cls_ReadTableXmlFile.Str_Table_Save_Load_Config != "")
                {
                    tm.StrArr_Table_Config = Cls_ReadTableXmlFile.Str_Table_Config.Split(new char[] { '#' });
                    tm.StrArr_Table_Save_Load_Config = Cls_ReadTableXmlFile.Str_Table_Save_Load_Config.Split(new char[] { '#' });
                }

            }
            tm.Show();
            // The closing handler is attached after Show. The window's NeedReload flag is read in
            // that handler.
            tm.FormClosing += new FormClosingEventHandler(Tm_FormClosing);
            Done();
        }

        /// <summary>
        /// When the mapping window reports NeedReload, this copies the table strings now held by
        /// Cls_ReadTableXmlFile into this control's fields and rebuilds the tables and config
        /// layout. If NeedReload is false, only the button is re-enabled.
        /// </summary>
        private void Tm_FormClosing(object sender, FormClosingEventArgs e)
        {
            Table_Mapping.Table_Mapping tm = (Table_Mapping.Table_Mapping)sender;
            Bt_Config_Tables.Enabled = true;


            if (tm.NeedReload)
            {
                Doing("Loading");
                this.Str_MSA_Table_Dev = Cls_ReadTableXmlFile.Str_Table_Dev;
                this.Str_MSA_Table_Comm_Frame = Cls_ReadTableXmlFile.Str_Table_Comm_Frame;
                this.Str_MSA_Table_Init_Addr = Cls_ReadTableXmlFile.Str_Table_Addr;
                this.Str_MSA_Table_Data_Length = Cls_ReadTableXmlFile.Str_Table_Data_Length;
                this.Str_MSA_Table_Data_Format = Cls_ReadTableXmlFile.Str_Table_Data_Format;
                this.Str_MSA_Table_Name = Cls_ReadTableXmlFile.Str_Table_Name;
                this.Str_MSA_Table_Des = Cls_ReadTableXmlFile.Str_Table_Description;
                this.Str_MSA_Table_Delay = Cls_ReadTableXmlFile.Str_Table_Delay;
                // The layout is rebuilt only when the config ini reads with result 1. A failed
                // read leaves the copied strings in place without a rebuild.
                if (Cls_ReadTableXmlFile.Read_Table_Config_ini(Str_Source_Path, "MSA") == 1)
                {
                    // Splitting on '#' always returns at least one element, even for an empty
                    // string. An empty config string therefore still reaches the try block as a
                    // one-element array.
                    this.StrArr_MSA_Table_Config = Cls_ReadTableXmlFile.Str_Table_Config.Split(new char[] { '#' });

                    if (this.StrArr_MSA_Table_Config != null)
                    {
                        if (StrArr_MSA_Table_Config.Length != 0)
                        {
                            try
                            {
                                HandleTableInfo();
                                HandleConfigInfo(Int_MSA_Table_Tab_Num, Int_MSA_Table_Table_Group_Num, StrArr_MSA_Table_Config);
                                // After the rebuild, each table group tab control is reset to its
                                // first tab.
                                for (int i = 0; i < Tab_Table_Group.Length; i++)
                                {
                                    Tab_Table_Group[i].SelectedIndex = 0;
                                }
                            }
                            catch
                            {
                                // Any exception from the two rebuild calls or the tab reset is
                                // caught here. The user is told that the config ini and table xml
                                // may not match.
                                MessageBox.Show(@"Load Table Configuration Error
Please Check if '\MSA_Part\MSA_Config.ini' matches '\MSA_Part\MSA_Table.xml' ", "Load Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                    }




                }
                Done();
            }
        }

        private void Bt_View_Comp_Buf_Click(object sender, EventArgs e)
        {
            // The flag is set before ViewCompareBuffer runs and is not cleared here.
            this.bl_view_compare_buffer = true;
            
            ViewCompareBuffer();
        }

        private void Bt_Set_Comp_Buf_Click(object sender, EventArgs e)
        {
            // The busy indicator shows "Reading" for the whole read. Done is called only after the
            // result message box is dismissed.
            Doing("Reading");
            int result = this.SetCompareBuffer();
            // SetCompareBuffer returns 1 only when every tab and group was read and set
            // successfully. Any other value shows the failure warning.
            if (result != 1)
            {
                MessageBox.Show("Set Compare Buffer Failed!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                MessageBox.Show("Set Compare Buffer Done!", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            Done();

        }

        /// <summary>
        /// Copies the check box's Checked state into bl_open_compare_buffer on every click.
        /// </summary>
        private void Chk_Comp_Buf_Click(object sender, EventArgs e)
        {
            CheckBox chk_comp_bum = (CheckBox)sender;
            if (chk_comp_bum.Checked)
            {
                this.bl_open_compare_buffer = true;
            }
            else
            {
                this.bl_open_compare_buffer = false;
            }


        }

        /// <summary>
        /// Walks every tab k and group l and calls ReadandSet with the matching part_config entry.
        /// It stops at the first result other than 1 and returns that result. With zero tabs or
        /// zero groups, result stays 0, so the caller reports failure.
        /// </summary>
        private int SetCompareBuffer()
        {

            int result = 0;

            for (int k = 0; k < Int_MSA_Table_Tab_Num; k++)
            {
               
                for (int l = 0; l < Int_MSA_Table_Table_Group_Num; l++)
                {

                    result=ReadandSet(k, l, part_config[k, l]);
                    
                    if (result != 1)
                    {
                        // This break only leaves the group loop. The matching check after it also
                        // leaves the tab loop, so no later tab is read after a failure.
                        break;
                    }
                }
                if (result != 1)
                {
                    break;
                }
            }
            return result;
        }
        #endregion

    }
}

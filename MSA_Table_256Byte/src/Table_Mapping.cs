/*
 * Load splits Str_Table_Name and Str_Table_Des on "---", pairs them by index, and adds one grid
 * row per table. Each row's part, group and Show come from StrArr_Table_Config, and its Save and
 * Load from StrArr_Table_Save_Load_Config. The Part and Group drop-downs list 0 to
 * Int_Table_Tab_Num-1 and 0 to Int_Table_Table_Group_Num-1. Save rebuilds both config sections
 * from the grid rows, so the opener must set the public fields before the form loads.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Table_Mapping
{
    /// <summary>
    /// Edits the table settings of an MSA table that its opener hands over: which tables each
    /// part and group shows, and which tables Save/Load EEPROM saves and loads. Save writes them
    /// to the config ini (Data folder + str_path) in the format Cls_ReadTableXmlFile reads, and
    /// sets NeedReload so the opener reloads its tables when the form closes.
    /// </summary>
    public class Table_Mapping : Form
    {
        public string Str_Type = "";
        public string str_path = "";
        public int Int_Table_Tab_Num = 1;
        public int Int_Table_Table_Group_Num = 1;

        public string Str_Table_Dev = "";
        public string Str_Table_Comm_Frame = "";
        public string Str_Table_Init_Addr = "";
        public string Str_Table_Data_Format = "";
        public string Str_Table_Data_Length = "";
        public string Str_Table_Name = "";
        public string Str_Table_Des = "";
        public string Str_Table_Delay = "";

        /// <summary>
        /// "Part:Group:Count---Name,Name" per line; null shows every table in part 0, group 0.
        /// </summary>
        public string[] StrArr_Table_Config = null;
        /// <summary>
        /// "Name---Save---Load" per table (1 = on); null saves and loads every table.
        /// </summary>
        public string[] StrArr_Table_Save_Load_Config = null;

        public bool NeedReload = false;

        private DataGridView Dgv_Tables = new DataGridView();
        private Button Bt_Save = new Button();
        private Button Bt_Cancel = new Button();

        public Table_Mapping()
        {
            InitializeComponent();
            // Load runs once, after the opener has set the public fields, so the parsing here sees
            // their values.
            this.Load += new EventHandler(Table_Mapping_Load);
        }

        private void Table_Mapping_Load(object sender, EventArgs e)
        {
            string[] str_seps = { "---" };
            string[] str_names = Str_Table_Name.Split(str_seps, StringSplitOptions.RemoveEmptyEntries);
            string[] str_des = Str_Table_Des.Split(str_seps, StringSplitOptions.RemoveEmptyEntries);

            this.Text = Str_Type + " Table Mapping";
            // The combo items are added before any row, because a part or group taken from the
            // config must match one of these strings for its combo cell to accept it.
            for (int i = 0; i < Int_Table_Tab_Num; i++)
            {
                ((DataGridViewComboBoxColumn)Dgv_Tables.Columns["Part"]).Items.Add(i.ToString());
            }
            for (int i = 0; i < Int_Table_Table_Group_Num; i++)
            {
                ((DataGridViewComboBoxColumn)Dgv_Tables.Columns["Group"]).Items.Add(i.ToString());
            }

            for (int i = 0; i < str_names.Length; i++)
            {
                string name = str_names[i].Trim();
                string part = "0", group = "0";
                // With no config every table is shown; with a config, only tables that some line
                // lists are shown.
                bool show = (StrArr_Table_Config == null);
                bool save = true, load = true;

                if (StrArr_Table_Config != null)
                {
                    foreach (string config in StrArr_Table_Config)
                    {
                        string[] str_arr = config.Trim().Split(str_seps, StringSplitOptions.RemoveEmptyEntries);
                        // A table name is matched exactly against the comma-split list, and the
                        // list items are not trimmed. For example, "1:0:2---TxPower,RxPower" puts
                        // TxPower in part 1, group 0; the count after the second ':' is not read.
                        // If several lines list the same table, the last one wins.
                        if (str_arr.Length > 1 && Array.IndexOf(str_arr[1].Split(','), name) != -1)
                        {
                            part = str_arr[0].Split(':')[0].Trim();
                            group = str_arr[0].Split(':')[1].Trim();
                            show = true;
                        }
                    }
                }
                if (StrArr_Table_Save_Load_Config != null)
                {
                    foreach (string config in StrArr_Table_Save_Load_Config)
                    {
                        string[] str_arr = config.Trim().Split(str_seps, StringSplitOptions.RemoveEmptyEntries);
                        // Each line needs three "---" fields. If a name appears on more than one
                        // line, the last line wins, and a table that is not listed keeps both Save
                        // and Load on.
                        if (str_arr[0].Trim() == name)
                        {
                            save = str_arr[1].Trim() == "1";
                            load = str_arr[2].Trim() == "1";
                        }
                    }
                }
                // Values follow the column order Table, Description, Part, Group, Show, Save,
                // Load. A missing description leaves that cell empty.
                Dgv_Tables.Rows.Add(name, i < str_des.Length ? str_des[i].Trim() : "", part, group, show, save, load);
            }
        }

        private void Bt_Save_Click(object sender, EventArgs e)
        {
            string str_table_config = "";
            string str_save_load_config = "";

            // Lines are written by ascending part, then group. For example, two shown tables A and
            // B in part 0, group 1 give "0:1:2---A,B". A part/group pair with no shown table gets
            // no line, and hidden tables are left out of this section.
            for (int p = 0; p < Int_Table_Tab_Num; p++)
            {
                for (int g = 0; g < Int_Table_Table_Group_Num; g++)
                {
                    string names = "";
                    int count = 0;
                    foreach (DataGridViewRow row in Dgv_Tables.Rows)
                    {
                        // Part and Group are compared as strings against p and g, which matches
                        // the combo items added on load.
                        if ((bool)row.Cells["Show"].Value && row.Cells["Part"].Value.ToString() == p.ToString() && row.Cells["Group"].Value.ToString() == g.ToString())
                        {
                            names += row.Cells["Table"].Value.ToString() + ",";
                            count++;
                        }
                    }
                    if (count > 0)
                    {
                        str_table_config += p + ":" + g + ":" + count + "---" + names.TrimEnd(new char[] { ',' }) + "\r\n";
                    }
                }
            }
            // Every row gets a save/load line, whether its table is shown or not.
            foreach (DataGridViewRow row in Dgv_Tables.Rows)
            {
                str_save_load_config += row.Cells["Table"].Value + "---" + ((bool)row.Cells["Save"].Value ? "1" : "0") + "---" + ((bool)row.Cells["Load"].Value ? "1" : "0") + "\r\n";
            }

            try
            {
                // The whole file is replaced: both section headers, a blank line between them, and
                // "\r\n" after every line.
                File.WriteAllText(Utility.GlobalPaths.DataFolderFullPath + str_path,
                    "//Table Config(Part:Group:Table Name)\r\n" + str_table_config + "\r\n" +
                    "//Save/Load Config(Table---Save---Load)\r\n" + str_save_load_config);
                // NeedReload is set, and the form closed, only after a successful write. On
                // failure the warning is shown and the form stays open with the edits intact.
                NeedReload = true;
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Save Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void Bt_Cancel_Click(object sender, EventArgs e)
        {
            // Cancel leaves NeedReload false, so the opener keeps its current tables.
            this.Close();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Dgv_Tables.AllowUserToAddRows = false;
            this.Dgv_Tables.AllowUserToDeleteRows = false;
            this.Dgv_Tables.RowHeadersVisible = false;
            this.Dgv_Tables.BackgroundColor = Color.White;
            this.Dgv_Tables.Location = new Point(5, 5);
            this.Dgv_Tables.Size = new Size(570, 300);
            this.Dgv_Tables.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.Dgv_Tables.Columns.Add(new DataGridViewTextBoxColumn() { Name = "Table", HeaderText = "Table", ReadOnly = true, Width = 110 });
            this.Dgv_Tables.Columns.Add(new DataGridViewTextBoxColumn() { Name = "Description", HeaderText = "Description", ReadOnly = true, Width = 170 });
            this.Dgv_Tables.Columns.Add(new DataGridViewComboBoxColumn() { Name = "Part", HeaderText = "Part", Width = 50 });
            this.Dgv_Tables.Columns.Add(new DataGridViewComboBoxColumn() { Name = "Group", HeaderText = "Group", Width = 50 });
            this.Dgv_Tables.Columns.Add(new DataGridViewCheckBoxColumn() { Name = "Show", HeaderText = "Show", Width = 60 });
            this.Dgv_Tables.Columns.Add(new DataGridViewCheckBoxColumn() { Name = "Save", HeaderText = "Save", Width = 60 });
            this.Dgv_Tables.Columns.Add(new DataGridViewCheckBoxColumn() { Name = "Load", HeaderText = "Load", Width = 60 });

            this.Bt_Save.Text = "Save";
            this.Bt_Save.BackColor = Color.White;
            this.Bt_Save.Size = new Size(90, 25);
            this.Bt_Save.Location = new Point(390, 312);
            this.Bt_Save.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.Bt_Save.Click += new EventHandler(Bt_Save_Click);

            this.Bt_Cancel.Text = "Cancel";
            this.Bt_Cancel.BackColor = Color.White;
            this.Bt_Cancel.Size = new Size(90, 25);
            this.Bt_Cancel.Location = new Point(485, 312);
            this.Bt_Cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.Bt_Cancel.Click += new EventHandler(Bt_Cancel_Click);

            this.BackColor = Color.White;
            this.ClientSize = new Size(580, 342);
            this.Controls.Add(this.Dgv_Tables);
            this.Controls.Add(this.Bt_Save);
            this.Controls.Add(this.Bt_Cancel);
            this.Name = "Table_Mapping";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
    }
}

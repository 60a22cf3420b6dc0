/*
 * Backs a panel that switches simulation mode and picks the data file behind each memory-map
 * entry. The constructor reads the entry count from the simulation .ini and sizes the panel; Load
 * then reads the mode from the driver user file, gathers titles and names from the .ini, and
 * builds one label, read-only text box and Browse button per entry. Browse marks a row as changed,
 * and Apply copies each changed file beside the executable under the name the .ini gives that row.
 * The mode switch rewrites the driver file at once, and mode changes, successful applies and
 * default restores all raise ModeSet.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Utility;

namespace Simulation_Configuration
{
    public partial class Simulation_Configuration : TWControl.TWControl
    {
        /// <summary>
        /// Taken from the value on the .ini's first line; zero leaves the panel at its designer
        /// size and builds no rows.
        /// </summary>
        private int Int_File_Num = 0;//the count of .ini file 
        /// <summary>
        /// Comma-joined lists built by ReadInitInfo; the k-th title and the k-th name describe row
        /// k, so their order follows the order of lines in the .ini.
        /// </summary>
        private string Str_Titles = "";
        private string Str_Names = "";
        private Label[] Lb;//Titles 
        private TextBox[] Tb;//Names 
        private Button[] Bt_Browse;
        GroupBox Grb_File;
        GroupBox Grb_Top;
        PictureBox Pb_Switch;
        private Label label3;
        private Panel Pl_Bottom;
        private Label Lb_Status;
        private Button Bt_Back_To_Default_File;
        private Button Bt_Apply;
        /// <summary>
        /// Per-row change marker: CreateItems fills every entry with the data folder path, Browse
        /// empties it, and ApplySettings processes only rows whose entry is empty.
        /// </summary>
        string[] str;
        /// <summary>
        /// One font shared by every label, text box and button built at run time.
        /// </summary>
        System.Drawing.Font ft = new System.Drawing.Font("Tahoma", 8);
        public delegate void ModeSetEvent();
        /// <summary>
        /// Raised after a mode toggle, a successful apply or a default restore, so a host can react
        /// to the new settings.
        /// </summary>
        public event ModeSetEvent ModeSet;//add a user event 

        public Simulation_Configuration()
        {
            InitializeComponent();
            // The switch image's click is wired here, since InitializeComponent does not wire it.
            Pb_Switch.Click += new System.EventHandler(Pb_Switch_Click);

            // Only the first line is read here, in the form key = count # comment; the count is
            // the text between '=' and '#', so 'NUM = 3 # files' gives 3.
            string INI_FilePath = GlobalPaths.SimulationMemFileFullPath;
            if (File.Exists(INI_FilePath))
            {
                FileStream aFile = new FileStream(INI_FilePath, FileMode.OpenOrCreate, FileAccess.Read);
                StreamReader sr = new StreamReader(aFile);
                sr.BaseStream.Seek(0, SeekOrigin.Begin);
                string strTemp1 = sr.ReadLine().Trim();
                Int_File_Num = Convert.ToInt32((strTemp1.Split('#')[0]).Split('=')[1].Trim());
                sr.Close();
                aFile.Close();
            }
            if (Int_File_Num > 0)
            {
                // At the designer sizes of 40 for the top group and 25 for the bottom panel, three
                // entries give 40 + 90 + 20 + 25 = 175 pixels: 30 per row plus 20 of margin.
                this.Height = Grb_Top.Height + 30 * Int_File_Num + 20 + Pl_Bottom.Height;
            }
        }

        private void Simulation_Configuration_Load(object sender, EventArgs e)
        {
            // The mode is read first; ReadInitInfo then reads the count again, so rows are built
            // from the count seen at load time, and only when both titles and names were found.
            ReadMode();
            ReadInitInfo();
            if (Int_File_Num > 0 && Str_Titles != "" && Str_Names != "")
            {
                CreateItems();
            }
        }

        /// <summary>
        /// Every line containing SIMULATION is parsed for its value between '=' and '#', so the
        /// last such line decides the switch; only ENABLE turns it ON, and any other value shows
        /// OFF. The state is kept as the text ON or OFF in Pb_Switch.Name, which Pb_Switch_Click
        /// reads to toggle.
        /// </summary>
        private void ReadMode()
        {
            string EdriverUserFilePath = GlobalPaths.EdriverUserFileFullPath;
            if (File.Exists(EdriverUserFilePath))
            {
                FileStream aFile = new FileStream(EdriverUserFilePath, FileMode.OpenOrCreate, FileAccess.Read);
                StreamReader sr = new StreamReader(aFile);
                sr.BaseStream.Seek(0, SeekOrigin.Begin);
                while (sr.Peek() > -1)
                {
                    string strTemp1 = sr.ReadLine().Trim();
                    if (strTemp1.IndexOf("SIMULATION") != -1)
                    {
                        string strTemp2 = ((strTemp1.Split('#')[0]).Split('=')[1]).Trim();
                        if (strTemp2 == "ENABLE")
                        {
                            Pb_Switch.Name = "ON";
                            Pb_Switch.Image = global::Simulation_Configuration.Properties.Resources.on;
                        }
                        else
                        {
                            Pb_Switch.Name = "OFF";
                            Pb_Switch.Image = global::Simulation_Configuration.Properties.Resources.off;
                        }
                    }
                }
                sr.Close();
                aFile.Close();
            }
            else
            {
                // When the file is missing, the switch keeps the designer's off image and the name
                // Pb_Switch, which Pb_Switch_Click treats as OFF.
                MessageBox.Show("" + EdriverUserFilePath + "can not be loaded,\r\nplease check if it does not exist or is used by other program.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Lines are trimmed before the checks, so leading spaces don't hide a '!' or a key.
        /// </summary>
        private void ReadInitInfo()
        {
            string INI_FilePath = GlobalPaths.SimulationMemFileFullPath;
            if (File.Exists(INI_FilePath))
            {
                FileStream aFile = new FileStream(INI_FilePath, FileMode.OpenOrCreate, FileAccess.Read);
                StreamReader sr = new StreamReader(aFile);
                sr.BaseStream.Seek(0, SeekOrigin.Begin);
                int i = 0;
                while (sr.Peek() > -1)
                {
                    string strTemp1 = sr.ReadLine().Trim();
                    // The first line sets the count again and then still goes through the title
                    // and name checks below, because the branches are not exclusive.
                    if (i == 0)
                    {
                        Int_File_Num = Convert.ToInt32((strTemp1.Split('#')[0]).Split('=')[1].Trim());
                        i++;
                    }
                    // A title line starts with '!' and may end with ':', so '!Engine:' becomes
                    // 'Engine'. The empty check keeps a blank line from being indexed.
                    if (strTemp1 != "" && strTemp1[0] == '!')
                    {
                        Str_Titles = Str_Titles + strTemp1.TrimStart('!').TrimEnd(':') + ",";
                    }
                    // Any line containing MEMORY_MAP_NAME adds its value, so 'MEMORY_MAP_NAME =
                    // map1.txt # x' adds 'map1.txt'.
                    if (strTemp1.IndexOf("MEMORY_MAP_NAME") != -1)
                    {
                        Str_Names = Str_Names + (strTemp1.Split('#')[0]).Split('=')[1].Trim() + ",";
                    }
                }
                // Titles and names are appended to whatever the fields already hold, and only the
                // final comma is dropped: 'a,b,' becomes 'a,b'.
                Str_Titles = Str_Titles.TrimEnd(',');
                Str_Names = Str_Names.TrimEnd(',');
                sr.Close();
                aFile.Close();
            }
            else
            {
                MessageBox.Show("" + INI_FilePath + "can not be loaded,\r\nplease check if it does not exist or is used by other program.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Rows pair the k-th title with the k-th name by position, so the .ini lists them in
        /// matching order.
        /// </summary>
        private void CreateItems()
        {
            if (Int_File_Num > 0)
            {
                Lb = new Label[Int_File_Num];
                Tb = new TextBox[Int_File_Num];
                Bt_Browse = new Button[Int_File_Num];
                str = new string[Int_File_Num];
                string[] Str_t = Str_Titles.Split(',');
                string[] Str_n = Str_Names.Split(',');
                // Same height formula as the constructor, using the count ReadInitInfo has just
                // read.
                this.Height = Grb_Top.Height + 30 * Int_File_Num + 20 + Pl_Bottom.Height;
                for (int k = 0; k < Int_File_Num; k++)
                {
                    // Any non-empty value marks the row unchanged; later code only tests whether
                    // it is empty.
                    str[k] = GlobalPaths.DataFolderFullPath;
                    Lb[k] = new Label();
                    Lb[k].BackColor = Color.WhiteSmoke; ;
                    Lb[k].Font = ft;
                    Lb[k].Text = Str_t[k];
                    Lb[k].Size = new Size(90, 13);
                    // The differing offsets give the 13-high label, 21-high text box and 25-high
                    // button one vertical center on a 30-pixel pitch: row 0 centers all three at
                    // 30.5, and row 2 places them at 84, 80 and 78.
                    Lb[k].Location = new Point(3, 24 + 30 * k);
                    Grb_File.Controls.Add(Lb[k]);

                    Tb[k] = new TextBox();
                    Tb[k].ReadOnly = true;
                    Tb[k].BackColor = Color.White;
                    Tb[k].Font = ft;
                    Tb[k].Text = Str_n[k];
                    Tb[k].Size = new Size(420, 21);
                    // Each control sits 5 pixels right of the previous one, so the layout follows
                    // the 90-wide label and the 420-wide text box.
                    Tb[k].Location = new Point(Lb[k].Right + 5, 20 + 30 * k);
                    Grb_File.Controls.Add(Tb[k]);

                    Bt_Browse[k] = new Button();
                    Bt_Browse[k].BackColor = Color.White;
                    Bt_Browse[k].Font = ft;
                    // The row index is stored as the button name; Bt_Browse_Click parses it back
                    // to find the row's text box and marker.
                    Bt_Browse[k].Name = k.ToString();
                    Bt_Browse[k].Text = "Browse";
                    Bt_Browse[k].Size = new Size(60, 25);
                    Bt_Browse[k].Location = new Point(Tb[k].Right + 5, 18 + 30 * k);
                    Grb_File.Controls.Add(Bt_Browse[k]);
                    Bt_Browse[k].Click += new System.EventHandler(Bt_Browse_Click);
                    // The text box stretches with the panel width, while the button stays on the
                    // right edge.
                    Tb[k].Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                    Bt_Browse[k].Anchor = AnchorStyles.Top | AnchorStyles.Right;
                }
            }
        }

        /// <summary>
        /// Apply is enabled even if the dialog is cancelled; only an OK result changes the row.
        /// </summary>
        private void Bt_Browse_Click(object sender, EventArgs e)
        {
            Bt_Apply.Enabled = true;
            Button t = (Button)sender;
            int l = Convert.ToInt32(t.Name);

            OpenFileDialog openFileDlg = new OpenFileDialog();
            openFileDlg.InitialDirectory = AppDomain.CurrentDomain.BaseDirectory;
            openFileDlg.RestoreDirectory = true;
            // Preselects the row's current name in the dialog.
            openFileDlg.FileName = Tb[l].Text;
            openFileDlg.AddExtension = true;
            openFileDlg.Filter = "Text Files(*.txt)|*.txt|All Files(*.*)|*.*";
            if (openFileDlg.ShowDialog(this) == DialogResult.OK)
            {
                if (!File.Exists(openFileDlg.FileName))
                {
                    MessageBox.Show("The file you select does not exist!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    openFileDlg.ShowDialog();
                }
                // Emptying the marker makes ApplySettings handle this row on the next Apply.
                Tb[l].Text = openFileDlg.FileName;
                str[l] = "";
            }
        }

        /// <summary>
        /// The status text depends only on the backup folder existing, not on what LoadDefaultFile
        /// returns.
        /// </summary>
        private void Bt_Back_To_Default_File_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Do you really want to go back to default settings ?",
                "Information", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
            {
                Bt_Apply.Enabled = true;
                string Simulation_BackupDataFolder_FilePath = GlobalPaths.SimulationBackupDataFolderFullPath;//the default path 
                if (System.IO.Directory.Exists(Simulation_BackupDataFolder_FilePath))
                {
                    LoadDefaultFile(Simulation_BackupDataFolder_FilePath);
                    if (this.ModeSet != null)
                    {
                        this.ModeSet();
                    }
                    Lb_Status.Text = "Default Setting Applied";
                }
                else
                {
                    MessageBox.Show("" + Simulation_BackupDataFolder_FilePath + "can not be found,\r\nplease check if it does not exist .", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        private void Bt_Apply_Click(object sender, EventArgs e)
        {
            // ApplySettings returns 1 only when no row had an empty name; on 0, Apply stays
            // enabled for another try and ModeSet is not raised.
            if (ApplySettings() == 1)
            {
                Bt_Apply.Enabled = false;
                if (this.ModeSet != null)
                {
                    this.ModeSet();
                }
                Lb_Status.Text = "New Setting Applied";
            }
            else
            {
                Bt_Apply.Enabled = true;
            }
        }

        /// <summary>
        /// Each changed row's file is brought beside the executable and given the name the .ini
        /// assigns to that row. Example: with name map1.txt and chosen D:\data\new.txt, the file is
        /// copied to &lt;exe dir&gt;\new.txt, any &lt;exe dir&gt;\map1.txt is deleted, and new.txt
        /// is moved to map1.txt. An empty text box shows a warning and sets the result to 0, but
        /// later rows are still processed.
        /// </summary>
        private int ApplySettings()
        {
            int flag = 1;
            if (Int_File_Num > 0)
            {
                // Target names come from Str_Names, which LoadDefaultFile may have refilled since
                // the rows were built; the text boxes keep their own text.
                string[] Tp = Str_Names.Split(',');
                for (int k = 0; k < Int_File_Num; k++)
                {
                    if (Tb[k].Text != "")
                    {
                        // Unbrowsed rows are skipped. The marker is not refilled afterwards, so a
                        // browsed row is processed again on every later Apply.
                        if (str[k] != "")
                        {
                            continue;
                        }

                        //The file dlg path is different from current path 
                        if (Tb[k].Text != Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\" + Path.GetFileName(Tb[k].Text))
                        {
                            // A file already at <exe dir>\<its name> needs no copy; any other
                            // existing file is copied there, overwriting a file of the same name.
                            if (File.Exists(Tb[k].Text))
                            {
                                File.Copy(Tb[k].Text, Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\" + Path.GetFileName(Tb[k].Text), true);//Overwrite 
                            }
                        }
                        if (Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\" + Path.GetFileName(Tb[k].Text) != Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\" + Tp[k])
                        {
                            // The file under the target name is deleted first, because File.Move
                            // does not overwrite an existing destination.
                            if (File.Exists(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\" + Tp[k]))
                            {
                                File.Delete(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\" + Tp[k]);
                            }
                            if (File.Exists(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\" + Path.GetFileName(Tb[k].Text)))
                            {
                                File.Move(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\" + Path.GetFileName(Tb[k].Text), Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\" + Tp[k]);
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show("File name can not be empty!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        flag = 0;
                    }
                }
            }
            return flag;
        }

        /// <summary>
        /// Returns 1 when rootpath holds simulation_mem.ini, and 0 after a warning when it does
        /// not; Str_Names is reset only in the first case. Here the list keeps its final comma, so
        /// 'a.txt,b.txt,' splits into three parts, and the empty part comes after the listed names.
        /// </summary>
        private int LoadDefaultFile(string rootpath)
        {
            string fullpath = rootpath + "\\simulation_mem.ini";
            if (File.Exists(fullpath))
            {
                // The live .ini is the backup one (GlobalPaths.SimulationMemFileFullPath), so its
                // names are read in place. The panel's rows are not rebuilt here.
                FileStream aFile = new FileStream(fullpath, FileMode.OpenOrCreate, FileAccess.Read);
                StreamReader sr = new StreamReader(aFile);
                sr.BaseStream.Seek(0, SeekOrigin.Begin);
                Str_Names = "";
                while (sr.Peek() > -1)
                {
                    string strTemp1 = sr.ReadLine().Trim();
                    if (strTemp1.IndexOf("MEMORY_MAP_NAME") != -1)
                    {
                        // The list is read afresh, so ApplySettings renames to these names.
                        Str_Names = Str_Names + (strTemp1.Split('#')[0]).Split('=')[1].Trim() + ",";
                        // Each named data file present in the backup folder is copied over the one
                        // beside the exe, where ApplySettings puts them and the driver reads them.
                        // Names missing from the backup are skipped silently.
                        if (File.Exists(rootpath + "\\" + (strTemp1.Split('#')[0]).Split('=')[1].Trim()))
                        {
                            File.Copy(rootpath + "\\" + (strTemp1.Split('#')[0]).Split('=')[1].Trim(),
                            Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\" + (strTemp1.Split('#')[0]).Split('=')[1].Trim(), true);//Overwrites the file 
                        }
                    }
                }
                sr.Close();
                aFile.Close();
                return 1;
            }
            else
            {
                MessageBox.Show("" + fullpath + "can not be loaded,\r\nplease check if it does not exist or is used by other program.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return 0;
            }
        }

        /// <summary>
        /// Reads the whole file, swaps the mode text, then truncates and rewrites the file through
        /// the same stream. The swap matches only 'SIMULATION= BYPASS' or 'SIMULATION= ENABLE' with
        /// exactly one space after '=', so other spacing leaves the content unchanged, whereas
        /// ReadMode trims the value.
        /// </summary>
        private void SetMode(bool value)
        {
            string EdriverUserFilePath = GlobalPaths.EdriverUserFileFullPath;
            if (File.Exists(EdriverUserFilePath))
            {
                FileStream aFile = new FileStream(EdriverUserFilePath, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                StreamReader sr = new StreamReader(aFile);
                StreamWriter sw = new StreamWriter(aFile);
                string strTemp = sr.ReadToEnd();
                if (value == true)
                {
                    strTemp = strTemp.Replace("SIMULATION= BYPASS", "SIMULATION= ENABLE");
                    // Dropping trailing line breaks before WriteLine keeps the file from gaining a
                    // blank line per toggle: 'X\r\n' is trimmed to 'X' and written back with one
                    // line break.
                    strTemp = strTemp.TrimEnd('\n').TrimEnd('\r');
                }
                else
                {
                    strTemp = strTemp.Replace("SIMULATION= ENABLE", "SIMULATION= BYPASS");
                    strTemp = strTemp.TrimEnd('\n').TrimEnd('\r');
                }
                // Truncating to zero moves the stream position back to the start, so the rewrite
                // replaces the old content instead of being appended to it.
                aFile.SetLength(0);
                sw.WriteLine(strTemp);
                sw.Flush();
                sw.Close();
                aFile.Close();
            }
            else
            {
                MessageBox.Show("" + EdriverUserFilePath + "can not be loaded,\r\nplease check if it does not exist or is used by other program.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// The mode is written to the driver file at the click itself, before any Apply; Apply is
        /// still enabled, but ApplySettings touches only the data files. Any name other than ON,
        /// such as the designer's Pb_Switch, counts as OFF and switches to ON.
        /// </summary>
        private void Pb_Switch_Click(object sender, EventArgs e)
        {
            Bt_Apply.Enabled = true;
            if (Pb_Switch.Name == "ON")
            {
                Pb_Switch.Name = "OFF";
                Pb_Switch.Image = global::Simulation_Configuration.Properties.Resources.off;
                SetMode(false);
            }
            else
            {
                Pb_Switch.Name = "ON";
                Pb_Switch.Image = global::Simulation_Configuration.Properties.Resources.on;
                SetMode(true);
            }
            if (this.ModeSet != null)
            {
                this.ModeSet();
            }
        }
    }
}

/*
 * Runs a two-branch wizard inside a user control: a main panel lets the user pick import or
 * export, then Next and Back move through two step panels per branch, held in Pl_Import and
 * Pl_Export. A step counter of -1 means the main panel is showing. The list box on the first step
 * picks a function-name string, and the browse buttons on the second step fill the path fields.
 * Next is enabled only when the chosen function has its input; on the last step Next is relabelled
 * Import or Export, and a further click hands the stored paths to Cls_File_IO. A successful import
 * raises LoadFolder, and a successful export shows a message.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Utility;

namespace Import_Export
{
    public partial class Import_Export : UserControl
    {
        #region Declare
        //<Function 0>  Custom variable 
        public string[] StrArr_Selected_Export_Xml;
        /// <summary>
        /// Set to true when the XML list window is opened and back to false in xl_FormClosed, so it
        /// is true only while that window is open.
        /// </summary>
        public bool bl_has_xmllist;
        /// <summary>
        /// Paths from the last accepted multi-select file dialog; stays null until one is accepted,
        /// and the import checks in Next treat null as nothing selected.
        /// </summary>
        private string[] strarr_selected_import_files_path;
        /// <summary>
        /// Step panels per branch: index 0 is the function list and 1 is the path step. They are
        /// filled in Import_Export_Load, so Next and Back must not run before the control loads.
        /// </summary>
        private Panel[] Pl_Import = new Panel[2];
        private Panel[] Pl_Export = new Panel[2];
        /// <summary>
        /// Either "import" or "export"; it picks which branch and counter Next and Back use, and
        /// the radio button handlers set it.
        /// </summary>
        private string str_current_setting = "import";
        /// <summary>
        /// -1 means the main panel is showing; Next raises it to 0 and then 1, and Back lowers it,
        /// so whenever it is 0 or above it is a valid Pl_Import index.
        /// </summary>
        private int int_import_step = -1;
        /// <summary>
        /// Holds "Set up New Product" or "Import File" as set by the list box handler; the Import
        /// click switches on these exact strings, so the two places must match.
        /// </summary>
        private string str_import_selected_function = "";
        private string str_selected_import_folder_path = "";
        /// <summary>
        /// Same meaning as the import counter, but indexes Pl_Export.
        /// </summary>
        private int int_export_step = -1;
        /// <summary>
        /// Holds "Export Product Setting" or "Export Xml File"; the last-step check in Next and the
        /// Export switch both compare against these exact strings.
        /// </summary>
        private string str_export_selected_function = "";
        /// <summary>
        /// Target folder for both export functions; empty until a folder dialog is accepted, and
        /// empty keeps Next disabled on the export path step.
        /// </summary>
        private string str_selected_export_folder_path1 = "";
        private string str_selected_export_folder_path2 = "";
        /// <summary>
        /// Shared by import and export folder browsing; each use resets SelectedPath and sets
        /// ShowNewFolderButton itself, so no setting carries over between uses.
        /// </summary>
        private FolderBrowserDialog fbd = new FolderBrowserDialog();
        private OpenFileDialog ofd = new OpenFileDialog();
        /// <summary>
        /// Application folder, passed to Cls_File_IO as the local side of every import and export
        /// and to the XML list window.
        /// </summary>
        private string str_app_path = Application.StartupPath;

//<Function 1>  Event 

    public event LoadFolderEvent LoadFolder;
    /// <summary>
    /// Parameterless, so handlers learn only that an import returned 1, not which function ran or
    /// which files were used.
    /// </summary>
    public delegate void LoadFolderEvent();

        //<Function 2>  userControl load functions
        public Import_Export()
        {
            //<Function 3>  preload works
            InitializeComponent();
            // Paths can only arrive through the browse buttons, which set the box text and the
            // stored path field together.
            Tb_Export_Export_Path.ReadOnly = true;
            Tb_Import_Path.ReadOnly = true;
        }

        /// <summary>
        /// Setting Checked and SelectedIndex here fires their change handlers, which show the
        /// import description, enable Next and fill both function-name strings.
        /// </summary>
        private void Import_Export_Load(object sender, EventArgs e)
        {
            //<Function 4>  set button background color
            Bt_Back.BackColor = Color.White;
            Bt_Next.BackColor = Color.White;
            Bt_Cancel.BackColor = Color.White;
            // Must run before any Next or Back click, since both handlers index these arrays.
            Pl_Import[0] = Pl_Step1_Import;
            Pl_Import[1] = Pl_Step2_Import;
            Pl_Export[0] = Pl_Step1_Export;
            Pl_Export[1] = Pl_Step2_Export;
            Pl_Main.BringToFront();
            // Because of this assignment the check below always takes the import branch, so
            // Rb_Import starts checked.
            str_current_setting = "import";
            Bt_Back.Enabled = false;
            Bt_Next.Enabled = false;
            Bt_Cancel.Enabled = true;
            // Both descriptions start hidden; checking Rb_Import below fires
            // Rb_Import_CheckedChanged, which shows the import one.
            Grb_Description_Export.Visible = false;
            Grb_Description_Import.Visible = false;
            if (str_current_setting == "import")
            {
                Rb_Import.Checked = true;
            }
            else
            {
                Rb_Export.Checked = true;
            }
            // Each assignment fires its list's SelectedIndexChanged handler, so the import
            // function starts as "Set up New Product" and the export function as "Export Product
            // Setting" before the user can press Next.
            Listb_Import_Func.SelectedIndex = 0;
            Listb_Export_Func.SelectedIndex = 0;
        }
        #endregion

        #region <Button Click>
        //<Function 5>  Back button behavior
        private void Bt_Back_Click(object sender, EventArgs e)
        {
            
            //<Function 6>  set button text
            Bt_Next.Text="Next>";
            //<Function 7>  check current setting
            Bt_Next.Enabled = true;
            // The Next label is reset first, so a Back click from the last step turns the action
            // button back into Next>. For example, at import step 1 the counter drops to 0 and the
            // function list shows; one more Back drops it to -1, shows the main panel and disables
            // Back, since there is nowhere further to go.
            if (str_current_setting == "import")
            {
                //<Function 8>  ->step number
                int_import_step--;
                //<Function 9>  ->show panel and enable back button
                if (int_import_step >= 0)
                {
                    Pl_Import[int_import_step].BringToFront();
                }
                //<Function 9>  ->show panel and disable back button
                else
                {
                    Pl_Main.BringToFront();
                    Bt_Back.Enabled = false;
                }
                
            }
            else
            {
                //<Function 8>  ->step number
                int_export_step--;
                //<Function 9>  ->show panel and enable back button
                if (int_export_step >= 0)
                {
                    Pl_Export[int_export_step].BringToFront();
                }
                //<Function 9>  ->show panel and disable back button
                else
                {
                    Pl_Main.BringToFront();
                    Bt_Back.Enabled = false;
                }
            }

        }

        //<Function 10> Next button behavior
        private void Bt_Next_Click(object sender, EventArgs e)
        {
            // The wait cursor covers the whole click, including the confirmation box and the
            // Cls_File_IO calls, and is reset at the end.
            this.Cursor = Cursors.WaitCursor;
            // Every Next click leaves a step to go back to, so Back is enabled here.
            Bt_Back.Enabled = true;

            //<Function 4>  if clicked button's text is Next
            if (Bt_Next.Text.IndexOf("Next") != -1)
            {
                // While the label contains "Next", a click only advances a step. Once the last
                // panel is reached, the label becomes Import or Export, which routes later clicks
                // to the action branch below, so the counter never passes Length - 1.
                if (str_current_setting == "import")
                {
                    //<Function 8>  increasing the step number
                    int_import_step++;
                    //<Function 9>  show corresponding panel
                    Pl_Import[int_import_step].BringToFront();
                    // On the last step (index 1), Next is disabled first and re-enabled only if
                    // the chosen function already has its input, for example a folder that was
                    // picked before Back was pressed.
                    if (int_import_step == Pl_Import.Length - 1)
                    {
                        Bt_Next.Enabled = false;
                        Bt_Next.Text = "Import";
                        // Index 0 is the folder function, so readiness depends only on the stored
                        // folder path.
                        if (Listb_Import_Func.SelectedIndex == 0)
                        {
                            Tb_Import_Path.Text = str_selected_import_folder_path;
                            //<Function 12> if there are text can be shown in text box, control the state of Next button
                            if (Tb_Import_Path.Text != "")
                            {
                                Bt_Next.Enabled = true;
                            }
                            else
                            {
                                Bt_Next.Enabled = false;
                            }
                        }
                        else if (Listb_Import_Func.SelectedIndex == 1)
                        {
                            if (strarr_selected_import_files_path != null)
                            {
                                // Shows only the first stored path followed by a comma. The text
                                // is therefore non-empty whenever files were chosen, which is all
                                // the check below needs.
                                Tb_Import_Path.Text = strarr_selected_import_files_path[0] + ",";
                            }
                            else
                            {
                                Tb_Import_Path.Text = "";
                            }
                            //<Function 12> if there are text can be shown in text box, control the state of Next button
                            if (Tb_Import_Path.Text != "" && strarr_selected_import_files_path != null)
                            {
                                Bt_Next.Enabled = true;
                            }
                            else
                            {
                                Bt_Next.Enabled = false;
                            }
                        }
                    }
                    
                }
                else
                {
                    //<Function 8>  increasing the step number
                    int_export_step++;
                    //<Function 9>  show corresponding panel
                    Pl_Export[int_export_step].BringToFront();
                    // Same last-step handling as the import branch, using the export counter and
                    // the export function string.
                    if (int_export_step == Pl_Export.Length - 1)
                    {
                        Bt_Next.Enabled = false;
                        Bt_Next.Text = "Export";
                        // Both export functions read the same folder path; the XML function also
                        // needs a non-null selection from the list window.
                        if (str_export_selected_function == "Export Product Setting")
                        {
                            Tb_Export_Export_Path.Text = str_selected_export_folder_path1;
                            //<Function 12> if there are text can be shown in text box, control the state of Next button
                            if (Tb_Export_Export_Path.Text != "")
                            {
                                Bt_Next.Enabled = true;
                            }
                            else
                            {
                                Bt_Next.Enabled = false;
                            }
                        }
                        else
                        {
                            Tb_Export_Export_Path.Text = str_selected_export_folder_path1;
                            //<Function 12> if there are text can be shown in text box, control the state of Next button
                            if (Tb_Export_Export_Path.Text != "" && StrArr_Selected_Export_Xml != null)
                            {
                                Bt_Next.Enabled = true;
                            }
                            else
                            {
                                Bt_Next.Enabled = false;
                            }
                        }
                    }
                }
            }
            else
            {
                //<Function 4>  if clicked button's text is Import
                if (Bt_Next.Text == "Import")
                { 
                    //<Function 13> If textbox has text can be show and str_selected_import_folder_path is not null,then do search file work
                    if(System.Windows.Forms.MessageBox.Show("Do you really want to do Import Action? This will overwrite old files!\r\nClick \'OK\' to continue, Click \'Cancel\' to cancel."
                         ,"Warning",MessageBoxButtons.OKCancel,MessageBoxIcon.Warning)==DialogResult.OK)
                    {
                        // Runs only after the user confirms the overwrite warning. Each case
                        // rechecks both the box text and the stored value before calling into
                        // Cls_File_IO, so an empty choice does nothing.
                        switch (str_import_selected_function)
                        {
                            case "Set up New Product":
                                if (Tb_Import_Path.Text != "" && str_selected_import_folder_path != "")
                                {
                                    SetupNewProduct(str_selected_import_folder_path);
                                }
                                break;
                            case "Import File":
                                if (Tb_Import_Path.Text != "" && strarr_selected_import_files_path != null)
                                {
                                    ImportXmlFile(strarr_selected_import_files_path);
                                }
                                break;
                        }
                    }
                    
                }
                //<Function 4>  if clicked button's text is Export
                else if (Bt_Next.Text == "Export")
                {
                    //<Function 15>  need true path to use, but textbox.text is ledasible for human read
                    switch (str_export_selected_function)
                    {
                        case "Export Product Setting":
                            if (Tb_Export_Export_Path.Text != "" && str_selected_export_folder_path1 != "")
                            {
                                // The application folder is the source and the chosen folder is
                                // the target.
                                ExportProductSetting(str_app_path,str_selected_export_folder_path1);
                            }
                            break;
                        case "Export Xml File":
                            // Requires a target folder and a non-null XML selection before handing
                            // both to ExportXmlFile.
                            if (Tb_Export_Export_Path.Text != "" && str_selected_export_folder_path1 != "" && StrArr_Selected_Export_Xml != null)
                            {
                                ExportXmlFile(StrArr_Selected_Export_Xml, str_selected_export_folder_path1);
                            }
                            break;
                        default:
                            break;
                    }
                }

            }
            this.Cursor = Cursors.Default;
        }

        //<Function 16>  Cancel button behavior
        private void Bt_Cancel_Click(object sender, EventArgs e)
        {
            // Closes the form that hosts this control. A null Parent casts to null and is skipped.
            // A parent that is not a Form makes the cast throw, the empty catch swallows the
            // exception, and the click then does nothing.
            try
            {
                Form parentForm = (Form)this.Parent;
                if (parentForm != null)
                {
                    parentForm.Close();
                }
            }
            catch
            { 
            }
            
        }
        #endregion

        #region Other functions
        //<Function 20>  Import Radio button selection behavior
        private void Rb_Import_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires on both radio buttons when the choice moves, so each handler
            // acts only for its own checked state. The else branch disables Next only when neither
            // button is checked.
            if (Rb_Import.Checked == true)
            {
                Grb_Description_Import.Visible = true;
                Grb_Description_Export.Visible = false;
                // The radio buttons sit on the main panel, which shows only at step -1, so Back
                // has nowhere to go; the step counters are not changed here.
                Bt_Back.Enabled = false;
                Bt_Next.Enabled = true;
                Bt_Cancel.Enabled = true;
                str_current_setting = "import";
            }
            else
            {
                if (Rb_Export.Checked == false)
                {
                    Bt_Back.Enabled = false;
                    Bt_Next.Enabled = false;
                    Bt_Cancel.Enabled = true;
                }
            }
        }

        //<Function 21>  Export Radio button selection behavior
        private void Rb_Export_CheckedChanged(object sender, EventArgs e)
        {
            // Mirror of Rb_Import_CheckedChanged: it selects the export branch and shows only the
            // export description.
            if (Rb_Export.Checked == true)
            {
                Grb_Description_Import.Visible = false;
                Grb_Description_Export.Visible = true;
                Bt_Back.Enabled = false;
                Bt_Next.Enabled = true;
                Bt_Cancel.Enabled = true;
                str_current_setting = "export";
            }
            else
            {
                if (Rb_Import.Checked == false)
                {
                    Bt_Back.Enabled = false;
                    Bt_Next.Enabled = false;
                    Bt_Cancel.Enabled = true;
                }
            }
        }

        //<Function 22>  Import function behavior ->Step 1
        private void Listb_Import_Func_SelectedIndexChanged(object sender, EventArgs e)
        {
            
            //<Function 4>  To identify which one is clicked
            if (Listb_Import_Func.SelectedIndex == 0)
            {
                // This description contains the word "folder", which Bt_Browse_Import_Click tests
                // to open a folder dialog.
                str_import_selected_function = "Set up New Product";
                Lb_Selected_Import_Func_Des.Text = "Select a folder contains files you want to load:";
                Lb_Import_Selected_Xml.Visible = false;
            }
            else if (Listb_Import_Func.SelectedIndex == 1)
            {
                // This description has "file" but not "folder", so Browse opens a file dialog. The
                // count from an earlier selection is shown again, taken over the whole stored
                // array.
                str_import_selected_function = "Import File";
                Lb_Selected_Import_Func_Des.Text = "Select Xml files you want to load:";
                Lb_Import_Selected_Xml.Visible = true;
                if (strarr_selected_import_files_path != null)
                {
                    Lb_Import_Selected_Xml.Text = strarr_selected_import_files_path.Length + " Files are Selected.";
                }
            }
            // Copied to the step-2 label so the chosen function shows on the next panel.
            Lb_Selected_Import_Func.Text = str_import_selected_function; //show this can be shown in next panel
        }

        //<Function 23>  Bt_Browse button behavior ->Step 2
        private void Bt_Browse_Import_Click(object sender, EventArgs e)
        {
            //<Function 4>  show a folder broswer
            if (Lb_Selected_Import_Func_Des.Text.IndexOf("folder") != -1)
            {
                // The mode comes from the description label's text, and "folder" is tested first
                // because the folder description also contains "files".
                fbd.ShowNewFolderButton = false;
                // Clearing SelectedPath opens the dialog with no folder preselected. On cancel,
                // the earlier path and text are kept, and the check below re-enables Next from
                // them.
                fbd.SelectedPath = "";
                if (fbd.ShowDialog(this) == DialogResult.OK)
                {
                    Tb_Import_Path.Text = fbd.SelectedPath;
                    str_selected_import_folder_path = fbd.SelectedPath;
                }
                Lb_Import_Selected_Xml.Visible = false;
                //<Function 12> if there are text can be shown in text box, control the state of Next button
                if (Tb_Import_Path.Text != "" && str_selected_import_folder_path != "")
                {
                    Bt_Next.Enabled = true;
                }
                else
                {
                    Bt_Next.Enabled = false;
                }
            }
            //<Function 4>  show a file browser
            else if (Lb_Selected_Import_Func_Des.Text.IndexOf("file") != -1)
            {
                // A new dialog is created each time; it starts in the application base folder and
                // allows several .xml files at once.
                ofd = new OpenFileDialog();
                ofd.InitialDirectory = System.AppDomain.CurrentDomain.BaseDirectory;
                ofd.RestoreDirectory = true;
                ofd.AddExtension = true;
                ofd.Multiselect = true;
                ofd.Filter = "Xml File(*.xml)|*.xml";
                if (ofd.ShowDialog(this) == DialogResult.OK)
                {
                    // The box is rebuilt from the files that exist, each followed by a comma, and
                    // missing ones are reported and left out of both text and count. For example,
                    // three names with one missing give two paths in the box and "2 Files are
                    // Selected.".
                    Tb_Import_Path.Text = "";
                    int int_resulight_selected_count=0;
                    for (int i = 0; i < ofd.FileNames.Length; i++)
                    {
                        if (File.Exists(ofd.FileNames[i]) == false)
                        {
                            System.Windows.Forms.MessageBox.Show(ofd.FileNames[i] + " does not exist!", "Save To", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            Tb_Import_Path.Text += ofd.FileNames[i] + ",";
                            int_resulight_selected_count++;
                        }
                    }
                    // The stored array is the dialog's full list, including any name reported
                    // missing above.
                    strarr_selected_import_files_path = ofd.FileNames;
                    Lb_Import_Selected_Xml.Text = int_resulight_selected_count.ToString()+" Files are Selected.";
                    Lb_Import_Selected_Xml.Visible = true;
                }
                //<Function 12> if there are text can be shown in text box, control the state of Next button
                if (Tb_Import_Path.Text != ""  && strarr_selected_import_files_path != null)
                {
                    Bt_Next.Enabled = true;
                }
                else
                {
                    Bt_Next.Enabled = false;
                }
            }
        }

        //<Function 24>  Export function behavior -> Step 1
        private void Listb_Export_Func_SelectedIndexChanged(object sender, EventArgs e)
        {
            //<Function 4>  To identify which one is clicked
            if (Listb_Export_Func.SelectedIndex == 0)
            {
                // Product setting export needs only a target folder, so the XML selection button
                // and count label are hidden.
                str_export_selected_function = "Export Product Setting";
                Lb_Export_Selected_Xml.Visible = false;
                Bt_Export_Select_Xml.Visible = false;
            }
            else if (Listb_Export_Func.SelectedIndex == 1)
            {
                // XML export also needs a selection from the list window, so its button and count
                // label are shown, with any earlier count restored.
                str_export_selected_function = "Export Xml File";
                Lb_Export_Selected_Xml.Visible = true;
                Bt_Export_Select_Xml.Visible = true;
                if (StrArr_Selected_Export_Xml != null)
                {
                    Lb_Export_Selected_Xml.Text = "Select " + StrArr_Selected_Export_Xml.Length.ToString() + " Xml File";
                }
            }
            Lb_Selected_Export_Func.Text = str_export_selected_function; //show this can be shown in next panel
        }

        //<Function 25>  Bt_Browse button behavior ->Step 2
        private void Bt_Export_Select_Xml_Click(object sender, EventArgs e)
        {
            //<Function 26>  show a Xml list
            XmlList FrmXml = new XmlList();
            // Opens the XML list window without blocking. It receives this control, the current
            // selection, the application folder and this control's Location, which is relative to
            // its parent rather than to the screen.
            FrmXml.Ie_Base = this;
            FrmXml.StrArr_Selected_List = StrArr_Selected_Export_Xml;
            FrmXml.Str_Path = str_app_path;
            FrmXml.Point_Frm_Location = this.Location;
            FrmXml.Show();
            FrmXml.TopMost = true;
            //<Function 27>  close
            FrmXml.FormClosed +=new FormClosedEventHandler(xl_FormClosed);
            // Stays true until xl_FormClosed clears it when the window closes.
            bl_has_xmllist = true;  
        }

        //<Function 27>  close
        private void xl_FormClosed(object sender, FormClosedEventArgs e)
        {
            // StrArr_Selected_Export_Xml is public and is read here after the window closes. Next
            // is enabled only with a target folder and at least one selected name, so a null or
            // empty array keeps it disabled.
            if (StrArr_Selected_Export_Xml != null)
            {
                Lb_Export_Selected_Xml.Text = "Select " + StrArr_Selected_Export_Xml.Length.ToString() + " Xml File";
            }
            //<Function 12> if there are text can be shown in text box, control the state of Next button
            if (Tb_Export_Export_Path.Text != "" && str_selected_export_folder_path1 != "" && StrArr_Selected_Export_Xml != null && StrArr_Selected_Export_Xml.Length!=0)
            {
                Bt_Next.Enabled = true;
            }
            else
            {
                Bt_Next.Enabled = false;
            }
            bl_has_xmllist = false; 
        }

        //<Function 28>  Bt_Browse button behavior ->Step 2
        private void Bt_Browse_Export_Export_Click(object sender, EventArgs e)
        {
            //<Function 4>  show a folder broswer
            if (str_export_selected_function == "Export Product Setting")
            {
                // New folders are allowed because this folder is an output location; a cancelled
                // dialog keeps the earlier path.
                fbd.ShowNewFolderButton = true;
                fbd.SelectedPath = "";
                if (fbd.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    Tb_Export_Export_Path.Text = fbd.SelectedPath;
                    str_selected_export_folder_path1 = fbd.SelectedPath;
                }
                //<Function 12> if there are text can be shown in text box, control the state of Next button
                if (Tb_Export_Export_Path.Text != "" && str_selected_export_folder_path1 != "")
                {
                    Bt_Next.Enabled = true;
                }
                else
                {
                    Bt_Next.Enabled = false;
                }
            }
            else if (str_export_selected_function == "Export Xml File")
            {
                // Same folder picking as above, but Next also needs a non-empty XML selection.
                fbd.ShowNewFolderButton = true;
                fbd.SelectedPath = "";
                if (fbd.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    Tb_Export_Export_Path.Text = fbd.SelectedPath;
                    str_selected_export_folder_path1 = fbd.SelectedPath;
                }
                //<Function 12> if there are text can be shown in text box, control the state of Next button
                if (Tb_Export_Export_Path.Text != "" && str_selected_export_folder_path1 != "" && StrArr_Selected_Export_Xml != null && StrArr_Selected_Export_Xml.Length != 0)
                {
                    Bt_Next.Enabled = true;
                }
                else
                {
                    Bt_Next.Enabled = false;
                }
            }
        }

        //<Function 29>  Check functions
        private void SetupNewProduct(string path)
        {
            // Only a return value of 1 raises LoadFolder; any other value leaves the control as it
            // was and shows nothing.
            if (Cls_File_IO.ImportProductSetting(path, str_app_path,true) == 1)
            {
                if (LoadFolder != null)
                {
                    LoadFolder();//reset something
                }
            }
        }//Import files

        private void ImportXmlFile(string[] path)
        {
            // Passes the whole stored array, including any name the browse step reported missing;
            // only a return of 1 raises LoadFolder.
            if (Cls_File_IO.ImportXmlFile(path, str_app_path) == 1)
            {
                if (LoadFolder != null)
                {
                    LoadFolder();//reset something
                }
            }
        }//Import file

        private void ExportProductSetting(string path1, string path2)
        {
            // path1 is the application folder and path2 the chosen target; only a return of 1
            // shows the completion message.
            if (Cls_File_IO.ExportProductSetting(path1,path2) == 1)
            {
                System.Windows.Forms.MessageBox.Show("Export Done!", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }//export file

        private void ExportXmlFile(string[] path1, string path2)
        {
            // Hands the selected XML names and the target folder to Cls_File_IO; only a return of
            // 1 shows the completion message.
            if (Cls_File_IO.ExportXmlFile(path1, path2) == 1)
            {
                System.Windows.Forms.MessageBox.Show("Export Done!", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }//Export file

        #endregion
    }
}

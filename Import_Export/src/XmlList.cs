/*
 * Cls_File_IO.GetXmlFileList fills static parallel arrays: component names, plus per-component
 * file names and full paths under the same indexes. Load builds a two-level tree from these arrays
 * and stores each file's path in its node Tag. OK reads the Tags of the second-level nodes. The
 * caller must set Ie_Base, Str_Path and Point_Frm_Location before the form loads.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Import_Export
{
    /// <summary>
    /// Lists the XML files of each component folder under Str_Path (Cls_File_IO.GetXmlFileList) as
    /// a checked tree. OK hands the full paths of the checked files back to
    /// Ie_Base.StrArr_Selected_Export_Xml; the previous choice in StrArr_Selected_List starts
    /// checked.
    /// </summary>
    public class XmlList : Form
    {
        public Import_Export Ie_Base;
        public string[] StrArr_Selected_List;
        public string Str_Path = "";
        /// <summary>
        /// Load applies this point, and since StartPosition is Manual the form opens exactly there.
        /// </summary>
        public Point Point_Frm_Location;

        private TreeView Tv_Xml;
        private Button Bt_OK;
        private Button Bt_Cancel;

        public XmlList()
        {
            InitializeComponent();
        }

        private void XmlList_Load(object sender, EventArgs e)
        {
            this.Location = Point_Frm_Location;
            List<string> selected = new List<string>();
            if (StrArr_Selected_List != null)
            {
                selected.AddRange(StrArr_Selected_List);
            }

            // The arrays are static and refilled here just before the loops read them. Index
            // [i][j] of the path list is assumed to match the same index of the name list.
            Cls_File_IO.GetXmlFileList(Str_Path);
            for (int i = 0; i < Cls_File_IO.StrArr_ComponentList.Length; i++)
            {
                TreeNode component = Tv_Xml.Nodes.Add(Cls_File_IO.StrArr_ComponentList[i]);
                for (int j = 0; j < Cls_File_IO.StrArr_XmlList[i].Length; j++)
                {
                    // An empty group splits into one empty name, which is not a file.
                    if (Cls_File_IO.StrArr_XmlList[i][j] != "")
                    {
                        TreeNode xml = component.Nodes.Add(Cls_File_IO.StrArr_XmlList[i][j]);
                        xml.Tag = Cls_File_IO.StrArr_XmlPathList[i][j];
                        // Matching is by full path, so a file name that appears under two
                        // components is checked only where its path was selected.
                        xml.Checked = selected.Contains(Cls_File_IO.StrArr_XmlPathList[i][j]);
                    }
                }
            }
            Tv_Xml.ExpandAll();
        }

        private void Tv_Xml_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Checking a component checks all of its files.
            if (e.Action != TreeViewAction.Unknown)
            {
                foreach (TreeNode child in e.Node.Nodes)
                {
                    child.Checked = e.Node.Checked;
                }
            }
        }

        private void Bt_OK_Click(object sender, EventArgs e)
        {
            List<string> selected = new List<string>();
            foreach (TreeNode component in Tv_Xml.Nodes)
            {
                foreach (TreeNode xml in component.Nodes)
                {
                    if (xml.Checked)
                    {
                        // Only file nodes are collected, so a checked component with no files adds
                        // nothing.
                        selected.Add(xml.Tag.ToString());
                    }
                }
            }
            Ie_Base.StrArr_Selected_Export_Xml = selected.ToArray();
            this.Close();
        }

        private void Bt_Cancel_Click(object sender, EventArgs e)
        {
            // Cancel leaves Ie_Base.StrArr_Selected_Export_Xml as it was.
            this.Close();
        }

        private void InitializeComponent()
        {
            this.Tv_Xml = new System.Windows.Forms.TreeView();
            this.Bt_OK = new System.Windows.Forms.Button();
            this.Bt_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // Tv_Xml
            // 
            this.Tv_Xml.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Tv_Xml.CheckBoxes = true;
            this.Tv_Xml.Location = new System.Drawing.Point(5, 5);
            this.Tv_Xml.Name = "Tv_Xml";
            this.Tv_Xml.Size = new System.Drawing.Size(274, 300);
            this.Tv_Xml.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.Tv_Xml_AfterCheck);
            // 
            // Bt_OK
            // 
            this.Bt_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Bt_OK.BackColor = System.Drawing.Color.White;
            this.Bt_OK.Location = new System.Drawing.Point(123, 311);
            this.Bt_OK.Name = "Bt_OK";
            this.Bt_OK.Size = new System.Drawing.Size(75, 23);
            this.Bt_OK.Text = "OK";
            this.Bt_OK.Click += new System.EventHandler(this.Bt_OK_Click);
            // 
            // Bt_Cancel
            // 
            this.Bt_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Bt_Cancel.BackColor = System.Drawing.Color.White;
            this.Bt_Cancel.Location = new System.Drawing.Point(204, 311);
            this.Bt_Cancel.Name = "Bt_Cancel";
            this.Bt_Cancel.Size = new System.Drawing.Size(75, 23);
            this.Bt_Cancel.Text = "Cancel";
            this.Bt_Cancel.Click += new System.EventHandler(this.Bt_Cancel_Click);
            // 
            // XmlList
            // 
            this.ClientSize = new System.Drawing.Size(284, 340);
            this.Controls.Add(this.Tv_Xml);
            this.Controls.Add(this.Bt_OK);
            this.Controls.Add(this.Bt_Cancel);
            this.Name = "XmlList";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Select Xml File";
            this.Load += new System.EventHandler(this.XmlList_Load);
            this.ResumeLayout(false);
        }
    }
}

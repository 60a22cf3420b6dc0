/*
 * The caller sets toplevel and Lst_Load_Items before showing the form. Load copies the rows into
 * the list, and OK copies the checked rows back in list order. Nothing starts checked, so each OK
 * replaces Lst_Config with only what was checked this time.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Module_Setup
{
    /// <summary>
    /// Lists the memory-map rows in Lst_Load_Items (tab-joined) with a check box each. OK hands
    /// the checked rows to toplevel.Lst_Config, the items the next CSV setup save writes.
    /// </summary>
    public class Show_Memmap : Form
    {
        public Module_Setup toplevel;
        public List<string> Lst_Load_Items;

        private CheckedListBox Clb_Items;
        private Button Bt_OK;

        public Show_Memmap()
        {
            Clb_Items = new CheckedListBox();
            Clb_Items.Name = "Clb_Items";
            // A single click toggles a row's check box instead of just selecting the row.
            Clb_Items.CheckOnClick = true;
            Clb_Items.Dock = DockStyle.Fill;
            Clb_Items.Font = new Font("Consolas", 9F);

            Bt_OK = new Button();
            Bt_OK.Name = "Bt_OK";
            Bt_OK.Text = "OK";
            Bt_OK.Dock = DockStyle.Right;
            Bt_OK.Click += new EventHandler(Bt_OK_Click);

            Panel Pl_Bottom = new Panel();
            Pl_Bottom.Height = 30;
            Pl_Bottom.Dock = DockStyle.Bottom;
            Pl_Bottom.Controls.Add(Bt_OK);

            Controls.Add(Clb_Items);
            // The panel is added last so that it docks first and claims the bottom strip; the
            // filling list then takes only the space above it.
            Controls.Add(Pl_Bottom);
            Text = "Memory Map Items";
            Size = new Size(520, 480);
            StartPosition = FormStartPosition.CenterParent;
            Load += new EventHandler(Show_Memmap_Load);
        }

        private void Show_Memmap_Load(object sender, EventArgs e)
        {
            // If the rows are null, the list opens empty and OK then sets an empty Lst_Config.
            if (Lst_Load_Items != null)
            {
                foreach (string item in Lst_Load_Items)
                {
                    Clb_Items.Items.Add(item);
                }
            }
        }

        private void Bt_OK_Click(object sender, EventArgs e)
        {
            List<string> lst = new List<string>();
            foreach (object item in Clb_Items.CheckedItems)
            {
                lst.Add((string)item);
            }
            // Closing the window any other way skips this step and leaves toplevel.Lst_Config
            // unchanged.
            toplevel.Lst_Config = lst;
            Close();
        }
    }
}

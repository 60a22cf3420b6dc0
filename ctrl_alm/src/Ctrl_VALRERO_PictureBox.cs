/*
 * Draws one lamp or check box from three strings, style, initial value and current value, and
 * picks one of six images whenever any of them or Active changes. An initial value of "2" wins
 * over the current value: the box then shows a disabled image and a check box ignores clicks.
 * IO_Info is only stored here for the row to read.
 */
using System;
using System.Windows.Forms;

namespace ctrl_alm
{
    /// <summary>
    /// One box of a Ctrl_VALRERO_H_M_new row: an "LED" lamp or a "Check" box. Values are "0"
    /// (green/empty), "1" (red/checked) and, as Init_Value, "2" (gray, not in use).
    /// </summary>
    public class Ctrl_VALRERO_PictureBox : PictureBox
    {
        private string str_style = "LED";
        private string str_init_value = "0";
        private string str_cur_value = "0";
        private string str_io_info = "";
        private bool bl_active = true;

        public string Style
        {
            get { return str_style; }
            set
            {
                str_style = value;
                SetImage();
            }
        }
        public string Init_Value
        {
            get { return str_init_value; }
            set
            {
                str_init_value = value;
                // A "2" leaves the current value as it was; any other initial value also becomes
                // the current value, so Init_Value "1" shows a red lamp or checked box at once.
                if (str_init_value != "2")
                {
                    str_cur_value = str_init_value;
                }
                SetImage();
            }
        }
        public string Cur_Value
        {
            get { return str_cur_value; }
            set
            {
                // Trimmed so " 1" still compares equal to "1"; any value other than "1" draws as
                // green or empty.
                str_cur_value = value.Trim();
                SetImage();
            }
        }
        public string IO_Info
        {
            get { return str_io_info; }
            set { str_io_info = value; }
        }
        public bool Active
        {
            get { return bl_active; }
            set
            {
                bl_active = value;
                SetImage();
            }
        }

        /// <summary>
        /// A click on an active check box toggles its value before Click is raised, so the row
        /// reports the new value.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            // Lamps and check boxes that are inactive or unused swallow the click: base.OnClick is
            // skipped, so no Click handler runs.
            if ((str_style == "Check") && bl_active && (str_init_value != "2"))
            {
                Cur_Value = (str_cur_value == "1") ? "0" : "1";
                base.OnClick(e);
            }
        }

        private void SetImage()
        {
            if (str_style == "Check")
            {
                // The hand cursor marks only a box that OnClick will toggle.
                this.Cursor = (bl_active && str_init_value != "2") ? Cursors.Hand : Cursors.Default;
                if (str_init_value == "2")
                {
                    this.Image = Properties.Resources.disable_null;
                }
                else
                {
                    this.Image = (str_cur_value == "1") ? Properties.Resources._checked : Properties.Resources.empty;
                }
            }
            else
            {
                if (str_init_value == "2")
                {
                    this.Image = Properties.Resources.gray11;
                }
                else
                {
                    this.Image = (str_cur_value == "1") ? Properties.Resources.redled11 : Properties.Resources.greenled11;
                }
            }
        }
    }
}

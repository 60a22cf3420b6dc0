/*
 * Each assignment to InitializeInfo rebuilds the child labels from the text. Every entry becomes a
 * name label plus a bordered value label, stacked 20 pixels apart. AutoScroll lets rows past the
 * 60-pixel height be scrolled into view.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DOM
{
    /// <summary>
    /// Wavelength/tuning settings of a tunable module, one line per entry of the tuning sheet:
    /// InitializeInfo is "name:value,value,value" entries joined by '#'.
    /// </summary>
    public class WavelengthControl : UserControl
    {
        private string str_info = "";

        public WavelengthControl()
        {
            this.BackColor = Color.White;
            this.Font = new Font("Tahoma", 8);
            this.AutoScroll = true;
            this.Size = new Size(400, 60);
        }

        public string InitializeInfo
        {
            get { return str_info; }
            set
            {
                str_info = value;
                // Clearing first makes each assignment replace the earlier rows instead of adding
                // to them.
                this.Controls.Clear();
                // Empty entries, such as those from "##" or a trailing '#', are dropped, so they
                // take no row and leave no gap.
                string[] entries = str_info.Split(new char[] { '#' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < entries.Length; i++)
                {
                    string[] name_value = entries[i].Split(':');
                    Label lb_name = new Label();
                    lb_name.Text = name_value[0].Trim();
                    lb_name.Size = new Size(120, 18);
                    lb_name.Location = new Point(0, i * 20);
                    this.Controls.Add(lb_name);

                    Label lb_value = new Label();
                    // Only the text between the first and second ':' is used, and each comma
                    // becomes three spaces. For example, "Ch1:1550.1,193.4" gives the name "Ch1"
                    // and the value "1550.1   193.4". An entry with no ':' gets an empty value.
                    lb_value.Text = (name_value.Length > 1) ? name_value[1].Replace(",", "   ") : "";
                    lb_value.BorderStyle = BorderStyle.FixedSingle;
                    lb_value.Size = new Size(240, 18);
                    lb_value.Location = new Point(lb_name.Right, i * 20);
                    this.Controls.Add(lb_value);
                }
            }
        }
    }
}

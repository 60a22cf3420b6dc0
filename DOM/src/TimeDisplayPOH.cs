/*
 * A one-row strip that lays out a caption, a bordered value label and a public Update button from
 * left to right. The control handles no events itself, so the host must wire up the button and
 * push text back through PohTimeLabelText.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DOM
{
    /// <summary>
    /// Power-on hours display: the page reads the count when btnUpdatePOHTime is clicked and shows
    /// it through PohTimeLabelText.
    /// </summary>
    public class TimeDisplayPOH : UserControl
    {
        /// <summary>
        /// This field is public so the host can attach its own Click handler; nothing in this class
        /// responds to the button.
        /// </summary>
        public Button btnUpdatePOHTime = new Button();
        private Label Lb_Title = new Label();
        private Label Lb_POH_Time = new Label();

        public TimeDisplayPOH()
        {
            this.BackColor = Color.White;
            this.Size = new Size(260, 24);
            this.Font = new Font("Tahoma", 8);

            Lb_Title.Text = "POH Time (hours):";
            Lb_Title.TextAlign = ContentAlignment.MiddleLeft;
            Lb_Title.Size = new Size(110, 22);
            Lb_Title.Location = new Point(0, 0);
            this.Controls.Add(Lb_Title);

            Lb_POH_Time.Text = "0";
            Lb_POH_Time.TextAlign = ContentAlignment.MiddleCenter;
            Lb_POH_Time.BorderStyle = BorderStyle.FixedSingle;
            Lb_POH_Time.Size = new Size(70, 22);
            // Each position builds on the previous control's Right, so widening one control shifts
            // the ones after it. The title spans x 0–110, the value 110–180, and the button
            // 184–254, which fits inside the 260-pixel width.
            Lb_POH_Time.Location = new Point(Lb_Title.Right, 0);
            this.Controls.Add(Lb_POH_Time);

            btnUpdatePOHTime.Text = "Update";
            btnUpdatePOHTime.BackColor = Color.White;
            btnUpdatePOHTime.Size = new Size(70, 22);
            btnUpdatePOHTime.Location = new Point(Lb_POH_Time.Right + 4, 0);
            this.Controls.Add(btnUpdatePOHTime);
        }

        public string PohTimeLabelText
        {
            get { return Lb_POH_Time.Text; }
            // The setter shows any string exactly as given, with no number check or formatting.
            set { Lb_POH_Time.Text = value; }
        }
    }
}

/*
 * A custom-drawn circular indicator. Setting Color or On invalidates the control so it repaints,
 * and OnPaint fills and then outlines a circle sized to the shorter side.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Bulb
{
    /// <summary>
    /// Round lamp. It is filled with Color while On, and with a dark shade of Color while off.
    /// </summary>
    public class LedBulb : Control
    {
        private Color _color = Color.LightGray;
        private bool _on = true;

        public LedBulb()
        {
            // Double-buffered user painting avoids flicker, and ResizeRedraw repaints on every
            // resize. SupportsTransparentBackColor is required for the Transparent BackColor set
            // next.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
        }

        public Color Color
        {
            get { return _color; }
            set { _color = value; Invalidate(); }
        }

        public bool On
        {
            get { return _on; }
            set { _on = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The diameter is the shorter side minus one, so the outline's right and bottom edges
            // stay inside the control. For example, a 20x30 control draws a 19-pixel circle at its
            // top-left corner.
            int d = System.Math.Min(Width, Height) - 1;
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            using (SolidBrush brush = new SolidBrush(_on ? _color : ControlPaint.Dark(_color)))
            {
                e.Graphics.FillEllipse(brush, 0, 0, d, d);
            }
            e.Graphics.DrawEllipse(Pens.DimGray, 0, 0, d, d);
        }
    }
}

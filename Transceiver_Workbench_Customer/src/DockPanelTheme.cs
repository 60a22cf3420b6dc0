/*
 * Builds a dock panel theme from the factories of a new DockPanel's own theme, replacing two of
 * them. The wrapped dock window factory hands back the library's windows and keeps the document
 * window sized to the document area on every panel layout. The strip factory gives each pane a
 * DockPaneStrip that lays tabs out by measured text width and paints them with the skin's colours
 * and font. The skin is assigned last, and the strip reads it back through its pane's panel on
 * every measure and paint.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace Transceiver_Workbench_Customer
{
    /// <summary>
    /// The dock panel's theme: the library's default parts (the factories of a new DockPanel's
    /// own theme) with the given skin. The default parts draw no tab strip, so the strip here
    /// draws the tabs in the skin's gradients and font.
    /// </summary>
    public class DockPanelTheme : ThemeBase
    {
        public DockPanelTheme(DockPanelSkin skin)
        {
            // This DockPanel is used only for its default factories; each line below copies one of
            // them, except the strip and dock window factories.
            DockPanelExtender extender = new DockPanel().Theme.Extender;
            Extender.AutoHideStripFactory = extender.AutoHideStripFactory;
            Extender.AutoHideWindowFactory = extender.AutoHideWindowFactory;
            Extender.DockIndicatorFactory = extender.DockIndicatorFactory;
            Extender.DockOutlineFactory = extender.DockOutlineFactory;
            Extender.DockPaneCaptionFactory = extender.DockPaneCaptionFactory;
            Extender.DockPaneFactory = extender.DockPaneFactory;
            Extender.DockPaneSplitterControlFactory = extender.DockPaneSplitterControlFactory;
            Extender.DockPaneStripFactory = new DockPaneStripFactory();
            // The default factory is wrapped, not replaced, so windows other than the document
            // window come out as the library makes them.
            Extender.DockWindowFactory = new DockWindowFactory(extender.DockWindowFactory);
            Extender.FloatWindowFactory = extender.FloatWindowFactory;
            Extender.PaneIndicatorFactory = extender.PaneIndicatorFactory;
            Extender.PanelIndicatorFactory = extender.PanelIndicatorFactory;
            Extender.WindowSplitterControlFactory = extender.WindowSplitterControlFactory;
            Skin = skin;
        }

        /// <summary>
        /// The library's dock windows. The document window is sized to the document area at each
        /// layout of the panel, also while it shows no tab (the panel lays out only visible windows),
        /// so the first tab's plug-in loads at the size it is shown.
        /// </summary>
        private class DockWindowFactory : DockPanelExtender.IDockWindowFactory
        {
            /// <summary>
            /// The default factory that builds every window this wrapper returns.
            /// </summary>
            private readonly DockPanelExtender.IDockWindowFactory factory;

            public DockWindowFactory(DockPanelExtender.IDockWindowFactory factory)
            {
                this.factory = factory;
            }

            public DockWindow CreateDockWindow(DockPanel dockPanel, DockState dockState)
            {
                DockWindow window = factory.CreateDockWindow(dockPanel, dockState);
                if (dockState == DockState.Document)
                {
                    // The handler holds the window and runs on every later layout of the panel,
                    // including layouts where the window is hidden.
                    dockPanel.Layout += delegate { window.Bounds = dockPanel.DocumentWindowBounds; };
                }
                return window;
            }
        }

        private class DockPaneStripFactory : DockPanelExtender.IDockPaneStripFactory
        {
            public DockPaneStripBase CreateDockPaneStrip(DockPane pane)
            {
                return new DockPaneStrip(pane);
            }
        }

        /// <summary>
        /// One tab per content, left to right, each as wide as its text; the base class activates
        /// the tab that HitTest finds under a click.
        /// </summary>
        private class DockPaneStrip : DockPaneStripBase
        {
            public DockPaneStrip(DockPane pane) : base(pane)
            {
                // Tab bounds depend on Height, so ResizeRedraw repaints the whole strip on a
                // resize; the other two styles draw through one buffer to avoid flicker.
                SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            }

            private DockPaneStripSkin StripSkin
            {
                get { return DockPane.DockPanel.Theme.Skin.DockPaneStripSkin; }
            }

            protected override int MeasureHeight()
            {
                // Font height plus 8 pixels of padding; for example, a 13-pixel font gives a
                // 21-pixel strip.
                return StripSkin.TextFont.Height + 8;
            }

            /// <summary>
            /// Left empty because tabs have no scroll offset: a tab past the right edge stays
            /// clipped and cannot be scrolled into view.
            /// </summary>
            protected override void EnsureTabVisible(IDockContent content)
            {
            }

            protected override int HitTest(Point point)
            {
                // Returns the index of the first tab whose bounds contain the point, or -1 for a
                // point to the right of the last tab.
                for (int i = 0; i < Tabs.Count; i++)
                {
                    if (GetTabBounds(Tabs[i]).Contains(point))
                    {
                        return i;
                    }
                }
                return -1;
            }

            public override GraphicsPath GetOutline(int index)
            {
                GraphicsPath path = new GraphicsPath();
                // Converted to screen coordinates from the strip-relative bounds.
                path.AddRectangle(RectangleToScreen(GetTabBounds(Tabs[index])));
                return path;
            }

            protected override Rectangle GetTabBounds(Tab tab)
            {
                // A tab's x is the sum of the widths before it, and each width is the measured
                // text plus 12. For example, texts measuring 30 and 20 give (0, 42 wide) and (42,
                // 32 wide). A tab not in Tabs gets Rectangle.Empty.
                int x = 0;
                for (int i = 0; i < Tabs.Count; i++)
                {
                    int width = TextRenderer.MeasureText(Tabs[i].Content.DockHandler.TabText, StripSkin.TextFont).Width + 12;
                    if (Tabs[i] == tab)
                    {
                        return new Rectangle(x, 0, width, Height);
                    }
                    x += width;
                }
                return Rectangle.Empty;
            }

            protected override void OnRefreshChanges()
            {
                // Bounds are recomputed on each paint, so repainting is enough after any change.
                Invalidate();
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                // Document panes use the document gradients and all other panes use the tool
                // window gradients.
                DockPaneStripGradient gradient = (Appearance == DockPane.AppearanceStyle.Document) ?
                    StripSkin.DocumentGradient : StripSkin.ToolWindowGradient;
                using (Brush brush = new SolidBrush(gradient.DockStripGradient.StartColor))
                {
                    // The background takes only the start colour of the strip gradient, drawn
                    // solid.
                    e.Graphics.FillRectangle(brush, ClientRectangle);
                }
                for (int i = 0; i < Tabs.Count; i++)
                {
                    Rectangle rect = GetTabBounds(Tabs[i]);
                    // Only the pane's active content gets the active tab gradient.
                    TabGradient tab = (Tabs[i].Content == DockPane.ActiveContent) ? gradient.ActiveTabGradient : gradient.InactiveTabGradient;
                    using (Brush brush = new LinearGradientBrush(rect, tab.StartColor, tab.EndColor, tab.LinearGradientMode))
                    {
                        e.Graphics.FillRectangle(brush, rect);
                    }
                    // Width and height are reduced by one because DrawRectangle draws one pixel
                    // past them, and this keeps the border inside the tab.
                    e.Graphics.DrawRectangle(SystemPens.ControlDark, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
                    TextRenderer.DrawText(e.Graphics, Tabs[i].Content.DockHandler.TabText, StripSkin.TextFont, rect, tab.TextColor);
                }
            }
        }
    }
}

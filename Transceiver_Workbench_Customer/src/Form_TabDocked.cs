using System;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace Transceiver_Workbench_Customer
{
    /// <summary>
    /// A document tab holding one plug-in control, filled by MainForm.LoadForm or LoadnewForm. Its
    /// persist string is the default, the type name, which MainForm.GetContentFromPersistString
    /// compares when the layout is restored.
    /// </summary>
    public class Form_TabDocked : DockContent
    {
        /// <summary>
        /// Set once the plug-in control is on the frame, so it is not loaded twice.
        /// </summary>
        public bool Bl_BeShown = false;
        public MainForm MainFrm = null;

        /// <summary>
        /// A frame not yet filled (a restored tab that was not active) is filled when its pane comes
        /// to show it, as on a tab click: under Mono the pane's IsActivatedChanged, which MainForm
        /// listens to, does not come then. Not while the main window shows its wait cursor, as at its
        /// start, which fills the shown frames itself once the driver is set up.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible && !Bl_BeShown && MainFrm != null && MainFrm.Cursor != Cursors.WaitCursor)
            {
                MainFrm.LoadUnshownForm(Pane);
            }
        }
    }
}

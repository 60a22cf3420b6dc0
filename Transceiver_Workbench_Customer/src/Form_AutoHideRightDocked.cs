using System;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace Transceiver_Workbench_Customer
{
    /// <summary>
    /// A frame docked on the right, holding the controls listed in its ini file, filled by
    /// MainForm.LoadRightForm. Its persist string is the default, the type name, which
    /// MainForm.GetContentFromPersistString compares when the layout is restored.
    /// </summary>
    public class Form_AutoHideRightDocked : DockContent
    {
        /// <summary>
        /// Set once a control is on the frame, so it is not loaded twice.
        /// </summary>
        public bool Bl_BeShown = false;
        public MainForm MainFrm = null;

        /// <summary>
        /// Filled when its pane comes to show it, as Form_TabDocked is.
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

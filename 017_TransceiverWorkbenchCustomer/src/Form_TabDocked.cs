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
    }
}

/*
 * Gives static access to the application's settings through a Settings property that returns
 * MySettings.Default.
 */
namespace FileIO.My {
    [global::Microsoft.VisualBasic.HideModuleName()]
    [global::Microsoft.VisualBasic.CompilerServices.StandardModule()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal sealed class MySettingsProperty {
        
        [global::System.ComponentModel.Design.HelpKeywordAttribute("My.Settings")]
        internal static global::FileIO.My.MySettings Settings {
            get {
                // Nothing is cached here, so each get reads MySettings.Default again.
                return global::FileIO.My.MySettings.Default;
            }
        }
    }
}

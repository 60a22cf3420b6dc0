/*
 * Wraps the native mapdef.dll library: the extern declarations bind its entry points, and the
 * MAPD_ methods call them, hand the native int result straight back and turn output buffers into
 * managed strings or arrays. A session comes first: MAPD_StartSession stores the handle it
 * receives in Int_MapDef_Hnd, that handle is passed as int_MapDefPtr to MAPD_LoadFile and to every
 * lookup and conversion, and MAPD_StopSession clears it. Only session start and file load inspect
 * the result, and they report failure through a modal message box rather than an exception; every
 * other wrapper leaves the status code for the caller to test.
 */
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;



namespace MapDef_IO
{
    public static class Cls_mapdef
    {
        #region Variables
            /// <summary>
            /// Session handle from the last successful MAPD_StartSession; 0 means no session,
            /// because MAPD_StartSession stores only nonzero results and MAPD_StopSession resets it
            /// to 0. The wrappers never read it themselves, so callers pass it back in as
            /// int_MapDefPtr.
            /// </summary>
            public static int Int_MapDef_Hnd;
            public static int Int_4x4MelrerioBaseAddr_Default = 0xDC8;
            public static int Int_12x12MelrerioBaseAddr_Default = 0xD80;
        #endregion

        #region Dll_Mapdef
            /// <summary>
            /// The native functions return an int status, but the success value differs: the
            /// wrappers below treat 0 from mapd_StartSession as failure and any nonzero value from
            /// mapd_LoadFile as failure.
            /// </summary>
            [DllImport("mapdef.dll", EntryPoint = "mapd_StartSession")]
            public extern static int mapd_StartSession(int int_null);

            [DllImport("mapdef.dll", EntryPoint = "mapd_LoadFile")]
            public extern static int mapd_LoadFile(int int_MapDefPtr, string str_FileName);

            [DllImport("mapdef.dll", EntryPoint = "mapd_StopSession")]
            public extern static int mapd_StopSession(int int_MapDefPtr);

            /// <summary>
            /// Lookups return their value through the out parameter, and the int result is a status
            /// code that the wrapper passes on unchanged.
            /// </summary>
            [DllImport("mapdef.dll", EntryPoint = "mapd_GetAddress")]
            public extern static int mapd_GetAddress(int int_MapDefPtr,
                                                     string str_MdtopName,
                                                     string str_QualEntryName,
                                                     out int int_Out);

            [DllImport("mapdef.dll", EntryPoint = "mapd_GetMsize")]
            public extern static int mapd_GetMsize(int int_MapDefPtr,
                                                   string str_MdtopName,
                                                   string str_QualEntryName,
                                                   out int int_Bytes);

            /// <summary>
            /// The native side writes the type text into the caller's char array of int_OutStringSize
            /// characters.
            /// </summary>
            [DllImport("mapdef.dll", EntryPoint = "mapd_GetType")]
            public extern static int mapd_GetType(int int_MapDefPtr,
                                                  string str_MdtopName,
                                                  string str_QualEntryName,
                                                  [Out] char[] chrArr_Out_Type,
                                                  int int_OutStringSize);

            /// <summary>
            /// Same call shape as mapd_GetAddress, with the value written to int_RMW and the status
            /// as the return.
            /// </summary>
            [DllImport("mapdef.dll", EntryPoint = "mapd_GetRdModifyWr")]
            public extern static int mapd_GetRdModifyWr(int int_MapDefPtr,
                                                        string str_MdtopName,
                                                        string str_QualEntryName,
                                                        out int int_RMW);

            /// <summary>
            /// The int_...Size argument gives the buffer length that the native side may write into
            /// the StringBuilder.
            /// </summary>
            [DllImport("mapdef.dll", EntryPoint = "mapd_CvtMfmt2Dfmt")]
            public extern static int mapd_CvtMfmt2Dfmt(int int_MapDefPtr,
                                                       string str_MdtopName,
                                                       string str_QualEntryName,
                                                       string str_MfmtData,
                                                       StringBuilder str_OutDfmtData,
                                                       int int_DfmtDataSize);

            /// <summary>
            /// As with every Cvt and Mrg function here, the caller supplies the output
            /// StringBuilder and its size; the wrappers create the builder with that size as its
            /// capacity.
            /// </summary>
            [DllImport("mapdef.dll", EntryPoint = "mapd_CvtDfmt2Enum")]
            public extern static int mapd_CvtDfmt2Enum(int int_MapDefPtr,
                                                       string str_MdtopName,
                                                       string str_QualEntryName,
                                                       string str_DfmtData,
                                                       StringBuilder str_OutEnumData,
                                                       int int_OutEnumDataSize);


            [DllImport("mapdef.dll", EntryPoint = "mapd_CvtEnum2Dfmt")]
            public extern static int mapd_CvtEnum2Dfmt(int int_MapDefPtr,
                                                       string str_MdtopName,
                                                       string str_QualEntryName,
                                                       string str_EnumData,
                                                       StringBuilder str_DfmtData,
                                                       int int_DfmtDataSize);


            [DllImport("mapdef.dll", EntryPoint = "mapd_CvtDfmt2Mfmt")]
            public extern static int mapd_CvtDfmt2Mfmt(int int_MapDefPtr,
                                                       string str_MdtopName,
                                                       string str_QualEntryName,
                                                       string str_DfmtData,
                                                       StringBuilder str_OutMfmtData,
                                                       int int_OutMfmtDataSize);

            /// <summary>
            /// This takes both the existing Mfmt data and the new Dfmt data, and returns merged
            /// Mfmt data in the StringBuilder.
            /// </summary>
            [DllImport("mapdef.dll", EntryPoint = "mapd_MrgDfmt2Mfmt")]
            public extern static int mapd_MrgDfmt2Mfmt(int int_MapDefPtr,
                                                       string str_MdtopName,
                                                       string str_QualEntryName,
                                                       string str_DfmtData,
                                                       string str_MfmtData,
                                                       StringBuilder str_OutMfmtData,
                                                       int int_OutMfmtDataSize);
        #endregion

        #region Mapdef_Warrper
            /// <summary>
            /// Calls mapd_StartSession and keeps a nonzero result as the session handle. A zero
            /// result shows an error box and leaves Int_MapDef_Hnd untouched, so a handle from an
            /// earlier start survives a failed one. The raw result is returned either way, so
            /// callers can also test it for 0.
            /// </summary>
            public static int MAPD_StartSession(int int_null)
            {
                int int_Out = mapd_StartSession(int_null);

                if (int_Out == 0)
                {
                    ErrorcodeControl("Failed to start mapdef session!");
                }
                else
                {
                    Int_MapDef_Hnd = int_Out;
                }

                return int_Out;
            }

            /// <summary>
            /// Here a nonzero result counts as failure, the opposite of MAPD_StartSession. The
            /// message box blocks until the user closes it, and the code is still returned
            /// afterwards.
            /// </summary>
            public static int MAPD_LoadFile(int int_MapDefPtr, string str_FileName)
            {
                int int_Out = mapd_LoadFile(int_MapDefPtr, str_FileName);

                if (int_Out != 0)
                {
                    ErrorcodeControl("Failed to open selected mapdef file!");
                }

                return int_Out;
            }

            public static int MAPD_StopSession(int int_MapDefPtr)
            {
                int int_Out = mapd_StopSession(int_MapDefPtr);

                // The handle is cleared whatever mapd_StopSession returns, so even a failed stop
                // leaves this class without a session handle.
                Int_MapDef_Hnd = 0;

                return int_Out;
            }

            /// <summary>
            /// Pure pass-through: int_Out receives the native address and the return is the native
            /// status, which is not checked here, so int_Out is meaningful only when the caller's
            /// status check passes.
            /// </summary>
            public static int MAPD_GetAddress(int int_MapDefPtr,
                                              string str_MdtopName,
                                              string str_QualEntryName,
                                              out int int_Out)
            {
                int int_Out_ErrorCode = mapd_GetAddress(int_MapDefPtr,
                                                        str_MdtopName,
                                                        str_QualEntryName,
                                                        out int_Out);

                return int_Out_ErrorCode;
            }

            /// <summary>
            /// Pass-through like MAPD_GetAddress; int_Bytes carries the native size result.
            /// </summary>
            public static int MAPD_GetMsize(int int_MapDefPtr,
                                            string str_MdtopName,
                                            string str_QualEntryName,
                                            out int int_Bytes)
            {
                int int_Out = mapd_GetMsize(int_MapDefPtr,
                                            str_MdtopName,
                                            str_QualEntryName,
                                            out int_Bytes);

                return int_Out;
            }

            public static int MAPD_GetType(int int_MapDefPtr,
                                           string str_MdtopName,
                                           string str_QualEntryName,
                                           out char[] chrArr_Out_Type,
                                           int int_OutStringSize)
            {
                // The array is allocated zero-filled at int_OutStringSize chars and handed back at
                // that full length, so any slots the native side does not write stay '\0' and
                // callers have to trim to the text themselves. A negative size makes this
                // allocation throw before the native call.
                chrArr_Out_Type = new char[int_OutStringSize];
                int int_Out = mapd_GetType(int_MapDefPtr,
                                           str_MdtopName,
                                           str_QualEntryName,
                                           chrArr_Out_Type,
                                           int_OutStringSize);

                return int_Out;
            }

            /// <summary>
            /// Pass-through of the read-modify-write value; the status is not checked.
            /// </summary>
            public static int MAPD_GetRdModifyWr(int int_MapDefPtr,
                                                 string str_MdtopName,
                                                 string str_QualEntryName,
                                                 out int int_RMW)
            {
                int int_Out = mapd_GetRdModifyWr(int_MapDefPtr,
                                                 str_MdtopName,
                                                 str_QualEntryName,
                                                 out int_RMW);

                return int_Out;
            }

            /// <summary>
            /// This overload takes Mfmt text and returns Dfmt text: it calls mapd_CvtMfmt2Dfmt, not
            /// mapd_GetRdModifyWr, and the compiler picks it over the other overload by its longer
            /// parameter list.
            /// </summary>
            public static int MAPD_GetRdModifyWr(int int_MapDefPtr,
                                                 string str_MdtopName,
                                                 string str_QualEntryName,
                                                 string str_MfmtData,
                                                 out string str_OutDfmtData,
                                                 int int_DfmtDataSize)
            {
                // The builder's capacity equals the size passed to the native side, so the native
                // call has that many characters to write into; the text is read back with ToString
                // only after the call returns.
                StringBuilder sb_Out = new StringBuilder(int_DfmtDataSize);
                int int_Out = mapd_CvtMfmt2Dfmt(int_MapDefPtr,
                                              str_MdtopName,
                                              str_QualEntryName,
                                              str_MfmtData,
                                              sb_Out,
                                              int_DfmtDataSize);
                str_OutDfmtData = sb_Out.ToString();
                return int_Out;
            }

            public static int MAPD_CvtDfmt2Enum(int int_MapDefPtr,
                                                string str_MdtopName,
                                                string str_QualEntryName,
                                                string str_DfmtData,
                                                out string str_OutEnumData,
                                                int int_OutEnumDataSize)
            {
                // Same buffer pattern as above: capacity and native size are the same value, and
                // the enum text is read back after the call.
                StringBuilder sb_Out = new StringBuilder(int_OutEnumDataSize);
                int int_Out = mapd_CvtDfmt2Enum(int_MapDefPtr,
                                            str_MdtopName,
                                            str_QualEntryName,
                                            str_DfmtData,
                                            sb_Out,
                                            int_OutEnumDataSize);
                str_OutEnumData = sb_Out.ToString();
                return int_Out;
            }

            public static int MAPD_CvtEnum2Dfmt(int int_MapDefPtr,
                                                string str_MdtopName,
                                                string str_QualEntryName,
                                                string str_EnumData,
                                                out string str_OutDfmtData,
                                                int int_OutDfmtDataSize)
            {
                // Same buffer pattern; the Dfmt text is read back after the call whatever the
                // status.
                StringBuilder sb_Out = new StringBuilder(int_OutDfmtDataSize);
                int int_Out = mapd_CvtEnum2Dfmt(int_MapDefPtr,
                                            str_MdtopName,
                                            str_QualEntryName,
                                            str_EnumData,
                                            sb_Out,
                                            int_OutDfmtDataSize);
                str_OutDfmtData = sb_Out.ToString();
                return int_Out;
            }

            public static int MAPD_CvtDfmt2Mfmt(int int_MapDefPtr,
                                                string str_MdtopName,
                                                string str_QualEntryName,
                                                string str_DfmtData,
                                                out string str_OutMfmtData,
                                                int int_OutMfmtDataSize)
            {
                // Same buffer pattern; the Mfmt text is read back after the call whatever the
                // status.
                StringBuilder sb_Out = new StringBuilder(int_OutMfmtDataSize);
                int int_Out = mapd_CvtDfmt2Mfmt(int_MapDefPtr,
                                               str_MdtopName,
                                               str_QualEntryName,
                                               str_DfmtData,
                                               sb_Out,
                                               int_OutMfmtDataSize);
                str_OutMfmtData = sb_Out.ToString();

                return int_Out;
            }

            /// <summary>
            /// Takes the current Mfmt text together with new Dfmt text and returns the merged Mfmt
            /// text; str_OutMfmtData is filled even when the status reports an error, so callers
            /// check the status first.
            /// </summary>
            public static int MAPD_MrgDfmt2Mfmt(int int_MapDefPtr,
                                                string str_MdtopName,
                                                string str_QualEntryName,
                                                string str_DfmtData,
                                                string str_MfmtData,
                                                out string str_OutMfmtData,
                                                int int_OutMfmtDataSize)
            {
                // Same buffer pattern as the conversions, sized by int_OutMfmtDataSize.
                StringBuilder sb_Out = new StringBuilder(int_OutMfmtDataSize);
                int int_Out = mapd_MrgDfmt2Mfmt(int_MapDefPtr,
                                                str_MdtopName,
                                                str_QualEntryName,
                                                str_DfmtData,
                                                str_MfmtData,
                                                sb_Out,
                                                int_OutMfmtDataSize);
                str_OutMfmtData = sb_Out.ToString();

                return int_Out;
            }

        #endregion

            static void ErrorcodeControl(string message)
            {
                // Shows a modal OK box with an information icon; it blocks the calling thread
                // until the user closes it, and it is the only error report this class makes.
                MessageBox.Show(message, "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            }
    }
}

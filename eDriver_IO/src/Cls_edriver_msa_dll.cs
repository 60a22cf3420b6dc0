/*
 * Exposes the exports of the native msa library to managed code and wraps most of them in helpers
 * that allocate the output buffers. Each wrapper creates byte arrays of the lengths the caller
 * passes and hands them to the matching extern. It then returns those arrays through out
 * parameters, next to the integer status from the native side. The library is loaded by file name
 * on the first call to any import, so it must be findable on the process's DLL search path. The
 * class stores nothing between calls, so any required call order is set by the native library, not
 * here.
 */
using System.Runtime.InteropServices;

namespace eDriver_IO
{
    public static class Cls_edriver_msa_dll
    {
        /// <summary>
        /// Every DllImport in this class uses this constant, so changing it retargets all of them
        /// at once.
        /// </summary>
        private const string dllPath = "edriver_msa_dll.dll";
        /// <summary>
        /// No CallingConvention is given, so the platform default applies; only the callback
        /// registration further down declares Cdecl.
        /// </summary>
        [DllImport(dllPath, EntryPoint = "dll_edriver_eqm_eye_contour_ini")]
        public static extern int edriver_eqm_eye_contour_ini(int num, byte[] eqm_eye_contour_ini, byte[] error);

        /// <summary>
        /// data and error are blittable byte arrays that are pinned for the call, so bytes the
        /// native side writes into them are visible after it returns.
        /// </summary>
        [DllImport(dllPath, EntryPoint = "dll_edriver_eqm_eye_contour")]
        public static extern int edriver_eqm_eye_contour(int i2c, int comm_frame, int x_point, int y_min, int y_max, byte[] data, byte[] error);

        /// <summary>
        /// The wrapper Edriver_MSA_Config always passes a 50-byte pro buffer here.
        /// </summary>
        [DllImport(dllPath, EntryPoint = "dll_edriver_msa_config")]
        public static extern int edriver_msa_config(byte[] pro, byte[] error);

        /// <summary>
        /// dom_msa, dom_value, module_info and get_control_alrm share one shape: the wrappers pass
        /// ini through as given and hand back data and error as outputs.
        /// </summary>
        [DllImport(dllPath, EntryPoint = "dll_edriver_dom_msa")]
        public static extern int edriver_dom_msa(int i2c_addr, int communication_frame, int num, byte[] ini, byte[] data, byte[] error);

        [DllImport(dllPath, EntryPoint = "dll_edriver_dom_value")]
        public static extern int edriver_dom_value(int i2c_addr, int communication_frame, int num, byte[] ini, byte[] data, byte[] error);

        [DllImport(dllPath, EntryPoint = "dll_edriver_msa_module_info")]
        public static extern int edriver_msa_module_info(int i2c_addr, int communication_frame, int num, byte[] ini, byte[] data, byte[] error);

        [DllImport(dllPath, EntryPoint = "dll_edriver_msa_get_control_alrm")]
        public static extern int edriver_msa_get_control_alrm(int i2c_addr, int communication_frame, int num, byte[] ini, byte[] data, byte[] error);

        /// <summary>
        /// Write form of get_control_alrm: an int value takes the place of the data buffer, so only
        /// error is returned.
        /// </summary>
        [DllImport(dllPath, EntryPoint = "dll_edriver_msa_set_control_alrm")]
        public static extern int edriver_msa_set_control_alrm(int i2c_addr, int communication_frame, int num, int value, byte[] ini, byte[] error);

        /// <summary>
        /// Takes pattern_value as an int, while edriver_get_prbs_pattern below receives a byte
        /// array in that position instead.
        /// </summary>
        [DllImport(dllPath, EntryPoint = "dll_edriver_set_prbs_pattern")]
        public static extern int edriver_set_prbs_pattern(int i2c_addr, int communication_frame, int addr, int msbit, int bit_count, int pattern_value, byte[] error);

        [DllImport(dllPath, EntryPoint = "dll_edriver_get_prbs_pattern")]
        public static extern int edriver_get_prbs_pattern(int i2c_addr, int communication_frame, int addr, int msbit, int bit_count, byte[] pattern_value, byte[] error);

        [DllImport(dllPath, EntryPoint = "dll_edriver_en_prbs")]
        public static extern int edriver_en_prbs(int i2c_addr, int communication_frame, int addr, int msbit, int bit_count, int pattern_value, byte[] error);

        [DllImport(dllPath, EntryPoint = "dll_edriver_get_en_prbs")]
        public static extern int edriver_get_en_prbs(int i2c_addr, int communication_frame, int addr, int msbit, int bit_count, byte[] prbs_en_value, byte[] error);

        [DllImport(dllPath, EntryPoint = "dll_edriver_prbs_ini")]
        public static extern int edriver_prbs_ini(int num, byte[] prbs_ini, byte[] error);

        [DllImport(dllPath, EntryPoint = "dll_edriver_get_prbs_bit_count")]
        public static extern int edriver_get_prbs_bit_count(int i2c_addr, int communication_frame, byte[] data, byte[] error);

        [DllImport(dllPath, EntryPoint = "dll_edriver_get_prbs_error_count")]
        public static extern int edriver_get_prbs_error_count(int i2c_addr, int communication_frame, byte[] data, byte[] error);

        [DllImport(dllPath, EntryPoint = "dll_edriver_get_prbs_ber")]
        public static extern int edriver_get_prbs_ber(int i2c_addr, int communication_frame, byte[] data, byte[] error);

        /// <summary>
        /// Bound under the short name version; the public wrapper Version forwards to it.
        /// </summary>
        [DllImport(dllPath, EntryPoint = "dll_edriver_msa_version")]
        public static extern int version(byte[] buf);

        [DllImport(dllPath, EntryPoint = "dll_edriver_msa_eui_usb_select_en")]
        public static extern int edriver_msa_eui_usb_select_en(int usb_address, byte[] error);

        /// <summary>
        /// The wrapper Edriver_Msa_Eui_Usb_Ini passes num as an output buffer sized by
        /// numberlength.
        /// </summary>
        [DllImport(dllPath, EntryPoint = "dll_edriver_msa_eui_usb_ini")]
        public static extern int edriver_msa_eui_usb_ini(byte[] num, byte[] error);

        /// <summary>
        /// The managed name drops the trailing i of the export dll_edriver_msa_checksum_cali;
        /// search for the export name when tracing native calls.
        /// </summary>
        [DllImport(dllPath, EntryPoint = "dll_edriver_msa_checksum_cali")]
        public static extern int edriver_msa_checksum_cal(int i2c_addr, int comm_frame, int addr_ini, int addr_end, int data_format, byte[] data, byte[] error);

        /// <summary>
        /// Second binding to the same export as edriver_eqm_eye_contour_ini; Edriver_EQM_Ini calls
        /// this one, Edriver_EQM_Eye_Contour_Ini the other.
        /// </summary>
        [DllImport(dllPath, EntryPoint = "dll_edriver_eqm_eye_contour_ini")]
        public static extern int dll_edriver_eqm_eye_contour_ini(int num, byte[] eqm_eye_contour_ini, byte[] error);

        /// <summary>
        /// Binds the same export as edriver_eqm_eye_contour but passes an extra step argument
        /// before data; Edriver_EQM uses this form and Edriver_EQM_Eye_Contour uses the one without
        /// step.
        /// </summary>
        [DllImport(dllPath, EntryPoint = "dll_edriver_eqm_eye_contour")]
        public static extern int dll_edriver_eqm_eye_contour(int i2c_addr, int communication_frame, int x_point, int y_min, int y_max, int step, byte[] data, byte[] error);

        /// <summary>
        /// Cdecl is declared only on this import. bool is marshaled as a 4-byte Win32 BOOL by
        /// default. The caller must keep the delegate instance referenced for as long as native
        /// code may invoke it, because passing it here does not stop the garbage collector from
        /// collecting it.
        /// </summary>
        [DllImport(dllPath, EntryPoint = "edriver_msa_api_callback", CallingConvention = CallingConvention.Cdecl)]
        public static extern int edriver_msa_api_callback(bool callback_en, Cls_Common.CallbackDelegate t);

        /// <summary>
        /// Pattern followed by the wrappers below: allocate error at errorlength, call the extern,
        /// then publish the buffer through the out parameter. A negative errorlength throws
        /// OverflowException before the native call. The length must cover whatever the native side
        /// writes, since the extern receives no length.
        /// </summary>
        public static int Edriver_EQM_Eye_Contour_Ini(int num, byte[] eqm_eye_contour_ini, out byte[] error, int errorlength)
        {
            byte[] error1 = new byte[errorlength];
            int status = edriver_eqm_eye_contour_ini(num, eqm_eye_contour_ini, error1);
            error = error1;
            return status;
        }

        /// <summary>
        /// Example: datalength 100 and errorlength 64 yield a 100-byte data array and a 64-byte
        /// error array, both returned whatever the status says.
        /// </summary>
        public static int Edriver_EQM_Eye_Contour(int i2c, int comm_frame, int x_point, int y_min, int y_max, out byte[] data, int datalength, out byte[] error, int errorlength)
        {
            byte[] data1 = new byte[datalength];
            byte[] error1 = new byte[errorlength];
            int status = edriver_eqm_eye_contour(i2c, comm_frame, x_point, y_min, y_max, data1, error1);
            data = data1;
            error = error1;
            return status;
        }

        public static int Edriver_MSA_Config(out byte[] error, int errorlength)
        {
            // pro stays local to this method, so only status and error reach the caller.
            byte[] pro = new byte[50];
            byte[] error1 = new byte[errorlength];
            int status = edriver_msa_config(pro, error1);
            error = error1;
            return status;
        }

        /// <summary>
        /// num and ini are forwarded as given; getdata is sized only by datalength, not by num.
        /// </summary>
        public static int Edriver_DOM_MSA(int i2c_addr, int communication_frame, int num, byte[] ini, out byte[] getdata, int datalength, out byte[] error, int errorlength)
        {
            byte[] getdata1 = new byte[datalength];
            byte[] error1 = new byte[errorlength];
            int status = edriver_dom_msa(i2c_addr, communication_frame, num, ini, getdata1, error1);
            getdata = getdata1;
            error = error1;
            return status;
        }

        public static int Edriver_DOM_Value(int i2c_addr, int communication_frame, int num, byte[] ini, out byte[] getdata, int datalength, out byte[] error, int errorlength)
        {
            byte[] getdata1 = new byte[datalength];
            byte[] error1 = new byte[errorlength];
            int status = edriver_dom_value(i2c_addr, communication_frame, num, ini, getdata1, error1);
            getdata = getdata1;
            error = error1;
            return status;
        }

        /// <summary>
        /// Unlike the other wrappers, this one filters the error buffer by status and turns an
        /// exception into a return value.
        /// </summary>
        public static int Edriver_Msa_Module_Info(int i2c_addr, int communication_frame, int num, byte[] ini, out byte[]  getdata, int datalength, out byte[]  error, int errorlength)
        {
            // Initialized before the try so the catch block reads a defined value.
            int status = 0;
            byte[] getdata1 = new byte[datalength];
            byte[] error1 = new byte[errorlength];
            try
            {
                status = edriver_msa_module_info(i2c_addr, communication_frame, num, ini, getdata1, error1);
                getdata = getdata1;

                // On status 1 the bytes the native side wrote to error are dropped and a fresh
                // zero-filled array of errorlength is returned. Any other status returns error1 as
                // written.
                if (status == 1)
                {
                    error = new byte[errorlength];
                }
                else
                {
                    error = error1;
                }

                return status;
            }
            catch
            {
                // An exception from the native call leaves status at 0, so this path hands back
                // error1 with whatever it held. getdata still has to be assigned because out
                // parameters must be set on every exit.
                getdata = getdata1;
                if (status == 1)
                {
                    error = new byte[errorlength];
                }
                else
                {
                    error = error1;
                }

                // The exception is swallowed, so the caller sees it only as a status of 0.
                return 0;
            }
        }
                
        /// <summary>
        /// Returns data and error for every status; interpreting them is left to the caller.
        /// </summary>
        public static int Edriver_Msa_Get_Control_Alrm(int i2c_addr, int communication_frame, int num, byte[] ini, out byte[] getdata, int datalength, out byte[] error, int errorlength)
        {
            byte[] getdata1 = new byte[datalength];
            byte[] error1 = new byte[errorlength];  
            int status = edriver_msa_get_control_alrm(i2c_addr, communication_frame, num, ini, getdata1, error1);
            getdata = getdata1;
            error = error1;
            return status;
        }

        /// <summary>
        /// No data buffer exists here, so only error is allocated and returned.
        /// </summary>
        public static int Edriver_Msa_Set_Control_Alrm(int i2c_addr, int communication_frame, int num, int value, byte[] ini, out byte[] error, int errorlength)
        {
            byte[] error1 = new byte[errorlength];
            int status = edriver_msa_set_control_alrm(i2c_addr, communication_frame, num, value, ini, error1);
            error = error1;
            return status;
        }

        /// <summary>
        /// msbit, bit_count and pattern_value are forwarded as given; only error is allocated.
        /// </summary>
        public static int Edriver_Set_Prbs_Pattern(int i2c_addr, int communication_frame, int addr, int msbit, int bit_count, int pattern_value, out byte[] error, int errorlength)
        {
            byte[] error1 = new byte[errorlength];
            int status = edriver_set_prbs_pattern(i2c_addr, communication_frame, addr, msbit, bit_count, pattern_value, error1);
            error = error1;
            return status;
        }

        /// <summary>
        /// The pattern comes back as raw bytes of valuelength, not as the int the setter takes.
        /// </summary>
        public static int Edriver_Get_Prbs_Pattern(int i2c_addr, int communication_frame, int addr, int msbit, int bit_count, out byte[] pattern_value, int valuelength, out byte[] error, int errorlength)
        {
            byte[] pattern_value1 = new byte[valuelength];
            byte[] error1 = new byte[errorlength];
            int status = edriver_get_prbs_pattern(i2c_addr, communication_frame, addr, msbit, bit_count, pattern_value1, error1);
            pattern_value = pattern_value1;
            error = error1;
            return status;
        }

        /// <summary>
        /// Same shape as Edriver_Set_Prbs_Pattern: everything except error is forwarded unchanged.
        /// </summary>
        public static int Edriver_En_Prbs(int i2c_addr, int communication_frame, int addr, int msbit, int bit_count, int pattern_value, out byte[] error, int errorlength)
        {
            byte[] error1 = new byte[errorlength];
            int status = edriver_en_prbs(i2c_addr, communication_frame, addr, msbit, bit_count, pattern_value, error1);
            error = error1;
            return status;
        }

        /// <summary>
        /// The enable value comes back as a byte array of valuelength, mirroring
        /// Edriver_Get_Prbs_Pattern.
        /// </summary>
        public static int Edriver_Get_En_Prbs(int i2c_addr, int communication_frame, int addr, int msbit, int bit_count, out byte[] prbs_en_value, int valuelength, out byte[] error, int errorlength)
        {
            byte[] prbs_en_value1 = new byte[valuelength];
            byte[] error1 = new byte[errorlength];
            int status = edriver_get_en_prbs(i2c_addr, communication_frame, addr, msbit, bit_count, prbs_en_value1, error1);
            prbs_en_value = prbs_en_value1;
            error = error1;
            return status;
        }

        /// <summary>
        /// num and prbs_ini are forwarded as given; only error is allocated here.
        /// </summary>
        public static int Edriver_Prbs_Ini(int num, byte[] prbs_ini, out byte[] error, int errorlength)
        {
            byte[] error1 = new byte[errorlength];
            int status = edriver_prbs_ini(num, prbs_ini, error1);
            error = error1;
            return status;
        }

        /// <summary>
        /// The bit count arrives as raw bytes of datalength; decoding them is left to the caller.
        /// </summary>
        public static int Edriver_Get_Prbs_Bit_Count(int i2c_addr, int communication_frame, out byte[] data, int datalength, out byte[] error, int errorlength)
        {
            byte[] data1 = new byte[datalength];
            byte[] error1 = new byte[errorlength];
            int status = edriver_get_prbs_bit_count(i2c_addr, communication_frame, data1, error1);
            data = data1;
            error = error1;
            return status;
        }

        /// <summary>
        /// Same shape as Edriver_Get_Prbs_Bit_Count, reading the error count instead.
        /// </summary>
        public static int Edriver_Get_Prbs_Error_Count(int i2c_addr, int communication_frame, out byte[] data, int datalength, out byte[] error, int errorlength)
        {
            byte[] data1 = new byte[datalength];
            byte[] error1 = new byte[errorlength];
            int status = edriver_get_prbs_error_count(i2c_addr, communication_frame, data1, error1);
            data = data1;
            error = error1;
            return status;
        }

        /// <summary>
        /// Same shape again; the ber result also comes back as undecoded bytes.
        /// </summary>
        public static int Edriver_Get_Prbs_Ber(int i2c_addr, int communication_frame, out byte[] data, int datalength, out byte[] error, int errorlength)
        {
            byte[] data1 = new byte[datalength];
            byte[] error1 = new byte[errorlength];
            int status = edriver_get_prbs_ber(i2c_addr, communication_frame, data1, error1);
            data = data1;
            error = error1;
            return status;
        }

        /// <summary>
        /// Unlike the other wrappers, the caller allocates buf and must size it, because nothing
        /// here checks its length.
        /// </summary>
        public static int Version(byte[] buf)
        {
            int status = version(buf);
            return status;
        }

        /// <summary>
        /// usb_address is forwarded as given; only error is allocated here.
        /// </summary>
        public static int Edriver_Msa_Eui_Usb_Select_EN(int usb_address, out byte[] error, int errorlength)
        {
            byte[] error1 = new byte[errorlength];
            int status = edriver_msa_eui_usb_select_en(usb_address, error1);
            error = error1;
            return status;
        }

        /// <summary>
        /// numberlength sizes the number buffer that the native side writes into, and errorlength
        /// sizes error.
        /// </summary>
        public static int Edriver_Msa_Eui_Usb_Ini(out byte[] number, int numberlength, out byte[] error, int errorlength)
        {
            byte[] number1 = new byte[numberlength];
            byte[] error1 = new byte[errorlength];
            int status = edriver_msa_eui_usb_ini(number1, error1);
            number = number1;
            error = error1;
            return status;
        }

        /// <summary>
        /// addr_ini, addr_end and data_format are forwarded unchanged; the result lands in data,
        /// sized by data_length.
        /// </summary>
        public static int Edriver_MSA_Checksum_Cal(int i2c_addr, int comm_frame, int addr_ini, int addr_end, int data_format, out byte[] data, int data_length, out byte[] error, int errorlength)
        {
            byte[] data1 = new byte[data_length];
            byte[] error1 = new byte[errorlength];
            int status = edriver_msa_checksum_cal(i2c_addr, comm_frame, addr_ini, addr_end, data_format, data1, error1);
            data = data1;
            error = error1;
            return status;
        }

        /// <summary>
        /// Same export and arguments as Edriver_EQM_Eye_Contour_Ini, reached through the second
        /// binding.
        /// </summary>
        public static int Edriver_EQM_Ini(int num, byte[] eqm_eye_contour_ini, out byte[] error, int errorlength)
        {
            byte[] error1 = new byte[errorlength];
            int status = dll_edriver_eqm_eye_contour_ini(num, eqm_eye_contour_ini, error1);
            error = error1;
            return status;
        }

        /// <summary>
        /// step is forwarded to the native call, unlike in Edriver_EQM_Eye_Contour. Both buffers
        /// are allocated before the single native call, so their allocation order has no effect.
        /// </summary>
        public static int Edriver_EQM(int i2c_addr, int communication_frame, int x_point, int y_min, int y_max, int step, out byte[] data, int data_length, out byte[] error, int error_length)
        {
            byte[] error1 = new byte[error_length];
            byte[] data1 = new byte[data_length];
            int status = dll_edriver_eqm_eye_contour(i2c_addr, communication_frame, x_point, y_min, y_max, step, data1, error1);
            data = data1;
            error = error1;
            return status;
        }

    }
}

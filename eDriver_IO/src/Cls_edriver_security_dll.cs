/*
 * Exposes the exports of the native security library and wraps them so callers get freshly
 * allocated error and number buffers back alongside the native status. Each wrapper allocates
 * arrays of the lengths the caller gives, calls the matching extern and returns the arrays through
 * out parameters. The class keeps no state between calls.
 */
using System.Runtime.InteropServices;

namespace eDriver_IO
{
    public static class Cls_edriver_security_dll
    {
        private const string dllPath = "edriver_security_dll.dll";
        /// <summary>
        /// Takes only the address and the frame and fills error; the dis export below has the same
        /// signature.
        /// </summary>
        [DllImport("edriver_security_dll.dll", EntryPoint = "dll_edriver_finisar_password_en")]
        public static extern int edriver_finisar_password_en(int i2c_addr, int comm_frame, byte[] error);

        [DllImport("edriver_security_dll.dll", EntryPoint = "dll_edriver_finisar_password_dis")]
        public static extern int edriver_finisar_password_dis(int i2c_addr, int comm_frame, byte[] error);

        /// <summary>
        /// The wrapper Edriver_Security_Config always passes a 50-byte pro buffer here.
        /// </summary>
        [DllImport("edriver_security_dll.dll", EntryPoint = "dll_edriver_security_config")]
        public static extern int edriver_security_config(byte[] pro, byte[] error);

        [DllImport("edriver_security_dll.dll", EntryPoint = "dll_edriver_security_version")]
        public static extern int version(byte[] buf);

        [DllImport("edriver_security_dll.dll", EntryPoint = "dll_edriver_security_eui_usb_select_en")]
        public static extern int edriver_security_eui_usb_select_en(int usb_address, byte[] error);

        [DllImport("edriver_security_dll.dll", EntryPoint = "dll_edriver_security_eui_usb_ini")]
        public static extern int edriver_security_eui_usb_ini(byte[] num, byte[] error);

        /// <summary>
        /// Only this import declares Cdecl. The caller must keep the delegate referenced while
        /// native code may invoke it, because passing it here does not keep it alive.
        /// </summary>
        [DllImport("edriver_security_dll.dll", EntryPoint = "edriver_security_api_callback", CallingConvention = CallingConvention.Cdecl)]
        public static extern int edriver_security_api_callback(bool callback_en, Cls_Common.CallbackDelegate t);

        /// <summary>
        /// A negative errorlength throws OverflowException before the native call; the array must
        /// be large enough for whatever the native side writes.
        /// </summary>
        public static int Edriver_Finisar_Password_EN(int i2c_addr, int comm_frame, out byte[] error, int errorlength)
        {
            byte[] error1 = new byte[errorlength];
            int status = edriver_finisar_password_en(i2c_addr, comm_frame, error1);
            error = error1;
            return status;
        }

        public static int Edriver_Finisar_Password_Dis(int i2c_addr, int comm_frame, out byte[] error, int errorlength)
        {
            byte[] error1 = new byte[errorlength];
            int status = edriver_finisar_password_dis(i2c_addr, comm_frame, error1);
            error = error1;
            return status;
        }

        public static int Edriver_Security_Config(out byte[] error, int errorlength)
        {
            // pro stays local to this method, so only status and error reach the caller.
            byte[] pro = new byte[50];
            byte[] error1 = new byte[errorlength];
            int status = edriver_security_config(pro, error1);
            error = error1;
            return status;
        }

        /// <summary>
        /// The caller allocates and sizes buf; the native status is returned unchanged.
        /// </summary>
        public static int Version(byte[] buf)
        {
            int status = version(buf);
            return status;
        }

        public static int Edriver_Security_Eui_Usb_Select_EN(int usb_address, out byte[] error, int errorlength)
        {
            byte[] error1 = new byte[errorlength];
            int status = edriver_security_eui_usb_select_en(usb_address, error1);
            error = error1;
            return status;
        }

        /// <summary>
        /// numberlength sizes the buffer the native side writes into, as in the msa library's
        /// Usb_Ini wrapper.
        /// </summary>
        public static int Edriver_Security__Eui_Usb_Ini(out byte[] number, int numberlength, out byte[] error, int errorlength)
        {
            byte[] number1 = new byte[numberlength];
            byte[] error1 = new byte[errorlength];
            int status = edriver_security_eui_usb_ini(number1, error1);
            number = number1;
            error = error1;
            return status;
        }

    }
}

/*
 * Wraps native eui.dll exports for the USB board. Each public wrapper allocates zeroed output and
 * error arrays at the sizes the caller passes, hands them to its extern declaration, then returns
 * them through out parameters along with the native status, unchecked. The native side receives
 * only array pointers, never lengths, so each length argument must cover the most bytes that
 * export writes. The managed code keeps no state of its own between calls.
 */
using System.Runtime.InteropServices;

namespace eDriver_IO
{
    /// <summary>
    /// P/Invoke layer over eui.dll for the USB board: configuration, enumeration, selection,
    /// verification and reset. The same buffer rules apply as in the other wrapper classes.
    /// </summary>
    public static class Cls_eui
    {
        /// <summary>
        /// The name is resolved on the first call. A missing DLL or export then throws, and no
        /// wrapper here catches it.
        /// </summary>
        private const string dllPath = "eui.dll";

        [DllImport(dllPath, EntryPoint = "dll_eui_config")]
        public static extern int eui_config(byte[] error);

        [DllImport(dllPath, EntryPoint = "dll_eui_usb_ini")]
        public static extern int eui_usb_ini(byte[] num, byte[] error);

        [DllImport(dllPath, EntryPoint = "dll_eui_usb_devices")]
        public static extern int eui_usb_devices(byte[] device_information, byte[] error);

        [DllImport(dllPath, EntryPoint = "dll_eui_usb_select_en")]
        public static extern int eui_usb_select_en(int usb_address, byte[] error);

        [DllImport(dllPath, EntryPoint = "dll_eui_usb_verify")]
        public static extern int eui_usb_verify(int usb_address, byte[] error);

        [DllImport(dllPath, EntryPoint = "dll_eui_usb_reset")]
        public static extern int eui_usb_reset(int usb_address, byte[] error);

        [DllImport(dllPath, EntryPoint = "dll_eui_driver_version")]
        public static extern int version(byte[] buf);

        public static int Eui_Config(out byte[] error, int errorlength)
        {
            // The new array starts zeroed, so any byte the native call does not write reads back
            // as zero.
            byte[] error1 = new byte[errorlength];
            int status = eui_config(error1);
            error = error1;
            return status;
        }

        public static int Eui_Usb_Ini(out byte[] number, int numberlength, out byte[] error, int errorlength)
        {
            byte[] number1 = new byte[numberlength];
            byte[] error1 = new byte[errorlength];
            // Both arrays come back at their full requested sizes. With numberlength 4, number is
            // always a 4-byte array, even if fewer bytes were written.
            int status = eui_usb_ini(number1, error1);
            number = number1;
            error = error1;
            return status;
        }

        /// <summary>
        /// device_info_length must cover every device record the native call writes. The buffer is
        /// returned at full size, not trimmed to what was used.
        /// </summary>
        public static int Eui_Usb_Devices(out byte[] device_information, int device_info_length, out byte[] error, int errorlength)
        {
            byte[] device_information1 = new byte[device_info_length];
            byte[] error1 = new byte[errorlength];
            // The status is returned unchanged. Callers must check it before reading
            // device_information.
            int status = eui_usb_devices(device_information1, error1);
            device_information = device_information1;
            error = error1;
            return status;
        }

        public static int Eui_Usb_Select_EN(int usb_address, out byte[] error, int errorlength)
        {
            byte[] error1 = new byte[errorlength];
            // usb_address goes to the native call unchanged, with no range check. The same holds
            // for Verify and Reset.
            int status = eui_usb_select_en(usb_address, error1);
            error = error1;
            return status;
        }

        public static int Eui_Usb_Verify(int usb_address, out byte[] error, int errorlength)
        {
            byte[] error1 = new byte[errorlength];
            int status = eui_usb_verify(usb_address, error1);
            error = error1;
            return status;
        }

        public static int Eui_Usb_Reset(int usb_address, out byte[] error, int errorlength)
        {
            byte[] error1 = new byte[errorlength];
            // error is returned whatever the status, so callers inspect it only when the status
            // signals a problem.
            int status = eui_usb_reset(usb_address, error1);
            error = error1;
            return status;
        }
        /// <summary>
        /// Unlike the Version methods in the other classes, this one allocates the buffer itself
        /// from datalength.
        /// </summary>
        public static int Version(out byte[] getdata, int datalength)
        {
            byte[] getdata1 = new byte[datalength];
            // getdata1 goes to native code without its length, so datalength must cover the whole
            // version text.
            int status = version(getdata1);
            getdata = getdata1;
            return status;
        }
    }
}

/*
 * Makes the firmware functions of edriver_fw_dll.dll callable from managed code, with each extern
 * binding one native export and a PascalCase static method wrapping it. Most wrappers create fresh
 * zero-filled byte arrays at lengths the caller chooses and pass them to the native call. They
 * then return those arrays through out parameters, so no buffer is ever shared between calls.
 * Every wrapper returns the native int unchanged and adds no validation or state of its own.
 */
using System.Runtime.InteropServices;

namespace eDriver_IO
{
    /// <summary>
    /// Keeps no fields besides the library name, so any state or call order linking these functions
    /// lives inside the native library rather than here.
    /// </summary>
    public static class Cls_edriver_fw_dll
    {
        //  edriver_fw_dll.dll
        private const string dllPath = "edriver_fw_dll.dll";

        //  edriver_fw_test
        [DllImport(dllPath, EntryPoint = "dll_edriver_fw_test")]
        public static extern int edriver_fw_test(int num);

        //  edriver_fw_config
        [DllImport(dllPath, EntryPoint = "dll_edriver_fw_config")]
        public static extern int edriver_fw_config(byte[] pro, byte[] error);

        //  edriver_fw_ini
        [DllImport(dllPath, EntryPoint = "dll_edriver_fw_ini")]
        public static extern int edriver_fw_ini();

        //  edriver_fw_version
        [DllImport(dllPath, EntryPoint = "dll_edriver_fw_version")]
        public static extern int edriver_fw_version(byte[] buf);

        //  edriver_fw_bootloader_ini
        [DllImport(dllPath, EntryPoint = "dll_edriver_fw_bootloader_ini")]
        public static extern int edriver_fw_bootloader_ini(int index, byte[] data, byte[] error);

        //  edriver_fw_bootloader_en
        [DllImport(dllPath, EntryPoint = "dll_edriver_fw_bootloader_en")]
        public static extern int edriver_fw_bootloader_en(int i2c_addr, int comm_frame, int mem_addr, int data_length, int data_format, int msb, int bit_count, int delay, byte[] data, byte[] error);

        //  edriver_fw_bootloader_info
        [DllImport(dllPath, EntryPoint = "dll_edriver_fw_bootloader_info")]
        public static extern int edriver_fw_bootloader_info(int i2c_addr, int comm_frame, int delay, byte[] data, byte[] error);

        //  edriver_fw_bootloader_update
        [DllImport(dllPath, EntryPoint = "dll_edriver_fw_bootloader_update")]
        public static extern int edriver_fw_bootloader_update(int i2c_addr, int comm_frame, int delay, byte[] data_type, byte[] file_name, byte[] error);

        //  Edriver_Fw_Eui_Usb_Ini
        [DllImport(dllPath, EntryPoint = "dll_edriver_fw_eui_usb_ini")]
        public static extern int edriver_fw_eui_usb_ini(byte[] num, byte[] error);

        //  Edriver_Fw_Eui_Usb_Select_EN
        [DllImport(dllPath, EntryPoint = "dll_edriver_fw_eui_usb_select_en")]
        public static extern int edriver_fw_eui_usb_select_en(int usb_address, byte[] error);

        //  Edriver_Fw_Api_Callback
        [DllImport(dllPath, EntryPoint = "edriver_fw_api_callback", CallingConvention = CallingConvention.Cdecl)]
        public static extern int edriver_fw_api_callback(bool callback_en, Cls_Common.CallbackDelegate t);

        //  Edriver_Fw_Test
        public static int Edriver_Fw_Test(int num)
        {
            int length = Cls_edriver_fw_dll.edriver_fw_test(num);
            return length;
        }

        //  Edriver_Fw_Config
        public static int Edriver_Fw_Config(out byte[] error, int errorlength)
        {
            // pro is a 50-byte array made on each call and not handed back, so anything the native
            // config writes into it is not visible to the caller.
            byte[] pro = new byte[50];
            // The native side gets only the array's address, not errorlength, so the buffer must
            // be at least as long as anything the library writes. An errorlength of zero gives an
            // empty array, and a negative one throws OverflowException before native code runs.
            byte[] _error = new byte[errorlength];
            // byte[] is blittable, so the marshaller pins it for the call and native writes land
            // directly in _error rather than in a copy.
            int length = Cls_edriver_fw_dll.edriver_fw_config(pro, _error);
            // Out parameters are assigned only after the native call returns. If the call throws,
            // for example DllNotFoundException or EntryPointNotFoundException on first use,
            // nothing is returned.
            error = _error;
            return length;
        }

        //  Edriver_Fw_Ini
        public static int Edriver_Fw_Ini()
        {
            int length=Cls_edriver_fw_dll.edriver_fw_ini();
            return length;
        }
        
        //  Edriver_Fw_Version
        public static int Edriver_Fw_Version(byte[] buf)
        {
            // buf is the caller's array and is not allocated here, so the caller decides its size
            // and reads the result from it afterwards.
            int length = Cls_edriver_fw_dll.edriver_fw_version(buf);
            return length;
        }

        //  Edriver_Fw_BootLoader_Ini
        public static int Edriver_Fw_BootLoader_Ini(int index, byte[] data, out byte[] error, int errorlength)
        {
            byte[] _error = new byte[errorlength];
            // data is the caller's own array and is pinned for the call, so any bytes the native
            // side writes into it are seen by the caller.
            int length = Cls_edriver_fw_dll.edriver_fw_bootloader_ini(index, data, _error);
            error = _error;
            return length;
        }

        //  Edriver_Fw_BootLoader_En
        public static int Edriver_Fw_BootLoader_En(int i2c_addr, int comm_frame, int mem_addr, int data_length, int data_format, int msb, int bit_count, int delay, byte[] data, out byte[] error, int errorlength)
        {
            int length = 0;
            byte[] _error = new byte[errorlength];
            length = Cls_edriver_fw_dll.edriver_fw_bootloader_en(i2c_addr, comm_frame, mem_addr, data_length, data_format, msb, bit_count, delay, data, _error);
            error = _error;
            return length;
        }

        //  Edriver_Fw_Bootloader_Info
        public static int Edriver_Fw_Bootloader_Info(int i2c_addr, int comm_frame, int delay, out byte[] data, int datalength, out byte[] error, int errorlength)
        {
            int length = 0;
            byte[] _data = new byte[datalength];
            byte[] _error = new byte[errorlength];
            // Both buffers are sized by the caller; for example, datalength 256 and errorlength
            // 128 give zero-filled arrays of 256 and 128 bytes.
            length = Cls_edriver_fw_dll.edriver_fw_bootloader_info(i2c_addr, comm_frame, delay, _data, _error);
            error = _error;
            data = _data;
            return length;
        }

        //  Edriver_Fw_Bootloader_Update
        public static int Edriver_Fw_Bootloader_Update(int i2c_addr, int comm_frame, int delay, byte[] data_type, byte[] file_name, out byte[] error, int errorlength)
        {
            int length = 0;
            byte[] _error = new byte[errorlength];
            // data_type and file_name go in exactly as given, with no terminator or encoding
            // added, so anything the native side needs must already be in the bytes.
            length = Cls_edriver_fw_dll.edriver_fw_bootloader_update(i2c_addr, comm_frame, delay, data_type, file_name, _error);
            error = _error;
            return length;
        }

        //  Edriver_Fw_Eui_Usb_Ini
        public static int Edriver_Fw_Eui_Usb_Ini(out byte[] number, int numberlength, out byte[] error, int errorlength)
        {
            int length = 0;
            byte[] _number = new byte[numberlength];
            byte[] _error = new byte[errorlength];
            length = Cls_edriver_fw_dll.edriver_fw_eui_usb_ini(_number, _error);
            number = _number;
            error = _error;
            return length;
        }

        //  Edriver_Fw_Eui_Usb_Select_EN
        public static int Edriver_Fw_Eui_Usb_Select_EN(int usb_address, out byte[] error, int errorlength)
        {
            int length = 0;
            byte[] _error = new byte[errorlength];
            length = Cls_edriver_fw_dll.edriver_fw_eui_usb_select_en(usb_address, _error);
            error = _error;
            return length;
        }
    }
}

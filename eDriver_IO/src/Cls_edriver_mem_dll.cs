/*
 * Makes the memory functions of edriver_mem_dll.dll callable from managed code by pairing each
 * native export with a wrapper. Apart from Test and Version, every wrapper makes zero-filled
 * output arrays at caller-given lengths and passes them to native code. It then returns them
 * through out parameters together with the unchanged int result. Reads, writes, file transfers,
 * MSA conversions, USB selection and the GPIO write all follow this path, and nothing is kept
 * between calls.
 */
using System;
using System.Runtime.InteropServices;

namespace eDriver_IO
{
    /// <summary>
    /// The lowercase externs are public as well, so callers can bypass the wrappers and supply
    /// their own buffers directly.
    /// </summary>
    public static class Cls_edriver_mem_dll
    {
        //  edriver_mem_dll.dll
        private const string dllPath = "edriver_mem_dll.dll";

        //  Edriver_Load_EEPROM_From_File
        [DllImport(dllPath, EntryPoint = "dll_edriver_load_eeprom_from_file")]
        public static extern int edriver_load_eeprom_from_file(int i2c_addr, int comm_frame, int delay, int num, byte[] ini, byte[] filepath, byte[] error);

        //  edriver_mem_config
        [DllImport(dllPath, EntryPoint = "dll_edriver_mem_config")]
        public static extern int edriver_mem_config(byte[] pro, byte[] error);

        //  Edriver_Mem_Copy_To_File
        [DllImport(dllPath, EntryPoint = "dll_edriver_mem_copy_to_file")]
        public static extern int edriver_mem_copy_to_file(int i2c_addr, int comm_frame, int dalay, int table_num, byte[] table_ini, byte[] file_name, byte[] error);

        //  edriver_mem_read
        [DllImport(dllPath, EntryPoint = "dll_edriver_mem_read")]
        public static extern int edriver_mem_read(int i2c_addr, int comm_frame, int mem_addr, int data_length, int data_format, int msb, int bitcount, int dalay, byte[] data, byte[] error);

        //  edriver_mem_test
        [DllImport(dllPath, EntryPoint = "dll_edriver_mem_test")]
        public static extern int test(int num);

        //  edriver_mem_version
        [DllImport(dllPath, EntryPoint = "dll_edriver_mem_version")]
        public static extern int version(byte[] buf);

        //  edriver_mem_write
        [DllImport(dllPath, EntryPoint = "dll_edriver_mem_write")]
        public static extern int edriver_mem_write(int i2c_addr, int comm_frame, int mem_addr, int data_length, int data_format, int msb, int bitcount, int dalay, byte[] data, byte[] error);

        //  edriver_msa_convert
        [DllImport(dllPath, EntryPoint = "dll_edriver_msa_convert")]
        public static extern int edriver_msa_convert(byte[] format, byte[] msadata, byte[] hexdata, byte[] error);

        //  edriver_msa_format
        [DllImport(dllPath, EntryPoint = "dll_edriver_msa_format")]
        public static extern int edriver_msa_format(byte[] format, byte[] hexdata, byte[] msadata, byte[] error);

        //  Edriver_Mem_Eui_Usb_Select_EN
        [DllImport(dllPath, EntryPoint = "dll_edriver_mem_eui_usb_select_en")]
        public static extern int edriver_mem_eui_usb_select_en(int usb_address, byte[] error);

        //  Edriver_Mem_Eui_Usb_Ini
        [DllImport(dllPath, EntryPoint = "dll_edriver_mem_eui_usb_ini")]
        public static extern int edriver_mem_eui_usb_ini(byte[] num, byte[] error);

        //  Edriver_Mem_Cfp_Gpio_Write
        [DllImport(dllPath, EntryPoint = "dll_edriver_mem_cfp_gpio_write")]
        public static extern int edriver_mem_cfp_gpio_write(byte[] gpio_name, byte[] gpio_status, byte[] error);

        //  Edriver_Mem_Api_Callback
        [DllImport(dllPath, EntryPoint = "edriver_mem_api_callback", CallingConvention = CallingConvention.Cdecl)]
        public static extern int edriver_mem_api_callback(bool callback_en, Cls_Common.CallbackDelegate t);

        //  Edriver_Load_EEPROM_From_File
        public static int Edriver_Load_EEPROM_From_File(int i2c_addr, int comm_frame, int delay, int num, byte[] ini, byte[] filepath,out byte[] error,int errorlength)
        {
            // ini and filepath are the caller's arrays and are passed unchanged; only the error
            // buffer is created here, sized by errorlength.
            byte[] _error = new byte[errorlength];
            int length = Cls_edriver_mem_dll.edriver_load_eeprom_from_file(i2c_addr, comm_frame, delay, num, ini, filepath, _error);
            error = _error;
            return length;
        }

        //  Edriver_Mem_Config
        public static int Edriver_Mem_Config(out byte[] error, int errorlength)
        {
            // pro is a fresh 50-byte array that is not returned, so whatever the native config
            // places in it stays inside this call.
            byte[] pro = new byte[50];
            byte[] _error = new byte[errorlength];
            int length = Cls_edriver_mem_dll.edriver_mem_config(pro, _error);
            error = _error;
            return length;
        }

        //  Edriver_Mem_Copy_To_File
        public static int Edriver_Mem_Copy_To_File(int i2c_addr, int comm_frame, int dalay, int table_num, byte[] table_ini, byte[] file_name, out byte[] error,int errorlength)
        {
            byte[] _error = new byte[errorlength];
            // table_num is forwarded as an int and is not compared with table_ini.Length.
            int length = Cls_edriver_mem_dll.edriver_mem_copy_to_file(i2c_addr, comm_frame, dalay, table_num, table_ini, file_name,_error);
            error = _error;
            return length;
        }

        //  Edriver_Mem_Read
        public static int Edriver_Mem_Read(int i2c_addr, int comm_frame, int mem_addr, int data_length, int data_format, int msb, int bitcount, int dalay, out byte[] getdata,int datalength, out byte[] error,int errorlength)
        {
            // datalength sizes the receive buffer and is separate from data_length, which goes to
            // the native read. For example, data_length 16 with datalength 8 hands native code an
            // 8-byte array, since the native side is told nothing about the array's size.
            byte[] _getdata = new byte[datalength];
            byte[] _error = new byte[errorlength];
            int length = 0;
            // This unqualified call resolves to this class's edriver_mem_read extern.
            length = edriver_mem_read(i2c_addr, comm_frame, mem_addr, data_length, data_format, msb, bitcount, dalay, _getdata, _error);
            getdata = _getdata;
            error = _error;
            return length;
        }

        //  Edriver_Mem_Read_NVR
        public static int Edriver_Mem_Read_NVR(int i2c_addr, int comm_frame, int mem_addr, int data_length, int data_format, int msb, int bitcount, int dalay, out byte[] getdata, int datalength, out byte[] error, int errorlength)
        {
            byte[] _getdata = new byte[datalength];
            byte[] _error = new byte[errorlength];
            int length = 0;
            // Uses the same extern with the same arguments as Edriver_Mem_Read, so the two
            // wrappers give the same result for the same input.
            length = edriver_mem_read(i2c_addr, comm_frame, mem_addr, data_length, data_format, msb, bitcount, dalay, _getdata, _error);
            getdata = _getdata;
            error = _error;
            return length;
        }

        //  Test
        public static int Test(int num)
        {
            // test and version are the externs behind Test and Version; only the letter case of
            // the names differs.
            int length = Cls_edriver_mem_dll.test(num);
            return length;
        }

        //  Version
        public static int Version(byte[] buf)
        {
            // buf belongs to the caller and is not allocated here, so its size is entirely the
            // caller's choice.
            int length = Cls_edriver_mem_dll.version(buf);
            return length;
        }

        //  Edriver_Mem_Write
        public static int Edriver_Mem_Write(int i2c_addr, int comm_frame, int mem_addr, int data_length, int data_format, int msb, int bitcount, int dalay, byte[] data, out byte[] error,int errorlength)
        {
            byte[] _error = new byte[errorlength];
            // data is passed without copying, and its length is not checked against data_length,
            // which the native write receives separately.
            int length = Cls_edriver_mem_dll.edriver_mem_write(i2c_addr, comm_frame, mem_addr, data_length, data_format, msb, bitcount, dalay, data, _error);
            error = _error;
            return length;
        }

        //  Edriver_MSA_Convert
        public static int Edriver_MSA_Convert(byte[] format, byte[] msadata, out byte[] gethexdata, int datalength, out byte[] error, int errorlength)
        {
            byte[] _gethexdata = new byte[datalength];
            byte[] _error = new byte[errorlength];
            // msadata goes in and _gethexdata comes out. Edriver_MSA_Format below takes the same
            // format with hexdata in and msadata out, so the two calls mirror each other.
            int length = Cls_edriver_mem_dll.edriver_msa_convert(format, msadata, _gethexdata, _error);
            gethexdata = _gethexdata;
            error = _error;
            return length;
        }

        //  Edriver_MSA_Format
        public static int Edriver_MSA_Format(byte[] format, byte[] hexdata, out byte[] getmsadata, int datalength, out byte[] error, int errorlength)
        {
            byte[] _getmsadata = new byte[datalength];
            byte[] _error = new byte[errorlength];
            int length = Cls_edriver_mem_dll.edriver_msa_format(format, hexdata, _getmsadata, _error);
            getmsadata = _getmsadata;
            error = _error;
            return length;
        }

        //  Edriver_Mem_Eui_Usb_Select_EN
        public static int Edriver_Mem_Eui_Usb_Select_EN(int usb_address, out byte[] error, int errorlength)
        {
            byte[] _error = new byte[errorlength];
            int length = Cls_edriver_mem_dll.edriver_mem_eui_usb_select_en(usb_address, _error);
            error = _error;
            return length;
        }

        //  Edriver_Mem_Eui_Usb_Ini
        public static int Edriver_Mem_Eui_Usb_Ini(out byte[] number, int numberlength, out byte[] error,int errorlength)
        {
            byte[] _number = new byte[numberlength];
            byte[] _error = new byte[errorlength];
            // _number and _error are sized independently by numberlength and errorlength, for
            // example 32 and 128, and both are returned regardless of the int result.
            int length = Cls_edriver_mem_dll.edriver_mem_eui_usb_ini(_number, _error);
            number = _number;
            error = _error;
            return length;
        }

        //  Edriver_Mem_Cfp_Gpio_Write
        public static int Edriver_Mem_Cfp_Gpio_Write(byte[] gpio_name, byte[] gpio_status, out byte[] error, int errorLength)
        {
            byte[] _error = new byte[errorLength];
            // gpio_name and gpio_status are sent as given; the wrapper adds no terminator or
            // encoding.
            int length = Cls_edriver_mem_dll.edriver_mem_cfp_gpio_write(gpio_name, gpio_status, _error);
            error = _error;
            return length;
        }
    }
}

/*
 * Makes the bus-level functions of edriverdll.dll callable from managed code: I2C, MDIO and FSB
 * reads and writes, connection and library version queries, USB selection and address-width setup.
 * Each extern binds one native export, and a static wrapper allocates zero-filled output arrays at
 * caller-given lengths. The wrapper passes those arrays to native code and returns them through
 * out parameters along with the unchanged int result. No state is kept here, so any link between
 * calls, such as the address setting, lives in the native library.
 */
using System;
using System.Runtime.InteropServices;

namespace eDriver_IO
{
    /// <summary>
    /// The lowercase externs are public, so callers may skip the wrappers and pass their own
    /// buffers.
    /// </summary>
    public static class Cls_edriverdll
    {
        //  edriverdll.dll
        private const string dllPath = "edriverdll.dll";

        //  config
        [DllImport(dllPath, EntryPoint = "dll_edriver_config")]
        public static extern int edriver_config(byte[] pro, byte[] error);

        //  eDriver_Conn_Version
        [DllImport(dllPath, EntryPoint = "dll_edriver_conn_version")]
        public static extern int edriver_conn_version(byte[] data, byte[] error);

        //  eDriver_I2C_Read
        [DllImport(dllPath, EntryPoint = "dll_edriver_i2c_read")]
        public static extern int i2c_read(int device, int address, int num, int delay, byte[] buf, byte[] error);

        //  eDriver_I2C_Write
        [DllImport(dllPath, EntryPoint = "dll_edriver_i2c_write")]
        public static extern int i2c_write(int device, int address, int num, int delay, byte[] data, byte[] error);

        //  eDriver_MDIO_Read
        [DllImport(dllPath, EntryPoint = "dll_edriver_mdio_read")]
        public static extern int mdio_read(int port, int device, int address, byte[] data, byte[] error);

        //  eDriver_MDIO_Read_INC
        [DllImport(dllPath, EntryPoint = "dll_edriver_mdio_read_inc")]
        public static extern int mdio_read_inc(int port, int dev, int address,int length, byte[] data, byte[] error);

        //  eDriver_MDIO_Write
        [DllImport(dllPath, EntryPoint = "dll_edriver_mdio_write")]
        public static extern int mdio_write(int port, int device, int address, int data, byte[] error);

        //  eDriver_Test
        [DllImport(dllPath, EntryPoint = "dll_edriver_test")]
        public static extern int test(int num);

        //  eDriver_Version
        [DllImport(dllPath, EntryPoint = "dll_edriver_version")]
        public static extern int version(byte[] buf);

        //  Edriver_Eui_Usb_Select_EN
        [DllImport(dllPath, EntryPoint = "dll_edriver_eui_usb_select_en")]
        public static extern int edriver_eui_usb_select_en(int usb_address, byte[] error);

        //  Edriver_Eui_Usb_Ini
        [DllImport(dllPath, EntryPoint = "dll_edriver_eui_usb_ini")]
        public static extern int edriver_eui_usb_ini(byte[] num, byte[] error);

        //  Edriver_FSB_Read
        [DllImport(dllPath, EntryPoint = "dll_edriver_fsb_read")]
        public static extern int fsb_read(int device, int address, int flag_crc, int num, byte[] buf, byte[] error);

        //  Edriver_FSB_Write
        [DllImport(dllPath, EntryPoint = "dll_edriver_fsb_write")]
        public static extern int fsb_write(int device, int address, int flag_crc, int num, byte[] buf, byte[] error);

        //  Edriver_Api_Callback
        [DllImport(dllPath, EntryPoint = "edriver_api_callback", CallingConvention = CallingConvention.Cdecl)]
        public static extern int edriver_api_callback(bool callback_en, Cls_Common.CallbackDelegate t);

        //  Edriver_I2c_Addr_Ini
        [DllImport(dllPath, EntryPoint = "dll_edriver_i2c_addr_ini")]
        public static extern int edriver_i2c_addr_ini(int number_of_data_address_bytes, byte[] error);

        //  Edriver_Config
        public static int Edriver_Config(out byte[] error, int errorlength)
        {
            // pro is a 50-byte array made per call and not returned, so whatever the native config
            // writes into it is not passed back.
            byte[] pro = new byte[50];
            byte[] _error = new byte[errorlength];
            int length = Cls_edriverdll.edriver_config(pro, _error);
            error = _error;
            return length;
        }

        //  Edriver_Conn_Version
        public static int Edriver_Conn_Version(out byte[] getdata, int datalength, out byte[] error, int errorlength)
        {
            // datalength sizes the buffer handed to native code, which is not told that size, so
            // it must cover the full version data.
            byte[] _getdata = new byte[datalength];
            byte[] _error = new byte[errorlength];
            int length = Cls_edriverdll.edriver_conn_version(_getdata, _error);
            getdata = _getdata;
            error = _error;
            return length;
        }

        //  I2C_Read
        public static int I2C_Read(int device, int address, int num, int delay, out byte[] getdata, int datalength, out byte[] error, int errorlength)
        {
            // num goes to the native read while datalength sizes getdata. For example, num 8 with
            // datalength 256 still returns all 256 bytes, and any bytes the native side does not
            // write stay zero.
            byte[] _getdata = new byte[datalength];
            byte[] _error = new byte[errorlength];
            int length = Cls_edriverdll.i2c_read(device, address, num, delay, _getdata, _error);
            getdata = _getdata;
            error = _error;
            return length;
        }

        //  I2C_Write
        public static int I2C_Write(int device, int address, int num, int delay, byte[] data, out byte[] error, int errorlength)
        {
            byte[] _error = new byte[errorlength];
            // data is the caller's array and is passed without copying; num is forwarded
            // separately and is not compared with data.Length.
            int length = Cls_edriverdll.i2c_write(device, address, num, delay, data, _error);
            error = _error;
            return length;
        }

        //  Mdio_Read
        public static int Mdio_Read(int port, int device, int address, out byte[] getdata, int datalength, out byte[] error, int errorlength)
        {
            byte[] _getdata = new byte[datalength];
            byte[] _error = new byte[errorlength];
            // Unlike Mdio_Read_Inc, no count is passed here, so datalength alone decides how much
            // room getdata offers.
            int length = Cls_edriverdll.mdio_read(port, device, address, _getdata, _error);
            getdata = _getdata;
            error = _error;
            return length;
        }

        //  Mdio_Read_Inc
        public static int Mdio_Read_Inc(int port, int device, int address, int length, out byte[] getdata, int datalength, out byte[] error, int errorlength)
        {
            byte[] _getdata = new byte[datalength];
            byte[] _error = new byte[errorlength];
            // The native result is stored in result because length is already the parameter
            // carrying the count for mdio_read_inc; datalength sizes getdata separately.
            int result = Cls_edriverdll.mdio_read_inc(port, device, address, length, _getdata, _error);
            getdata = _getdata;
            error = _error;
            return result;
        }

        //  Mdio_Write
        public static int Mdio_Write(int port, int device, int address, int data, out byte[] error, int errorlength)
        {
            byte[] _error = new byte[errorlength];
            // data travels by value as an int, so only the error bytes and the int result come
            // back.
            int length = Cls_edriverdll.mdio_write(port, device, address, data, _error);
            error = _error;
            return length;
        }

        //  Test
        public static int Test(int num)
        {
            int length = Cls_edriverdll.test(num);
            return length;
        }

        //  Version
        public static int Version(out byte[] getdata, int datalength)
        {
            // Unlike the Version wrappers in the other classes, this one allocates the buffer
            // itself from datalength and returns it through getdata.
            byte[] _getdata = new byte[datalength];
            int length = Cls_edriverdll.version(_getdata);
            getdata = _getdata;
            return length;
        }

        //  Edriver_Eui_Usb_Select_EN
        public static int Edriver_Eui_Usb_Select_EN(int usb_address, out byte[] error, int errorlength)
        {
            byte[] _error = new byte[errorlength];
            int length = Cls_edriverdll.edriver_eui_usb_select_en(usb_address, _error);
            error = _error;
            return length;
        }

        //  Edriver_Eui_Usb_Ini
        public static int Edriver_Eui_Usb_Ini(out byte[] number, int numberlength, out byte[] error, int errorlength)
        {
            byte[] _number = new byte[numberlength];
            byte[] _error = new byte[errorlength];
            // numberlength and errorlength size the two arrays independently, and both are
            // returned whatever the int result.
            int length = Cls_edriverdll.edriver_eui_usb_ini(_number, _error);
            number = _number;
            error = _error;
            return length;
        }

        //  Edriver_FSB_Read
        public static int FSB_Read(int device, int address, int flag_crc, int num, out byte[] getdata, int datalength, out byte[] error, int errorlength)
        {
            byte[] _getdata = new byte[datalength];
            byte[] _error = new byte[errorlength];
            // flag_crc is forwarded as a plain int; this wrapper neither computes nor checks a
            // CRC.
            int length = Cls_edriverdll.fsb_read(device, address, flag_crc, num, _getdata, _error);
            getdata = _getdata;
            error = _error;
            return length;
        }

        //  Edriver_FSB_Write
        public static int FSB_Write(int device, int address, int flag_crc, int num, byte[] data, out byte[] error, int errorlength)
        {
            byte[] _error = new byte[errorlength];
            // Has the same shape as I2C_Write, with flag_crc passed before num and data not
            // compared with num.
            int length = Cls_edriverdll.fsb_write(device, address, flag_crc, num, data, _error);
            error = _error;
            return length;
        }

        //  Edriver_I2c_Addr_Ini
        public static int Edriver_I2c_Addr_Ini(int number_of_data_address_bytes, out byte[] error, int errorlength)
        {
            byte[] _error = new byte[errorlength];
            // number_of_data_address_bytes is forwarded without validation. This class stores
            // nothing, so any effect on later I2C_Read or I2C_Write calls is kept by the native
            // library.
            int length = Cls_edriverdll.edriver_i2c_addr_ini(number_of_data_address_bytes, _error);
            error = _error;
            return length;
        }
    }
}

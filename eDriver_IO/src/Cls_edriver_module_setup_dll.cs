/*
 * Makes the calibration functions of edriver_module_setup_dll.dll callable from managed code: ADC
 * coefficient fitting, DAC temperature tables and Tx matrix calculation, each bound by an extern
 * and wrapped by a static method. Settings reach native code through Edriver_ADC_Ini,
 * Edriver_DAC_Temp_Table_Ini and Edriver_Tx_Matrix_Ini, which return only error bytes. Any effect
 * those settings have on later calculation calls is therefore held inside the native library. The
 * calculation wrappers allocate zero-filled output arrays at caller-given sizes and return them
 * with the unchanged native int.
 */
using System;
using System.Runtime.InteropServices;

namespace eDriver_IO
{
    /// <summary>
    /// Has no fields besides the library name, so nothing here records whether the ini calls have
    /// been made before a calculation.
    /// </summary>
    public static class Cls_edriver_module_setup_dll
    {
        //  edriver_module_setup_dll.dll
        private const string dllPath = "edriver_module_setup_dll.dll";

        //  Edriver_ADC_Cal
        [DllImport(dllPath, EntryPoint = "dll_edriver_adc_cal")]
        public static extern int edriver_adc_cal(int num,byte[] msa_format,byte[] adc_data_value, byte[] coef_mod_shift, byte[] error);

        //  edriver_adc_ini
        [DllImport(dllPath, EntryPoint = "dll_edriver_adc_ini")]
        public static extern int edriver_adc_ini(int data_format,int adc_coef_shift, byte[] adc_order, byte[] adc_weight,int endian, byte[] error);

        //  Edriver_Cal_DAC_Temp_Table_Value
        [DllImport(dllPath, EntryPoint = "dll_edriver_cal_dac_temp_table_value")]
        public static extern int edriver_cal_dac_temp_table_value(int argc,byte[] dac_temp_msa_format, byte[] input_points, byte[] table_value, byte[] error);

        //  Edriver_DAC_Temp_Table_Ini
        [DllImport(dllPath, EntryPoint = "dll_edriver_dac_temp_table_ini")]
        public static extern int edriver_dac_temp_table_ini(int data_format, int dac_temp_min, int dac_temp_max, int dac_temp_step, int endian, byte[] dac_temp_cal_type, byte[] error);

        //  Edriver_Get_ADC_Curve
        [DllImport(dllPath, EntryPoint = "dll_edriver_get_adc_curve")]
        public static extern int edriver_get_adc_curve(int curve_step, byte[] x_y_value, byte[] error);

        //  Edriver_Get_ADC_MSA_Error
        [DllImport(dllPath, EntryPoint = "dll_edriver_get_adc_msa_error")]
        public static extern int edriver_get_adc_msa_error(byte[] msa_error_value, byte[] max_error_value, byte[] error);

        //  edriver_module_setup_config
        [DllImport(dllPath, EntryPoint = "dll_edriver_module_setup_config")]
        public static extern int edriver_module_setup_config(byte[] pro, byte[] error);

        //  edriver_module_setup_version
        [DllImport(dllPath, EntryPoint = "dll_edriver_module_setup_version")]
        public static extern int version(byte[] buf);

        //  Edriver_Module_Setup_Eui_Usb_Select_EN
        [DllImport(dllPath, EntryPoint = "dll_edriver_module_setup_eui_usb_select_en")]
        public static extern int module_setup_eui_usb_select_en(int usb_address, byte[] error);

        //  Edriver_Module_Setup_Eui_Usb_Ini
        [DllImport(dllPath, EntryPoint = "dll_edriver_module_setup_eui_usb_ini")]
        public static extern int module_setup_eui_usb_ini(byte[] num, byte[] error);
        
        //  Edriver_Tx_Matrix_Ini
        [DllImport(dllPath, EntryPoint = "dll_edriver_tx_matrix_ini")]
        public static extern int dll_edriver_tx_matrix_ini(int matrix_channel, byte[] num, byte[] error);

        //  Edriver_Tx_Matrix_Channel_Calc
        [DllImport(dllPath, EntryPoint = "dll_edriver_tx_matrix_channel_calc")]
        public static extern int dll_edriver_tx_matrix_channel_calc(int channel_index, byte[] input_adc, byte[] input_offset, byte[] input_power, byte[] power_format, byte[] output_matrix, byte[] error);

        //  Edriver_Tx_Matrix_Invertion_Convert
        [DllImport(dllPath, EntryPoint = "dll_edriver_tx_matrix_invertion_convert")]
        public static extern int dll_edriver_tx_matrix_invertion_convert(byte[] input_matrix, byte[] input_offset, byte[] output_matrix_float, byte[] output_matrix, byte[] output_offset, byte[] output_shift, byte[] error);

        //  Edriver_ModuleSetup_Api_Callback
        [DllImport(dllPath, EntryPoint = "edriver_modulesetup_api_callback", CallingConvention = CallingConvention.Cdecl)]
        public static extern int edriver_modulesetup_api_callback(bool callback_en, Cls_Common.CallbackDelegate t);

        //  Edriver_ADC_Cal
        public static int Edriver_ADC_Cal(int num, byte[] msa_format, byte[] adc_data_value, out byte[] coef_mod_shift, int datalength, out byte[] error, int errorlength)
        {
            // datalength alone sizes the coefficient output; num, msa_format and adc_data_value go
            // to native code unchanged and are not checked against each other.
            byte[] _coef_mod_shift = new byte[datalength];
            byte[] _error = new byte[errorlength];
            int length = Cls_edriver_module_setup_dll.edriver_adc_cal(num, msa_format, adc_data_value, _coef_mod_shift, _error);
            coef_mod_shift = _coef_mod_shift;
            error = _error;
            return length;
        }

        //  Edriver_ADC_Ini
        public static int Edriver_ADC_Ini(int data_format, int adc_coef_shift, byte[] adc_order, byte[] adc_weight, int endian, out byte[] error, int errorlength)
        {
            byte[] _error = new byte[errorlength];
            // data_format, adc_coef_shift and endian are plain ints with no range check here, and
            // adc_order and adc_weight are the caller's arrays, pinned for the call.
            int length = Cls_edriver_module_setup_dll.edriver_adc_ini(data_format, adc_coef_shift, adc_order, adc_weight, endian, _error);
            error = _error;
            return length;
        }

        //  Edriver_Cal_DAC_Temp_Table_Value
        public static int Edriver_Cal_DAC_Temp_Table_Value(int argc, byte[] dac_temp_msa_format, byte[] input_points, out byte[] table_value, int datalength, out byte[] error, int errorlength)
        {
            byte[] _table_value = new byte[datalength];
            byte[] _error = new byte[errorlength];
            // argc is forwarded as an int and is not compared with input_points.Length, so the two
            // must agree before calling.
            int length = Cls_edriver_module_setup_dll.edriver_cal_dac_temp_table_value(argc, dac_temp_msa_format, input_points, _table_value, _error);
            table_value = _table_value;
            error = _error;
            return length;
        }

        //  Edriver_DAC_Temp_Table_Ini
        public static int Edriver_DAC_Temp_Table_Ini(int data_format, int dac_temp_min, int dac_temp_max, int dac_temp_step, int endian, byte[] dac_temp_cal_type, out byte[] error, int errorlength)
        {
            byte[] _error = new byte[errorlength];
            // A zero dac_temp_step, or a dac_temp_min above dac_temp_max, is not rejected here;
            // how such values are handled is decided by the native call alone.
            int length = Cls_edriver_module_setup_dll.edriver_dac_temp_table_ini(data_format, dac_temp_min, dac_temp_max, dac_temp_step, endian, dac_temp_cal_type, _error);
            error = _error;
            return length;
        }

        //  Edriver_Get_ADC_Curve
        public static int Edriver_Get_ADC_Curve(int curve_step, out byte[] x_y_value, int datalength, out byte[] error, int errorlength)
        {
            byte[] _x_y_value = new byte[datalength];
            byte[] _error = new byte[errorlength];
            // Native code is not told the size of x_y_value, so datalength must cover every point
            // written for the given curve_step. Any bytes left untouched stay zero.
            int length = Cls_edriver_module_setup_dll.edriver_get_adc_curve(curve_step, _x_y_value, _error);
            x_y_value = _x_y_value;
            error = _error;
            return length;
        }

        //  Edriver_Get_ADC_MSA_Error
        public static int Edriver_Get_ADC_MSA_Error(out byte[] msa_error_value, int datalength1, out byte[] max_error_value, int datalength2, out byte[] error, int errorlength)
        {
            // The two result buffers are sized independently; for example, datalength1 64 and
            // datalength2 4 give a 64-byte and a 4-byte array.
            byte[] _msa_error_value = new byte[datalength1];
            byte[] _max_error_value = new byte[datalength2];
            byte[] _error = new byte[errorlength];
            int length = Cls_edriver_module_setup_dll.edriver_get_adc_msa_error(_msa_error_value, _max_error_value, _error);
            msa_error_value = _msa_error_value;
            max_error_value = _max_error_value;
            error = _error;
            return length;
        }

        //  Edriver_Module_Setup_Config
        public static int Edriver_Module_Setup_Config(out byte[] error, int errorlength)
        {
            // pro is a 50-byte array made per call and not returned, so anything the native config
            // writes into it stays inside this call.
            byte[] pro = new byte[50];
            byte[] _error = new byte[errorlength];
            int length = Cls_edriver_module_setup_dll.edriver_module_setup_config(pro, _error);
            error = _error;
            return length;
        }

        //  Version
        public static int Version(byte[] buf)
        {
            // buf is supplied by the caller and passed unchanged, so the caller sets its size.
            int length = Cls_edriver_module_setup_dll.version(buf);
            return length;
        }

        //  Edriver_Module_Setup_Eui_Usb_Select_EN
        public static int Module_Setup_Eui_Usb_Select_EN(int usb_address, out byte[] error, int errorlength)
        {
            // Wraps module_setup_eui_usb_select_en; this class drops the Edriver_ prefix from the
            // names of its USB wrappers.
            byte[] _error = new byte[errorlength];
            int length = Cls_edriver_module_setup_dll.module_setup_eui_usb_select_en(usb_address, _error);
            error = _error;
            return length;
        }

        //  Edriver_Module_Setup_Eui_Usb_Ini
        public static int Module_Setup_Eui_Usb_Ini(out byte[] number,int numberlength, out byte[] error,int errorlength)
        {
            byte[] _number = new byte[numberlength];
            byte[] _error = new byte[errorlength];
            // numberlength and errorlength size _number and _error independently, and both arrays
            // are returned whatever the int result.
            int length = Cls_edriver_module_setup_dll.module_setup_eui_usb_ini(_number, _error);
            number = _number;
            error = _error;
            return length;
        }

        //  Edriver_Tx_Matrix_Ini
        public static int Edriver_Tx_Matrix_Ini(int matrix_channel,byte[] num, out byte[] error, int errorlength)
        {
            byte[] _error = new byte[errorlength];
            // Here num is an input array passed to native code, unlike the num output buffer
            // filled by the USB init call.
            int length = Cls_edriver_module_setup_dll.dll_edriver_tx_matrix_ini(matrix_channel, num, _error);
            error = _error;
            return length;
        }

        //  Edriver_Tx_Matrix_Channel_Calc
        public static int Edriver_Tx_Matrix_Channel_Calc(int channel_index, byte[] input_adc, byte[] input_offset, byte[] input_power, byte[] power_format, out byte[] output_matrix,int output_length, out byte[] error, int errorlength)
        {
            // output_length sizes only _output_matrix; input_adc, input_offset, input_power and
            // power_format are passed through without copying or size checks.
            byte[] _output_matrix = new byte[output_length];
            byte[] _error = new byte[errorlength];
            int length = Cls_edriver_module_setup_dll.dll_edriver_tx_matrix_channel_calc(channel_index, input_adc, input_offset, input_power, power_format, _output_matrix,_error);
            output_matrix = _output_matrix;
            error = _error;
            return length;
        }

        //  Edriver_Tx_Matrix_Invertion_Convert
        public static int Edriver_Tx_Matrix_Invertion_Convert(byte[] input_matrix, byte[] input_offset,out byte[] output_matrix_float,int output_matrix_float_length, out byte[] output_matrix,int output_matrix_length,out byte[] output_offset,int output_offset_length,out byte[] output_shift,int output_shift_length, out byte[] error, int errorlength)
        {
            // Each of the four result buffers has its own length argument; for example,
            // output_shift_length 4 yields a 4-byte shift array whatever the other lengths are.
            byte[] _output_matrix_float = new byte[output_matrix_float_length];
            byte[] _output_matrix = new byte[output_matrix_length];
            byte[] _output_offset = new byte[output_offset_length];
            byte[] _output_shift = new byte[output_shift_length];
            byte[] _error = new byte[errorlength];
            // Arguments follow the native order of float matrix, matrix, offset, shift and error;
            // swapping two of these byte arrays would still compile.
            int length = Cls_edriver_module_setup_dll.dll_edriver_tx_matrix_invertion_convert(input_matrix, input_offset, _output_matrix_float, _output_matrix, _output_offset, _output_shift,_error);
            // All five out parameters are set together after the single native call returns, so
            // none is assigned if that call throws.
            output_matrix_float = _output_matrix_float;
            output_matrix = _output_matrix;
            output_offset = _output_offset;
            output_shift = _output_shift;
            error = _error;
            return length;
        }
    }
}

/*
 * Builds comma-separated header and value rows that describe a recorded eDriver call, replays such
 * a row through eDriver_IO, and turns the replay outcome back into a row. The three ConfigUI_
 * builders each return a two-element array: element 0 is the column header and element 1 holds the
 * values, with numbers in upper-case hex. RunCommand dispatches on columns 5 (DLL_Name) and 6
 * (DLL_Function) of a split command row. It calls the matching eDriver_IO method and leaves the
 * returned bytes and a DONE or FAILED status in static fields. SetRepeatData reads those fields,
 * so it must follow the RunCommand call for the same command.
 */
using System;
using System.Windows.Forms;
using eDriver_IO;

namespace Records_Repeat
{
    /// <summary>
    /// 命令列表類別描述記錄列表裡的各記錄項目
    /// </summary>
    public static class Cls_Command_List
    {
        //儲存repeat data的變數(eg edriver_mem_dll.dll讀取後，會載入到此變數中)
        public static byte[] ByteArr_Repeat_Data;
        //儲存error message的變數
        public static byte[] ByteArr_Error = new byte[200];
        //將ByteArr_Repeat_Data轉換成ASCII格式儲存
        public static string Str_Repeat_Data = "DATA";
        //紀錄repeate的執行狀態
        private static string str_repeat_status = "NON";

        /// <summary>
        /// 組合ConfigUI資訊供NoteBook寫入記錄列表的Excel格式檔案中
        /// </summary>
        /// <param name="part">GUI_Component</param>
        /// <param name="name">Register_Name</param>
        /// <param name="result">Record_Status</param>
        /// <returns>string[]</returns>
        public static string[] ConfigUI_Read_Command(string part, string name, int i2c_addr, int comm_frame, int mem_addr,
                                                     int length, int format, int msb, int bitcount, int delay, byte[] data, string result)
        {
            string str_buf = "";
            int i;

            // Hex-encodes the recorded bytes two digits each, e.g. {0x0A, 0xFF} gives "0AFF". A
            // null data array throws inside the loop, and the catch stores the placeholder "DATA"
            // in column 2 instead.
            try
            {
                for (i = 0; i < data.Length; i++)
                {
                    str_buf += data[i].ToString("X2");
                }
            }
            catch
            {
                str_buf = "DATA";
            }

            //記錄通訊命令與checkMode的說明——index 0
            //0.Record_Status;1.Repeat_Status;2.Record_Data;3.Repeat_Data;4.GUI_Component;5.DLL_Name;6.DLL_Function;
            //7.Register_Name;8.I2C_Addr;9.Comm_Frame;10.Mem_Addr;11.Data_Length;
            //12.Data_Format;13.MSB;14.BitCount;15.Delay

            string[] StrArr_Txt = {"Record_Status,Repeat_Status,Record_Data,Repeat_Data,GUI_Component,DLL_Name,DLL_Function," +
                                   "Register_Name,I2C_Addr,Comm_Frame,Mem_Addr,Data_Length,Data_Format,MSB,BitCount,Delay", ""};
            
            //記錄通訊命令與checkMode的參數——index 1
            StrArr_Txt[1] = result+ 
                            ",NON,"+
                            str_buf +
                            ",DATA,"+
                            part +
                            ",edriver_mem_dll.dll,dll_edriver_mem_read,"+
                            name+
                            ","+System.Convert.ToString(i2c_addr,16).ToUpper().PadLeft(4,'0') +
                            ","+System.Convert.ToString(comm_frame,16).ToUpper().PadLeft(8,'0') +
                            ","+System.Convert.ToString(mem_addr,16).ToUpper().PadLeft(4,'0') +
                            ","+System.Convert.ToString(length,16).ToUpper().PadLeft(2,'0') +
                            ","+System.Convert.ToString(format,16).ToUpper().PadLeft(2,'0') +
                            ","+System.Convert.ToString(msb,16).ToUpper().PadLeft(2,'0') +
                            ","+System.Convert.ToString(bitcount,16).ToUpper().PadLeft(2,'0') +
                            ","+System.Convert.ToString(delay,16).ToUpper().PadLeft(2,'0');
            // Element 1 joins 16 fields in the header's order. Repeat_Status and Repeat_Data start
            // as NON and DATA, and SetRepeatData later swaps in the replay results. Each number
            // goes through Convert.ToString(x, 16), is upper-cased and is left-padded with zeros:
            // i2c_addr 0xA0 becomes "00A0" and comm_frame gets 8 digits. PadLeft never truncates,
            // so length 0x1FF keeps all three digits, and a negative int appears as its 8-digit
            // two's-complement form. part, name and result must hold no commas, since a comma
            // would shift every later column.
            return StrArr_Txt;
        }


        /// <summary>
        /// 組合ConfigUI資訊供NoteBook寫入記錄列表的Excel格式檔案中
        /// </summary>
        /// <param name="part">GUI_Component</param>
        /// <param name="name">Register_Name</param>
        /// <param name="result">Record_Status</param>
        /// <returns>string[]</returns>
        public static string[] ConfigUI_Write_Command(string part, string name, int i2c_addr, int comm_frame, int mem_addr,
                                                      int length, int format, int msb, int bitcount, int delay, byte[] data, string result)
        {
            // Same layout as ConfigUI_Read_Command except that column 6 names
            // dll_edriver_mem_write. That sends RunCommand down its write branch, where column 2
            // (the bytes hex-encoded below) is decoded and written back.
            string str_buf = "";
            int i;

            try
            {
                for (i = 0; i < data.Length; i++)
                {
                    str_buf += data[i].ToString("X2");
                }
            }
            catch
            {
                str_buf = "DATA";
            }

            //記錄通訊命令與checkMode的說明——index 0
            //0.Record_Status;1.Repeat_Status;2.Record_Data;3.Repeat_Data;4.GUI_Component;5.DLL_Name;6.DLL_Function;
            //7.Register_Name;8.I2C_Addr;9.Comm_Frame;10.Mem_Addr;11.Data_Length;
            //12.Data_Format;13.MSB;14.BitCount;15.Delay

            string[] StrArr_Txt = {"Record_Status,Repeat_Status,Record_Data,Repeat_Data,GUI_Component,DLL_Name,DLL_Function," +
                                   "Register_Name,I2C_Addr,Comm_Frame,Mem_Addr,Data_Length,Data_Format,MSB,BitCount,Delay", ""};
            
            //記錄通訊命令與checkMode的參數——index 1
            StrArr_Txt[1] = result+
                            ",NON,"+
                            str_buf +
                            ",DATA,"+
                            part +
                            ",edriver_mem_dll.dll,dll_edriver_mem_write,"+
                            name +
                            ","+System.Convert.ToString(i2c_addr, 16).ToUpper().PadLeft(4, '0') +
                            ","+System.Convert.ToString(comm_frame, 16).ToUpper().PadLeft(8, '0') +
                            ","+System.Convert.ToString(mem_addr, 16).ToUpper().PadLeft(4, '0') +
                            ","+System.Convert.ToString(length, 16).ToUpper().PadLeft(2, '0') +
                            ","+System.Convert.ToString(format, 16).ToUpper().PadLeft(2, '0') +//Format改為十六進位格式儲存
                            ","+System.Convert.ToString(msb, 16).ToUpper().PadLeft(2, '0') +
                            ","+System.Convert.ToString(bitcount, 16).ToUpper().PadLeft(2, '0') +
                            ","+System.Convert.ToString(delay, 16).ToUpper().PadLeft(2, '0');
            return StrArr_Txt;
        }

        /// <summary>
        /// 組合密碼啟用命令資訊供NoteBook寫入記錄列表的Excel格式檔案中
        /// </summary>
        /// <param name="part">GUI_Component</param>
        /// <param name="name">Register_Name</param>
        /// <param name="result">Record_Status</param>
        /// <returns>string[]</returns>
        public static string[] ConfigUI_PW(string part, string name, int i2c_addr, int comm_frame, string result)
        {
            //記錄通訊命令與checkMode的說明——index 0
            //0.Record_Status;1.Repeat_Status;2.Record_Data;3.Repeat_Data;4.GUI_Component;5.DLL_Name;6.DLL_Function;
            //7.Register_Name;8.I2C_Addr;9.Comm_Frame
            string[] StrArr_Txt = {"Record_Status,Repeat_Status,Record_Data,Repeat_Data,GUI_Component,DLL_Name,DLL_Function,"+
                                   "Register_Name,I2C_Addr,Comm_Frame", ""};
            
            //記錄通訊命令與checkMode的參數——index 1
            StrArr_Txt[1] = result + 
                            ",NON,DATA,DATA,"+
                            part +
                            "_PW,edriver_security_dll.dll,dll_edriver_finisar_password_en," +
                            name +
                            ","+System.Convert.ToString(i2c_addr, 16).ToUpper().PadLeft(4, '0') +
                            ","+System.Convert.ToString(comm_frame, 16).ToUpper().PadLeft(8, '0');
            // Only ten columns are written. Record_Data and Repeat_Data are both the placeholder
            // DATA, part gets a _PW suffix, and column 6 names dll_edriver_finisar_password_en, so
            // RunCommand reads just columns 8 and 9 of this row.
            return StrArr_Txt;
        }

        /// <summary>
        /// 依每個command中的DLL_Name來執行個別值回來，並給Repeat_Status狀態值
        /// </summary>
        /// <param name="str_command"></param>
        /// <returns></returns>
        public static int RunCommand(string[] str_command)
        {
            // Returns the eDriver_IO result code, where 1 means success in every branch here. A
            // DLL_Name or DLL_Function not matched below leaves the result at 0 and leaves the
            // status and data fields as they were. Columns 8 to 15 are parsed as hex in the order
            // ConfigUI_* wrote them, and a column that is not valid hex throws FormatException out
            // of this method.
            int int_return;
            int int_bit;
            int int_data, i;

            int_return = 0;
            int_bit = 0;

            switch (str_command[5].Trim())
            {
                case "edriver_mem_dll.dll":
                    int int_wordAddr = System.Convert.ToInt32(str_command[11], 16);
                    int int_byteAddr = System.Convert.ToInt32(str_command[12], 16);
                    //回讀單一位元時，有時會以byte為單位，有時會以bit為單位，回讀時需將bit數轉換成byte數
                    int_bit = System.Convert.ToInt32(str_command[14], 16);

                    // int_bit holds column 14 (BitCount) parsed as hex, e.g. "0C" gives 12; only
                    // the write branch uses it.
                    switch (str_command[6].Trim())
                    {
                        case "dll_edriver_mem_read":
                            //按Records列表裡的DataFormat讀取記錄
                            ByteArr_Repeat_Data = new byte[System.Convert.ToInt32(str_command[11].Trim(), 16) * System.Convert.ToInt32(str_command[12].Trim(), 16)];
                            // The receive buffer is sized as column 11 times column 12, e.g. 02
                            // and 04 give 8 bytes. Its Length argument is evaluated before the
                            // call runs, so the DLL is told that size even though the out
                            // parameter then replaces the array.
                            int_return = eDriver_IO.Cls_edriver_mem_dll.Edriver_Mem_Read(System.Convert.ToInt32(str_command[8].Trim(), 16),
                                                                                         System.Convert.ToInt32(str_command[9].Trim(), 16),
                                                                                         System.Convert.ToInt32(str_command[10].Trim(), 16),
                                                                                         System.Convert.ToInt32(str_command[11].Trim(), 16),
                                                                                         System.Convert.ToInt32(str_command[12].Trim(), 16),
                                                                                         System.Convert.ToInt32(str_command[13].Trim(), 16),
                                                                                         System.Convert.ToInt32(str_command[14].Trim(), 16),
                                                                                         System.Convert.ToInt32(str_command[15].Trim(), 16),
                                                                                         out ByteArr_Repeat_Data, ByteArr_Repeat_Data.Length,
                                                                                         out ByteArr_Error, ByteArr_Error.Length);

                            // On failure the array is nulled, so the hex loop below throws and its
                            // catch leaves Str_Repeat_Data as "DATA". SetRepeatData likewise
                            // writes DATA for a null array.
                            if (int_return != 1)
                            {
                                ByteArr_Repeat_Data = null;
                                str_repeat_status = "FAILED";
                            }
                            else
                            {
                                str_repeat_status = "DONE";
                            }

                            //轉換送出的资料成为字串
                            try
                            {
                                Str_Repeat_Data = "";
                                for (i = 0; i < ByteArr_Repeat_Data.Length; i++)
                                {
                                    Str_Repeat_Data += ByteArr_Repeat_Data[i].ToString("X2");
                                }
                            }
                            catch
                            {
                                Str_Repeat_Data = "DATA";
                            }
                            break;

                        // Replays a recorded write: column 2 (Record_Data, as hex text) is decoded
                        // into bytes and sent with the same parameters as recorded.
                        case "dll_edriver_mem_write":
                            //按Records中的DataFormat寫入之前記錄的資料
                            Str_Repeat_Data = str_command[2].Trim();

                            // The array is reallocated just below from BitCount, rounded up to
                            // whole bytes: 8 bits give 1 byte, 12 bits give 2, and 0 gives an
                            // empty array.
                            ByteArr_Repeat_Data = new byte[System.Convert.ToInt32(str_command[11].Trim(), 16) * System.Convert.ToInt32(str_command[12].Trim(), 16)];

                            //將字串轉換成byte陣列
                            if ((int_bit % 8) == 0)
                            {
                                ByteArr_Repeat_Data = new byte[int_bit / 8];//確定該欄位有多少byte，bit/8
                            }
                            else
                            {
                                ByteArr_Repeat_Data = new byte[(int_bit / 8) + 1];
                            }

                            // Left-padding to two hex digits per byte aligns short records: "5"
                            // with 12 bits becomes "0005" and then {0x00, 0x05}. If the text is
                            // longer, only its leading Length*2 digits are decoded.
                            Str_Repeat_Data = Str_Repeat_Data.PadLeft(ByteArr_Repeat_Data.Length * 2, '0');//判斷長度，如未達到該byte陣列大小則左補0
                            for (i = 0; i < ByteArr_Repeat_Data.Length; i++)
                            {
                                //先將16位的字串轉換成10進位的數字，在將數字轉成byte
                                ByteArr_Repeat_Data[i] = System.Convert.ToByte(System.Convert.ToInt32(Str_Repeat_Data.Substring(2 * i, 2).Trim(), 16));
                            }

                            //repeat 記錄的Command
                            int_return = eDriver_IO.Cls_edriver_mem_dll.Edriver_Mem_Write(System.Convert.ToInt32(str_command[8].Trim(), 16),
                                                                                          System.Convert.ToInt32(str_command[9].Trim(), 16),
                                                                                          System.Convert.ToInt32(str_command[10].Trim(), 16),
                                                                                          System.Convert.ToInt32(str_command[11].Trim(), 16),
                                                                                          System.Convert.ToInt32(str_command[12].Trim(), 16),
                                                                                          System.Convert.ToInt32(str_command[13].Trim(), 16),
                                                                                          System.Convert.ToInt32(str_command[14].Trim(), 16),
                                                                                          System.Convert.ToInt32(str_command[15].Trim(), 16),
                                                                                          ByteArr_Repeat_Data, out ByteArr_Error, ByteArr_Error.Length);

                            // Unlike the read branch, the byte array is kept on failure, so in
                            // both outcomes SetRepeatData reports the bytes that were sent.
                            if (int_return != 1)
                            {
                                str_repeat_status = "FAILED";
                            }
                            else
                            {
                                str_repeat_status = "DONE";
                            }
                            break;
                    }
                    break;

                case "edriver_security_dll.dll":
                    switch (str_command[6].Trim())
                    {
                        case "dll_edriver_finisar_password_en":
                            int_return = eDriver_IO.Cls_edriver_security_dll.Edriver_Finisar_Password_EN(System.Convert.ToInt32(str_command[8].Trim(), 16),
                                                                                                         System.Convert.ToInt32(str_command[9].Trim(), 16),
                                                                                                         out ByteArr_Error, ByteArr_Error.Length);
                            // The password command carries no data. Resetting the text to DATA and
                            // nulling the array makes SetRepeatData write DATA in the Repeat_Data
                            // column.
                            Str_Repeat_Data = "DATA";
                            ByteArr_Repeat_Data = null;

                            if (int_return == 1)
                            {
                                str_repeat_status = "DONE";
                            }
                            else
                            {
                                str_repeat_status = "FAILED";
                            }
                            break;
                    }
                    break;
            }
            return int_return;
        }

        /// <summary>
        /// 組合Repeat資訊供NoteBook寫入Repeat列表的Excel格式檔案中
        /// </summary>
        /// <param name="title">Title</param>
        /// <param name="command">Command</param>
        /// <returns></returns>
        public static string[] SetRepeatData(string[] title, string[] command)
        {
            string str_buf = "";
            int i;

            // Encodes the bytes left by the last RunCommand. A null array (failed read, password
            // command, or no command run yet) throws in the loop and yields DATA.
            try
            {
                for (i = 0; i < ByteArr_Repeat_Data.Length; i++)
                {
                    str_buf += ByteArr_Repeat_Data[i].ToString("X2");
                }
            }
            catch
            {
                str_buf = "DATA";
            }

            // Both elements start null, and string concatenation treats null as empty, so the
            // loops append directly. An empty title or command array leaves its element null, and
            // TrimEnd then throws NullReferenceException.
            string[] StrArr_Txt = new string[2];

            //建立Title
            for (i = 0; i <title.Length; i++)
            {
                StrArr_Txt[0] = StrArr_Txt[0] + title[i].Trim() + ",";
            }
            StrArr_Txt[0] = StrArr_Txt[0].TrimEnd(',');

            //建立Command
            for (i = 0; i < command.Length; i++)
            {
                // Only columns 1 (Repeat_Status) and 3 (Repeat_Data) are replaced; the rest are
                // copied untouched. For example, a row of result, NON, 0A, DATA, … becomes result,
                // DONE, 0A, 0B, … after a successful read of {0x0B}. A command array shorter than
                // four elements never reaches those columns.
                if (i == 1)
                {
                    //Repeat_Status
                    StrArr_Txt[1] = StrArr_Txt[1] + str_repeat_status + ",";
                }
                else if (i == 3)
                {
                    //Repeat_Data
                    StrArr_Txt[1] = StrArr_Txt[1] + str_buf + ",";
                }
                else
                {
                    StrArr_Txt[1] = StrArr_Txt[1] + command[i] + ",";
                }
            }
            StrArr_Txt[1] = StrArr_Txt[1].TrimEnd(',');

            return StrArr_Txt;
        }


        /// <summary>
        /// 依COM.Execute回傳的值來跳出視窗提示錯誤訊息
        /// </summary>
        /// <param name="message"></param>
        /// <param name="int_return"></param>
        /// <param name="byteArr_error"></param>
        private static void ErrorcodeControl(string message, int int_return, byte[] byteArr_error)
        {
            // 1 is the success code used throughout; any other value shows the message followed by
            // the decoded error text.
            if (int_return != 1)
            {
                MessageBox.Show(message + " " + ErrorMessage(byteArr_error), "Message", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// 將錯誤訊息的byte陣列轉換成字串
        /// </summary>
        /// <param name="error">錯誤訊息byte陣列</param>
        /// <returns>錯誤訊息字串</returns>
        private static string ErrorMessage(byte[] error)
        {
            int i;
            string Error_Message = "";
            // Each byte becomes one character (0–255 map to U+0000–U+00FF), so Error_Message[i] is
            // the character just added. The check follows the append, so the first zero byte stays
            // in the string as a NUL before the loop stops. With no zero byte, all bytes are
            // decoded.
            for (i = 0; i < error.Length; i++)
            {
                Error_Message += System.Char.ConvertFromUtf32(Convert.ToInt32(error[i].ToString()));
                if (Error_Message[i] == 0)
                {
                    break;
                }
            }
            // Two spaces are added in every case, e.g. bytes for "Err" followed by 0 give "Err", a
            // NUL, then two spaces.
            Error_Message += "  ";
            return Error_Message;
        }
    }
}

/*
 * Holds a memory image of up to 64K bytes as an array of shorts in which -1 marks an unwritten
 * byte, loads it from a hex text file and writes it back in the same style. ReadFile fills the
 * array with -1 and parses lines of the form 'ADDR: bytes' after removing '!' comments. It records
 * the highest address written and a size label, then LegalizeMem turns every remaining -1 into 0.
 * WriteFile prints the image in blocks of 128 bytes through WriteLine, which shows any negative
 * entry as '--'. The private trim and split helpers count positions from 1, as Strings.Mid does.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace FileIO
{
    public class EEPfileIO
    {
        const string g_strRev = "EEPfileIO 20140122";

        /// <summary>
        /// The largest number of bytes WriteLine prints on one line; the size of split2's token
        /// array is also based on it.
        /// </summary>
        const byte MAX_DATA_PER_LINE = 32;

        public bool EEPFileRead;
        public bool EEPFileWrite;
        public string EEPfileStatus;
        public int g_intLineNum;
        public string SetupFileVersion;
        private string EEPROMFileSize;
        /// <summary>
        /// Highest address written by the last read, or -1 when that read found no file or failed.
        /// </summary>
        private int Image_Size;
        const int MAX_FCC_EEPROM_BYTES = (64 * 1024);
        /// <summary>
        /// One entry more than 64K, so valid indices run from 0 to 65536; each entry holds a byte
        /// value from 0 to 255, or -1.
        /// </summary>
        private short[] g_bytMem = new short[MAX_FCC_EEPROM_BYTES + 1];

        public string EEPROMsize()
        {
            return EEPROMFileSize;
        }

        public int IMAGEsize()
        {
            return Image_Size;
        }

        public string Revision()
        {
            return g_strRev;
        }

        /// <summary>
        /// Accepts indices 0 to 65536. Reading outside that range returns -1 and writing outside it
        /// is ignored, so a returned -1 does not tell an unwritten byte from a bad index.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("EEP_image")]
        public short this[int Index]
        {
            get
            {
                if (Index >= 0 & Index <= MAX_FCC_EEPROM_BYTES)
                {
                    return g_bytMem[Index];
                }
                else
                {
                    return -1;
                }
            }
            set
            {
                if (Index >= 0 & Index <= MAX_FCC_EEPROM_BYTES)
                {
                    g_bytMem[Index] = value;
                }
            }
        }

        private void ErrMsg(string msg)
        {
            Interaction.MsgBox(msg);
        }

        /// <summary>
        /// Marks every entry as unwritten; ReadFile calls it first so that bytes missing from the
        /// file stay distinct until LegalizeMem runs.
        /// </summary>
        private void InitMem_EE()
        {
            int lC1;
            for (lC1 = 0; lC1 < g_bytMem.Length; lC1++)
            {
                g_bytMem[lC1] = -1;
            }
        }

        public void LegalizeMem() //Change any -1 to 0
        {
            int lC1;
            for (lC1 = 0; lC1 < g_bytMem.Length; lC1++)
            {
                if (g_bytMem[lC1] == -1)
                {
                    g_bytMem[lC1] = 0;
                }
            }
        }

        /// <summary>
        /// True for the empty string and for text made only of space, CR, LF and tab; the trim
        /// helpers pass in single characters.
        /// </summary>
        private bool IsWhiteSpace(string str)
        {
            int lC;
            string strC;
            if (str == "")
            {
                return true;
            }
            for (lC = 1; lC <= Strings.Len(str); lC++)
            {
                strC = Strings.Mid(str, lC, 1);
                if (strC != " " && strC != "\r" && strC != "\n" && strC != "\t")
                {
                    return false;
                }
            }
            return true;
        }

        private string MyLTrim(string str)
        {
            int lC;
            if (str == "")
            {
                return "";
            }
            for (lC = 1; lC <= Strings.Len(str); lC++)
            {
                if (!IsWhiteSpace(Strings.Mid(str, lC, 1)))
                {
                    return Strings.Mid(str, lC);
                }
            }
            return "";
        }

        private string MyRTrim(string str)
        {
            int lLen;
            if (str == "")
            {
                return "";
            }
            for (lLen = Strings.Len(str); lLen >= 1; lLen--)
            {
                if (!IsWhiteSpace(Strings.Mid(str, lLen, 1)))
                {
                    return Strings.Mid(str, 1, lLen);
                }
            }
            return "";
        }

        private string MyTrim(string str)
        {
            string temp;
            temp = MyRTrim(str);
            temp = MyLTrim(temp);
            return temp;
        }

        /// <summary>
        /// Returns the 1-based position of the first whitespace character, or length + 1 if there
        /// is none; for '0010: AB' it returns 6.
        /// </summary>
        private long MyInStr(string str)
        {
            int lC;
            for (lC = 1; lC <= Strings.Len(str); lC++)
            {
                if (IsWhiteSpace(Strings.Mid(str, lC, 1)))
                {
                    return lC;
                }
            }
            return Strings.Len(str) + 1;
        }

        /// <summary>
        /// Returns the text after the first whitespace character, or an empty string when there is
        /// none or it is the last character. For '0010: AB', MyInStr gives 6 and the result is
        /// 'AB'.
        /// </summary>
        private string RightOfWhiteSpace(string str)
        {
            long lInd;
            lInd = MyInStr(str);
            if (lInd >= Strings.Len(str))
            {
                return "";
            }
            else
            {
                return Strings.Mid(str, (int)(lInd + 1));
            }
        }

        /// <summary>
        /// Returns the text before the first whitespace character, or the whole string when there
        /// is none; '0010: AB' gives '0010:'.
        /// </summary>
        private string LeftOfWhiteSpace(string str)
        {
            long lInd;
            lInd = MyInStr(str);
            if (lInd == (1 + Strings.Len(str)))
            {
                return str;
            }
            else
            {
                return Strings.Mid(str, 1, (int)(lInd - 1));
            }
        }

        /// <summary>
        /// Returns the text before the first occurrence of schar, or the whole string if schar does
        /// not occur.
        /// </summary>
        private string SplitLeftOfChar(string str, string schar)
        {
            long lInd;
            lInd = Strings.InStr(str, schar);
            if (lInd == 0)
            {
                return str;
            }
            else
            {
                return Strings.Mid(str, 1, (int)(lInd - 1));
            }
        }

        /// <summary>
        /// Clears LineArray, then fills it in order with the whitespace-separated tokens of line.
        /// Its 34 slots hold one address token, 32 data tokens and one more; any tokens beyond that
        /// raise 'Line is too long' and are dropped. ReadFile only uses the first token.
        /// </summary>
        private void split2(ref string[] LineArray, string line)
        {
            int lC1;
            for (lC1 = 0; lC1 < LineArray.Length; lC1++)
            {
                LineArray[lC1] = "";
            }
            for (lC1 = 0; lC1 < LineArray.Length; lC1++)
            {
                LineArray[lC1] = MyTrim(LeftOfWhiteSpace(line));
                line = MyTrim(RightOfWhiteSpace(line));
                if (line == "")
                {
                    return;
                }
            }
            if (line != "")
            {
                ErrMsg("Line is too long");
            }
        }

        /// <summary>
        /// Drops everything from the first '!' onward and trims, so '0010: AB ! note' becomes
        /// '0010: AB'.
        /// </summary>
        private string MyLineInput(string instring)
        {
            string temp = "";
            temp = instring;
            temp = SplitLeftOfChar(temp, "!");
            temp = MyTrim(temp);
            return temp;
        }

        /// <summary>
        /// Loads the image from a text file. A line is used only if its first token is 4 or 5 hex
        /// digits followed by ':'; all other lines, including blank ones, are skipped. The data
        /// after the first ':' is read as hex pairs stored at consecutive addresses, so '0010: 12
        /// 34' sets entry 0x10 to 0x12 and entry 0x11 to 0x34.
        /// </summary>
        public void ReadFile(string filename)
        {
            long iDat;
            int lLen;
            int addr = 0;
            int lE;
            string Address, temp, temp1, line;
            string[] LineArray = new string[MAX_DATA_PER_LINE + 2]; //Array to break line into components.
            try
            {
                Image_Size = -1;
                EEPROMFileSize = "EEP File Empty";
                lE = 0;
                g_intLineNum = 0;
                InitMem_EE();
                if (System.IO.File.Exists(filename))
                {
                    System.IO.StreamReader lFile = new System.IO.StreamReader(filename);
                    EEPfileStatus = "File found, reading";
                    line = lFile.ReadLine();
                    while (line != null)
                    {
                        line = MyLineInput(line);
                        split2(ref LineArray, line);
                        // A length of 5 or 6, colon included, allows addresses of 4 or 5 hex
                        // digits.
                        if ((LineArray[0].Length == 6 || LineArray[0].Length == 5) && LineArray[0].EndsWith(":", StringComparison.Ordinal))
                        {
                            Address = LineArray[0].Substring(0, LineArray[0].Length - 1);
                            // For a non-hex address only a message is shown; addr keeps the value
                            // it reached after the previous line, so this line's bytes continue
                            // from there.
                            if (!Information.IsNumeric("&h" + Address))
                            {
                                ErrMsg("First token on line must be a positive hex number. It was: " + Address);
                            }
                            else
                            {
                                addr = Conversions.ToInteger("&h" + Address);
                            }
                            temp = line.Substring(line.IndexOf(':') + 1).Trim();
                            int lLast = temp.Length;
                            // Each pass deletes a space found at the current position and turns a
                            // '-' into '0', so the '--' placeholders that WriteFile writes read
                            // back as 00.
                            for (lLen = 1; lLen <= lLast; lLen++) //Remove spaces
                            {
                                if (Strings.Mid(temp, lLen, 1) == " ")
                                {
                                    temp = Strings.Left(temp, lLen - 1) + Strings.Mid(temp, lLen + 1);
                                }
                                //Replace dashes with zeros
                                if (Strings.Mid(temp, lLen, 1) == "-")
                                {
                                    temp = Strings.Left(temp, lLen - 1) + "0" + Strings.Mid(temp, lLen + 1);
                                }
                            }
                            while (temp != "")
                            {
                                // A trailing odd digit is dropped and stored as 0. It still
                                // takes up an address.
                                if (temp.Length >= 2)
                                {
                                    temp1 = Strings.Left(temp, 2);
                                    temp = Strings.Mid(temp, 3);
                                }
                                else
                                {
                                    temp1 = "0";
                                    temp = "";
                                }
                                // After this message the conversion below throws, so a non-hex
                                // pair ends the read through the catch with EEPFileRead false.
                                if (!Information.IsNumeric("&h" + temp1))
                                {
                                    ErrMsg("Data at " + addr.ToString("X5") + " must be a positive hex number.");
                                }
                                iDat = Conversions.ToLong("&h" + temp1);
                                // Only the low 8 bits are kept; an address above 65536 throws and
                                // ends the read.
                                g_bytMem[addr] = (short)(iDat & 255);
                                // lE holds the highest address written, not the number of bytes; a
                                // file covering 0000 to 1FFF gives 8191.
                                if (addr > lE)
                                {
                                    lE = addr;
                                }
                                addr = addr + 1;
                            }
                        }
                        line = lFile.ReadLine();
                    }
                    lFile.Close();
                    Image_Size = lE;
                    // The label is chosen from the highest address. For example, 8191 is above
                    // 4095 but not above 8191, so it maps to '8K'. A value of 1023 or less,
                    // including the 0 from an empty file, gives 'EEP File < 2K'.
                    if (lE > 32767)
                    {
                        EEPROMFileSize = "64K";
                    }
                    else if (lE > (16383))
                    {
                        EEPROMFileSize = "32K";
                    }
                    else if (lE > 8191)
                    {
                        EEPROMFileSize = "16K";
                    }
                    else if (lE > 4095)
                    {
                        EEPROMFileSize = "8K";
                    }
                    else if (lE > 2047)
                    {
                        EEPROMFileSize = "4K";
                    }
                    else if (lE > 1023)
                    {
                        EEPROMFileSize = "2K";
                    }
                    else
                    {
                        EEPROMFileSize = "EEP File < 2K";
                    }
                    LegalizeMem(); //Get rid of "-1" values.

                    EEPFileRead = true;
                    EEPfileStatus = "EEP File read OK.";
                }
                else
                {
                    EEPFileRead = false;
                    EEPfileStatus = "Failed to open '" + filename + ": file does not exist.";
                    Interaction.MsgBox(EEPfileStatus);
                }
            }
            catch (Exception ex)
            {
                EEPFileRead = false;
                EEPfileStatus = "EEP file read FAILED. " + ex.Message;
                Interaction.MsgBox(EEPfileStatus);
            }
        }

        /// <summary>
        /// Writes eesize bytes rounded up to whole 128-byte blocks; each block is a '; n:' line
        /// followed by 8 lines of 16 bytes. With eesize 200, two blocks are written, covering
        /// addresses 0 to 255. ReadFile skips the '; n:' lines because their first token is ';'.
        /// addrsize is passed on to WriteLine to set the width of the address.
        /// </summary>
        public void WriteFile(string filename, long eesize, int addrsize = 0)
        {
            try
            {
                long lC;
                long iC;
                string strLine;
                long lAddr;
                EEPFileWrite = false;
                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(filename, false))
                {
                    lAddr = 0;
                    lC = 0;
                    while (lAddr < (eesize))
                    {
                        sw.WriteLine(";  " + lC.ToString("#0") + ":");

                        iC = 0;
                        do
                        {
                            strLine = WriteLine(lAddr, 16, addrsize);
                            sw.WriteLine(strLine);
                            lAddr = lAddr + 16;
                            iC = iC + 1;
                        } while (iC <= 7);
                        lC = lC + 1;
                    }
                }
                EEPFileWrite = true;
                EEPfileStatus = "EEP File write OK.";
            }
            catch (Exception ex)
            {
                EEPFileWrite = false;
                EEPfileStatus = "EEP File write FAILED. " + ex.Message;
                Interaction.MsgBox(EEPfileStatus);
            }
        }

        /// <summary>
        /// Formats NumBytes bytes starting at StartAddr as one line: the address in lowercase hex,
        /// a colon, then two hex digits per byte, with a space before each group of four. Address
        /// 16 with an addrsize of 4 or less gives '     0010: 12345678 ...'. Any failure, such as
        /// an address past the array, returns an empty string, and WriteFile still writes it as a
        /// line.
        /// </summary>
        private string WriteLine(long StartAddr, long NumBytes, int addrsize = 0)
        {
            string temp;
            int iC;
            long lC;
            try
            {
                if (NumBytes > MAX_DATA_PER_LINE)
                {
                    NumBytes = MAX_DATA_PER_LINE;
                    ErrMsg("Internal error.  NumBytes is too big; forced to " + NumBytes.ToString("00") + ".");
                }
                // Widths up to 4 give four digits after five spaces; a larger width gives that
                // many digits after four spaces.
                if (addrsize <= 4)
                {
                    temp = "     " + StartAddr.ToString("x4") + ":";
                }
                else
                {
                    string fmt = "x" + addrsize.ToString();
                    temp = "    " + StartAddr.ToString(fmt) + ":";
                }
                for (lC = 0; lC <= (NumBytes - 1); lC++)
                {
                    if ((lC & 3) == 0)
                    {
                        temp = temp + " ";
                    }
                    iC = g_bytMem[(int)(StartAddr + lC)];

                    // Negative entries, such as -1 set through the indexer or left behind by
                    // InitMem_EE, are printed as '--'.
                    if (iC < 0)
                    {
                        temp = temp + "--";
                    }
                    else
                    {
                        temp = temp + iC.ToString("x2");
                    }
                }
                return temp;
            }
            catch (Exception)
            {
                return "";
            }
        }
    }
}

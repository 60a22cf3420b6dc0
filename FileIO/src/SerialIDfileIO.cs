using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace FileIO
{
	public class SerialIDfileIO
	{
		// Serial ID file design: a serial ID file is written by the test program. The file has two
		// sections. The "file header" is optional and provides identification information for the file;
		// it ends with an empty line. The second section of the file is the "Image": lines of the form
		// "AAAA: xx xx xx ..." holding a start address and up to 16 hex data bytes.

		// Constant Definition
		private const string g_strRev = "SerialIDfileIO 20150108";
		/// <summary>
		/// Set true only after a whole file has been parsed; any exception or a missing file leaves
		/// it false.
		/// </summary>
		public bool SIDFileRead = new bool();
		public bool SIDFileWrite = new bool();
		public string SIDfileStatus;
		public int g_intLineNum = new int();
		private string SIDFileSize;
		public string SetupFileVersion;
		/// <summary>
		/// Index of the last image byte filled by ReadFile, not a byte count; -1 until a read
		/// completes.
		/// </summary>
		private int Image_Size;


		// This constant defines the maximum Serial ID file size, and the "virtual eeprom" size
		private const int MAX_SERIAL_ID_BYTES = 512;    // This gives a 512-length image file.
		private const byte MAX_DATA_PER_LINE = 16;
		private const int MAX_TABLES = 4;
		// Global Variable Definition
		private short[] g_bytMem;
		private string[] sSerialIDreadHeaderLine;

		public string sSerialIOfileRevision;
		public string sComputerName;
		public string sUserLoginName;
		public bool SerialIDFileLoaded;
		public string SerialIDFileVersion;



		// *******************************************************
		//        CLASS CONSTRUCTORS AND PROPERTY RETRIEVAL
		// *******************************************************
		public SerialIDfileIO()
		{
			g_bytMem = new short[MAX_SERIAL_ID_BYTES];
			// Room for up to 11 header lines; ReadFile stops filling it at the first empty line.
			sSerialIDreadHeaderLine = new string[11];
		}
		public string SIDsize()
		{
			return SIDFileSize;
		}
		public int IMAGEsize()
		{
			return Image_Size;
		}
		public string Revision()
		{
			return g_strRev;
		}


		// *******************************************************
		//    FILE I/O  METHODS: Read, Write, Data Access
		//              Functionality: Data Access Of Serial ID File Image
		// *******************************************************
		[System.Runtime.CompilerServices.IndexerName("SID_image")]
		public short this[int Index]
		{
			get 
			{ 
				// Out-of-range reads return -1, the same value used for a missing byte, so callers
				// cannot tell the two apart.
				if ((Index >= 0) & (Index < MAX_SERIAL_ID_BYTES))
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
				// Out-of-range writes are silently ignored.
				if ((Index >= 0) & (Index < MAX_SERIAL_ID_BYTES))
				{
					this.g_bytMem[Index] = value; 
				}
			}
		}

		public void InitMem_SID()
		{
			int I;
			for (I = Information.LBound(g_bytMem, 1); I <= Information.UBound(g_bytMem, 1); I = (int)(I + 1))
			{
				// -1 marks every byte as missing until the file supplies it.
				g_bytMem[I] = -1;
			}
		}

		public void LegalizeMem()
		{
			int I;
			for (I = Information.LBound(g_bytMem, 1); I <= Information.UBound(g_bytMem, 1); I = (int)(I + 1))
			{
				// Run only after parsing, so WriteLine prints "--" for gaps before this call and
				// "00" after it.
				if (g_bytMem[I] == -1)
				{
					g_bytMem[I] = 0;
				}
			}
		}

		
		private void ErrMsg(string msg)
		{
			Interaction.MsgBox(msg, MsgBoxStyle.OkOnly, null);
		}

		private bool IsWhiteSpace(string str)        // Returns True if string is "" or consists only of spaces, CR, LF or tabs
		{
			int I;
			if (Operators.CompareString(str, "", false) == 0)
			{
				return true;
			}
			for (I = 1; I <= global::Microsoft.VisualBasic.Strings.Len(str); I = (int)(I + 1))
			{
				string tStr = global::Microsoft.VisualBasic.Strings.Mid(str, I, 1);
				if (Operators.CompareString(tStr, " ", false) == 0 | Operators.CompareString(tStr, "\r", false) == 0 | Operators.CompareString(tStr, "\n", false) == 0 | Operators.CompareString(tStr, "\t", false) == 0)
				{
				}
				else
				{
					return false;
				}
			}
			return true;
		}

		private string MyLTrim(string str)          // Removes all whitespaces from the start of the string
		{
			int I;
			if (Operators.CompareString(str, "", false) == 0)
			{
				return "";
			}
			for (I = 1; I <= global::Microsoft.VisualBasic.Strings.Len(str); I = (int)(I + 1))
			{
				if (!IsWhiteSpace(global::Microsoft.VisualBasic.Strings.Mid(str, I, 1)))
				{
					return global::Microsoft.VisualBasic.Strings.Mid(str, I);
				}
			}
			return "";
		}

		private string MyRTrim(string str)          // Removes all whitespaces from the end of the string
		{
			int I;
			if (Operators.CompareString(str, "", false) == 0)
			{
				return "";
			}
			for (I = global::Microsoft.VisualBasic.Strings.Len(str); I >= 1; I = (int)(I - 1))
			{
				if (!IsWhiteSpace(global::Microsoft.VisualBasic.Strings.Mid(str, I, 1)))
				{
					return global::Microsoft.VisualBasic.Strings.Mid(str, 1, I);
				}
			}
			return "";
		}

		private string MyTrim(string str)           // Removes all whitespaces from the begining and end of the string
		{
			string retStr;
			retStr = MyRTrim(str);
			retStr = MyLTrim(retStr);
			return retStr;
		}

		private long MyInStr(string str)
		{
			// Returns the byte index of the first delimiter if found.
			// If no delims are found, returns length(str)+1
			int I;
			// The returned position is 1-based; for "0010: AB" it is 6.
			for (I = 1; I <= global::Microsoft.VisualBasic.Strings.Len(str); I = (int)(I + 1))
			{
				if (IsWhiteSpace(global::Microsoft.VisualBasic.Strings.Mid(str, I, 1)))
				{
					return I;
				}
			}
			return (global::Microsoft.VisualBasic.Strings.Len(str) + 1);
		}

		private string RightOfWhiteSpace(string str)        // Returns the portion of str after the first isWhiteSpace char
		{
			long x;
			x = MyInStr(str);
			// Also returns "" when the only whitespace is the last character, since nothing
			// follows it.
			if (x >= global::Microsoft.VisualBasic.Strings.Len(str))
			{
				return "";
			}
			else
			{
				return global::Microsoft.VisualBasic.Strings.Mid(str, (int)(x + 1));
			}
		}

		private string LeftOfWhiteSpace(string str)         // Returns the portion of str before the first isWhiteSpace char
		{
			long x;
			x = MyInStr(str);
			if (x == (global::Microsoft.VisualBasic.Strings.Len(str) + 1))
			{
				return str;
			}
			else
			{
				return global::Microsoft.VisualBasic.Strings.Mid(str, 1, (int)(x - 1));
			}
		}

		/// <summary>
		/// Without schar the whole string is returned; otherwise the text before its first
		/// occurrence.
		/// </summary>
		private string SplitLeftOfChar(string str, string schar)
		{
			long x;
			x = global::Microsoft.VisualBasic.Strings.InStr(str, schar, global::Microsoft.VisualBasic.CompareMethod.Binary);
			if (x == 0)
			{
				return str;
			}
			else
			{
				return global::Microsoft.VisualBasic.Strings.Mid(str, 1, (int)(x - 1));
			}
		}

		private void split2(ref string[] LineArray, string line)
		{
			// Functionality:
			// *Splits string fed in into whitespace-delimited blocks and loads them
			// sequentially, in order, into elements of LineArray.
			// *All whitspace characters of "line" are trimmed first before parsing text.
			int I;
			// Cleared first so that tokens left over from a longer previous line cannot be read as
			// data.
			for (I = Information.LBound(LineArray, 1); I <= Information.UBound(LineArray, 1); I = (int)(I + 1))
			{
				LineArray[I] = "";
			}
			for (I = Information.LBound(LineArray, 1); I <= Information.UBound(LineArray, 1); I = (int)(I + 1))
			{
				LineArray[I] = MyTrim(LeftOfWhiteSpace(line));
				line = MyTrim(RightOfWhiteSpace(line));     // Go to the next token on the next iteration
				if (Operators.CompareString(line, "", false) == 0)
				{
					return;
				}
			}
			// Tokens beyond the array are dropped after the message; the tokens already stored are
			// still used.
			if (Operators.CompareString(line, "", false) != 0)
			{
				ErrMsg("Line is too long");
			}
		}
		private string MyLineInput(string instring)
		{
			// This replaces the Visual Basic Function "LineInput" with
			//    Trim        removes all leading and trailing spaces from a line
			//    SplitOffChar removes all trailing comments from a line.
			string retStr = "";
			retStr = instring;
			// Everything from the first "!" onward is a comment and is dropped before trimming.
			retStr = SplitLeftOfChar(retStr, "!");
			retStr = MyTrim(retStr);
			return retStr;
		}

		public void ReadFile(string filename)
		{
			long temp;
			int col;
			int endofimage = new int();
			int Index = default(int);
			int L;
			string tstr = null;
			// One slot for the address token and 16 for data; the extra slot makes room for the
			// data loop's 1-based indexing.
			string[] tlArray = new string[MAX_DATA_PER_LINE + 2];
			global::System.IO.StreamReader sr;
			try
			{
				// Reset before anything can fail, so a failed read never reports the size of an
				// earlier file.
				Image_Size = -1;//set Serial ID File to default non-existant online eeprom
				SIDFileSize = "Serial ID File Empty";
				endofimage = (byte)0;
				g_intLineNum = 0;
				InitMem_SID();
				//Open the file for reading
				if (System.IO.File.Exists(filename))
				{
					sr = new global::System.IO.StreamReader(filename);
					SIDfileStatus = "File found, reading";
					//These should be the first 11 lines of a new-style serial ID file; prime
					//the position of the filereader beyond the header here
					bool imageStarted = false;
					for (L = 0; L <= sSerialIDreadHeaderLine.Length - 1; L++)
					{
						tstr = sr.ReadLine();
						string firstTok = LeftOfWhiteSpace(MyLineInput(tstr));
						if (LikeOperator.LikeString(firstTok, "????:", global::Microsoft.VisualBasic.CompareMethod.Binary) && Microsoft.VisualBasic.CompilerServices.Versioned.IsNumeric("&h" + global::Microsoft.VisualBasic.Strings.Mid(firstTok, 1, 4)))
						{
							imageStarted = true;
							break;
						}
						sSerialIDreadHeaderLine[L] = tstr;
						if (Operators.CompareString(tstr, "", false) == 0)
						{
							break;
						}
					}
					// The image is read from the line after the header, or from the first address
					// line when there is no header.
					if (!imageStarted)
					{
						tstr = sr.ReadLine();
					}
					while (!(tstr == null))
					{
						tstr = MyLineInput(tstr);//This cuts off comments at the end of the line AND
						//removes the leading delimiters that sometimes show up.
						split2(ref tlArray, tstr);

						//*********** Process the List File portion of the serial ID file *****************
						//        This is the main parsing code for the List File
						//***************************************************************************
						if (LikeOperator.LikeString(tlArray[0], "????:", global::Microsoft.VisualBasic.CompareMethod.Binary))
						{
							string hexcol = global::Microsoft.VisualBasic.Strings.Mid(tlArray[0], 1, 4);//This is the "Hex Column" at start of line (0000: etc)
							// The "&h" prefix makes IsNumeric and the conversions read the token
							// as hexadecimal.
							if (!Microsoft.VisualBasic.CompilerServices.Versioned.IsNumeric("&h" + hexcol))
							{
								ErrMsg("First token on line must be a positive hex number. It was: " + hexcol);
								col = 65535;
							}
							else
							{
								col = Conversions.ToInteger(("&h" + hexcol));
								Index = col;
							}

							// Each data token advances Index, including rejected ones. A rejected
							// byte stays missing, and its neighbours keep their addresses.
							for (L = 1; L <= MAX_DATA_PER_LINE; L++)//skip the address token to get to first token representing data
							{
								tstr = tlArray[L];
								//And the rest should be pairs of characters representing a Byte of raw data
								if (Operators.CompareString(tstr, "", false) == 0)
								{//this test fires whenever the data in the file has lines with <16 bytes
									break;
								}
								if (!Microsoft.VisualBasic.CompilerServices.Versioned.IsNumeric("&h" + (tstr)) | (tstr.Length != 2))
								{
									ErrMsg("Data at " + (Index).ToString("X4") + " must be a hex byte only.");
								}
								else
								{
									temp = Conversions.ToLong(("&h" + tstr));
									// The mask keeps the stored value in 0..255.
									g_bytMem[Index] = (short)(temp & 255L);
									//Track the depth of the image.
									if (Index > endofimage)
									{
										endofimage = Index;
									}
								}
								Index = Index + 1;
							}
						}

						tstr = sr.ReadLine();
					}
					sr.Close();
					Image_Size = endofimage;
					//Calculate size based on where the last byte was
					if (endofimage >= MAX_SERIAL_ID_BYTES - 1)
					{
						SIDFileSize = "512";
					}
					else if (endofimage >= (MAX_SERIAL_ID_BYTES * 3 / 4) - 1)
					{
						SIDFileSize = "384";
					}
					else if (endofimage >= (MAX_SERIAL_ID_BYTES / 2) - 1)
					{
						SIDFileSize = "256";
					}
					else if (endofimage >= (MAX_SERIAL_ID_BYTES / 4) - 1)
					{
						SIDFileSize = "128";
					}
					else
					{
						SIDFileSize = "SID File < 128";
					}
					// Done after sizing, so gaps inside the image become 0 but do not change the
					// reported size.
					LegalizeMem();//Sets any -1 (missing byte) in g_bytMem to 0.
					SIDFileRead = true;
					SIDfileStatus = "Serial ID File read OK.";
				}
				else
				{
					SIDFileRead = false;
					SIDfileStatus = "Failed to open '" + filename + ": file does not exist.";
					Interaction.MsgBox(SIDfileStatus, MsgBoxStyle.OkOnly, null);
				}
			}
			catch (Exception ex)
			{
				SIDFileRead = false;
				SIDfileStatus = "Serial ID file read FAILED. " + ex.Message;
				Interaction.MsgBox(SIDfileStatus , MsgBoxStyle.OkOnly, null);
			}
		}

		public void WriteFile(string filename, long sidsize, string pcname = "", string username = "")
		{
			try
			{
				// The caller should set the Serial ID File Size to the length of the file based on his/her
				// knowledge of where the last parameter is

				// Functionality:
				// Write a header, then the image in blocks of 8 lines of 16 bytes each
				// until sidsize bytes are covered.
				SIDFileWrite = false;
				long Addr;
				long NumBytes;

				System.IO.StreamWriter sw = new global::System.IO.StreamWriter(filename, false);
				try
				{
					sw.WriteLine("DEVICE_HEADER_BEGIN");
					sw.WriteLine("FILEVERSION:\tP4_Tester");

					// Format with VB named formats; the tokens here are passed through as written.
					sw.WriteLine("DATE:\t\t" + global::Microsoft.VisualBasic.Strings.Format(DateAndTime.Now, "dd mmm yyyy  hh:mm:ss"));
					sw.WriteLine("REQUESTOR:\t" + username);
					sw.WriteLine("MACHINENAME:\t" + pcname);
					sw.WriteLine("REVISION:\t" + g_strRev);
					sw.WriteLine("CRC32:\t");
					sw.WriteLine("DEVICE_HEADER_END");
					sw.WriteLine("");
					Addr = 0;
					//Now write the data
					while (Addr < sidsize)
					{
						for (NumBytes = 0; NumBytes <= 7; NumBytes++)
						{
							// Each line shows the address in four hex digits and then 16 bytes, so
							// the output matches the "AAAA:" form that ReadFile parses.
							sw.WriteLine(WriteLine(Addr, MAX_DATA_PER_LINE));
							Addr = Addr + MAX_DATA_PER_LINE;
						}
					}
				}
				finally
				{
					// Dispose flushes and closes the file even when a write throws, and the outer
					// catch then reports the failure.
					if (sw != null)
						((global::System.IDisposable)sw).Dispose();
				}
				SIDFileWrite = true;
				SIDfileStatus = "Serial ID File write OK.";
			}
			catch (Exception ex)
			{
				SIDFileWrite = false;
				SIDfileStatus = "Serial ID File write FAILED. " + ex.Message;
				Interaction.MsgBox(SIDfileStatus , MsgBoxStyle.OkOnly, null);
			}
		}

		private string WriteLine(long StartAddr, long NumBytes)
		{
			int val;
			long ByteNum;
			string retStr;
			try
			{
				// Clamped so one line never holds more than the 16 bytes ReadFile accepts per
				// line.
				if (NumBytes > MAX_DATA_PER_LINE)
				{
					NumBytes = MAX_DATA_PER_LINE;
					ErrMsg("Internal error.  NumBytes is too big; forced to " + global::Microsoft.VisualBasic.Strings.Format(NumBytes, "00") + ".");
				}

				string str = StartAddr.ToString("X4") + ":";
				for (ByteNum = 0; ByteNum <= NumBytes - 1; ByteNum++)
				{
					// An index beyond the image throws, and the catch returns "", so that line is
					// written empty.
					val = g_bytMem[(int)(StartAddr + ByteNum)];
					// Negative values are missing bytes and print as "--"; ReadFile rejects that
					// token on reading back.
					if (val < 0)
					{
						//N.B. This code uses -1 to denote missing data
						str = str + " --";
					}
					else
					{
						str = str + " " + val.ToString("X2");
					}
				}
				retStr = str;
			}
			catch (Exception)
			{
				retStr = "";
			}

			return retStr;
		}
	}
}

/*
 * Holds setup records of four text fields each (top name, element name, data value, units) in a
 * growable array, loads them from a comma-separated file and writes them back with a header.
 * ReadFile resets the record count, then passes each accepted line to AddElement, which appends at
 * m_MaxIndex + 1 and enlarges the array in steps of 50. The indexer and the get_/set_ methods read
 * or change a record by its zero-based position after Validate checks it against m_MaxIndex.
 * Callers set the header properties, and WriteFile writes them as '!' lines, which ReadFile skips
 * and does not read back.
 */
using System;
using Microsoft.VisualBasic;

namespace FileIO
{
    public class CSVfileIO
    {
        const string g_strRev = "CSVfileIO 2014 04 22";

        /// <summary>
        /// Set by ReadFile: true after a complete read, false when the file is missing or its first
        /// line starts with '$'.
        /// </summary>
        public bool CSVFileRead;
        public bool CSVFileWrite;
        /// <summary>
        /// Text of the last outcome from ReadFile or WriteFile; both methods write to this one
        /// field.
        /// </summary>
        public string CSVFileStatus;

        /// <summary>
        /// Capacity that AddElement compares against; it grows by 50 each time the last slot below
        /// it is filled.
        /// </summary>
        private int m_StructSize;
        private struct CSVElement
        {
            public string sTopName;
            public string sElementName;
            public string sDataValue;
            public string sUnits;
        }

        /// <summary>
        /// Only slots 0 to m_MaxIndex hold live records; slots above it may keep old data after
        /// Count is lowered or a file is read again.
        /// </summary>
        private CSVElement[] m_Data;
        /// <summary>
        /// Highest used index; -1 means no records, so Count is m_MaxIndex + 1.
        /// </summary>
        private int m_MaxIndex;
        private string sAppRevisionString;    //These are in the Header lines.
        private string sModuleType;
        private string sFirmwareRevisinString;
        private string sMapDefFileName;
        private string sModelCSVfileName;
        private string sTargetCSVfileName;

        public CSVfileIO()
        {
            m_StructSize = 50;
            m_Data = new CSVElement[1001];
            m_MaxIndex = -1;
        }

        public string Revision()
        {
            return g_strRev;
        }

        /// <summary>
        /// Reports an index outside 0..m_MaxIndex with a message box and then returns normally; the
        /// caller still goes on to index the array.
        /// </summary>
        private void Validate(int lIndex)
        {
            if (lIndex < 0 | lIndex > m_MaxIndex)
            {
                Interaction.MsgBox("Invalid index " + Conversion.Str(lIndex));
            }
        }

        /// <summary>
        /// Appends one record from the first four entries of strArray, each trimmed; any further
        /// entries are ignored. When m_MaxIndex reaches m_StructSize - 1, e.g. 49 with a size of
        /// 50, the array is resized to 100 and the new record goes in at index 50. A null array or
        /// one with fewer than four entries ends in the catch, which shows the index and capacity.
        /// </summary>
        public void AddElement(ref string[] strArray)
        {
            try
            {
                if (m_MaxIndex >= (m_StructSize - 1))
                {
                    m_StructSize = m_StructSize + 50;
                    Array.Resize(ref m_Data, m_StructSize); //Index from 0 to StructSize-1
                }
                m_MaxIndex += 1;
                m_Data[m_MaxIndex].sTopName = Strings.Trim(strArray[0]);
                m_Data[m_MaxIndex].sElementName = Strings.Trim(strArray[1]);
                m_Data[m_MaxIndex].sDataValue = Strings.Trim(strArray[2]);
                m_Data[m_MaxIndex].sUnits = Strings.Trim(strArray[3]);
            }
            catch (Exception)
            {
                Interaction.MsgBox("SetupFile AddElement failed at: " + Conversion.Str(m_MaxIndex) + " out of " + Conversion.Str(m_StructSize) + "\r\n");
            }
        }

        /// <summary>
        /// Record count. Setting it moves only m_MaxIndex: setting 0 empties the list, but the
        /// array contents stay in place.
        /// </summary>
        public int Count
        {
            get
            {
                return m_MaxIndex + 1;
            }
            set
            {
                m_MaxIndex = value - 1;
            }
        }

        /// <summary>
        /// IndexerName gives this read-only indexer the name TopName for languages that see it as a
        /// named property.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("TopName")]
        public string this[int lIndex]
        {
            get
            {
                Validate(lIndex);
                return m_Data[lIndex].sTopName;
            }
        }

        public string get_ElementName(int lIndex)
        {
            Validate(lIndex);
            return m_Data[lIndex].sElementName;
        }

        public string get_DataValue(int lIndex)
        {
            Validate(lIndex);
            return m_Data[lIndex].sDataValue;
        }

        /// <summary>
        /// The data value is the only field of an existing record that can be changed; the other
        /// fields stay as read.
        /// </summary>
        public void set_DataValue(int lIndex, string value)
        {
            Validate(lIndex);
            m_Data[lIndex].sDataValue = value;
        }

        //There is no Set, these are read only.
        public string get_Units(int lIndex)
        {
            Validate(lIndex);
            return m_Data[lIndex].sUnits;
        }

        //This doesn't actually read the revision number from the file,
        //    it reads the CSV reader code revision which is entered into
        //    variable g_strRev.  The reason is that I want to determine if
        //    there is something wrong with one revision and find out which one it was.
        public string CSVRevisionString
        {
            get
            {
                return g_strRev;
            }
        }

        public string AppRevision
        {
            get
            {
                return sAppRevisionString;
            }
            set
            {
                sAppRevisionString = value;
            }
        }

        public string ModuleType
        {
            get
            {
                return sModuleType;
            }
            set
            {
                sModuleType = value;
            }
        }

        public string FirmwareRevision
        {
            get
            {
                return sFirmwareRevisinString;
            }
            set
            {
                sFirmwareRevisinString = value;
            }
        }

        public string MapDefFileName
        {
            get
            {
                return sMapDefFileName;
            }
            set
            {
                sMapDefFileName = value;
            }
        }

        public string ModelCSVfileName
        {
            get
            {
                return sModelCSVfileName;
            }
            set
            {
                sModelCSVfileName = value;
            }
        }

        public string TargetCSVfileName
        {
            get
            {
                return sTargetCSVfileName;
            }
            set
            {
                sTargetCSVfileName = value;
            }
        }

        /// <summary>
        /// Loads records from a comma-separated text file and replaces those held. Each line is
        /// trimmed first. Lines of one character or less, lines starting with '!' or ',', and lines
        /// with fewer than four fields or an empty first or second field are skipped. For example,
        /// 'Gain, ADC1, 12, mV' adds a record with the fields Gain, ADC1, 12 and mV.
        /// </summary>
        public void ReadFile(string strFullpath)
        {
            long lLinect = 0;
            string myline = "";
            string[] sArray;

            // Holds the text of the line being processed so the catch can show it; this value is
            // shown if the failure comes before any line is read.
            myline = "No line read yet: Attempting to open file";
            try
            {
                if (System.IO.File.Exists(strFullpath))
                {
                    using (System.IO.StreamReader lFile = new System.IO.StreamReader(System.IO.File.OpenRead(strFullpath)))
                    {
                        // Earlier records are dropped only once the file is known to exist; a
                        // missing file leaves them in place.
                        m_MaxIndex = -1;
                        CSVFileStatus = "File found, reading";
                        lLinect = 0;

                        myline = lFile.ReadLine();
                        // A first line starting with '$' stops the read with CSVFileRead false;
                        // the record list has already been emptied by this point.
                        if (Strings.Left(myline, 1) == "$")
                        {
                            Interaction.MsgBox("File appears to be encrypted.  Select file in Windows Explorer, right click, select \"Decrypt AFE file\"");
                            CSVFileRead = false;
                            CSVFileStatus = "Please decrypt file and try again";
                            lFile.Close();
                            lFile.Dispose();
                            return;
                        }
                        while (myline != null)
                        {
                            myline = Strings.Trim(myline);
                            lLinect += 1;

                            if (Strings.Len(myline) > 1)
                            {
                                if ((Strings.Left(myline, 1) != "!") && (Strings.Left(myline, 1) != ","))
                                {
                                    sArray = Strings.Split(myline, ",");
                                    // UBound >= 3 means at least four fields, that is, at least
                                    // three commas.
                                    if (Information.UBound(sArray, 1) >= 3 && sArray[0] != "" && sArray[1] != "")
                                    {
                                        AddElement(ref sArray);
                                    }
                                }
                            }

                            myline = lFile.ReadLine();
                        }
                    }

                    CSVFileRead = true;
                    CSVFileStatus = "CSV File read OK";
                }
                else
                {
                    CSVFileRead = false;
                    CSVFileStatus = "CSV File failed to open '" + strFullpath + ": file does not exist";
                    Interaction.MsgBox(CSVFileStatus);
                }
            }
            catch (Exception)
            {
                // The read flags are not changed here; the message gives the number of lines
                // reached and the raw text of the line.
                string smsg;
                smsg = "Exception attempting to read " + strFullpath + " on line " + Conversion.Str(lLinect) + "\r\n" + myline;
                Interaction.MsgBox(smsg);
            }
        }

        /// <summary>
        /// Overwrites the file with nine '!' header lines, then one line per record in stored order
        /// as TopName,ElementName,DataValue,Units. CSVFileWrite stays false while writing and
        /// becomes true only if the stream closes without error.
        /// </summary>
        public void WriteFile(string filename)
        {
            long lC;
            string strLine;
            string strLastTopname = "";
            string strLastElementname = "";

            try
            {
                CSVFileWrite = false;

                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(filename, false))
                {
                    sw.WriteLine("! Module Setup File");
                    sw.WriteLine("! File Name: ," + this.sTargetCSVfileName);
                    sw.WriteLine("! Module Type: ," + sModuleType);
                    sw.WriteLine("! Firmware version: ," + sFirmwareRevisinString);
                    sw.WriteLine("! This file created by: ," + sAppRevisionString);
                    sw.WriteLine("! MapDef file: ," + sMapDefFileName);
                    sw.WriteLine("! Modeled from: ," + sModelCSVfileName);
                    // The date and the time come from two separate reads of the clock.
                    sw.WriteLine("! DATE: ," + Strings.Format(DateAndTime.Now, "yyyy MM dd") + ",TIME: ," + Strings.Format(DateAndTime.Now, "HH:mm:ss"));
                    sw.WriteLine("! CSVfileIO Version: ," + g_strRev);

                    for (lC = 0; lC <= m_MaxIndex; lC++)
                    {
                        // A line holding a single space separates groups. It is written when the
                        // top name changes or when the first three characters of the element name
                        // differ from the previous record's. Under one top name, ADC1 followed by
                        // ADC2 gets no separator, while ADC2 followed by DAC1 gets one. The first
                        // record gets a separator whenever its top name is not empty.
                        if ((strLastTopname != m_Data[lC].sTopName) | (Strings.Left(strLastElementname, 3) != Strings.Left(m_Data[lC].sElementName, 3)))
                        {
                            sw.WriteLine(" ");
                        }
                        strLine = m_Data[lC].sTopName + "," +
                                  m_Data[lC].sElementName + "," +
                                  m_Data[lC].sDataValue + "," +
                                  m_Data[lC].sUnits;
                        strLastTopname = m_Data[lC].sTopName;
                        strLastElementname = m_Data[lC].sElementName;

                        sw.WriteLine(strLine);
                    }
                }
                CSVFileWrite = true;
                CSVFileStatus = "CSV File write OK.";
            }
            catch (Exception ex)
            {
                CSVFileWrite = false;
                string smsg;
                smsg = ex.Message;

                CSVFileStatus = "CSV File write FAILED. " + smsg;
                Interaction.MsgBox(CSVFileStatus);
            }
        }
    }
}

/*
 * Moves bytes between in-memory image arrays and a device over I2C through the eDriver DLL
 * wrappers. It keeps one shared set of static status fields (init and comm message, status code
 * and colour), a rolling text log, and a mutex that serialises transfers. A caller picks a backend
 * with I2C_select. I2C_Read and I2C_Write call initialize again whenever that selection differs
 * from I2C_init or the last init failed, and only the InitEUI case actually transfers bytes.
 * setBytes and getBytes sit above them: they clamp a range of the RAM or scratchpad image, split
 * it into aligned chunks, and send each chunk by back door or front door, where front-door access
 * first selects a 128-byte table through setTable. HCI_Read and HCI_Write use a separate
 * memory-transfer call against ModImage.RAMimage, and BootLoader_Enable only holds settings.
 */
using System;
using System.Text;
using eDriver_IO;
using System.Drawing;
using System.Threading;

namespace Module_Setup
{
    /// <summary>
    /// Every member is static, so the status fields, log and cached address width are shared by all
    /// callers in the process; reading them outside the mutex shows whatever the most recent
    /// transfer left behind.
    /// </summary>
    public static class I2C
    {
        /// <summary>
        /// Values stored in I2C_select and I2C_init. I2C_Read and I2C_Write report any value
        /// outside 0, 2, 3 and 4 as a bogus selection, and initialize resets anything other than 2,
        /// 3 or 4 to UnInit.
        /// </summary>
        public const int UnInit = 0;
        public const int InitEUI = 2;
        public const int InitSFP = 3;
        public const int InitGreta = 4;
        /// <summary>
        /// Sizes the error-message buffers handed to the DLL. The same value is also reused as the
        /// 128-byte chunk size for back-door and scratchpad transfers, and as the 0x80 offset added
        /// to front-door scratchpad register addresses, so changing it changes all three.
        /// </summary>
        const Int32 EUI_errorbytes = 128;
        /// <summary>
        /// System.Threading.Mutex is re-entrant for its owning thread. This lets setBytes and
        /// getBytes hold it for a whole multi-chunk transfer while the nested I2C_Write and
        /// I2C_Read calls (direct or through setTable) take it again. Each WaitOne must be matched
        /// by one ReleaseMutex on the same thread.
        /// </summary>
        private static Mutex mutx = new Mutex();

        // status values
        public static int I2C_init = 2;   // EUI  	- assume we are using the EUI
        /// <summary>
        /// The backend requested by the caller; when it differs from I2C_init, the next read or
        /// write calls initialize.
        /// </summary>
        public static int I2C_select = 2;   // EUI	- assume we are using the EUI
        public static string I2C_init_msg = "I2C not initialized";
        /// <summary>
        /// 0 after a successful Init_EUI and -1 otherwise. Any non-zero value makes the next
        /// I2C_Read or I2C_Write try initialising again, so a failed init is retried on every
        /// transfer.
        /// </summary>
        public static int I2C_init_status = -1;
        public static Color I2C_init_color = Color.Pink;
        public static string I2C_comm_msg = "";
        /// <summary>
        /// 0 after the last transfer succeeded, -1 after it failed; this is also the value I2C_Read
        /// and I2C_Write return.
        /// </summary>
        public static int I2C_comm_status = -1;
        public static Color I2C_comm_color = Color.Pink;

        /// <summary>
        /// Newest entries come first: each read or write puts its entry in front of the old text
        /// and cuts the whole string to I2C_MaxLogString characters, so the oldest text falls off
        /// the end.
        /// </summary>
        public static string I2C_LogString = "";
        public static int I2C_MaxLogString = 1000; // Read or write 200max x 4..5 chars/byte(worst case) = 1000 max

        /// <summary>
        /// Device address used for every front-door transfer in setBytes and getBytes and for the
        /// table select in setTable.
        /// </summary>
        public static int I2C_dev_addr = 0xA2;
        /// <summary>
        /// Passed as the frame argument to Edriver_Mem_Write and Edriver_Mem_Read in HCI_Write and
        /// HCI_Read.
        /// </summary>
        public static int CommFrame = 0xA0;
        /// <summary>
        /// Serves both as the index in ModImage.RAMimage that mirrors the table-select byte and as
        /// the device register setTable writes that byte to.
        /// </summary>
        public static int I2C_tbl_addr = 0x7F;
        public static bool FinisarPW_set = false;
        public static bool ManualOride_set = false;

        // EUI important data
        private static int EUI_addr_bytes = 0;

        // HCI - Greta L/PT Main Board LPT843-00427-01 LPT1 Port 2 base address
        public static int LPT1_address = 888;

        /// <summary>
        /// Values for the backdoor parameter of setBytes and getBytes, where BackDoor is the
        /// default.
        /// </summary>
        public const bool FrontDoor = false;
        public const bool BackDoor = true;


        // Event Handling
        public static event EventHandler i2c_status_update = delegate
        {
            // no code in here because we don't have anything to do
        };
        /// <summary>
        /// C# lets an event be invoked only inside its declaring class, so this internal wrapper
        /// lets other classes in the assembly raise i2c_status_update. The event starts with an
        /// empty delegate, so it is never null and needs no check.
        /// </summary>
        internal static void call_i2c_status_update()
        {
            i2c_status_update(null, EventArgs.Empty);
        }

        /// <summary>
        /// Raised by initialize after every attempt, whether it succeeded or not.
        /// </summary>
        public static event EventHandler i2c_init_update = delegate
        {
            // Don't do anything in here, but that's okay
        };

        #region initialization & low-level EUI Routines soon to be replaced
        /// <summary>
        /// Dispatches on I2C_select to the matching Init_ routine, and each routine writes
        /// I2C_init, I2C_init_status, I2C_init_msg and I2C_init_color. Of the three routines shown,
        /// only Init_EUI can end with status 0.
        /// </summary>
        public static void initialize()
        {
            switch (I2C_select)
            {
                case InitEUI: Init_EUI(); break;
                case InitSFP: Init_SFP(); break;
                case InitGreta: Init_Greta(); break;
                // Any other value, including UnInit, clears both selection fields. Later transfers
                // then fall into the UnInit case and report that no interface is chosen.
                default: 
                    I2C_select = 0;
                    I2C_init = 0;
                    I2C_init_msg = "Please select USB interface type!";
                    I2C_init_status = -1;
                    break;
            }
            I2C.i2c_init_update(null, EventArgs.Empty);
        }


        /// <summary>
        /// Initializes EUI USB 
        /// </summary>
        /// <returns></returns>
        public static Int32 Init_EUI()
        {
            // Each config call hands back a buffer through its out parameter, so the text decoded
            // on failure comes from the last call that ran.
            Byte[] ErrorMessage = new Byte[EUI_errorbytes];
            // Set before each call, so on a failed return or an exception the message names the
            // stage that was being attempted.
            string step = "";
            int retval = 0;
            try
            {
                // The six config calls run in this order, each only if the previous one returned
                // 1. The first other result stops the chain and stays in retval. For example, if
                // stage 3 returns 0, stages 4 to 6 are skipped and the message names stage 3.
                step = "1: eDriver_MSA_Config: ";
                retval = Cls_edriver_msa_dll.Edriver_MSA_Config(out ErrorMessage, ErrorMessage.Length);
                string str00 = System.Text.Encoding.UTF8.GetString(ErrorMessage);
                if (retval == 1)
                {
                    step = "2: eDriver_Mem_Config: ";
                    retval = Cls_edriver_mem_dll.Edriver_Mem_Config(out ErrorMessage, ErrorMessage.Length);
                    if (retval == 1)
                    {
                        step = "3: eDriver_Security_Config ";
                        retval = Cls_edriver_security_dll.Edriver_Security_Config(out ErrorMessage, ErrorMessage.Length);
                        if (retval == 1)
                        {
                            step = "4: eDriver_Module_Setup_Config ";
                            retval = Cls_edriver_module_setup_dll.Edriver_Module_Setup_Config(out ErrorMessage, ErrorMessage.Length);
                            if (retval == 1)
                            {
                                step = "5: eDriver_Eui_Config ";
                                retval = Cls_eui.Eui_Config(out ErrorMessage, ErrorMessage.Length);
                                if (retval == 1)
                                {
                                    step = "6: eDriver_Config: ";
                                    retval = Cls_edriverdll.Edriver_Config(out ErrorMessage, ErrorMessage.Length);
                                }
                            }
                        }
                    }
                }
                // The EUI backend is marked ready (I2C_init = InitEUI, status 0) only when all six
                // stages returned 1.
                if (retval == 1)
                {
                    I2C_init_msg = "EUI Init Successful";
                    I2C_init = InitEUI; // 2;
                    I2C_init_status = 0;
                    I2C_init_color = Color.LawnGreen;
                }
                else
                {   // application unknown failure
                    // Setting I2C_init back to UnInit makes the next transfer see a mismatch with
                    // I2C_select and retry initialisation.
                    I2C_init_msg = "EUI not initialized" + step + "failed.  " + System.Text.Encoding.ASCII.GetString(ErrorMessage) + "\0";
                    I2C_init = UnInit;  // 0; manual trigger at start
                    I2C_init_status = -1;
                    I2C_init_color = Color.Pink;
                }
            }
            catch (Exception e_object)
            {
                // An exception from any stage is reported like a failed return, naming the stage
                // held in step; the method returns -1 instead of throwing.
                I2C_init_msg = "EUI not initialized: EXCEPTION at " + step + " EUI dll msg: " + System.Text.Encoding.ASCII.GetString(ErrorMessage) + "\0";
                I2C_init = UnInit; // 0;
                I2C_init_status = -1;
                I2C_init_color = Color.Pink;
                return I2C_init_status;
            }
            return I2C_init_status;
        }  // END of Init_EUI()


        /// <summary>
        /// Sets the not-initialised state and returns -1 on every call, and Init_Greta below does
        /// the same, so neither InitSFP nor InitGreta ever ends with status 0.
        /// </summary>
        public static Int32 Init_SFP()
        {
            I2C_init_msg = "Native SFP+ Evaluation Board USB not initialized. TBD";
            I2C_init = UnInit; // 0; manual trigger at start
            I2C_init_status = -1;
            I2C_init_color = Color.Pink;
            return I2C_init_status;
        }
        public static Int32 Init_Greta()
        {
            I2C_init_msg = "Greta Light USB not initialized.  TBD";
            I2C_init = UnInit; // 0; manual trigger at start
            I2C_init_status = -1;
            I2C_init_color = Color.Pink;
            return I2C_init_status;
        }
        // *********************************************************************************************************
        // Read from Edriver_I2c_Read
        // 
        // Parameters:
        //        <dev_addr>:  16 bit ARIES I2C device
        //        <data_addr>: 16 bit ARIES I2C device address
        //  <data_addr_bytes>: address  1= 8 bit, 2 = 16 bit
        //        <target[ ]>: read values go here
        //    <numberOfBytes>: number of bytes to read
        //        <target_idx>: beginning of read location
        // @retval Returns EUI status
        public static Int32 I2C_Read(int dev_addr, int data_addr, int data_addr_bytes, ref short[] target, int numberOfBytes, int target_idx)
        {
            int i = 0;
            string DataAddrString = "";
            // Taken before any shared state is touched and released before the status event fires,
            // so handlers of that event run without holding the lock.
            mutx.WaitOne();

            //verify the target destination is within the image
            target_idx &= 0x0FFFF;

            //for future application selections, re-initialize at EUI init selection break
            if ((I2C_select != I2C_init) || (I2C_init_status != 0))
            {
                // A read can therefore run the whole DLL config chain; i2c_init_update is raised
                // while the mutex is held.
                initialize();
            }
            // Switches on I2C_init, not I2C_select, so after a failed initialise the read lands in
            // the UnInit case and only records an error.
            switch (I2C_init)
            {
                case InitEUI:    // selection 2 = EUI
                    // A fresh error buffer is made for each call. The read buffer is one byte
                    // longer than the request, and that length is passed to the DLL, but only
                    // numberOfBytes bytes are copied out.
                    Byte[] EUI_ErrorMessage = new Byte[EUI_errorbytes];
                    Byte[] EUI_rd = new Byte[numberOfBytes + 1];
                    // The DLL keeps a single address-width setting, so it is reconfigured only
                    // when the requested width differs from the cached one. Callers that alternate
                    // between 1 and 2 bytes pay for a reconfiguration on every switch.
                    if (EUI_addr_bytes != data_addr_bytes)
                    {
                        if (1 == Cls_edriverdll.Edriver_I2c_Addr_Ini(data_addr_bytes, out EUI_ErrorMessage, EUI_errorbytes))
                        {
                            EUI_addr_bytes = data_addr_bytes;
                        }
                    }
                    // Tested again rather than using an else, because a refused
                    // Edriver_I2c_Addr_Ini leaves the cache unchanged and must reach the
                    // size-change error below.
                    if (EUI_addr_bytes == data_addr_bytes)
                    {
                        // Any width other than 1 is treated as 16-bit. Masking keeps the address
                        // within that width: for example, 0x1D0 with one address byte becomes 0xD0
                        // and is logged as "D0".
                        if (data_addr_bytes == 1)
                        {
                            data_addr &= 0x0FF;
                            DataAddrString = data_addr.ToString("X2");
                        }
                        else
                        {
                            data_addr &= 0x0FFFF;
                            DataAddrString = data_addr.ToString("X4");
                        }

                        // A return of 1 means success; the bytes are then widened to short and
                        // stored in target starting at target_idx.
                        if (1 == Cls_edriverdll.I2C_Read(dev_addr, data_addr, numberOfBytes, 0 /*noDelay*/, out EUI_rd, numberOfBytes + 1, out EUI_ErrorMessage, 32))
                        { for (i = 0; i < numberOfBytes; i++) target[target_idx + i] = EUI_rd[i];
                            I2C_comm_status = 0;
                            I2C_comm_msg = "I2C Read " + dev_addr.ToString("X2") + ":" + DataAddrString + " " + numberOfBytes.ToString("D") + " bytes OK";
                            I2C_comm_color = Color.LawnGreen;
                        }
                        else
                        {
                            I2C_comm_status = -1;
                            // GetEncoding(1252) throws on runtimes where Windows code page 1252 is
                            // not available. The empty catch keeps the failure status and colour,
                            // and the message then keeps its previous text.
                            try
                            {
                                I2C_comm_msg = "I2C Read " + dev_addr.ToString("X2") + ":" + DataAddrString + " " + numberOfBytes.ToString("D") + " bytes FAILED" + "\r\n" + Encoding.GetEncoding(1252).GetString(EUI_ErrorMessage);
                            }
                            catch { }
                            I2C_comm_color = Color.Pink;
                        }
                    }
                    else
                    {
                        // Reached when the width change was refused: no transfer is attempted and
                        // target is left unchanged.
                        I2C_comm_status = -1;
                        I2C_comm_msg = "EUI data address size change failed, no bytes read" + "\r\n" + Encoding.GetEncoding(1252).GetString(EUI_ErrorMessage);
                        I2C_comm_color = Color.Pink;
                    }
                    break;
                // The non-EUI cases do no I/O and only record an error. DataAddrString stays
                // empty, so their log line shows two adjacent colons, such as "Read  A2::".
                case InitSFP:
                    I2C_comm_status = -1;
                    I2C_comm_msg = "SFP+ Eval native USB not yet implemented.  Pick EUI or FIC2USB";
                    I2C_comm_color = Color.Pink;
                    break;
                case InitGreta:
                    I2C_comm_status = -1;
                    I2C_comm_msg = "Greta USB not yet implemented.  Pick EUI or FIC2USB";
                    I2C_comm_color = Color.Pink;
                    break;
                case UnInit:
                    I2C_comm_status = -1;
                    I2C_comm_msg = "No USB interface selection.  Pick EUI or FIC2USB";
                    I2C_comm_color = Color.Pink;
                    break;
                default:
                    I2C_comm_status = -1;
                    I2C_comm_msg = "Bogus USB interface selection.  Pick EUI or FIC2USB";
                    I2C_comm_color = Color.Pink;
                    break;
            }
            //log the read operation
            StringBuilder buildReadString = new StringBuilder(16384);
            // Produces "Read  " plus the device in two hex digits, a colon, the address string and
            // another colon. For example, dev 0xA2 and address "D0" give "Read  A2:D0:". On
            // success the bytes follow on the next line as two-digit hex values separated by
            // spaces.
            buildReadString.AppendFormat("{3,0}{0,0:X2}{2,0}{1,0}{2,0}", dev_addr, DataAddrString, ":", "Read  ");
            if (I2C_comm_status >= 0)
            {
                buildReadString.AppendLine();
                for (i = 0; i < numberOfBytes; i++)
                    buildReadString.AppendFormat("{0:X2}", target[target_idx + i]).Append(" ");
            }
            else
            {
                buildReadString.Append(" FAILED").AppendLine();
            }
            // AppendLine("\n") adds a blank separator line, and the older log text is appended
            // after the new entry, so the newest transfer appears at the top.
            buildReadString.AppendLine("\n").Append(I2C_LogString);
            // Keeping the first I2C_MaxLogString characters keeps the newest entries; a single
            // large read can push all older history out.
            buildReadString.Length = Math.Min(buildReadString.Length, Convert.ToInt32(I2C_MaxLogString)); // Read or write 200max x 4 chars/byte(worst case) = 800 +start + end
            I2C_LogString = buildReadString.ToString();
            mutx.ReleaseMutex();
            // The status event is raised only on foreground threads; transfers made on background
            // threads update I2C_comm_* and the log without raising i2c_status_update.
            if (!Thread.CurrentThread.IsBackground)
            {
                I2C.i2c_status_update(null, EventArgs.Empty);
            }
            return I2C_comm_status;
        } // end of I2C_Read

        // Parameters:
        //        <dev_addr>:  16 bit ARIES I2C device
        //        <data_addr>: 16 bit ARIES I2C device address
        //  <data_addr_bytes>: address  1= 8 bit, 2 = 16 bit
        //        <src[ ]>: values to write come from here
        //    <numberOfBytes>: number of bytes to write
        //        <src_idx>: beginning of write location
        // @retval Returns EUI status
        public static Int32 I2C_Write(int dev_addr, int data_addr, int data_addr_bytes, short[] src, int numberOfBytes, int src_idx)
        {
            int i = 0;
            string DataAddrString = "";
            // The same lock, re-initialisation and address-width caching rules as in I2C_Read
            // apply here.
            mutx.WaitOne();

            //verify the source destination is within the image
            src_idx &= 0x0FFFF;

            //for future application selections, re-initialize at EUI init selection break
            if ((I2C_select != I2C_init) || (I2C_init_status != 0))
            {
                initialize();
            }
            switch (I2C_init)
            {
                case InitEUI:    // selection 2 = EUI
                    Byte[] EUI_ErrorMessage = new Byte[EUI_errorbytes];
                    // The buffer is one byte longer than needed; only the first numberOfBytes
                    // entries are filled, and numberOfBytes is passed as the count.
                    Byte[] EUI_wr = new Byte[numberOfBytes + 1];
                    if (EUI_addr_bytes != data_addr_bytes)
                    {
                        if (1 == Cls_edriverdll.Edriver_I2c_Addr_Ini(data_addr_bytes, out EUI_ErrorMessage, EUI_errorbytes))
                        {
                            EUI_addr_bytes = data_addr_bytes;
                        }
                    }
                    if (EUI_addr_bytes == data_addr_bytes)
                    {
                        if (data_addr_bytes == 1)
                        {
                            data_addr &= 0x0FF;
                            DataAddrString = data_addr.ToString("X2");
                        }
                        else
                        {
                            data_addr &= 0x0FFFF;
                            DataAddrString = data_addr.ToString("X4");
                        }

                        // The cast keeps only the low byte of each short, so 0x1A5 is sent as
                        // 0xA5. src must hold at least src_idx + numberOfBytes entries, or the
                        // copy throws IndexOutOfRangeException before anything is sent.
                        for (i = 0; i < numberOfBytes; i++) EUI_wr[i] = (Byte)src[src_idx + i];
                        // A return of 1 means success; the failure message built here carries no
                        // DLL error text.
                        if (1 == Cls_edriverdll.I2C_Write(dev_addr, data_addr, numberOfBytes, 0 /*NoDelay*/, EUI_wr, out EUI_ErrorMessage, EUI_errorbytes))
                        {
                            I2C_comm_status = 0;
                            I2C_comm_msg = "I2C Write " + dev_addr.ToString("X2") + ":" + DataAddrString + " " + numberOfBytes.ToString("D") + " bytes OK";
                            I2C_comm_color = Color.LawnGreen;
                        }
                        else
                        {
                            I2C_comm_status = -1;
                            I2C_comm_msg = "I2C Write " + dev_addr.ToString("X2") + ":" + DataAddrString + " " + numberOfBytes.ToString("D") + " bytes FAILED" ;
                            I2C_comm_color = Color.Pink;
                        }
                    }
                    else
                    {
                        I2C_comm_status = -1;
                        I2C_comm_msg = "EUI data address size change failed, no bytes read" + "\r\n" + Encoding.GetEncoding(1252).GetString(EUI_ErrorMessage);
                        I2C_comm_color = Color.Pink;
                    }
                    break;
                case InitSFP:
                    I2C_comm_status = -1;
                    I2C_comm_msg = "SFP+ Eval native USB not yet implemented.  Pick EUI or FIC2USB";
                    I2C_comm_color = Color.Pink;
                    break;
                case InitGreta:
                    I2C_comm_status = -1;
                    I2C_comm_msg = "Greta USB not yet implemented.  Pick EUI or FIC2USB";
                    I2C_comm_color = Color.Pink;
                    break;
                case UnInit:
                    I2C_comm_status = -1;
                    I2C_comm_msg = "No USB interface selection.  Pick EUI or FIC2USB";
                    I2C_comm_color = Color.Pink;
                    break;
                default:
                    I2C_comm_status = -1;
                    I2C_comm_msg = "Bogus USB interface selection.  Pick EUI or FIC2USB";
                    I2C_comm_color = Color.Pink;
                    break;
            }
            //log the write operation
            StringBuilder buildWriteString = new StringBuilder(16384);
            // Same header format as the read log but starting with "Write ", and the logged bytes
            // are the narrowed values that were sent.
            buildWriteString.AppendFormat("{3,0}{0,0:X2}{2,0}{1,0}{2,0}", dev_addr, DataAddrString, ":", "Write "); 
            if (I2C_comm_status >= 0)
            {
                buildWriteString.AppendLine();
                for (i = 0; i < numberOfBytes; i++)
                    buildWriteString.AppendFormat("{0:X2}", (Byte)src[i + src_idx]).Append(" ");
            }
            else
            {
                buildWriteString.Append(": FAILED").AppendLine();
            }
            buildWriteString.AppendLine("\n").Append(I2C_LogString);
            buildWriteString.Length = Math.Min(buildWriteString.Length, Convert.ToInt32(I2C_MaxLogString)); // Read or write 200max x 4 chars/byte(worst case) = 800 +start + end
            I2C_LogString = buildWriteString.ToString();
            mutx.ReleaseMutex(); 
            // As in I2C_Read, the status event is skipped on background threads.
            if (!Thread.CurrentThread.IsBackground)
            {
                I2C.i2c_status_update(null, EventArgs.Empty);
            }
            return I2C_comm_status;
        }  // end of I2C_Write

        #endregion


        #region ARIES Specific Methods

        // ********************************************************************************************************
        //	  Set Data
        // 
        // Parameters:
        //		<image>: a pointer into either the EEPROM image, the RAM Image, or the Scratchpad Image
        //		<startaddr>:	(short) the desired address in the specified image to start writing bytes. 
        //               but, for the Backdoor scratchpad, the Scratchpad address range (0x0d000 - 0xeFFF).
        //               else the usual range for a 16Kbyte ARIES RAMImage (0x0000 - 0x3FFF)
        //		<bytes2write>:	(int) the number of bytes to write.
        //		<backdoor>:	(bool) If True {Backdoor }, if False{ FrontDoor } (default 
        // 
        // @retval Returns 0, but -1 if there is any error.
        public static Int32 setBytes(short[] image, int startaddr, int bytes2write, bool backdoor = BackDoor)
        {
            // Returns -1 on any refusal or failed chunk. It returns 0 on success, and also when
            // image is none of the three ModImage arrays, in which case nothing is written.
            // writeBytes is the length of the current chunk, wcdx both the image index and the
            // image address of that chunk, and pageStart the aligned start of the block it lies
            // in.
            int retVal = 0;
            int chunk = 0;
            int totalBytes = 0;
            int wcdx = 0;
            int addrbytes = 0;
            int writeBytes = 0;
            int pageStart = 0;
            // Last table sent through setTable; the starting value of -1 makes the first
            // front-door chunk always select its table.
            int setAddr = -1;
            // Held for the whole multi-chunk transfer so no other thread's transfer or table
            // select can slip between chunks.
            mutx.WaitOne();
            // Images are identified by reference equality with the ModImage arrays, not by their
            // contents.
            if (image == ModImage.EEPROMimage)
            {
                retVal = -1;
                I2C_comm_status = -1;
                I2C_comm_msg = "setBytes(" + image.ToString() + "," + startaddr.ToString("X5") + "," + bytes2write.ToString("X4") + (backdoor == true ? "BackDoor" : "FrontDoor") + ") error: EEPROM is not designed to be written directly.";
                I2C_comm_color = Color.Pink;
            }
            else if (image == ModImage.RAMimage)
            {
                // Clamps the range to end at ramsize: when startaddr + bytes2write reaches or
                // passes ramsize, the count becomes ramsize - startaddr. For example, ramsize
                // 0x4000, start 0x3FF0 and 0x20 bytes give 0x10 bytes. A start at or past ramsize
                // leaves a count of zero or less, so no chunk is sent.
                int ramsize = Globals.uPdefs[Globals.uPselect].ramsize;
                if (startaddr + bytes2write >= ramsize)
                    bytes2write = ramsize - startaddr;
                // Addresses from 0x1000 up take the back door even when the caller asked for the
                // front door.
                if ((backdoor == true) || (startaddr >= 0x1000))
                {   // Back Door addressing
                    // The back door needs both flags set; otherwise nothing is written and -1 is
                    // returned.
                    if ((ModImage.PasswordSet == true) && (ModImage.BackDoorOpen == true))
                    {
                        addrbytes = 2;
                        chunk = EUI_errorbytes;
                        // 0x10000 - 128 is 0xFF80, which rounds the start down to a 128-byte
                        // boundary, so the first chunk only runs to the end of that block. For
                        // example, start 0x0150 with 300 bytes gives chunks of 48 (0x150-0x17F),
                        // 128 (0x180-0x1FF) and 124 (0x200-0x27B) bytes.
                        pageStart = startaddr & (0x10000 - chunk);
                        wcdx = startaddr;
                        // Each pass sends the smaller of the bytes left and the bytes to the end
                        // of the current block, then moves wcdx to the next block start, so every
                        // chunk after the first starts on a block boundary.
                        while (totalBytes < bytes2write)
                        {
                            if (wcdx + (bytes2write - totalBytes) > pageStart + chunk)
                                writeBytes = pageStart + chunk - wcdx;
                            else
                                writeBytes = bytes2write - totalBytes;

                            // The image index is passed as both device address and source index,
                            // so the bytes sent are image[wcdx..] to the same address. On failure
                            // the loop exits with retVal -1, so the tags below are not set.
                            if (I2C_Write(0xFA, wcdx, addrbytes, image, writeBytes, wcdx) != 0)
                            {
                                // Chunks already sent stay written on the device, and I2C_comm_*
                                // keeps the failure recorded by I2C_Write.
                                retVal = -1;
                                break;
                            }
                            totalBytes += writeBytes;
                            pageStart += chunk;
                            wcdx = pageStart;
                            // Status is set to success after each chunk. The message is built
                            // after wcdx has moved, so it shows the start of the following block.
                            I2C_comm_status = 0;
                            I2C_comm_msg = "setBytes(" + image.ToString() + "," + wcdx.ToString("X5") + "," + writeBytes.ToString("X4") + ", Backdoor)  Write OK";
                            I2C_comm_color = Color.LawnGreen;
                        }
                        // Marks the full clamped range with tag bit 1 only when every chunk
                        // succeeded; getBytes marks read ranges with 4 instead.
                        if (retVal == 0)
                            ModImage.setTags(ModImage.RAMimageTags, startaddr, bytes2write, 1u);
                    }
                    else
                    {
                        retVal = -1;
                        I2C_comm_status = -1;
                        I2C_comm_msg = "setBytes(" + image.ToString() + "," + startaddr.ToString("X5") + "," + bytes2write.ToString("X4") + ", Backdoor) error: Back door not open or no password";
                        I2C_comm_color = Color.Pink;
                    }
                }
                else // front door addressing EEPROM 256 at 0xA0 and 0xA2
                {
                    // The front door moves 8-byte chunks with one-byte addressing to I2C_dev_addr.
                    addrbytes = 1;  // write 8 bytes at a time for write overlap protection
                    chunk = 8;  // makes the delay in frontdoor writes better
                    // Masking with 0xFFF8 rounds the start down to an 8-byte boundary, so no chunk
                    // straddles two blocks. For example, start 0x0105 with 10 bytes sends 3 bytes
                    // (0x105-0x107), then 7 bytes (0x108-0x10E).
                    pageStart = startaddr & (0x10000 - chunk);
                    wcdx = startaddr;
                    while (totalBytes < bytes2write)
                    {
                        if (wcdx + (bytes2write - totalBytes) > pageStart + chunk)
                            writeBytes = pageStart + chunk - wcdx;
                        else
                            writeBytes = bytes2write - totalBytes;
                        // Each 128-byte block of the image is one table: for example, 0x0150 >> 7
                        // = 2.
                        int page = wcdx >> 7; //  directly corresponds to ARIES Mile Board.
                        // setTable runs only when the table changes, so with 8-byte chunks a new
                        // table is written at most once per 16 chunks after the first.
                        if (page != setAddr)
                        {
                            if (setTable(page) < 0)
                            {
                                retVal = -1;
                                break;
                            }
                            setAddr = page;
                        }
                        // The device register comes from getFrontDoorDataAddress: image address
                        // 0x0150 maps to register 0xD0 in table 2, while the data still comes from
                        // image[wcdx].
                        int rstat = I2C_Write(I2C_dev_addr /*0xA2*/, getFrontDoorDataAddress(wcdx), addrbytes, image, writeBytes, wcdx);
                        if (rstat != 0)
                        {
                            retVal = -1;
                            break;
                        }
                        // A 5 ms pause follows every front-door chunk, including the last.
                        Globals.pause_mS(5);

                        totalBytes += writeBytes;
                        pageStart += chunk;
                        wcdx = pageStart;
                        I2C_comm_status = 0;
                        I2C_comm_msg = "setBytes(" + image.ToString() + "," + wcdx.ToString("X5") + "," + writeBytes.ToString("X4") + ", Backdoor)  Write OK";
                        I2C_comm_color = Color.LawnGreen;
                    }
                    if (retVal == 0)
                        ModImage.setTags(ModImage.RAMimageTags, startaddr, bytes2write, 1u);
                }
            }
            else if (image == ModImage.SCRimage)
            {
                // Scratchpad chunks are 128 bytes on both doors.
                chunk = EUI_errorbytes;
                int scaddr = startaddr;
                // The start is reduced by ModImage.MAX_SCR_MASK before clamping, while the error
                // messages below still print the caller's startaddr.
                scaddr &= ModImage.MAX_SCR_MASK;
                // Unlike the RAM branch, the door here follows the backdoor flag alone, with no
                // address threshold.
                if (backdoor == BackDoor)
                {
                    if ((ModImage.PasswordSet == true) && (ModImage.BackDoorOpen == true))
                    {
                        int scrsize = Globals.uPdefs[Globals.uPselect].scrsize;

                        // Same clamp as the RAM branch, against the selected processor's scrsize.
                        if ((scaddr + bytes2write) >= scrsize)
                            bytes2write = scrsize - scaddr;
                        // The address width comes from the processor definition picked by
                        // Globals.uPselect.
                        addrbytes = Globals.uPdefs[Globals.uPselect].backdoor_scraddrbytes; //  2; // EUI 
                        // 0x20000 - 128 rounds the start down to a 128-byte boundary for addresses
                        // up to 0x1FFFF.
                        pageStart = scaddr & (0x20000 - chunk);
                        wcdx = scaddr;
                        while (totalBytes < bytes2write)
                        {
                            if (wcdx + (bytes2write - totalBytes) > pageStart + chunk)
                                writeBytes = pageStart + chunk - wcdx;
                            else
                                writeBytes = bytes2write - totalBytes;
                            // Back-door scratchpad chunks go to device 0xF8 (the RAM back door
                            // uses 0xFA), with wcdx as both the register address and the image
                            // index.
                            if (I2C_Write(0xF8, wcdx, addrbytes, image, writeBytes, wcdx) != 0)
                            {
                                retVal = -1;
                                break;
                            }
                            totalBytes += writeBytes;
                            pageStart += chunk;
                            wcdx = pageStart;
                            I2C_comm_status = 0;
                            I2C_comm_msg = "setBytes(" + image.ToString() + "," + wcdx.ToString("X5") + "," + writeBytes.ToString("X4") + ", Backdoor) Write OK";
                            I2C_comm_color = Color.LawnGreen;
                        }
                        if (retVal == 0)
                            ModImage.setTags(ModImage.SCRimageTags, scaddr, bytes2write, 1u);
                    }
                    else
                    {
                        retVal = -1;
                        I2C_comm_status = -1;
                        I2C_comm_msg = "setBytes(" + image.ToString() + "," + startaddr.ToString("X5") + "," + bytes2write.ToString("X4") + ", Backdoor) error: Back door not open or no password";
                        I2C_comm_color = Color.Pink;
                    }
                }
                else if (ModImage.PasswordSet == true)
                {	//source address zero and image is scratchpad selects frontdoor source address zero
                    // The front-door scratchpad path needs only PasswordSet, not BackDoorOpen.
                    int scrsize = Globals.uPdefs[Globals.uPselect].scrsize;

                    if ((scaddr + bytes2write) >= scrsize)
                        bytes2write = scrsize - scaddr;
                    addrbytes = 1; // EUI
                    pageStart = scaddr & (0x20000 - chunk);
                    wcdx = scaddr;
                    while (totalBytes < bytes2write)
                    {
                        if (wcdx + (bytes2write - totalBytes) > pageStart + chunk)
                            writeBytes = pageStart + chunk - wcdx;
                        else
                            writeBytes = bytes2write - totalBytes;
                        // Scratchpad tables start at 0x20, one per 128 bytes, so address 0x0090
                        // selects table 0x21. Chunks are 128-byte aligned, so each chunk lies
                        // within one table and consecutive chunks select consecutive tables.
                        int page = 0x020 + (wcdx >> 7); //  directly corresponds to ARIES Mile Board.
                        if (page != setAddr)
                        {
                            if (setTable(page) < 0)
                            {
                                retVal = -1;
                                break;
                            }
                            setAddr = page;
                        }
                        // The register is the low 7 bits plus 0x80, so data always lands in
                        // registers 0x80-0xFF; for example, 0x0090 goes to register 0x90. No pause
                        // follows these chunks, unlike the RAM front-door loop.
                        if (I2C_Write(I2C_dev_addr /*0xA2*/, (wcdx & 0x7f) + EUI_errorbytes, addrbytes, image, writeBytes, wcdx) != 0)
                        {
                            retVal = -1;
                            break;
                        }
                        totalBytes += writeBytes;
                        pageStart += chunk;
                        wcdx = pageStart;
                        I2C_comm_status = 0;
                        I2C_comm_msg = "setBytes(" + image.ToString() + "," + wcdx.ToString("X5") + "," + writeBytes.ToString("X4") + ", Front Door)  Write OK";
                        I2C_comm_color = Color.LawnGreen;
                    }
                    // The tags use the masked start scaddr and the clamped count.
                    if (retVal == 0)
                        ModImage.setTags(ModImage.SCRimageTags, scaddr, bytes2write, 1u);
                }
                else
                {   // NOT set to backdoor and not PasswordSet for a front door transaction
                    // Refused without a password; nothing is written.
                    retVal = -1;
                    I2C_comm_status = -1;
                    I2C_comm_msg = "setBytes(" + image.ToString() + "," + startaddr.ToString("X5") + "," + bytes2write.ToString("X4") + ", Frontdoor) error: No password";
                    I2C_comm_color = Color.Pink;
                }
            }
            // Every branch reaches this single release, matching the WaitOne at the top.
            mutx.ReleaseMutex();
            return retVal;
        } // end of setBytes

        // Parameters:
        //		<image>: a pointer into either the EEPROM image, the RAM Image, or the Scratchpad Image
        //		<startaddr>:	(short) the address in the specified image to start reading bytes
        //		<bytes2read>:	(short) the number of bytes to read.
        //		<backdoor>:	(bool) if backdoor == true, else do front door reads
        //
        // @retval Returns 0, but -1 if there is any error
        //
        public static Int32 getBytes(short[] image, int startaddr, int bytes2read, bool backdoor = BackDoor)
        {
            // Mirrors setBytes with I2C_Read in place of I2C_Write: it uses the same clamping,
            // chunking, door selection and table handling. It returns 0 on success or for an
            // unrecognised image, and -1 otherwise. Here writeBytes holds the length of each read
            // chunk.
            int retVal = 0;
            int chunk = 0;
            int totalBytes = 0;
            int wcdx = 0;
            int addrbytes = 0;
            int writeBytes = 0;
            int pageStart = 0;
            int setAddr = -1;
            // Held across all chunks and the table selects, so no other thread's transfer can
            // change the table in between.
            mutx.WaitOne();
            if (image == ModImage.EEPROMimage)
            {
                retVal = -1;
                I2C_comm_status = -1;
                I2C_comm_msg = "getBytes(" + image.ToString() + "," + startaddr.ToString("X5") + "," + bytes2read.ToString("X4") + (backdoor == true ? "BackDoor" : "FrontDoor") + ") error: EEPROM is not designed to be read directly.";
                I2C_comm_color = Color.Pink;
            }
            else if (image == ModImage.RAMimage)
            {
                // Same clamp as setBytes: for example, ramsize 0x4000, start 0x3FF0 and 0x20 bytes
                // read 0x10 bytes.
                int ramsize = Globals.uPdefs[Globals.uPselect].ramsize;
                if (startaddr + bytes2read >= ramsize)
                    bytes2read = ramsize - startaddr;
                // Addresses from 0x1000 up are read through the back door regardless of the flag.
                if ((backdoor == true) || (startaddr >= 0x1000))
                {   // start at Back Door addressing
                    if ((ModImage.PasswordSet == true) && (ModImage.BackDoorOpen == true))
                    {
                        addrbytes = 2;
                        chunk = EUI_errorbytes;
                        // Rounds down to a 128-byte boundary, so the first read only runs to the
                        // end of that block.
                        pageStart = startaddr & (0x10000 - chunk);
                        wcdx = startaddr;
                        while (totalBytes < bytes2read)
                        {
                            if (wcdx + (bytes2read - totalBytes) > pageStart + chunk)
                                writeBytes = pageStart + chunk - wcdx;
                            else
                                writeBytes = bytes2read - totalBytes;

                            // Passing image by ref lets I2C_Read fill the caller's array at wcdx,
                            // so when a later chunk fails, the earlier chunks are already stored.
                            if (I2C_Read(0xFA, wcdx, addrbytes, ref image, writeBytes, wcdx) != 0)
                            {
                                retVal = -1;
                                break;
                            }
                            totalBytes += writeBytes;
                            pageStart += chunk;
                            wcdx = pageStart;
                            I2C_comm_status = 0;
                            I2C_comm_msg = "getBytes(" + image.ToString() + "," + wcdx.ToString("X5") + "," + writeBytes.ToString("X4") + ", Backdoor)  Read OK";
                            I2C_comm_color = Color.LawnGreen;
                        }
                        // A fully successful read marks the clamped range with tag bit 4.
                        if (retVal == 0)
                            ModImage.setTags(ModImage.RAMimageTags, startaddr, bytes2read, 4u);
                    }
                    else
                    {
                        retVal = -1;
                        I2C_comm_status = -1;
                        I2C_comm_msg = "getBytes(" + image.ToString() + "," + startaddr.ToString("X5") + "," + bytes2read.ToString("X4") + ", Backdoor) error: Back door not open or no password";
                        I2C_comm_color = Color.Pink;
                    }
                }
                else // front door addressing EEPROM 256 at 0xA0 and 0xA2
                {
                    addrbytes = 1;  // Front door read 8 bytes max at aleast 5msecs
                    chunk = 8; // maximize use of I2C_Read  
                    pageStart = startaddr & (0x10000 - chunk);
                    wcdx = startaddr;
                    while (totalBytes < bytes2read)
                    {
                        if (wcdx + (bytes2read - totalBytes) > pageStart + chunk)
                            writeBytes = pageStart + chunk - wcdx;
                        else
                            writeBytes = bytes2read - totalBytes;
                        // One table per 128 bytes, for example 0x0150 >> 7 = 2; setTable runs only
                        // when this changes.
                        int page = wcdx >> 7; //  directly corresponds to ARIES spec.
                        if (page != setAddr)
                        {
                            if (setTable(page) < 0)
                            {
                                retVal = -1;
                                break;
                            }
                            setAddr = page;
                        }
                        // Same register mapping as the front-door writes: image address 0x0150 is
                        // read from register 0xD0.
                        int rstat = I2C_Read(I2C_dev_addr /*0xA2*/, getFrontDoorDataAddress(wcdx), addrbytes, ref image, writeBytes, wcdx);
                        if (rstat != 0)
                        {
                            retVal = -1;
                            break;
                        }
                        // 5 ms pause after each 8-byte front-door read.
                        Globals.pause_mS(5);
                        totalBytes += writeBytes;
                        pageStart += chunk;
                        wcdx = pageStart;
                        I2C_comm_status = 0;
                        I2C_comm_msg = "getBytes(" + image.ToString() + "," + wcdx.ToString("X5") + "," + writeBytes.ToString("X4") + ", Backdoor)  Read OK";
                        I2C_comm_color = Color.LawnGreen;
                    }
                    if (retVal == 0)
                        ModImage.setTags(ModImage.RAMimageTags, startaddr, bytes2read, 4u);
                }
            }
            else if (image == ModImage.SCRimage)
            {
                chunk = EUI_errorbytes;
                int scaddr = startaddr;
                scaddr &= ModImage.MAX_SCR_MASK;
                // As in setBytes, the scratchpad door follows the flag alone.
                if (backdoor == BackDoor)
                {
                    if ((ModImage.PasswordSet == true) && (ModImage.BackDoorOpen == true))
                    {
                        int scrsize = Globals.uPdefs[Globals.uPselect].scrsize;
                        if ((scaddr + bytes2read) >= scrsize)
                            bytes2read = scrsize - scaddr;
                        // The address width comes from the selected processor definition.
                        addrbytes = Globals.uPdefs[Globals.uPselect].backdoor_scraddrbytes; // EUI 2
                        pageStart = scaddr & (0x20000 - chunk);
                        wcdx = scaddr;
                        while (totalBytes < bytes2read)
                        {
                            if (wcdx + (bytes2read - totalBytes) > pageStart + chunk)
                                writeBytes = pageStart + chunk - wcdx;
                            else
                                writeBytes = bytes2read - totalBytes;
                            // Back-door scratchpad reads use device 0xF8 with wcdx as both
                            // register and image index.
                            if (I2C_Read(0xF8, wcdx, addrbytes, ref image, writeBytes, wcdx) != 0)
                            {
                                retVal = -1;
                                break;
                            }
                            totalBytes += writeBytes;
                            pageStart += chunk;
                            wcdx = pageStart;
                            I2C_comm_status = 0;
                            I2C_comm_msg = "getBytes(" + image.ToString() + "," + wcdx.ToString("X5") + "," + writeBytes.ToString("X4") + ", Backdoor) Read OK";
                            I2C_comm_color = Color.LawnGreen;
                        }
                        if (retVal == 0)
                            ModImage.setTags(ModImage.SCRimageTags, scaddr, bytes2read, 4u);
                    }
                    else
                    {
                        retVal = -1;
                        I2C_comm_status = -1;
                        I2C_comm_msg = "getBytes(" + image.ToString() + "," + startaddr.ToString("X5") + "," + bytes2read.ToString("X4") + ", Backdoor) error: Back door not open or no password";
                        I2C_comm_color = Color.Pink;
                    }
                }
                else if (ModImage.PasswordSet == true)
                {   //source address zero and image is scratchpad selects frontdoor source address zero
                    // Clamped against scrsize like the back-door branch; only PasswordSet is
                    // needed.
                    int scrsize = Globals.uPdefs[Globals.uPselect].scrsize;
                    if ((scaddr + bytes2read) >= scrsize)
                        bytes2read = scrsize - scaddr;
                    addrbytes = 1; // EUI
                    pageStart = scaddr & (0x20000 - chunk);
                    wcdx = scaddr;
                    while (totalBytes < bytes2read)
                    {
                        if (wcdx + (bytes2read - totalBytes) > pageStart + chunk)
                            writeBytes = pageStart + chunk - wcdx;
                        else
                            writeBytes = bytes2read - totalBytes;
                        // Address 0x0090 selects table 0x21; each 128-byte chunk uses its own
                        // table.
                        int page = 0x020 + (wcdx >> 7); //  directly corresponds to ARIES Mile Board.
                        if (page != setAddr)
                        {
                            if (setTable(page) < 0)
                            {
                                retVal = -1;
                                break;
                            }
                            setAddr = page;
                        }
                        // Reads from registers 0x80-0xFF into image at wcdx; no pause follows.
                        if (I2C_Read(I2C_dev_addr /*0xA2*/, (wcdx & 0x7f) + EUI_errorbytes, addrbytes, ref image, writeBytes, wcdx) != 0)
                        {
                            retVal = -1;
                            break;
                        }
                        totalBytes += writeBytes;
                        pageStart += chunk;
                        wcdx = pageStart;
                        I2C_comm_status = 0;
                        I2C_comm_msg = "getBytes(" + image.ToString() + "," + wcdx.ToString("X5") + "," + writeBytes.ToString("X4") + ", Front Door)  Read OK";
                        I2C_comm_color = Color.LawnGreen;
                    }
                    if (retVal == 0)
                        ModImage.setTags(ModImage.SCRimageTags, startaddr, bytes2read, 4u);
                }
                else
                {   // NOT set to backdoor and not PasswordSet for a front door transaction
                    // Refused without a password; image is left unchanged.
                    retVal = -1;
                    I2C_comm_status = -1;
                    I2C_comm_msg = "getBytes(" + image.ToString() + "," + startaddr.ToString("X5") + "," + bytes2read.ToString("X4") + ", Frontdoor) error: No password";
                    I2C_comm_color = Color.Pink;
                }
            }
            // Single release point for all branches.
            mutx.ReleaseMutex();
            return retVal;
        }  // EOF getBytes

        /// <summary>
        /// Backdoor enable tables write Front door
        /// </summary>
        /// <param name="table">EEPROM page to be accessed so that the EEPROM page data will appear starting at address 0x0080</param>
        /// <returns>0 = OK; -1 = fail</returns>
        public static Int32 setTable(int table)
        {
            // Stores the low byte of the table number in RAMimage at I2C_tbl_addr, so 0x121
            // becomes 0x21. The stored copy changes before the write, whether or not the write
            // succeeds.
            ModImage.RAMimage[I2C_tbl_addr] = (Byte)(table & 0x00FF);
            // Tag bit 1 marks this byte the same way setBytes marks written RAM bytes.
            ModImage.RAMimageTags[I2C_tbl_addr] |= 1u;
            // Sends that one byte from RAMimage to register I2C_tbl_addr of I2C_dev_addr with
            // one-byte addressing and returns I2C_Write's 0 or -1. I2C_Write takes the mutex, so
            // this also works when called outside setBytes and getBytes.
            return I2C_Write(I2C_dev_addr /*0xA2*/, I2C_tbl_addr, 1, ModImage.RAMimage, 1, I2C_tbl_addr);
        }

        /// <summary>
        /// The table for an image address is address &gt;&gt; 7, so 0x0150 selects table 2.
        /// </summary>
        public static Int32 setTableByAddress(int address)
        {
            return setTable(address >> 7);
        }

        /// <summary>
        /// Maps an image address onto the device register window. Addresses 0-127 map to
        /// themselves, and higher addresses map to 0x80 plus their low 7 bits, so 0x0150 becomes
        /// 0xD0 and 0x3FF becomes 0xFF. Above 127 only the low 7 bits survive, so the table must be
        /// chosen separately with setTable.
        /// </summary>
        public static int getFrontDoorDataAddress(int address)
        {
            if (address <= 127)
                return address & 127;
            return (address & 127) | 128;
        }

        /// <summary>
        /// Splits a write so no piece crosses an 8-byte boundary of the device address, pausing
        /// delayms after each piece. With write_addr 0x05 and 10 bytes, it sends 3 bytes at 0x05,
        /// then 7 bytes at 0x08. Each piece goes to device 0xA0 with one-byte addressing.
        /// </summary>
        public static Int32 I2C_Write_Mod8(Int32 dev_addr, Int32 write_addr, Int32 addr_bytes, Int16[] image, Int32 bytes2write, Int32 image_addr, int delayms = 10)
        {
            int retVal = 0;
            int writeBytes = 0;
            int wcdx = write_addr;
            for (int i = 0; i < bytes2write; i++)
            {
                writeBytes++;
                // A piece is sent after the byte whose address ends in binary 111, or after the
                // last byte.
                if (((write_addr + i) & 7) == 7 || i >= (bytes2write - 1))
                {
                    // Results are OR-ed together, so -1 from any piece makes the total -1, while
                    // the remaining pieces are still sent.
                    retVal |= I2C_Write(0xA0, wcdx, 1, image, writeBytes, image_addr);
                    wcdx += writeBytes;
                    image_addr += writeBytes;
                    writeBytes = 0;
                    Globals.pause_mS(delayms);
                }
            }
            return retVal;
        } // end of I2C_Write_Mod8

        /// <summary>
        /// Copies numberOfBytes from ModImage.RAMimage at data_addr, keeping the low byte of each
        /// short, and sends them through Edriver_Mem_Write with CommFrame. It returns the DLL's raw
        /// status, where 1 means success (as HCI_Read checks), not the 0/-1 that I2C_Write returns.
        /// </summary>
        public static int HCI_Write(int dev_addr, int data_addr, int numberOfBytes)
        {
            mutx.WaitOne();
            int returnStatus = 0;
            // EUI_errorbytes >> 2 gives a 32-byte error buffer; the DLL is passed a length of 0x1E
            // (30).
            byte[] ErrorMessage = new byte[EUI_errorbytes>>2];
            byte[] wbuf = new byte[numberOfBytes];
            int paddingByte = 1; // Use 0 (no padding) port[1]-data_addr, or 1 (padding) port[2:1]-data_addr
            int paddingValue = paddingByte; // set the inserted padded bytes for application
            // The length is given in bits: 4 bytes give datalength 32 and datalength_max 31, with
            // padding fixed at 1.
            int datalength = paddingValue * numberOfBytes * 8;
            int datalength_max = datalength - 1;
            for (int i= 0; i < numberOfBytes; i++)
                wbuf[i] = (Byte)ModImage.RAMimage[data_addr + i];

            // Holding the mutex keeps this transfer from interleaving with I2C transfers on other
            // threads.
            returnStatus = Cls_edriver_mem_dll.Edriver_Mem_Write(dev_addr, CommFrame, data_addr, numberOfBytes, paddingValue, datalength_max, datalength, 0, wbuf, out ErrorMessage, 0x001E);
            mutx.ReleaseMutex();
            return returnStatus;
        } //EOF HCI_Write

        /// <summary>
        /// Takes the same parameters as HCI_Write and reads into ModImage.RAMimage at data_addr,
        /// returning the DLL's raw status.
        /// </summary>
        public static int HCI_Read(int dev_addr, int data_addr, int numberOfBytes)
        {
            mutx.WaitOne();
            int returnStatus = 0;
            int i = 0;
            byte[] ErrorMessage = new byte[EUI_errorbytes >> 2];
            byte[] rbuf = new byte[numberOfBytes];
            int paddingByte = 1; // Use 0 (no padding) port[1]-data_addr, or 1 (padding) port[2:1]-data_addr
            int paddingValue = paddingByte; // set the inserted padded bytes for application
            int datalength = paddingValue * numberOfBytes * 8;
            int datalength_max = datalength - 1;
            // rbuf is prefilled from the image, but the out parameter of Edriver_Mem_Read replaces
            // it with the DLL's buffer.
            for (i= 0; i < numberOfBytes; i++)
                rbuf[i] = (Byte)ModImage.RAMimage[data_addr + i];
            returnStatus = Cls_edriver_mem_dll.Edriver_Mem_Read(dev_addr, CommFrame, data_addr, numberOfBytes, paddingValue, datalength_max, datalength, 0, out rbuf, numberOfBytes, out ErrorMessage, 0x001E);
            // The image is updated only when the DLL returns 1; on failure it keeps its old
            // contents.
            if (returnStatus == 1)
            {
                for (i = 0; i < numberOfBytes; i++)
                    ModImage.RAMimage[data_addr + i] = rbuf[i];
            }
            mutx.ReleaseMutex();
            return returnStatus;
        }  // EOF HCI_Read

        /// <summary>
        /// Empties the log and reports success. Unlike reads and writes, it raises
        /// i2c_status_update on any thread and does not take the mutex.
        /// </summary>
        public static void I2C_ReadLogClear()
        {
            I2C.I2C_LogString = "";
            I2C.I2C_comm_msg = "Logger CLEARED";
            I2C.I2C_comm_status = 0;
            I2C.i2c_status_update(null, EventArgs.Empty);
        }

        #endregion
    }
    /// <summary>
    /// Holds bootloader-enable transfer settings (device address, frame, memory address, data
    /// format, length, data bytes and delay) as get/set properties, with no checks or behaviour
    /// attached.
    /// </summary>
    class BootLoader_Enable
    {
        /// <summary>
        /// Backing fields start at zero, and data_value starts as null, until their properties are
        /// set.
        /// </summary>
        int dev_addr;
        int com_frame;
        int mem_addr;
        int data_format;
        int data_len;
        byte[] data_value;
        int delay;

        public int DevAddr
        {
            set { dev_addr = value; }
            get { return dev_addr; }
        }
        public int ComFrame
        {
            set { com_frame = value; }
            get { return com_frame; }
        }
        public int MemAddr
        {
            set { mem_addr = value; }
            get { return mem_addr; }
        }
        public int DataFormat
        {
            set { data_format = value; }
            get { return data_format; }
        }
        public int DataLength
        {
            set { data_len = value; }
            get { return data_len; }
        }
        public byte[] DataValue
        {
            set { data_value = value; }
            get { return data_value; }
        }
        public int Delay
        {
            set { delay = value; }
            get { return delay; }
        }


    }
}

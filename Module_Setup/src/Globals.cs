using System;
using System.Diagnostics;
using System.Windows.Forms;
using FileIO;
using Bulb;
using Utility;
using TWControl;
using eDriver_IO;

namespace Module_Setup
{
    public static class Globals
    {
        public const string AppNameString = "P4_Tester";
        public const string RevisionString = "  2015 01 12";
        public const string VersionString = AppNameString + RevisionString;

        //variables to select type of uP in chip
        //uPselect is changed by tester software using module connector to reset screen object properties and switch image
        public static int uPselect = 0; //0,1,2 etc defined by uPtypes
        /// <summary>
        /// The integer value of each member is used as an index into uPdefs and is stored in
        /// uPselect, so members and uPdefs entries must stay in the same order.
        /// </summary>
        public enum uPtypes { none, FCC02, FCC03, Sldpa, iCDR, i32XCDR, qCDR }
        //DO NOT CHANGE ORDER OF uPtypes !!!   Patch program depends on this number mapping;i.e., 4=iCDR

        //source which triggers event when uPselect changes
        public static event EventHandler uPselect_changed = delegate { };
        static int prior_uP_type = -1;

        /// <summary>
        /// Raises uPselect_changed only when uPselect differs from the value seen on the last call,
        /// so repeated calls with the same selection fire nothing; prior_uP_type starts at -1 so
        /// the first call always fires.
        /// </summary>
        internal static void call_uPselect_changed()
        {
            if (prior_uP_type != uPselect)
            {
                prior_uP_type = uPselect;
                // Sender is null; handlers must read uPselect themselves rather than the sender.
                uPselect_changed(null, EventArgs.Empty);
            }
        }

        //Attributes contained in both Engineering and Manufacturing mode
        public class uPdef
        {
            public string name;
            /// <summary>
            /// Stored as space-separated hex byte text, not as an integer.
            /// </summary>
            public string pw; //32 bit unlock word to enable read/program/erase with uP num attached
            //RAM & EEPROM are expected to be a multiple of 16 bytes
            public int ramsize;   //size of RAM
            public int eesize;   //size of EEPROM which can be read & written
            public int idsize;    //bytes of serial ID read
            public int scrsize;   //size of SCRATCHPAD RAM 
            /// <summary>
            /// Values above 0xFFFF, such as 0x10079, lie outside a 16-bit address range.
            /// </summary>
            public int chipIDaddr;  //start of chip ID string
            public int backdoorkey_addr;  //backdoor key regaster addr
            public int backdoorkey;       //backdoor key data
            public int backdoor_devaddr;  //backdoor device address for break mode
            /// <summary>
            /// Number of address bytes used when addressing scratchpad through the backdoor; 1 for
            /// FCC02 to FCC04 chips, 2 for the FCC05 chips.
            /// </summary>
            public int backdoor_scraddrbytes;  //device isn't a true 2 byte, 16 bit apparently ???
        }
        /// <summary>
        /// One entry per uPtypes member, in the same order; entry 0 belongs to none.
        /// </summary>
        public static readonly uPdef[] uPdefs = {
            new uPdef { name = "none", pw="00 00 00 00   ", ramsize=16*4096, eesize=16*4096, idsize=128, scrsize=0, chipIDaddr=0, backdoorkey_addr= 0, backdoorkey= 0, backdoor_devaddr= 0, backdoor_scraddrbytes= 1 },
            new uPdef { name = "FCC       (FCC02)", pw="C6 6A A4 66 A0", ramsize= 4096, eesize= 4096, idsize=128, scrsize=0x100, chipIDaddr=0x10079, backdoorkey_addr= 0x1082, backdoorkey=0x02, backdoor_devaddr=0x1083, backdoor_scraddrbytes=1},
            new uPdef { name = "FCC       (FCC03)", pw="C6 6A A4 66 A0", ramsize= 4096, eesize= 4096, idsize=128, scrsize=256, chipIDaddr=0x10079, backdoorkey_addr= 4154, backdoorkey=0x04, backdoor_devaddr=0x1083, backdoor_scraddrbytes=1}, 
            new uPdef { name = "SmartLDPA (FCC04)", pw="D1 C4 D3 C5 A0", ramsize= 8192, eesize= 8192, idsize=128, scrsize=256, chipIDaddr=0x10079, backdoorkey_addr=0x1001A, backdoorkey=0x04, backdoor_devaddr=0x1004E, backdoor_scraddrbytes=1}, 
            new uPdef { name = "iCDR      (FCC04)", pw="D1 C4 D3 C5 A0", ramsize= 8192, eesize= 8192, idsize=128, scrsize=256, chipIDaddr=0x10079, backdoorkey_addr=0x1001A, backdoorkey=0x04, backdoor_devaddr=0x1004E, backdoor_scraddrbytes=1}, 
            new uPdef { name = "i32XCDR   (FCC05)", pw="C5 99 89 83 A0", ramsize=16384, eesize=16384, idsize=128, scrsize=   2048, chipIDaddr=0x10000, backdoorkey_addr=0x1003c, backdoorkey=0x02, backdoor_devaddr=0x1004A, backdoor_scraddrbytes=2},
            new uPdef { name = "qCDR      (FCC05)", pw="C5 99 89 83 A0", ramsize=16384, eesize=16384, idsize=128, scrsize=   2048, chipIDaddr=0x10000, backdoorkey_addr=0x1003c, backdoorkey=0x02, backdoor_devaddr=0x1004A, backdoor_scraddrbytes=2}
        };

        //defining backdoor (through RAM) means the module firmware can't be be using test RAM while you're talking to the module
        //With the FCC chip, it's best to read the firmware version to ignore this raram stuff in tester code so it doesn't mess up monitoring, etc
        public const int FccDefaultDevAddr = 0xFE;  //causes problemsn with some fcc04 programming see raDevAddr code

        public const int FccRamBackdoor = 0x00FA;
        public const int FccSCRbackdoor = 0x00F8;  //can't write to this address, but can read to verify
        public const int FrontDoor1 = 0xA2;   //fron door using dynamic dev addr changes
        public const int FrontDoor2 = 0xA0;   //normal front door r/w using default dev addr

        public const int FIRMWARE_VERSION_addr = 0x027C;

        public static string get_FirmwareVersion_string() //only FCC04.x and above can call this, versions before didn't have this
        {
            // Gives four bytes from RAM 0x027C to 0x027F as hex joined by dashes, for example
            // bytes 4,1,0,10 give "04-01-00-0A".
            return ModImage.RAMimage[FIRMWARE_VERSION_addr + 0].ToString("X2") + '-' +
                   ModImage.RAMimage[FIRMWARE_VERSION_addr + 1].ToString("X2") + '-' +
                   ModImage.RAMimage[FIRMWARE_VERSION_addr + 2].ToString("X2") + '-' +
                   ModImage.RAMimage[FIRMWARE_VERSION_addr + 3].ToString("X2");
        }
        
        //following returns a string that describes the chip version
        //" FCC, SUN, JAN04, NSC, MPW, MM9676A, 28pQFN:1026101";
        //" FCC, MERCURY, JAN04, NSC, MPW Metal 1, MM9676AB, 28pQFN:1030321";
        //" FCC-B, VENUS, AUG04, NSC, Prod, MM9676BB, 28pQFN:1032038/1033417";
        //" FCC-C, EARTH, NOV04, NSC, Prod Metal 1, MM9676BC, 28pQFN:1034850";
        //" FCC-D/FCC2-D, MARS, FEB05, NSC, Prod Metal 2, MM9676BD, 28pQFN:1039943/1039799, 25pBGA:1039798/1041222";
        //FCC3C-Q/FCC3C-B, JUPITER, MAR07, STM, Prod, W252ACJ, 28pQFN:1072598, 25pBGA:1072599";
        //" SMARTLDPA1A,FCC04,JAN08,STM,B9C748_A,32pQFN:1069400";
        //" SMARTLDPA2A,FCC04,JUL08,STM,B9C830_A,32pQFN:1079985";
        //" SMARTLDPA3A,FCC04,MAY09,STM,B9C917_A,32pQFN:1099785";
        //" i32XCDR1A,FCC05,JAN13,STM,R16AAJ,1195658";
        public static string get_ChipVersion_string()
        {
            string chipversion;
            int ind = 0;
            // Builds the version key as eight hex bytes from scratchpad offsets 0 to 7, separated
            // by single spaces.
            chipversion = ModImage.SCRimage[ind + 0].ToString("X2") + " " + ModImage.SCRimage[ind + 1].ToString("X2") + " " + ModImage.SCRimage[ind + 2].ToString("X2") + " " +
                          ModImage.SCRimage[ind + 3].ToString("X2") + " " + ModImage.SCRimage[ind + 4].ToString("X2") + " " + ModImage.SCRimage[ind + 5].ToString("X2") + " " +
                          ModImage.SCRimage[ind + 6].ToString("X2") + " " + ModImage.SCRimage[ind + 7].ToString("X2");
            // The unknown test relies on every unmatched name containing "Unknown", including the
            // all-FF and all-0 cases.
            if (get_ChipName_string(chipversion).IndexOf("Unknown") > -1)
            {
                // When the first 8 bytes don't match a known chip, retry 7 bytes from offset 121;
                // older FCC chips use 7-byte versions there, so this string has only 7 fields and
                // is returned even if still unknown.
                ind = 121;
                chipversion = ModImage.SCRimage[ind + 0].ToString("X2") + " " + ModImage.SCRimage[ind + 1].ToString("X2") + " " + ModImage.SCRimage[ind + 2].ToString("X2") + " " +
                              ModImage.SCRimage[ind + 3].ToString("X2") + " " + ModImage.SCRimage[ind + 4].ToString("X2") + " " + ModImage.SCRimage[ind + 5].ToString("X2") + " " +
                              ModImage.SCRimage[ind + 6].ToString("X2");
            }
            return chipversion;
        }

        public static string get_ChipName_string(string ChipVersion)
        {
            //translate chip version into a descriptive name string
            string name;
            switch (ChipVersion)
            {
                // Keys must match the exact "X2" uppercase hex form built by
                // get_ChipVersion_string, single spaces and no trailing space; 7-field keys can
                // only match the offset 121 read, 8-field keys only the offset 0 read.
                case "00 00 01 00 00 00 00": name = "FCC, SUN, JAN04, NSC, MPW, MM9676A, 28pQFN:1026101"; break;
                case "00 00 01 01 02 01 02": name = "FCC, MERCURY, JAN04, NSC, MPW Metal 1, MM9676AB, 28pQFN:1030321"; break;
                case "00 00 02 01 03 02 03": name = "FCC-B, VENUS, AUG04, NSC, Prod, MM9676BB, 28pQFN:1032038/1033417"; break;
                case "00 00 02 01 04 03 03": name = "FCC-C, EARTH, NOV04, NSC, Prod Metal 1, MM9676BC, 28pQFN:1034850"; break;
                case "00 00 02 01 05 04 03": name = "FCC-D/FCC2-D, MARS, FEB05, NSC, Prod Metal 2, MM9676BD, 28pQFN:1039943/1039799 25pBGA:1039798/1041222"; break;

                case "01 33 03 01 06 05 04": name = "FCC3C-Q/FCC3C-B, JUPITER, MAR07, STM, Prod, W252ACJ, 28pQFN:1072598 25pBGA:1072599"; break;
                case "01 33 03 01 07 06 04": name = "FCC3C-Q/FCC3C-B, JUPITER, MAR07, STM, Prod, W252ACJ, 28pQFN:107259 25pBGA:1072599"; break;

                case "01 0B 04 06 06 02 02": name = "SMARTLDPA1A, FCC04, JAN08, STM, B9C748_A, 32pQFN:1069400"; break;
                case "01 0B 04 06 04 04 02": name = "SMARTLDPA2A, FCC04, JUL08, STM, B9C830, 32pQFN:1079985"; break;
                case "01 0B 04 06 06 04 02": name = "SMARTLDPA2A, FCC04, JUL08, STM, B9C830, 32pQFN:1079985"; break;
                case "01 0B 04 06 06 06 02": name = "SMARTLDPA3A, FCC04, MAY09, STM, B9C917_A, 32pQFN:1099785"; break;
                case "01 0B 04 06 08 08 08": name = "SMARTLDPA4A, FCC04.1, NOV09, STM, W292AAJ, 32pQFN:1111751/1111752/1111762/1111763"; break;
                case "01 0B 04 07 01 01 01": name = "iCDR1A, FCC04.1, MAR10, STM, B9C1002, 1117227"; break;
                case "01 0B 04 07 02 02 01": name = "iCDR2A, FCC04.1, APR10, STM, B9C1016, 1122777"; break;
                case "01 0B 04 07 03 03 01": name = "iCDR2C, FCC04.1, OCT10, STM, B9C1016C, 1127012"; break;
                case "01 0B 04 07 04 04 01": name = "iCDR3A, FCC04.1, MAY05, STM, W413AAJ, 1139749"; break;
                case "05 02 01 03 0C 01 01 01": name = "i32XCDR1A, FCC05, JAN13, STM, WR16AAJ, 1195658"; break;
                case "05 01 01 0F 0A 01 01 01": name = "28GQCDR1A, FCC05, JAN13, STM, WRAJ1A, 1170311"; break;
                case "FF FF FF FF FF FF FF FF": name = "Unknown chip, version not read"; break;
                case "00 00 00 00 00 00 00 00": name = "Unknown chip, version all 0"; break;
                default: name = "Unknown chip, yer hosed!"; break;
            }
            return name;
        }

        public static int get_ChipType_index(string ChipVersion)
        {
            //translate chip version into chip type index for fifo_mask definition
            int index;
            // Cases here must stay in step with get_ChipName_string; a version named there but
            // missing here maps to none (0).
            switch (ChipVersion)
            {
                case "00 00 01 00 00 00 00": index = (int)uPtypes.FCC02; break;  //sun
                case "00 00 01 01 02 01 02": index = (int)uPtypes.FCC02; break;  //mercury
                case "00 00 02 01 03 02 03": index = (int)uPtypes.FCC02; break;  //venus
                case "00 00 02 01 04 03 03": index = (int)uPtypes.FCC02; break;  //earth
                case "00 00 02 01 05 04 03": index = (int)uPtypes.FCC02; break;  //mars

                case "01 33 03 01 06 05 04": index = (int)uPtypes.FCC03; break;  //jupiter
                case "01 33 03 01 07 06 04": index = (int)uPtypes.FCC03; break;  //jupiter

                case "01 0B 04 06 06 02 02": index = (int)uPtypes.Sldpa; break;  //SMARTLDPA1
                case "01 0B 04 06 04 04 02": index = (int)uPtypes.Sldpa; break;  //SMARTLDPA2
                case "01 0B 04 06 06 04 02": index = (int)uPtypes.Sldpa; break;  //SMARTLDPA2
                case "01 0B 04 06 06 06 02": index = (int)uPtypes.Sldpa; break;  //SMARTLDPA3
                case "01 0B 04 06 08 08 08": index = (int)uPtypes.Sldpa; break;  //SMARTLDPA4
                case "01 0B 04 07 01 01 01": index = (int)uPtypes.iCDR; break;  //iCDR
                case "01 0B 04 07 02 02 01": index = (int)uPtypes.iCDR; break;  //iCDR
                case "01 0B 04 07 03 03 01": index = (int)uPtypes.iCDR; break;  //iCDR
                case "01 0B 04 07 04 04 01": index = (int)uPtypes.iCDR; break;  //iCDR

                //same program binary, fifo_mask definition, for both Alt=0/1 and Pol=0/1 in 32X/28G, switch driven differently
                case "05 02 01 03 0C 01 01 01": index = (int)uPtypes.i32XCDR; break;  //32X CDR
                case "05 01 01 0F 0A 01 01 01": index = (int)uPtypes.qCDR; break;  //28G CDR

                // All unread, blank or unmatched versions map to index 0, which is uPtypes.none.
                case "FF FF FF FF FF FF FF FF": index = 0; break;
                case "00 00 00 00 00 00 00 00": index = 0; break;
                default: index = 0; break;
            }
            return index;
        }
        //functions that return Serial Number and Product Number of module as strings, 16 char fields

        public static string get_ModuleSN()
        {
            string s = "";
            int i;
            // SN field covers serial ID bytes 0x44 to 0x53.
            int addr = 0x44;
            for (i = 0; i < 16; i++)
            {
                // Each byte is cast straight to a char, so the result is always 16 characters,
                // with any padding or zero bytes kept.
                s = s + (Char)ModImage.getSerialIDimage(addr + i);
            }
            return s;
        }

        //functions that return Serial Number and Product Number of module as strings, 16 char fields
        public static string get_ModulePN()
        {
            string s = "";
            int i;
            // PN field covers serial ID bytes 0x28 to 0x37.
            int addr = 0x28;
            for (i = 0; i < 16; i++)
            {
                s = s + (Char)ModImage.getSerialIDimage(addr + i);
            }
            return s;
        }

        //busy-waits in the calling thread until the given number of milliseconds has passed
        public static void pause_mS(int mS)   
        {
            //Stopwatch should work to lock in fore-ground thread until a period of time has passed
            if (mS > 0)
            {
                System.Diagnostics.Stopwatch stopWatch = new System.Diagnostics.Stopwatch();
                stopWatch.Start();
                while (mS > stopWatch.ElapsedMilliseconds){};
                stopWatch.Stop();
            }

        }

        // function returns domain.machine the software is running on in form "domain.machine", or the machine name alone when not in a domain
        public static string PCname()
        {
            // Domain.GetComputerDomain throws when the machine is not joined to an Active
            // Directory domain; the machine name alone is returned then.
            try
            {
                return System.DirectoryServices.ActiveDirectory.Domain.GetComputerDomain().ToString() + '.' + System.Environment.MachineName.ToString();
            }
            catch (System.DirectoryServices.ActiveDirectory.ActiveDirectoryObjectNotFoundException)
            {
                return System.Environment.MachineName.ToString();
            }
        }

        // function returns user name software is running under
        public static string PCuser()
        {
            return System.Environment.UserName.ToString();
        }


    }

}

/*
 * Holds byte images of four module memories (EEPROM, RAM, a scratch pad and a serial ID area) as
 * shared static arrays. Each memory has a parallel array of per-location tag flags and a compare
 * copy. Each element is a short, but the accessors store only 0 to 255 by masking with
 * MAX_SerialID_MASK (255). They wrap addresses by ANDing with the buffer length minus one, which
 * acts as a modulus because every buffer length is a power of two. Flush methods zero a memory,
 * setCompareBuf snapshots images into compare arrays, and call_compare_view_update notifies
 * subscribers of a lock-free event. Generic helpers set and test bits and convert strings or
 * multi-byte integers; they swallow index errors and return zero, false or an empty string.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Threading;

namespace Module_Setup
{
    /// <summary>
    /// defines the sizes of the memories
    /// </summary>
    public static class ModImage
    {
        /// <summary>
        /// 32768 locations; the companion mask 0x7FFF turns any address into an index by keeping
        /// its low 15 bits, so address 32768 maps to 0 and 32769 to 1.
        /// </summary>
        public const int MAX_EE_BYTES = 1 << 15; /*bytes*/
        public const int MAX_EE_MASK = MAX_EE_BYTES - 1;
        public const int MAX_RAM_BYTES = 1 << 15; /*bytes*/
        public const int MAX_RAM_MASK = MAX_RAM_BYTES - 1;
        /// <summary>
        /// 2048 locations with mask 2047, so scratch pad address 2050 wraps to index 2.
        /// </summary>
        public const int MAX_SCR_BYTES = 2048;  /*bytes*/
        public static int MAX_SCR_MASK = MAX_SCR_BYTES - 1;
        /// <summary>
        /// 256 locations; its mask 255 also serves throughout the class as the byte mask that
        /// limits every stored value to 0..255, so 0x1FF is stored as 0xFF.
        /// </summary>
        public const int MAX_SerialID_BYTES = 256;
        public const int MAX_SerialID_MASK = MAX_SerialID_BYTES - 1;
        public const int MAX_evalbytes = 4;
        /// <summary>
        /// Tag bits are ORed together per location: a location loaded from the module and then
        /// edited holds 0x01 | 0x04 = 0x05.
        /// </summary>
        public const uint Image_Tag_EDITED = 1u << 0;      /*0000 0001 This location was directly edited*/
        public const uint Image_Tag_DISK_FILE = 1u << 1;   /*0000 0010 This location comes from a DISK file*/
        public const uint Image_Tag_MODULE = 1u << 2;      /*0000 0100 This location comes from the MODULE*/
        /// <summary>
        /// ANDing a tag with this mask (0x07) keeps the three source bits and drops the compare,
        /// write-mark and live-update bits.
        /// </summary>
        public const uint Image_Tag_SOURCE_MASK = Image_Tag_DISK_FILE | Image_Tag_EDITED | Image_Tag_MODULE;  /* mask to pull independent source flags */
        public const uint Image_Tag_COMPARE_OK = 1u << 3;   /*0000 1000  source matches other*/
        public const uint Image_Tag_COMPARE_NE = 1u << 4;   /*0001 0000  source different from other*/
        /// <summary>
        /// Compare bits are separate from source bits, so one location can carry both, for example
        /// 0x04 | 0x10 = 0x14.
        /// </summary>
        public const uint Image_Tag_COMPARE_MASK = Image_Tag_COMPARE_OK | Image_Tag_COMPARE_NE;
        public const uint TAG_SET = 1u << 5;   /*0010 0000  This location is marked to be written to the module*/
        public const uint Image_Tag_undef_040 = 1u << 6;   /*0100 0000 */
        public const uint Image_Tag_undef_080 = 1u << 7;   /*1000 0000  */
        public const uint Image_Tag_undef_100 = 1u << 8;   /*0001 0000 0000 */
        public const uint Image_Tag_undef_200 = 1u << 9;   /*0010 0000 0000 */
        public const uint Image_Tag_undef_400 = 1u << 10;   /*0100 0000 0000 */
        public const uint Image_Tag_undef_800 = 1u << 11;   /*1000 0000 0000 */
        /// <summary>
        /// Covers bits 12 through 31, the twenty bits above every lower flag, so it shares no bit
        /// with them.
        /// </summary>
        public const uint Image_Tag_LIVE_UPDATE_MASK = 0xFFFFF000;    /*this mask is reserved for messaging from the Module to uper layers*/
        /// <summary>
        /// The value, tag and compare arrays of a memory are indexed by the same address.
        /// </summary>
        public static short[] EEPROMimage = new short[MAX_EE_BYTES];
        public static uint[] EEPROMimageTags = new uint[MAX_EE_BYTES];
        public static short[] EEPROMcompare = new short[MAX_EE_BYTES];
        public static uint EEbytes = MAX_EE_BYTES;
        public static short[] RAMimage = new short[MAX_RAM_BYTES];
        public static uint[] RAMimageTags = new uint[MAX_RAM_BYTES];
        public static short[] RAMcompare = new short[MAX_RAM_BYTES];
        public static uint RAMbytes = MAX_RAM_BYTES;
        public static short[] SCRimage = new short[MAX_SCR_BYTES];
        public static uint[] SCRimageTags = new uint[MAX_SCR_BYTES];
        public static short[] SCRcompare = new short[MAX_SCR_BYTES];
        public static uint SCRbytes = MAX_SCR_BYTES;
        /// <summary>
        /// This compare array changes only through setSerialIDcompare; neither FlushSerialID nor
        /// setCompareBuf touches it.
        /// </summary>
        public static short[] SerialIDimage = new short[MAX_SerialID_BYTES];
        public static uint[] SerialIDimageTags = new uint[MAX_SerialID_BYTES];
        public static short[] SerialIDcompare = new short[MAX_SerialID_BYTES];
        public static uint SerialIDbytes = MAX_SerialID_BYTES;
        public static byte[] evaldata = new byte[MAX_evalbytes];

        public static bool PasswordSet = false;
        public static bool BackDoorOpen = false;

        /// <summary>
        /// Loops to the MAX constant, not EEbytes, so all 32768 values, compare copies and tags
        /// become zero, leaving every tag with no source, no compare result and no write mark.
        /// </summary>
        public static void FlushEE()
        {
            for (int i = 0; i < MAX_EE_BYTES; i++)
            {
                EEPROMimage[i] = 0;
                EEPROMcompare[i] = 0;
                EEPROMimageTags[i] = 0;
            }
        }

        /// <summary>
        /// Same reset as FlushEE, applied to the RAM value, compare and tag arrays.
        /// </summary>
        public static void FlushRAM()
        {
            for (int i = 0; i < MAX_RAM_BYTES; i++)
            {
                RAMimage[i] = 0;
                RAMcompare[i] = 0;
                RAMimageTags[i] = 0;
            }
        }

        public static void FlushSCR()
        {
            for (int i = 0; i < MAX_SCR_BYTES; i++)
            {
                SCRimage[i] = 0;
                SCRcompare[i] = 0;
                SCRimageTags[i] = 0;
            }
        }

        /// <summary>
        /// Clears serial ID values and tags only; SerialIDcompare keeps its contents.
        /// </summary>
        public static void FlushSerialID()
        {
            for (int i = 0; i < MAX_SerialID_BYTES; i++)
            {
                SerialIDimage[i] = 0;
                SerialIDimageTags[i] = 0;
            }
        }

        /*----------------------------------
        *----------------------------------
        * screenpad methods
        *--------------------------------
        *-------------------------------*/
        public static int getSCRimage(int addr)
        {
            // The address wraps modulo 2048 and the result is limited to 0..255, so a stored -1
            // reads back as 255.
            return (SCRimage[addr & MAX_SCR_MASK] & MAX_SerialID_MASK);
        }

        public static void setSCRimage(int addr, int value)
        {
            // Only the low 8 bits of value are kept: 0x1234 is stored as 0x34.
            SCRimage[addr & MAX_SCR_MASK] = ((short)(value & MAX_SerialID_MASK));
            return;
        }

        public static int getSCRimageWord(int addr)
        {
            // Big-endian read: addr holds the high byte and addr+1 the low byte, so 0x12 at 10 and
            // 0x34 at 11 give 0x1234. At addr 2047 the low byte comes from index 0 because each
            // index is wrapped separately.
            return ((SCRimage[addr & MAX_SCR_MASK] & MAX_SerialID_MASK) << 8) + (SCRimage[(addr + 1) & MAX_SCR_MASK] & MAX_SerialID_MASK);
        }

        public static void setSCRimageWord(int addr, int value)
        {
            // Writes the high byte at addr and the low byte at addr+1, the layout getSCRimageWord
            // reads; bits above 16 are discarded, so 0x12345 stores 0x23 and 0x45.
            SCRimage[addr & MAX_SCR_MASK] = ((short)((value >> 8) & MAX_SerialID_MASK));
            SCRimage[(addr + 1) & MAX_SCR_MASK] = ((short)(value & MAX_SerialID_MASK));
            return;
        }

        /*----------------------------------
        *----------------------------------
        * Ram on data bus methods
        *--------------------------------
        *-------------------------------*/
        /// <summary>
        /// return the image value at the specified address
        /// </summary>
        /// <param name="addr"></param>
        /// <returns></returns>
        public static int getRAMimage(int addr)
        {
            // The address wraps modulo 32768, so address 32770 reads index 2.
            return ((int)(RAMimage[addr & MAX_RAM_MASK]) & MAX_SerialID_MASK);
        }

        /// <summary>
        /// Set the image value at the specified address
        /// </summary>
        /// <param name="addr"></param>
        /// <param name="value"></param>
        public static void setRAMimage(int addr, int value)
        {
            RAMimage[addr & MAX_RAM_MASK] = ((short)(value & MAX_SerialID_MASK));
            return;
        }

        public static int getRAMimageWord(int addr)
        {
            // Same big-endian pairing as getSCRimageWord with RAM wrapping; at addr 32767 the low
            // byte is read from index 0.
            return (((int)(RAMimage[addr & MAX_RAM_MASK]) & MAX_SerialID_MASK) << 8) + ((int)(RAMimage[(addr + 1) & MAX_RAM_MASK]) & MAX_SerialID_MASK);
        }

        public static void setRAMimageWord(int addr, int value)
        {
            // Inverse of getRAMimageWord: writing 0xABCD and then reading the word at the same
            // address returns 0xABCD.
            RAMimage[addr & MAX_RAM_MASK] = ((short)((value >> 8) & MAX_SerialID_MASK));
            RAMimage[(addr + 1) & MAX_RAM_MASK] = ((short)(value & MAX_SerialID_MASK));
            return;
        }
        //------------------------------

        public static int getSerialIDimage(int addr)
        {
            // Address and value both use the 255 mask, so index 300 reads location 44.
            return ((int)(SerialIDimage[addr & MAX_SerialID_MASK]) & MAX_SerialID_MASK);
        }

        public static void setSerialIDimage(int addr, int value)
        {
            SerialIDimage[addr & MAX_SerialID_MASK] = ((short)(value & MAX_SerialID_MASK));
            return;
        }

        public static int getSerialIDcompare(int addr)
        {
            return ((int)(SerialIDcompare[addr & MAX_SerialID_MASK]) & MAX_SerialID_MASK);
        }

        public static void setSerialIDcompare(int addr, int value)
        {
            SerialIDcompare[addr & MAX_SerialID_MASK] = ((short)(value & MAX_SerialID_MASK));
            return;
        }

        /// <summary>
        /// Afterwards each EEPROM, RAM and scratch pad compare array equals its image until the
        /// image changes; tags and the serial ID arrays are left as they were.
        /// </summary>
        public static void setCompareBuf()
        {
            int i;
            for (i = 0; i < MAX_EE_BYTES; i++)
            {
                EEPROMcompare[i] = EEPROMimage[i];
            }
            for (i = 0; i < MAX_RAM_BYTES; i++)
            {
                RAMcompare[i] = RAMimage[i];
            }
            for (i = 0; i < MAX_SCR_BYTES; i++)
            {
                SCRcompare[i] = SCRimage[i];
            }
        }

        /// <summary>
        /// Starting with an empty delegate keeps the field from ever holding null, so
        /// call_compare_view_update can invoke it without a null check even when there are no
        /// subscribers.
        /// </summary>
        private static EventHandler compareViewUpdateHandlers = new EventHandler(delegate { });
        public static event EventHandler compare_view_update
        {
            // Lock-free add: the loop builds the combined delegate from a snapshot and publishes
            // it only if the field still holds that snapshot. If another thread changed the field
            // in between, CompareExchange returns the new value and the loop retries with it, so a
            // concurrent subscription is not lost.
            add { EventHandler current = compareViewUpdateHandlers;
          EventHandler handler;
          do
          {
              handler = current;
              EventHandler newHandler = (EventHandler)Delegate.Combine(handler, value);
              current = System.Threading.Interlocked.CompareExchange(ref compareViewUpdateHandlers, newHandler, handler);
          
          }while(current!=handler);
            }
            // Same retry loop for removal; removing a handler that was never added leaves the
            // delegate as it was.
            remove {EventHandler current = compareViewUpdateHandlers;
          EventHandler handler;
          do
          {
              handler = current;
              EventHandler newHandler = (EventHandler)Delegate.Remove(handler, value);
              current = System.Threading.Interlocked.CompareExchange(ref compareViewUpdateHandlers, newHandler, handler);
          
          }while(current!=handler);
            }
        }

        /// <summary>
        /// send a message to objects that are watching to let them know that 
        /// the compare image has been updated
        /// </summary>
        public static void call_compare_view_update()
        {
            // Runs each subscriber synchronously on the calling thread with a null sender; an
            // exception from one handler propagates to the caller and skips the handlers after it.
            compareViewUpdateHandlers(null, EventArgs.Empty);
        }

        /// <summary>
        /// Clears the tagmask bits in bytes consecutive tags starting at the wrapped address. The
        /// loop index is not wrapped, so a range that runs past the end stops with the earlier
        /// locations already changed and no error reported. A bytes value of zero or less changes
        /// nothing.
        /// </summary>
        public static void clrTags(uint[] image, int addr, int bytes, uint tagmask)
        {
            // Length - 1 acts as a modulus only for power-of-two lengths, which every tag array
            // here has; addr 33000 in a 32768-entry array becomes 232.
            addr &= (int)(image.Length - 1);
            try
            {
                for (int i = 0; i < bytes; i++)
                {
                    image[addr + i] &= ~tagmask;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Mirror of clrTags that ORs tagmask in; setTags(EEPROMimageTags, 16, 4, TAG_SET) marks
        /// locations 16 to 19 with 0x20.
        /// </summary>
        public static void setTags(uint[] image, int addr, int bytes, uint tagmask)
        {
            addr &= (int)(image.Length - 1);
            try
            {
                for (int i = 0; i < bytes; i++)
                {
                    image[addr + i] |= tagmask;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// fill the entire image from 0 to length.
        /// </summary>
        /// <param name="img">image buffer</param>
        /// <param name="fillvalue">fill with this value</param>
        public static void Fill(ref short[] img, short fillvalue)
        {
            // A null img throws inside the try and is ignored, so nothing is changed.
            try
            {
                int imax = img.Length;
                for (int i = 0; i < imax; i++)
                { img[i] = fillvalue; }

            }
            catch { }

        }
        /// <summary>
        /// fill the entire image from 0 to length.
        /// </summary>
        /// <param name="img">image buffer</param>
        /// <param name="fillvalue">fill with this value</param>
        public static void Fill(ref uint[] img, uint fillvalue)
        {
            try
            {
                int imax = img.Length;
                for (int i = 0; i < imax; i++)
                { img[i] = fillvalue; }
            }
            catch { }
        }

        /*----------------------------------------
                ---------------
         * checks the image buffer for set bits of mask at address.
         * same addrress space as image.
         *   addr & IMAGESIZE -1 ==  modulus buffer length
         * 
         * reports whether any bit of the mask is set.
         *                  --------------------
         *                   -----------------------
        -------------------------------------------*/
        public static bool TestBit(int addr, short mask, short[] img)
        {
            // The wrap happens before the try, so a null img throws from here to the caller
            // instead of returning false. An empty array gives mask -1, which leaves addr
            // unchanged; the index then fails inside the try and the method returns false.
            addr &= (int)(img.Length - 1);
            try
            {
                // The short value and mask are widened to int before the AND, so mask -1 tests
                // every bit.
                return ((img[addr] & mask) != 0) ? true : false;
            }
            catch
            {
                return false;
            }

        }


        /// <summary>
        /// Same test on uint tag arrays: TestBit(5, Image_Tag_COMPARE_MASK, tags) is true if
        /// location 5 has either compare result set.
        /// </summary>
        public static bool TestBit(int addr, uint mask, uint[] img)
        {
            addr &= (int)(img.Length - 1);
            try
            {
                return ((img[addr] & mask) != 0) ? true : false;
            }
            catch
            {
                return false;
            }
        }

        //--------------------
        public static void SetBit(int addr, short mask, ref short[] img)
        {
            // As in TestBit, a null img throws before the try is entered.
            addr &= (int)(img.Length - 1);
            try
            {
                img[addr] = (short)(img[addr] | mask);
            }
            catch { }
        }

        public static void SetBit(int addr, uint mask, ref uint[] img)
        {
            addr &= (int)(img.Length - 1);
            try
            {
                img[addr] = (uint)(img[addr] | mask);
            }
            catch { }
        }

        //-----------------
        public static void ClrBit(int addr, short mask, ref short[] img)
        {
            addr &= (int)(img.Length - 1);
            try
            {
                // ~mask inverts every bit of the widened mask, so only the mask's bits are cleared
                // before the result is cast back to short.
                img[addr] = (short)(img[addr] & ~mask);
            }
            catch { }
        }

        public static void ClrBit(int addr, uint mask, ref uint[] img)
        {
            addr &= (int)(img.Length - 1);
            try
            {
                img[addr] = (uint)(img[addr] & ~mask);
            }
            catch { }
        }

        //-------------------
        public static void SetByte(int addr, short val, short[] img)
        {
            // Stores only 0..255, so val -1 is written as 255; a value written this way can never
            // be the -1 that the MsbLsb and LsbMsb readers treat specially.
            addr &= (int)(img.Length - 1);
            try
            {
                img[addr] = (short)(val & MAX_SerialID_MASK);
            }
            catch { }
        }

        public static void SetByte(int addr, byte val, short[] img)
        {
            addr &= (int)(img.Length - 1);
            try
            {
                img[addr] = ((short)((int)val & MAX_SerialID_MASK));
            }
            catch { }
        }

        /// <summary>
        /// Returns 0 when the index fails, the same result as a stored zero.
        /// </summary>
        public static byte GetByte(int addr, short[] img)
        {
            addr &= (int)(img.Length - 1);
            try
            {
                return (byte)(img[addr] & MAX_SerialID_MASK);
            }
            catch { return ((byte)0); }
        }

        /* take a null terminated string and put the characters in the array and pad with 0 past the 
         * the end of the string.
         * source s, start address in the dest, fill this lenght regardless, dest array
         
         */
        public static void StringToImage(string s, int addr, int length, ref short[] dest)
        {
            // A null s fails at s.Length and the exception is swallowed, so nothing is written.
            // Encoding.ASCII turns each non-ASCII character into '?' (63). The addr is not
            // wrapped, so running past the end of dest keeps the characters already written.
            try
            {
                int i = 0;
                byte[] asciiBytes;
                if (s.Length > 0)
                {
                    asciiBytes = Encoding.ASCII.GetBytes(s);
                    foreach (byte b in asciiBytes)/*2-25*/
                    {
                        if (i >= length) break;
                        dest[addr + i] = b;
                        i++;
                    }
                }

                // Padding brings the written count to exactly length: "AB" with length 4 writes
                // 65, 66, 0, 0, while "ABCDE" with length 3 writes 65, 66, 67 with no zero
                // terminator.
                while (i < length)/*2/25*/
                {
                    dest[addr + i] = 0;  /*pad with 0 if we didn't fill the array or if the string is empty*/
                    i++;
                }
            }
            catch { }
        }

        public static string ImageToString(int addr, int length, short[] src)
        {
            try
            {
                int i;
                string s = "";

                // A length of zero or less returns an empty string; when no zero byte appears, the
                // text is exactly length characters.
                for (i = 0; i < (int)length; i++)
                {
                    // This appends each byte as a character, so bytes 65 and 66 give "AB". A zero
                    // byte ends the text.
                    if ((src[addr + i] & MAX_SerialID_MASK) == 0) break;
                    s += (char)(src[addr + i] & MAX_SerialID_MASK);
                }
                if (s == null)
                { s = ""; }
                return s;
            }
            catch
            {
                // An overrun discards the whole string, including any characters already built.
                return "";
            }
        }

        /*---------------------
         * take an msb first two byte 16bit integer and return an integer of that value
         *    ---------------
         *    
         *    */
        public static int MsbLsbToInt16(int addr, short[] src)
        {
            try
            {
                int result = 0;
                // A first element of -1 is a sentinel that returns -1 without reading addr+1;
                // values written through the masking setters are 0..255 and never match it.
                if (src[addr] == -1)
                { result = -1; }
                else
                {
                    // Big-endian: 0x12 at addr and 0x34 at addr+1 give 0x1234 (4660). Any index
                    // error returns 0.
                    result = (((int)src[addr + 1]) & MAX_SerialID_MASK)
                        | ((((int)src[addr]) & MAX_SerialID_MASK) << 8);
                }
                return result;
            }
            catch { return 0; }
        }

        public static void Int16ToMsbLsb(int value, int addr, ref short[] dest)
        {
            try
            {
                // Inverse of MsbLsbToInt16; bits above 16 are dropped, so -1 is stored as 0xFF,
                // 0xFF and reads back as 65535, not -1.
                dest[addr + 1] = ((short)(value & MAX_SerialID_MASK));
                dest[addr] = ((short)((value >> 8) & MAX_SerialID_MASK));
            }
            catch { }
        }


        public static int MsbLsbToInt32(int addr, short[] src)
        {
            try
            {
                int result = 0;
                if (src[addr] == -1)
                {
                    result = -1;
                }
                else
                {
                    // The top byte shifts into the sign bit, so 0x80, 0x00, 0x00, 0x01 gives
                    // -2147483647. Four bytes of 0xFF also yield -1, the same result as the
                    // sentinel.
                    result =
                        (((int)(src[addr + 3])) & MAX_SerialID_MASK)
                        | ((((int)(src[addr + 2])) & MAX_SerialID_MASK) << 8)
                        | ((((int)(src[addr + 1])) & MAX_SerialID_MASK) << 16)
                        | ((((int)(src[addr])) & MAX_SerialID_MASK) << 24);
                }
                return result;
            }
            catch { return 0; }
        }

        public static void Int32ToMsbLsb(int value, int addr, ref short[] dest)
        {
            try
            {
                // Writes the least significant byte at addr+3 so that MsbLsbToInt32 reads the same
                // value back; 0x01020304 is stored as 1, 2, 3, 4 from addr up.
                dest[addr + 3] = ((short)(value & MAX_SerialID_MASK));
                dest[addr + 2] = ((short)((value >> 8) & MAX_SerialID_MASK));
                dest[addr + 1] = ((short)((value >> 16) & MAX_SerialID_MASK));
                dest[addr] = ((short)((value >> 24) & MAX_SerialID_MASK));
            }
            catch { }
        }

        /// <summary>
        /// upper case hex string of value, padded with leading zeros to length
        /// </summary>
        /// <param name="value"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public static string Hex2(int value, int length)
        {
            try
            {
                // Negative values come out as eight two's-complement digits, so -1 gives FFFFFFFF.
                // Padding only adds zeros: Hex2(255, 4) is 00FF, and Hex2(0x1234, 2) stays 1234
                // without truncation.
                string s = Convert.ToString(value, 16).ToUpper();
                while (s.Length < length)
                {
                    s = "0" + s;
                }
                return s;
            }
            catch
            {
                return "";
            }
        }

        /*---------------------
         * take an lsb first two byte 16bit integer and return an integer of that value
         *    ---------------
         *    
         *    */
        public static int LsbMsbToInt16(int addr, short[] src)
        {
            try
            {
                int result = 0;
                // In this byte order the -1 sentinel is checked on the low byte at addr.
                if (src[addr] == -1)
                { result = -1; }
                else
                {
                    // Little-endian: 0x34 at addr and 0x12 at addr+1 give 0x1234, the reverse of
                    // what MsbLsbToInt16 makes of the same two bytes.
                    result = (((int)src[addr]) & MAX_SerialID_MASK)
                        | ((((int)src[addr + 1]) & MAX_SerialID_MASK) << 8);
                }
                return result;
            }
            catch { return 0; }
        }
        public static void Int16ToLsbMsb(int value, int addr, ref short[] dest)
        {
            try
            {
                // Low byte first, matching LsbMsbToInt16; 0x1234 is stored as 0x34 and then 0x12.
                dest[addr] = ((short)(value & MAX_SerialID_MASK));
                dest[addr + 1] = ((short)((value >> 8) & MAX_SerialID_MASK));
            }
            catch { }
        }

        public static int LsbMsbToInt32(int addr, short[] src)
        {
            try
            {
                int result = 0;
                if (src[addr] == -1)
                {
                    result = -1;
                }
                else
                {
                    // The byte at addr+3 lands in bits 24 to 31, so 0x01, 0x00, 0x00, 0x80 gives
                    // -2147483647.
                    result = (((int)(src[(addr + 0)])) & MAX_SerialID_MASK)
                       | ((((int)(src[(addr + 1)])) & MAX_SerialID_MASK) << 8)
                       | ((((int)(src[(addr + 2)])) & MAX_SerialID_MASK) << 16)
                       | ((((int)(src[(addr + 3)])) & MAX_SerialID_MASK) << 24)
                       ;
                }
                return result;
            }
            catch { return 0; }
        }

         public static void Int32ToLsbMsb(int value, int addr, ref short[] dest)
         {
             try
             {
                 // Inverse of LsbMsbToInt32; a write that runs past the end of dest keeps the
                 // bytes already stored and reports nothing.
                 dest[addr + 0] = ((short)(value & MAX_SerialID_MASK));
                 dest[addr + 1] = ((short)((value >> 8) & MAX_SerialID_MASK));
                 dest[addr + 2] = ((short)((value >> 16) & MAX_SerialID_MASK));
                 dest[addr + 3] = ((short)((value >> 24) & MAX_SerialID_MASK));
             }
             catch { }
         }

    }   /*end of static class definition for global module education module resources*/




} /*end of namespace*/

/*
 * Defines MDentry, the record each parsed map-definition entry becomes, along with the MDerror
 * codes and dnum, the integer key and name pair that MDentry.denum holds for enum entries.
 */
namespace Module_Setup
{
    using System;
    using System.Collections.Generic;

	public static partial class MapDef
	{
        public class MDentry
        {
            public string mdtop;
            public string name;
            public int addr;
            public int size;
            public int crc; // bool;
            public int rd; // bool
            public int wr; // bool
            public int vol; // bool
            public int dev; // bool
            public UInt64 fmt;
            public string sfmt;
            public UInt64 mfmt;
            public string smfmt;
            public UInt64 dfmt;
            public string sdfmt;
            public string type;
            public List<dnum> denum;
            public int rmw;
            public string access;
            public string use;
            public string comment;

            /// <summary>
            /// MemberwiseClone copies field values, so the copy and the source share one denum
            /// list; giving the copy a new name, as alias parsing does, leaves the source's name
            /// alone.
            /// </summary>
            public MDentry DeepCopy()
            {
                MDentry other = (MDentry)this.MemberwiseClone();
                return other;
            }
        }
        public enum MDerror
        {
            OK = 0,
            BAD = 1,
            Abort = 2,
        }
        public struct dnum
        {
            public int i;
            public string s;
        }
	}
}

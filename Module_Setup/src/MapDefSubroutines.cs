/*
 * Loads a map-definition text file into md, a sorted list of MDentry records, converts entry
 * values between mapped, normalized, enum and unit-bearing forms, and drives grid views that show
 * and edit image bytes. LoadFile puts comment-stripped lines into mdfile and parses each mdtop
 * block. Inherits lines there pull in named mapdef blocks, whose entry lines become records with
 * dotted container prefixes; saved alias lines are resolved last. Parsed lines are blanked in
 * mdfile, so leftovers mark text that was not understood. Lookups match full names exactly and
 * ignore the top-name argument; setupStr2RAMbytes and RAMbytes2setupStr chain these lookups with
 * the Cvt and Mrg mask shifts.
 */
namespace Module_Setup
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Globalization;
	using System.IO;
	using System.Windows.Forms;
	
	
	public static partial class MapDef
	{
		
		/// <summary>
		/// Negative codes returned by setupStr2RAMbytes and RAMbytes2setupStr. Any negative result
		/// is also appended, with the entry name, to UnMappedSetupEntries; some failure paths there
		/// return other literal negative codes instead of these constants.
		/// </summary>
		public const int MdTopName_err = -1001;
		public const int MdEntryName_err = -1002;
		public const int MdValue_err = -1003;
		public const int MdValueINVALID_err = -1004;
		public const int MdUnit_err = -1005;
		public const int setupStr2RAMbytes_exception = -1010;
        /// <summary>
        /// The converter methods return these only when they catch an exception; their ordinary
        /// result for an unknown name is -1.
        /// </summary>
        public const int CvtMfmt2Dfmt_err = -2000;
        public const int CvtDfmt2Mfmt_err = -2001;
        public const int MrgDfmt2Mfmt_err = -2002;
        
        public static string mdFilePath;
        public static string mdtop;
        /// <summary>
        /// Result of the last LoadFile: 0 means parsed, 1 a read or parse exception, 2 a missing
        /// file. MapDefErrorString holds the matching text.
        /// </summary>
        public static int MapDefErrorCode;
        public static string MapDefErrorString;
        
        /// <summary>
        /// Gets one 'top.entry Error: code' line for each negative result from the two setup-string
        /// converters. It starts null, which += treats as empty, and nothing here clears it.
        /// </summary>
        public static string UnMappedSetupEntries;
        /// <summary>
        /// When true, LoadFile also writes a text report of the parsed entries and the leftover
        /// lines.
        /// </summary>
        public static bool DoMapDefReport = false;
		
		/// <summary>
		/// Status text and colour set by dgv_EndEditEvent and passed on to subscribers through
		/// dgv_edit_status_update.
		/// </summary>
		public static string dgv_EditStatus;
		public static Color dgv_EditStatusColor;
		
        /// <summary>
        /// Nonzero between StartSession and StopSession. Only SessionExists reads it; LoadFile runs
        /// the same whether or not a session exists.
        /// </summary>
        static int mdSessionHandle = 0;
        /// <summary>
        /// Working copy of the loaded lines, with comments and blank lines removed. Parsing never
        /// inserts or removes items: it only sets consumed lines to "" or restores them from
        /// mdsource. Indexes therefore stay aligned with mdsource, and whatever is still non-empty
        /// afterwards was not consumed by the parser.
        /// </summary>
        public static List<String> mdfile = new List<String>();
        /// <summary>
        /// Unmodified snapshot of mdfile taken before parsing. mdrestore_mapdef copies lines back
        /// from it, so a mapdef block inherited more than once can be parsed again.
        /// </summary>
        private static List<String> mdsource = new List<String>();
        /// <summary>
        /// All parsed records, sorted by name once LoadFile succeeds. Every lookup below is a
        /// linear scan of this list by exact name or by address.
        /// </summary>
        public static List<MDentry> md = new List<MDentry>();
        /// <summary>
        /// Raw alias lines found directly inside mdtop blocks. They are held until every block is
        /// parsed, so the entries they copy already exist in md.
        /// </summary>
        public static List<string> mdalias = new List<string>();
        /// <summary>
        /// The part of the loaded path after its last backslash; it stays empty when loading fails
        /// and also names the report file.
        /// </summary>
        public static string MapDefFileName = "";

        
        private static void sort_by_name()
        {
            // String.Compare here is culture-sensitive, so the order follows the current culture's
            // collation. Records with equal names end up next to each other, and GetNameIndex
            // returns whichever of them now comes first.
            md.Sort(delegate(MDentry x, MDentry y) { return String.Compare(x.name, y.name); });
        }
        
		
        public static bool SessionExists()
        {
            return (mdSessionHandle == 0 ? false: true);
        }
        
        public static void StartSession()
        {
            // mdtop starts out null, and mdparse_mdtop only fills it when it is "", so without a
            // prior StartSession or StopSession every record's mdtop stays null. LoadFile never
            // clears md or mdalias itself, so calling this before a reload keeps records from two
            // loads from piling up.
            mdtop = "";
            md.Clear();
            mdalias.Clear();
            mdSessionHandle = 1;
        }
        
        public static int StopSession()
        {
            // Clears the same state as StartSession but marks no session; always returns 0.
            mdtop = "";
            md.Clear();
            mdalias.Clear();
            mdSessionHandle = 0;
            return 0;
        }
        
        // LoadFile
        public static int LoadFile(string fullpath) 
        {
            int index,idx;
            string line;
            
            // Both names are cleared first, so a failed load leaves them empty. mdfile is only
            // replaced once the file is known to exist, so a missing file keeps the previous
            // lines.
            MapDefFileName = "";
			mdFilePath = "";
			
            if(File.Exists(fullpath))
            {
                mdFilePath = fullpath;
            	try 
            	{
                    mdfile.Clear();
                    using (StreamReader sr = new StreamReader(fullpath)) 
                    {
                    	while ((line = sr.ReadLine()) != null)
                    	{
                    		// Everything from the first ';' onward is dropped, so a ';' inside
                    		// quoted text such as a comment= value also cuts the line. Example:
                    		// 'entry x { ad=0x10 } ; note' becomes 'entry x { ad=0x10 }'.
                    		index = line.IndexOf(";");
                    		if(index >= 0)
                    		{
                    			line = line.Substring(0, index).Trim();
                    		}
                    		else
                    		{
                    			line = line.Trim();
                    		}
                    		// Blank lines are skipped, so mdfile indexes count only non-empty
                    		// lines and differ from line numbers in the file; the report prints
                    		// these indexes.
                    		if(line != null && line != "")
                    		    mdfile.Add(line);
                   		}
                   	}
                    // Snapshot taken before any line is blanked; mdrestore_mapdef relies on it
                    // matching mdfile index for index.
                    mdsource = new List<String>(mdfile);
                   	try 
                   	{
	            		for(index = 0; index < mdfile.Count; index++)
	            		{
	            			if(mdfile[index] == "")
	            				continue;
	            			// Only lines that begin with 'mdtop ' start parsing. Mapdef blocks are
	            			// reached only through inherits lines, so a mapdef that nothing
	            			// inherits stays in mdfile and shows up as leftover.
	            			if(mdfile[index].IndexOf("mdtop ") == 0)
	            			{
	            				mdparse_mdtop(index);
	            			}
               			}
                        // Aliases run after every mdtop block so that their targets exist. Each
                        // alias appends to md, so a later alias can copy an earlier one; the
                        // return codes are ignored.
                        for (idx=0; idx < mdalias.Count; idx++)
                        {
                            mdparse_alias(mdalias[idx]);
                        }
	            		// Runs only when parsing threw nothing, so MapDefFileName stays empty
	            		// after a parse exception even though md may already hold some of the
	            		// entries.
	            		MapDefFileName = fullpath.Substring(fullpath.LastIndexOf("\\") + 1);
	            		MapDefErrorString = "Mapdef file read & parsed OK";
	            		MapDefErrorCode = 0;
	            		
	            		// Sorting last puts the records in name order rather than file order. It
	            		// is skipped after a parse exception, which leaves md in parse order.
	            		sort_by_name();
	            		
            		} 
            		catch
            		{
	            		MapDefErrorString = "Exception attempting to parse mapdef file";
	            		MapDefErrorCode = 1;
            		}
               	} 
               	catch
               	{
            		MapDefErrorString = "Exception attempting to open or read mapdef file";
            		MapDefErrorCode = 1;
               	}
            }
            else
            {
            	MapDefErrorString = "Mapdef path or file not found";
            	MapDefErrorCode = 2;
            }
            // Raised on every outcome, including a missing file, so subscribers must check
            // MapDefErrorCode themselves.
            mapdef_file_update(null, EventArgs.Empty);
            if(DoMapDefReport)
            {
	            mapdef_report();
            }
            return(MapDefErrorCode);
        }// end LoadFile
        
		/// <summary>
		/// Starts with an empty delegate, so it can be invoked without a null check even when
		/// nothing subscribes.
		/// </summary>
		public static event EventHandler mapdef_file_update = delegate {};		

        public static void mapdef_report()
        {
            try
            {
	            // The path is the executable path up to the last occurrence of a fixed folder
	            // name, plus a MapDefFiles subfolder. If that name is absent, LastIndexOf gives
	            // -1, Remove throws, and the outer empty catch skips the report silently. The
	            // writer is created before the inner try, so its own failures also end in that
	            // catch.
	            StreamWriter sw = new StreamWriter(Application.ExecutablePath.Remove(Application.ExecutablePath.LastIndexOf("P4tester")) + @"MapDefFiles\Mapdef_Report_" + MapDefFileName + ".txt");
	            try 
	            {
	                // Write Report file
	                sw.WriteLine("Mapdef_Report " + DateTime.Now.ToString() + "   2015 01 12");
	                
	                sw.WriteLine(" ");
	                sw.WriteLine("Path: " + mdFilePath);
	                sw.WriteLine("File: " + MapDefFileName);
	                sw.WriteLine(" ");
	                
	                sw.WriteLine("Parse contains " + md.Count.ToString() + " items.");
	                sw.WriteLine(" ");
	                sw.WriteLine("Index\tAddress\tName");
	                int index;
	                for(index = 0; index < md.Count; index++)
	                {
	                    // Addresses are printed as unpadded uppercase hex; for example, 418 prints
	                    // as 0x1A2.
	                    sw.WriteLine(index.ToString() + "\t0x" + md[index].addr.ToString("X") + "\t" + md[index].name);
	                }
	
	                sw.WriteLine(" ");
	                sw.WriteLine("Leftover items missed by parse:");
	                sw.WriteLine(" ");
	                
	                sw.WriteLine("Line\tContents");
	                int missed_count = 0;
	                string line;
	                // Lines still non-empty after parsing are listed here, such as text outside
	                // any mdtop block or a mapdef block that nothing inherits. Entry lines that
	                // failed to parse were already blanked, so they are not listed even though
	                // they produced no record.
	                for (index = 0; index < mdfile.Count; index++)
	                {
	                    line = mdfile[index].ToString();
	                    if (line != "")
	                    {
	                        sw.WriteLine(index.ToString() + "\t" + line);
	                        missed_count++;
	                    }
	                }
	
	                sw.WriteLine("Items missed: \t" + missed_count.ToString());
	                sw.WriteLine(" ");
	                
	                sw.WriteLine("END Mapdef_Report.txt " + DateTime.Now.ToString("u") + "   2015 01 12");
	            } // try
	            finally
	            {
	               if (sw != null) sw.Dispose();
	            }
            } // try
            catch{};
        } // end mapdef_report
        
        static int mdparse_mdtop(int mdtopidx)
        {
            int index,idx;
            string temp;
            
            // The top name is the text between 'mdtop ' and ' {'; for example, 'mdtop board {'
            // gives 'board'. It is kept only while mdtop is "", so the first mdtop block of a
            // session names all records.
            temp = mdfile[mdtopidx].Substring("mdtop ".Length);
            if((index = temp.IndexOf(" {")) > -1)
            {
            	if(mdtop == "")
                    mdtop = temp.Substring(0, index).Trim();
                    
            }
           	// The scan starts on the mdtop line itself, which falls through to the final blanking,
           	// and stops at the first line that begins with '}'. With no such line it consumes
           	// everything to the end of mdfile.
           	for(index = mdtopidx; index < mdfile.Count; index++)
           	{
           		if(mdfile[index].IndexOf("}") == 0)
           		{
           			mdfile[index] = "";
           			index++;
           			break;
           		}
           		// mdparse_inherits blanks the inherits line and parses the referenced mapdef
           		// blocks, which may lie anywhere in the file. At this level the container name is
           		// empty, so 'inherits rx { rxmap }' gives records named like 'rx.gain'.
           		if(mdfile[index].IndexOf("inherits ") == 0)
           		{
           			mdparse_inherits(index, ""); 
           			continue;
           		}
           		// Any line containing the text 'alias' anywhere, not only at its start, is stored
           		// for LoadFile's later alias pass.
           		if(mdfile[index].IndexOf("alias") > -1)
           		{
           			mdalias.Add(mdfile[index].ToString());
           			mdfile[index] = "";
           			continue;
           		}
           		// Lines of any other kind inside the block are discarded without effect.
           		mdfile[index] = "";
           	}
            
            // The count is returned no matter where the block ended. LoadFile ignores it and
            // continues its own scan, passing over the now-blank lines.
            return(mdfile.Count); 
        }
        
        //
        // Parse and copy aliased names into the md list.
        //
        // {  alias add { set_hw_correction_factor, 0x7eb4 * 2 },
        //
        static int mdparse_alias(string alias_string)
        {
            int index;
            string aliasname, name1, name2;
            int idx1, idx2;
            int return_val = -1;
            
            try {
                if ((index = alias_string.IndexOf("alias")) > -1)
                {
                    // Everything after the word 'alias' is split into three parts: the alias name
                    // up to the first space, the text between '{' and the first ',', and the text
                    // between that ',' and the first '}'. Example: 'alias fast { a, rx.gain }'
                    // yields aliasname 'fast', name1 'a' and name2 'rx.gain'.
                    alias_string = alias_string.Substring(index + "alias".Length).Trim();
                    aliasname = alias_string.Substring(0, alias_string.IndexOf(" ")).Trim();
                    
                    idx1 = alias_string.IndexOf("{");
                    idx2 = alias_string.IndexOf(",");
                    index = alias_string.IndexOf("}");
                    name1 = alias_string.Substring(idx1 + 1, idx2 - idx1 - 1).Trim();
                    name2 = alias_string.Substring(idx2 + 1, index - idx2 - 1).Trim();
                    
                    // The two-argument GetNameIndex ignores its first argument, so the record
                    // copied is the one whose full name equals name2. The copy keeps that record's
                    // address, size and formats and is added under aliasname with no container
                    // prefix. An unknown name2 gives -3; a missing '{', ',' or '}' makes Substring
                    // throw, giving -2.
                    if ((index = GetNameIndex(name1, name2)) > - 1)
                    {
                        MDentry _md = new MapDef.MDentry();
                        _md = md[index].DeepCopy();
                        _md.name = aliasname;
                        md.Add(_md);
                    }
                    else
                    {
                        return_val = -3;
                    }
                }
                else
                {
                    return_val=-1;
                }
            }
            catch
            {
                return_val = -2;
            }
            return(return_val);
        }
        
        static int mdparse_inherits(int inheritidx, string containername)
        {
            int index, idx;
            string temp,mapdefname;
            
            // Expected form: 'inherits NAME { MAPDEF }', with single spaces around the braces.
            // NAME is appended to the container path with a dot, and MAPDEF selects the blocks
            // headed 'mapdef MAPDEF {'. Example: container 'top' with 'inherits rx { rxmap }'
            // gives the path 'top.rx'.
            temp = mdfile[inheritidx].Substring("inherits ".Length);
            // The inherits line is blanked before anything else, so it never counts as leftover,
            // even when its text does not match the expected form.
            mdfile[inheritidx] = "";
           	// index must be above 0, so an inherits line with no NAME before ' { ' goes no
           	// further.
           	if((index = temp.IndexOf(" { ")) > 0)
           	{
           		if(containername != "")
           			containername += ".";
           		containername += temp.Substring(0, index).Trim();
           		temp = temp.Substring(index + 3);
	            if((index = temp.IndexOf(" }")) > 0)
	            {
	            	mapdefname = temp.Substring(0, index).Trim();
	            	temp = "mapdef " + mapdefname + " {";
		            // Every block with a matching header is parsed, not only the first, and each
		            // gets the same container path. Checking mdsource before mdfile lets a block
		            // already consumed by an earlier inherits be restored and parsed again here.
		            for(idx = 0; idx < mdfile.Count; idx++)
		            {
		            	if(mdsource[idx].IndexOf(temp) == 0)
		            		mdrestore_mapdef(idx);
		            	if(mdfile[idx].IndexOf(temp) == 0)
		            	{
		            		// Jumps to the line after the block's closing brace; the loop's own
		            		// increment then moves one line further.
		            		idx = mdparse_mapdef(idx, containername);
		            	}
		            }
	            }
           	}
       		return(inheritidx+1);
        }

        /// <summary>
        /// Puts back the lines of a mapdef block already parsed by an earlier inherits so another
        /// container can parse it too; a block still being parsed is left as is.
        /// </summary>
        private static void mdrestore_mapdef(int mapdidx)
        {
            int end;
            // Finds the block's closing line in the unmodified copy: the first line after the
            // header that begins with '}'.
            for(end = mapdidx + 1; end < mdsource.Count && mdsource[end].IndexOf("}") != 0; end++);
            // A closing line that is still non-empty in mdfile means the block is either untouched
            // or being parsed right now; either way nothing is copied back. This keeps a block
            // that inherits itself, directly or through other blocks, from being parsed again
            // inside itself.
            if(end >= mdsource.Count || mdfile[end] != "")
                return;
            for(int i = mapdidx; i <= end; i++)
                mdfile[i] = mdsource[i];
        }

        static int mdparse_mapdef(int mapdidx, string containername)
        {
            int index;
            // Blanking the header first is what stops mdparse_inherits from matching this same
            // block again while it is being parsed.
            mdfile[mapdidx] = "";
           	for(index = mapdidx+1; index < mdfile.Count; index++)
           	{
           		// The first line that begins with '}' ends the block. The returned index points
           		// just past that line, or is mdfile.Count when there is none.
           		if(mdfile[index].IndexOf("}") == 0)
           		{
           			mdfile[index] = "";
           			index++;
           			break;
           		}
           		// Nested inherits extend this block's container path, so names gain one dotted
           		// level for each level of inheritance.
           		if(mdfile[index].IndexOf("inherits ") == 0)
           		{
           			mdparse_inherits(index, containername); 
           			continue;
           		}
           		// Both forms are parsed the same way, because mdparse_entry also finds 'entry '
           		// inside 'subentry '.
           		if(mdfile[index].IndexOf("entry ") == 0 || mdfile[index].IndexOf("subentry ") == 0) 
           		{
           			mdparse_entry(index, containername);
           			continue;
           		}
           		if(mdfile[index].IndexOf("alias") > -1)
           		{
           			mdparse_alias(index, containername);
           			continue;
           		}
           		mdfile[index] = "";
           	}
            
            return(index);
        }
        
        static int mdparse_alias(int aliasidx, string containername)
        {
            
            int return_val = 0;
            
            
            return (return_val);
        }
        
        static int mdparse_entry(int entryidx, string containername)
        {
            int return_val = 0;
            int index;
            string temp,entryname;
            // A value token ends at the first comma, space, ')', double quote, NUL or '}'.
            string delimchars = ", )\"\0}";
            char [] delims = new char[delimchars.Length];
            delims = delimchars.ToCharArray();
            
            // The line is blanked before the try, so an entry that fails to parse anywhere below
            // disappears silently: no record is added, and the report does not list it.
            temp = mdfile[entryidx];
            mdfile[entryidx] = "";
           	try {
	           	if((index = temp.IndexOf("entry ")) > -1)
	           	{
		           	temp = temp.Substring(index + "entry ".Length).Trim();
		           	// Expected form: 'entry NAME { key=value, ... }', with single spaces around
		           	// both braces. The trimmed text between them is the body that every key search
		           	// below runs on; lines without this shape are dropped.
		           	if((index = temp.IndexOf(" { ")) > 0)
		           	{
		               	entryname = temp.Substring(0, index).Trim();
		               	temp = temp.Substring(index + 3);
			            if((index = temp.IndexOf(" }")) > 0)
			            {
			               	temp = temp.Substring(0, index).Trim();
			               	
			               	MDentry _md = new MapDef.MDentry();  // _md is the container for our parsed values.
			               	
			               	// containername is a local copy, so adding the dot here and reusing
			               	// the variable as scratch space below does not affect the caller.
			               	// Names come out as 'path.NAME', or just NAME at top level.
			               	if(containername != "")
			           			containername += ".";
			           		_md.name = containername + entryname;
			               	// Each record gets the session's first top name, not the name of the
			               	// mdtop block it was reached from.
			               	_md.mdtop = mdtop;
			               	
			               	// Each key is found by a plain substring search over the whole body,
			               	// so the first occurrence wins, even inside a quoted comment. The
			               	// other keys include a leading space, so none of them can be first in
			               	// the trimmed body; 'ad=0x' has no space and can open the body.
			               	// Example: 'ad=0x1A2, size=2, fmt=0x00FF' gives addr 418 and size 2.
			               	if((index = temp.IndexOf("ad=0x")) > -1)
			               	{
			               		containername = temp.Substring(index+"ad=0x".Length);
			               		containername = containername.IndexOfAny(delims) > -1 ? containername.Substring(0, containername.IndexOfAny(delims)) : containername;
			               		// TryParse sets the out field to 0 when it fails, so a malformed
			               		// number leaves 0 without any error; the same holds for every
			               		// numeric key below.
			               		Int32.TryParse(containername, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out _md.addr);
			               	}
                            if ((index = temp.IndexOf(" size=")) > -1)
			              	{
			               		containername = temp.Substring(index+" size=".Length);
			               		containername = containername.IndexOfAny(delims) > -1 ? containername.Substring(0, containername.IndexOfAny(delims)) : containername;
			               		Int32.TryParse(containername, out _md.size);
			               	}
                            // crc here and rd_modify_wr below are flags matched by exact text:
                            // only ' crc=1' sets 1, and any other value or no key gives 0. rd, wr,
                            // vol and dev are parsed as integers instead.
                            if ((index = temp.IndexOf(" crc=1")) > -1)
			              	{
                                _md.crc = 1;
                                
			              	}
                            else
                            {
                                _md.crc = 0;
                            }
                            if ((index = temp.IndexOf(" rd=")) > -1)
			              	{
			               		containername = temp.Substring(index+" rd=".Length);
			               		containername = containername.IndexOfAny(delims) > -1 ? containername.Substring(0, containername.IndexOfAny(delims)) : containername;
			               		Int32.TryParse(containername, out _md.rd);
			               	}
                            if ((index = temp.IndexOf(" wr=")) > -1)
			              	{
			               		containername = temp.Substring(index+" wr=".Length);
			               		containername = containername.IndexOfAny(delims) > -1 ? containername.Substring(0, containername.IndexOfAny(delims)) : containername;
			               		Int32.TryParse(containername, out _md.wr);
			               	}
                            if ((index = temp.IndexOf(" vol=")) > -1)
			              	{
			               		containername = temp.Substring(index+" vol=".Length);
			               		containername = containername.IndexOfAny(delims) > -1 ? containername.Substring(0, containername.IndexOfAny(delims)) : containername;
			               		Int32.TryParse(containername, out _md.vol);
			               	}
                            if ((index = temp.IndexOf(" dev=")) > -1)
			              	{
			               		containername = temp.Substring(index+" dev=".Length);
			               		containername = containername.IndexOfAny(delims) > -1 ? containername.Substring(0, containername.IndexOfAny(delims)) : containername;
			               		Int32.TryParse(containername, out _md.dev);
			               	}

			               	if((index = temp.IndexOf(" fmt=")) > -1)
			              	{
			               		containername = temp.Substring(index+" fmt=".Length);
			               		containername = containername.IndexOfAny(delims) > -1 ? containername.Substring(0, containername.IndexOfAny(delims)) : containername;
			               		_md.sfmt = containername;
			               		// The string form keeps the '0x' and any leading zeros for
			               		// display. The number skips the first two characters unchecked, so
			               		// a token shorter than two characters throws and the whole entry
			               		// is dropped; mfmt and dfmt work the same way.
			               		UInt64.TryParse(containername.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out _md.fmt);
			               	}
                            if ((index = temp.IndexOf(" mfmt=")) > -1)
			              	{
			               		containername = temp.Substring(index+" mfmt=".Length);
			               		containername = containername.IndexOfAny(delims) > -1 ? containername.Substring(0, containername.IndexOfAny(delims)) : containername;
			               		_md.smfmt = containername;
			               		UInt64.TryParse(containername.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out _md.mfmt);
			               	}
                            // The search runs on a lowered copy, which has the same length, so
                            // index still applies to temp. The hex form is tried before the range
                            // form.
                            if ((index = temp.ToLower().IndexOf(" dfmt=0x")) > -1)
			              	{
			               		containername = temp.Substring(index+" dfmt=".Length);
			               		containername = containername.IndexOfAny(delims) > -1 ? containername.Substring(0, containername.IndexOfAny(delims)) : containername;
			               		_md.sdfmt = containername;
			               		UInt64.TryParse(containername.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out _md.dfmt);
			               	}
                            else if ((index = temp.IndexOf(" dfmt=(")) > -1)
			              	{
			               		// Range form: '(0)' selects bit 0 only, and '(high:low)' sets
			               		// every bit from low to high inclusive. Any other text leaves dfmt
			               		// at 0 and sdfmt null.
			               		containername = temp.Substring(index+" dfmt=(".Length);
			               		containername = containername.Substring(0, containername.IndexOf(")"));
			               		if(containername == "0")
			               		{
			               			_md.sdfmt = "0x01";
			               			_md.dfmt = 1;
			               		}
			               		else {
				               		if((index = containername.IndexOf(":")) > -1)
				               		{
				               			int highbit, lowbit;
				               			if(Int32.TryParse(containername.Substring(0, index), out highbit) && Int32.TryParse(containername.Substring(index+1), out lowbit))
				               			{
				               				UInt64 dfmt = 0;
				               				for(index = lowbit; index <= highbit; index++)
				               				{
				               					// Example: '(7:4)' sets bits 4 to 7, giving 0xF0 and
				               					// the string '0xF0'; '(3:0)' gives 0xF, padded to
				               					// '0x0F' so that sdfmt has an even number of digits.
				               					// For bit 31, the int shift cast to UInt32 gives
				               					// 0x80000000.
				               					dfmt = dfmt + (UInt32) (1 << index);
				               				}
				               				containername = dfmt.ToString("X");
				               				if(containername.Length%2 != 0)
				               				{
				               					containername = "0" + containername;
				               				}
					               			_md.sdfmt = "0x" + containername;
					               			_md.dfmt = dfmt;
				               			}
				               		}
			               		}
			               	}
			               	if((index = temp.IndexOf(" type=")) > -1)
			              	{
			               		containername = temp.Substring(index+" type=".Length);
			               		containername = containername.IndexOfAny(delims) > -1 ? containername.Substring(0, containername.IndexOfAny(delims)) : containername;
			               		_md.type = containername;

			               		// The denum list is built only when the text reads exactly '
			               		// type=enum, denum=(others=', so the 'others' pair must come
			               		// first. Any other enum entry keeps denum null, and GetDenumValue,
			               		// GetDenumName and CvtEnum2Dfmt read denum without a null check.
			               		if((index = temp.IndexOf(" type=enum, denum=(others=")) > -1) {
                                    dnum _dnum;
                                    _dnum = new dnum();
                                    List<dnum> _denum = new List<dnum>();
			               			// The +1 skips the leading space in the search text, so the
			               			// slice starts at 'others='. It ends at the first ')', and all
			               			// double quotes are then removed.
			               			containername = temp.Substring(index + "type=enum, denum=(".Length+1);
			               			containername = containername.Substring(0, containername.IndexOf(")"));
			               			while((index=containername.IndexOf("\"")) > -1)
			               			{
			               				containername = containername.Remove(index,1);
			               			}
			               			// A remaining piece with no '=' ends the list and is dropped.
			               			while(containername != "")
			               			{
			               				if((index = containername.IndexOf("=")) > -1)
			               				{
			               					// A key that is not an integer, such as 'others', is
			               					// stored as -1. Int32.TryParse accepts the space left
			               					// after each comma, but the name after '=' is kept
			               					// untrimmed. Example: denum=(others="unk", 0="off",
			               					// 1="on") yields the pairs (-1,unk), (0,off) and
			               					// (1,on).
			               					if(!Int32.TryParse(containername.Substring(0, index) , out _dnum.i))
			               					    _dnum.i = -1;
			               					_dnum.s = "bogus";
			               					containername = containername.Substring(index+1);
			               					if((index = containername.IndexOf(",")) > -1)
			               					{
			               						_dnum.s = containername.Substring(0, index);
			               						containername = containername.Substring(index+1);
			               					}
			               					else
			               					{
			               						_dnum.s = containername;
			               						containername = "";
			               					}
			               					_denum.Add(_dnum);
			               				}
			               				else
			               					break;
			               			}
			               			_md.denum = _denum;
			               		}
			              	}
                            if ((index = temp.IndexOf(" rd_modify_wr=1")) > -1)
                            {
                                _md.rmw = 1;

                            }
                            else
                            {
                                _md.rmw = 0;
                            }

			               	// Each quoted value runs from the opening quote to the next double
			               	// quote. A missing closing quote makes Substring throw, which drops
			               	// the whole entry.
			               	if((index = temp.IndexOf(" access=\"")) > -1)
			              	{
			               		containername = temp.Substring(index+" access=\"".Length);
			               		containername = containername.Substring(0, containername.IndexOf("\""));
			               		_md.access = containername;
			               	}
			               	if((index = temp.IndexOf(" use=\"")) > -1)
			              	{
			               		containername = temp.Substring(index+" use=\"".Length);
			               		containername = containername.Substring(0, containername.IndexOf("\""));
			               		_md.use = containername;
			               	}
			               	if((index = temp.IndexOf(" comment=\"")) > -1)
			              	{
			               		// The length of 'comment="' plus one skips the leading space,
			               		// matching the other quoted keys.
			               		containername = temp.Substring(index+"comment=\"".Length+1);
			               		containername = containername.Substring(0, containername.IndexOf("\""));
			               		_md.comment = containername;
			               	}
			               	
			              	// Records are appended in parse order; LoadFile sorts md by name
			              	// afterwards.
			              	md.Add(_md);
			            }
		           }
	           	}
            }
            catch
            {
            }
			// Always 0, so parse failures are not reported to the caller.
			return(return_val);
        }
        
        // GetEntryCount(mdTopName) - parameter ignored
        public static int GetEntryCount(string mdTopName) {
			return(GetEntryCount());        	
        }
        
        public static int GetEntryCount()
        {
            return md.Count;
        }
        
        // GetNameIndex(mdTopName, FullEntryName) - first param ignored
        public static int GetNameIndex(string mdTopName, string FullEntryName) {
            return GetNameIndex(FullEntryName);
        }
        
        public static int GetNameIndex(string FullEntryName)
        {
            // Linear, case-sensitive exact match that returns the first hit or -1; a partial name
            // such as 'gain' never matches 'rx.gain'. Every name-based getter and converter below
            // goes through here.
            int index = -1;
            
            for(int i=0; i < md.Count; i++)
            {
                if(md[i].name == FullEntryName)
                {
                    index = i;
                    break;
                }
            }
            return index;
        }
        
        // GetAddressIndex(mdTopName, integer Address) - first param ignored
        public static int GetAddressIndex(string mdTopName, int Address) {
            return GetAddressIndex(Address);
        }
        
        public static int GetAddressIndex(int Address)
        {
            int index = -1;
            
            // Aliases copy their target's address, so several records can share one address; this
            // returns the first in md order.
            for(int i=0; i < md.Count; i++)
            {
                if(md[i].addr == Address)
                {
                    index = i;
                    break;
                }
            }
            return(index);
        }

        // GetNameAtAddress(mdTopName, integer Address) - first param ignored
        public static string GetNameAtAddress(string mdTopName, int Address) {
            return GetNameAtAddress(Address);
        }
                
        public static string GetNameAtAddress(int Address)
        {
            // A single space, not null or empty, signals 'not found'; several string getters below
            // use the same value.
            string names = " ";
            
            for(int i=0; i < md.Count; i++)
            {
                if(md[i].addr == Address)
                {
                    names = md[i].name;
                    break;
                }
            }
            return(names);
        }    
        
        // GetAddress(mdTopName, FullEntryName, out Address) -first
        // FullEntryName if there are members of a struct this name is full path=struct.member
        public static int GetAddress(string mdTopName, string FullEntryName, out int Address)
        {
        	int index = GetNameIndex(mdTopName, FullEntryName);
            // On a miss, Address is -1 and the result is -1; on a hit, the result is 0.
            Address = (index > -1 ? md[index].addr : -1);
            return ((index > -1 ? 0 : -1));
        }

        // GetAddress(mdTopName, FullEntryName) - first i.e., struct name ignored
        // return int Address
        public static int GetAddress(string mdTopName, string FullEntryName)
        {
            int index;
            
            if ( (index = GetNameIndex(mdTopName, FullEntryName)) <= -1)
            {
                return(-1);
            }
            return(md[index].addr);
        }
        
        // GetMsize(mdTopName, FullEntryName, out Size) - first
        public static int GetMsize(string mdTopName, string FullEntryName, out int Size)
        {
        	int index = GetNameIndex(mdTopName, FullEntryName);
            // Size is -1 for an unknown name; a known entry written without ' size=' reports 0.
            Size = (index > -1 ? md[index].size : -1);
            return ((index > -1 ? 0 : -1));
        }

        // GetSize(mdTopName, FullEntryName) - first
        // Returns int Size
        public static int GetSize(string mdTopName, string FullEntryName)
        {
            int index;
            
            if ( (index = GetNameIndex(mdTopName, FullEntryName)) <= -1)
            {
                return(-1);
            }
            return(md[index].size);
        }
        
        // GetMftMask(mdTopName, FullEntryName, out string MfmtMask, int lenght MfmtMask) - first
        public static int GetMftMask(string mdTopName, string FullEntryName, out string MfmtMask, int len_MfmtMask)
        {
        	int index = GetNameIndex(mdTopName, FullEntryName);
            // len_MfmtMask is not used. smfmt is null for entries without ' mfmt=', so a hit can
            // still yield null.
            MfmtMask = (index > -1 ? md[index].smfmt : " ");
            return ((index > -1 ? 0 : -1));
        }
        // GetMftMask(mdTopName, FullEntryName, out string MfmtMask) - first
        public static int GetMftMask(string mdTopName, string FullEntryName, out string MfmtMask)
        {
        	int index = GetNameIndex(mdTopName, FullEntryName);
            MfmtMask = (index > -1 ? md[index].smfmt : " ");
            return ((index > -1 ? 0 : -1));
        }
        // GetMftMask(mdTopName, FullEntryName, out UInt64 MfmtMask) - first
        public static int GetMftMask(string mdTopName, string FullEntryName, out UInt64 MfmtMask)
        {
        	int index = GetNameIndex(mdTopName, FullEntryName);
            // An unknown name gets 0xFFFFFFFF and never reaches the fallback. For a known entry
            // whose mfmt is 0, the plain fmt mask is returned instead; 0 comes back only when
            // neither was given.
            MfmtMask = (index > -1 ? md[index].mfmt : 0xFFFFffff);
            if(MfmtMask == 0)
            	MfmtMask = md[index].fmt;
            return ((index > -1 ? 0 : -1));
        }

        // GetMftMask(mdTopName, FullEntryName)
        public static string GetMftMask(string mdTopName, string FullEntryName)
        {
            int index;
            
            if ( (index = GetNameIndex(mdTopName, FullEntryName)) <= -1)
            {
                return(" ");
            }
            return(md[index].smfmt);
        }

        // GetType(mdTopName, FullEntryName, out string TypeName, int lenght TypeName), first
        public static int GetType(string mdTopName, string FullEntryName, out string TypeName, int len_TypeName)
        {
        	int index = GetNameIndex(mdTopName, FullEntryName);
            // len_TypeName is not used; type is null for an entry written without ' type='.
            TypeName = (index > -1 ? md[index].type : " ");
            return ((index > -1 ? 0 : -1));
        }

        // GetType(mdTopName, FullEntryName), returns string TypeName
        public static string GetType(string mdTopName, string FullEntryName)
        {
            int index;
            
            if ( (index = GetNameIndex(mdTopName, FullEntryName)) <= -1)
            {
                return(" ");
            }
            return(md[index].type);
        }

        // GetMdValue - int index version
        public static string [] GetMdValue(int index)
        {
        	// index must be a valid position in md, because it is not range-checked here.
        	return(new string [] {md[index].mdtop, md[index].name, md[index].type});
        }
        
        // GetDenumValue convert Denum enum name string to integer value
        public static int GetDenumValue(string mdTopName, string FullEntryName, string EnumName)
        {
            int index, idx;
            int denumvalue = -1;
            
            if ( (index = GetNameIndex(mdTopName, FullEntryName)) > -1)
            {
            	// Scans from the last pair backwards, so with duplicate names the later pair's
            	// value wins. A result of -1 means either 'not found' or the 'others' pair, whose
            	// key is stored as -1; CvtEnum2Dfmt tells the two apart.
            	if((idx = md[index].denum.Count - 1) >= 0)
            	{
	            	for(; idx >= 0; idx--)
	            	{
	            		if(md[index].denum[idx].s == EnumName)
	            		{
	            			denumvalue = md[index].denum[idx].i;
	            			break;
	            		}
	            	}
	            }
            }
            return(denumvalue);
        }


        // GetDenumName   returns enum name string 
        public static string GetDenumName(string mdTopName, string FullEntryName, int EnumValue)
        {
            int index, idx;
            string denumname = " ";
            
            if ( (index = GetNameIndex(mdTopName, FullEntryName)) > -1)
            {
            	// Index 0 holds the 'others' pair, so the value scan stops above it and index 0
            	// serves as the fallback: with no match, the loop leaves idx at 0. Example with
            	// pairs (-1,unk), (0,off), (1,on): value 1 gives 'on', 0 gives 'off', and 5 gives
            	// 'unk'. With a single pair, every value gets its name.
            	if((idx = md[index].denum.Count - 1) >= 0)
            	{
	            	// accomodate 2 bit enums whose values are represented by several enums
	            	for(; idx >= 1; idx--)
	            	{
	            		if(md[index].denum[idx].i == EnumValue)
	            		{
	            			denumname = md[index].denum[idx].s;
	            			break;
	            		}
	            	}
	            	if(idx == 0)
	            	{
		            	// any value and a special case of a bit enum can be named "others" at record index zero.
		            	denumname = md[index].denum[0].s;
	            	}
	            }
            }
            return(denumname);
        }
        
        // GetRMD(mdTopName, FullEntryName, out RMW)
        public static int GetRMD(string mdTopName, string FullEntryName, out int RMW)
        {
            int index;

        	index = GetNameIndex(mdTopName, FullEntryName);
            // An unknown name gives RMW 0 and a result of -1.
            RMW = (index > -1 ? md[index].rmw : 0);
            return ((index > -1 ? 0 : -1));
        }

        
        // GetRMD(mdTopName, FullEntryName)
        public static int GetRMD(string mdTopName, string FullEntryName)
        {
            int index;
            
            if ( (index = GetNameIndex(mdTopName, FullEntryName)) <= -1)
            {
                // An unknown name reads as 0, the same as an entry without rd_modify_wr=1.
                return(0);
            }
            return(md[index].rmw);
        }

        // GetAccess(mdTopName, FullEntryName)
        public static string GetAccess(string mdTopName, string FullEntryName)
        {
            int index;
            
            if ( (index = GetNameIndex(mdTopName, FullEntryName)) <= -1)
            {
                return(" ");
            }
            return(md[index].access);
        }
        
        
        // GetComment(mdTopName, FullEntryName)
        public static string GetComment(string mdTopName, string FullEntryName)
        {
            int index;
            
            if ( (index = GetNameIndex(mdTopName, FullEntryName)) <= -1)
            {
                return(" ");
            }
            return(md[index].comment);
        }
        
        //Convert the masked format to the data format. FullEntryName required for mdparse mask 
        // Note: for data, MfmtData is "0x00"+data, returns data in hex with same leading zero spacing as MfmtData,
        //       DfmtData has a leading "0x".
        
        public static int CvtMfmt2Dfmt(string mdTopName, string FullEntryName, string MfmtData, out string DfmtData, int len_DfmtData)
        {
            int index;
            UInt64 mask;
            UInt64 d = 0;
            int return_val = -1;
            string temp = " ";
            
            // An unknown name gives DfmtData ' ' and -1; len_DfmtData is not used. The branch
            // depends on which format strings the entry parsed: both mfmt and dfmt, fmt only, or
            // none, in which case the input is echoed unchanged.
            if ((index = GetNameIndex(mdTopName, FullEntryName)) > -1)
            {
                try
                {
                    if(md[index].smfmt != null && md[index].sdfmt != null)
                    {
            			//Convert from specified mapfile location to normalized bit value
                        if(MfmtData.Length > 2 && MfmtData.Substring(0,2) == "0x")
                        {
	                        // Input is read as hex only after a lowercase '0x' prefix. Anything
	                        // else, including '0X1F', goes through the decimal parse, and a failed
	                        // parse or a value too large for UInt64 becomes 0.
	                        if(!UInt64.TryParse(MfmtData.Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier,null, out d))
	                        	d = 0;
                        }
                        else
                        {
	                        if(!UInt64.TryParse(MfmtData, out d))
	                        	d = 0;
                        }
                        mask = md[index].mfmt;
                        // shift the mask and the mapped fmt data right the number of 
                        //    bit positions of the first '1' in the mask 
                        if(mask != 0)
                        {
                        	// Shifts the data right by the number of trailing zero bits in mfmt,
                        	// which moves the field down to bit 0. Example: mfmt 0x00F0, dfmt
                        	// 0x0F, size 2 and input '0x00A5': four shifts give 0x0A, masking with
                        	// dfmt keeps 0xA, and the result is '0x000a'.
                        	for(int i = 0; i < 32; i++)	//note: no mapdefed item has more than 32 bits
                        	{
                        		if((mask & 0x01) != 0) 
                        			break;
                        		mask = mask >> 1;
                        		d = d >> 1;
                        	}
                        }
                        // mask the data after shifting with dfmt mask
                        d = d & md[index].dfmt;
                        // Get the result as a hex string, pad-left the leading '0's so result length is size * 2
                        temp = d.ToString("x");
                        // Padding only adds digits, so a value with more than size*2 digits keeps
                        // its full length. Hex digits come out lowercase.
                        for(; temp.Length < md[index].size*2; temp = "0" + temp);
                        // prepend the hex prefix
                        temp = "0x" + temp;
                        return_val = 0;
                    }
                    else if(md[index].sfmt != null)
                    {
            			// specified fmt and returned DfmtData are the same.
                        // If given format length is zero, assume caller wants only an masked integer representation
                        if(MfmtData.Length > 2 && MfmtData.Substring(0,2) == "0x")
                        {
	                        if(!UInt64.TryParse(MfmtData.Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier, null, out d))
	                        	d = 0;
                        }
                        else
                        {
	                        if(!UInt64.TryParse(MfmtData, out d))
	                        	d = 0;
                        }
                        // Only fmt masks the value here, with no shift, so the bits stay where the
                        // mapped data has them.
                        d = d & md[index].fmt;
                        //format the string result
                        temp = d.ToString("x");
                        for(; temp.Length < md[index].size*2; temp = "0" + temp);
                        temp = "0x" + temp;
                        return_val = 0;
                    }
                    else
                    {
                    	// With no format strings at all, the input passes through unparsed, so the
                    	// output may lack a '0x' prefix.
                    	temp = MfmtData;
                    	return_val = 0;
                    	
                    }
                }
                catch
                {
                    // Exceptions, such as from a null MfmtData, end here, and DfmtData is still '
                    // '.
                    return_val = CvtMfmt2Dfmt_err;
                }
            }
            DfmtData = temp;
            return(return_val);
        } // end CvtMfmt2Dfmt
        
        /// <summary>
        /// Inverse of CvtMfmt2Dfmt: it puts a normalized field value back at the bit position that
        /// mfmt gives it. An unknown name gives ' ' and -1; len_MfmtData is not used.
        /// </summary>
        public static int CvtDfmt2Mfmt(string mdTopName, string FullEntryName, string DfmtData, out string MfmtData, int len_MfmtData)
        {
            int index;
            UInt64 mask;
            UInt64 d = 0;
            int return_val = -1;
            string temp = " ";
            
        	Int32 index2;
            if ((index = GetNameIndex(mdTopName, FullEntryName)) > -1)
            {
                try
                {
                    if(md[index].smfmt != null && md[index].sdfmt != null)
                    {
                    	if(DfmtData.Length > 2 && DfmtData.Substring(0,2) == "0x")
                        {
	                        if(!UInt64.TryParse(DfmtData.Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier,null, out d))
	                        	d = 0;
                        }
                        else
                        {
	                        if(!UInt64.TryParse(DfmtData, out d))
	                        	d = 0;
                        }
                        // Masking with dfmt before the shift drops bits wider than the field.
                        // Example: dfmt 0x0F, mfmt 0x00F0, size 2 and input '0x1A': 0x1A & 0x0F is
                        // 0xA, four left shifts give 0xA0, and the result is '0x00a0'. Bits
                        // outside the field come out 0; MrgDfmt2Mfmt merges this result with
                        // existing data instead.
                        d = d & md[index].dfmt;
                                                
                        mask = md[index].mfmt;
                        if(mask != 0)
                        {
                        	for(index2 = 0; index2 < 32; index2++)	//note: no mapdefed item has more than 32 bits
                        	{
                        		if((mask & 0x01) != 0) 
                        			break;
                        		mask = mask >> 1;
                        		d = d << 1;
                        	}
                        }
                        
                        // Get the result as a hex string, pad-left the leading '0's so result length is size * 2
                        temp = d.ToString("x");
                        for(; temp.Length < md[index].size*2; temp = "0" + temp);
                        // prepend the hex prefix
                        temp = "0x" + temp;
                        return_val = 0;


                    }
                    else if(md[index].sfmt != null)
                    {
                    	// specified fmt and returned DfmtData are the same.
                        // If given format length is zero, assume caller wants only an masked integer representation
                        if(DfmtData.Length > 2 && DfmtData.Substring(0,2) == "0x")
                        {
	                        if(!UInt64.TryParse(DfmtData.Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier, null, out d))
	                        	d = 0;
                        }
                        else
                        {
	                        if(!UInt64.TryParse(DfmtData, out d))
	                        	d = 0;
                        }
                        // Same handling as the fmt-only case of CvtMfmt2Dfmt, so the two
                        // directions agree for such entries.
                        d = d & md[index].fmt;
                      //format the string result
                        temp = d.ToString("x");
                        for(; temp.Length < md[index].size*2; temp = "0" + temp);
                        temp = "0x" + temp;
                        return_val = 0;
                    }
                    else
                    {
                    	temp = DfmtData;
                    	return_val = 0;
                    }
                }
                catch
                {
                    return_val = CvtDfmt2Mfmt_err;
                }
            }
            MfmtData = temp;
            return(return_val);
        } // end CvtDfmt2Mfmt
        
        
        public static int CvtDfmt2Enum(string mdTopName, string FullEntryName, string DfmtData, out string EnumData, int len_EnumData){
            string denumname = " ";
            Int32 n;
            
            // Parses into Int32: hex digits after a lowercase '0x', otherwise decimal, with
            // failures giving 0. Eight hex digits with the top bit set parse as a negative number,
            // because AllowHexSpecifier reads two's complement.
            if(DfmtData.Length > 2 && DfmtData.Substring(0,2) == "0x")
            {
                if(!Int32.TryParse(DfmtData.Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier, null, out n))
                	n = 0;
            }
            else
            {
                if(!Int32.TryParse(DfmtData, out n))
                 	n = 0;
            }
            // GetDenumName falls back to the pair at index 0 for unmatched values, so only an
            // unknown entry name or an empty denum list gives ' ' and -1. len_EnumData is not
            // used.
            denumname = GetDenumName(mdTopName, FullEntryName, n);
            EnumData = denumname;
        	if(denumname != " ")
        		return(0);
        	return (-1);
        }

        /// <summary>
        /// Returns 0, or MdValueINVALID_err with the text "-1" when the name is unknown.
        /// </summary>
        public static int CvtEnum2Dfmt(string mdTopName, string FullEntryName, string EnumData, out string DfmtData, int len_DfmtData)
        {
        	int value = GetDenumValue(mdTopName, FullEntryName, EnumData);
        	int index = GetNameIndex(mdTopName, FullEntryName);
        	// The value is written as decimal text, such as '1', which CvtDfmt2Mfmt reads through
        	// its decimal branch when setupStr2RAMbytes passes it on.
        	DfmtData = value.ToString();
        	// -1 is also the value of non-numeric keys such as "others", so the name itself is checked.
        	if(value == -1 && (index < 0 || !md[index].denum.Exists(d => d.s == EnumData)))
        		return(MdValueINVALID_err);
        	return(0);
        }
        // Take as input data in masked format (MfmtData), normalized data in standard format, (DfmtData)
        // and an existing masked mfmt (InMfmtData) AND return the masked mfmt (OutMfmtData) data.
        public static int MrgDfmt2Mfmt(string mdTopName, string FullEntryName, string DfmtData, string InMfmtData, out string OutMfmtData, int len_MfmtData)
        {
        	UInt64 dfmtmask, mfmtmask;
        	UInt64 d = 0;
        	Int32 index;
         	int return_val = -1;
          	string temp;
         	string temp2 = " ";
        	
            // The merge mask is mfmt, else fmt, else 0xFFFFFFFF, so for an entry with no format
            // the new value replaces the whole low 32 bits.
            if ((index = GetNameIndex(mdTopName, FullEntryName)) > -1)
            {
            	try {
            		// CvtDfmt2Mfmt first places the new value at its mapped bit position. Its
            		// result is expected to begin with '0x', because the first two characters are
            		// skipped unchecked below; a failure here leaves the result at -1 and the
            		// output ' '.
            		if(CvtDfmt2Mfmt(mdTopName, FullEntryName, DfmtData, out temp, len_MfmtData) >= 0)
            		{
            			//masks
            			if(md[index].smfmt != null)
            				mfmtmask = md[index].mfmt;
            			else if(md[index].sfmt != null)
            				mfmtmask = md[index].fmt;
            			else
            				mfmtmask = 0xFFFFffff;
                        //new data
                        if(!UInt64.TryParse(temp.Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier, null, out dfmtmask))
                        	dfmtmask = 0;
                        //existing data
                        if(InMfmtData.Length > 2 && InMfmtData.Substring(0,2) == "0x")
                        {
	                        if(!UInt64.TryParse(InMfmtData.Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier,null, out d))
	                        	d = 0;
                        }
                        else
                        {
	                        if(!UInt64.TryParse(InMfmtData, out d))
	                        	d = 0;
                        }
                        // Remove (mask out the current setup bits) 
                        d = d & (~mfmtmask);	//d=existing masked mfmt with data value zeroed at masked mfmt location.
                        // add (mask in new bits, mask to right shifted normalized mfmt)
                        d = d | (dfmtmask & mfmtmask);	//"|" ors the value without disturbing unmasked bits of the masked mfmt.
                        // Example: existing '0x1234', mfmt 0x00F0, new '0x5'. The converter gives
                        // 0x50, clearing the mask bits gives 0x1204, and OR-ing in 0x50 gives
                        // '0x1254'.
                        temp2 = d.ToString("x");
                        for(; temp2.Length < md[index].size*2; temp2 = "0" + temp2);
                        // prepend the hex prefix
                        temp2 = "0x" + temp2;
                        return_val = 0;
            		}
            	}
            	catch
            	{
            		return_val = MrgDfmt2Mfmt_err;
            	}
            }
            OutMfmtData = temp2;
            return(return_val);
        }
        
        /// <summary>
        /// Turns one CSV setup value (top name, entry name, value text, unit) into the bytes of
        /// that entry. On success, data_address gets the entry address, data_bytes its size, and
        /// data[0] to data[size-1] one byte each (0-255), most significant first; data must hold at
        /// least size items. The result is 0 or a negative error code.
        /// </summary>
        public static int setupStr2RAMbytes(string csvTopName, string csvEntryName, string csvValue, string csvUnit, ref int data_address, ref Int16[] data, ref int data_bytes)
        {

            string s;
            string topname = "", entryname = "", val = "", unit = "", type ="", cvt = "", len = "", temp = "";
            int n, index, address, rmw = 0;
            int converterr = 0x00;
            int entrysize;
            
            //var init
            UInt32 int_value;
            double dval;
            string dstr_value;
            
            int return_value = 0x00;
            
            
            try
            {
                // Trim is applied to every field, so surrounding spaces in the CSV do not matter.
                // A null field throws and ends with setupStr2RAMbytes_exception.
                topname = csvTopName.Trim();
                entryname = csvEntryName.Trim();
                val = csvValue.Trim();
                unit = csvUnit.Trim();
                
                //mapdef entry index
                return_value = 0x00;
                // Each of the four fields must be non-empty after trimming; they are checked in
                // this order, each with its own code.
                if(topname == "")
                {
                    return_value = MdTopName_err;
                }
                else if(entryname == "")
                {
                    return_value = MdEntryName_err;
                }
                else if(val == "")
                {
                    return_value = MdValue_err;
                }
                else if(unit == "")
                {
                    return_value = MdUnit_err;
                }
                else
                {
                    // Each lookup returns -1 for an unknown name, and the first failure stops the
                    // chain with that -1. The top name only matters for the log line, because the
                    // lookups ignore it.
                    return_value = MapDef.GetAddress(topname, entryname, out address);
                    if(return_value == 0x00)
                    {
                        return_value = GetMsize(topname, entryname, out entrysize);
                        if (return_value == 0x00)
                        {
                            return_value = GetType(topname, entryname, out type, 20);
                            if (return_value == 0x00)
                            {
                                return_value = GetRMD(topname, entryname, out rmw);
                                if (return_value == 0x00)
                                {
                                    // all good...convert val and unit into MfmtData

                                    cvt = "0";    // default cvt equals zero, value is num of int16 to write.

                                    // Each unit case produces cvt, the normalized value as text:
                                    // decimal for enums and '0x'-prefixed hex otherwise.
                                    // double.TryParse uses the current culture, so the decimal
                                    // separator follows system settings. Unit names are
                                    // case-sensitive, apart from the listed pairs.
                                    switch (unit)
                                    {
                                        case "ENUM":
                                        case "enum":
                                            // An unknown enum name gives MdValueINVALID_err and
                                            // stops the conversion.
                                            return_value = CvtEnum2Dfmt(topname, entryname, val, out cvt, 20);
                                            break;
                                        case "HEX":
                                        case "hex":
                                            {
                                                // load the hex string into cvt, conversion given below from lots of diffent types into "0x"+hex string
                                                if (val.Length >= 2 && (val.Substring(0, 2) == "0x" || val.Substring(0, 2) == "0X"))
                                                {
                                                    // A hex value is padded to an even number of digits,
                                                    // so '0x5' becomes '0x05'. A plain number is
                                                    // truncated to an int first: '255' and '255.9' both
                                                    // become '0xFF', and '256' becomes '0x0100'.
                                                    val = val.Substring(2);
                                                    if (val.Length % 2 != 0)
                                                    {
                                                        val = "0" + val;
                                                    }
                                                    cvt = "0x" + val;
                                                }
                                                else if (double.TryParse(val, out dval))
                                                {
                                                    index = (int)dval;
                                                    val = index.ToString("X");
                                                    if (val.Length % 2 != 0)
                                                    {
                                                        val = "0" + val;
                                                    }
                                                    cvt = "0x" + val;
                                                }
                                                else
                                                {
                                                    return_value = -1006;
                                                }
                                            }
                                            break;
                                        case "C":
                                            if (double.TryParse(val, out dval))
                                            {   // Data is device format, which is 1/256C units.
                                                // The value is clamped to plus or minus 127 degrees,
                                                // and one count is 1/256 degree, so 25.5 gives 6528,
                                                // or '0x1980'. A negative value formats as eight hex
                                                // digits; for example, -1.0 gives -256 and
                                                // '0xffffff00'.
                                                if (dval < -127.0)
                                                    dval = -127.0;
                                                else if (dval > 127.0)
                                                    dval = 127.0;
                                                index = (int)(dval * 256.0);	// scale by 1/256,
                                                cvt = "0x" + index.ToString("x4");
                                            }
                                            else
                                            {
                                                return_value = -1007;
                                            }
                                            break;
                                        case "F":
                                            if (double.TryParse(val, out dval))
                                            {   // Data is device format, which is 1/256C units.
                                                // Fahrenheit is converted to Celsius first, then
                                                // clamped and scaled as for C: 77 F is 25 C, which
                                                // gives 6400, or '0x1900'.
                                                dval = (dval - 32.0) * 5.0 / 9.0;
                                                if (dval < -127.0)
                                                    dval = -127.0;
                                                else if (dval > 127.0)
                                                    dval = 127.0;
                                                index = (int)(dval * 256.0);	// scale by 1/256,
                                                cvt = "0x" + index.ToString("x4");
                                            }
                                            else
                                            {
                                                return_value = -1008;
                                            }
                                            break;
                                        case "V":
                                            if (double.TryParse(val, out dval))
                                            {   // device format is 1/10,000V )
                                                // One count is 100 uV, so 1.5 V gives 15000, or
                                                // '0x3a98'. This unit and all those below clamp to
                                                // 0..65535, so the value fits in four hex digits.
                                                dval = dval * 1.0E+4;
                                                if (dval < 0)
                                                    dval = 0.0;
                                                else if (dval > 65535)
                                                    dval = 65535.0;
                                                index = (int)dval;
                                                cvt = "0x" + index.ToString("x4");
                                            }
                                            else
                                            {
                                                return_value = -1009;
                                            }
                                            break;
                                        case "mV":
                                            if (double.TryParse(val, out dval))
                                            {   // device format is 1/10,000V
                                                // Same scale as V, so 120 mV gives 1200. A parse
                                                // failure here reports setupStr2RAMbytes_exception,
                                                // the same code as a thrown exception.
                                                dval = dval * 10.0;
                                                if (dval < 0)
                                                    dval = 0.0;
                                                else if (dval > 65535)
                                                    dval = 65535.0;
                                                index = (int)dval;
                                                cvt = "0x" + index.ToString("x4");
                                            }
                                            else
                                            {
                                                return_value = setupStr2RAMbytes_exception;
                                            }
                                            break;
                                        case "A":
                                            if (double.TryParse(val, out dval))
                                            {   // device format is 2uA (1uA x 2)
                                                // One count is 2 uA, so 0.01 A gives 5000. mA
                                                // multiplies by 500 and uA by 0.5, so 10 uA gives 5.
                                                dval = dval * 500.0E+3;
                                                if (dval < 0)
                                                    dval = 0.0;
                                                else if (dval > 65535)
                                                    dval = 65535.0;
                                                index = (int)dval;
                                                cvt = "0x" + index.ToString("x4");
                                            }
                                            else
                                            {
                                                return_value = -1011;
                                            }
                                            break;
                                        case "mA":
                                            if (double.TryParse(val, out dval))
                                            {   // device format is 2uA (1uA x 2) so mA...
                                                dval = dval * 500.0;
                                                if (dval < 0)
                                                    dval = 0.0;
                                                else if (dval > 65535)
                                                    dval = 65535.0;
                                                index = (int)dval;
                                                cvt = "0x" + index.ToString("x4");
                                            }
                                            else
                                            {
                                                return_value = -1012;
                                            }
                                            break;
                                        case "uA":
                                            if (double.TryParse(val, out dval))
                                            {   // device format is 2uA (1uA x 2) so uA...
                                                dval = dval * 0.5;
                                                if (dval < 0)
                                                    dval = 0.0;
                                                else if (dval > 65535)
                                                    dval = 65535.0;
                                                index = (int)dval;
                                                cvt = "0x" + index.ToString("x4");
                                            }
                                            else
                                            {
                                                return_value = -1013;
                                            }
                                            break;
                                        case "mW":
                                            if (double.TryParse(val, out dval))
                                            {   // device format is 1/10,000W
                                                // 1 mW becomes 10000 here, and 1 uW becomes 10
                                                // below, so one count is 0.1 uW in both cases.
                                                dval = dval * 1.0E+4;
                                                if (dval < 0)
                                                    dval = 0.0;
                                                else if (dval > 65535)
                                                    dval = 65535.0;
                                                index = (int)dval;
                                                cvt = "0x" + index.ToString("x4");
                                            }
                                            else
                                            {
                                                return_value = -1014;
                                            }
                                            break;
                                        case "uW":
                                            if (double.TryParse(val, out dval))
                                            {   // device format is 1/10,000W
                                                dval = dval * 10.0;
                                                if (dval < 0)
                                                    dval = 0.0;
                                                else if (dval > 65535)
                                                    dval = 65535.0;
                                                index = (int)dval;
                                                cvt = "0x" + index.ToString("x4");
                                            }
                                            else
                                            {
                                                return_value = -1015;
                                            }
                                            break;
                                        case "dbm":
                                        case "dBm":
                                            if (double.TryParse(val, out dval))
                                            {   // device format is 1/10,000mW (or W?)
                                                // dBm is converted to mW and then scaled as mW: 0
                                                // dBm gives 10000, and 3 dBm about 19952. The 65535
                                                // clamp caps the input at about 8.16 dBm.
                                                dval = Math.Pow(10.0, dval / 10.0);
                                                dval = dval * 1.0E+4;
                                                if (dval < 0)
                                                    dval = 0.0;
                                                else if (dval > 65535)
                                                    dval = 65535.0;
                                                index = (int)dval;
                                                cvt = "0x" + index.ToString("x4");
                                            }
                                            else
                                            {
                                                return_value = -1016;
                                            }
                                            break;
                                        case "FLOAT":
                                        case "float":
                                            break;
                                        default:
                                            return_value = -1017;
                                            break;
                                    }


                                    if (return_value == 0)
                                    {
                                        // Entries with rd_modify_wr=1 are merged into the bytes
                                        // currently in the image, so bits outside the entry's mask
                                        // keep their values. Other entries are converted alone,
                                        // which leaves those bits 0.
                                        if (rmw != 0)
                                        {
                                            //obtain the current image bytes of the entry.
                                            temp = "0x";
                                            // Addresses below 0x10000 read RAMimage; higher ones
                                            // read SCRimage at their low 16 bits, so 0x10020
                                            // starts at SCRimage[0x20].
                                            if (address < 0x00010000)
                                            {
                                                for (n = 0; n < entrysize; n++)
                                                {
                                                    temp += (ModImage.RAMimage[address + n]).ToString("x2");
                                                }
                                            }
                                            else
                                            {
                                                for (n = 0; n < entrysize; n++)
                                                {
                                                    temp += (ModImage.SCRimage[(address & 0x0000ffff) + n]).ToString("x2");
                                                }
                                            }
                                            s = temp;
                                            return_value = MapDef.MrgDfmt2Mfmt(topname, entryname, cvt, s, out temp, 20);
                                        }
                                        else
                                        {
                                            return_value = MapDef.CvtDfmt2Mfmt(topname, entryname, cvt, out temp, 530);
                                        }

                                        // 
                                        if (return_value == 0)
                                        {
                                            // Strips the prefix. The decimal branch handles a
                                            // converter that echoed plain decimal text and keeps
                                            // its last size*2 hex digits; for example, '300' with
                                            // size 1 gives '0000012c', then '2c'.
                                            if (temp.Length > 2 && temp.Substring(0, 2) == "0x")	// this should be true.
                                            {
                                                temp = temp.Substring(2);
                                            }
                                            else if (Int32.TryParse(temp, out index))
                                            {
                                                temp = index.ToString("x8");
                                                temp = temp.Substring(temp.Length - (entrysize * 2));
                                            }
                                            else
                                            {	//did not convert to string starting with "0x" and is not an integer.
                                                return_value = -1020;
                                            }

                                            data_address = address;
                                            data_bytes = entrysize;
                                            // Left-pads to size*2 digits. Longer text is not cut,
                                            // and the loop then uses only its first size*2 digits.
                                            // Example: '1254' with size 2 gives data[0] = 0x12 and
                                            // data[1] = 0x54.
                                            for (; temp.Length < entrysize * 2; temp = "0" + temp) ;
                                            for (n = 0; n < entrysize; n++)
                                            {
                                                if (Int32.TryParse(temp.Substring(n * 2, 2), System.Globalization.NumberStyles.HexNumber, CultureInfo.InvariantCulture, out index))
                                                {
                                                    data[n] = (Int16)(index & 0x00ff);
                                                }
                                                else
                                                {
                                                    return_value = -1021;
                                                    break;
                                                }
                                            }


                                        }
                                    } // end if return_value == 0
                                }
                            }
                        }
                    }
                }
            } // end try
            catch
            {
                return_value = setupStr2RAMbytes_exception;
            }
            // Grab unrecognized entries and their error codes.
            if(return_value < 0)
            {
                // The log line uses the untrimmed input names, and positive codes are not logged.
                UnMappedSetupEntries += (csvTopName + "." + csvEntryName + " Error: " + return_value.ToString("D") + "\r\n");
            }
			return(return_value);
        }	// end setupStr2RAMbytes
        

        
        
        /// <summary>
        /// Reverse of setupStr2RAMbytes: reads the entry's bytes from the image and writes them to
        /// csvValue as text in the given unit. csvValue is always assigned, and is '??' when a
        /// lookup or conversion fails before a value is produced. The result is 0, a negative code,
        /// or 1005 when CvtMfmt2Dfmt fails.
        /// </summary>
        public static int RAMbytes2setupStr(string csvTopName, string csvEntryName, ref string csvValue, string csvUnit)
        {

			string s;
            string topname = "", entryname = "", value = "", unit = "", svalue_cvt ="", type = "";
            string topname_w = "", entryname_w = "", value_w = "", unit_w = "";
            string temp;
            int index, address=0, size=0, rmw = 0;
            int n, m;
            string entry;
            double fval;
            UInt16 ival;
            
            //var init
            UInt32 int_value = 0;
            double dval = 0;
            string dstr_value;
            
            string result = "??";
            int return_value = 0x00;

			try
			{
	            // The incoming text of csvValue is ignored; only the names and the unit are read.
	            topname_w = csvTopName.Trim();
	            entryname_w = csvEntryName.Trim();
	            value_w = "";
	            
	            unit_w = csvUnit.Trim();
	            
	            //mapdef entry index
	            return_value = 0x00;
	            if(topname_w == "")
	            {
	                return_value = MdTopName_err;
	            }
	            else if(entryname_w == "")
	            {
	                return_value = MdEntryName_err;
	            }
	            else if(unit_w == "")
	            {
	                return_value = MdUnit_err;
	            }
	            else
	            {
	            	return_value = GetAddress(topname_w, entryname_w, out address);
	            	if(return_value == 0x00)
	            	{
	             		return_value = GetMsize(topname_w, entryname_w, out size);
		            	if(return_value == 0x00)
		            	{
		                    return_value = GetType(topname_w, entryname_w, out type, 20);
		                    if (return_value == 0x00)
		                    {
		                        // all good...convert address, size to getgt hex string data in RAMimage
		                        s = "0x";
		                        // Builds '0x' plus two lowercase hex digits per byte, first byte
		                        // most significant. As in setupStr2RAMbytes, addresses of 65536
		                        // and up read SCRimage at their low 16 bits.
		                        for (n = 0; n < size; n++)
		                        {
		                            if(address < 65536)
		                                s += ((ModImage.RAMimage[address + n]) & 0x00ff).ToString("x2");
		                            else
		                                s += ((ModImage.SCRimage[(address & 0x0000ffff) + n]) & 0x00ff).ToString("x2");
		                        }

		                        // Convert mapdefed masked f/w data to normalized/standard mapdefed format
		                        return_value = MapDef.CvtMfmt2Dfmt(topname_w, entryname_w, s, out svalue_cvt, 1000);
		
		                        if (return_value == 0x00)
		                        {
		                            // An entry counts as an enum when its type contains 'enum' or
		                            // 'ENUM', whatever the unit. The value is then named through
		                            // the denum list, with the pair at index 0 as fallback.
		                            if (type.Length >= 4 && (type.IndexOf("enum") >= 0 || type.IndexOf("ENUM") >= 0))
		                            {
		                                if (svalue_cvt.IndexOf("0x0") == 0 && svalue_cvt.IndexOf('\0') > 3)
		                                {
		                                    temp = "0x" + svalue_cvt.Substring(3);
		                                }
		                                else
		                                {
		                                    temp = svalue_cvt;
		                                }
		                               	// Example: a normalized '0x01' with the pairs (-1,unk),
		                               	// (0,off), (1,on) gives 'on'.
		                               	return_value = CvtDfmt2Enum(topname_w, entryname_w, temp, out value, 1000);
		                               	if(return_value == 0)
		                               	{
		                               		result = value;
		                               	}
		                            }
		                            else if (type.Length >= 3 && unit_w.IndexOf("HEX") >= 0)
		                            {
		                                // Hex output is the normalized string as it stands:
		                                // lowercase, with '0x', padded to size*2 digits.
		                                result = svalue_cvt;
		                            }
		                            else
		                            {
		                            bool convert_OK = false;
		                            try {
                                        // Only up to eight hex digits fit in UInt32, so a wider
                                        // value fails to parse and gives MdValue_err. A svalue_cvt
                                        // shorter than two characters makes Substring throw, which
                                        // the catch just below absorbs.
                                        if (UInt32.TryParse(svalue_cvt.Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier, System.Globalization.CultureInfo.InvariantCulture, out int_value))
                                        {
                                        	dval = Convert.ToDouble(int_value);
                                            convert_OK = true;
                                        }
		                            }
		                            catch(Exception)
		                            {
		                            }
		                          	if(convert_OK)
		                          	{
		                                switch(unit_w)
		                                {
		                                    case "C":
		                                    	// C and F treat the value as a signed 16-bit number:
		                                    	// 0xFF00 becomes -256, which shows as '-1.000'
		                                    	// degree.
		                                    	if(int_value > 0x7fff)
		                                    	{
		                                    		int_value |= 0xffff0000;
		                                    	}
		                                    	dval = (double) ((Int32) int_value);
		                                    	dval = dval/256;
		                                    	result = dval.ToString("#0.000");
		                                    	break;
		                                    case "F":
		                                    	if(int_value > 0x7fff)
		                                    	{
		                                    		int_value |= 0xffff0000;
		                                    	}
		                                    	dval = (double) ((Int32) int_value);
		                                    	dval = dval/256;
		                                    	// Example: 0x1900 is 25 C, which shows as '77.000'.
		                                    	dval = (dval * 9.0/5.0) + 32.0;
		                                    	result = dval.ToString("#0.000");
		                                        break;
		                                    case "V":
		                                    	// Each case undoes the scale used by
		                                    	// setupStr2RAMbytes; for example, 15000 shows as
		                                    	// '1.500' V, and 5000 as '0.010' A.
		                                    	dval = dval/10000;
		                                    	result = dval.ToString("#0.000");
		                                        break;
		                                    case "mV":
		                                    	dval = dval/10;
		                                    	result = dval.ToString("#0.0");
		                                        break;
		                                    case "A":
		                                    	dval = dval/500000;
		                                    	result = dval.ToString("#0.000");
		                                        break;
		                                    case "mA":
		                                    	dval = dval/500;
		                                    	result = dval.ToString("#0.000");
		                                        break;
		                                    case "uA":
		                                    	// Each count is 2 uA, so a raw 5 shows as '10'.
		                                    	dval = dval * 2;
		                                    	result = dval.ToString("#0");
		                                        break;
		                                    case "mW":
		                                    	dval = dval/10000;
		                                    	result = dval.ToString("#0.000");
		                                        break;
		                                    case "uW":
		                                    	dval = dval/10;
		                                    	result = dval.ToString("#0.0");
		                                        break;
		                                    case "dbm":
		                                    case "dBm":
		                                    	dval = dval/10000;
		                                    	// A raw 0 takes the log of 0, which is negative
		                                    	// infinity and shows as '-99.99'; a raw 10000 shows
		                                    	// as '0.00'.
		                                    	dval = Math.Log10(dval) * 10.0;
		                                    	if(dval != Double.NegativeInfinity)
		                                    	{
			                                    	if(dval == Double.PositiveInfinity)
			                                    	{
			                                    		result = "99.99";
			                                    	}
			                                    	else
			                                    	{
			                                    		result = dval.ToString("#0.00");
			                                    	}
		                                    	}
		                                    	else
		                                    	{
		                                    		result = "-99.99";
		                                    	}
		                                        break;
		                                    default:
		                                        return_value = MdUnit_err;
		                                        result = "?";
		                                        break;
		
		                                }
                                    }
                                    else
		                          	{
	                                    return_value = MdValue_err;
		                          	}
		                            }
		                        }
		                        else
		                        {
		                            // This code is positive, so the failure is not added to
		                            // UnMappedSetupEntries, and csvValue stays '??'.
		                            return_value = 1005;
		                        }
		                    }
		                }
	            	}
	            }
			} // end try
            catch
            {
				// Any exception, such as an image index past the end of the array, gives -1111;
				// csvValue keeps whatever result was set so far, '??' by default.
				return_value = -1111;
			}
			
            // Grab unrecognized entries and their error codes.
            if(return_value < 0)
            {
                UnMappedSetupEntries += (csvTopName + "." + csvEntryName + " Error: " + return_value.ToString("D") + " Value: " + svalue_cvt + "\r\n");
            }

			// The text is cut at its first NUL character, if it has one.
			if((result.Length > 0) && (result.IndexOf('\0') >= 0))
			{
				csvValue = result.Substring(0, result.IndexOf('\0'));
			}
			else
			{
				csvValue = result;
			}
			
			return(return_value);
        }	// end RAMbytes2setupStr
        
        
        //Methods to populate the data grid view from MapDef.
        //Pass an udpate mask amd set the update tags accordingly
        public static void dgv_add_rows(DataGridView dgv, string str, List<MDentry> md, string xtr0 = "", string xtr1 = "", string xtr2 = "")
        {
        	// The parameter md hides the static list, so any list of records can be shown; it is
        	// copied to an array and handed to the array overload.
        	MDentry[] _md = md.ToArray();
        	dgv_add_rows(dgv, str, _md, xtr0, xtr1, xtr2);
        }
        
        public static void dgv_add_rows(DataGridView dgv, string str, MDentry[] md, string xtr0 = "", string xtr1 = "", string xtr2 = "")
        {
        	int j;
        	int i=0;
        	int address;
        	string temp;
        	int name_max = 40;
        	
        	try
        	{
        	// A record is shown when its name contains str (an empty str matches every name) and
        	// contains none of the non-empty exclusion strings.
        	for(i = 0; i < md.Length; i++)
        	{
        		if(md[i].name.IndexOf(str) >=0)        		{
        			if(xtr0 != "" && md[i].name.IndexOf(xtr0) >=0)
        				continue;
        			if(xtr1 != "" && md[i].name.IndexOf(xtr1) >=0)
        				continue;
        			if(xtr2 != "" && md[i].name.IndexOf(xtr2) >=0)
        				continue;
        			
        			// Row 0 is the template, so the grid must already hold at least one row;
        			// otherwise the exception ends the loop, and the empty catch below absorbs it.
        			DataGridViewRow new_row = (DataGridViewRow) dgv.Rows[0].Clone();
        			
        			// name or names
        			temp = md[i].name.Trim();
        			// A name longer than 40 characters keeps its last 40 behind '...', so a
        			// 45-character name loses its first five.
        			if(temp.Length > name_max)
        			{
        				temp = "..." + temp.Substring(temp.Length-name_max);
        			}
                    new_row.Cells[0].Value = temp;
        			
        			address = md[i].addr;
                    // Addresses above 0xFFFF get five hex digits and the rest four;
                    // dgv_update_rows and dgv_EndEditEvent parse this column back as hex.
                    if(address > 0xFFFF)
                    {
                        new_row.Cells[1].Value = address.ToString("X5");
                    }
                    else
                    {
                        new_row.Cells[1].Value = address.ToString("X4");
                    }

                    // The mask column shows sfmt without '0x' when it has more than four digits,
                    // else fmt, else mfmt, padded to even length. Example: sfmt '0x00FF' is not
                    // longer than six characters, so fmt 0xFF shows as 'FF'.
                    if (md[i].sfmt != null && md[i].sfmt.Length > 6)
                    {
                        temp = md[i].sfmt.Substring(2);
                    }
                    else if (md[i].fmt != 0)
                    {
                        temp = md[i].fmt.ToString("X");
                    }
                    else
                    {
                         temp = md[i].mfmt.ToString("X");
                    }
                    if (temp.Length % 2 != 0)
                    {
                        temp = "0" + temp;
                    }
					// Other methods rely on this column layout: 0 name, 1 address, 2 mask, 3 and 4
					// data (filled by dgv_update_rows), 5 comment, 6 size as a boxed int, 7 type,
					// 8 access, 9 rmw flag, 10 the denum list.
					new_row.Cells[2].Value = temp;
					new_row.Cells[5].Value = md[i].comment;
					new_row.Cells[6].Value = md[i].size;
					new_row.Cells[7].Value = md[i].type;
					new_row.Cells[8].Value = md[i].access;
					new_row.Cells[9].Value = md[i].rmw;
					new_row.Cells[10].Value = md[i].denum;		// data in type dnum
					
					dgv.Rows.Add(new_row);
					
        		}
        	}
        	}
        	catch(Exception e)
        	{
        	}
        	
        }

        
        /// <summary>
        /// Tags each row's byte range in the RAM or SCR tag array. Size is read from column 6 as
        /// decimal.
        /// </summary>
        public static void dgv_setUpdateTags(object sender, uint updatemask)
        {
        	try
        	{
	        	int i, a, s;
	        	int maxaddr;
	        	
            	// With uPselect 1 or 2, any address above 0x0FFF is treated as SCR and folded into
            	// 0..0x0FFF; otherwise only addresses above 0xFFFF are. Example with uPselect 1:
            	// address 0x1800 tags SCR byte 0x800.
            	if(Globals.uPselect == 1 || Globals.uPselect == 2)
            	{
            		maxaddr = 0x0FFF;
            	}
            	else
            	{
            		maxaddr = 0xFFFF;
            	}

        		DataGridView dgv = (DataGridView) sender;
	        	if(dgv.RowCount > 0)
	        	{
		        	for(i = 0; i < dgv.RowCount; i++)
		        	{
	                    // Rows whose address or size does not parse are skipped. A null size cell
	                    // throws instead, and the catch below then stops tagging the remaining
	                    // rows.
	                    if (dgv.Rows[i].Cells[1].Value != null && Int32.TryParse(dgv.Rows[i].Cells[1].Value.ToString(), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out a)
	                    						&& Int32.TryParse(dgv.Rows[i].Cells[6].Value.ToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out s))
	                    {
	                    	if(a > maxaddr)
	                    	{
	                    		a = a & maxaddr;
	                    		ModImage.setTags(ModImage.SCRimageTags, a, s, updatemask);
	                    	}
	                    	else
	                    	{
	                    		ModImage.setTags(ModImage.RAMimageTags, a, s, updatemask);
	                    	}
	                    }
		        	}
	        	}
        	}
        	catch(Exception e)
        	{
        	}
        }
        
        // Update q : parameters
        //	if Pselect > 0 then MAX_SCR_MASK = 0x0FFF



        public static void dgv_update_rows(DataGridView dgv, short[] image, uint[] imageTag, short[] imageCompare)
        {
            int row;
            int entrysize, address, mask;
            int n, m, bytemask;
            string temp;
            string maskstr;
            int imagedata, maskdata;
            
            Color cellbgcolor;
            Color cellfgcolor;
            
            bool masked = false;
            
            try
            {
            	// Fills columns 3 and 4 of every row and colours them. The SCR fold limit m
            	// follows uPselect, as in dgv_setUpdateTags.
            	if(Globals.uPselect == 1 || Globals.uPselect == 2)
            	{
            		m = 0x0FFF;
            	}
            	else
            	{
            		m = 0xFFFF;
            	}

            for(row = 0; row < dgv.Rows.Count; row++)
            {
                if (dgv.Rows[row].Cells[1].Value != null && Int32.TryParse(dgv.Rows[row].Cells[1].Value.ToString(), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out address))
                {
                	// SCR addresses are folded with m and then MAX_SCR_MASK, while RAM addresses
                	// keep their low 15 bits, so the image arrays passed in must cover those
                	// ranges.
                	if(address > m)
                	{
                		address = address & m;
                		address = address & ModImage.MAX_SCR_MASK;
                	}
                	else
                	{
                		address = address & 0x7FFF;
                	}

                    // The direct int cast needs the size cell to hold a boxed int, as dgv_add_rows
                    // stores it.
                    entrysize = (int)dgv.Rows[row].Cells[6].Value;
                    maskstr = dgv.Rows[row].Cells[2].Value.ToString();
                    // A mask is applied only to 1- or 2-byte entries with a nonzero hex mask;
                    // otherwise the mask becomes all FF for the entry size, and mask is set to -1.
                    // A short mask is left-padded with zeros, so 'F0' for a 2-byte entry becomes
                    // '00F0'.
                    if ((entrysize > 2) || !Int32.TryParse(maskstr, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out mask) || mask == 0)
                    {
                        maskstr = "FF";
                        for (; maskstr.Length < (entrysize * 2); maskstr = "FF" + maskstr) ;
                        masked = false;
                        mask = -1;
                    }
                    else
                    {
                        for (; maskstr.Length < (entrysize * 2); maskstr = "0" + maskstr) ;
                        masked = true;
                    }

                    maskdata = 0;
                    // maskdata collects the masked bytes as one integer, first byte highest, so
                    // bytes 0x12 and 0x34 give 0x1234.
                    temp = "";
                    for (n = 0; n < entrysize; n++)
                    {
                    	// compareView shows the comparison image's bytes; the colour test below
                    	// still compares both arrays.
                    	if(compareView)
                    	{
                    		imagedata = imageCompare[address + n];
                    	}
                    	else
                    	{
                    		imagedata = image[address + n];
                    	}
                        if (masked)
                        {
                            if (Int32.TryParse(maskstr.Substring(n * 2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out bytemask))
                            {
                                // For masked entries, column 3 therefore shows the masked bytes
                                // rather than the raw ones.
                                imagedata = imagedata & bytemask;
                            }
                        }
                        temp += imagedata.ToString("X2");
                        maskdata = maskdata << 8;
                        maskdata += imagedata;
                    }
                    dgv.Rows[row].Cells[3].Value = temp;
                    if (masked)
                    {
                        if(entrysize == 1 || entrysize == 2)
                        {
                        // Shifts the masked value down by the mask's trailing zero bits for column
                        // 4. Example: size 1, mask 'F0', byte 0xA5 gives 'A0' in column 3 and '0A'
                        // in column 4. Unmasked rows repeat the column 3 text.
                        for (n = 0; n <(entrysize*8); n++)
                        {
                        	if((mask & 0x01) != 0)
                        		break;
                        	mask = mask >> 1;
                        	maskdata = maskdata >> 1;
                        }
                        if(entrysize == 1)
                        	temp = maskdata.ToString("X2");
                        else
                        	temp = maskdata.ToString("X4");
                        }
                    }
                    dgv.Rows[row].Cells[4].Value = temp;	//cell[4] is masked data

                    // background color tag for updated
                    if( compareChecked || compareView)
                    {
                    	// Every byte of the entry is compared; only the first byte is tag-checked.
                    	bool same = true;
                    	for (n = 0; n < entrysize; n++)
                    	{
                    		if(image[address + n] != imageCompare[address + n])
                    			same = false;
                    	}
                    	if(same)
                    	{
                    		// Green when every byte matches; otherwise blue in compare view, and
                    		// pink when only compareChecked is set.
                    		cellbgcolor = Color.LawnGreen;
                    		cellfgcolor = Color.Black;
                    	}
                    	else if(compareView)
                    	{
                    		cellbgcolor = Color.LightSkyBlue;
                    		cellfgcolor = Color.Black;
                    	}
                    	else
                    	{
                    		cellbgcolor = Color.Pink;
                    		cellfgcolor = Color.Black;
                    	}
                    }
                    else if((imageTag[address] & 0x01) != 0)
                    {
                    	cellbgcolor = Color.Yellow;
                    	cellfgcolor = Color.Red;
                    }
                    else
                    {
                    	cellbgcolor = Color.White;
                    	cellfgcolor = Color.Black;
                    }
                    // Colours are reassigned on every call, which also replaces the yellow that
                    // dgv_CellBeginEdit leaves on these two columns.
                    dgv.Rows[row].Cells[3].Style.BackColor = cellbgcolor; 
                    dgv.Rows[row].Cells[4].Style.BackColor = cellbgcolor;
                    dgv.Rows[row].Cells[3].Style.ForeColor = cellfgcolor; 
                    dgv.Rows[row].Cells[4].Style.ForeColor = cellfgcolor; 
                }
            }
            }
            catch(Exception e)
            {
            }
        } // end dgv_update_rows
        
        //data grid view, edit and feedback
		public static bool compareChecked = false;
		
		/// <summary>
		/// compareView switches the displayed data to the comparison image; compareChecked only
		/// turns on the comparison colouring.
		/// </summary>
		public static bool compareView = false;
		
        public static void dgv_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
        }

        public static void dgv_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            // The edited cell stays yellow with red selected text until dgv_update_rows repaints
            // columns 3 and 4.
            dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = Color.Yellow;
            dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.SelectionForeColor = Color.Red;
        }

        public static void dgv_CellLeave(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            dgv.ClearSelection();
        }
        
		// events and method to update status when an edit is performed
			
		public static event EventHandler dgv_edit_status_update = delegate {};		

		public static void call_dgv_edit_status_update()
        {
        	// Invokes the event with a null sender; subscribers read dgv_EditStatus and
        	// dgv_EditStatusColor for the message.
        	dgv_edit_status_update(null, EventArgs.Empty);
        }
        
        public static void dgv_EndEditEvent(object sender, DataGridViewCellEventArgs e)
        {
        	int i, n, m, s, t, v, w, existing;
        	string unit, temp;
			short[] image;
        	bool dowrite, masked;
            // Writes an edit of column 3 (raw bytes) or column 4 (field value) back into the image
            // array and out through I2C.setBytes. Edits in other columns, and rows whose access is
            // 'ro', are ignored.
            DataGridView dgv = (DataGridView)sender;
            
        	if(e.ColumnIndex == 3 || e.ColumnIndex == 4)
        	{
        		// if unit is read_only (ro) then exit without editing (all other units should be "")
	        	if(Convert.ToString(dgv.Rows[e.RowIndex].Cells[8].Value) != "ro")
	        	{
	        		// get address of RAMbytes[] where the corresponding byte from the cell is located.
		            if (Int32.TryParse(dgv.Rows[e.RowIndex].Cells[1].Value.ToString(), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out n))
		            {
		            	// Addresses of 0x10000 and up select SCRimage, folded by MAX_SCR_MASK;
		            	// lower ones select RAMimage with their low 15 bits.
		            	if(n >= 0x00010000)		// scr mem does not start at zero, there's a gap at RAM end and SCR start
		            	{
		            		image = ModImage.SCRimage;
		            		n = n & ModImage.MAX_SCR_MASK;
		            	}
		            	else
		            	{
		            		image = ModImage.RAMimage;
		            		n = n & 0x7FFF;
		            	}

			            // Needs the size cell to hold a boxed int, as dgv_add_rows stores it.
			            m = (int) dgv.Rows[e.RowIndex].Cells[6].Value; 		// m is entry size in bytes (MapDef)
			            
			            // if MapDef entry size is 1 or 2 AND the mask is valid, the mask is used.
			            unit = dgv.Rows[e.RowIndex].Cells[2].Value.ToString();
    					// Same masking rule as dgv_update_rows: a size of 1 or 2 and a nonzero hex
    					// mask. Other entries use an all-FF byte mask.
    					if((m <= 2) && Int32.TryParse(unit, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out v) && v !=0)
	            		{
	            			masked = true;
	            		}
	            		else
	            		{
	            			// i.e., mask is bogus, too long or we don't need it for the entry size
	            			unit = "FF";
	              			for(; unit.Length < (m * 2); unit = "FF" + unit);
	                   		v = -1;
	                   		masked = false;
	            		}
	                   				
			            				
			    		// Left-pads a short mask so each byte has two digits, so 'F0' for two
			    		// bytes becomes '00F0'.
			    		for(; unit.Length < (m * 2); unit = "0" + unit);
			            
			            if(e.ColumnIndex == 3)
			            {
			            	temp = dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();
				    		// Raw text is left-padded to size*2 digits, and only the first size*2
				    		// digits are used below.
				    		for(; temp.Length < (m * 2); temp = "0" + temp);
			            }
			            else
			            {
			            	temp = dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();
				    		for(; temp.Length < (m * 2); temp = "0" + temp);
				    		
				    		if(masked)
				    		{
				    			if(m == 1 || m == 2)
				    			{
					    			t = 0;
					    			// The typed field value is shifted up by the mask's trailing
					    			// zero bits, back to its mapped position. Example: size 1,
					    			// mask 'F0' and typed 'A' give 0x0A, then 0xA0, and the text
					    			// 'A0'.
					    			if(Int32.TryParse(temp, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out t))
					    			{
					    				s = v;
					    				for(i = 0; i < m*8; i++)
					    				{
					    					if((s & 0x01) != 0)
					    						break;
					    					t = t << 1;
					    					s = s >> 1;
					    				}
					    			}
					    			else
					    			{
					    				// A field value that is not hex reports failure and leaves
					    				// the image untouched.
					    				dgv_EditStatus = "Edit FAILED: bad data";
					    				dgv_EditStatusColor = Color.Pink;
					    				call_dgv_edit_status_update();
					    				return;
					    			}
					    			if(m == 1)
					    				temp = t.ToString("X2");
					    			else
					    				temp = t.ToString("X4");
				    			}
				    		}
			            }
			            
               			// Bitwise mask with mask into the ram image
               			dowrite = false;
	            		// Bytes that do not parse as hex are skipped silently. The rest are
	            		// compared with the image and stored only when they differ.
	            		for(i = 0; i < m; i++)
	            		{
	            			if(Int32.TryParse(temp.Substring(i*2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out t))
	            			{
	            				if(masked)
	            				{
	            					// masked
	            					if(Int32.TryParse(unit.Substring(i*2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out w))
	            					{
                                        existing = image[n + i];
	            						t = t & w;	// mask the input 
	            						// Only the mask bits take the new value. Example: existing
	            						// 0x35, new 0xA0 and mask 0xF0 give (0xA0 & 0xF0) | (0x35
	            						// & 0x0F) = 0xA5. A column 3 edit of a masked entry is
	            						// limited to the mask bits in the same way.
	            						t = t | (existing & ~w);	// & mask the existing 
	            						if(existing != t)	//anything change?
	            						{
	            							dowrite = true;		//yes, set the flag to load it
	            							image[n + i] = (short) t;		// and load it
	            						}
	            					}
	            				}
	            				else
	            				{
	            					// unmasked edit
	            					
	            					existing = image[n + i];
	            					if(existing != t)
	            					{
	            						dowrite = true;		
	            						image[n + i] = (short) t;		
	            					}
	            				}
	            			}
	            		}
	            		// The image array is changed in place before this write, so it keeps the
	            		// new bytes even if I2C.setBytes reports failure. When nothing changed,
	            		// nothing is written and dgv_EditStatus keeps its previous text, though
	            		// the event below still fires.
	            		if(dowrite)
	            		{
	            			// A return of 0 counts as success. The call gets the whole image
	            			// array, the folded start address and the entry size.
	            			if(I2C.setBytes(image, n, m, false) == 0)
	            			{
	            				dgv_EditStatus = "Edit OK";
	            				dgv_EditStatusColor = Color.LawnGreen;
	            			}
	            			else
	            			{
	            				dgv_EditStatus = "Edit FAILED";
	            				dgv_EditStatusColor = Color.Pink;
	            			}
	            		}
	              	}
	              	else
	              	{
	              		// Reached when the address cell does not parse as hex; a null address cell
	              		// throws instead, since nothing here catches.
	              		dgv_EditStatus = "Edit FAILED: bad address";
	              		dgv_EditStatusColor = Color.Pink;
	              	}
                	// call event method to update status in status bar or whatever object had event handler attached
                	call_dgv_edit_status_update();

	        	} // end if(dgv.Rows[e.RowIndex].Cells[8] != "ro")
        	} // end if(e.ColumnIndex == 3 || e.ColumnIndex == 4)
        } // end EndEditEvent


    }
    		
}

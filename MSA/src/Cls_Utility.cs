/*
 * Builds the DOM and Ctrl_FAWS parts of an MSA page from '---'-separated entries, and moves values
 * between Ctrl_FAWS check-box groups and the device. CreatePart adds the shared tab and a docked
 * group box, and CreateDOM and AddCf then fill that box's panel; CreateCtrlFAWS sets up a
 * Fill-docked box and fills it in one call. ReadCfValues reads every box of a group array through
 * the driver into the groups' Values text. GetPbIndexFromInfo finds which group, entry and item an
 * info string belongs to, so UpdateCfModValues and UpdateCfLanesValues can rewrite one value in
 * place. The class keeps no state of its own; the controls and arrays it works on belong to the
 * caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using Control_FAWS_new;
using DOM;
using eDriver_IO;

namespace MSA
{
    /// <summary>
    /// Holds no fields, so each method depends only on its arguments and on the static results of
    /// the xml readers it calls.
    /// </summary>
    public static class Cls_Utility
    {
        /// <summary>
        /// The count of the next Ctrl_FAWS type item in a group. Counts are listed for every name,
        /// "Dummy" names too, but Dummy names have no type item, so their counts are passed over.
        /// </summary>
        internal static int NextItemCount(string[] names, string[] counts, ref int n)
        {
            // names and counts share the index n, and on return n points past the count just used,
            // ready for the next call. For example, names {A, Dummy, B}, counts {2, 0, 3} and n =
            // 1: Dummy is skipped, 3 is returned and n is left at 3.
            while (n < names.Length && names[n].Trim() == "Dummy")
            {
                n++;
            }
            return Convert.ToInt32(counts[n++].Trim());
        }

        /// <summary>
        /// Writes value into the Values text of the Cf_Mod entry that info locates. Empty info or a
        /// value of -1 means there is nothing to write, and info that matches no entry is ignored
        /// as well.
        /// </summary>
        internal static void UpdateCfModValues(string info, int value, Normal[] Cf_Mod)
        {
            if (string.IsNullOrEmpty(info) || value == -1)
            {
                return;
            }

            List<int> miscIndices = new List<int>();
            int index = GetPbIndexFromInfo(info, "Cf_Mod", Cf_Mod, out miscIndices);

            if (index == -1)
            {
                return;
            }

            // miscIndices[0] is the group and index is the entry within it. temp and temp1 name
            // the same array, so the edit lands in it, and the array is then assigned back to
            // Values.
            string[] temp = Cf_Mod[miscIndices[0]].Values;
            string[] temp1 = temp;
            // When the text has a comma, its first field is kept and the value replaces what
            // follows; for example "A,0" with value 1 becomes "A,1". Text without a comma is
            // replaced whole.
            if (Cf_Mod[miscIndices[0]].Values[index].Contains(','))
            {
                string[] items = Cf_Mod[miscIndices[0]].Values[index].Split(',');
                temp1[index] = string.Format("{0},{1}", items[0], value);
            }
            else
            {
                temp1[index] = value.ToString();
            }
            Cf_Mod[miscIndices[0]].Values = temp1;
        }

        /// <summary>
        /// Searches group by group and entry by entry, and stops at the first match. For "cf_mod"
        /// it returns the entry index j, with miscIndices = {group}. For "cf_lanes" it returns the
        /// '|' item index k, with miscIndices = {group, entry}. It returns -1 with miscIndices
        /// empty for empty info, an unknown pbType or no match.
        /// </summary>
        internal static int GetPbIndexFromInfo(String info, String pbType, Object Cf_Element, out List<int> miscIndices)
        {
            miscIndices = new List<int>();
            if (string.IsNullOrEmpty(info))
            {
                return -1;
            }
            // remove the last component so that removes the (yyy, zzzz k) these can have a L1 with different label.
            String[] infoSplits = info.Split(',');
            // The last comma field is dropped before matching; for example "A0,00,12,3,1" gives
            // subInfo "A0,00,12,3". Info with no comma gives an empty subInfo, which Contains
            // matches in the first entry searched.
            String subInfo = String.Join(",", infoSplits, 0, infoSplits.Length - 1);

            int miscRet = -1;
            // pbType is compared lowercased, so the case of the caller's spelling doesn't matter.
            // Cf_Element must then hold the matching array type, or the cast throws.
            switch (pbType.ToLower())
            {
                case "cf_mod":
                    {
                        Normal[] tempCfMod = (Normal[])Cf_Element;
                        if (tempCfMod != null)
                        {
                            for (int i = 0; i < tempCfMod.Length; i++)
                            {
                                int dataInfoLen = tempCfMod[i].strarr_data_info.Length;
                                for (int j = 0; j < dataInfoLen; j++)
                                {
                                    // Contains is used rather than equality, so an entry whose
                                    // text merely includes subInfo is enough to match.
                                    if (tempCfMod[i].strarr_data_info[j].Contains(subInfo))
                                    {
                                        miscIndices.Add(i);
                                        miscRet = j;
                                        return miscRet;
                                    }
                                }
                            }
                        }
                        break;
                    }
                case "cf_lanes":
                    {
                        MultiLanes[] tempCfLanes = (MultiLanes[])Cf_Element;
                        if (tempCfLanes != null)
                        {
                            for (int i = 0; i < tempCfLanes.Length; i++)
                            {
                                int dataInfoLen = tempCfLanes[i].strarr_data_info.Length;
                                for (int j = 0; j < dataInfoLen; j++)
                                {
                                    // A lane entry holds several '|'-separated items, and k is the
                                    // matching item's position among them.
                                    String[] items = tempCfLanes[i].strarr_data_info[j].Split('|');
                                    for (int k = 0; k < items.Length; k++)
                                    {
                                        if (items[k].Contains(subInfo))
                                        {
                                            miscIndices.Add(i);
                                            miscIndices.Add(j);
                                            miscRet = k;
                                            return miscRet;
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    }
                default:
                    break;
            }

            return miscRet;
        }

        /// <summary>
        /// Works like UpdateCfModValues but for lane groups: the entry's Values text is split at
        /// commas and only field k is replaced. For example "0,1,0" with k = 2 and value 1 becomes
        /// "0,1,1".
        /// </summary>
        internal static void UpdateCfLanesValues(string info, int value, MultiLanes[] Cf_Lanes)
        {
            if (string.IsNullOrEmpty(info) || value == -1)
            {
                return;
            }
            List<int> miscIndices = new List<int>();
            int index = GetPbIndexFromInfo(info, "Cf_Lanes", Cf_Lanes, out miscIndices);

            if (index == -1)
            {
                return;
            }
            string[] temp = Cf_Lanes[miscIndices[0]].Values;
            // miscIndices[1] picks the entry. unitInfo and act are one array, so the field is
            // edited in place before the fields are joined back with commas.
            string[] unitInfo = Cf_Lanes[miscIndices[0]].Values[miscIndices[1]].Split(',');
            string[] act = unitInfo;
            act[index] = value.ToString();
            string valStr = String.Join(",", act);
            temp[miscIndices[1]] = valStr;
            Cf_Lanes[miscIndices[0]].Values = temp;          
        }

        /// <summary>
        /// Adds the page's "DOM and Ctrl_FAWS" tab on first use and docks a part's group box with
        /// its scrolling panel there. info is "title---x,y---height".
        /// </summary>
        internal static void CreatePart(TabControl Tab, TabPage Tp_MSA, GroupBox Grb, Panel Pl, string info)
        {
            string[] str_arr_p = { "---" };

            // Several parts share Tp_MSA, so only the first call adds and selects the tab; later
            // calls only dock their own group box into it.
            if (!Tab.TabPages.Contains(Tp_MSA))
            {
                Tp_MSA.BackColor = Color.White;
                Tp_MSA.ForeColor = Color.Black;
                Tp_MSA.Text = "DOM and Ctrl_FAWS";
                Tab.TabPages.Add(Tp_MSA);
                Tab.SelectedTab = Tp_MSA;
            }

            Grb.BackColor = Color.White;
            Grb.Font = new Font("Tahoma", 8, FontStyle.Bold);
            Grb.ForeColor = Color.Black;
            // The title is the first non-empty '---' field and the height is the third raw field.
            // For example "Module---0,0---200" gives the title "Module" and a height of 200; a
            // height that isn't numeric makes Convert.ToInt32 throw.
            Grb.Text = info.Split(str_arr_p, StringSplitOptions.RemoveEmptyEntries)[0].Trim();
            Grb.Height = Convert.ToInt32(info.Split(str_arr_p, StringSplitOptions.None)[2].Trim());
            Grb.Dock = DockStyle.Top;
            Tp_MSA.Controls.Add(Grb);

            Pl.AutoScroll = true;
            Pl.Dock = DockStyle.Fill;
            Grb.Controls.Add(Pl);
        }

        /// <summary>
        /// A DOM function entry is "xml---size mode---w,h---type---rows---columns---x,y"; the
        /// reader's lists, read from the xml, are copied in and the DOM joins the panel.
        /// </summary>
        internal static void CreateDOM(DOM_new Dom, Panel Pl, string[] setting, string name, int col_num, string th_addr, string val_addr, string attrib, string dev, string comm_frame)
        {
            // The font and cell widths are fixed here. Type, rows and columns come from the entry,
            // while the name, channel count and addresses come from the caller's xml reader.
            Dom.Ft_Control = new Font("Tahoma", 7);
            Dom.int_cell_width = 46;
            Dom.int_name_width = 90;
            Dom.isLaneZeroBased = false;
            Dom.Str_SizeMode = setting[1].Trim();
            // Size_Control is set only when the size mode is something other than "Auto", and
            // field 2 must then be "w,h".
            if (setting[1].Trim() != "Auto")
            {
                Dom.Size_Control = new Size(Convert.ToInt32(setting[2].Trim().Split(',')[0]), Convert.ToInt32(setting[2].Trim().Split(',')[1]));
            }
            Dom.DOM_Type = setting[3].Trim();
            Dom.AddrType = "Page";
            Dom.Init_Row_Num = Convert.ToInt32(setting[4].Trim());
            Dom.Init_Col_Num = Convert.ToInt32(setting[5].Trim());

            Dom.DOM_Name = name;
            Dom.Col_Num = col_num;
            Dom.Str_DOM_TH_Addr = th_addr;
            Dom.Str_DOM_Val_Addr = val_addr;
            Dom.Str_DOM_Attrib = attrib;
            Dom.Str_DOM_Dev = dev;
            Dom.Str_DOM_Comm_Frame = comm_frame;
            Pl.Controls.Add(Dom);

            // The location is applied after the DOM has joined the panel. A missing, empty or
            // "0,0" field 6 leaves the location as it is. Callers split with RemoveEmptyEntries,
            // so an empty field drops out and every later field shifts one place left.
            if (setting.Length > 6 && setting[6].Trim() != "" && setting[6].Trim() != "0,0")
            {
                Dom.Location = new Point(Convert.ToInt32(setting[6].Trim().Split(',')[0]), Convert.ToInt32(setting[6].Trim().Split(',')[1]));
            }
        }

        /// <summary>
        /// Places the Ctrl_FAWS groups side by side from the entry's "x,y" (field 6, laid out as a
        /// DOM entry; field 5 is the lanes shown at first) and hands their check boxes to the page.
        /// </summary>
        internal static void AddCf(Normal[] Cf, Panel Pl, string[] setting, Normal.CheckedChangedEvent handler)
        {
            int x = 0, y = 0;
            // The same field 6 rule applies here; without a usable location the first group starts
            // at 0,0.
            if (setting.Length > 6 && setting[6].Trim() != "" && setting[6].Trim() != "0,0")
            {
                x = Convert.ToInt32(setting[6].Trim().Split(',')[0]);
                y = Convert.ToInt32(setting[6].Trim().Split(',')[1]);
            }
            for (int i = 0; i < Cf.Length; i++)
            {
                // Only MultiLanes groups take field 5, the number of lanes shown at first.
                if (Cf[i] is MultiLanes)
                {
                    ((MultiLanes)Cf[i]).Int_Init_Col_Num = Convert.ToInt32(setting[5].Trim());
                }
                Cf[i].Location = new Point(x, y);
                Cf[i].CheckedChanged += handler;
                Pl.Controls.Add(Cf[i]);
                // The groups sit in one row, 4 px apart, on the same y. For example, starting at x
                // = 10, a first group 100 px wide ends at Right = 110, so the next group starts at
                // x = 114.
                x = Cf[i].Right + 4;
            }
        }

        /// <summary>
        /// Reads every box of the groups through the driver, one "addr,bit" a call as a control
        /// write is read back (the first byte back is the digit), and shows the values. Groups
        /// never built count as read. Returns 1, or the first failing code.
        /// </summary>
        internal static int ReadCfValues(TWControl.TWControl page, Normal[] Cf)
        {
            if (Cf == null)
            {
                return 1;
            }
            for (int i = 0; i < Cf.Length; i++)
            {
                string[] values = new string[Cf[i].strarr_data_info.Length];
                for (int j = 0; j < values.Length; j++)
                {
                    string str_value = "";
                    // Each '|' item is one box. Field 1 of the item is the hex frame and fields 2
                    // and 3 are address and bit; field 0 isn't read here. A "non" item is skipped
                    // and adds nothing to the text.
                    foreach (string io in Cf[i].strarr_data_info[j].Split('|'))
                    {
                        if (io == "non")
                        {
                            continue;
                        }
                        string[] arr_io = io.Split(',');
                        // The device address comes from the group's I2CAddr string for entry j,
                        // parsed as hex, so it follows the page's address once TOPAZ_MSA has
                        // rewritten those strings. The frame is the item's own unless the page
                        // forces its global frame.
                        int int_i2c_addr = Convert.ToInt32(Cf[i].I2CAddr[j].Trim(), 16);
                        int int_comm_frame = Convert.ToInt32(arr_io[1].Trim(), 16);
                        if (page.bl_use_global_comm_frame)
                        {
                            int_comm_frame = page.Comm_Frame;
                        }
                        // The address is sent as text, one byte per character; for example "80,1"
                        // becomes four bytes.
                        string str_addr = arr_io[2] + "," + arr_io[3];
                        byte[] ByteArr_Addr = new byte[str_addr.Length];
                        for (int k = 0; k < ByteArr_Addr.Length; k++)
                        {
                            ByteArr_Addr[k] = Convert.ToByte(str_addr[k]);
                        }
                        byte[] ByteArr_Read = new byte[2];
                        byte[] ByteArr_Error = page.ByteArr_Error;
                        // A two-byte read buffer is requested, and the out arguments replace both
                        // arrays with the ones the driver returns.
                        int ret = Cls_edriver_msa_dll.Edriver_Msa_Get_Control_Alrm(int_i2c_addr, int_comm_frame, 1, ByteArr_Addr, out ByteArr_Read, ByteArr_Read.Length, out ByteArr_Error, ByteArr_Error.Length);
                        // The first failing code is reported and returned at once. Groups already
                        // read keep their new Values, while the current group keeps its old ones.
                        if (ret != 1)
                        {
                            page.ErrorcodeControl("Get Ctrl_FAWS:", ret, ByteArr_Error);
                            return ret;
                        }
                        // Each read adds one character and a comma. For example, reads of '1' and
                        // '0' give "1,0" once the trailing comma is trimmed, and an entry made
                        // only of "non" items gets an empty string.
                        str_value = str_value + Convert.ToChar(ByteArr_Read[0]) + ",";
                    }
                    values[j] = str_value.TrimEnd(',');
                }
                Cf[i].Values = values;
            }
            return 1;
        }

        /// <summary>
        /// Ctrl_FAWS part of the SFP family's module tab: filled from the module entry that names a
        /// Ctrl_FAWS workbook and takes the room the DOM group leaves.
        /// </summary>
        internal static Normal[] CreateCtrlFAWS(TabPage Tp_MSA, GroupBox Grb, Panel Pl, string func_info, Normal.CheckedChangedEvent handler)
        {
            string[] str_arr_p = { "---" };
            Normal[] Cf = null;

            Grb.BackColor = Color.White;
            Grb.Font = new Font("Tahoma", 8, FontStyle.Bold);
            Grb.ForeColor = Color.Black;
            Grb.Text = "Ctrl_FAWS";
            // The box fills the tab and is brought to the front, so it is laid out after any
            // Top-docked groups and takes the space they leave.
            Grb.Dock = DockStyle.Fill;
            Tp_MSA.Controls.Add(Grb);
            Grb.BringToFront();

            Pl.AutoScroll = true;
            Pl.Dock = DockStyle.Fill;
            Grb.Controls.Add(Pl);

            // Entries are '#'-separated, and only those whose first field contains "Ctrl_FAWS" and
            // whose workbook reads with a result of 1 build groups. A later match replaces the
            // returned array, but the earlier groups stay on the panel; null is returned if
            // nothing matches.
            foreach (string str_func in func_info.Split('#'))
            {
                string[] str_arr_func_list = str_func.Split(str_arr_p, StringSplitOptions.RemoveEmptyEntries);
                if (str_arr_func_list[0].IndexOf("Ctrl_FAWS", StringComparison.OrdinalIgnoreCase) != -1 && Cls_ReadSFPMSAXmlFile.ReadXml(str_arr_func_list[0].Trim()) == 1)
                {
                    // Create takes the reader's static lists, so it has to run straight after the
                    // ReadXml that filled them.
                    Cf = Normal.Create<Normal>(Cls_ReadSFPMSAXmlFile.Str_Ctrl_FAWS_Title, Cls_ReadSFPMSAXmlFile.Str_Ctrl_FAWS_Item_Location, Cls_ReadSFPMSAXmlFile.Str_Ctrl_FAWS_Item_Name, Cls_ReadSFPMSAXmlFile.Str_Ctrl_FAWS_Item_Dev, Cls_ReadSFPMSAXmlFile.Str_Ctrl_FAWS_Item_Comm_Frame, Cls_ReadSFPMSAXmlFile.Str_Ctrl_FAWS_Item_Addr, Cls_ReadSFPMSAXmlFile.Str_Ctrl_FAWS_Item_Bit, Cls_ReadSFPMSAXmlFile.Str_Ctrl_FAWS_Item_Init_Value, Cls_ReadSFPMSAXmlFile.Str_Ctrl_FAWS_Item_Type, Cls_ReadSFPMSAXmlFile.Str_Ctrl_FAWS_Item_Num, Cls_ReadSFPMSAXmlFile.Str_Ctrl_FAWS_Item_Des_Multi);
                    AddCf(Cf, Pl, str_arr_func_list, handler);
                }
            }
            return Cf;
        }
    }
}

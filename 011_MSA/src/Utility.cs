using System;
using System.Collections.Generic;
using System.Linq;
using Control_FAWS_new;

namespace MSA
{
    public static class Utility
    {
        internal static void UpdateCfModValues(string info, int value, Normal[] Cf_Mod)
        {
            // A value of -1 means there is nothing to write, and the stored values are left
            // unchanged.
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

            // temp and temp1 point to the same array as Values, so the entry is changed in place
            // before Values is assigned back. A "x,y" entry keeps its first part and replaces only
            // the second. For example, "A,3" with value 5 becomes "A,5".
            string[] temp = Cf_Mod[miscIndices[0]].Values;
            string[] temp1 = temp;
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

        internal static int GetPbIndexFromInfo(String info, String pbType, Object Cf_Element, out List<int> miscIndices)
        {
            miscIndices = new List<int>();
            if (string.IsNullOrEmpty(info))
            {
                return -1;
            }
            // remove the last component so that removes the (yyy, zzzz k) these can have a L1 with different label.
            String[] infoSplits = info.Split(',');
            String subInfo = String.Join(",", infoSplits, 0, infoSplits.Length - 1);

            int miscRet = -1;
            // pbType is compared case-insensitively. For "cf_mod" the result is the item index j,
            // with the element index in miscIndices[0]. For "cf_lanes" it is the position k inside
            // a '|'-separated item, with the element and item indices in miscIndices[0] and [1].
            // Any other type returns -1 with an empty list.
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
            // Replaces the k-th comma field of Values[j] and keeps the others. For example,
            // "1,2,3" with index 1 and value 9 becomes "1,9,3". index must be within that entry's
            // comma fields.
            string[] unitInfo = Cf_Lanes[miscIndices[0]].Values[miscIndices[1]].Split(',');
            string[] act = unitInfo;
            act[index] = value.ToString();
            string valStr = String.Join(",", act);
            temp[miscIndices[1]] = valStr;
            Cf_Lanes[miscIndices[0]].Values = temp;          
        }
    }
}

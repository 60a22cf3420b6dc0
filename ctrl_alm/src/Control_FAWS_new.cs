using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ctrl_alm;

namespace Control_FAWS_new
{
    /// <summary>
    /// One title group of a Ctrl_FAWS worksheet: flag, alarm, warning and control rows, each a
    /// Ctrl_VALRERO_H_M_new placed at its "row,column" cell. A row's IO info is one
    /// "dev,comm_frame,addr,bit" per box joined by '|' ("non" for a box whose initial value is
    /// "2"), and its value string holds the boxes not "2", joined by ','.
    /// </summary>
    public class Normal : GroupBox
    {
        public delegate void CheckedChangedEvent(string info);
        public event CheckedChangedEvent CheckedChanged;

        public string[] strarr_data_info;

        protected Ctrl_VALRERO_H_M_new[] Rows;
        protected Panel Pl_Rows = new Panel();
        protected Size size_pb = new Size(12, 18);
        protected string str_des_loc = "R";
        protected int int_first_row = 0;

        private string[] strarr_i2c_addr;
        private string[] strarr_values;

        public Normal()
        {
            this.BackColor = Color.White;
            this.Font = new Font("Tahoma", 8, FontStyle.Bold);
            Pl_Rows.Dock = DockStyle.Fill;
            Pl_Rows.AutoScroll = true;
            this.Controls.Add(Pl_Rows);
        }

        /// <summary>
        /// Device address of each row, "0x" and hex.
        /// </summary>
        public string[] I2CAddr
        {
            get { return strarr_i2c_addr; }
            set { strarr_i2c_addr = value; }
        }

        /// <summary>
        /// Value string of each row. A row not yet loaded takes its value when it loads.
        /// </summary>
        public string[] Values
        {
            get { return strarr_values; }
            set
            {
                strarr_values = value;
                for (int i = 0; i < Rows.Length; i++)
                {
                    Rows[i].Values = strarr_values[i];
                }
            }
        }

        /// <summary>
        /// Builds one container per '#' group of the reader's lists. Entries are split by "---"
        /// and their items by ','. "Dummy" entries have a name but no address items, so they make
        /// no row. Lane types carry "s" marks between lanes.
        /// </summary>
        public static T[] Create<T>(string title, string location, string name, string dev, string comm_frame, string addr, string bit, string init_value, string type, string num, string des_multi) where T : Normal, new()
        {
            string[] titles = title.Split('#');
            T[] cf = new T[titles.Length];
            for (int g = 0; g < titles.Length; g++)
            {
                cf[g] = new T();
                cf[g].Text = titles[g].Trim();
                cf[g].LoadRows(Group(location, g), Group(name, g), Group(dev, g), Group(comm_frame, g), Group(addr, g), Group(bit, g), Group(init_value, g), Group(type, g), Group(des_multi, g));
            }
            return cf;
        }

        private static string[] Group(string list, int g)
        {
            string[] groups = list.Split('#');
            return (g < groups.Length) ? groups[g].Split(new string[] { "---" }, StringSplitOptions.RemoveEmptyEntries) : new string[0];
        }

        protected virtual void LoadRows(string[] location, string[] name, string[] dev, string[] comm_frame, string[] addr, string[] bit, string[] init_value, string[] type, string[] des_multi)
        {
            List<Ctrl_VALRERO_H_M_new> rows = new List<Ctrl_VALRERO_H_M_new>();
            List<string> info = new List<string>();
            List<string> i2c = new List<string>();
            List<string> values = new List<string>();
            int m = 0;
            int width = 0, height = 0;

            for (int n = 0; n < name.Length; n++)
            {
                if (name[n].Trim() == "Dummy")
                {
                    continue;
                }
                string[] arr_addr = addr[m].Split(',');
                string[] arr_bit = bit[m].Split(',');
                string[] arr_init = init_value[m].Split(',');
                List<string> items = new List<string>(type[m].Split(','));
                items.RemoveAll(s => s.Trim() == "s");
                m++;

                string[] io = new string[arr_addr.Length];
                List<string> value = new List<string>();
                for (int k = 0; k < io.Length; k++)
                {
                    io[k] = (arr_init[k].Trim() == "2") ? "non" : dev[n].Trim() + "," + comm_frame[n].Trim() + "," + arr_addr[k].Trim() + "," + arr_bit[k].Trim();
                    if (arr_init[k].Trim() != "2")
                    {
                        value.Add(arr_init[k].Trim());
                    }
                }

                Ctrl_VALRERO_H_M_new row = new Ctrl_VALRERO_H_M_new();
                row.Items = string.Join(",", items.ToArray());
                row.Init_Value = init_value[m - 1].Trim();
                row.Description = name[n].Trim();
                row.Des_Tooltip = name[n].Trim();
                row.Des_Location = str_des_loc;
                row.Des_Font = new Font("Tahoma", 7);
                row.Int_Des_Multi = Convert.ToInt32(des_multi[n].Trim());
                row.Pb_Size = size_pb;
                row.Control_Location = new Point(Convert.ToInt32(location[n].Split(',')[0]) + int_first_row, Convert.ToInt32(location[n].Split(',')[1]));
                int j = rows.Count;
                // Boxes exist only after the row's own Load, so IO info and values are applied then.
                row.Load += delegate { row.IO_Info = info[j]; row.Values = strarr_values[j]; };
                row.CheckedChanged += Row_CheckedChanged;
                Pl_Rows.Controls.Add(row);

                width = Math.Max(width, row.Left + (items.Count + row.Int_Des_Multi) * size_pb.Width);
                height = Math.Max(height, row.Top + size_pb.Height);
                rows.Add(row);
                info.Add(string.Join("|", io));
                i2c.Add(dev[n].Trim());
                values.Add(string.Join(",", value.ToArray()));
            }

            Rows = rows.ToArray();
            strarr_data_info = info.ToArray();
            strarr_i2c_addr = i2c.ToArray();
            strarr_values = values.ToArray();
            this.Size = new Size(width + 12, height + 24);
        }

        private void Row_CheckedChanged(string info)
        {
            if (CheckedChanged != null)
            {
                CheckedChanged(info);
            }
        }
    }

    /// <summary>
    /// Lane rows: the description on the left, then each lane's boxes under a "LaneN" title. The
    /// lane count comes from the "s" marks of the first entry's types.
    /// </summary>
    public class MultiLanes : Normal
    {
        public int Int_Init_Col_Num = 4;
        public int Int_Col_Num = 4;

        public MultiLanes()
        {
            size_pb = new Size(36, 18);
            str_des_loc = "L";
            int_first_row = 1;
        }

        protected override void LoadRows(string[] location, string[] name, string[] dev, string[] comm_frame, string[] addr, string[] bit, string[] init_value, string[] type, string[] des_multi)
        {
            base.LoadRows(location, name, dev, comm_frame, addr, bit, init_value, type, des_multi);
            if (type.Length == 0)
            {
                return;
            }
            string[] lanes = type[0].Split(new string[] { ",s," }, StringSplitOptions.None);
            Int_Col_Num = lanes.Length;
            int int_lane_boxes = lanes[0].Split(',').Length;
            int int_des = (Rows.Length > 0) ? Rows[0].Int_Des_Multi : 0;
            for (int i = 0; i < Int_Col_Num; i++)
            {
                Label lb = new Label();
                lb.Font = new Font("Tahoma", 7);
                lb.BackColor = Color.Gainsboro;
                lb.TextAlign = ContentAlignment.MiddleCenter;
                lb.Text = "Lane" + (i + 1).ToString();
                lb.Size = new Size(int_lane_boxes * size_pb.Width, size_pb.Height - 2);
                lb.Location = new Point((int_des + i * int_lane_boxes) * size_pb.Width, 0);
                Pl_Rows.Controls.Add(lb);
            }
        }
    }
}

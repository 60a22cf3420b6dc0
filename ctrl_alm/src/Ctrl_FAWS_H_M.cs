/*
 * Shows a horizontal row of small LED and checkbox images followed by a description label, sized
 * to one text line on a white panel. The Components string builds the row. The Value string then
 * colors the LEDs and sets the checkboxes. The first accepted Value becomes a reference that later
 * values are compared against. Each image's state and checkbox name are kept only in its
 * PictureBox.Name, for example "Led_red" or "Check_checked-name". All other members find and count
 * items by searching those names for substrings, so renaming a prefix changes their behavior.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ctrl_alm
{
	public class Ctrl_FAWS_H_M : UserControl
	{
		public delegate void CheckedEvent(object sender, EventArgs e);

		private Panel base_panel;

		private TableLayoutPanel item_tlp;

		private Label des_lb;

		private ToolTip ca_tt;

		/// <summary>
		/// Used as the side length of new images when non-zero; while it is 0 they start at 11x11,
		/// and ReDrawControl later resizes them to the label height.
		/// </summary>
		private int item_height;

		/// <summary>
		/// False until a Value with one entry per column has been applied; while true, later values
		/// are read as compare-against-reference values.
		/// </summary>
		private bool already_set_value;

		private string items;

		private string des;

		private Font txt_font;

		private string item_value;

		private bool active;

		private Font tooltiptext_font;

		private Color tooltiptext_clr;

		private string tooltiptext;

		private string checkbox_name;

		private int activeitem_num;

		private int activechk_num;

		/// <summary>
		/// Comma-separated per-item states from the last accepted initial Value, where "2" marks a
		/// grayed item; empty until one is accepted.
		/// </summary>
		private string item_attri;

		private IContainer components;

		[Browsable(true)]
		[Category("Control_FAWS")]
		[Description("Control is active or inactive, inactive--> checkbox doesn't work")]
		public bool Active
		{
			get
			{
				return active;
			}
			set
			{
				// Only the cursor changes here; pbchk_Click reads the flag itself to ignore
				// clicks.
				active = value;
				// Every child of item_tlp is cast to PictureBox, since Components adds nothing
				// else.
				foreach (Control control in item_tlp.Controls)
				{
					PictureBox pictureBox = (PictureBox)control;
					if (pictureBox.Name.IndexOf("Check") != -1)
					{
						if (active)
						{
							pictureBox.Cursor = Cursors.Hand;
						}
						else
						{
							pictureBox.Cursor = Cursors.Default;
						}
					}
				}
			}
		}

		/// <summary>
		/// Counts every item, LED or checkbox, whose name lacks "gray", so untouched items count as
		/// active.
		/// </summary>
		[Browsable(true)]
		[Category("Control_FAWS")]
		[Description("Active item numbers: if item is grayed , is inactive")]
		public int ActiveNum
		{
			get
			{
				GetActiveitemNum();
				return activeitem_num;
			}
		}

		/// <summary>
		/// Counts only checkbox items whose name lacks "gray".
		/// </summary>
		[Browsable(true)]
		[Category("Control_FAWS")]
		[Description("Active CheckBox Number in each Control")]
		public int ActiveChkNum
		{
			get
			{
				GetActivechkNum();
				return activechk_num;
			}
		}

		[Browsable(true)]
		[Category("Control_FAWS")]
		[Description("Control initial value")]
		public string Attri
		{
			get
			{
				return item_attri;
			}
		}

		/// <summary>
		/// Takes names separated by "|" and gives the nth name to the nth checkbox from the left,
		/// after the "-" in its Name.
		/// </summary>
		[Browsable(true)]
		[Category("Control_FAWS")]
		[Description("CheckBox Note: for sending command")]
		public string CheckBox_Name
		{
			get
			{
				return checkbox_name;
			}
			set
			{
				checkbox_name = value;
				SetCheckBoxName(checkbox_name);
			}
		}

		[Browsable(true)]
		[Category("Control_FAWS")]
		[Description("Components numbers: 1,1 --> means 1 LED and 1 CheckBox")]
		public string Components
		{
			get
			{
				return items;
			}
			set
			{
				items = value;
				// Each token makes one column: "0" an LED, "1" a checkbox; other tokens leave
				// their column empty but still count in ColumnCount, which SetValue uses to check
				// the value length.
				string[] array = items.Split(',');
				item_tlp.Controls.Clear();
				item_tlp.ColumnCount = array.Length;
				for (int i = 0; i < array.Length; i++)
				{
					if (array[i] == "0")
					{
						item_tlp.Controls.Add(AddLED(i), i, 0);
					}
					else if (array[i] == "1")
					{
						item_tlp.Controls.Add(AddChk(i), i, 0);
					}
				}
				// Rebuilding the items drops the old reference, so the next Value is applied as a
				// fresh initial value.
				already_set_value = false;
				item_attri = "";
				ReDrawControl();
				GetActiveitemNum();
			}
		}

		[Browsable(true)]
		[Category("Control_FAWS")]
		[Description("Description")]
		public string Description
		{
			get
			{
				return des;
			}
			set
			{
				des = value;
				des_lb.Text = des;
			}
		}

		[Browsable(true)]
		[Category("Control_FAWS")]
		[Description("Description Font")]
		public Font Text_Font
		{
			get
			{
				return txt_font;
			}
			set
			{
				txt_font = value;
				des_lb.Font = txt_font;
				ReDrawControl();
			}
		}

		[Browsable(true)]
		[Category("Control_FAWS")]
		[Description("Components Value")]
		public string Value
		{
			get
			{
				return item_value;
			}
			set
			{
				// The first value after a rebuild sets states directly; if its length differs from
				// the column count, SetValue does nothing and the control stays in this mode.
				if (!already_set_value)
				{
					item_value = value;
					SetValue(item_attri, item_value, flag: false);
					GetActiveitemNum();
				}
				else
				{
					item_value = value;
					// Any "2" in the string is read as a new initial value with grayed items,
					// which replaces the reference.
					if (item_value.IndexOf("2") != -1)
					{
						item_attri = "";
						already_set_value = false;
						SetValue(item_attri, item_value, flag: false);
						GetActiveitemNum();
					}
					else
					{
						// Compares against the reference: the value then has one entry per
						// non-gray item only.
						SetValue(item_attri, item_value, flag: true);
					}
				}
				ReDrawControl();
			}
		}

		[Browsable(true)]
		[Category("Control_FAWS")]
		[Description("Control TooltipText Color ")]
		public Color Tool_Tip_Color
		{
			get
			{
				return tooltiptext_clr;
			}
			set
			{
				tooltiptext_clr = value;
			}
		}

		[Browsable(true)]
		[Category("Control_FAWS")]
		[Description("Control TooltipText Font ")]
		public Font Tool_Tip_Font
		{
			get
			{
				return tooltiptext_font;
			}
			set
			{
				tooltiptext_font = value;
			}
		}

		[Browsable(true)]
		[Category("Control_FAWS")]
		[Description("Control TooltipText, Pops up when Mouse hovering ")]
		public string Tool_Tip_Text
		{
			get
			{
				return tooltiptext;
			}
			set
			{
				tooltiptext = value;
				ca_tt.SetToolTip(des_lb, tooltiptext);
			}
		}

		public event CheckedEvent Checked;

		/// <summary>
		/// Panel, table and label must exist before the Components and Tool_Tip_Text setters run,
		/// because those setters touch them and ca_tt.
		/// </summary>
		public Ctrl_FAWS_H_M()
		{
			InitializeComponent();
			// The tooltip is not in the components container, so it is disposed here when the
			// control is.
			Disposed += Ctrl_FAWS_H_M_Disposed;
			ca_tt = new ToolTip();
			ca_tt.OwnerDraw = true;
			ca_tt.Popup += ca_tt_Popup;
			ca_tt.Draw += ca_tt_Draw;
			// AutomaticDelay sets all the delays together; the lines after it then set the initial
			// and reshow delays again and keep the tip up for 20 seconds.
			ca_tt.AutomaticDelay = 500;
			ca_tt.InitialDelay = 500;
			ca_tt.ReshowDelay = 500;
			ca_tt.AutoPopDelay = 20000;
			base_panel = new Panel();
			base_panel.AutoSize = false;
			base_panel.Size = new Size(110, 13);
			base_panel.BackColor = Color.White;
			base_panel.Location = new Point(0, 0);
			base.Controls.Add(base_panel);
			item_tlp = new TableLayoutPanel();
			item_tlp.AutoSize = true;
			item_tlp.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			item_tlp.Location = new Point(0, 0);
			base_panel.Controls.Add(item_tlp);
			des_lb = new Label();
			des_lb.AutoSize = true;
			des_lb.Text = "Description";
			des_lb.BackColor = Color.White;
			des_lb.Location = new Point(item_tlp.Right, 0);
			base_panel.Controls.Add(des_lb);
			des_lb.MouseHover += des_lb_MouseHover;
			des_lb.MouseLeave += des_lb_MouseLeave;
			item_tlp.SizeChanged += item_tlp_SizeChanged;
			des_lb.SizeChanged += des_lb_SizeChanged;
			// Default layout of two LEDs and one checkbox.
			Components = "0,0,1";
			item_attri = "0,0,0";
			already_set_value = false;
			active = true;
			Tool_Tip_Text = "tooltiptext";
			tooltiptext_clr = Color.Black;
			tooltiptext_font = new Font("Tahoma", 8f);
			txt_font = new Font("Tahoma", 8f);
			activeitem_num = 0;
			activechk_num = 0;
			item_attri = "";
		}

		private void Ctrl_FAWS_H_M_Disposed(object sender, EventArgs e)
		{
			ca_tt.Dispose();
		}

		private void des_lb_MouseLeave(object sender, EventArgs e)
		{
		}

		private void des_lb_MouseHover(object sender, EventArgs e)
		{
			ca_tt.SetToolTip(des_lb, tooltiptext);
		}

		private void Ctrl_Alrm_Load(object sender, EventArgs e)
		{
			ReDrawControl();
		}

		/// <summary>
		/// Makes each image a square as tall as the label, puts the label just right of the table,
		/// and sizes the panel and control to fit both. For example, a 13-pixel label and three
		/// items with 1-pixel right margins give a table about 42 wide.
		/// </summary>
		private void ReDrawControl()
		{
			des_lb.Location = new Point(item_tlp.Right, des_lb.Top);
			foreach (Control control in item_tlp.Controls)
			{
				PictureBox pictureBox = (PictureBox)control;
				pictureBox.Size = new Size(des_lb.Height, des_lb.Height);
			}
			base_panel.Height = des_lb.Height;
			base_panel.Width = item_tlp.Width + des_lb.Width;
			base.Size = base_panel.Size;
			BackColor = Color.White;
		}

		/// <summary>
		/// Any size change of the table or the label, such as new text, lays the control out again.
		/// </summary>
		private void item_tlp_SizeChanged(object sender, EventArgs e)
		{
			ReDrawControl();
		}

		private void des_lb_SizeChanged(object sender, EventArgs e)
		{
			ReDrawControl();
		}

		private PictureBox AddLED(int i)
		{
			PictureBox pictureBox = new PictureBox();
			if (item_height != 0)
			{
				pictureBox.Size = new Size(item_height, item_height);
			}
			else
			{
				pictureBox.Size = new Size(11, 11);
			}
			pictureBox.BackColor = Color.White;
			pictureBox.BorderStyle = BorderStyle.None;
			// SetValue and the counting methods find LEDs by the "Led" substring.
			pictureBox.Name = "Led";
			pictureBox.Margin = new Padding(0, 0, 1, 0);
			pictureBox.Image = ctrl_alm.Properties.Resources.greenled11;
			pictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
			return pictureBox;
		}

		private PictureBox AddChk(int i)
		{
			PictureBox pictureBox = new PictureBox();
			if (item_height != 0)
			{
				pictureBox.Size = new Size(item_height, item_height);
			}
			else
			{
				pictureBox.Size = new Size(11, 11);
			}
			pictureBox.BackColor = Color.White;
			pictureBox.BorderStyle = BorderStyle.None;
			// The empty part after "-" is filled by SetCheckBoxName; until SetValue runs, this
			// name has neither "empty" nor "checked", so a click changes nothing.
			pictureBox.Name = "Check-";
			pictureBox.Margin = new Padding(0, 0, 1, 0);
			pictureBox.Image = ctrl_alm.Properties.Resources.empty;
			pictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
			if (active)
			{
				pictureBox.Cursor = Cursors.Hand;
			}
			else
			{
				pictureBox.Cursor = Cursors.Default;
			}
			pictureBox.Click += pbchk_Click;
			return pictureBox;
		}

		/// <summary>
		/// Owner-drawn so the tooltip text uses the chosen font and color, drawn from the top-left
		/// of the bounds.
		/// </summary>
		private void ca_tt_Draw(object sender, DrawToolTipEventArgs e)
		{
			string toolTipText = e.ToolTipText;
			SolidBrush brush = new SolidBrush(tooltiptext_clr);
			e.DrawBackground();
			e.DrawBorder();
			e.Graphics.DrawString(toolTipText, tooltiptext_font, brush, e.Bounds.Location);
		}

		/// <summary>
		/// Sizes the popup to the measured text in tooltiptext_font, to match what ca_tt_Draw
		/// paints.
		/// </summary>
		private void ca_tt_Popup(object sender, PopupEventArgs e)
		{
			Graphics graphics = CreateGraphics();
			string toolTip = ca_tt.GetToolTip(e.AssociatedControl);
			e.ToolTipSize = new Size(Convert.ToInt32(graphics.MeasureString(toolTip, tooltiptext_font).Width), Convert.ToInt32(graphics.MeasureString(toolTip, tooltiptext_font).Height));
		}

		/// <summary>
		/// Switches an enabled checkbox between empty and checked, keeping the name after "-".
		/// Checked is raised for any click while Active, even on gray boxes that did not change, so
		/// handlers should read the sender's Name.
		/// </summary>
		private void pbchk_Click(object sender, EventArgs e)
		{
			if (active)
			{
				string text = "";
				PictureBox pictureBox = (PictureBox)sender;
				if (pictureBox.Name.IndexOf("empty") != -1)
				{
					pictureBox.Image = ctrl_alm.Properties.Resources._checked;
					try
					{
						// A name with no "-" throws here, and the name then ends with an empty
						// suffix.
						text = pictureBox.Name.Split('-')[1].Trim();
					}
					catch
					{
						text = "";
					}
					pictureBox.Name = "Check_checked-" + text;
				}
				else if (pictureBox.Name.IndexOf("checked") != -1)
				{
					pictureBox.Image = ctrl_alm.Properties.Resources.empty;
					try
					{
						text = pictureBox.Name.Split('-')[1].Trim();
					}
					catch
					{
						text = "";
					}
					pictureBox.Name = "Check_empty-" + text;
				}
				Checked?.Invoke(sender, e);
			}
		}

		/// <summary>
		/// With flag false, each entry sets one column directly (0 green/empty, 1 red/checked, 2
		/// gray) and the string becomes the reference. With flag true, each entry goes through the
		/// reference (see below).
		/// </summary>
		private void SetValue(string str_attri, string str_value, bool flag)
		{
			if (!flag)
			{
				string[] array = str_value.Split(',');
				// A length mismatch returns without change, so already_set_value stays false.
				if (array.Length == item_tlp.ColumnCount)
				{
					int num = 0;
					{
						foreach (Control control in item_tlp.Controls)
						{
							PictureBox pictureBox = (PictureBox)control;
							if (pictureBox.Name.IndexOf("Led") != -1)
							{
								if (array[num] == "0")
								{
									pictureBox.Image = ctrl_alm.Properties.Resources.greenled11;
									pictureBox.Name = "Led_green";
								}
								else if (array[num] == "1")
								{
									pictureBox.Image = ctrl_alm.Properties.Resources.redled11;
									pictureBox.Name = "Led_red";
								}
								else if (array[num] == "2")
								{
									pictureBox.Image = ctrl_alm.Properties.Resources.gray11;
									pictureBox.Name = "Led_gray";
								}
								num++;
							}
							else if (pictureBox.Name.IndexOf("Check") != -1)
							{
								string text = "";
								if (array[num] == "0")
								{
									pictureBox.Image = ctrl_alm.Properties.Resources.empty;
									try
									{
										text = pictureBox.Name.Split('-')[1].Trim();
									}
									catch
									{
										text = "";
									}
									pictureBox.Name = "Check_empty-" + text;
								}
								else if (array[num] == "1")
								{
									pictureBox.Image = ctrl_alm.Properties.Resources._checked;
									try
									{
										text = pictureBox.Name.Split('-')[1].Trim();
									}
									catch
									{
										text = "";
									}
									pictureBox.Name = "Check_checked-" + text;
								}
								else if (array[num] == "2")
								{
									pictureBox.Image = ctrl_alm.Properties.Resources.disable_null;
									try
									{
										text = pictureBox.Name.Split('-')[1].Trim();
									}
									catch
									{
										text = "";
									}
									pictureBox.Name = "Check_gray-" + text;
								}
								num++;
							}
						}
						// Stored only after a full-length value, so it is the reference for later
						// compare-mode values.
						item_attri = str_value;
						already_set_value = true;
						return;
					}
				}
			}
			else
			{
				// Compare mode: the value has no entries for the reference's grayed items.
				// Example: reference "0,2,1" and value "1,0" give 3 - 1 = 2 entries. Column 0 is
				// red because 1 differs from 0. Column 1 stays gray. Column 2 reads value[1] =
				// "0", which is red for an LED or empty for a checkbox.
				string[] array2 = str_value.Split(',');
				string[] array3 = str_attri.Split(',');
				int num2 = 0;
				for (int i = 0; i < array3.Length; i++)
				{
					if (array3[i] == "2")
					{
						num2++;
					}
				}
				// A wrong entry count leaves every image unchanged.
				if (array2.Length != array3.Length - num2)
				{
					return;
				}
				int num3 = 0;
				int num4 = 0;
				{
					foreach (Control control2 in item_tlp.Controls)
					{
						PictureBox pictureBox2 = (PictureBox)control2;
						if (pictureBox2.Name.IndexOf("Led") != -1)
						{
							if (array3[num3] == "2")
							{
								pictureBox2.Image = ctrl_alm.Properties.Resources.gray11;
								pictureBox2.Name = "Led_gray";
								// Counts the grayed items seen so far, so num3 - num4 is the
								// matching index into the shorter value array.
								num4++;
							}
							else if ((array2[num3 - num4] == "0" && array3[num3] == "0") || (array2[num3 - num4] == "1" && array3[num3] == "1"))
							{
								pictureBox2.Image = ctrl_alm.Properties.Resources.greenled11;
								pictureBox2.Name = "Led_green";
							}
							else if ((array2[num3 - num4] == "0" && array3[num3] == "1") || (array2[num3 - num4] == "1" && array3[num3] == "0"))
							{
								pictureBox2.Image = ctrl_alm.Properties.Resources.redled11;
								pictureBox2.Name = "Led_red";
							}
							num3++;
						}
						else if (pictureBox2.Name.IndexOf("Check") != -1)
						{
							string text2 = "";
							// For checkboxes the reference only decides gray; otherwise the value
							// entry sets the box directly.
							if (array3[num3] == "2")
							{
								pictureBox2.Image = ctrl_alm.Properties.Resources.disable_null;
								try
								{
									text2 = pictureBox2.Name.Split('-')[1].Trim();
								}
								catch
								{
									text2 = "";
								}
								pictureBox2.Name = "Check_gray-" + text2;
								num4++;
							}
							else if (array2[num3 - num4] == "0")
							{
								pictureBox2.Image = ctrl_alm.Properties.Resources.empty;
								try
								{
									text2 = pictureBox2.Name.Split('-')[1].Trim();
								}
								catch
								{
									text2 = "";
								}
								pictureBox2.Name = "Check_empty-" + text2;
							}
							else if (array2[num3 - num4] == "1")
							{
								pictureBox2.Image = ctrl_alm.Properties.Resources._checked;
								try
								{
									text2 = pictureBox2.Name.Split('-')[1].Trim();
								}
								catch
								{
									text2 = "";
								}
								pictureBox2.Name = "Check_checked-" + text2;
							}
							num3++;
						}
					}
				}
			}
		}

		/// <summary>
		/// The count is refreshed on each ActiveNum read, because clicks and values change names
		/// without updating the field.
		/// </summary>
		private void GetActiveitemNum()
		{
			activeitem_num = 0;
			foreach (Control control in item_tlp.Controls)
			{
				PictureBox pictureBox = (PictureBox)control;
				if (pictureBox.Name.IndexOf("gray") == -1)
				{
					activeitem_num++;
				}
			}
		}

		private void GetActivechkNum()
		{
			activechk_num = 0;
			foreach (Control control in item_tlp.Controls)
			{
				PictureBox pictureBox = (PictureBox)control;
				if (pictureBox.Name.IndexOf("Check") != -1 && pictureBox.Name.IndexOf("gray") == -1)
				{
					activechk_num++;
				}
			}
		}

		/// <summary>
		/// The part before "-" is kept, so a checkbox's current state survives renaming.
		/// </summary>
		private void SetCheckBoxName(string name)
		{
			string[] array = name.Split('|');
			int num = 0;
			foreach (Control control in item_tlp.Controls)
			{
				PictureBox pictureBox = (PictureBox)control;
				if (pictureBox.Name.IndexOf("Check") != -1)
				{
					string text = pictureBox.Name.Split('-')[0].Trim();
					pictureBox.Name = text + "-" + array[num];
					num++;
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			SuspendLayout();
			base.AutoScaleMode = AutoScaleMode.Inherit;
			base.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			BackColor = Color.White;
			base.Margin = new Padding(4, 4, 4, 4);
			base.Name = "Ctrl_FAWS_H_M";
			base.Size = new Size(272, 137);
			Load += Ctrl_Alrm_Load;
			ResumeLayout(false);
		}
	}
}

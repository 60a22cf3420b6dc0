/*
 * Draws a vertical level gauge inside a 155 by 320 canvas. The gauge has a value slider, three
 * stacked coloured bars for the full range, the alarm band and the warning band, a marker line
 * with a small rectangle at the current value, and a column of numeric tick labels. The
 * constructor builds a fixed layout, and the Viewbox stretches it to whatever size the control is
 * given. Setting the numeric properties only stores values; the drawing changes when Aft_Rd runs.
 * Aft_Rd validates through Calibrate, optionally snaps the range to the alarm limits, refreshes
 * the text boxes and slider, and then calls Tick_Cali, Calibrate_Alarm, Calibrate_Warn and
 * Calibrate_Value in that order. All of these read the same limit fields and layout constants, and
 * each replaces its own previously drawn elements so that repeated calls do not stack shapes.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Shapes;

namespace WpfUserControlLib
{
    public partial class Sliders : UserControl
    {
        /// <summary>
        /// Every visual element is a child of this canvas, placed with absolute coordinates, and
        /// the canvas itself is the only child of the Viewbox.
        /// </summary>
        System.Windows.Controls.Canvas canvas = new System.Windows.Controls.Canvas();
        System.Windows.Controls.Viewbox viewbox = new System.Windows.Controls.Viewbox();

        /// <summary>
        /// Read-only boxes to the left of the captions that show the numbers; Aft_Rd rewrites the
        /// limit and range boxes from the fields.
        /// </summary>
        System.Windows.Controls.TextBox tBAlarm_H = new TextBox();
        System.Windows.Controls.TextBox tBAlarm_L = new TextBox();
        System.Windows.Controls.TextBox tBWarn_H = new TextBox();
        System.Windows.Controls.TextBox tBWarn_L = new TextBox();
        System.Windows.Controls.TextBox tBValue = new TextBox();
        System.Windows.Controls.TextBox tBMax = new TextBox();
        System.Windows.Controls.TextBox tBMin = new TextBox();

        /// <summary>
        /// Sli_In carries the movable value and tick marks, while the Red, Yellow and Green sliders
        /// are used only as coloured bars drawn through their thick borders.
        /// </summary>
        System.Windows.Controls.Slider Sli_In = new System.Windows.Controls.Slider();
        System.Windows.Controls.Slider Sli_Red = new System.Windows.Controls.Slider();
        System.Windows.Controls.Slider Sli_Yellow = new System.Windows.Controls.Slider();
        System.Windows.Controls.Slider Sli_Green = new System.Windows.Controls.Slider();
        /// <summary>
        /// Marker line and rectangle for the current value; each redraw removes the old instance
        /// from the canvas before creating a new one.
        /// </summary>
        System.Windows.Shapes.Path myPath;
        System.Windows.Shapes.Rectangle myRect;
        /// <summary>
        /// Number of tick labels from the last Tick_Cali; it stays 0 until then, so the font loops
        /// skip the still-null label array.
        /// </summary>
        int Tick_Num;

        /// <summary>
        /// Labels from the last Tick_Cali, removed from the canvas at the start of the next
        /// Tick_Cali.
        /// </summary>
        Label[] Lb_Arr_Ticks;

        /// <summary>
        /// Caption text blocks placed to the right of the number boxes, at the same heights.
        /// </summary>
        TextBlock tbAlarm_H = new TextBlock();
        TextBlock tbAlarm_L = new TextBlock();
        TextBlock tbValue = new TextBlock();
        TextBlock tbWarn_H = new TextBlock();
        TextBlock tbWarn_L = new TextBlock();
        TextBlock tb_Title = new TextBlock();

        /// <summary>
        /// Limit and range fields read by every calibration step; they start at zero and change
        /// only through the public properties or Aft_Rd.
        /// </summary>
        double alarm_H;
        double alarm_L;
        double warn_H;
        double warn_L;
        double sli_value;
        double max_value;
        double min_value;
        double tick_step;

        /// <summary>
        /// Brushes stored by the colour properties; Clr_out, Clr_mid and Clr_in map to the green,
        /// yellow and red bars respectively.
        /// </summary>
        Brush clr_out;
        Brush clr_mid;
        Brush clr_in;

        double canvas_height;
        double canvas_width;

        System.Windows.Media.FontFamily font;
        System.Windows.FontStyle font_style;

        /// <summary>
        /// 22 is the canvas top of Sli_In and Sli_Red, and both are laid out from it; the yellow
        /// and green tops are recomputed from it in Calibrate_Alarm and Calibrate_Warn.
        /// </summary>
        double RedValue_SetTop = 22;
        double YellowValue_SetTop = 22;
        double GreenValue_SetTop = 22;
        /// <summary>
        /// Inset kept at each end of the bar, so the usable span for values is sli_height minus
        /// twice this, 286 - 12 = 274.
        /// </summary>
        double single_gap_value = 6;
        /// <summary>
        /// Height shared by Sli_In and all bars at construction; the calibration methods shrink
        /// only the yellow and green heights.
        /// </summary>
        double sli_height = 286;
        double yellow_height = 286;
        double green_height = 286;
        double red_height = 286;
        #region constructor
        /// <summary>
        /// Builds the full default layout, so the control can be shown before any limits are set.
        /// </summary>
        public Sliders()
        {
            InitializeComponent();
            // Must run after InitializeComponent, because it replaces Content with the Viewbox.
            CreatItems();
        }
        #endregion
        #region properties
        public string Title
        {
            set
            {
                tb_Title.Text = value;
            }
            get
            {
                return tb_Title.Text;
            }
        }
        /// <summary>
        /// The tooltip setters attach text to the captions only; they are write-only, so nothing
        /// can be read back.
        /// </summary>
        public string Alrm_H_Tt
        {
            set
            {
                if (tbAlarm_H != null)
                {
                    tbAlarm_H.ToolTip = value;
                }
            }
        }
        public string Alrm_L_Tt
        {
            set
            {
                if (tbAlarm_L != null)
                {
                    tbAlarm_L.ToolTip = value;
                }
            }
        }
        public string Wrn_H_Tt
        {
            set
            {
                if (tbWarn_H != null)
                {
                    tbWarn_H.ToolTip = value;
                }
            }
        }
        public string Wrn_L_Tt
        {
            set
            {
                if (tbWarn_L != null)
                {
                    tbWarn_L.ToolTip = value;
                }
            }
        }

        public string Value_Tt
        {
            set
            {
                if (tbValue != null)
                {
                    tbValue.ToolTip = value;
                }
            }
        }

        /// <summary>
        /// Applies the font to all text boxes, captions, the title and any tick labels already
        /// created; labels built by a later Tick_Cali keep the default font.
        /// </summary>
        public System.Windows.Media.FontFamily Ctrl_font
        {
            get { return font; }
            set
            {
                font = value;
                tBMax.FontFamily = font;
                tBMin.FontFamily = font;
                tBAlarm_H.FontFamily = font;
                tBAlarm_L.FontFamily = font;
                tBWarn_H.FontFamily = font;
                tBWarn_L.FontFamily = font;
                tBValue.FontFamily = font;

                tbAlarm_H.FontFamily = font;
                tbAlarm_L.FontFamily = font;
                tbWarn_H.FontFamily = font;
                tbWarn_L.FontFamily = font;
                tbValue.FontFamily = font;

                tb_Title.FontFamily = font;

                // Bounded by Tick_Num rather than the array length, so before the first Aft_Rd
                // (Tick_Num 0, array null) the loop does nothing.
                for (int i = 0; i < Tick_Num; i++)
                {
                    Lb_Arr_Ticks[i].FontFamily = font;
                }
            }
        }

        public System.Windows.FontStyle Font_style
        {
            get { return font_style; }
            set
            {
                font_style = value;
                tBMax.FontStyle = font_style;
                tBMin.FontStyle = font_style;
                tBAlarm_H.FontStyle = font_style;
                tBAlarm_L.FontStyle = font_style;
                tBWarn_H.FontStyle = font_style;
                tBWarn_L.FontStyle = font_style;
                tBValue.FontStyle = font_style;

                tbAlarm_H.FontStyle = font_style;
                tbAlarm_L.FontStyle = font_style;
                tbWarn_H.FontStyle = font_style;
                tbWarn_L.FontStyle = font_style;
                tbValue.FontStyle = font_style;

                tb_Title.FontStyle = font_style;

                for (int i = 0; i < Tick_Num; i++)
                {
                    Lb_Arr_Ticks[i].FontStyle = font_style;
                }
            }
        }

        /// <summary>
        /// Resizes only the inner canvas; because the Viewbox uses Stretch.Fill, the drawing is
        /// then scaled to the control's own size rather than clipped.
        /// </summary>
        public double Frame_height
        {
            set { canvas_height = value; this.canvas.Height = canvas_height; }
            get { return canvas_height; }
        }

        public double Frame_width
        {
            set { canvas_width = value; this.canvas.Width = canvas_width; }
            get { return canvas_width; }
        }

        /// <summary>
        /// Setting a colour repaints the matching bar at once, since the bar's colour is its border
        /// brush.
        /// </summary>
        public Brush Clr_out
        {
            set
            {
                clr_out = value;
                Sli_Green.BorderBrush = clr_out;
            }
            get
            {
                return clr_out;
            }
        }

        public Brush Clr_mid
        {
            set
            {
                clr_mid = value;
                Sli_Yellow.BorderBrush = clr_mid;
            }
            get
            {
                return clr_mid;
            }
        }

        public Brush Clr_in
        {
            set
            {
                clr_in = value;
                Sli_Red.BorderBrush = clr_in;
            }
            get
            {
                return clr_in;
            }
        }

        /// <summary>
        /// Stored only; the slider and marker move on the next Aft_Rd.
        /// </summary>
        public double Value
        {
            get { return sli_value; }
            set { sli_value = value; }
        }
        public double Alarm_H
        {
            get { return alarm_H; }
            set { alarm_H = value; }
        }
        public double Alarm_L
        {
            get { return alarm_L; }
            set { alarm_L = value; }
        }
        public double Warn_H
        {
            get { return warn_H; }
            set { warn_H = value; }
        }
        public double Warn_L
        {
            get { return warn_L; }
            set { warn_L = value; }
        }
        /// <summary>
        /// Max and Min also push their value into Sli_In at once, but the bars and labels are
        /// recalculated only by Aft_Rd.
        /// </summary>
        public double Max
        {
            get { return max_value; }
            set { max_value = value; this.Sli_In.Maximum = max_value; }
        }
        public double Min
        {
            get { return min_value; }
            set { min_value = value; this.Sli_In.Minimum = min_value; }
        }
        /// <summary>
        /// Tick step in value units, used for the slider's TickFrequency and for the label count;
        /// Calibrate rejects any value of zero or less.
        /// </summary>
        public double Tick
        {
            get { return tick_step; }
            set { tick_step = value; }
        }
        #endregion
        #region initializing the default lib
        /// <summary>
        /// Builds the static layout: number boxes at x 61, captions at x 107, and rows at tops 22,
        /// 70, 150, 237 and 293 for alarm high, warn high, value, warn low and alarm low.
        /// </summary>
        private void CreatItems()
        {
            // Fill scales the canvas non-uniformly to the control's size, so the absolute
            // coordinates used below stay valid at any size.
            viewbox.Stretch = Stretch.Fill;
            this.Content = viewbox;
            viewbox.Child = canvas;
         
            // The 320 by 155 canvas defines the coordinate space for every position used later.
            canvas.Height = 320;
            canvas.Width = 155;
                                  /******Value text box initial*****/
            tBValue.Text = "5";
            // These starting texts are display only; the numeric fields are not set from them.
            tBAlarm_H.Text = "9";
            tBAlarm_L.Text = "2";
            tBWarn_H.Text = "7";
            tBWarn_L.Text = "4";
            tBMax.Text = "10";
            tBMin.Text = "0";
            tBValue.IsReadOnly = true;
            tBAlarm_H.IsReadOnly = true;
            tBAlarm_L.IsReadOnly = true;
            tBWarn_H.IsReadOnly = true;
            tBWarn_L.IsReadOnly = true;
            tBMax.IsReadOnly = true;
            tBMin.IsReadOnly = true;
            tBAlarm_H.Width = 40;
            tBAlarm_H.Height = 20;
            tBAlarm_H.IsEnabled = true;
            // Each box is added to the canvas before its Canvas.Left and Top are set; attached
            // properties work in either order.
            canvas.Children.Add(tBAlarm_H);
            Canvas.SetLeft(tBAlarm_H, 61);
            Canvas.SetTop(tBAlarm_H, 22);

            tBMax.Width = 35;
            tBMax.Height = 20;
            tBMax.IsEnabled = true;
            canvas.Children.Add(tBMax);
            Canvas.SetLeft(tBMax, 0);
            Canvas.SetTop(tBMax, 22);

            tBMin.Width = 35;
            tBMin.Height = 20;
            tBMin.IsEnabled = true;
            canvas.Children.Add(tBMin);
            Canvas.SetLeft(tBMin, 0);
            Canvas.SetTop(tBMin, 293);

            tBAlarm_L.Width = 40;
            tBAlarm_L.Height = 20;
            tBAlarm_L.IsEnabled = true;
            canvas.Children.Add(tBAlarm_L);
            Canvas.SetLeft(tBAlarm_L, 61);
            Canvas.SetTop(tBAlarm_L, 293);

            tBWarn_H.Width = 40;
            tBWarn_H.Height = 20;
            tBWarn_H.IsEnabled = true;
            canvas.Children.Add(tBWarn_H);
            Canvas.SetLeft(tBWarn_H, 61);
            Canvas.SetTop(tBWarn_H, 70);

            tBWarn_L.Width = 40;
            tBWarn_L.Height = 20;
            tBWarn_L.IsEnabled = true;
            canvas.Children.Add(tBWarn_L);
            Canvas.SetLeft(tBWarn_L, 61);
            Canvas.SetTop(tBWarn_L, 237);

            tBValue.Width = 40;
            tBValue.Height = 20;
            tBValue.IsEnabled = true;
            canvas.Children.Add(tBValue);
            Canvas.SetLeft(tBValue, 61);
            Canvas.SetTop(tBValue, 150);

                                /*************Value textbox initial*************/
            tbAlarm_H.Height = 20;
            tbAlarm_H.Width = 50;
            tbAlarm_H.Text = "Alarm_H";
            canvas.Children.Add(tbAlarm_H);
            Canvas.SetLeft(tbAlarm_H, 107);
            Canvas.SetTop(tbAlarm_H, 22);

            tbAlarm_L.Height = 20;
            tbAlarm_L.Width = 50;
            tbAlarm_L.Text = "Alarm_L";
            canvas.Children.Add(tbAlarm_L);
            Canvas.SetLeft(tbAlarm_L, 107);
            Canvas.SetTop(tbAlarm_L, 293);

            tbWarn_H.Height = 20;
            tbWarn_H.Width = 50;
            tbWarn_H.Text = "Warn_H";
            canvas.Children.Add(tbWarn_H);
            Canvas.SetLeft(tbWarn_H, 107);
            Canvas.SetTop(tbWarn_H, 70);

            tbWarn_L.Height = 20;
            tbWarn_L.Width = 50;
            tbWarn_L.Text = "Warn_L";
            canvas.Children.Add(tbWarn_L);
            Canvas.SetLeft(tbWarn_L, 107);
            Canvas.SetTop(tbWarn_L, 237);

            tbValue.Height = 20;
            tbValue.Width = 50;
            tbValue.Text = "Value";
            canvas.Children.Add(tbValue);
            Canvas.SetLeft(tbValue, 107);
            Canvas.SetTop(tbValue, 150);

                                /**********slider initial***********/

            Sli_In.Width = 12;
            // Sli_In and Sli_Red share top 22 and height 286, so the value slider lines up with
            // the full-range bar beside it.
            Sli_In.Height = sli_height;
            Sli_In.Orientation = System.Windows.Controls.Orientation.Vertical;
            // Selection range and tick marks are shown on Sli_In; its Maximum, Minimum and Value
            // are set properly in Aft_Rd, and the field read here is still 0.
            Sli_In.IsSelectionRangeEnabled = true;
            Sli_In.Value = sli_value;
            Sli_In.HorizontalContentAlignment = HorizontalAlignment.Stretch;
            Sli_In.AutoToolTipPlacement = System.Windows.Controls.Primitives.AutoToolTipPlacement.TopLeft;
            Sli_In.TickPlacement = System.Windows.Controls.Primitives.TickPlacement.TopLeft;
            canvas.Children.Add(Sli_In);
            Canvas.SetLeft(Sli_In, 34);
            // Uses RedValue_SetTop, so moving the red bar's top also moves the value slider.
            Canvas.SetTop(Sli_In, RedValue_SetTop);


            // The three bars overlap at x 45; children added later draw on top, so the order red,
            // yellow, green puts the warn band over the alarm band over the full range.
            Sli_Red.Width = 15;
            Sli_Red.Height = red_height;
            Sli_Red.Orientation = System.Windows.Controls.Orientation.Vertical;
            Sli_Red.AutoToolTipPlacement = System.Windows.Controls.Primitives.AutoToolTipPlacement.None;
            Sli_Red.HorizontalContentAlignment = HorizontalAlignment.Stretch;
            Sli_Red.VerticalContentAlignment = VerticalAlignment.Stretch;
            Sli_Red.BorderBrush = (Brush)Brushes.Red;
            // A border of 19 on a 15-wide slider fills it with the border brush, which makes the
            // slider look like a solid coloured bar.
            Sli_Red.BorderThickness = new Thickness(19);
            canvas.Children.Add(Sli_Red);
            Canvas.SetLeft(Sli_Red, 45);
            Canvas.SetTop(Sli_Red, RedValue_SetTop);

            // Yellow starts at full height and is resized by Calibrate_Alarm.
            Sli_Yellow.Width = 15;
            Sli_Yellow.Height = yellow_height;
            Sli_Yellow.HorizontalContentAlignment = HorizontalAlignment.Stretch;
            Sli_Yellow.VerticalContentAlignment = VerticalAlignment.Center;
            Sli_Yellow.Orientation = System.Windows.Controls.Orientation.Vertical;
            Sli_Yellow.BorderBrush = (Brush)Brushes.Yellow;
            Sli_Yellow.BorderThickness = new Thickness(19);
            Canvas.SetTop(Sli_Yellow, YellowValue_SetTop);
            Canvas.SetLeft(Sli_Yellow, 45);
            canvas.Children.Add(Sli_Yellow);

            // Green starts at full height and is resized by Calibrate_Warn.
            Sli_Green.Width = 15;
            Sli_Green.Height = green_height;
            Sli_Green.HorizontalContentAlignment = HorizontalAlignment.Stretch;
            Sli_Green.VerticalContentAlignment = VerticalAlignment.Stretch;
            Sli_Green.Orientation = System.Windows.Controls.Orientation.Vertical;
            Sli_Green.BorderBrush = (Brush)Brushes.LawnGreen;
            Sli_Green.BorderThickness = new Thickness(19);
            Canvas.SetTop(Sli_Green, GreenValue_SetTop);
            Canvas.SetLeft(Sli_Green, 45);
            canvas.Children.Add(Sli_Green);

            // The title sits in the top-left corner above the gauge, at canvas 2,2.
            tb_Title.Width = 100;
            tb_Title.Height = 20;
            tb_Title.TextAlignment = TextAlignment.Left;
            tb_Title.HorizontalAlignment = HorizontalAlignment.Left;
            tb_Title.VerticalAlignment = VerticalAlignment.Center;
            tb_Title.Text = "Title";
            Canvas.SetTop(tb_Title, 2);
            Canvas.SetLeft(tb_Title, 2);
            canvas.Children.Add(tb_Title);
        }
        #endregion
        #region redesign the slider
       
        /*********check the configured values*********/
        private int Calibrate()
        {
            // Returns 1 only when every check passes, and Aft_Rd draws only on 1. The alarm-order
            // and warn-order branches below return 0 after their message, so Aft_Rd does not
            // redraw with those limits.
            if (tick_step > 0)
            {
              //alarm   
                if (alarm_L.ToString() != null && alarm_H.ToString() != null)
                {
                    if (alarm_L <= alarm_H)////*******judge alarm
                    {
              // warn
                        if (warn_L.ToString() != null && warn_H.ToString() != null)
                        {
                            if (warn_L <= warn_H)/////*******judge warn
                            {
             // value
                                if (sli_value.ToString() != null)
                                {
                                    return 1;
                                }
                                else
                                {
                                    MessageBox.Show("the value should not be empty");
                                    return 0;
                                }
                            }
                            else
                            {
                                MessageBox.Show("warn low value should be less than high value");
                                return 0;
                            }
                        }
                        else
                        {
                            MessageBox.Show("warn low and high values should not be empty");
                            return 1;
                        }
                    }
                    else
                    {
                        MessageBox.Show("alarm low value should be less than  high value");
                        return 0;
                    }
                }
                else
                {
                    MessageBox.Show("alarm low and high values should not be empty");
                    return 0;
                }
                
            }
            else
            {
                MessageBox.Show(" Please give the tick step value");
                return 0;
            }
            
        }
        /************initial alarm area**********/
        private void Calibrate_Alarm()
        {
            // Converts the alarm limits into a height and top for the yellow bar, working with
            // fractions of the value range.
            double value_alarmH_range;                  //the value range
            double AlarmHValueSub;                      // area sub the min area               
            double AlarmLValueSub;                      // area sub the min area
            double value_alarm_range;                   // Sli_Yellow height percent
            double factor_alarmH;                       // top percent
            double factor_alarmL;                       // bottom percent

            // The divisor for both fractions below.
            value_alarmH_range = max_value - min_value;

            // Distance from the top of the range down to alarm high; if alarm high is above Max,
            // it is clamped to 0 so the bar starts at the top edge.
            AlarmHValueSub = max_value - alarm_H;   
            if(alarm_H > max_value)
            {
                AlarmHValueSub = 0; //the Alarm_H over the Max,so AlarmHValueSub = 0   
            }

            // With the defaults used in the worked numbers (Max 10, Min 0, alarm 2..9) this is
            // 1/10 = 0.1.
            factor_alarmH = AlarmHValueSub / value_alarmH_range; //Alarm_High to the Max height value percent

            // Distance from Min up to alarm low, clamped to 0 when alarm low is below Min; with
            // alarm low 2 the fraction is 0.2.
            AlarmLValueSub = alarm_L - min_value;
            if(alarm_L < min_value)
            {
                AlarmLValueSub = 0; 
            }
            factor_alarmL = AlarmLValueSub / value_alarmH_range; //Alarm_Low to the Max height value percent

            // Fraction of the range covered by the alarm band: 1 - 0.1 - 0.2 = 0.7.
            value_alarm_range = 1 - factor_alarmH - factor_alarmL;    //alarmheight to the Max height value percent
            // Only the usable span is scaled: 0.7 * 274 = 191.8 pixels.
            yellow_height = value_alarm_range * (sli_height - single_gap_value * 2);            //the actual Sli_Yellow height
            Sli_Yellow.Height = yellow_height;

            // Top of the bar is red top plus the space above alarm high plus the inset: 22 + 0.1 *
            // 274 + 6 = 55.4.
            YellowValue_SetTop = RedValue_SetTop + factor_alarmH * (sli_height - single_gap_value * 2) + single_gap_value;
            Canvas.SetTop(Sli_Yellow, YellowValue_SetTop);
        }

        /************initial warning area**********/
        private void Calibrate_Warn()
        {
            // Converts the warning limits into the green bar's height and top, clamped so the bar
            // stays inside both the alarm band and the value range.
            double value_warn_range;                  //the value range
            double WarnHValueSub;
            double WarnLValueSub;
            double value_green_range;
            double factor_warnH;
            double factor_warnL;

            value_warn_range = max_value - min_value; 

            // With Max 10 and warn high 7, this is 3, a fraction of 0.3.
            WarnHValueSub = max_value - warn_H;

            // A warn high above alarm high is clamped to alarm high, so the green bar's top never
            // rises above the yellow bar's top.
            if(warn_H > alarm_H)
            {
                WarnHValueSub = max_value - alarm_H;
                if(alarm_H > max_value)
                {
                    WarnHValueSub = 0.0;
                }
            }
            // This check runs last and overrides the one above: a warn high above Max always puts
            // the bar's top at the top of the range.
            if(warn_H > max_value)
            {
                WarnHValueSub = 0.0;
            }
            

            factor_warnH = WarnHValueSub / value_warn_range;

            // With Min 0 and warn low 4, this is 4, a fraction of 0.4.
            WarnLValueSub = warn_L - min_value;
            // A warn low below alarm low is clamped to alarm low, so the green bar's bottom does
            // not extend below the yellow bar's bottom.
            if(warn_L < alarm_L)
            {
                WarnLValueSub = alarm_L - min_value;
                if (alarm_L < min_value)
                {
                    WarnLValueSub = 0.0;
                }
            }
            // A warn low below Min always pins the bottom to Min, overriding the alarm clamp
            // above.
            if(warn_L < min_value)
            {
                WarnLValueSub = 0.0;
            }

            factor_warnL = WarnLValueSub / value_warn_range;

            // With the numbers above, 1 - 0.3 - 0.4 = 0.3, giving 0.3 * 274 = 82.2 pixels of
            // height.
            value_green_range = 1 - factor_warnH - factor_warnL;

            green_height = value_green_range * (sli_height - single_gap_value * 2);            //the actual Sli_Green height
          
            Sli_Green.Height = green_height;

            // 22 + 0.3 * 274 + 6 = 110.2, the same formula as the yellow top, so both bars share
            // one scale.
            GreenValue_SetTop = RedValue_SetTop + factor_warnH * (sli_height - single_gap_value * 2) + single_gap_value;
            Canvas.SetTop(Sli_Green, GreenValue_SetTop);
        }

        /************initial value area**********/
        private void Calibrate_Value()
        {
            // Only values inside Min..Max are drawn; otherwise a message is shown and the previous
            // marker stays where it was.
            if (sli_value <= max_value && sli_value >= min_value)
            {
                double actual_value;
                double value_range;
                double value_sub;   
               
                /******set the value of myPath*******************/
                value_range = max_value - min_value;
                // Measured from the top, because canvas y grows downward while values grow upward.
                value_sub = max_value - sli_value;
                double value_to_minvalue_factor;
                value_to_minvalue_factor = value_sub / value_range;

                // Value 5 in 0..10 gives a fraction of 0.5, so y = 22 + 6 + 0.5 * 274 = 165.
                actual_value = RedValue_SetTop + single_gap_value + value_to_minvalue_factor * (sli_height - single_gap_value * 2);

                double begin_point;
                // 59 - 15 = 44, which is one bar width to the left of x 59; the marker starts
                // there and runs right to x 169.
                begin_point = 59 - Sli_Red.Width;

                Point startPt = new Point(begin_point, actual_value);
                Point endPt = new Point(169, actual_value);
                DrawingLine(startPt, endPt);

                // Removes the rectangle from the last draw so that only one marker rectangle
                // exists.
                if (myRect != null)
                {
                   canvas.Children.Remove(myRect);
                   myRect = null;
                }
                            /******* set the value of myRect *******/
                myRect = new System.Windows.Shapes.Rectangle();
                myRect.Width = Sli_Red.Width;
                // Height 10 with top actual_value - 5 centres the rectangle vertically on the
                // marker line.
                myRect.Height = 10;
                canvas.Children.Add(myRect);
                Canvas.SetLeft(myRect, begin_point);
                Canvas.SetTop(myRect, actual_value - 5);

                var brush = new LinearGradientBrush();
                brush.StartPoint = new Point(0, actual_value);
                brush.EndPoint = new Point(1, actual_value);
                brush.GradientStops.Add(new GradientStop(Colors.Yellow, 0));
                brush.GradientStops.Add(new GradientStop(Colors.Red, 0.25));
                brush.GradientStops.Add(new GradientStop(Colors.SpringGreen, 0.75));
                brush.GradientStops.Add(new GradientStop(Colors.Violet, 1));
                
                myRect.Fill = (Brush)Brushes.Blue;
            }
            else
            {
                // Nothing is redrawn in this case, but Aft_Rd still returns 1, because it does not
                // check this outcome.
                MessageBox.Show("Value should be in normal range!");
            }
        }


/************the normal initial adjustment interface**********/
        public int Aft_Rd(bool flag)
        {
            // Public entry point that redraws the whole gauge from the current fields; it returns
            // 1 when the drawing ran and 0 when validation stopped it.
            bool bFlag = flag;
            int flagJudge = 0;
            // All redrawing depends on this result, and any message it shows has already been
            // displayed by now.
            flagJudge = Calibrate();

            if (flagJudge == 1)
            {
                double max_ceil;
                double min_floor;
                int max_int;
                int min_int;

                // Rounds the alarm limits outward to whole numbers; for example alarm 1.7..9.3
                // gives Min 1 and Max 10.
                max_ceil = Math.Ceiling(alarm_H);
                min_floor = Math.Floor(alarm_L);
                max_int = Convert.ToInt32(max_ceil);
                min_int = Convert.ToInt32(min_floor);

                // When flag is true, these rounded alarm limits replace any Max and Min set
                // before; when false, the stored range is kept.
                if (bFlag == true)
                {
                    max_value = max_int;
                    min_value = min_int;
                }

                // The text boxes are refreshed before the range check below, so they show the new
                // numbers even if drawing is then refused.
                tBMax.Text = max_value.ToString();
                tBMin.Text = min_value.ToString();
                tBAlarm_H.Text = alarm_H.ToString();
                tBAlarm_L.Text = alarm_L.ToString();
                tBWarn_H.Text = warn_H.ToString();
                tBWarn_L.Text = warn_L.ToString();
 
                
                // Sets Maximum before Minimum and then the value; WPF's Slider coerces Value into
                // the range, so the value is set after the range.
                Sli_In.Maximum = max_value;
                Sli_In.Minimum = min_value;
                Sli_In.Value = sli_value;

                // Min may equal Max here; only a reversed range is refused.
                if (max_value.ToString() != null && min_value.ToString() != null)
                {
                    if (min_value <= max_value)
                    {
                        // Tick_Cali runs first and the bars after it; all four read max_value and
                        // min_value as set above, so they must run after that update.
                        Tick_Cali();
                        Calibrate_Alarm();
                        Calibrate_Warn();
                        Calibrate_Value();
                        flagJudge = 1;
                    }
                    else
                    { 
                        MessageBox.Show("the min value should be less than the max value");
                        flagJudge = 0;

                    }

                }
                else
                {
                        MessageBox.Show("the min and max values should not be empty");
                        flagJudge = 0;

                }
                
            }
            else
            {
                flagJudge = 0;
            }
            // 1 only if Calibrate passed and the range check passed.
            return flagJudge;

        }
#endregion

        #region calibrate the tick
        /// <summary>
        /// Sets the slider's tick frequency and rebuilds the numeric labels, spreading them evenly
        /// down the left edge from top 16.
        /// </summary>
        private void Tick_Cali()
        {
            // The slider's own tick marks use the exact step, while the labels below use a count
            // that has been rounded.
            Sli_In.TickFrequency = tick_step;
            double step;
            step = tick_step;
            double maxMinusMin;                     
            maxMinusMin = max_value - min_value;
            // Convert.ToInt16 rounds to the nearest whole number, so range 10 with step 3 gives 3
            // labels, not 3.33.
            int ticknum = Convert.ToInt16(maxMinusMin / step) ;

            Tick_Num = ticknum;

           
            double point_reasonable = 16;                //set top
            // Uses the slider's full height minus its margins, not the inset span used for the
            // bars.
            double delta_height_underCali = sli_height - Sli_In.Margin.Top - Sli_In.Margin.Bottom;
            //计算出以0-maxminusmin的高度
            //计算每一格tick的宽度
            double deta_height_cali = (delta_height_underCali) / (maxMinusMin / step);
            // The first label's top is 16, a little above the slider's top at 22, so that the
            // label text is centred near the top end.
            double point5 = point_reasonable;                //set top

            // Removes the labels from any earlier call so that repeated Aft_Rd calls do not stack
            // labels.
            if (Lb_Arr_Ticks != null)
            {
                foreach (Label oldLabel in Lb_Arr_Ticks)
                {
                    canvas.Children.Remove(oldLabel);
                }
            }

            // Recreated on every call, sized by the rounded count.
            Lb_Arr_Ticks = new Label[Tick_Num];
           
            for (int j = 0; j < Tick_Num; j++)
            {
                Lb_Arr_Ticks[j] = new Label();
                Lb_Arr_Ticks[j].Width = 35;
                Lb_Arr_Ticks[j].Height = 20;
                // Label values step by range divided by the rounded count, which can differ from
                // tick_step: range 10 with step 3 gives 3 labels reading 10, 6.67 and 3.33.
                Lb_Arr_Ticks[j].Content = max_value - j * (maxMinusMin / Tick_Num);
                Canvas.SetLeft(Lb_Arr_Ticks[j], 0);
                Canvas.SetTop(Lb_Arr_Ticks[j], point5);

                // Spacing uses the unrounded ratio: range 10 with step 2 gives 286 / 5 = 57.2, so
                // the labels are at tops 16, 73.2, 130.4, 187.6 and 244.8.
                point5 += deta_height_cali;
            }

            // Starts at index 1, so the label at index 0 holding Max is created and positioned but
            // not placed on the canvas.
            for(int index = 1; index < Tick_Num; index++)
            {
                canvas.Children.Add(Lb_Arr_Ticks[index]);
            }
            
          
        }
#endregion
        /*********draw the line****/
        protected void DrawingLine(Point startPt, Point endPt)
        {

            // Builds the marker line used by Calibrate_Value as a Path from the two given points.
            LineGeometry lineGeometry = new LineGeometry();
            lineGeometry.StartPoint = startPt;
            lineGeometry.EndPoint = endPt;
            // Removes the previous marker so that each redraw leaves only one line on the canvas.
            if (myPath != null)
            {
                canvas.Children.Remove(myPath);
            }
            myPath = new System.Windows.Shapes.Path();
            // Thickness 7 is a little less than the rectangle's height of 10, so the line sits
            // within the rectangle's vertical extent.
            myPath.StrokeThickness = 7;
            myPath.Data = lineGeometry;

            canvas.Children.Add(myPath);
        }
    }
}

using System;
using System.ComponentModel;
using MelviRix.Data.Core;

namespace MelviRix.Math {
    /// <summary>
    /// The View items for TagInfoSetting.
    /// </summary>
    public class MathTagInfoSettingViewItem : INotifyPropertyChanged {
        /// <summary>
        /// The length of tag number.
        /// </summary>
        public const int tagNoLength = 16;

        /// <summary>
        /// The length of tag comment.
        /// </summary>
        public const int tagCommentLength = 32;

        /// <summary>
        /// The length of unit.
        /// </summary>
        const int unitLength = 6;

        /// <summary>
        /// The tag info.
        /// </summary>
        TagConfig tag;

        #region Properties for view

        /// <summary>
        /// Get or set a value indicates whether this Tag is in use or not.
        /// </summary>
        public bool IsInUse {
            get { return tag.isInUse; }
            set { 
                tag.isInUse = value;
                this.Changed("IsInUse");
            }
        }

        /// <summary>
        /// Gets the tag no.
        /// </summary>
        public TagInfo TagInfo {
            get { return this.tag.tagInfo; }
        }

        /// <summary>
        /// Gets the calculus variable No.
        /// </summary>
        public string No {
            // The calculus flag bit is cleared so the label shows only the variable index, e.g. a
            // channel number carrying that flag plus 3 shows as "A3".
            get { return string.Format("A{0}", this.tag.tagInfo.channelInfo.no & ~(int)MelviRix.Data.Core.MathChValueType.calculus); }
        }

        /// <summary>
        /// Gets or sets the math expression.
        /// </summary>
        public string MathExpression {
            get { return this.tag.expression; }
            set { this.tag.expression = value; }
        }

        /// <summary>
        /// Gets or sets the decimal points.
        /// </summary>
        public int DecimalPoint {
            get { return this.tag.tagInfo.channelInfo.decimalPoint; }
            set {
                this.tag.tagInfo.channelInfo.decimalPoint = value;
                // The value is kept in both places so channelInfo and tagInfo stay in step; the
                // short cast wraps values outside the short range.
                this.tag.tagInfo.decimalPoint =  (short)value;

                // Every display string depends on the decimal places, so each one is re-announced
                // even though its numeric value is unchanged.
                this.Changed("MinDisp");
                this.Changed("MaxDisp");
                this.Changed("ADisp");
                this.Changed("BDisp");
                this.Changed("AlarmValueDisp01");
                this.Changed("AlarmValueDisp02");
                this.Changed("AlarmValueDisp03");
                this.Changed("AlarmValueDisp04");
            }
        }

        /// <summary>
        /// Gets or sets the minimum display data value. 
        /// </summary>
        public double Min {
            get { return this.tag.tagInfo.channelInfo.min; }
            set { 
                // Min must stay strictly below Max; an input at or above Max is clamped to one
                // display step below it, e.g. Max 100 with 2 decimals gives 99.99.
                if (value < this.Max) {
                    this.tag.tagInfo.channelInfo.min = value;
                } else {
                    this.tag.tagInfo.channelInfo.min = this.Max - System.Math.Pow(10, -this.DecimalPoint);
                }

                // When the clamp itself does not keep Min below Max, Max is pushed one step above
                // Min and the view is told to redraw it. The field is written, not the Max setter, so
                // where the step is lost to rounding (e.g. at 1e20) Min and Max end equal instead of
                // the two setters calling each other endlessly.
                if (this.tag.tagInfo.channelInfo.min >= this.Max) {
                    this.tag.tagInfo.channelInfo.max = this.Min + System.Math.Pow(10, -this.DecimalPoint);
                    this.Changed("MaxDisp");
                }
            }
        }

        /// <summary>
        /// Gets the minimum display data value as string to show in view.
        /// </summary>
        public string MinDisp {
            get { return GetStringByDecimalPoints(this.Min, this.DecimalPoint); }

            set { this.Min = this.ParseDoubleValue(value, this.Min); }
        }

        /// <summary>
        /// Gets or sets the maximum display data value. 
        /// </summary>
        public double Max {
            get { return this.tag.tagInfo.channelInfo.max; }
            set { 
                // Mirror of Min: Max must stay strictly above Min, otherwise it becomes Min plus
                // one display step, e.g. Min 0 with 1 decimal gives 0.1.
                if (value > this.Min) {
                    this.tag.tagInfo.channelInfo.max = value;
                } else {
                    this.tag.tagInfo.channelInfo.max = this.Min + System.Math.Pow(10, -this.DecimalPoint);
                }

                if (this.tag.tagInfo.channelInfo.max <= this.Min) {
                    this.tag.tagInfo.channelInfo.min = this.Max - System.Math.Pow(10, -this.DecimalPoint);
                    this.Changed("MinDisp");
                }
            }
        }

        /// <summary>
        /// Gets the maximum display data value as string to show in view.
        /// </summary>
        public string MaxDisp {
            get { return GetStringByDecimalPoints(this.Max, this.DecimalPoint); }

            set { this.Max = this.ParseDoubleValue(value, this.Max); }
        }


        /// <summary>
        /// Gets or sets the unit.
        /// </summary>
        public string Unit {
            get { return this.tag.tagInfo.channelInfo.unit; }
            set {
                // The unit is limited to 6 width units, where a double-byte character counts as 2,
                // and characters outside the allowed set are dropped.
                this.tag.tagInfo.channelInfo.unit = CutStringByWidth(value, unitLength);
            }
        }

        /// <summary>
        /// Gets or sets the tag no.
        /// </summary>
        public string TagNo {
            get { return this.tag.tagInfo.tagNo; }
            set {
                // Non-ASCII characters, the single quote and the semicolon are removed before the
                // length cut, so the limit counts only characters that are kept.
                string filteredValue = FilterASCIIString(value);
                string subStr = CutString(filteredValue, tagNoLength);

                this.tag.tagInfo.tagNo = subStr;
                // Both copies of the tag number are written so they never differ.
                this.tag.tagInfo.channelInfo.tagNo = subStr;
                this.Changed("TagNo");
            }
        }

        /// <summary>
        /// Gets or sets the tag comment.
        /// </summary>
        public string TagComment {
            get { return this.tag.tagInfo.tagComment; }
            set {
                // The comment is limited to 32 width units; a double-byte character counts as 2,
                // so at most 16 such characters fit.
                string subStr = CutStringByWidth(value, tagCommentLength);
                this.tag.tagInfo.tagComment = subStr;
                this.tag.tagInfo.channelInfo.tagComment = subStr;
                this.Changed("TagComment");
            }
        }

        /// <summary>
        /// Alarm slots 01 to 04 map to indexes 0 to 3; these setters raise no change notification.
        /// </summary>
        public short AlarmType01 {
            get { return this.tag.alarmTypes[0]; }
            set { this.tag.alarmTypes[0] = value; }
        }

        public double AlarmValue01 {
            get { return this.tag.alarmValues[0]; }
            set { this.tag.alarmValues[0] = value; }
        }

        public short AlarmType02 {
            get { return this.tag.alarmTypes[1]; }
            set { this.tag.alarmTypes[1] = value; }
        }

        public double AlarmValue02 {
            get { return this.tag.alarmValues[1]; }
            set { this.tag.alarmValues[1] = value; }
        }

        public short AlarmType03 {
            get { return this.tag.alarmTypes[2]; }
            set { this.tag.alarmTypes[2] = value; }
        }

        public double AlarmValue03 {
            get { return this.tag.alarmValues[2]; }
            set { this.tag.alarmValues[2] = value; }
        }

        public short AlarmType04 {
            get { return this.tag.alarmTypes[3]; }
            set { this.tag.alarmTypes[3] = value; }
        }

        public double AlarmValue04 {
            get { return this.tag.alarmValues[3]; }
            set { this.tag.alarmValues[3] = value; }
        }

        public string AlarmValueDisp01 {
            get { return GetStringByDecimalPoints(this.AlarmValue01, this.DecimalPoint); }
            set { this.AlarmValue01 = this.ParseDoubleValue(value, this.AlarmValue01); }
        }

        public string AlarmValueDisp02 {
            get { return GetStringByDecimalPoints(this.AlarmValue02, this.DecimalPoint); }
            set { this.AlarmValue02 = this.ParseDoubleValue(value, this.AlarmValue02); }
        }

        public string AlarmValueDisp03 {
            get { return GetStringByDecimalPoints(this.AlarmValue03, this.DecimalPoint); }
            set { this.AlarmValue03 = this.ParseDoubleValue(value, this.AlarmValue03); }
        }

        public string AlarmValueDisp04 {
            get { return GetStringByDecimalPoints(this.AlarmValue04, this.DecimalPoint); }
            set { this.AlarmValue04 = this.ParseDoubleValue(value, this.AlarmValue04); }
        }

        /// <summary>
        /// Gets or sets a value indicates whether the item is enabled or not.
        /// </summary>
        public bool IsEnabled { get; set; }
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor of MathTagInfoSettingViewItem.
        /// </summary>
        /// <param name="tag">The Tag configuration.</param>
        /// <param name="isEnabled">The initial value seted to IsEnabled property.</param>
        public MathTagInfoSettingViewItem(TagConfig tag, bool isEnabled = true) {
            // The item wraps the given TagConfig and writes edits straight into it, so changes
            // show up in every other holder of that object.
            this.tag = tag;
            this.IsEnabled = isEnabled;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Gets the decimal points string value.
        /// </summary>
        /// <param name="val">The value</param>
        /// <param name="de">The decimal point</param>
        /// <returns>The decimal points string value</returns>
        private string GetStringByDecimalPoints(double val, int de) {
            // Builds a format such as "0.00" for 2 decimals; with 0 decimals the format is "0."
            // and no fraction digits are shown.
            var str = "0.";
            for(int i = 0; i < de; i++) {
                str += "0";
            }
            return val.ToString(str);
        }

        /// <summary>
        /// Parse double value.
        /// </summary>
        /// <param name="strVal">The string value.</param>
        /// <param name="oldVal">The old value.</param>
        /// <returns></returns>
        private double ParseDoubleValue(string strVal, double oldVal) {
            double val = 0.0;
            double temp = 0.0;
            // Text that does not parse leaves the old value unchanged, so a bad entry is ignored
            // and not turned into zero.
            if (double.TryParse(strVal, out temp)) {
                val = temp;
            } else {
                val = oldVal;
            }
            
            return val;
        }
        #endregion


        #region Protected helper methods
        /// <summary>
        /// Cuts the string to the specified length.
        /// </summary>
        /// <param name="str">The destination string.</param>
        /// <param name="length">The length.</param>
        /// <returns>The string result.</returns>
        protected static string CutString(string str, int length) {
            string result;
            if (str.Length > length) {
                result = str.Substring(0, length);
            } else {
                result = str;
            }
            return result;
        }

        /// <summary>
        /// Counts width in the system default code page: single-byte characters count 1 and
        /// multibyte ones 2. Single-byte characters outside the allowed set are skipped, and the
        /// result stops before the first character that would pass the limit.
        /// </summary>
        protected static string CutStringByWidth(string str, int length) {
            char[] chars = str.ToCharArray();
            string result = "";
            int cnt = 0;
            for (int i = 0; i < chars.Length; i++) {
                if (IsHalfChar(chars, i)) {
                    if (!IsASCIIChar(chars[i])) {
                        continue;
                    }
                    cnt += 1;
                } else {
                    cnt += 2;
                }

                if (cnt > length) {
                    break;
                }
                result += chars[i].ToString();
            }
            return result;
        }

        /// <summary>
        /// Filters the ASCII string.
        /// </summary>
        /// <param name="str">The destination ASCII string value.</param>
        /// <returns>The string result.</returns>
        protected static string FilterASCIIString(string str) {
            string result = "";
            for (int i = 0; i < str.Length; i++) {
                if (IsASCIIChar(str[i])) {
                    result += str[i].ToString();
                }
            }
            return result;
        }

        protected static bool IsASCIIChar(char c) {
            bool result = false;
            int code = c;
            if (code >= 32 && code < 127) {
                // Printable ASCII 32 to 126 is allowed, except the single quote and the semicolon.
                result = (code != 39 && code != 59); // ; '
            }
            return result;
        }

        protected static bool IsHalfChar(char[] chars, int index) {
            // This depends on the machine's default ANSI code page, so the same text can measure
            // differently on different systems.
            return (System.Text.Encoding.Default.GetByteCount(chars, index, 1) == 1);
        }
        #endregion


        #region Implementing INotifyPropertyChanged

        /// <summary>
        /// Occurs when when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// The notified method.
        /// </summary>
        /// <param name="PropertyName">The property changed.</param>
        public void Changed(string PropertyName) {
            if (this.PropertyChanged != null) {
                this.PropertyChanged(this, new PropertyChangedEventArgs(PropertyName));
            }
        }
        #endregion
    }
}

/*
 * Edits the calculated-channel part of a MathSetting: a grid of channel rows, a list of constant
 * rows and the start/end data range that the calculation covers. Setup must run before the range
 * properties are used, because it stores the setting, the allowed range and the cursor positions,
 * fills both observable collections and takes a JSON snapshot that IsModified and IsChannelChanged
 * later compare against. Range edits go through MathStartNo, MathEndNo or SetMathRange, which
 * clamp into rangeA..rangeB and raise PropertyChanged for the bindings. The host supplies
 * GetCursorEvent, OKClickEvent and Dialog; OK orders the range, closes Dialog and then calls
 * OKClickEvent.
 */
using CustomWindow;
using Microsoft.Win32;
using MelviRix.Data.Core;
using MelviRix.Log;
using MelviRix.Message;
using MelviRix.Math;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using WF = System.Windows.Forms;

namespace MelviRix.Math 
{
    public partial class MathTagInfoSettingPanel : UserControl, INotifyPropertyChanged
    {
        #region Params

        /// <summary>
        /// 測定チャネルの設定アイテム
        /// </summary>
        public ObservableCollection<MathTagInfoSettingViewItem> ChannelViewItems { get; set; }

        /// <summary>
        /// 定数の設定アイテム
        /// </summary>
        public ObservableCollection<VariableViewItem> ConstViewItems { get; set; }

        /// <summary>
        /// 小数点桁数VALUE
        /// </summary>
        public static List<NameValuePair<int>> DeciPosItems = new List<NameValuePair<int>>()
        {
                new NameValuePair<int>("0", 0),
                new NameValuePair<int>("1", 1),
                new NameValuePair<int>("2", 2),
                new NameValuePair<int>("3", 3),
                new NameValuePair<int>("4", 4),
                new NameValuePair<int>("5", 5),
                new NameValuePair<int>("6", 6),
        };

        /// <summary>
        /// Alarm type choices, pairing short values 0 to 2 with their display names; 0 is the
        /// "None" entry.
        /// </summary>
        public static List<NameValuePair<short>> AlarmTypeItems = new List<NameValuePair<short>>()
        {
                new NameValuePair<short>("None", 0), // 無効
                new NameValuePair<short>("H", 1), // H
                new NameValuePair<short>("L", 2), // L
        };

        /// <summary>
        /// Static, so one value is shared by every panel instance; the constructor and
        /// ChangeVaildNumType overwrite it with a resource string.
        /// </summary>
        public static string VaildNumType = Resource.IDS_DeciPos;

        /// <summary>
        /// Value type that pairs a display name with a value of any type, used for the static
        /// choice lists above.
        /// </summary>
        public struct NameValuePair<T>
        {
            /// <summary>
            /// 名称
            /// </summary>
            public string Name { get; set; }
            /// <summary>
            /// Value
            /// </summary>
            public T Value { get; set; }

            public NameValuePair(string name, T v)
            {
                this.Name = name;
                this.Value = v;
            }
        }

        /// <summary>データ範囲の開始ポインタ</summary>
        public long MathStartNo
        {
            get
            {
                return mathSetting.StartNo;
            }
            // Clamps in order: first below the current end (end - 1), then into rangeA..rangeB, so
            // the range limits win when the two conflict. Example with range 0..1000 and end 500:
            // a value of 700 becomes 499, and a value of -5 becomes 0. Reads mathSetting, so it
            // needs Setup first.
            set
            {
                long newVal = value;

                if (newVal > MathEndNo)
                {
                    newVal = MathEndNo - 1;
                }
                if (newVal < rangeA)
                {
                    newVal = rangeA;
                }
                if (newVal > rangeB)
                {
                    newVal = rangeB;
                }
                mathSetting.StartNo = newVal;
                OnPropertyChanged("MathStartNo");
            }
        }

        /// <summary>データ範囲の終了ポインタ</summary>
        public long MathEndNo
        {
            get
            {
                return mathSetting.EndNo;
            }
            // Mirror of the start setter: first kept above the current start (start + 1), then
            // clamped into rangeA..rangeB. Example with range 0..1000 and start 400: a value of
            // 300 becomes 401, and 5000 becomes 1000.
            set
            {
                long newVal = value;

                if (newVal < MathStartNo)
                {
                    newVal = MathStartNo + 1;
                }
                if (newVal < rangeA)
                {
                    newVal = rangeA;
                }
                if (newVal > rangeB)
                {
                    newVal = rangeB;
                }
                mathSetting.EndNo = newVal;
                OnPropertyChanged("MathEndNo");
            }
        }

        /// <summary>
        /// Measured tags from the host; the expression editor lists them ahead of the calculated
        /// channels.
        /// </summary>
        private List<TagInfo> measTags = new List<TagInfo>();
        private MathCalculationEx calculator = null;
        /// <summary>
        /// The live setting object passed to Setup; edits, loads and range changes modify this same
        /// object rather than a copy.
        /// </summary>
        private MathSetting mathSetting = null;
        /// <summary>
        /// JSON text of the setting as it was at Setup, compared by IsModified.
        /// </summary>
        private string originMathSettingStr = "";
        /// <summary>
        /// Separate deep copy of the setting at Setup, made by a JSON round trip, so later in-place
        /// edits to mathSetting do not reach it.
        /// </summary>
        private MathSetting originMathSetting = null;
        private long originMathStartNo = -1;
        private long originMathEndNo = -1;
        /// <summary>
        /// Lower and upper limits for the calculation range; every range setter clamps into
        /// rangeA..rangeB.
        /// </summary>
        private long rangeA;
        private long rangeB;
        /// <summary>
        /// Cursor positions, first given by Setup and refreshed through GetCursorEvent when the
        /// cursor-range button is pressed.
        /// </summary>
        private long cursorA;
        private long cursorB;

        /// <summary>
        /// Optional host callback that writes the current cursor positions into its two out
        /// parameters.
        /// </summary>
        public GetCursorEventHandler GetCursorEvent;
        public delegate void GetCursorEventHandler(out long cursorA, out long cursorB);
        /// <summary>
        /// Invoked by OK after Dialog is closed.
        /// </summary>
        public Action OKClickEvent;
        /// <summary>
        /// Window that hosts this panel; OK and Cancel close it when it is set.
        /// </summary>
        public Window Dialog;
        #endregion

        #region Methods
        /// <summary>
        /// Hides the comment, min, max and alarm columns, creates both collections, and sets
        /// DataContext to the panel itself so XAML bindings resolve against its properties.
        /// </summary>
        public MathTagInfoSettingPanel()
        {
            InitializeComponent();
            this.dgcTagComment.Visibility = Visibility.Collapsed;
            this.dgcMin.Visibility = Visibility.Collapsed;
            this.dgcMax.Visibility = Visibility.Collapsed;
            this.dgcAlarmType01.Visibility = Visibility.Collapsed;
            this.dgcAlarmType02.Visibility = Visibility.Collapsed;
            this.dgcAlarmValue01.Visibility = Visibility.Collapsed;
            this.dgcAlarmValue02.Visibility = Visibility.Collapsed;

            ChannelViewItems = new ObservableCollection<MathTagInfoSettingViewItem>();
            ConstViewItems = new ObservableCollection<VariableViewItem>();

            VaildNumType = Resource.IDS_DeciPos;
            this.DataContext = this;
        }

        /// <summary>
        /// Empties both row collections; the setting object and the range are left as they are.
        /// </summary>
        public void Initialize()
        {
            ChannelViewItems.Clear();
            ConstViewItems.Clear();
        }

        /// <summary>
        /// Only channel rows are affected; each row is told through Changed that IsEnabled changed,
        /// so bound cells refresh.
        /// </summary>
        public void EnablePanel(bool enable)
        {
            foreach(MathTagInfoSettingViewItem mathTag in ChannelViewItems)
            {
                mathTag.IsEnabled = enable;
                mathTag.Changed("IsEnabled");
            }
        }

        /// <summary>
        /// Order matters here: rangeA/rangeB and mathSetting must be stored before MathStartNo and
        /// MathEndNo are read, and the snapshot is taken before SetMathRange, so any range
        /// adjustment made below counts as a change in IsModified.
        /// </summary>
        public void Setup(MathCalculationEx calculator, List<TagInfo> measTags, MathSetting mathSetting, 
            long rangeA, long rangeB, long cursorA, long cursorB)
        {
            this.calculator = calculator;
            this.measTags = measTags;

            foreach (TagConfig mathTag in mathSetting.Tags)
            {
                this.ChannelViewItems.Add(new MathTagInfoSettingViewItem(mathTag, true));
            }
            foreach (Variable mathValue in mathSetting.Values)
            {
                this.ConstViewItems.Add(new VariableViewItem(mathValue));
            }

            this.rangeA = rangeA;
            this.rangeB = rangeB;
            this.cursorA = cursorA;
            this.cursorB = cursorB;
            this.mathSetting = mathSetting;

            this.originMathStartNo = MathStartNo;
            this.originMathEndNo = MathEndNo;
            // Serialize, then deserialize, to get originMathSetting as an independent copy of the
            // setting at this moment.
            ObjectToJsonString(mathSetting, out originMathSettingStr);
            JsonStringToObject(originMathSettingStr, out originMathSetting);

            // カーソルAB/レンジAB/レンジ全体で演算レンジを決めます
            long a = mathSetting.StartNo;
            // A negative start or end is treated as unset: the cursor pair is tried next, then the
            // whole range. Example: StartNo -1 with cursors 100 and 200 gives the range 100..200;
            // with a negative cursor as well it becomes rangeA..rangeB. SetMathRange then clamps
            // and orders the pair.
            long b = mathSetting.EndNo;
            if(a < 0 || b < 0)
            {
                a = cursorA;
                b = cursorB;
            }
            if (a < 0 || b < 0)
            {
                a = rangeA;
                b = rangeB;
            }
            SetMathRange(a, b);            
        }

        /// <summary>
        /// True when either range end differs from Setup or the serialized setting text differs, so
        /// any change in a serialized member counts.
        /// </summary>
        public bool IsModified()
        {
            string str;
            ObjectToJsonString(mathSetting, out str);
            
            return originMathStartNo != MathStartNo || originMathEndNo != MathEndNo || originMathSettingStr != str;
        }

        /// <summary>
        /// Reports a change only when the working state of a channel position differs from the
        /// Setup copy; edits that keep every position's state, such as a new expression on a
        /// working channel, return false.
        /// </summary>
        public bool IsChannelChanged()
        {
            bool isChanged = false;
            for (int i = 0; i < System.Math.Max(mathSetting.Tags.Count, originMathSetting.Tags.Count) && !isChanged; ++i)
            {
                // Channels are compared by position up to the longer list, since a loaded file can
                // hold more or fewer channels; a channel that one list lacks counts as not working.
                // The loop stops at the first difference.
                isChanged = (i < originMathSetting.Tags.Count && originMathSetting.Tags[i].IsWorkingTag()) != (i < mathSetting.Tags.Count && mathSetting.Tags[i].IsWorkingTag());
            }

            return isChanged;
        }

        /// <summary>
        /// Static, so the switch affects every panel: it resets to decimal positions, then uses
        /// significant digits for power functions.
        /// </summary>
        public static void ChangeVaildNumType(bool isPowerFunc)
        {
            VaildNumType = Resource.IDS_DeciPos;
            if (isPowerFunc)
            {
                VaildNumType = Resource.IDS_SignificantDigits;
            }
        }
        #endregion

        #region Events
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Builds the editor's inputs: measured tags first, then a clone of each calculated
        /// channel's tag with its index shifted past the measured ones. The constants are passed by
        /// value item. The expression is written back only when the dialog returns true.
        /// </summary>
        private void OnMathExpressionClicked(object sender, RoutedEventArgs e)
        {
            MathTagInfoSettingViewItem selectedItem = this.dgTestGroup.SelectedItem as MathTagInfoSettingViewItem;
            if (selectedItem != null)
            {
                List<TagInfo> allTagInfo = new List<TagInfo>();
                allTagInfo.AddRange(this.measTags);
                foreach (MathTagInfoSettingViewItem tagConfig in this.ChannelViewItems)
                {
                    // Cloned so the index shift below does not alter the row's own TagInfo.
                    TagInfo tagInfo = tagConfig.TagInfo.Clone() as TagInfo;
                    // Example: with 8 measured tags, calculated channel index 0 becomes 8 and
                    // index 1 becomes 9, so the indices do not clash.
                    tagInfo.index += (short)(this.measTags.Count);
                    allTagInfo.Add(tagInfo);
                }

                List<Variable> allConstants = new List<Variable>();
                foreach (VariableViewItem constants in this.ConstViewItems)
                {
                    allConstants.Add(constants.Value);
                }

                MathExpressionEditor meEditor = new MathExpressionEditor();
                meEditor.Setup(this.calculator, allTagInfo, allConstants, selectedItem.MathExpression);
                string title = Resource.IDS_CustomExpression + " " + selectedItem.No;
                // The callback result is the validity of the expression; when it is invalid, an
                // error naming the invalid part is shown.
                CustomDialog dlg = new CustomDialog(Application.Current.MainWindow, title, true,
                    meEditor, (result) =>
                    {
                        string invalidItem = "";
                        bool isValid = meEditor.ValidMathExpression(out invalidItem);
                        if (!isValid)
                        {
                            MessageDialog.ShowError(Application.Current.MainWindow, String.Format(Resource.IDS_InvalidExpression, invalidItem), "");
                        }
                        return isValid;
                    });
                dlg.Width = 902;
                dlg.Height = 550;
                // Changed notifies the grid after the new expression is stored on the row.
                if (dlg.ShowDialog().Value)
                {
                    selectedItem.MathExpression = meEditor.GetMathExpression();
                    selectedItem.Changed("MathExpression");
                }
            }
        }

        /// <summary>
        /// Asks the host for fresh cursor positions when a callback is set, otherwise it reuses the
        /// last stored ones. It passes the smaller value first; SetMathRange still clamps both into
        /// rangeA..rangeB. Example: cursors 300 and 120 give the range 120..300.
        /// </summary>
        private void btnUseCursorRangeClicked(object sender, RoutedEventArgs e)
        {
            if(GetCursorEvent != null)
            {
                GetCursorEvent(out cursorA, out cursorB);
            }
            if (cursorA < cursorB)
            {
                SetMathRange(cursorA, cursorB);
            }
            else
            {
                SetMathRange(cursorB, cursorA);
            }
        }

        /// <summary>
        /// Writes the live setting, including edits not yet confirmed with OK, to the chosen file.
        /// </summary>
        private void btnSaveClicked(object sender, RoutedEventArgs e)
        {
            WF.SaveFileDialog dlg = new System.Windows.Forms.SaveFileDialog();

            //ファイルの保存ダイアログを開きます
            dlg.Filter = "演算配置文件 (*.math)|*.math";
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                mathSetting.Save(dlg.FileName);
            }
        }

        /// <summary>
        /// On a successful load it replaces only the Tags of the live setting, keeping the same
        /// object, and then rebuilds both row collections. Constants come from the existing Values,
        /// and the range is unchanged. On cancel or a failed load nothing changes.
        /// </summary>
        private void btnLoadClicked(object sender, RoutedEventArgs e)
        {
            WF.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog();

            //ファイルを開くダイアログを開きます
            dlg.Filter = "演算配置文件 (*.math)|*.math";
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                MathSetting newSetting;
                if (MathSetting.Load(dlg.FileName, out newSetting) && newSetting != null)
                {
                    // Cleared and refilled in place rather than replacing the list, so holders of
                    // mathSetting.Tags see the loaded channels.
                    this.mathSetting.Tags.Clear();
                    newSetting.Tags.ForEach(t =>
                    {
                        this.mathSetting.Tags.Add(t);
                    });
                    this.ChannelViewItems.Clear();
                    this.ConstViewItems.Clear();
                    foreach (TagConfig mathTag in mathSetting.Tags)
                    {
                        this.ChannelViewItems.Add(new MathTagInfoSettingViewItem(mathTag, true));
                    }
                    foreach (Variable mathValue in mathSetting.Values)
                    {
                        this.ConstViewItems.Add(new VariableViewItem(mathValue));
                    }
                }
            }
        }

        /// <summary>
        /// Focusing the OK button first takes focus away from any cell being edited, so its value
        /// can be pushed before the range is read. A reversed range is swapped so start is not
        /// above end, then the window closes before OKClickEvent runs.
        /// </summary>
        private void btnOkClicked(object sender, RoutedEventArgs e)
        {
            this.btnOk.Focus();
            if (this.mathSetting.StartNo > this.mathSetting.EndNo)
            {
                long temp = this.mathSetting.StartNo;
                this.mathSetting.StartNo = this.mathSetting.EndNo;
                this.mathSetting.EndNo = temp;
            }
            if (this.Dialog != null)
            {
                this.Dialog.Close();
            }
            if (this.OKClickEvent != null)
            {
                this.OKClickEvent();
            }
        }

        /// <summary>
        /// Only closes the window; changes already made to mathSetting are not undone here, and
        /// callers can check IsModified.
        /// </summary>
        private void btnCancelClicked(object sender, RoutedEventArgs e)
        {
            if (this.Dialog != null)
            {
                this.Dialog.Close();
            }
        }
        #endregion

        #region Context Menu Events

        /// <summary>
        /// Toggles IsInUse on all selected rows to the inverse of the first selected row's state,
        /// so a mixed selection becomes uniform. Example: first row in use and second row not gives
        /// both rows not in use. A read-only grid is ignored, and the pending row edit is committed
        /// first so the first row's state is current.
        /// </summary>
        private void toolReveaseClicked(object sender, RoutedEventArgs e)
        {
            if (this.dgTestGroup.IsReadOnly)
            {
                return;
            }
            this.dgTestGroup.CommitEdit(DataGridEditingUnit.Row, true);
            Button btConfig = sender as Button;
            if (btConfig.CommandParameter.ToString() == "WaveNoUse" && this.dgTestGroup.SelectedItems.Count > 0)
            {
                bool isInUse = !(this.dgTestGroup.SelectedItems[0] as MathTagInfoSettingViewItem).IsInUse;
                for (int i = 0; i < this.dgTestGroup.SelectedItems.Count; ++i)
                {
                    (this.dgTestGroup.SelectedItems[i] as MathTagInfoSettingViewItem).IsInUse = isInUse;
                }
            }
        }

        /// <summary>
        /// Copies one field from the first selected row to the other selected rows; the button's
        /// CommandParameter picks the field. A read-only grid is ignored, and the row edit is
        /// committed first so the source value is current.
        /// </summary>
        private void toolCopyClicked(object sender, RoutedEventArgs e)
        {
            if (this.dgTestGroup.IsReadOnly)
            {
                return;
            }
            this.dgTestGroup.CommitEdit(DataGridEditingUnit.Row, true);
            Button btConfig = sender as Button;
            if (this.dgTestGroup.SelectedItems.Count > 0)
            {
                MathTagInfoSettingViewItem selectedWave = this.dgTestGroup.SelectedItems[0] as MathTagInfoSettingViewItem;
                if (btConfig.CommandParameter.ToString() == "Unit")
                {
                    // Starts at 1 because index 0 is the source row.
                    for (int i = 1; i < this.dgTestGroup.SelectedItems.Count; ++i)
                    {
                        (this.dgTestGroup.SelectedItems[i] as MathTagInfoSettingViewItem).Unit = selectedWave.Unit;
                        (this.dgTestGroup.SelectedItems[i] as MathTagInfoSettingViewItem).Changed("Unit");
                    }
                }
                else if (btConfig.CommandParameter.ToString() == "DeciPos")
                {
                    for (int i = 1; i < this.dgTestGroup.SelectedItems.Count; ++i)
                    {
                        (this.dgTestGroup.SelectedItems[i] as MathTagInfoSettingViewItem).DecimalPoint = selectedWave.DecimalPoint;
                        (this.dgTestGroup.SelectedItems[i] as MathTagInfoSettingViewItem).Changed("DecimalPoint");
                    }
                }
                else if (btConfig.CommandParameter.ToString() == "Max")
                {
                    // The notified name is MaxDisp rather than Max; Min and the alarm values below
                    // likewise notify their Disp names.
                    for (int i = 1; i < this.dgTestGroup.SelectedItems.Count; ++i)
                    {
                        (this.dgTestGroup.SelectedItems[i] as MathTagInfoSettingViewItem).Max = selectedWave.Max;
                        (this.dgTestGroup.SelectedItems[i] as MathTagInfoSettingViewItem).Changed("MaxDisp");
                    }
                }
                else if (btConfig.CommandParameter.ToString() == "Min")
                {
                    for (int i = 1; i < this.dgTestGroup.SelectedItems.Count; ++i)
                    {
                        (this.dgTestGroup.SelectedItems[i] as MathTagInfoSettingViewItem).Min = selectedWave.Min;
                        (this.dgTestGroup.SelectedItems[i] as MathTagInfoSettingViewItem).Changed("MinDisp");
                    }
                }
                else if (btConfig.CommandParameter.ToString() == "Math")
                {
                    for (int i = 1; i < this.dgTestGroup.SelectedItems.Count; ++i)
                    {
                        (this.dgTestGroup.SelectedItems[i] as MathTagInfoSettingViewItem).MathExpression = selectedWave.MathExpression;
                        (this.dgTestGroup.SelectedItems[i] as MathTagInfoSettingViewItem).Changed("MathExpression");
                    }
                }
                else if (btConfig.CommandParameter.ToString() == "AlarmType01")
                {
                    for (int i = 1; i < this.dgTestGroup.SelectedItems.Count; ++i)
                    {
                        (this.dgTestGroup.SelectedItems[i] as MathTagInfoSettingViewItem).AlarmType01 = selectedWave.AlarmType01;
                        (this.dgTestGroup.SelectedItems[i] as MathTagInfoSettingViewItem).Changed("AlarmType01");
                    }
                }
                else if (btConfig.CommandParameter.ToString() == "AlarmValue01")
                {
                    for (int i = 1; i < this.dgTestGroup.SelectedItems.Count; ++i)
                    {
                        (this.dgTestGroup.SelectedItems[i] as MathTagInfoSettingViewItem).AlarmValue01 = selectedWave.AlarmValue01;
                        (this.dgTestGroup.SelectedItems[i] as MathTagInfoSettingViewItem).Changed("AlarmValueDisp01");
                    }
                }
                else if (btConfig.CommandParameter.ToString() == "AlarmType02")
                {
                    for (int i = 1; i < this.dgTestGroup.SelectedItems.Count; ++i)
                    {
                        (this.dgTestGroup.SelectedItems[i] as MathTagInfoSettingViewItem).AlarmType02 = selectedWave.AlarmType02;
                        (this.dgTestGroup.SelectedItems[i] as MathTagInfoSettingViewItem).Changed("AlarmType02");
                    }
                }
                else if (btConfig.CommandParameter.ToString() == "AlarmValue02")
                {
                    for (int i = 1; i < this.dgTestGroup.SelectedItems.Count; ++i)
                    {
                        (this.dgTestGroup.SelectedItems[i] as MathTagInfoSettingViewItem).AlarmValue02 = selectedWave.AlarmValue02;
                        (this.dgTestGroup.SelectedItems[i] as MathTagInfoSettingViewItem).Changed("AlarmValueDisp02");
                    }
                }
            }
        }

        /// <summary>
        /// Numbers the selected rows from the first row's TagNo or TagComment. Example: first row
        /// "CH09" with three rows selected parses to "CH", 2 digits and 9, so the others get "CH10"
        /// and "CH11", each cut to the field's length limit. A name without trailing digits gets
        /// "1", "2" and so on appended.
        /// </summary>
        private void toolIncreaseClicked(object sender, RoutedEventArgs e)
        {
            if (this.dgTestGroup.IsReadOnly)
            {
                return;
            }
            this.dgTestGroup.CommitEdit(DataGridEditingUnit.Row, true);
            Button btConfig = sender as Button;
            if (this.dgTestGroup.SelectedItems.Count > 0)
            {
                MathTagInfoSettingViewItem selectedWave = this.dgTestGroup.SelectedItems[0] as MathTagInfoSettingViewItem;
                string baseStr;
                int digitNum;
                int value;

                if (btConfig.CommandParameter.ToString() == "TagNo")
                {
                    ParseStringEndDigit(selectedWave.TagNo, out baseStr, out digitNum, out value);
                    // Counts up from 1, so the second selected row gets the first row's number
                    // plus one.
                    int n = 1;
                    for(int i = 1; i < this.dgTestGroup.SelectedItems.Count; ++i)
                    {
                        (this.dgTestGroup.SelectedItems[i] as MathTagInfoSettingViewItem).TagNo = MakeNameByPattern(baseStr, digitNum, value + n++, MathTagInfoSettingViewItem.tagNoLength);
                        (this.dgTestGroup.SelectedItems[i] as MathTagInfoSettingViewItem).Changed("TagNo");
                    }
                }
                else if (btConfig.CommandParameter.ToString() == "TagComment")
                {
                    ParseStringEndDigit(selectedWave.TagComment, out baseStr, out digitNum, out value);
                    int n = 1;
                    for (int i = 1; i < this.dgTestGroup.SelectedItems.Count; ++i)
                    {
                        (this.dgTestGroup.SelectedItems[i] as MathTagInfoSettingViewItem).TagComment = MakeNameByPattern(baseStr, digitNum, value + n++, MathTagInfoSettingViewItem.tagCommentLength);
                        (this.dgTestGroup.SelectedItems[i] as MathTagInfoSettingViewItem).Changed("TagComment");
                    }

                }
            }
        }
        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged for the given property name when anyone is subscribed.
        /// </summary>
        protected void OnPropertyChanged(string name)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        #endregion
        #region Local Methods

        /// <summary>
        /// Position of the row in ChannelViewItems, or -1 when the row is not in the list.
        /// </summary>
        private int GetChannelIndex(MathTagInfoSettingViewItem item)
        {
            return this.ChannelViewItems.IndexOf(item);
        }

        /// <summary>
        /// Clamps both ends into rangeA..rangeB, then lowers start to end if they are reversed, so
        /// start may equal end. Example with range 0..1000: start 1200 and end 50 give start 1000,
        /// then 50, so the range is 50..50. It writes mathSetting directly, bypassing the property
        /// setters and their plus-or-minus-one rule, and then notifies both properties.
        /// </summary>
        private void SetMathRange(long start, long end)
        {
            if(start < rangeA)
            {
                start = rangeA;
            }
            if (start > rangeB)
            {
                start = rangeB;
            }
            if (end < rangeA)
            {
                end = rangeA;
            }
            if (end > rangeB)
            {
                end = rangeB;
            }
            if (start > end)
            {
                start = end;
            }
            mathSetting.StartNo = start;
            mathSetting.EndNo = end;

            // Refresh data display
            this.OnPropertyChanged("MathStartNo");
            this.OnPropertyChanged("MathEndNo");
        }

        /// <summary>
        /// Serializes with DataContractJsonSerializer for the declared type T and decodes the bytes
        /// as UTF-8. On any exception it logs, returns false and leaves jsonStr empty.
        /// </summary>
        public static bool ObjectToJsonString<T>(T data, out string jsonStr)
        {
            bool result = false;
            jsonStr = "";
            try
            {
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(T));
                using (MemoryStream memStream = new MemoryStream())
                {
                    serializer.WriteObject(memStream, data);
                    jsonStr = System.Text.Encoding.UTF8.GetString(memStream.ToArray());
                    result = true;
                }
            }
            catch (Exception ex)
            {
                LogWriter.Instance.WriteToLog(EventLogEntryType.Error, String.Format("Error happened in ObjectToJsonString(). Detail:{0}", ex.Message));
            }
            return result;
        }

        /// <summary>
        /// data starts as new T(), so a failed parse leaves the caller a default-constructed object
        /// rather than null; the exception is logged and false is returned.
        /// </summary>
        public static bool JsonStringToObject<T>(string jsonStr, out T data)
            where T : new()
        {
            bool result = false;
            data = new T();
            try
            {
                using (MemoryStream memStream = new MemoryStream(Encoding.UTF8.GetBytes(jsonStr)))
                {
                    DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(T));
                    data = (T)serializer.ReadObject(memStream);
                    result = true;
                }
            }
            catch (Exception ex)
            {
                LogWriter.Instance.WriteToLog(EventLogEntryType.Error, String.Format("Error happened in JsonStringToObject(). Detail:{0}", ex.Message));
            }
            return result;
        }
        #endregion

        #region StringInPlus
        /// <summary>
        /// 文字列の最後が数値かどうか判定し、数値だったら数値部分と文字列部分に分ける
        /// </summary>
        /// <param name="str">解析する文字列</param>
        /// <param name="baseStr">文字列の基準部分</param>
        /// <param name="digitNum">末尾の数値の有効桁数</param>
        /// <param name="value">int型の数値になおした場合の値</param>
        public static void ParseStringEndDigit(string str, out string baseStr, out int digitNum, out int value)
        {
            baseStr = str;
            digitNum = 0;
            value = 0;
            for (int i = 0; i < str.Length; ++i)
            {
                string temp = str.Substring(str.Length - i - 1);
                int n;
                // The digit check rejects suffixes that TryParse would still accept, such as a
                // leading sign or whitespace. A run too long for an int fails TryParse and keeps
                // the last shorter suffix.
                bool isNum = Int32.TryParse(temp, out n) && Char.IsDigit(temp[0]);
                //  数値以外に到達したら
                if (!isNum)
                {
                    break;
                }
                // 数値が続く限り
                else
                {
                    digitNum = temp.Length;
                    baseStr = str.Substring(0, str.Length - digitNum);
                    value = n;
                }
            }
        }

        /// <summary>
        /// 基準名称に数値を（桁数を指定して)加算し文字列にしたものを返す。
        /// </summary>
        public string MakeNameByPattern(string baseName, int digitNum, int no, int length)
        {
            string pattern = string.Format("D{0}", digitNum);
            string num = no.ToString(pattern);
            return CutString(baseName + num, length);
        }

        /// <summary>
        /// 文字列をlengthの長さで切り取る
        /// </summary>
        protected static string CutString(string str, int length)
        {
            string temp;
            if (str.Length > length)
            {
                temp = str.Substring(0, length);
            }
            else
            {
                temp = str;
            }
            return temp;
        }

        #endregion
    }
}

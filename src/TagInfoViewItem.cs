/*
 * Wraps one TagInfo for display and reads its channel number, tag number, comment and variable
 * name from it on every get, so the values shown follow the wrapped object. ChannelNo uses the
 * shared TagInfoUtility.ChannelNoConvertor when one is set, so its text is whatever that delegate
 * returns.
 */
using System;
using System.ComponentModel;
using MelviRix.Data.Core;

namespace MelviRix.Math {
    public class TagInfoViewItem : INotifyPropertyChanged {
        public TagInfo Tag { get; set; }

        public string ChannelNo { 
            get {
                string channelNo = "";
                if (this.Tag != null) {
                    // If no convertor is set, the raw channel number is used; if Tag is null, the
                    // result stays the empty string.
                    if (TagInfoUtility.ChannelNoConvertor != null) {
                        channelNo = TagInfoUtility.ChannelNoConvertor(this.Tag);
                    } else {
                        channelNo = this.Tag.channelInfo.no.ToString();
                    }
                }

                return channelNo;
            } 
        }

        public string TagNo { 
            get { 
                return this.Tag.tagNo; 
            } 
        }

        public string TagComment { 
            get { 
                return this.Tag.tagComment; 
            } 
        }

        public string VariableNo {
            get {
                string result = "";
                int channelNo = this.Tag.channelInfo.no;
                // Channels with the calculus bit set become "A" plus the number with that bit
                // cleared, so calculus|5 gives "A5". Others become "C" plus the full number, so 5
                // gives "C5".
                if ((channelNo & (int)MathChValueType.calculus) > 0) {
                    result = string.Format("A{0}", channelNo & ~(int)MathChValueType.calculus);
                } else {
                    result = string.Format("C{0}", channelNo);
                }
                return result;
            }
        }

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name) {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
        #endregion

        public TagInfoViewItem(TagInfo tag) {
            this.Tag = tag;
        }
    }
}

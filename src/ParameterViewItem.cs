using System;
using System.ComponentModel;
using System.Security.Cryptography;
using System.Runtime.Serialization.Json;

using MelviRix.Log;
using MelviRix.Data.Core;

namespace MelviRix.Math
{
    /// <summary>
    /// Parameter view item
    /// </summary>
    public class ParameterViewItem : INotifyPropertyChanged
    {
        /// <summary>
        /// Parameter data
        /// </summary>
        public Parameter Value { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="value">Parameter data</param>
        public ParameterViewItem(Parameter value) {
            // The view item keeps a reference to the given Parameter, so edits made through the
            // grid change that object directly.
            Value = value;
        }

        /// <summary>
        /// Event for interface INotifyPropertyChanged
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Send notify of property changed
        /// </summary>
        /// <param name="PropertyName">name of changed property</param>
        public void Changed(string PropertyName) {
            // With no subscriber the event is null, so it is checked before raising; the event
            // never fires on its own because Value has no setter logic.
            if (PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs(PropertyName));
            }
        }
    }
}

using System;
using System.ComponentModel;
using System.Security.Cryptography;
using System.Runtime.Serialization.Json;

using MelviRix.Log;
using MelviRix.Data.Core;

namespace MelviRix.Math
{
    /// <summary>
    /// Variable view item
    /// </summary>
    public class VariableViewItem : INotifyPropertyChanged
    {
        /// <summary>
        /// Variable data
        /// </summary>
        public Variable Value { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="value">Variqble data</param>
        public VariableViewItem(Variable value) {
            // The item wraps the given Variable by reference, so the constant grid shows and edits
            // the same object that was passed to Setup.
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
            // Raised only when a caller asks, because Value is a plain auto property with no
            // notice of its own.
            if (PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs(PropertyName));
            }
        }
    }
}

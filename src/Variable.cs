using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace MelviRix.Math
{
    /// <summary>
    /// Variable data
    /// </summary>
    [DataContract]
    public class Variable : INotifyPropertyChanged
    {
        /// <summary>
        /// Name of variable
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Value bound to the name
        /// </summary>
        [DataMember]
        public double Value { get; set; }

        /// <summary>
        /// Comment
        /// </summary>
        [DataMember]
        public string Comment { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">Name</param>
        /// <param name="value">Value</param>
        /// <param name="comment">Comment, default value is empty</param>
        public Variable(string name, double value, string comment = "")
        {
            // These properties raise no change notice by themselves; callers who change them and
            // need the view to update must call Changed with the property name.
            Name = name;
            Value = value;
            Comment = comment;
        }

        /// <summary>
        /// Event for interface INotifyPropertyChanged
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Send notify of property changed
        /// </summary>
        /// <param name="PropertyName">name of changed property</param>
        public void Changed(string PropertyName)
        {
            // Nothing in this class calls Changed, so bound views only see new values when outside
            // code raises the event.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(PropertyName));
            }
        }
    }
}

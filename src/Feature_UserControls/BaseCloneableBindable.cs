using System;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;

namespace ClockSource.Feature_UserControls
{
    /// <summary>
    /// A bindable class that impliments ICloneable so that we can do a DeepCopy
    /// using Clone().
    /// </summary>
    
        [Serializable]
        public class BaseCloneableBindable : INotifyPropertyChanged, ICloneable
        {
            /// <summary>
            /// Keeps subscribers out of binary serialization. Clone uses XmlSerializer, which does
            /// not copy events either.
            /// </summary>
            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// A function to call our event handler and display the change when a variable
            /// has changed.
            /// </summary>
            public void OnPropertyChanged(string propertyName)
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }

            /// <summary>
            /// This method is called when a class is cloned.  When the class is cloned it is
            /// serialized and put into memory, then deserialized into a new class, so we can
            /// copy the values.
            /// </summary>
            public object Clone()
            {
                // The copy holds only what XmlSerializer writes: public read/write properties and
                // public fields. The runtime type needs a public parameterless constructor, and
                // the copy starts with no PropertyChanged subscribers.
                XmlSerializer xs = new XmlSerializer(GetType());
                using (MemoryStream memStream = new MemoryStream())
                {
                    xs.Serialize(memStream, this);
                    // Rewind so Deserialize reads what was just written from the start.
                    memStream.Position = 0;
                    return xs.Deserialize(memStream);
                }
            }
        }

    
}

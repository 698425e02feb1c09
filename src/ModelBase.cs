/*
 * Base for editor models that report property changes through INotifyPropertyChanged and track
 * whether there are unsaved edits. Subclasses store values through SetProperty, which assigns the
 * value, raises PropertyChanged for the calling property, and can also set IsModified.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace Editor.Models
{
    [DataContract]
    public abstract class ModelBase : INotifyPropertyChanged
    {
        #region Fields

        private bool isModified;

        #endregion

        #region Constructors

        protected ModelBase()
        {
        }

        protected ModelBase(ModelBase model)
        {
            isModified = model.isModified;
        }

        #endregion

        #region Properties

        public bool IsModified
        {
            get { return isModified; }
            set { SetProperty(ref isModified, value, false); }
        }

        #endregion

        #region Methods

        protected bool SetProperty<T>(ref T currentValue, T newValue, bool setModified, [CallerMemberName]string propertyName = null)
        {
            // Uses object.Equals, so equal strings or equal boxed values count as unchanged: there
            // is no assignment, no event, and the result is false.
            if (Equals(currentValue, newValue))
            {
                return false;
            }

            currentValue = newValue;
            RaisePropertyChanged(propertyName);

            // This runs after the property's own event. On a first edit, listeners see
            // PropertyChanged("Text") and then PropertyChanged("IsModified"). Later edits raise
            // only the first event, because IsModified is already true.
            if (setModified)
            {
                IsModified = true;
            }

            return true;
        }

        protected void RaisePropertyChanged([CallerMemberName]string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}

using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace GarriNix.Classes
{
    /// <summary>
    /// Base of the view models and models: raises PropertyChanged when a property's value changes.
    /// </summary>
    public class BindableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string name = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            return true;
        }
    }
}

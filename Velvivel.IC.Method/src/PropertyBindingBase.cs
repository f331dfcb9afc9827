using System.ComponentModel;

namespace Velvivel.IC.Method
{
    /// <summary>
    /// Base of the method's bindable data classes: setters call RaisePropertyChanged with the name of
    /// the property that changed, and bound views refresh on PropertyChanged.
    /// </summary>
    public class PropertyBindingBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

using System.ComponentModel;

namespace evlalin.mobile
{
    /// <summary>
    /// Base of the page models: raises PropertyChanged so that bound views follow the model.
    /// </summary>
    public class BaseModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

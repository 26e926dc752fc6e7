/*
 * Wraps a single country value in a property that raises PropertyChanged with the name "Country"
 * on every assignment, even one that stores the value it already holds.
 */
using System.ComponentModel;

namespace evlalin
{
    public class vCountry : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    
        /// <summary>
        /// Maps to country.Country
        /// </summary>
        private string m_Country;
        public string Country
        {
            get
            {
                return m_Country;
            }
            set
            {
                // The field is written before the notification, so handlers read the new value.
                m_Country = value;
                OnPropertyChanged("Country");
            }
        }
    }
}

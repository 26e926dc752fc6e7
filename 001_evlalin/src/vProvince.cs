/*
 * Pairs a Province string with a Country string and raises PropertyChanged with the matching name
 * whenever either is assigned, even when the new value equals the old one.
 */
using System.Runtime.CompilerServices;
using System.ComponentModel;

namespace evlalin
{
    public class vProvince : INotifyPropertyChanged
    {
         private string m_Province = default(string);
        private string m_Country = default(string);
         
        
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        
        public string Province
        {
            get { return m_Province; }
            set
            {
                // Province and Country are independent, so changing Country leaves Province as it
                // was.
                m_Province = value;
                OnPropertyChanged("Province");
            }
        }
        
        
        public string Country
        {
            get { return m_Country; }
            set
            {
                m_Country = value;
                OnPropertyChanged("Country");
            }
        }
    }
}

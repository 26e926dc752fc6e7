/*
 * Carries one software entry, its numeric IDs and its long and short names, as four notifying
 * properties; each setter stores the value and then raises PropertyChanged with the property's
 * name, without comparing it to the old value.
 */
using Microsoft.WindowsAzure.Storage.Table;
using System.ComponentModel;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace evlalin {
    public class vSlaSoftware : INotifyPropertyChanged {
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Raises the event only when someone has subscribed, so assignments on an unobserved
		/// object are silent.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName) {
			if (PropertyChanged != null) {
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		int m_SlaID;
		public int SlaID {
			get { return m_SlaID;  }
			set {
				m_SlaID = value;
				OnPropertyChanged("SlaID");
			}
		}
		
		int m_SoftwareID;
		public int SoftwareID {
			get { return m_SoftwareID;  }
			set {
				m_SoftwareID = value;
				OnPropertyChanged("SoftwareID");
			}
		}
		
		string m_SoftwareName;
		public string SoftwareName {
			get { return m_SoftwareName;  }
			set {
				m_SoftwareName = value;
				OnPropertyChanged("SoftwareName");
			}
		}
		
		string m_SoftwareShortName;
		public string SoftwareShortName {
			get { return m_SoftwareShortName;  }
			set {
				m_SoftwareShortName = value;
				OnPropertyChanged("SoftwareShortName");
			}
		}
	}
}

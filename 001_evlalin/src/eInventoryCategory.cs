/*
 * Holds an inventory category keyed by InventoryCategoryID, with a name and a code; each setter
 * stores its value and then raises PropertyChanged under the property's name.
 */
using System.ComponentModel;

namespace evlalin
{
	public class eInventoryCategory : INotifyPropertyChanged
	{		
		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null) {
				PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#region Data
		private int m_InventoryCategoryID;
		private string m_Name;
		private string m_Code;

		#endregion

		#region Public Properties

		[PrimaryKeyAttribute]
		public int InventoryCategoryID {
			get { return m_InventoryCategoryID; }
			set { m_InventoryCategoryID = value; OnPropertyChanged("InventoryCategoryID"); }
		}
		
		public string Name {
			get { return m_Name; }
			set { m_Name = value; OnPropertyChanged("Name"); }
		}
		
		public string Code {
			get { return m_Code; }
			set { m_Code = value; OnPropertyChanged("Code"); }
		}

		#endregion
		/// <summary>
		/// Starts Name and Code as empty strings rather than null; the setters raise
		/// PropertyChanged here too, but no handler can be attached during construction, and later
		/// assignments may still store null.
		/// </summary>
		public eInventoryCategory()
		{
			Name = string.Empty;
			Code = string.Empty;
		}
	}

}

/*
 * Holds one pairing of a Field name and a Value, both marked with PrimaryKeyAttribute; setters
 * store the value and then raise PropertyChanged with the property name.
 */
using System.ComponentModel;

namespace evlalin
{
	public class eItemBlacklist : INotifyPropertyChanged
	{		
		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null) {
				PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#region Data
		private string m_Field;
		private string m_Value;

		#endregion

		#region Public Properties

		
		[PrimaryKeyAttribute]
		public string Field {
			get { return m_Field; }
			set { m_Field = value; OnPropertyChanged("Field"); }
		}
		
		[PrimaryKeyAttribute]
		public string Value {
			get { return m_Value; }
			set { m_Value = value; OnPropertyChanged("Value"); }
		}

		#endregion
		/// <summary>
		/// Both key-marked strings start empty, so a fresh instance has empty key values until the
		/// caller sets them.
		/// </summary>
		public eItemBlacklist()
		{
			Field = string.Empty;
			Value = string.Empty;
		}
	}

}

/*
 * Holds one eco fee: a PrimaryKey-tagged id plus a name and a French name in separate strings.
 * Setters store and raise PropertyChanged, and the constructor sets both names to empty strings so
 * neither starts null.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	public class eEcoFee : INotifyPropertyChanged
    {
	
		private int m_EcoFeeID;
		[PrimaryKey()]
		public int EcoFeeID
		{
			 get { return m_EcoFeeID; }
			 set
			 {
					 m_EcoFeeID = value;
					 OnPropertyChanged("EcoFeeID");
			 }
		}
	
		private string m_EcoFeeName;
		public string EcoFeeName
		{
			 get { return m_EcoFeeName; }
			 set
			 {
					 m_EcoFeeName = value;
					 OnPropertyChanged("EcoFeeName");
			 }
		}
	
		/// <summary>
		/// Nothing ties it to EcoFeeName, so updating one leaves the other unchanged.
		/// </summary>
		private string m_EcoFeeFrenchName;
		public string EcoFeeFrenchName
		{
			 get { return m_EcoFeeFrenchName; }
			 set
			 {
					 m_EcoFeeFrenchName = value;
					 OnPropertyChanged("EcoFeeFrenchName");
			 }
		}
	
	
		public eEcoFee()
		{
			 EcoFeeName = String.Empty;
			 EcoFeeFrenchName = String.Empty;
		}
	
		
		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(string propertyName)
		{
			 if (PropertyChanged != null)
			 {
					 PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			 }
		}
	}
}

/*
 * Holds one flag row, a PrimaryKey-tagged DebugID and an IsDebug switch, each raising
 * PropertyChanged on every assignment. A fresh object has id zero and IsDebug false.
 */
using System.ComponentModel;

namespace evlalin
{
	public class eDebug : INotifyPropertyChanged
    {
	
		private int m_DebugID;
		[PrimaryKey()]
		public int DebugID
		{
			 get { return m_DebugID; }
			 set
			 {
					 m_DebugID = value;
					 OnPropertyChanged("DebugID");
			 }
		}
	
		private bool m_IsDebug;
		public bool IsDebug
		{
			 get { return m_IsDebug; }
			 set
			 {
					 m_IsDebug = value;
					 OnPropertyChanged("IsDebug");
			 }
		}
	
	
		public eDebug()
		{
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

/*
 * Holds one stored query: a PrimaryKey-tagged id, a description and the SQL text as a string.
 * Setters store and raise PropertyChanged; the constructor empties both strings.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	public class eDataQuery : INotifyPropertyChanged
    {
	
		private int m_DataQueryID;
		[PrimaryKey()]
		public int DataQueryID
		{
			 get { return m_DataQueryID; }
			 set
			 {
					 m_DataQueryID = value;
					 OnPropertyChanged("DataQueryID");
			 }
		}
	
		private string m_QueryDesc;
		public string QueryDesc
		{
			 get { return m_QueryDesc; }
			 set
			 {
					 m_QueryDesc = value;
					 OnPropertyChanged("QueryDesc");
			 }
		}
	
		/// <summary>
		/// Kept as raw text; this class neither checks nor runs it, so it can hold any string,
		/// including an empty one.
		/// </summary>
		private string m_SqlText;
		public string SqlText
		{
			 get { return m_SqlText; }
			 set
			 {
					 m_SqlText = value;
					 OnPropertyChanged("SqlText");
			 }
		}
	
	
		public eDataQuery()
		{
			 QueryDesc = String.Empty;
			 SqlText = String.Empty;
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

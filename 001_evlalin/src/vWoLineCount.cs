/*
 * Holds a work-order id with a count of lines, raising PropertyChanged each time either is set.
 */
using System.ComponentModel;
using System.Data.SqlClient;
using System.Data.Odbc; 

namespace evlalin
{
	public class vWoLineCount : INotifyPropertyChanged
	{

		#region builder
		private int m_WorkOrderID;
		private int m_NumOfLines;
		#endregion

		#region events
		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
		#endregion

		#region public properties
		public int WorkOrderID { get { return m_WorkOrderID; } set { m_WorkOrderID = value; OnPropertyChanged("WorkOrderID"); } }
		/// <summary>
		/// NumOfLines is stored unchecked and is not counted here, so it may be zero or negative.
		/// </summary>
		public int NumOfLines { get { return m_NumOfLines; } set { m_NumOfLines = value; OnPropertyChanged("NumOfLines"); } }
		#endregion

	}
}

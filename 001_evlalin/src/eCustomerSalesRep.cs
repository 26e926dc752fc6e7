/*
 * Links a UserID to a customer at a given LineNumber, with CustomerID and LineNumber carrying the
 * PrimaryKey attribute. Setters store the value and raise PropertyChanged, and with an empty
 * constructor all three ints start at zero.
 */
using System.ComponentModel;

namespace evlalin
{
	public class eCustomerSalesRep : INotifyPropertyChanged
    {
	
		private int m_CustomerID;
		[PrimaryKey()]
		public int CustomerID
		{
			 get { return m_CustomerID; }
			 set
			 {
					 m_CustomerID = value;
					 OnPropertyChanged("CustomerID");
			 }
		}
	
		private int m_LineNumber;
		[PrimaryKey()]
		public int LineNumber
		{
			 get { return m_LineNumber; }
			 set
			 {
					 m_LineNumber = value;
					 OnPropertyChanged("LineNumber");
			 }
		}
	
		private int m_UserID;
		public int UserID
		{
			 get { return m_UserID; }
			 set
			 {
					 m_UserID = value;
					 OnPropertyChanged("UserID");
			 }
		}
	
	
		public eCustomerSalesRep()
		{
		}
	
		
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Does nothing when no handler is attached, so setting properties before anyone subscribes
		/// is harmless.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			 if (PropertyChanged != null)
			 {
					 PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			 }
		}
	}
	
}

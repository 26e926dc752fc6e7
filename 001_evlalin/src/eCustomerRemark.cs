/*
 * Records one remark against a customer, holding a user id, an optional time, the remark text, a
 * remark type and a colour number, keyed by the PrimaryKey-tagged CustomerID and CustomerRemarkID.
 * Each setter stores the value and raises PropertyChanged with the property's name; the
 * constructor sets Content and RemarkType to empty strings.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	public class eCustomerRemark : INotifyPropertyChanged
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
	
		private int m_CustomerRemarkID;
		[PrimaryKey()]
		public int CustomerRemarkID
		{
			 get { return m_CustomerRemarkID; }
			 set
			 {
					 m_CustomerRemarkID = value;
					 OnPropertyChanged("CustomerRemarkID");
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
	
		/// <summary>
		/// Nullable, so a new remark has no time at all rather than DateTime.MinValue; readers
		/// should check HasValue before using it.
		/// </summary>
		private DateTime? m_Time;
		public DateTime? Time
		{
			 get { return m_Time; }
			 set
			 {
					 m_Time = value;
					 OnPropertyChanged("Time");
			 }
		}
	
		private string m_Content;
		public string Content
		{
			 get { return m_Content; }
			 set
			 {
					 m_Content = value;
					 OnPropertyChanged("Content");
			 }
		}
	
		private string m_RemarkType;
		public string RemarkType
		{
			 get { return m_RemarkType; }
			 set
			 {
					 m_RemarkType = value;
					 OnPropertyChanged("RemarkType");
			 }
		}
	
		/// <summary>
		/// Stored as a plain int that this class does not interpret; it starts at zero.
		/// </summary>
		private int m_DisplayColor;
		public int DisplayColor
		{
			 get { return m_DisplayColor; }
			 set
			 {
					 m_DisplayColor = value;
					 OnPropertyChanged("DisplayColor");
			 }
		}
	
	
		public eCustomerRemark()
		{
			 Content = String.Empty;
			 RemarkType = String.Empty;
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

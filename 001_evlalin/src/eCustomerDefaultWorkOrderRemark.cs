/*
 * Keeps one standing work-order remark for a customer as a bindable record whose setters store the
 * value and then raise PropertyChanged naming the property. CustomerID and RemarkNumber carry the
 * PrimaryKey attribute and start at zero, the two flags start false, and the constructor sets the
 * three text fields to empty strings.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	public class eCustomerDefaultWorkOrderRemark : INotifyPropertyChanged
    {
	
		private int m_CustomerID;
		/// <summary>
		/// Tagged PrimaryKey together with RemarkNumber; a fresh object has both at zero until the
		/// caller sets them.
		/// </summary>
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
	
		private int m_RemarkNumber;
		[PrimaryKey()]
		public int RemarkNumber
		{
			 get { return m_RemarkNumber; }
			 set
			 {
					 m_RemarkNumber = value;
					 OnPropertyChanged("RemarkNumber");
			 }
		}
	
		private string m_Description;
		public string Description
		{
			 get { return m_Description; }
			 set
			 {
					 m_Description = value;
					 OnPropertyChanged("Description");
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
	
		private bool m_ManagerReviewRequested;
		public bool ManagerReviewRequested
		{
			 get { return m_ManagerReviewRequested; }
			 // The setter raises the event even when the new value equals the old one, so
			 // assigning false to a false flag still notifies listeners.
			 set
			 {
					 m_ManagerReviewRequested = value;
					 OnPropertyChanged("ManagerReviewRequested");
			 }
		}
	
		private bool m_IsImportant;
		public bool IsImportant
		{
			 get { return m_IsImportant; }
			 set
			 {
					 m_IsImportant = value;
					 OnPropertyChanged("IsImportant");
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
	
	
		public eCustomerDefaultWorkOrderRemark()
		{
			 Description = String.Empty;
			 RemarkType = String.Empty;
			 Content = String.Empty;
		}
	
		
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Virtual so a subclass can add work on each change; an override that skips the base call
		/// stops the event from reaching any listener.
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

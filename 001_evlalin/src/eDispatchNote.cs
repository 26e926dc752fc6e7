/*
 * Holds one dispatch note: status, description and content text, a user id, a double priority, a
 * colour number, a condition text, a visibility string and an associated account number. Setters
 * store the value and raise PropertyChanged with the property's name; the constructor empties all
 * six strings, leaving the numbers at zero.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	public class eDispatchNote : INotifyPropertyChanged
    {
	
		/// <summary>
		/// eDispatchNoteCondition also has a DispatchNoteID key property, so its rows can name a
		/// note by this value.
		/// </summary>
		private int m_DispatchNoteID;
		[PrimaryKey()]
		public int DispatchNoteID
		{
			 get { return m_DispatchNoteID; }
			 set
			 {
					 m_DispatchNoteID = value;
					 OnPropertyChanged("DispatchNoteID");
			 }
		}
	
		private string m_Status;
		public string Status
		{
			 get { return m_Status; }
			 set
			 {
					 m_Status = value;
					 OnPropertyChanged("Status");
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
		/// A double rather than an int, so a priority such as 1.5 can sit between whole values; it
		/// starts at 0.
		/// </summary>
		private double m_OrderPriority;
		public double OrderPriority
		{
			 get { return m_OrderPriority; }
			 set
			 {
					 m_OrderPriority = value;
					 OnPropertyChanged("OrderPriority");
			 }
		}
	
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
	
		/// <summary>
		/// A single string held beside any eDispatchNoteCondition rows; this class neither parses
		/// it nor relates the two.
		/// </summary>
		private string m_ConditionText;
		public string ConditionText
		{
			 get { return m_ConditionText; }
			 set
			 {
					 m_ConditionText = value;
					 OnPropertyChanged("ConditionText");
			 }
		}
	
		private string m_Visibility;
		public string Visibility
		{
			 get { return m_Visibility; }
			 set
			 {
					 m_Visibility = value;
					 OnPropertyChanged("Visibility");
			 }
		}
	
		private string m_AssociatedAccountNumber;
		public string AssociatedAccountNumber
		{
			 get { return m_AssociatedAccountNumber; }
			 set
			 {
					 m_AssociatedAccountNumber = value;
					 OnPropertyChanged("AssociatedAccountNumber");
			 }
		}
	
	
		public eDispatchNote()
		{
			 Status = String.Empty;
			 Description = String.Empty;
			 Content = String.Empty;
			 ConditionText = String.Empty;
			 Visibility = String.Empty;
			 AssociatedAccountNumber = String.Empty;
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

/*
 * Stores one term of a dispatch note condition, keyed by three PrimaryKey-tagged ints:
 * DispatchNoteID, ClauseNumber and TermNumber. Each term holds a property name, a comparison
 * string and three value slots: an int, a string and a nullable DateTime. Setters store and raise
 * PropertyChanged; the constructor empties the three strings.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	public class eDispatchNoteCondition : INotifyPropertyChanged
    {
	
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
	
		private int m_ClauseNumber;
		[PrimaryKey()]
		public int ClauseNumber
		{
			 get { return m_ClauseNumber; }
			 set
			 {
					 m_ClauseNumber = value;
					 OnPropertyChanged("ClauseNumber");
			 }
		}
	
		private int m_TermNumber;
		[PrimaryKey()]
		public int TermNumber
		{
			 get { return m_TermNumber; }
			 set
			 {
					 m_TermNumber = value;
					 OnPropertyChanged("TermNumber");
			 }
		}
	
		private string m_Property;
		public string Property
		{
			 get { return m_Property; }
			 set
			 {
					 m_Property = value;
					 OnPropertyChanged("Property");
			 }
		}
	
		private string m_Comparison;
		public string Comparison
		{
			 get { return m_Comparison; }
			 set
			 {
					 m_Comparison = value;
					 OnPropertyChanged("Comparison");
			 }
		}
	
		/// <summary>
		/// All three value slots exist at once and this class does not say which one a term uses,
		/// so a fresh term has IntegerValue 0, StringValue empty and DateTimeValue null together.
		/// </summary>
		private int m_IntegerValue;
		public int IntegerValue
		{
			 get { return m_IntegerValue; }
			 set
			 {
					 m_IntegerValue = value;
					 OnPropertyChanged("IntegerValue");
			 }
		}
	
		private string m_StringValue;
		public string StringValue
		{
			 get { return m_StringValue; }
			 set
			 {
					 m_StringValue = value;
					 OnPropertyChanged("StringValue");
			 }
		}
	
		private DateTime? m_DateTimeValue;
		public DateTime? DateTimeValue
		{
			 get { return m_DateTimeValue; }
			 set
			 {
					 m_DateTimeValue = value;
					 OnPropertyChanged("DateTimeValue");
			 }
		}
	
	
		public eDispatchNoteCondition()
		{
			 Property = String.Empty;
			 Comparison = String.Empty;
			 StringValue = String.Empty;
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

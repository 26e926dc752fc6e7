/*
 * Holds one numbered condition line, keyed by FlexReportID and LineNumber (both tagged
 * PrimaryKey), with four strings for field, requirement, condition and value. Each setter raises
 * PropertyChanged with its property's name.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	public class eFlexReportCondition: INotifyPropertyChanged
	{
		private int m_FlexReportID; 
		private int m_LineNumber; 
		private string m_Field; 
		private string m_Requirement; 
		private string m_Condition; 
		private string m_Value; 

		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		[PrimaryKey()]
		public int FlexReportID
		{
			get
			{
				return m_FlexReportID;
			}
			set
			{
				m_FlexReportID = value;
				OnPropertyChanged("FlexReportID");
			}
		}
		[PrimaryKey()]
		public int LineNumber
		{
			get
			{
				return m_LineNumber;
			}
			set
			{
				m_LineNumber = value;
				OnPropertyChanged("LineNumber");
			}
		}
		public string Field
		{
			get
			{
				return m_Field;
			}
			set
			{
				m_Field = value;
				OnPropertyChanged("Field");
			}
		}
		public string Requirement
		{
			get
			{
				return m_Requirement;
			}
			set
			{
				m_Requirement = value;
				OnPropertyChanged("Requirement");
			}
		}
		public string Condition
		{
			get
			{
				return m_Condition;
			}
			set
			{
				m_Condition = value;
				OnPropertyChanged("Condition");
			}
		}
		/// <summary>
		/// Stored as text. This class does no parsing or checking, so numbers or dates are held
		/// exactly as the caller wrote them.
		/// </summary>
		public string Value
		{
			get
			{
				return m_Value;
			}
			set
			{
				m_Value = value;
				OnPropertyChanged("Value");
			}
		}

		/// <summary>
		/// All four strings start empty, so an unfilled line holds "" in each rather than null, and
		/// both key numbers hold 0.
		/// </summary>
		public eFlexReportCondition()
		{
			Field = String.Empty;
			Requirement = String.Empty;
			Condition = String.Empty;
			Value = String.Empty;
		}
	}
}

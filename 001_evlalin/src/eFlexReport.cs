/*
 * Holds one report definition: a title, a description, two mode strings, seven column strings
 * Column0 to Column6, a GroupBySplit int, seven OrderByColumn flags numbered like the columns, and
 * three more flags. Each setter stores its value and raises PropertyChanged with its own name.
 * Nothing in the code ties a column to its flag, so setting Column3 leaves OrderByColumn3
 * unchanged.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	public class eFlexReport: INotifyPropertyChanged
	{
		private int m_FlexReportID; 
		private string m_Title; 
		private string m_Description; 
		/// <summary>
		/// DateTranspositionMode and StatusCondition are free strings. This class checks them
		/// against no allowed set, so any text, including an empty one, is kept.
		/// </summary>
		private string m_DateTranspositionMode; 
		private string m_StatusCondition; 
		/// <summary>
		/// The seven columns are separate fields, not an array. An eighth column would need a new
		/// field, a property, an OrderByColumn flag and a constructor line.
		/// </summary>
		private string m_Column0; 
		private string m_Column1; 
		private string m_Column2; 
		private string m_Column3; 
		private string m_Column4; 
		private string m_Column5; 
		private string m_Column6; 
		private int m_GroupBySplit; 
		private bool m_OrderByColumn0; 
		private bool m_OrderByColumn1; 
		private bool m_OrderByColumn2; 
		private bool m_OrderByColumn3; 
		private bool m_OrderByColumn4; 
		private bool m_OrderByColumn5; 
		private bool m_OrderByColumn6; 
		private bool m_Detail; 
		private bool m_SalesHeader; 
		private bool m_LanesHeader; 

		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Each call builds a new PropertyChangedEventArgs, so a run of assignments creates one
		/// object per set while handlers are attached.
		/// </summary>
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
		public string Title
		{
			get
			{
				return m_Title;
			}
			set
			{
				m_Title = value;
				OnPropertyChanged("Title");
			}
		}
		public string Description
		{
			get
			{
				return m_Description;
			}
			set
			{
				m_Description = value;
				OnPropertyChanged("Description");
			}
		}
		public string DateTranspositionMode
		{
			get
			{
				return m_DateTranspositionMode;
			}
			set
			{
				m_DateTranspositionMode = value;
				OnPropertyChanged("DateTranspositionMode");
			}
		}
		public string StatusCondition
		{
			get
			{
				return m_StatusCondition;
			}
			set
			{
				m_StatusCondition = value;
				OnPropertyChanged("StatusCondition");
			}
		}
		public string Column0
		{
			get
			{
				return m_Column0;
			}
			set
			{
				m_Column0 = value;
				OnPropertyChanged("Column0");
			}
		}
		public string Column1
		{
			get
			{
				return m_Column1;
			}
			set
			{
				m_Column1 = value;
				OnPropertyChanged("Column1");
			}
		}
		public string Column2
		{
			get
			{
				return m_Column2;
			}
			set
			{
				m_Column2 = value;
				OnPropertyChanged("Column2");
			}
		}
		public string Column3
		{
			get
			{
				return m_Column3;
			}
			set
			{
				m_Column3 = value;
				OnPropertyChanged("Column3");
			}
		}
		public string Column4
		{
			get
			{
				return m_Column4;
			}
			set
			{
				m_Column4 = value;
				OnPropertyChanged("Column4");
			}
		}
		public string Column5
		{
			get
			{
				return m_Column5;
			}
			set
			{
				m_Column5 = value;
				OnPropertyChanged("Column5");
			}
		}
		public string Column6
		{
			get
			{
				return m_Column6;
			}
			set
			{
				m_Column6 = value;
				OnPropertyChanged("Column6");
			}
		}
		/// <summary>
		/// Any int is accepted here, including a negative value or one above the seven columns'
		/// highest index of 6. A new instance holds 0.
		/// </summary>
		public int GroupBySplit
		{
			get
			{
				return m_GroupBySplit;
			}
			set
			{
				m_GroupBySplit = value;
				OnPropertyChanged("GroupBySplit");
			}
		}
		/// <summary>
		/// All seven OrderByColumn flags start false, and each raises its own event, so setting all
		/// seven raises seven events.
		/// </summary>
		public bool OrderByColumn0
		{
			get
			{
				return m_OrderByColumn0;
			}
			set
			{
				m_OrderByColumn0 = value;
				OnPropertyChanged("OrderByColumn0");
			}
		}
		public bool OrderByColumn1
		{
			get
			{
				return m_OrderByColumn1;
			}
			set
			{
				m_OrderByColumn1 = value;
				OnPropertyChanged("OrderByColumn1");
			}
		}
		public bool OrderByColumn2
		{
			get
			{
				return m_OrderByColumn2;
			}
			set
			{
				m_OrderByColumn2 = value;
				OnPropertyChanged("OrderByColumn2");
			}
		}
		public bool OrderByColumn3
		{
			get
			{
				return m_OrderByColumn3;
			}
			set
			{
				m_OrderByColumn3 = value;
				OnPropertyChanged("OrderByColumn3");
			}
		}
		public bool OrderByColumn4
		{
			get
			{
				return m_OrderByColumn4;
			}
			set
			{
				m_OrderByColumn4 = value;
				OnPropertyChanged("OrderByColumn4");
			}
		}
		public bool OrderByColumn5
		{
			get
			{
				return m_OrderByColumn5;
			}
			set
			{
				m_OrderByColumn5 = value;
				OnPropertyChanged("OrderByColumn5");
			}
		}
		public bool OrderByColumn6
		{
			get
			{
				return m_OrderByColumn6;
			}
			set
			{
				m_OrderByColumn6 = value;
				OnPropertyChanged("OrderByColumn6");
			}
		}
		public bool Detail
		{
			get
			{
				return m_Detail;
			}
			set
			{
				m_Detail = value;
				OnPropertyChanged("Detail");
			}
		}
		public bool SalesHeader
		{
			get
			{
				return m_SalesHeader;
			}
			set
			{
				m_SalesHeader = value;
				OnPropertyChanged("SalesHeader");
			}
		}
		/// <summary>
		/// Detail, SalesHeader and LanesHeader are independent flags. Nothing here stops more than
		/// one of them from being true at once.
		/// </summary>
		public bool LanesHeader
		{
			get
			{
				return m_LanesHeader;
			}
			set
			{
				m_LanesHeader = value;
				OnPropertyChanged("LanesHeader");
			}
		}

		/// <summary>
		/// Every string, including all seven columns, starts empty rather than null, so reading a
		/// ColumnN gives "" until it is assigned. GroupBySplit stays 0 and every bool stays false.
		/// </summary>
		public eFlexReport()
		{
			Title = String.Empty;
			Description = String.Empty;
			DateTranspositionMode = String.Empty;
			StatusCondition = String.Empty;
			Column0 = String.Empty;
			Column1 = String.Empty;
			Column2 = String.Empty;
			Column3 = String.Empty;
			Column4 = String.Empty;
			Column5 = String.Empty;
			Column6 = String.Empty;
		}
	}
}

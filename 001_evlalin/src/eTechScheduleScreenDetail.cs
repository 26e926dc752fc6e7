/*
 * Describes one entry on a schedule screen: a grid position with spans, font and colour strings, a
 * name, a query string and a round-robin flag, keyed by screen ID plus detail ID. Every setter
 * stores its value and raises PropertyChanged with the property's name.
 */
using System.ComponentModel;

namespace evlalin
{
	public class eTechScheduleScreenDetail : INotifyPropertyChanged
	{
		/// <summary>
		/// Gives the five string properties empty defaults; the int and bool properties keep 0 and
		/// false.
		/// </summary>
		public eTechScheduleScreenDetail()
		{
			FontName = string.Empty;
			DetailName = string.Empty;
			Background = string.Empty;
			Foreground = string.Empty;
			Query = string.Empty;
		}
		
		private int m_TechScheduleScreenID;
		/// <summary>
		/// Same name and type as the key of eTechScheduleScreen; together with DetailID it forms
		/// the pair marked PrimaryKey here.
		/// </summary>
		[PrimaryKey]
		public int TechScheduleScreenID
		{
			get
			{
				return m_TechScheduleScreenID;
			}
			set
			{
				m_TechScheduleScreenID = value;
				OnPropertyChanged("TechScheduleScreenID");
			}
		}
		
		private int m_DetailID;
		[PrimaryKey]
		public int DetailID
		{
			get
			{
				return m_DetailID;
			}
			set
			{
				m_DetailID = value;
				OnPropertyChanged("DetailID");
			}
		}
		
		/// <summary>
		/// Column and Row are plain ints with no check against the screen's Columns and Rows, and
		/// the span properties default to 0, which is stored as is.
		/// </summary>
		private int m_Column;
		public int Column
		{
			get
			{
				return m_Column;
			}
			set
			{
				m_Column = value;
				OnPropertyChanged("Column");
			}
		}
		
		private int m_Row;
		public int Row
		{
			get
			{
				return m_Row;
			}
			set
			{
				m_Row = value;
				OnPropertyChanged("Row");
			}
		}
		
		private int m_ColumnSpan;
		public int ColumnSpan
		{
			get
			{
				return m_ColumnSpan;
			}
			set
			{
				m_ColumnSpan = value;
				OnPropertyChanged("ColumnSpan");
			}
		}
		
		private int m_RowSpan;
		public int RowSpan
		{
			get
			{
				return m_RowSpan;
			}
			set
			{
				m_RowSpan = value;
				OnPropertyChanged("RowSpan");
			}
		}
		
		private string m_FontName;
		public string FontName
		{
			get
			{
				return m_FontName;
			}
			set
			{
				m_FontName = value;
				OnPropertyChanged("FontName");
			}
		}
		
		private int m_FontSize;
		public int FontSize
		{
			get
			{
				return m_FontSize;
			}
			set
			{
				m_FontSize = value;
				OnPropertyChanged("FontSize");
			}
		}
		
		private bool m_FontBold;
		public bool FontBold
		{
			get
			{
				return m_FontBold;
			}
			set
			{
				m_FontBold = value;
				OnPropertyChanged("FontBold");
			}
		}
		
		private string m_DetailName;
		public string DetailName
		{
			get
			{
				return m_DetailName;
			}
			set
			{
				m_DetailName = value;
				OnPropertyChanged("DetailName");
			}
		}
		
		/// <summary>
		/// Background and Foreground are free strings; nothing here checks that they name a valid
		/// colour.
		/// </summary>
		private string m_Background;
		public string Background
		{
			get
			{
				return m_Background;
			}
			set
			{
				m_Background = value;
				OnPropertyChanged("Background");
			}
		}
		
		private string m_Foreground;
		public string Foreground
		{
			get
			{
				return m_Foreground;
			}
			set
			{
				m_Foreground = value;
				OnPropertyChanged("Foreground");
			}
		}
		
		/// <summary>
		/// Held as text only; this class neither runs nor validates it.
		/// </summary>
		private string m_Query;
		public string Query
		{
			get
			{
				return m_Query;
			}
			set
			{
				m_Query = value;
				OnPropertyChanged("Query");
			}
		}
		
		/// <summary>
		/// Defaults to false; like the other flags, it is only stored and reported.
		/// </summary>
		private bool m_IsRoundRobin;
		public bool IsRoundRobin
		{
			get
			{
				return m_IsRoundRobin;
			}
			set
			{
				m_IsRoundRobin = value;
				OnPropertyChanged("IsRoundRobin");
			}
		}
		
		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != (null))
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
	}
}

/*
 * Holds one promotion entry for an item, keyed by ItemPromotionID, with a currency string, a
 * promotion code, a decimal cost and optional start and end times. Each setter stores its value
 * and then raises PropertyChanged with the property name.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	public class eItemPromotion : INotifyPropertyChanged
	{		
		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null) {
				PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#region Data
		private int m_ItemPromotionID;
		private int m_ItemID;
		/// <summary>
		/// Currency is free text that nothing here checks against a list, and PromotionCost is
		/// never converted between currencies.
		/// </summary>
		private string m_Currency;
		private string m_PromotionCode;
		private decimal m_PromotionCost;
		/// <summary>
		/// Start and end are nullable and unchecked, so an open-ended or reversed range is stored
		/// as given.
		/// </summary>
		private DateTime? m_PromotionStart;
		private DateTime? m_PromotionEnd;

		#endregion

		#region Public Properties

		[PrimaryKeyAttribute]
		public int ItemPromotionID {
			get { return m_ItemPromotionID; }
			set { m_ItemPromotionID = value; OnPropertyChanged("ItemPromotionID"); }
		}
		
		public int ItemID {
			get { return m_ItemID; }
			set { m_ItemID = value; OnPropertyChanged("ItemID"); }
		}
		
		public string Currency {
			get { return m_Currency; }
			set { m_Currency = value; OnPropertyChanged("Currency"); }
		}
		
		public string PromotionCode {
			get { return m_PromotionCode; }
			set { m_PromotionCode = value; OnPropertyChanged("PromotionCode"); }
		}
		
		public decimal PromotionCost {
			get { return m_PromotionCost; }
			set { m_PromotionCost = value; OnPropertyChanged("PromotionCost"); }
		}
		
		public DateTime? PromotionStart {
			get { return m_PromotionStart; }
			set { m_PromotionStart = value; OnPropertyChanged("PromotionStart"); }
		}
		
		public DateTime? PromotionEnd {
			get { return m_PromotionEnd; }
			set { m_PromotionEnd = value; OnPropertyChanged("PromotionEnd"); }
		}

		#endregion
		/// <summary>
		/// Currency and PromotionCode start empty, leaving the cost at zero and both times null.
		/// </summary>
		public eItemPromotion()
		{
			Currency = string.Empty;
			PromotionCode = string.Empty;
		}
	}

}

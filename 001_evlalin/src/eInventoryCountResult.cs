/*
 * Holds the result of counting one stock item within one inventory count, marked by the pair
 * InventoryCountID and StockItemID, with the counted amount, the on-hand figure before counting, a
 * Variant figure, a result time and a remark. Each setter stores its value and then raises
 * PropertyChanged under the property name.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	public class eInventoryCountResult : INotifyPropertyChanged
	{		
		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null) {
				PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#region Data
		private int m_InventoryCountID;
		private int m_StockItemID;
		private DateTime? m_ResultTime;
		/// <summary>
		/// These three figures are double, unlike the int quantities in eInventory, so a fractional
		/// count such as 2.5 is kept as given.
		/// </summary>
		private double m_Count;
		private double m_Variant;
		private double m_OnHandBeforeCount;
		private string m_Remark;

		#endregion

		#region Public Properties

		
		[PrimaryKeyAttribute]
		public int InventoryCountID {
			get { return m_InventoryCountID; }
			set { m_InventoryCountID = value; OnPropertyChanged("InventoryCountID"); }
		}
		
		[PrimaryKeyAttribute]
		public int StockItemID {
			get { return m_StockItemID; }
			set { m_StockItemID = value; OnPropertyChanged("StockItemID"); }
		}
		
		public double Count {
			get { return m_Count; }
			set { m_Count = value; OnPropertyChanged("Count"); }
		}
		
		/// <summary>
		/// Variant is stored as assigned; nothing in this class derives it from Count and
		/// OnHandBeforeCount, so any agreement among the three rests on the caller.
		/// </summary>
		public double Variant {
			get { return m_Variant; }
			set { m_Variant = value; OnPropertyChanged("Variant"); }
		}
		
		public double OnHandBeforeCount {
			get { return m_OnHandBeforeCount; }
			set { m_OnHandBeforeCount = value; OnPropertyChanged("OnHandBeforeCount"); }
		}
		
		public DateTime? ResultTime {
			get { return m_ResultTime; }
			set { m_ResultTime = value; OnPropertyChanged("ResultTime"); }
		}
		
		public string Remark {
			get { return m_Remark; }
			set { m_Remark = value; OnPropertyChanged("Remark"); }
		}

		#endregion
		/// <summary>
		/// Only Remark starts as an empty string; ResultTime starts null and the three numbers
		/// start at zero.
		/// </summary>
		public eInventoryCountResult()
		{
			Remark = string.Empty;
		}
	}

}

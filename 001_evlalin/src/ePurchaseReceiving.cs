/*
 * Records one receiving entry with ReceivingID as its only PrimaryKey member. It also holds
 * PurchaseID and Line, the stock item, quantity, unit cost and cost, time, user, and the SN,
 * Location and BatchNumber strings. Each setter stores the value and then raises PropertyChanged
 * with the property's name.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
    public class ePurchaseReceiving : INotifyPropertyChanged
    {
        #region OnPropertyChanged        
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion


		private int m_ReceivingID;
		[PrimaryKey]
		public int ReceivingID 
		{
			get { return m_ReceivingID;}
			set 
			{
				m_ReceivingID = value;
				OnPropertyChanged("ReceivingID");
			}
		}

		/// <summary>
		/// Unlike in ePurchaseDetail, PurchaseID and Line carry no PrimaryKey attribute here;
		/// ReceivingID alone has it.
		/// </summary>
		private int m_PurchaseID;
		public int PurchaseID 
		{
			get { return m_PurchaseID;}
			set 
			{
				m_PurchaseID = value;
				OnPropertyChanged("PurchaseID");
			}
		}

		private short m_Line;
		public short Line 
		{
			get { return m_Line;}
			set 
			{
				m_Line = value;
				OnPropertyChanged("Line");
			}
		}

		private int m_StockItemID;
		public int StockItemID 
		{
			get { return m_StockItemID;}
			set 
			{
				m_StockItemID = value;
				OnPropertyChanged("StockItemID");
			}
		}

		/// <summary>
		/// Qty is a double and Cost a decimal, so any product of Qty and UnitCost needs a
		/// conversion, and this class computes none.
		/// </summary>
		private double m_Qty;
		public double Qty 
		{
			get { return m_Qty;}
			set 
			{
				m_Qty = value;
				OnPropertyChanged("Qty");
			}
		}

		private decimal m_UnitCost;
		public decimal UnitCost 
		{
			get { return m_UnitCost;}
			set 
			{
				m_UnitCost = value;
				OnPropertyChanged("UnitCost");
			}
		}

		private decimal m_Cost;
		public decimal Cost 
		{
			get { return m_Cost;}
			set 
			{
				m_Cost = value;
				OnPropertyChanged("Cost");
			}
		}

		/// <summary>
		/// Time is nullable and stays null until set. It is separate from
		/// ePurchaseDetail.LastReceivingTime, and nothing here updates that value.
		/// </summary>
		private DateTime? m_Time;
		public DateTime? Time 
		{
			get { return m_Time;}
			set 
			{
				m_Time = value;
				OnPropertyChanged("Time");
			}
		}

		private int m_UserID;
		public int UserID 
		{
			get { return m_UserID;}
			set 
			{
				m_UserID = value;
				OnPropertyChanged("UserID");
			}
		}

		private string m_SN;
		public string SN 
		{
			get { return m_SN;}
			set 
			{
				m_SN = value;
				OnPropertyChanged("SN");
			}
		}

		private string m_Location;
		public string Location 
		{
			get { return m_Location;}
			set 
			{
				m_Location = value;
				OnPropertyChanged("Location");
			}
		}

		private string m_BatchNumber;
		public string BatchNumber 
		{
			get { return m_BatchNumber;}
			set 
			{
				m_BatchNumber = value;
				OnPropertyChanged("BatchNumber");
			}
		}

		/// <summary>
		/// Only the three strings are defaulted to String.Empty; numbers stay 0 and Time stays
		/// null.
		/// </summary>
		public ePurchaseReceiving()
		{
			SN = String.Empty;
			Location = String.Empty;
			BatchNumber = String.Empty;
		}
	}
}

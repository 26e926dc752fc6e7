/*
 * Records one action taken on a work order line, keyed by WorkOrderID, LineNumber and
 * ActionNumber, the three PrimaryKey properties. It holds the stock item, quantity, serial number
 * and related IDs for that action. Every setter writes its field and then raises PropertyChanged
 * under the property's literal name. The class neither checks values against each other nor
 * derives any of them.
 */
using System.Data.SqlClient;
using System.ComponentModel;

namespace evlalin
{
	public class eWorkOrderLineAction : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		private int m_WorkOrderID;
		[PrimaryKey]
		public int WorkOrderID
		{
			get { return this.m_WorkOrderID; }
			set
			{
				this.m_WorkOrderID = value;
				OnPropertyChanged("WorkOrderID");
			}
		}

		private int m_LineNumber;
		[PrimaryKey]
		public int LineNumber
		{
			get { return this.m_LineNumber; }
			set
			{
				this.m_LineNumber = value;
				OnPropertyChanged("LineNumber");
			}
		}

		private int m_ActionNumber;
		[PrimaryKey]
		public int ActionNumber
		{
			get { return this.m_ActionNumber; }
			set
			{
				this.m_ActionNumber = value;
				OnPropertyChanged("ActionNumber");
			}
		}

		private int m_StockItemID;
		public int StockItemID
		{
			get { return this.m_StockItemID; }
			set
			{
				this.m_StockItemID = value;
				OnPropertyChanged("StockItemID");
			}
		}

		private string m_ActionType;
		public string ActionType
		{
			get { return this.m_ActionType; }
			set
			{
				this.m_ActionType = value;
				OnPropertyChanged("ActionType");
			}
		}

		/// <summary>
		/// Quantity is a signed int with no range check, so zero or negative counts are stored
		/// unchanged.
		/// </summary>
		private int m_Quantity;
		public int Quantity
		{
			get { return this.m_Quantity; }
			set
			{
				this.m_Quantity = value;
				OnPropertyChanged("Quantity");
			}
		}

		/// <summary>
		/// SerialNumber is independent of Quantity: a quantity of 5 with a single serial string is
		/// accepted as is.
		/// </summary>
		private string m_SerialNumber;
		public string SerialNumber
		{
			get { return this.m_SerialNumber; }
			set
			{
				this.m_SerialNumber = value;
				OnPropertyChanged("SerialNumber");
			}
		}

		/// <summary>
		/// IsReplacement is a plain flag; setting it does not require or alter StockItemID,
		/// SerialNumber or Defect.
		/// </summary>
		private bool m_IsReplacement;
		public bool IsReplacement
		{
			get { return this.m_IsReplacement; }
			set
			{
				this.m_IsReplacement = value;
				OnPropertyChanged("IsReplacement");
			}
		}

		/// <summary>
		/// InventoryTxID starts at 0 and is only stored, as are UserID and WarehouseID.
		/// </summary>
		private int m_InventoryTxID;
		public int InventoryTxID
		{
			get { return this.m_InventoryTxID; }
			set
			{
				this.m_InventoryTxID = value;
				OnPropertyChanged("InventoryTxID");
			}
		}

		private string m_Defect;
		public string Defect
		{
			get { return this.m_Defect; }
			set
			{
				this.m_Defect = value;
				OnPropertyChanged("Defect");
			}
		}

		private string m_Urgency;
		public string Urgency
		{
			get { return this.m_Urgency; }
			set
			{
				this.m_Urgency = value;
				OnPropertyChanged("Urgency");
			}
		}

		private int m_UserID;
		public int UserID
		{
			get { return this.m_UserID; }
			set
			{
				this.m_UserID = value;
				OnPropertyChanged("UserID");
			}
		}

		private int m_WarehouseID;
		public int WarehouseID
		{
			get { return this.m_WarehouseID; }
			set
			{
				this.m_WarehouseID = value;
				OnPropertyChanged("WarehouseID");
			}
		}

		/// <summary>
		/// Defaults the four string properties to empty so none is null on a new action.
		/// </summary>
		public eWorkOrderLineAction()
		{
			this.ActionType = string.Empty;
			this.SerialNumber = string.Empty;
			this.Defect = string.Empty;
			this.Urgency = string.Empty;
		}
	}
}

/*
 * Describes one shipment for a work order line, keyed by WorkOrderID, LineNumber and
 * ShipmentNumber, each a PrimaryKey property. It stores the shipment's status, item, serial
 * number, carrier, waybill, comment and charge. Each setter writes the backing field and then
 * raises PropertyChanged with the property's name, even when the new value equals the old one.
 */
using System.Data.SqlClient;
using System.ComponentModel;

namespace evlalin
{
	public class eWorkOrderLineShipment : INotifyPropertyChanged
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

		private int m_ShipmentNumber;
		[PrimaryKey]
		public int ShipmentNumber
		{
			get { return this.m_ShipmentNumber; }
			set
			{
				this.m_ShipmentNumber = value;
				OnPropertyChanged("ShipmentNumber");
			}
		}

		private string m_Status;
		public string Status
		{
			get { return this.m_Status; }
			set
			{
				this.m_Status = value;
				OnPropertyChanged("Status");
			}
		}

		/// <summary>
		/// ItemID and SerialNumber are stored independently of eWorkOrderLine.ItemID; nothing here
		/// keeps them in step.
		/// </summary>
		private int m_ItemID;
		public int ItemID
		{
			get { return this.m_ItemID; }
			set
			{
				this.m_ItemID = value;
				OnPropertyChanged("ItemID");
			}
		}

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
		/// CarrierID and WaybillNumber are unrelated fields here; a waybill may be set while
		/// CarrierID is still 0.
		/// </summary>
		private int m_CarrierID;
		public int CarrierID
		{
			get { return this.m_CarrierID; }
			set
			{
				this.m_CarrierID = value;
				OnPropertyChanged("CarrierID");
			}
		}

		private string m_WaybillNumber;
		public string WaybillNumber
		{
			get { return this.m_WaybillNumber; }
			set
			{
				this.m_WaybillNumber = value;
				OnPropertyChanged("WaybillNumber");
			}
		}

		private string m_Comment;
		public string Comment
		{
			get { return this.m_Comment; }
			set
			{
				this.m_Comment = value;
				OnPropertyChanged("Comment");
			}
		}

		/// <summary>
		/// Charge is a decimal stored as given; it is not summed into or checked against any other
		/// amount.
		/// </summary>
		private decimal m_Charge;
		public decimal Charge
		{
			get { return this.m_Charge; }
			set
			{
				this.m_Charge = value;
				OnPropertyChanged("Charge");
			}
		}

		/// <summary>
		/// Defaults all four strings to empty; ItemID, CarrierID and Charge start at zero.
		/// </summary>
		public eWorkOrderLineShipment()
		{
			this.Status = string.Empty;
			this.SerialNumber = string.Empty;
			this.WaybillNumber = string.Empty;
			this.Comment = string.Empty;
		}
	}
}

/*
 * Describes one return shipment: a PrimaryKey-tagged id, a shipping time and user id, a carrier id
 * and waybill number, a destination warehouse id, and a receiving user id and time. The two times
 * are nullable and start null, the ids start at zero and the constructor empties WaybillNumber.
 * Each setter stores the value and raises PropertyChanged.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	public class eDefectiveReturn : INotifyPropertyChanged
    {
	
		private int m_DefectiveReturnID;
		[PrimaryKey()]
		public int DefectiveReturnID
		{
			 get { return m_DefectiveReturnID; }
			 set
			 {
					 m_DefectiveReturnID = value;
					 OnPropertyChanged("DefectiveReturnID");
			 }
		}
	
		/// <summary>
		/// ShippingTime and ReceivingTime are separate nullable values; nothing here requires one
		/// before the other or keeps them in order.
		/// </summary>
		private DateTime? m_ShippingTime;
		public DateTime? ShippingTime
		{
			 get { return m_ShippingTime; }
			 set
			 {
					 m_ShippingTime = value;
					 OnPropertyChanged("ShippingTime");
			 }
		}
	
		private int m_ShippingUserID;
		public int ShippingUserID
		{
			 get { return m_ShippingUserID; }
			 set
			 {
					 m_ShippingUserID = value;
					 OnPropertyChanged("ShippingUserID");
			 }
		}
	
		private int m_CarrierID;
		public int CarrierID
		{
			 get { return m_CarrierID; }
			 set
			 {
					 m_CarrierID = value;
					 OnPropertyChanged("CarrierID");
			 }
		}
	
		private string m_WaybillNumber;
		public string WaybillNumber
		{
			 get { return m_WaybillNumber; }
			 set
			 {
					 m_WaybillNumber = value;
					 OnPropertyChanged("WaybillNumber");
			 }
		}
	
		private int m_DestinationWarehouseID;
		public int DestinationWarehouseID
		{
			 get { return m_DestinationWarehouseID; }
			 set
			 {
					 m_DestinationWarehouseID = value;
					 OnPropertyChanged("DestinationWarehouseID");
			 }
		}
	
		private int m_ReceivingUserID;
		public int ReceivingUserID
		{
			 get { return m_ReceivingUserID; }
			 set
			 {
					 m_ReceivingUserID = value;
					 OnPropertyChanged("ReceivingUserID");
			 }
		}
	
		private DateTime? m_ReceivingTime;
		public DateTime? ReceivingTime
		{
			 get { return m_ReceivingTime; }
			 set
			 {
					 m_ReceivingTime = value;
					 OnPropertyChanged("ReceivingTime");
			 }
		}
	
	
		public eDefectiveReturn()
		{
			 WaybillNumber = String.Empty;
		}
	
		
		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(string propertyName)
		{
			 // An unsubscribed event is null, so this check keeps a fresh or unbound object from
			 // throwing on every set.
			 if (PropertyChanged != null)
			 {
					 PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			 }
		}
	}
}

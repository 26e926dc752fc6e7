/*
 * Tracks a defective stock item: the stock item id and quantity, its serial number, an optional
 * entry time and user id, the work order, line and action numbers it ties to, a defect text, a
 * status, the source warehouse id and a DefectiveReturnID. Each setter stores the value and raises
 * PropertyChanged with its name. The constructor empties the three strings; the ints start at zero
 * and EnterTime at null.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	public class eDefective : INotifyPropertyChanged
    {
	
		private int m_DefectiveID;
		[PrimaryKey()]
		public int DefectiveID
		{
			 get { return m_DefectiveID; }
			 set
			 {
					 m_DefectiveID = value;
					 OnPropertyChanged("DefectiveID");
			 }
		}
	
		private int m_StockItemID;
		public int StockItemID
		{
			 get { return m_StockItemID; }
			 set
			 {
					 m_StockItemID = value;
					 OnPropertyChanged("StockItemID");
			 }
		}
	
		/// <summary>
		/// An int with no range check; zero is both the default and a storable value, so it cannot
		/// mark "not set".
		/// </summary>
		private int m_Quantity;
		public int Quantity
		{
			 get { return m_Quantity; }
			 set
			 {
					 m_Quantity = value;
					 OnPropertyChanged("Quantity");
			 }
		}
	
		private string m_SerialNumber;
		public string SerialNumber
		{
			 get { return m_SerialNumber; }
			 set
			 {
					 m_SerialNumber = value;
					 OnPropertyChanged("SerialNumber");
			 }
		}
	
		/// <summary>
		/// Nullable, so a new record has no entry time until one is assigned.
		/// </summary>
		private DateTime? m_EnterTime;
		public DateTime? EnterTime
		{
			 get { return m_EnterTime; }
			 set
			 {
					 m_EnterTime = value;
					 OnPropertyChanged("EnterTime");
			 }
		}
	
		private int m_UserID;
		public int UserID
		{
			 get { return m_UserID; }
			 set
			 {
					 m_UserID = value;
					 OnPropertyChanged("UserID");
			 }
		}
	
		private int m_WorkOrderID;
		public int WorkOrderID
		{
			 get { return m_WorkOrderID; }
			 set
			 {
					 m_WorkOrderID = value;
					 OnPropertyChanged("WorkOrderID");
			 }
		}
	
		private int m_LineNumber;
		public int LineNumber
		{
			 get { return m_LineNumber; }
			 set
			 {
					 m_LineNumber = value;
					 OnPropertyChanged("LineNumber");
			 }
		}
	
		private int m_ActionNumber;
		public int ActionNumber
		{
			 get { return m_ActionNumber; }
			 set
			 {
					 m_ActionNumber = value;
					 OnPropertyChanged("ActionNumber");
			 }
		}
	
		private string m_Defect;
		public string Defect
		{
			 get { return m_Defect; }
			 set
			 {
					 m_Defect = value;
					 OnPropertyChanged("Defect");
			 }
		}
	
		private string m_Status;
		public string Status
		{
			 get { return m_Status; }
			 set
			 {
					 m_Status = value;
					 OnPropertyChanged("Status");
			 }
		}
	
		private int m_SourceWarehouseID;
		public int SourceWarehouseID
		{
			 get { return m_SourceWarehouseID; }
			 set
			 {
					 m_SourceWarehouseID = value;
					 OnPropertyChanged("SourceWarehouseID");
			 }
		}
	
		/// <summary>
		/// Shares its name with the PrimaryKey property of eDefectiveReturn; it stays zero until a
		/// return id is assigned.
		/// </summary>
		private int m_DefectiveReturnID;
		public int DefectiveReturnID
		{
			 get { return m_DefectiveReturnID; }
			 set
			 {
					 m_DefectiveReturnID = value;
					 OnPropertyChanged("DefectiveReturnID");
			 }
		}
	
	
		public eDefective()
		{
			 SerialNumber = String.Empty;
			 Defect = String.Empty;
			 Status = String.Empty;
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

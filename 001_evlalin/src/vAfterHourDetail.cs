/*
 * Carries one flat record of work order line details. It holds the store with its city and
 * contact, the line number and status, technician, item, service type and contract references,
 * four event times each with a local counterpart, return travel and descriptive text. Unlike the
 * entity classes above, none of its properties carries the PrimaryKey attribute, so nothing here
 * marks which fields identify a record. Each setter stores the value and raises PropertyChanged
 * with the property's name, and no property is computed from another.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
  public class vAfterHourDetail: INotifyPropertyChanged
  {
    public event PropertyChangedEventHandler PropertyChanged;
    protected virtual void OnPropertyChanged(string propertyName)
    {
      if (PropertyChanged != null)
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// WorkOrderID and LineNumber are separate plain ints; the class neither combines them nor
    /// checks that either is set.
    /// </summary>
    private Int32 m_WorkOrderID;
    public Int32 WorkOrderID
    {
      get { return m_WorkOrderID; }
      set { m_WorkOrderID = value; OnPropertyChanged(nameof(WorkOrderID)); }
    }

    private Int32 m_StoreID;
    public Int32 StoreID
    {
      get { return m_StoreID; }
      set { m_StoreID = value; OnPropertyChanged(nameof(StoreID)); }
    }

    private string m_StoreName;
    public String StoreName
    {
      get { return m_StoreName; }
      set { m_StoreName = value; OnPropertyChanged(nameof(StoreName)); }
    }

    private string m_City;
    public String City
    {
      get { return m_City; }
      set { m_City = value; OnPropertyChanged(nameof(City)); }
    }

    private string m_Contact;
    public String Contact
    {
      get { return m_Contact; }
      set { m_Contact = value; OnPropertyChanged(nameof(Contact)); }
    }

    /// <summary>
    /// Stored exactly as given, with no format check.
    /// </summary>
    private string m_ContactPhone;
    public String ContactPhone
    {
      get { return m_ContactPhone; }
      set { m_ContactPhone = value; OnPropertyChanged(nameof(ContactPhone)); }
    }

    private Int32 m_LineNumber;
    public Int32 LineNumber
    {
      get { return m_LineNumber; }
      set { m_LineNumber = value; OnPropertyChanged(nameof(LineNumber)); }
    }

    /// <summary>
    /// A free-text status. The class defines no allowed values and does not relate it to which of
    /// the times below are set.
    /// </summary>
    private string m_Status;
    public String Status
    {
      get { return m_Status; }
      set { m_Status = value; OnPropertyChanged(nameof(Status)); }
    }

    private Int32 m_TechnicianID;
    public Int32 TechnicianID
    {
      get { return m_TechnicianID; }
      set { m_TechnicianID = value; OnPropertyChanged(nameof(TechnicianID)); }
    }

    private Int32 m_ItemID;
    public Int32 ItemID
    {
      get { return m_ItemID; }
      set { m_ItemID = value; OnPropertyChanged(nameof(ItemID)); }
    }

    /// <summary>
    /// CreatedTime, DispatchTime, ArrivalTime and CompleteTime are nullable, so null marks a step
    /// with no recorded time. Nothing checks their order, so an ArrivalTime earlier than
    /// DispatchTime is stored without complaint.
    /// </summary>
    private DateTime? m_CreatedTime;
    public DateTime? CreatedTime
    {
      get { return m_CreatedTime; }
      set { m_CreatedTime = value; OnPropertyChanged(nameof(CreatedTime)); }
    }

    private DateTime? m_DispatchTime;
    public DateTime? DispatchTime
    {
      get { return m_DispatchTime; }
      set { m_DispatchTime = value; OnPropertyChanged(nameof(DispatchTime)); }
    }

    private DateTime? m_ArrivalTime;
    public DateTime? ArrivalTime
    {
      get { return m_ArrivalTime; }
      set { m_ArrivalTime = value; OnPropertyChanged(nameof(ArrivalTime)); }
    }

    private DateTime? m_CompleteTime;
    public DateTime? CompleteTime
    {
      get { return m_CompleteTime; }
      set { m_CompleteTime = value; OnPropertyChanged(nameof(CompleteTime)); }
    }

    /// <summary>
    /// Each Local property is stored independently of its counterpart above. Setting CreatedTime
    /// does not update CreatedTimeLocal, so both must be filled by whatever builds the record.
    /// </summary>
    private DateTime? m_CreatedTimeLocal;
    public DateTime? CreatedTimeLocal
    {
      get { return m_CreatedTimeLocal; }
      set { m_CreatedTimeLocal = value; OnPropertyChanged(nameof(CreatedTimeLocal)); }
    }

    private DateTime? m_DispatchTimeLocal;
    public DateTime? DispatchTimeLocal
    {
      get { return m_DispatchTimeLocal; }
      set { m_DispatchTimeLocal = value; OnPropertyChanged(nameof(DispatchTimeLocal)); }
    }

    private DateTime? m_ArrivalTimeLocal;
    public DateTime? ArrivalTimeLocal
    {
      get { return m_ArrivalTimeLocal; }
      set { m_ArrivalTimeLocal = value; OnPropertyChanged(nameof(ArrivalTimeLocal)); }
    }

    private DateTime? m_CompleteTimeLocal;
    public DateTime? CompleteTimeLocal
    {
      get { return m_CompleteTimeLocal; }
      set { m_CompleteTimeLocal = value; OnPropertyChanged(nameof(CompleteTimeLocal)); }
    }

    /// <summary>
    /// A double that starts at 0 and is not derived from any of the times.
    /// </summary>
    private double m_ReturnTravel;
    public double ReturnTravel
    {
      get { return m_ReturnTravel; }
      set { m_ReturnTravel = value; OnPropertyChanged(nameof(ReturnTravel)); }
    }

    private string m_ItemName;
    public String ItemName
    {
      get { return m_ItemName; }
      set { m_ItemName = value; OnPropertyChanged(nameof(ItemName)); }
    }

    private string m_TechnicianUserName;
    public String TechnicianUserName
    {
      get { return m_TechnicianUserName; }
      set { m_TechnicianUserName = value; OnPropertyChanged(nameof(TechnicianUserName)); }
    }

    private string m_ProblemDescription;
    public String ProblemDescription
    {
      get { return m_ProblemDescription; }
      set { m_ProblemDescription = value; OnPropertyChanged(nameof(ProblemDescription)); }
    }

    /// <summary>
    /// PropertyChanged reports this property under the name DisapatcherUserName, taken from nameof,
    /// so a binding path must match it character for character.
    /// </summary>
    private string m_DisapatcherUserName;
    public String DisapatcherUserName
    {
      get { return m_DisapatcherUserName; }
      set { m_DisapatcherUserName = value; OnPropertyChanged(nameof(DisapatcherUserName)); }
    }

    private string m_ServiceTypeName;
    public String ServiceTypeName
    {
      get { return m_ServiceTypeName; }
      set { m_ServiceTypeName = value; OnPropertyChanged(nameof(ServiceTypeName)); }
    }

    /// <summary>
    /// Free text that the class neither parses nor ties to ContractID or ContractItemID.
    /// </summary>
    private string m_ScopeApplicability;
    public String ScopeApplicability
    {
      get { return m_ScopeApplicability; }
      set { m_ScopeApplicability = value; OnPropertyChanged(nameof(ScopeApplicability)); }
    }

    /// <summary>
    /// ContractID and ContractItemID are plain ints that start at 0. The class does not check that
    /// the item belongs to the contract.
    /// </summary>
    private Int32 m_ContractID;
    public Int32 ContractID
    {
      get { return m_ContractID; }
      set { m_ContractID = value; OnPropertyChanged(nameof(ContractID)); }
    }

    private Int32 m_ContractItemID;
    public Int32 ContractItemID
    {
      get { return m_ContractItemID; }
      set { m_ContractItemID = value; OnPropertyChanged(nameof(ContractItemID)); }
    }

    /// <summary>
    /// The constructor sets nothing, so every string property here starts as null rather than
    /// String.Empty, and readers must allow for null text.
    /// </summary>
    public vAfterHourDetail()
    {
    }
  }
}

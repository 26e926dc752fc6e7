/*
 * Seven independent classes hold flat sets of values and tell listeners about every change through
 * INotifyPropertyChanged. Each property setter stores its value in a private backing field and
 * then calls its class's own OnPropertyChanged with the property's name as a string literal.
 * OnPropertyChanged raises PropertyChanged only when someone has subscribed. Instances share no
 * state, need no call order, and check nothing. Several classes repeat the same group of
 * properties without inheriting from one another, so a change to a shared property has to be made
 * in each class separately.
 */
using System;
using System.Data.SqlTypes;

namespace evlalin
{
	/// <summary>
	/// Holds twenty properties and has no constructor. A new instance therefore starts with every
	/// int at 0, every bool false, and every string and nullable DateTime at null until a setter
	/// runs. Each ID and its matching user-name property (ReceiverID and ReceiverUserName, for
	/// example) are set separately, and nothing keeps the two in step.
	/// </summary>
	public class vWorkOrderPageRequest : System.ComponentModel.INotifyPropertyChanged
	{
		/// <summary>
		/// Only the public setter raises PropertyChanged. Assigning m_WorkOrderID directly from
		/// inside the class changes the value without notifying any listener.
		/// </summary>
		private int m_WorkOrderID;
		/// <summary>
		/// WorkOrderID
		/// </summary>
		public int WorkOrderID
		{
			get { return this.m_WorkOrderID; }
			set
			{
				this.m_WorkOrderID = value;
				// The field is written before the event fires, so a handler that reads WorkOrderID
				// sees the new value. Swapping these two lines would hand handlers the old value.
				this.OnPropertyChanged("WorkOrderID");
			}
		}

		/// <summary>
		/// Kept as a plain string. The setter accepts any text, including null or an empty string,
		/// and does no format check.
		/// </summary>
		private string m_GUID;
		/// <summary>
		/// GUID
		/// </summary>
		public string GUID
		{
			get { return this.m_GUID; }
			set
			{
				this.m_GUID = value;
				this.OnPropertyChanged("GUID");
			}
		}

		private string m_Status;
		/// <summary>
		/// Status
		/// </summary>
		public string Status
		{
			get { return this.m_Status; }
			set
			{
				this.m_Status = value;
				this.OnPropertyChanged("Status");
			}
		}

		private int m_ReceiverID;
		/// <summary>
		/// ReceiverID
		/// </summary>
		public int ReceiverID
		{
			get { return this.m_ReceiverID; }
			set
			{
				this.m_ReceiverID = value;
				this.OnPropertyChanged("ReceiverID");
			}
		}

		private int m_SenderID;
		/// <summary>
		/// SenderID
		/// </summary>
		public int SenderID
		{
			get { return this.m_SenderID; }
			set
			{
				this.m_SenderID = value;
				this.OnPropertyChanged("SenderID");
			}
		}

		private int m_RescinderID;
		/// <summary>
		/// RescinderID
		/// </summary>
		public int RescinderID
		{
			get { return this.m_RescinderID; }
			set
			{
				this.m_RescinderID = value;
				this.OnPropertyChanged("RescinderID");
			}
		}

		/// <summary>
		/// Null means no time has been set, so readers must test HasValue before using Value.
		/// Otherwise an unset EntryTime throws InvalidOperationException.
		/// </summary>
		private DateTime? m_EntryTime;
		/// <summary>
		/// EntryTime
		/// </summary>
		public DateTime? EntryTime
		{
			get { return this.m_EntryTime; }
			set
			{
				this.m_EntryTime = value;
				this.OnPropertyChanged("EntryTime");
			}
		}

		private DateTime? m_NotBefore;
		/// <summary>
		/// NotBefore
		/// </summary>
		public DateTime? NotBefore
		{
			get { return this.m_NotBefore; }
			set
			{
				this.m_NotBefore = value;
				this.OnPropertyChanged("NotBefore");
			}
		}

		/// <summary>
		/// Defaults to false. An object whose DelayProcessed was never assigned looks the same as
		/// one explicitly set to false.
		/// </summary>
		private bool m_DelayProcessed;
		/// <summary>
		/// DelayProcessed
		/// </summary>
		public bool DelayProcessed
		{
			get { return this.m_DelayProcessed; }
			set
			{
				this.m_DelayProcessed = value;
				this.OnPropertyChanged("DelayProcessed");
			}
		}

		private int m_PageBackUserID;
		/// <summary>
		/// PageBackUserID
		/// </summary>
		public int PageBackUserID
		{
			get { return this.m_PageBackUserID; }
			set
			{
				this.m_PageBackUserID = value;
				this.OnPropertyChanged("PageBackUserID");
			}
		}

		/// <summary>
		/// No setter compares old and new values. Assigning "A" twice raises two PropertyChanged
		/// events, and each handler runs both times.
		/// </summary>
		private string m_NotifyAckFailurePageType;
		/// <summary>
		/// NotifyAckFailurePageType
		/// </summary>
		public string NotifyAckFailurePageType
		{
			get { return this.m_NotifyAckFailurePageType; }
			set
			{
				this.m_NotifyAckFailurePageType = value;
				this.OnPropertyChanged("NotifyAckFailurePageType");
			}
		}

		private string m_NotifyAckFailurePageDescriptor;
		/// <summary>
		/// NotifyAckFailurePageDescriptor
		/// </summary>
		public string NotifyAckFailurePageDescriptor
		{
			get { return this.m_NotifyAckFailurePageDescriptor; }
			set
			{
				this.m_NotifyAckFailurePageDescriptor = value;
				this.OnPropertyChanged("NotifyAckFailurePageDescriptor");
			}
		}

		/// <summary>
		/// Stored separately from ReceiverID. Changing the ID leaves this name as it was, and the
		/// reverse is also true.
		/// </summary>
		private string m_ReceiverUserName;
		/// <summary>
		/// ReceiverUserName
		/// </summary>
		public string ReceiverUserName
		{
			get { return this.m_ReceiverUserName; }
			set
			{
				this.m_ReceiverUserName = value;
				this.OnPropertyChanged("ReceiverUserName");
			}
		}

		private string m_SenderUserName;
		/// <summary>
		/// SenderUserName
		/// </summary>
		public string SenderUserName
		{
			get { return this.m_SenderUserName; }
			set
			{
				this.m_SenderUserName = value;
				this.OnPropertyChanged("SenderUserName");
			}
		}

		private string m_PageType;
		/// <summary>
		/// PageType
		/// </summary>
		public string PageType
		{
			get { return this.m_PageType; }
			set
			{
				this.m_PageType = value;
				this.OnPropertyChanged("PageType");
			}
		}

		private string m_PageDescriptor;
		/// <summary>
		/// PageDescriptor
		/// </summary>
		public string PageDescriptor
		{
			get { return this.m_PageDescriptor; }
			set
			{
				this.m_PageDescriptor = value;
				this.OnPropertyChanged("PageDescriptor");
			}
		}

		/// <summary>
		/// Nullable like EntryTime and NotBefore. The three times are unrelated fields, and nothing
		/// here orders or checks them against each other.
		/// </summary>
		private DateTime? m_SendTime;
		/// <summary>
		/// SendTime
		/// </summary>
		public DateTime? SendTime
		{
			get { return this.m_SendTime; }
			set
			{
				this.m_SendTime = value;
				this.OnPropertyChanged("SendTime");
			}
		}

		private string m_ResultText;
		/// <summary>
		/// ResultText
		/// </summary>
		public string ResultText
		{
			get { return this.m_ResultText; }
			set
			{
				this.m_ResultText = value;
				this.OnPropertyChanged("ResultText");
			}
		}

		/// <summary>
		/// A freshly created object reports false here, so false cannot by itself tell "not
		/// successful" apart from "never set".
		/// </summary>
		private bool m_Successful;
		/// <summary>
		/// Successful
		/// </summary>
		public bool Successful
		{
			get { return this.m_Successful; }
			set
			{
				this.m_Successful = value;
				this.OnPropertyChanged("Successful");
			}
		}

		private string m_RescinderUserName;
		/// <summary>
		/// RescinderUserName
		/// </summary>
		public string RescinderUserName
		{
			get { return this.m_RescinderUserName; }
			set
			{
				this.m_RescinderUserName = value;
				this.OnPropertyChanged("RescinderUserName");
			}
		}

		#region INotifyPropertyChanged implementation
		/// <summary>
		/// Stays null until a handler is added. Handlers run synchronously on the thread that
		/// called the setter, so a slow handler slows every assignment.
		/// </summary>
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Protected and virtual, so a derived class can override it to add behaviour to every
		/// setter. Callers pass the name as a literal, so renaming a property without changing its
		/// string makes listeners receive the old name.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			// With no subscriber the event is null. Invoking it without this check would throw
			// NullReferenceException on every property set.
			if (PropertyChanged != null)
			{
				// The sender is this instance, and each call creates new event arguments that
				// carry only the property name, not the old or new value.
				PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion
	}
	/// <summary>
	/// Repeats the first twelve properties of vWorkOrderPageRequest, from WorkOrderID to
	/// NotifyAckFailurePageDescriptor, and adds StoreID and StoreName. The classes are unrelated
	/// types, so moving data between them means copying one property at a time.
	/// </summary>
	public class vWorkOrderPageRequestInfo : System.ComponentModel.INotifyPropertyChanged
	{
		private int m_WorkOrderID;
		/// <summary>
		/// WorkOrderID
		/// </summary>
		public int WorkOrderID
		{
			get { return this.m_WorkOrderID; }
			set
			{
				this.m_WorkOrderID = value;
				// Same store-then-notify order as every other setter, so handlers see the value
				// that was just assigned.
				this.OnPropertyChanged("WorkOrderID");
			}
		}

		private string m_GUID;
		/// <summary>
		/// GUID
		/// </summary>
		public string GUID
		{
			get { return this.m_GUID; }
			set
			{
				this.m_GUID = value;
				this.OnPropertyChanged("GUID");
			}
		}

		private string m_Status;
		/// <summary>
		/// Status
		/// </summary>
		public string Status
		{
			get { return this.m_Status; }
			set
			{
				this.m_Status = value;
				this.OnPropertyChanged("Status");
			}
		}

		private int m_ReceiverID;
		/// <summary>
		/// ReceiverID
		/// </summary>
		public int ReceiverID
		{
			get { return this.m_ReceiverID; }
			set
			{
				this.m_ReceiverID = value;
				this.OnPropertyChanged("ReceiverID");
			}
		}

		private int m_SenderID;
		/// <summary>
		/// SenderID
		/// </summary>
		public int SenderID
		{
			get { return this.m_SenderID; }
			set
			{
				this.m_SenderID = value;
				this.OnPropertyChanged("SenderID");
			}
		}

		private int m_RescinderID;
		/// <summary>
		/// RescinderID
		/// </summary>
		public int RescinderID
		{
			get { return this.m_RescinderID; }
			set
			{
				this.m_RescinderID = value;
				this.OnPropertyChanged("RescinderID");
			}
		}

		private DateTime? m_EntryTime;
		/// <summary>
		/// EntryTime
		/// </summary>
		public DateTime? EntryTime
		{
			get { return this.m_EntryTime; }
			set
			{
				this.m_EntryTime = value;
				this.OnPropertyChanged("EntryTime");
			}
		}

		private DateTime? m_NotBefore;
		/// <summary>
		/// NotBefore
		/// </summary>
		public DateTime? NotBefore
		{
			get { return this.m_NotBefore; }
			set
			{
				this.m_NotBefore = value;
				this.OnPropertyChanged("NotBefore");
			}
		}

		private bool m_DelayProcessed;
		/// <summary>
		/// DelayProcessed
		/// </summary>
		public bool DelayProcessed
		{
			get { return this.m_DelayProcessed; }
			set
			{
				this.m_DelayProcessed = value;
				this.OnPropertyChanged("DelayProcessed");
			}
		}

		private int m_PageBackUserID;
		/// <summary>
		/// PageBackUserID
		/// </summary>
		public int PageBackUserID
		{
			get { return this.m_PageBackUserID; }
			set
			{
				this.m_PageBackUserID = value;
				this.OnPropertyChanged("PageBackUserID");
			}
		}

		private string m_NotifyAckFailurePageType;
		/// <summary>
		/// NotifyAckFailurePageType
		/// </summary>
		public string NotifyAckFailurePageType
		{
			get { return this.m_NotifyAckFailurePageType; }
			set
			{
				this.m_NotifyAckFailurePageType = value;
				this.OnPropertyChanged("NotifyAckFailurePageType");
			}
		}

		private string m_NotifyAckFailurePageDescriptor;
		/// <summary>
		/// NotifyAckFailurePageDescriptor
		/// </summary>
		public string NotifyAckFailurePageDescriptor
		{
			get { return this.m_NotifyAckFailurePageDescriptor; }
			set
			{
				this.m_NotifyAckFailurePageDescriptor = value;
				this.OnPropertyChanged("NotifyAckFailurePageDescriptor");
			}
		}

		/// <summary>
		/// Defaults to 0 like the other int IDs. StoreName is a separate field and is not looked up
		/// from this number.
		/// </summary>
		private int m_StoreID;
		/// <summary>
		/// StoreID
		/// </summary>
		public int StoreID
		{
			get { return this.m_StoreID; }
			set
			{
				this.m_StoreID = value;
				this.OnPropertyChanged("StoreID");
			}
		}

		/// <summary>
		/// Set on its own. Assigning StoreID does not fill or clear this name.
		/// </summary>
		private string m_StoreName;
		/// <summary>
		/// StoreName
		/// </summary>
		public string StoreName
		{
			get { return this.m_StoreName; }
			set
			{
				this.m_StoreName = value;
				this.OnPropertyChanged("StoreName");
			}
		}

		#region INotifyPropertyChanged implementation
		/// <summary>
		/// Each class declares its own event. A handler attached to one instance hears only that
		/// instance's changes.
		/// </summary>
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Identical in pattern to the other classes' methods. Changing how notification works
		/// means editing each copy.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion
	}
	/// <summary>
	/// Shares the same first twelve properties and StoreID with the classes above but has no
	/// StoreName. It adds CustomerID, two severities, a problem description, two times, and
	/// WOStatus.
	/// </summary>
	public class vWorkOrderPageRequestWithWorkOrderWithCustomerID : System.ComponentModel.INotifyPropertyChanged
	{
		private int m_WorkOrderID;
		/// <summary>
		/// WorkOrderID
		/// </summary>
		public int WorkOrderID
		{
			get { return this.m_WorkOrderID; }
			set
			{
				this.m_WorkOrderID = value;
				this.OnPropertyChanged("WorkOrderID");
			}
		}

		private string m_GUID;
		/// <summary>
		/// GUID
		/// </summary>
		public string GUID
		{
			get { return this.m_GUID; }
			set
			{
				this.m_GUID = value;
				this.OnPropertyChanged("GUID");
			}
		}

		private string m_Status;
		/// <summary>
		/// Status
		/// </summary>
		public string Status
		{
			get { return this.m_Status; }
			set
			{
				this.m_Status = value;
				this.OnPropertyChanged("Status");
			}
		}

		private int m_ReceiverID;
		/// <summary>
		/// ReceiverID
		/// </summary>
		public int ReceiverID
		{
			get { return this.m_ReceiverID; }
			set
			{
				this.m_ReceiverID = value;
				this.OnPropertyChanged("ReceiverID");
			}
		}

		private int m_SenderID;
		/// <summary>
		/// SenderID
		/// </summary>
		public int SenderID
		{
			get { return this.m_SenderID; }
			set
			{
				this.m_SenderID = value;
				this.OnPropertyChanged("SenderID");
			}
		}

		private int m_RescinderID;
		/// <summary>
		/// RescinderID
		/// </summary>
		public int RescinderID
		{
			get { return this.m_RescinderID; }
			set
			{
				this.m_RescinderID = value;
				this.OnPropertyChanged("RescinderID");
			}
		}

		private DateTime? m_EntryTime;
		/// <summary>
		/// EntryTime
		/// </summary>
		public DateTime? EntryTime
		{
			get { return this.m_EntryTime; }
			set
			{
				this.m_EntryTime = value;
				this.OnPropertyChanged("EntryTime");
			}
		}

		private DateTime? m_NotBefore;
		/// <summary>
		/// NotBefore
		/// </summary>
		public DateTime? NotBefore
		{
			get { return this.m_NotBefore; }
			set
			{
				this.m_NotBefore = value;
				this.OnPropertyChanged("NotBefore");
			}
		}

		private bool m_DelayProcessed;
		/// <summary>
		/// DelayProcessed
		/// </summary>
		public bool DelayProcessed
		{
			get { return this.m_DelayProcessed; }
			set
			{
				this.m_DelayProcessed = value;
				this.OnPropertyChanged("DelayProcessed");
			}
		}

		private int m_PageBackUserID;
		/// <summary>
		/// PageBackUserID
		/// </summary>
		public int PageBackUserID
		{
			get { return this.m_PageBackUserID; }
			set
			{
				this.m_PageBackUserID = value;
				this.OnPropertyChanged("PageBackUserID");
			}
		}

		private string m_NotifyAckFailurePageType;
		/// <summary>
		/// NotifyAckFailurePageType
		/// </summary>
		public string NotifyAckFailurePageType
		{
			get { return this.m_NotifyAckFailurePageType; }
			set
			{
				this.m_NotifyAckFailurePageType = value;
				this.OnPropertyChanged("NotifyAckFailurePageType");
			}
		}

		private string m_NotifyAckFailurePageDescriptor;
		/// <summary>
		/// NotifyAckFailurePageDescriptor
		/// </summary>
		public string NotifyAckFailurePageDescriptor
		{
			get { return this.m_NotifyAckFailurePageDescriptor; }
			set
			{
				this.m_NotifyAckFailurePageDescriptor = value;
				this.OnPropertyChanged("NotifyAckFailurePageDescriptor");
			}
		}

		private int m_StoreID;
		/// <summary>
		/// StoreID
		/// </summary>
		public int StoreID
		{
			get { return this.m_StoreID; }
			set
			{
				this.m_StoreID = value;
				this.OnPropertyChanged("StoreID");
			}
		}

		/// <summary>
		/// A plain int that defaults to 0. Nothing here relates it to StoreID or any other ID.
		/// </summary>
		private int m_CustomerID;
		/// <summary>
		/// CustomerID
		/// </summary>
		public int CustomerID
		{
			get { return this.m_CustomerID; }
			set
			{
				this.m_CustomerID = value;
				this.OnPropertyChanged("CustomerID");
			}
		}

		/// <summary>
		/// InitialSeverity and Severity are separate ints. Setting one never changes the other, and
		/// neither setter limits the range, so negative values are accepted.
		/// </summary>
		private int m_InitialSeverity;
		/// <summary>
		/// InitialSeverity
		/// </summary>
		public int InitialSeverity
		{
			get { return this.m_InitialSeverity; }
			set
			{
				this.m_InitialSeverity = value;
				this.OnPropertyChanged("InitialSeverity");
			}
		}

		/// <summary>
		/// Free text that may be null. The setter neither trims nor limits its length.
		/// </summary>
		private string m_ProblemDescription;
		/// <summary>
		/// ProblemDescription
		/// </summary>
		public string ProblemDescription
		{
			get { return this.m_ProblemDescription; }
			set
			{
				this.m_ProblemDescription = value;
				this.OnPropertyChanged("ProblemDescription");
			}
		}

		private int m_Severity;
		/// <summary>
		/// Severity
		/// </summary>
		public int Severity
		{
			get { return this.m_Severity; }
			set
			{
				this.m_Severity = value;
				this.OnPropertyChanged("Severity");
			}
		}

		/// <summary>
		/// Eta and EtaLocal are stored independently, and this class converts nothing between them.
		/// Updating Eta leaves EtaLocal holding whatever was last assigned to it.
		/// </summary>
		private DateTime? m_Eta;
		/// <summary>
		/// Eta
		/// </summary>
		public DateTime? Eta
		{
			get { return this.m_Eta; }
			set
			{
				this.m_Eta = value;
				this.OnPropertyChanged("Eta");
			}
		}

		private DateTime? m_EtaLocal;
		/// <summary>
		/// EtaLocal
		/// </summary>
		public DateTime? EtaLocal
		{
			get { return this.m_EtaLocal; }
			set
			{
				this.m_EtaLocal = value;
				this.OnPropertyChanged("EtaLocal");
			}
		}

		/// <summary>
		/// WOStatus and Status are distinct strings in this class. Each raises its own
		/// PropertyChanged name and neither mirrors the other.
		/// </summary>
		private string m_WOStatus;
		/// <summary>
		/// WOStatus
		/// </summary>
		public string WOStatus
		{
			get { return this.m_WOStatus; }
			set
			{
				this.m_WOStatus = value;
				this.OnPropertyChanged("WOStatus");
			}
		}

		#region INotifyPropertyChanged implementation
		/// <summary>
		/// Starts null until a handler subscribes, as in the other classes.
		/// </summary>
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raises PropertyChanged for the name given. Callers here always pass the setter's own
		/// property name.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion
	}
	/// <summary>
	/// Holds four properties. Only WorkOrderQueueID carries the System.Data.PrimaryKey attribute,
	/// which is metadata on the property. The setter itself accepts duplicate or zero values
	/// without any check.
	/// </summary>
	public class vWorkOrderQueue : System.ComponentModel.INotifyPropertyChanged
	{
		private int m_WorkOrderQueueID;
		/// <summary>
		/// WorkOrderQueueID
		/// </summary>
		[System.Data.PrimaryKey]
		public int WorkOrderQueueID
		{
			get { return this.m_WorkOrderQueueID; }
			set
			{
				this.m_WorkOrderQueueID = value;
				this.OnPropertyChanged("WorkOrderQueueID");
			}
		}

		/// <summary>
		/// QueueName and Visibility are plain strings with no allowed-value list. Any text, or
		/// null, is stored as given.
		/// </summary>
		private string m_QueueName;
		/// <summary>
		/// QueueName
		/// </summary>
		public string QueueName
		{
			get { return this.m_QueueName; }
			set
			{
				this.m_QueueName = value;
				this.OnPropertyChanged("QueueName");
			}
		}

		private string m_Visibility;
		/// <summary>
		/// Visibility
		/// </summary>
		public string Visibility
		{
			get { return this.m_Visibility; }
			set
			{
				this.m_Visibility = value;
				this.OnPropertyChanged("Visibility");
			}
		}

		/// <summary>
		/// A stored number, not a live count. Setting it does not reflect any collection, and
		/// nothing stops it going negative.
		/// </summary>
		private int m_WorkOrderCount;
		/// <summary>
		/// WorkOrderCount
		/// </summary>
		public int WorkOrderCount
		{
			get { return this.m_WorkOrderCount; }
			set
			{
				this.m_WorkOrderCount = value;
				this.OnPropertyChanged("WorkOrderCount");
			}
		}

		#region INotifyPropertyChanged implementation
		/// <summary>
		/// Independent per instance, so listeners on one queue object miss changes to another
		/// object with the same WorkOrderQueueID.
		/// </summary>
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Same guarded raise as the other classes: no handler means no call and no exception.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion
	}
	/// <summary>
	/// Combines user properties with the queue properties WorkOrderQueueID, QueueName and
	/// Visibility in one flat object. No property here carries the PrimaryKey attribute.
	/// </summary>
	public class vWorkOrderQueueUser : System.ComponentModel.INotifyPropertyChanged
	{
		private int m_UserID;
		/// <summary>
		/// UserID
		/// </summary>
		public int UserID
		{
			get { return this.m_UserID; }
			set
			{
				this.m_UserID = value;
				this.OnPropertyChanged("UserID");
			}
		}

		private string m_UserName;
		/// <summary>
		/// UserName
		/// </summary>
		public string UserName
		{
			get { return this.m_UserName; }
			set
			{
				this.m_UserName = value;
				this.OnPropertyChanged("UserName");
			}
		}

		private string m_Email;
		/// <summary>
		/// Email
		/// </summary>
		public string Email
		{
			get { return this.m_Email; }
			set
			{
				this.m_Email = value;
				this.OnPropertyChanged("Email");
			}
		}

		private bool m_IsSalesPerson;
		/// <summary>
		/// IsSalesPerson
		/// </summary>
		public bool IsSalesPerson
		{
			get { return this.m_IsSalesPerson; }
			set
			{
				this.m_IsSalesPerson = value;
				this.OnPropertyChanged("IsSalesPerson");
			}
		}

		/// <summary>
		/// Stored as a string exactly as assigned. No phone formatting or validation happens here.
		/// </summary>
		private string m_CellPhone;
		/// <summary>
		/// CellPhone
		/// </summary>
		public string CellPhone
		{
			get { return this.m_CellPhone; }
			set
			{
				this.m_CellPhone = value;
				this.OnPropertyChanged("CellPhone");
			}
		}

		private int m_BranchID;
		/// <summary>
		/// BranchID
		/// </summary>
		public int BranchID
		{
			get { return this.m_BranchID; }
			set
			{
				this.m_BranchID = value;
				this.OnPropertyChanged("BranchID");
			}
		}

		/// <summary>
		/// Culture and Timezone are kept as raw strings. This class parses neither of them into
		/// culture or time-zone objects.
		/// </summary>
		private string m_Culture;
		/// <summary>
		/// Culture
		/// </summary>
		public string Culture
		{
			get { return this.m_Culture; }
			set
			{
				this.m_Culture = value;
				this.OnPropertyChanged("Culture");
			}
		}

		private string m_Timezone;
		/// <summary>
		/// Timezone
		/// </summary>
		public string Timezone
		{
			get { return this.m_Timezone; }
			set
			{
				this.m_Timezone = value;
				this.OnPropertyChanged("Timezone");
			}
		}

		private string m_Status;
		/// <summary>
		/// Status
		/// </summary>
		public string Status
		{
			get { return this.m_Status; }
			set
			{
				this.m_Status = value;
				this.OnPropertyChanged("Status");
			}
		}

		private string m_TimeClockNumber;
		/// <summary>
		/// TimeClockNumber
		/// </summary>
		public string TimeClockNumber
		{
			get { return this.m_TimeClockNumber; }
			set
			{
				this.m_TimeClockNumber = value;
				this.OnPropertyChanged("TimeClockNumber");
			}
		}

		/// <summary>
		/// A string rather than an int like the other IDs, so leading zeros or letters are kept as
		/// given.
		/// </summary>
		private string m_NetsuiteID;
		/// <summary>
		/// NetsuiteID
		/// </summary>
		public string NetsuiteID
		{
			get { return this.m_NetsuiteID; }
			set
			{
				this.m_NetsuiteID = value;
				this.OnPropertyChanged("NetsuiteID");
			}
		}

		/// <summary>
		/// Held as a single string. Any splitting or interpretation of permissions happens outside
		/// this class.
		/// </summary>
		private string m_Permissions;
		/// <summary>
		/// Permissions
		/// </summary>
		public string Permissions
		{
			get { return this.m_Permissions; }
			set
			{
				this.m_Permissions = value;
				this.OnPropertyChanged("Permissions");
			}
		}

		/// <summary>
		/// Repeats the queue ID as a plain value. Changing it here updates no vWorkOrderQueue
		/// object or its QueueName.
		/// </summary>
		private int m_WorkOrderQueueID;
		/// <summary>
		/// WorkOrderQueueID
		/// </summary>
		public int WorkOrderQueueID
		{
			get { return this.m_WorkOrderQueueID; }
			set
			{
				this.m_WorkOrderQueueID = value;
				this.OnPropertyChanged("WorkOrderQueueID");
			}
		}

		private string m_QueueName;
		/// <summary>
		/// QueueName
		/// </summary>
		public string QueueName
		{
			get { return this.m_QueueName; }
			set
			{
				this.m_QueueName = value;
				this.OnPropertyChanged("QueueName");
			}
		}

		private string m_Visibility;
		/// <summary>
		/// Visibility
		/// </summary>
		public string Visibility
		{
			get { return this.m_Visibility; }
			set
			{
				this.m_Visibility = value;
				this.OnPropertyChanged("Visibility");
			}
		}

		#region INotifyPropertyChanged implementation
		/// <summary>
		/// Null until a handler subscribes, as in the other classes.
		/// </summary>
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Same guarded raise: PropertyChanged fires only when a handler exists, and the sender is
		/// this instance.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion
	}
	/// <summary>
	/// Pairs a WorkOrderID with a WorkOrderQueueID plus the queue's name and visibility. Neither ID
	/// carries a key attribute, and both default to 0.
	/// </summary>
	public class vWorkOrderQueueWorkOrder : System.ComponentModel.INotifyPropertyChanged
	{
		private int m_WorkOrderID;
		/// <summary>
		/// WorkOrderID
		/// </summary>
		public int WorkOrderID
		{
			get { return this.m_WorkOrderID; }
			set
			{
				this.m_WorkOrderID = value;
				this.OnPropertyChanged("WorkOrderID");
			}
		}

		private int m_WorkOrderQueueID;
		/// <summary>
		/// WorkOrderQueueID
		/// </summary>
		public int WorkOrderQueueID
		{
			get { return this.m_WorkOrderQueueID; }
			set
			{
				this.m_WorkOrderQueueID = value;
				this.OnPropertyChanged("WorkOrderQueueID");
			}
		}

		private string m_QueueName;
		/// <summary>
		/// QueueName
		/// </summary>
		public string QueueName
		{
			get { return this.m_QueueName; }
			set
			{
				this.m_QueueName = value;
				this.OnPropertyChanged("QueueName");
			}
		}

		/// <summary>
		/// Repeated per object. Two objects for the same queue can hold different Visibility text,
		/// because nothing links them.
		/// </summary>
		private string m_Visibility;
		/// <summary>
		/// Visibility
		/// </summary>
		public string Visibility
		{
			get { return this.m_Visibility; }
			set
			{
				this.m_Visibility = value;
				this.OnPropertyChanged("Visibility");
			}
		}

		#region INotifyPropertyChanged implementation
		/// <summary>
		/// Separate from vWorkOrderQueue's event even when both objects describe the same queue.
		/// </summary>
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Follows the same null-check-then-invoke pattern as the other classes.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion
	}
	/// <summary>
	/// Marks WorkOrderRemarkID with the System.Data.PrimaryKey attribute. WorkOrderID and UserID
	/// are plain ints stored beside it, and nothing checks them.
	/// </summary>
	public class vWorkOrderRemark : System.ComponentModel.INotifyPropertyChanged
	{
		private int m_WorkOrderRemarkID;
		/// <summary>
		/// WorkOrderRemarkID
		/// </summary>
		[System.Data.PrimaryKey]
		public int WorkOrderRemarkID
		{
			get { return this.m_WorkOrderRemarkID; }
			set
			{
				this.m_WorkOrderRemarkID = value;
				this.OnPropertyChanged("WorkOrderRemarkID");
			}
		}

		private int m_WorkOrderID;
		/// <summary>
		/// WorkOrderID
		/// </summary>
		public int WorkOrderID
		{
			get { return this.m_WorkOrderID; }
			set
			{
				this.m_WorkOrderID = value;
				this.OnPropertyChanged("WorkOrderID");
			}
		}

		private int m_UserID;
		/// <summary>
		/// UserID
		/// </summary>
		public int UserID
		{
			get { return this.m_UserID; }
			set
			{
				this.m_UserID = value;
				this.OnPropertyChanged("UserID");
			}
		}

		private string m_UserName;
		/// <summary>
		/// UserName
		/// </summary>
		public string UserName
		{
			get { return this.m_UserName; }
			set
			{
				this.m_UserName = value;
				this.OnPropertyChanged("UserName");
			}
		}

		/// <summary>
		/// Time and TimeLocal are independent nullable fields. Setting Time neither converts it nor
		/// fills TimeLocal.
		/// </summary>
		private DateTime? m_Time;
		/// <summary>
		/// Time
		/// </summary>
		public DateTime? Time
		{
			get { return this.m_Time; }
			set
			{
				this.m_Time = value;
				this.OnPropertyChanged("Time");
			}
		}

		private DateTime? m_TimeLocal;
		/// <summary>
		/// TimeLocal
		/// </summary>
		public DateTime? TimeLocal
		{
			get { return this.m_TimeLocal; }
			set
			{
				this.m_TimeLocal = value;
				this.OnPropertyChanged("TimeLocal");
			}
		}

		/// <summary>
		/// Content and RemarkType are unchecked strings, and null is accepted for both.
		/// </summary>
		private string m_Content;
		/// <summary>
		/// Content
		/// </summary>
		public string Content
		{
			get { return this.m_Content; }
			set
			{
				this.m_Content = value;
				this.OnPropertyChanged("Content");
			}
		}

		private string m_RemarkType;
		/// <summary>
		/// RemarkType
		/// </summary>
		public string RemarkType
		{
			get { return this.m_RemarkType; }
			set
			{
				this.m_RemarkType = value;
				this.OnPropertyChanged("RemarkType");
			}
		}

		/// <summary>
		/// ManagerReviewRequested, IsImportant and Tagged are separate flags that each default to
		/// false. Setting one leaves the others unchanged.
		/// </summary>
		private bool m_ManagerReviewRequested;
		/// <summary>
		/// ManagerReviewRequested
		/// </summary>
		public bool ManagerReviewRequested
		{
			get { return this.m_ManagerReviewRequested; }
			set
			{
				this.m_ManagerReviewRequested = value;
				this.OnPropertyChanged("ManagerReviewRequested");
			}
		}

		/// <summary>
		/// FileName and FileHash are stored separately. Nothing in this class computes the hash
		/// from a file or checks that the two match.
		/// </summary>
		private string m_FileName;
		/// <summary>
		/// FileName
		/// </summary>
		public string FileName
		{
			get { return this.m_FileName; }
			set
			{
				this.m_FileName = value;
				this.OnPropertyChanged("FileName");
			}
		}

		/// <summary>
		/// Defaults to 0 when never set, and the setter accepts any int, including negatives.
		/// </summary>
		private int m_CloseLineNumber;
		/// <summary>
		/// CloseLineNumber
		/// </summary>
		public int CloseLineNumber
		{
			get { return this.m_CloseLineNumber; }
			set
			{
				this.m_CloseLineNumber = value;
				this.OnPropertyChanged("CloseLineNumber");
			}
		}

		private bool m_IsImportant;
		/// <summary>
		/// IsImportant
		/// </summary>
		public bool IsImportant
		{
			get { return this.m_IsImportant; }
			set
			{
				this.m_IsImportant = value;
				this.OnPropertyChanged("IsImportant");
			}
		}

		private bool m_Tagged;
		/// <summary>
		/// Tagged
		/// </summary>
		public bool Tagged
		{
			get { return this.m_Tagged; }
			set
			{
				this.m_Tagged = value;
				this.OnPropertyChanged("Tagged");
			}
		}

		private string m_FileHash;
		/// <summary>
		/// FileHash
		/// </summary>
		public string FileHash
		{
			get { return this.m_FileHash; }
			set
			{
				this.m_FileHash = value;
				this.OnPropertyChanged("FileHash");
			}
		}

		#region INotifyPropertyChanged implementation
		/// <summary>
		/// Null until a handler subscribes, the same as in the six classes above.
		/// </summary>
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Each setter in this class passes its own property name here, so listeners can filter on
		/// PropertyName.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			// Skips the raise when no handler is attached, so objects built without listeners can
			// be filled without errors.
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion
	}
}

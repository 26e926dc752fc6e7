using System;
using System.ComponentModel;

namespace evlalin
{
    /// <summary>
    /// Holds a product type with an ID, code, name, a hardware-or-software string and a flag for
    /// work orders. It also records who created and last modified it, and when. Each setter stores
    /// the value and raises PropertyChanged with its own name, without checking whether the value
    /// changed. ProductTypeID is the only PrimaryKey member.
    /// </summary>
    public class eProductType : INotifyPropertyChanged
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


		private int m_ProductTypeID;
		[PrimaryKey]
		public int ProductTypeID 
		{
			get { return m_ProductTypeID;}
			set 
			{
				m_ProductTypeID = value;
				OnPropertyChanged("ProductTypeID");
			}
		}

		private string m_Code;
		public string Code 
		{
			get { return m_Code;}
			set 
			{
				m_Code = value;
				OnPropertyChanged("Code");
			}
		}

		private string m_Name;
		public string Name 
		{
			get { return m_Name;}
			set 
			{
				m_Name = value;
				OnPropertyChanged("Name");
			}
		}

		/// <summary>
		/// HardwareOrSoftware is free text; nothing in this class limits it to particular values.
		/// </summary>
		private string m_HardwareOrSoftware;
		public string HardwareOrSoftware 
		{
			get { return m_HardwareOrSoftware;}
			set 
			{
				m_HardwareOrSoftware = value;
				OnPropertyChanged("HardwareOrSoftware");
			}
		}

		private bool m_ApplicableToWorkOrders;
		public bool ApplicableToWorkOrders 
		{
			get { return m_ApplicableToWorkOrders;}
			set 
			{
				m_ApplicableToWorkOrders = value;
				OnPropertyChanged("ApplicableToWorkOrders");
			}
		}

		/// <summary>
		/// The creating and modifying user IDs and their times are independent fields. Setting one
		/// updates no other, so callers must keep them in step.
		/// </summary>
		private int m_CreatingUserID;
		public int CreatingUserID 
		{
			get { return m_CreatingUserID;}
			set 
			{
				m_CreatingUserID = value;
				OnPropertyChanged("CreatingUserID");
			}
		}

		private DateTime? m_CreatedTime;
		public DateTime? CreatedTime 
		{
			get { return m_CreatedTime;}
			set 
			{
				m_CreatedTime = value;
				OnPropertyChanged("CreatedTime");
			}
		}

		private int m_ModifyingUserID;
		public int ModifyingUserID 
		{
			get { return m_ModifyingUserID;}
			set 
			{
				m_ModifyingUserID = value;
				OnPropertyChanged("ModifyingUserID");
			}
		}

		private DateTime? m_ModifiedTime;
		public DateTime? ModifiedTime 
		{
			get { return m_ModifiedTime;}
			set 
			{
				m_ModifiedTime = value;
				OnPropertyChanged("ModifiedTime");
			}
		}

		/// <summary>
		/// Code, Name and HardwareOrSoftware start as String.Empty. IDs start at 0, times at null
		/// and ApplicableToWorkOrders at false.
		/// </summary>
		public eProductType()
		{
			Code = String.Empty;
			Name = String.Empty;
			HardwareOrSoftware = String.Empty;
		}
	}
}

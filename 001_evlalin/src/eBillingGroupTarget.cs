using System.ComponentModel;

namespace evlalin
{
	/// <summary>
	/// One rule that sends closed work orders to a billing group (BillingGroupTools). TargetType
	/// names what the order is matched on: Country, CountryAndProvince ("ON, Canada"),
	/// ChargeAccountPrefix, ChargeAccount, AccountPrefix and Account compare TextValue; MajorAccount,
	/// Customer and Store compare IntegerValue. When targets of several groups match an order, the
	/// later type in that list wins, and among targets of one type the lowest group id.
	/// </summary>
	public class eBillingGroupTarget : INotifyPropertyChanged
	{
		#region Private Members

		private int m_BillingGroupID;
		private string m_TargetType;
		private string m_TextValue;
		private int m_IntegerValue;
		#endregion

		#region INotifyPropertyChanged Interface

		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion

		#region Public Accessors

		[PrimaryKey]
		public int BillingGroupID
		{
			get
			{
				return m_BillingGroupID;
			}
			set
			{
				m_BillingGroupID = value;
				OnPropertyChanged("BillingGroupID");
			}
		}

		[PrimaryKey]
		public string TargetType
		{
			get
			{
				return m_TargetType;
			}
			set
			{
				m_TargetType = value;
				OnPropertyChanged("TargetType");
			}
		}

		[PrimaryKey]
		public string TextValue
		{
			get
			{
				return m_TextValue;
			}
			set
			{
				m_TextValue = value;
				OnPropertyChanged("TextValue");
			}
		}

		[PrimaryKey]
		public int IntegerValue
		{
			get
			{
				return m_IntegerValue;
			}
			set
			{
				m_IntegerValue = value;
				OnPropertyChanged("IntegerValue");
			}
		}
		#endregion
	}
}

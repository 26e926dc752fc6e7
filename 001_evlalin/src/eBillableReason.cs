/*
 * Holds a billable reason as an ID and a Reason text, raising PropertyChanged with the property's
 * name each time either is set.
 */
using System.ComponentModel;

namespace evlalin
{
	public class eBillableReason : INotifyPropertyChanged
	{
		#region Private Members

		private int m_BillableReasonID;
		private string m_Reason;
		#endregion

		#region INotifyPropertyChanged Interface

		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// A no-op when no handler is subscribed.
		/// </summary>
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
		public int BillableReasonID
		{
			get
			{
				return m_BillableReasonID;
			}
			set
			{
				m_BillableReasonID = value;
				OnPropertyChanged("BillableReasonID");
			}
		}

		public string Reason
		{
			get
			{
				return m_Reason;
			}
			set
			{
				m_Reason = value;
				OnPropertyChanged("Reason");
			}
		}
		#endregion

		#region eBillableReason Method
		/// <summary>
		/// Reason starts as an empty string, so a new instance can be read without a null check.
		/// </summary>
		public eBillableReason()
		{
			this.Reason = string.Empty;
		}
		#endregion
	}
}

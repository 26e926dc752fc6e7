/*
 * Represents one ancillary reference attached to a work order, keyed by all three of its
 * properties (WorkOrderID, AncillaryReferenceCodeID and AncillaryReference), each marked
 * PrimaryKey. Every setter stores its value and then raises PropertyChanged with the property's
 * name, whether or not the value changed.
 */
using System.Data.SqlClient;
using System.ComponentModel;

namespace evlalin
{
	public class eWorkOrderAncillaryReference : INotifyPropertyChanged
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

		private int m_AncillaryReferenceCodeID;
		[PrimaryKey]
		public int AncillaryReferenceCodeID
		{
			get { return this.m_AncillaryReferenceCodeID; }
			set
			{
				this.m_AncillaryReferenceCodeID = value;
				OnPropertyChanged("AncillaryReferenceCodeID");
			}
		}

		private string m_AncillaryReference;
		[PrimaryKey]
		public string AncillaryReference
		{
			get { return this.m_AncillaryReference; }
			set
			{
				this.m_AncillaryReference = value;
				OnPropertyChanged("AncillaryReference");
			}
		}

		/// <summary>
		/// Gives the string key part an empty-string start so a fresh instance holds no null key
		/// string; a later setter call may still assign null.
		/// </summary>
		public eWorkOrderAncillaryReference()
		{
			this.AncillaryReference = string.Empty;
		}
	}
}

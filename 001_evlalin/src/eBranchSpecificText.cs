/*
 * Holds a named piece of text content for one branch, with BranchID and Name both marked
 * PrimaryKey, and raises PropertyChanged when any property is set.
 */
using System.ComponentModel;

namespace evlalin
{
	public class eBranchSpecificText : INotifyPropertyChanged
	{
		#region Private Members

		private int m_BranchID;
		private string m_Name;
		private string m_Content;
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
		public int BranchID
		{
			get
			{
				return m_BranchID;
			}
			set
			{
				m_BranchID = value;
				OnPropertyChanged("BranchID");
			}
		}

		/// <summary>
		/// Starts empty, so a new instance carries an empty string as its Name key value until set.
		/// </summary>
		[PrimaryKey]
		public string Name
		{
			get
			{
				return m_Name;
			}
			set
			{
				m_Name = value;
				OnPropertyChanged("Name");
			}
		}

		public string Content
		{
			get
			{
				return m_Content;
			}
			set
			{
				m_Content = value;
				OnPropertyChanged("Content");
			}
		}
		#endregion

		#region eBranchSpecificText Method
		/// <summary>
		/// Name and Content start as empty strings and BranchID at 0.
		/// </summary>
		public eBranchSpecificText()
		{
			this.Name = string.Empty;
			this.Content = string.Empty;
		}
		#endregion
	}
}

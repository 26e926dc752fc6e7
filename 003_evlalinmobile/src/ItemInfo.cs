/*
 * Holds one stock item's identifiers and flags as a bindable model. Each property setter stores
 * its value and then raises PropertyChanged with the property's name, so Xamarin.Forms bindings
 * refresh. Setters raise the event even when the new value equals the old one.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

using Xamarin.Forms;

namespace evlalin.mobile
{
	public class ItemInfo : INotifyPropertyChanged
	{
		private int m_StockItemID;
		private string m_ItemName;
		private string m_ItemShortName;
		private string m_PartNumber;
		private string m_SerialNumber;
		private bool m_Serialized;
		private bool m_Consumable;

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// When no handler is attached, nothing is raised, so the setters run quietly during
		/// construction before any binding subscribes.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		public int StockItemID
		{
			set
			{
				m_StockItemID = value;
				OnPropertyChanged("StockItemID");
			}
			get { return m_StockItemID; }
		}

		public string ItemName
		{
			set
			{
				m_ItemName = value;
				OnPropertyChanged("ItemName");
			}
			get { return m_ItemName; }
		}

		public string ItemShortName
		{
			set
			{
				m_ItemShortName = value;
				OnPropertyChanged("ItemShortName");
			}
			get { return m_ItemShortName; }
		}

		public string PartNumber
		{
			set
			{
				m_PartNumber = value;
				OnPropertyChanged("PartNumber");
			}
			get { return m_PartNumber; }
		}

		public string SerialNumber
		{
			set
			{
				m_SerialNumber = value;
				OnPropertyChanged("SerialNumber");
			}
			get { return m_SerialNumber; }
		}

		public bool Serialized
		{
			set
			{
				m_Serialized = value;
				OnPropertyChanged("Serialized");
			}
			get { return m_Serialized; }
		}

		public bool Consumable
		{
			set
			{
				m_Consumable = value;
				OnPropertyChanged("Consumable");
			}
			get { return m_Consumable; }
		}

		/// <summary>
		/// Starts the three name fields as empty strings rather than null. SerialNumber stays null,
		/// and the ID and flags keep their defaults of 0 and false.
		/// </summary>
		public ItemInfo()
		{
			ItemName = string.Empty;
			ItemShortName = string.Empty;
			PartNumber = string.Empty;
		}
	}
}

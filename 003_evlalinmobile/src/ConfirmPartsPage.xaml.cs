/*
 * Shows inventory detail rows supplied through Items, lets the user pick one and closes with true
 * on OK or false on Cancel. The list is bound only on the first appearance, so Items must be set
 * before the page first shows. OK copies the chosen row into a new eStockItem and keeps its serial
 * number.
 */
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace evlalin.mobile
{
	[XamlCompilation( XamlCompilationOptions.Compile )]
	public partial class ConfirmPartsPage : DialogPage
	{
		public eStockItem SelectedItem { get; private set; }

		public string SerialNumber { get; private set; }

		public ObservableCollection<vItemInventoryDetail> Items { get; set; }

		public ConfirmPartsPage()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Counts appearances so that Init runs only once.
		/// </summary>
		int m_appearingCount = 0;

		private async void OnAppearing(object sender, EventArgs e)
		{
			try
			{
				m_appearingCount++;
				if( m_appearingCount == 1 )
				{
					await Init();
				}
			}
			catch( Exception ex )
			{
				await App.ShowMessage( ex, Title );
			}
		}

		private async System.Threading.Tasks.Task Init()
		{
			await System.Threading.Tasks.Task.CompletedTask;

			c_parts.ItemsSource = Items;
		}

		private async void OnCancel( object sender, System.EventArgs e )
		{
			await EndDialog( false );
		}

		private async void OnOK( object sender, System.EventArgs e )
		{
			if( c_parts.SelectedItem == null )
			{
				await App.ShowMessage( "Please select item first", Title );
				return;
			}

			var itm = c_parts.SelectedItem as vItemInventoryDetail;

			SelectedItem = new eStockItem();
			// SelectedItem and SerialNumber are set only on this confirmed path, so they stay null
			// after Cancel.
			Copy.CopyMembers( itm, SelectedItem, "" );
			SerialNumber = itm.SerialNumber;

			await EndDialog( true );
		}
	}
}

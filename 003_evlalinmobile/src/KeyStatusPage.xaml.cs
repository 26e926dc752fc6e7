/*
 * Shows the signed-in technician's key custody status and lets them change it. OnAppearing runs
 * ShowStatus, which reads the technician's newest key audit row, turns its start and end times
 * into a status and icon, and sets the action button's label. ActionClick acts on the status and
 * row that ShowStatus cached in fields. When the key is not being carried, it inserts a newly
 * started row; when it is, it opens StoreKeyPage for that row. Either way the display is refreshed
 * afterwards.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace evlalin.mobile
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class KeyStatusPage : ContentPage
	{
		/// <summary>
		/// Only ShowStatus sets this, and ActionClick branches on it, so it must come from the
		/// latest read.
		/// </summary>
		KeyStatus m_status;
		/// <summary>
		/// Holds the newest audit row, or null when there is none; it is handed to StoreKeyPage
		/// when storing.
		/// </summary>
		eKeyAudit m_audit = null;
		public KeyStatusPage ()
		{
			InitializeComponent ();
		}

		async void OnAppearing( object sender, EventArgs e )
        {
            try
			{
				using ( new InProgress( this ) )
				{
					await ShowStatus();
				}
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, Title);
            }
        }

		async Task ShowStatus()
        {
            MdiImageSource value = new MdiImageSource();
            value.Size = 64;

            // Reads at most one row, the one with the highest KeyAuditID for this technician, so
            // the newest row is judged by ID order.
            DbList<eKeyAudit> list = await App.Access.Read<eKeyAudit>("Top 1 *", "TechnicianID = {0} order by KeyAuditID desc ", "", App.UserID);
            m_audit = list.FirstOrDefault();
            if (m_audit == null)
            {
                m_status = KeyStatus.NA;
                value.Glyph = "\uDB83\uDE5F";
                value.Color = Color.Black;
            }
            else if (m_audit.StartTime.HasValue && !m_audit.EndTime.HasValue)
            {
                m_status = KeyStatus.Carrying;
                value.Glyph = "\uDB82\uDFE4";
                value.Color = Color.Red;
            }
            else if (m_audit.StartTime.HasValue && m_audit.EndTime.HasValue)
            {
                m_status = KeyStatus.Stored;
                if (m_audit.Storage == KeyStorage.Locker.ToString())
                {
                    value.Glyph = "\uDB80\uDEDC";
                }
                else
                {
                    value.Glyph = "\uDB82\uDE6A";
                }
                value.Color = Color.Green;
            }
            else
            {
                // A newest row with no start time counts as NA, the same as having no rows.
                m_status = KeyStatus.NA;
                value.Glyph = "\uDB83\uDE5F";
                value.Color = Color.Black;
            }

            c_status.Text = m_status.ToString();
            c_statusIcon.Source = value;
            // Carrying offers storing, while Stored and NA offer starting a new carry.
            if (m_status == KeyStatus.Carrying)
            {
                c_action.Text = "Store Key";
            }
            else
            {
                c_action.Text = "Start Carrying Key";
            }
        }

		async void ViewClick( object sender, EventArgs e )
		{
		    try
			{
				using ( new InProgress( this ) )
				{
					TechKeyStatusPage page = new TechKeyStatusPage();
					await Navigation.PushAsync(page);
				}
			}
		    catch (Exception ex)
		    {
		        await App.ShowMessage(ex, Title);
		    }
		}

		async void ActionClick( object sender, EventArgs e )
		{
			try
			{
				using ( new InProgress() )
				{
					// Stored and NA both begin a new carry with a fresh audit row, which
					// ShowStatus then reads as Carrying.
					if (m_status != KeyStatus.Carrying)
                    {
                        eKeyAudit audit = new eKeyAudit();
                        audit.KeyAuditID = await App.Access.CreateID("KeyAuditID", int.MaxValue, 1);
                        audit.TechnicianID = App.UserID;
                        // EndTime stays unset, which is what makes ShowStatus read this row as
                        // Carrying.
                        audit.StartTime = DateTime.UtcNow;
                        audit.StartTimeLocal = DateTime.Now;
                        await App.Access.Insert(audit);
                        await ShowStatus();
                    }
                    else
                    {
                        StoreKeyPage page = new StoreKeyPage();
                        page.Audit = m_audit;
                        // Refreshes once the store is confirmed, so the status reflects the
                        // changed row rather than the cached one.
                        page.StoreConfirmed += async (s, a) => { await ShowStatus(); };
                        await Navigation.PushAsync(page);
                    }
				}
			}
		    catch (Exception ex)
		    {
		        await App.ShowMessage(ex, Title);
		    }
		}
	}
}

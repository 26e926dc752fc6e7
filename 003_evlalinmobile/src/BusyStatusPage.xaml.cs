/*
 * Lets the current user see, set or clear a timed busy status. On first appearance the page loads
 * all busy reasons into the picker; on every appearance it queries the user's active busy record
 * and switches the form between a read-only "Clear" view and an editable "Set" view. The OK
 * handler either ends the active record or inserts a new one from the form, then re-queries. The
 * m_busy field, filled by ShowStatus, decides which path OK takes.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Serialization;


using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace evlalin.mobile
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BusyStatusPage : ContentPage
    {
        /// <summary>
        /// Filled once by Init; ShowStatus looks up the active record's reason here, so Init must
        /// finish before the first ShowStatus.
        /// </summary>
        ObservableCollection<eBusyReason> m_reasons;
        eBusy m_busy;
        /// <summary>
        /// Counts appearances so that loading reasons and subscribing the picker handler happen
        /// only on the first one.
        /// </summary>
        int m_appearingCount;
        public BusyStatusPage()
        {
            InitializeComponent();
        }
        async void OnAppearing(object sender, EventArgs e)
        {
            try
            {
                using (new InProgress(this))
                {
                    m_appearingCount++;
                    if (m_appearingCount == 1)
                        await Init();
                    await ShowStatus();
                    // Subscribed only after the first ShowStatus, so the selection it sets is not
                    // overwritten by the reason's default description and do-not-page flag.
                    if (m_appearingCount==1)
                        c_reason.SelectedIndexChanged += C_reason_SelectedIndexChanged;
                }
            }
            catch (Exception x)
            {
                // Any failure, including the validation AppExceptions thrown in OnOK, is reported
                // as a message titled with this page's title.
                await App.ShowMessage(x, Title);
            }
        }
        void C_reason_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A null selection, as set by ShowStatus when no record is active, leaves the form
            // unchanged.
            eBusyReason rsn = c_reason.SelectedItem as eBusyReason;
            if (rsn == null)
                return;
            c_desc.Text = rsn.BusyReasonDefaultDescription;
            c_dsp.IsToggled = rsn.DoNotPage;
        }
        async Task Init()
        {
            using (new InProgress(this))
            {
                m_reasons = await App.Access.Read<eBusyReason>("*");
                c_reason.ItemsSource = m_reasons;
            }
        }
        async Task ShowStatus()
        {
            // A record counts as active when it has a start time and either no end time or an end
            // time after now in UTC; only the first row is used.
            DbList<eBusy> lst = await App.Access.Read<eBusy>("Top 1 *", "UserID = {0} and (StartTime is not null) and (EndTime is null or EndTime > {1})", "", App.UserID, DateTime.UtcNow);
            m_busy = lst.FirstOrDefault();
            if (m_busy != null)
            {
                // If the record's reason is not in the loaded list, FirstOrDefault gives null and
                // the picker shows no selection.
                c_reason.SelectedItem = m_reasons.Where(r => r.BusyReasonID == m_busy.BusyReasonID).FirstOrDefault();
                c_reason.IsEnabled = false;
                c_desc.Text = m_busy.Description;
                c_desc.IsReadOnly = true;
                c_duration.IsVisible = false;
                c_start.Text = m_busy.StartTime.Value.ToLocalTime().ToDisplayWithTime();
                c_start.IsVisible = true;
                if (m_busy.EndTime.HasValue)
                    c_end.Text = m_busy.EndTime.Value.ToLocalTime().ToDisplayWithTime();
                c_end.IsVisible = true;
                c_dsp.IsToggled = m_busy.DoNotPage;
                c_ok.Text = "Clear";
                c_ok.ImageSource = new MdiImageSource { Size = 24, Color = Color.Wheat, Glyph = "\uDB80\uDDFE" };
            }
            else
            {
                c_reason.IsEnabled = true;
                c_reason.SelectedItem = null;
                c_desc.Text = "";
                c_desc.IsReadOnly = false;
                c_duration.IsVisible = true;
                c_start.IsVisible = false;
                c_end.IsVisible = false;
                c_dsp.IsToggled = false;
                c_ok.Text = "Set";
                c_ok.ImageSource = new MdiImageSource { Size = 24, Color = Color.Wheat, Glyph = "\uDB80\uDD2C" };
            }

        }
        async void OnOK(object sender, EventArgs e)
        {
            try
            {
                using (new InProgress(this))
                {
                    if (m_busy != null)
                    {
                        // Clearing stamps the end time instead of deleting, so the record no
                        // longer matches the active query in ShowStatus.
                        m_busy.EndTime = DateTime.UtcNow;
                        await App.Access.Update(m_busy);
                    }
                    else
                    {
                        eBusyReason rsn = c_reason.SelectedItem as eBusyReason;
                        if (rsn == null)
                            throw new AppException("Select busy reason");
                        // Duration is in minutes: "30" gives an end time 30 minutes after the
                        // start; zero or negative values are rejected.
                        int duration = c_duration.Text.ToInt();
                        if (duration <= 0)
                            throw new AppException("Enter duration");
                        eBusy b = new eBusy();
                        // The new ID is obtained from the data layer before the insert.
                        b.BusyID = await App.Access.CreateID("BusyID");
                        b.BusyReasonID = rsn.BusyReasonID;
                        b.UserID = App.UserID;
                        b.BusyReason = rsn.BusyReasonName;
                        b.Description = c_desc.Text;
                        b.StartTime = DateTime.UtcNow;
                        b.EndTime = b.StartTime.Value.AddMinutes(duration);
                        b.DoNotPage = c_dsp.IsToggled;
                        await App.Access.Insert(b);
                    }
                    await ShowStatus();
                }
                // Reached only when the update or insert and the refresh did not throw.
                WorkTasksPage.FreshStart = true;
            }
            catch (Exception x)
            {
                await App.ShowMessage(x, Title);
            }
        }
    }
}

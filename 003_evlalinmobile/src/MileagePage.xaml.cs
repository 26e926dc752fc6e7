/*
 * Lets the signed-in technician view, report or remove a mileage value for the date chosen in the
 * picker. Each event handler runs its work inside an InProgress using block and passes any
 * exception to App.ShowMessage. Every read, update and delete first finds the record through
 * GetMileage, which matches on App.UserID and the picker's date. OnSet updates the record it finds
 * or inserts a new one, and OnRemove deletes the record it finds.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace evlalin.mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MileagePage : ContentPage
    {
        public MileagePage()
        {
            InitializeComponent();
        }

        async void OnAppearing(object sender, EventArgs e)
        {
            try
            {
                using (var ip = new InProgress(this))
                {
                    // Sets the picker back to today each time the handler runs, then loads the
                    // value for that date.
                    c_date.Date = DateTime.Today;

                    await ShowMilieage();
                }
            }
            catch (System.Exception exp)
            {
                await App.ShowMessage(exp, Title);
            }
        }

        async Task ShowMilieage()
        {
            var mileage = await GetMileage();
            // When no record exists for the date the field is blank; otherwise the value shows
            // with two decimals, so 12.5 shows as "12.50".
            if (mileage == null)
                c_mileage.Text = "";
            else
                c_mileage.Text = mileage.Mileage.ToString("F2");
        }

        async void OnRemove(object sender, EventArgs e)
        {
            try
            {
                // Leaves the record untouched if the user declines.
                if (!await App.Confirm($"Remove the record for {c_date.Date.ToDisplay()}?", "LANSARA Mobile"))
                    return;
                using (var ip = new InProgress())
                {
                    var mileage = c_mileage.Text.ToDouble();

                    var record = await GetMileage();
                    if (record != null)
                    {
                        await App.Access.Delete<eMileage>(record);
                        c_mileage.Text = "";

                        await this.ShowToastSuccess($"Removed");
                    }
                    else throw new Exception($"No record found for {c_date.Date.ToDisplay()}");
                }
            }
            catch (System.Exception exp)
            {
                await App.ShowMessage(exp, Title);
            }
        }

        async void OnSet(object sender, EventArgs e)
        {
            try
            {
                using (var ip = new InProgress())
                {
                    var mileage = c_mileage.Text.ToDouble();

                    var record = await GetMileage();
                    // Only the first record that matches the user and date is changed.
                    if (record != null)
                    {
                        record.Mileage = mileage;

                        await App.Access.Update(record);
                    }
                    else
                    {
                        // RptDate stores only the date part of the picker value, so GetMileage
                        // matches this record again by date.
                        record = new eMileage()
                        {
                            MileageID = await App.Access.CreateID("MileageID"),
                            TechnicianID = App.UserID,
                            RptDate = c_date.Date.Date,
                            Mileage = mileage,
                        };

                        await App.Access.Insert(record);
                    }
                }

                // The toast shows only after the using block has ended and the write has finished
                // without throwing.
                await this.ShowToastSuccess($"Reported");
            }
            catch (System.Exception exp)
            {
                await App.ShowMessage(exp, Title);
            }
        }

        async void DateSelectedChanged(object sender, DateChangedEventArgs e)
        {
            try
            {
                using (var ip = new InProgress())
                {
                    await ShowMilieage();
                }
            }
            catch (System.Exception exp)
            {
                await App.ShowMessage(exp, Title);
            }
        }

        async Task<eMileage> GetMileage()
        {
            var mileages = await App.Access.Read<eMileage>("*", "TechnicianID = {0} and RptDate = {1}", "", App.UserID, c_date.Date.Date);

            // Returns null when no row matches.
            return mileages.FirstOrDefault();
        }
    }
}

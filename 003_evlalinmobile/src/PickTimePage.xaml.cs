/*
 * Date and time picker dialog: on first appearance it loads Time into separate date and time
 * pickers, then Set combines them back into Time and Remove clears it, each closing the dialog
 * with true.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace evlalin.mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PickTimePage : DialogPage
    {
        /// <summary>
        /// Only the first appearance runs Init, so a page that reappears keeps the user's picker
        /// edits.
        /// </summary>
        int m_appearingCount = 0;


        public PickTimePage()
        {
            InitializeComponent();
        }
        // PROPERTIES

        public DateTime? Time { get; set; }


        private void OnAppearing(object sender, EventArgs e)
        {
            m_appearingCount++;

            if (m_appearingCount == 1)
            {
                Init();
            }
        }
        void Init()
        {

            if (Time == null)
            {
                Time = DateTime.Now;
            }
            // Time is non-null here because a missing value was defaulted to now.
            c_date.Date = Time!.Value.Date;
            c_time.Time = Time.Value.TimeOfDay;


        }

        async void OnSet(object? sender, EventArgs e)
        {
            // The date picker's midnight value plus a time-of-day such as 14:30 gives that day at
            // 14:30.
            Time = c_date.Date.Add(c_time.Time);
            await EndDialog(true);
        }
        async void OnRemove(object? sender, EventArgs e)
        {
            // A null Time means no time was chosen.
            Time = null;
            await EndDialog(true);
        }


    }
}

/*
 * Lets the user add, edit and delete the parts lines of one activity in a loaded work order. On
 * first appearance, Init loads the work order by WorkOrderID, finds the activity whose LineNumber
 * matches, and binds the form to a scratch part, m_part, and the list to a copy of that activity's
 * parts. Save and delete change both the visible list and m_activity.Parts, write m_srInfo back
 * into the work order, and save it between Lock and Unlock. After each successful change the page
 * clears the form and sends a "PartsUpdate" message carrying the work order ID and line number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using evlalin.ThirdParty.Ralsarex;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace evlalin.mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RalsarexPartsPage : ContentPage
    {
        /// <summary>
        /// Scratch part bound to the form; saved rows get its values copied in, so it is never
        /// itself placed in a list.
        /// </summary>
        private RalsarexPart m_part;
        private int m_appearingCount;
        /// <summary>
        /// Row picked through EditCommand; null means the next save adds a new row.
        /// </summary>
        private RalsarexPart m_currentEditingRow;
        private ObservableCollection<PartTransactionType> m_codeList;
        private ActivityInfo m_activity;
        private SrInfo m_srInfo;
        private MobileWorkOrder m_wo;
        /// <summary>
        /// Each read builds a new Command, which passes the row's part to DeletePart.
        /// </summary>
        public ICommand DeleteCommand => new Command<RalsarexPart>(async (part) => await DeletePart(part));
        public ICommand EditCommand => new Command<RalsarexPart>((part) => EditPart(part));
        public int WorkOrderID { get; set; }
        public int LineNumber { get; set; }
        private ObservableCollection<RalsarexPart> PartList { get; set; }

        public RalsarexPartsPage()
        {
            InitializeComponent();
        }

        private async void OnAppearing(object sender, EventArgs e)
        {
            // Counts every appearance so Init runs only once, not again when returning from the
            // scanner or another page.
            m_appearingCount++;

            try
            {
                if (m_appearingCount == 1)
                {
                    await Init();
                }
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, Title);
            }
        }

        private async Task Init()
        {
            // Transaction type choices for the c_type picker come from PartTransactionType.Values.
            m_codeList = new ObservableCollection<PartTransactionType>(PartTransactionType.Values);

            using (new InProgress(this))
            {
                m_part = new RalsarexPart { Quantity = 1 };
                c_type.ItemsSource = m_codeList;
                // The form edits m_part through this binding, so ClearAll and EditPart refill the
                // form by setting m_part's properties.
                BindingContext = m_part;
                m_wo = new MobileWorkOrder(App.Access);
                await m_wo.Load(WorkOrderID);
                m_srInfo = SrInfo.Get(m_wo);
                // If several activities share the line number, the first one is used; if none
                // does, the page reports an error instead of loading.
                m_activity = m_srInfo.Activities.Where(a => a.LineNumber == LineNumber).FirstOrDefault();
                if (m_activity == null)
                {
                    throw new AppException("Cannot find activity for line {0}", LineNumber);
                }
                PartList = new ObservableCollection<RalsarexPart>(m_activity.Parts);
                c_list.ItemsSource = PartList;
            }
        }

        private async void OnSave(object sender, EventArgs e)
        {
            try
            {
                // Checks run in order and stop at the first failure, which the catch below shows
                // as a message.
                if (string.IsNullOrEmpty(m_part.PartNumber))
                {
                    throw new AppException("Please enter part number");
                }

                if (m_part.Quantity == 0)
                {
                    throw new AppException("Please enter qty");
                }

                if (string.IsNullOrEmpty((string)m_part.TransactionType))
                {
                    throw new AppException("Please select transaction type");
                }

                using (new InProgress(this))
                {
                    await m_wo.Lock();
                    try
                    {
                        // The editing row is already in PartList and m_activity.Parts, so copying
                        // into it is enough.
                        if (m_currentEditingRow != null)
                        {
                            Copy.CopyMembers(m_part, m_currentEditingRow);
                        }
                        else
                        {
                            // A fresh object is added so that clearing m_part afterwards leaves
                            // the saved row unchanged.
                            var newPart = new RalsarexPart();
                            Copy.CopyMembers(m_part, newPart);
                            PartList.Add(newPart);
                            m_activity.Parts.Add(newPart);
                        }

                        SrInfo.Set(m_wo, m_srInfo);
                        await m_wo.Save();
                    }
                    finally
                    {
                        // Runs even when Save throws, so a failed save still releases the lock.
                        await m_wo.Unlock();
                    }
                    // Reached only after a successful save; on an exception the form keeps its
                    // values for another attempt.
                    ClearAll();
                    MessagingCenter.Send<ContentPage, (int, int)>(this, "PartsUpdate", (WorkOrderID, LineNumber));
                }
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, Title);
            }
        }

        private void OnClear(object sender, EventArgs e)
        {
            ClearAll();
        }

        private void ClearAll()
        {
            // Reset before the null check, so Clear drops edit mode even if Init has not set
            // m_part.
            m_currentEditingRow = null;

            if (m_part == null)
            {
                return;
            }

            m_part.PartNumber = "";
            // Back to 1, the same default Init gives a new part.
            m_part.Quantity = 1;
            m_part.TransactionType = null;
        }

        private async Task DeletePart(RalsarexPart part)
        {
            try
            {
                if (!await App.Confirm("Are you sure to remove this parts line?", Title))
                {
                    return;
                }

                // Taken out of the visible list first, then from the activity inside the lock
                // before saving.
                PartList.Remove(part);

                using (new InProgress(this))
                {
                    await m_wo.Lock();
                    try
                    {
                        m_activity.Parts.Remove(part);
                        SrInfo.Set(m_wo, m_srInfo);
                        await m_wo.Save();
                    }
                    finally
                    {
                        await m_wo.Unlock();
                    }
                    ClearAll();
                    MessagingCenter.Send<ContentPage, (int, int)>(this, "PartsUpdate", (WorkOrderID, LineNumber));
                }
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, Title);
            }
        }

        private void EditPart(RalsarexPart part)
        {
            m_currentEditingRow = part;
            // Copies the row into m_part, so the bound form shows it for editing.
            Copy.CopyMembers(m_currentEditingRow, m_part);
        }

        private async void OnScanPart(object sender, EventArgs e)
        {
            await Scanner.StartScan(Navigation, c_partNumber);
        }
    }
}

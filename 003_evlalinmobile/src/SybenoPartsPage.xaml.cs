/*
 * Edits the equipment moves stored as a tag array on a work order. The caller sets WorkOrderID and
 * LineNumber. On the first appearance the page loads the work order, reads the EquipmentMoves
 * array into MoveList and binds an empty EquipmentMove, m_move, as the entry form. Saving a valid
 * entry adds a copy to the list and writes the whole list back, and a confirmed delete removes one
 * entry and writes the list back too. Each write ends by sending a PartsUpdate message carrying
 * the work order ID and line number.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using evlalin.ThirdParty.Sybeno;

namespace evlalin.mobile
{
    /// <summary>
    /// The Sybeno equipment moves of a work order, kept in its SybenoProperties/EquipmentMoves tag.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SybenoPartsPage : ContentPage
    {
        private EquipmentMove m_move;
        private int m_appearingCount;
        private MobileWorkOrder m_wo;
        /// <summary>
        /// Each read of this property builds a new Command, whose parameter is the EquipmentMove to
        /// remove.
        /// </summary>
        public ICommand DeleteCommand => new Command<EquipmentMove>(async (move) => await DeleteMove(move));
        public int WorkOrderID { get; set; }
        public int LineNumber { get; set; }
        private ObservableCollection<EquipmentMove> MoveList { get; set; }

        public SybenoPartsPage()
        {
            InitializeComponent();
        }

        private async void OnAppearing(object sender, EventArgs e)
        {
            m_appearingCount++;

            try
            {
                // Loads once, so returning from the scanner keeps the form entries.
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
            using (new InProgress(this))
            {
                c_action.ItemsSource = ResolutionActionCode.Values;
                m_move = new EquipmentMove();
                BindingContext = m_move;
                m_wo = new MobileWorkOrder(App.Access);
                await m_wo.Load(WorkOrderID);
                var moves = new WorkOrderTagObjectHelper(m_wo.Tags).GetArray<EquipmentMove>(WorkOrderTagNamespace.Sybeno, "EquipmentMoves");
                // A missing tag array gives an empty list, so adds and removes have a collection
                // to work on.
                MoveList = moves == null ? new ObservableCollection<EquipmentMove>() : new ObservableCollection<EquipmentMove>(moves);
                c_list.ItemsSource = MoveList;
            }
        }

        private async void OnSave(object sender, EventArgs e)
        {
            try
            {
                if (m_move.Action == null)
                {
                    throw new AppException("Please select action");
                }

                if (string.IsNullOrEmpty(m_move.SerialId))
                {
                    throw new AppException("Please enter serial");
                }

                var newMove = new EquipmentMove();
                // The list gets a separate object, because ClearAll resets the bound m_move in
                // place right after the save.
                Copy.CopyMembers(m_move, newMove);
                MoveList.Add(newMove);
                await SaveMoves();
                ClearAll();
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, Title);
            }
        }

        private async Task DeleteMove(EquipmentMove move)
        {
            try
            {
                if (!await App.Confirm("Are you sure to remove this equipment line?", Title))
                {
                    return;
                }

                MoveList.Remove(move);
                await SaveMoves();
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, Title);
            }
        }

        /// <summary>
        /// Writes the whole list back into the work order tag under a lock.
        /// </summary>
        private async Task SaveMoves()
        {
            using (new InProgress(this))
            {
                // The lock is taken before the tag is rewritten and released in finally, so a Save
                // that throws still reaches the unlock.
                await m_wo.Lock();
                new WorkOrderTagObjectHelper(m_wo.Tags).SetArray(WorkOrderTagNamespace.Sybeno, "EquipmentMoves", MoveList);
                try
                {
                    await m_wo.Save();
                }
                finally
                {
                    await m_wo.Unlock();
                }
                // Sent only after the save returns, with sender type ContentPage and an (int, int)
                // tuple. Subscribers must use those same type arguments to receive it.
                MessagingCenter.Send<ContentPage, (int, int)>(this, "PartsUpdate", (WorkOrderID, LineNumber));
            }
        }

        private void OnClear(object sender, EventArgs e)
        {
            ClearAll();
        }

        private void ClearAll()
        {
            // Resets only the form fields. The listed moves and the saved tag are not touched.
            m_move.Action = null;
            m_move.ModelId = "";
            m_move.TerminalId = "";
            m_move.SerialId = "";
        }

        private async void OnScanSerial(object sender, EventArgs e)
        {
            await Scanner.StartScan(Navigation, c_serial);
        }
    }
}

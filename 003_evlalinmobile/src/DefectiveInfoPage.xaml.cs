/*
 * Records a defective part against a work task. The page binds a caller-supplied
 * WorkTaskPartsModel, and the user picks the part by barcode scan or from the search list. Once a
 * defect reason is entered, it raises ActionConfirmed with Discard or Return. PartsData must be
 * set before the page appears, and each item change updates PartsData in place and then redraws
 * the label.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZXing.Net.Mobile.Forms;

namespace evlalin.mobile {
    [XamlCompilation( XamlCompilationOptions.Compile )]
    public partial class DefectiveInfoPage : ContentPage {

        /// <summary>
        /// Counts calls so that only the first one runs Init; later appearances keep the existing
        /// binding.
        /// </summary>
        int m_appearingCount;
        public event EventHandler<WorkOrderActionType> ActionConfirmed;

        public WorkTaskPartsModel PartsData { get; set; }

        public DefectiveInfoPage() {
            InitializeComponent();
            c_search.ScanPressed += OnScan;
            c_search.ItemSelected += C_search_ItemSelected;
            c_search.ListVisibleChanged += C_search_ListVisibleChanged;
        }

        async void OnAppearing( object sender, System.EventArgs e ) {
            try {
                m_appearingCount++;
                if( m_appearingCount == 1 ) {
                    await Init();
                }
            }
            catch( System.Exception err ) {
                await App.ShowMessage( err, Title );
            }
        }

        async Task Init() {
            await Task.CompletedTask;
            BindingContext = PartsData;
            ShowItem();
        }

        async void OnScan( object sender, EventArgs e ) {
            await AnimationHelper.ShowTouched( sender );
            await Scanner.StartScan( Navigation, async ( barcode ) => {
                try {
                    UIHelper ui = new UIHelper( Navigation );
                    var parsed = await ui.FindPart( barcode );
                    var item = parsed.Item1;
                    if( item == null ) {
                        await this.ShowToastError( "Cannot find this item" );
                        return;
                    }
                    // Updates the shared model in place, so whoever set PartsData sees the new
                    // item and the serial number parsed from the barcode.
                    PartsData.Item = item;
                    PartsData.SerialNumber = parsed.Item2;
                    ShowItem();
                }
                catch( Exception err ) {
                    await App.ShowMessage( err, Title );
                }
            } );
        }

        void C_search_ItemSelected( object sender, ItemInfo e ) {
            // Uses a new eStockItem, so any member not copied from the search result keeps its
            // default value.
            PartsData.Item = new eStockItem();
            Copy.CopyMembers( e, PartsData.Item, "" );
            PartsData.SerialNumber = e.SerialNumber;

            ShowItem();
        }

        void C_search_ListVisibleChanged( object sender, bool searchListVisible ) {
            // A row span of 4 lets the result list cover the rows below it, and a span of 1 gives
            // them back.
            if( searchListVisible )
                Grid.SetRowSpan( c_search, 4 );
            else
                Grid.SetRowSpan( c_search, 1 );

        }

        void ShowItem() {
            // Fails if Item is null, so PartsData must arrive with an Item; during Init that error
            // reaches OnAppearing's catch.
            var text = $"Part #:{PartsData.Item.PartNumber}\n{PartsData.Item.ItemName}";
            c_item.Text = text;
        }

        async void OnCancel( object sender, EventArgs e ) {
            await Navigation.PopAsync();
        }

        async void OnScanSerialNumber( object sender, EventArgs e ) {
            await Scanner.StartScan( Navigation, c_sn );
        }
        async void OnDiscard( object sender, EventArgs e ) {
            // A null or empty defect reason keeps the page open and fires no event.
            if( string.IsNullOrEmpty( PartsData.Defect ) ) {
                await this.ShowToastError( "Please enter defect reason" );
                return;
            }
            // The page is popped before the event fires, so handlers run after it has left the
            // stack.
            await Navigation.PopAsync( false );
            ActionConfirmed?.Invoke( this, WorkOrderActionType.Discard );
        }

        async void OnReturn( object sender, EventArgs e ) {
            if( string.IsNullOrEmpty( PartsData.Defect ) ) {
                await this.ShowToastError( "Please enter defect reason" );
                return;
            }
            await Navigation.PopAsync( false );
            ActionConfirmed?.Invoke( this, WorkOrderActionType.Return );
        }


    }
}

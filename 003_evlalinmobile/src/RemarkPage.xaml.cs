/*
 * Shows the remarks of one work order and lets the user post new ones, edit their own, and attach
 * files or camera photos. On the first appearance only, Init loads the remarks into a
 * RemarkPageModel and makes it the binding context, so WorkOrderID must be set before the page is
 * shown. Posting, editing and attaching all fill fields of that shared model and call PostRemark.
 * Reset then clears the model and hides the cancel button, and the list scrolls to the newest
 * remark.
 */
using Acr.UserDialogs;
using Plugin.Media;
using SkiaSharp;
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace evlalin.mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RemarkPage : ContentPage
    {
        public RemarkPage()
        {
            InitializeComponent();
            // Only on iOS do the focus handlers resize the bottom row; on Android, OnAppearing
            // switches the window's soft input mode to Resize instead.
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                c_remark.Focused += C_remark_Focused;
                c_remark.Unfocused += C_remark_Unfocused;
            }

        }


        /// <summary>
        /// Bytes in one megabyte, used for the attachment limit: 25 * 1,048,576 = 26,214,400 bytes.
        /// </summary>
        int MB = 1024 * 1024;
        /// <summary>
        /// Counts appearances so that Init runs only the first time; coming back to the page later
        /// does not reload or rebind.
        /// </summary>
        int m_appearingCount;


        public int WorkOrderID { get; set; }

        public RemarkPageModel RemarkData { get; set; }

        /// <summary>
        /// Each get builds a new Command, and the tapped item's remark arrives as the command
        /// parameter.
        /// </summary>
        public ICommand CopyCommand
        {
            get
            {
                return new Command<vWorkOrderRemark>(async (remark) =>
                {
                    await Clipboard.SetTextAsync(remark.Content);
                });
            }
        }

        public ICommand EditCommand
        {
            get
            {
                return new Command<vWorkOrderRemark>(async (remark) =>
                {
                    await EditRemark(remark);
                });
            }
        }

        public ICommand ViewCommand
        {
            get
            {
                return new Command<vWorkOrderRemark>(async (remark) =>
                {
                    await ViewDocument(remark);
                });
            }
        }


        private void C_remark_Unfocused(object sender, FocusEventArgs e)
        {
            // A height of 0 collapses the spacer row once the entry loses focus.
            c_bottom.Height = new GridLength(0);
        }

        private void C_remark_Focused(object sender, FocusEventArgs e)
        {
            // Reserves 350 units below the entry while it has focus.
            c_bottom.Height = new GridLength(350);
        }

        private async void OnAppearing(object sender, EventArgs e)
        {
            // The soft input mode is application wide, so it is set to Resize here and restored to
            // Pan in OnDisappearing.
            Xamarin.Forms.PlatformConfiguration.AndroidSpecific.Application.UseWindowSoftInputModeAdjust(Application.Current.On<Xamarin.Forms.PlatformConfiguration.Android>(), Xamarin.Forms.PlatformConfiguration.AndroidSpecific.WindowSoftInputModeAdjust.Resize);

            m_appearingCount++;
            try
            {
                // The counter is incremented before this check, so if Init fails, later
                // appearances do not retry it.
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

        private void OnDisappearing(object sender, EventArgs e)
        {
            Xamarin.Forms.PlatformConfiguration.AndroidSpecific.Application.UseWindowSoftInputModeAdjust(Application.Current.On<Xamarin.Forms.PlatformConfiguration.Android>(), Xamarin.Forms.PlatformConfiguration.AndroidSpecific.WindowSoftInputModeAdjust.Pan);
        }

        private async Task Init()
        {
            using (new InProgress(this))
            {
                if (App.IsThirdParty)
                {
                    c_internalCaption.IsVisible = false;
                    c_internal.IsVisible = false;
                }

                // The page is acknowledged before the remarks are loaded.
                await OrderHandler.AckowlegePage(WorkOrderID);
                RemarkData = new RemarkPageModel();
                RemarkData.WorkOrderID = WorkOrderID;
                await RemarkData.GetRemarks();
                // The model is bound only after GetRemarks has filled it, so the view sees the
                // loaded list.
                this.BindingContext = RemarkData;
                ScrollToEnd();
                // Subscribed after the first scroll; from then on every layout change scrolls the
                // list to the end again.
                c_rootGrid.LayoutChanged += LayoutSzieChanged;
            }
        }

        private void ScrollToEnd()
        {
            // With 5 remarks this scrolls to index 4; an empty list is skipped, since Count - 1
            // would be -1.
            if (RemarkData.Remarks.Count > 0)
            {
                c_cvRemark.ScrollTo(RemarkData.Remarks.Count - 1, -1, ScrollToPosition.MakeVisible, true);
            }
        }

        void OnItemTapped(Object sender, EventArgs e)
        {
        }

        async void OnPostRemark(System.Object sender, System.EventArgs e)
        {
            try
            {
                using (new InProgress(prompt: "Posting"))
                {
                    // PostRemark returns the posted remark, which is kept so the list can scroll
                    // to it after Reset clears the input.
                    var remark = await RemarkData.PostRemark();
                    Reset();
                    c_cvRemark.ScrollTo(remark, null, ScrollToPosition.MakeVisible, true);
                }
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, Title);
            }
        }

        private async Task EditRemark(vWorkOrderRemark remark)
        {

            try
            {
                // The owner check runs before any field is copied, so a rejected edit leaves the
                // model unchanged.
                if (App.UserID != remark.UserID) throw new AppException("You can only change your own remark");
                RemarkData.WorkOrderID = remark.WorkOrderID;
                RemarkData.EditingRemark = remark;
                RemarkData.Content = remark.Content;
                RemarkData.IsInternal = remark.RemarkType == WorkOrderRemarkType.Internal.ToString(); 
                RemarkData.ManagerReviewRequested = remark.ManagerReviewRequested;
                RemarkData.IsImportant = remark.IsImportant;              
                // A visible cancel button marks edit mode, which OnRemarkTextChanged reads.
                c_cancel.IsVisible = true;
                c_remark.Focus();
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, Title);
            }
        }

        void OnRemarkTextChanged(System.Object sender, TextChangedEventArgs e)
        {
            // The attachment button shows only when the text is empty and no edit is in progress.
            // While editing, clearing all the text still leaves send and cancel visible.
            if (c_remark.Text.Length == 0 && !c_cancel.IsVisible)
            {
                c_attachment.IsVisible = true;
                c_sendCancel.IsVisible = false;
            }
            else
            {
                c_attachment.IsVisible = false;
                c_sendCancel.IsVisible = true;
            }
        }

        async void OnAttachment(System.Object sender, System.EventArgs e)
        {
            try
            {

                var result = await FilePicker.PickAsync();
                if (result == null)
                    return;

                var stream = await result.OpenReadAsync();
                // The size is checked before any prompt or upload; a file of 26,214,401 bytes or
                // more is rejected.
                if (stream.Length > 25 * MB) throw new AppException(string.Format("File too large. Up to 25MB allowed"));
                await UploadAttachment(result.FileName, stream);
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, Title);
            }
        }
        private async Task UploadAttachment(string fileName, Stream fileContent)
        {
            var title = "File: " + fileName;
            // DisplayPromptAsync returns null only on Cancel, so an empty comment still uploads.
            var content = await DisplayPromptAsync(title, "Add comment", "Upload", "Cancel", null, maxLength: -1, null, "");
            if (content == null) return;
            using (new InProgress(prompt: "Uploading"))
            {
                RemarkData.Content = content;
                RemarkData.FileName = fileName;
                // The remark is posted first because its WorkOrderRemarkID names the storage path
                // of the file.
                var remark = await RemarkData.PostRemark();
                var extension = Path.GetExtension(RemarkData.FileName);
                var fc = fileContent;
                // The stream is rewound to the start so the upload reads the whole file.
                fc.Position = 0;
                await App.Access.UploadFileToStorage($"crc2/attachments/workorderremarks/{remark.WorkOrderRemarkID}", fc);
                Reset();
                c_cvRemark.ScrollTo(remark, null, ScrollToPosition.MakeVisible, true);
            }
        }

        async void OnCamera(System.Object sender, System.EventArgs e)
        {
            try
            {
                // The media plugin is initialized before its camera flags are read.
                await CrossMedia.Current.Initialize();
                if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
                {
                    await App.ShowMessage("No camera available.", Title);
                    return;
                }
                var file = await CrossMedia.Current.TakePhotoAsync(new Plugin.Media.Abstractions.StoreCameraMediaOptions { Name = "Picture.jpg", SaveToAlbum = true });
                if (file == null) return;
                // The saved photo's file name is used as the attachment name.
                await UploadAttachment(Path.GetFileName(file.Path), file.GetStream());

            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, Title);
            }

        }

        private async Task ViewDocument(vWorkOrderRemark remark)
        {
            await UIHelper.ViewDocument(remark);
        }
        private void LayoutSzieChanged(object sender, EventArgs e)
        {
            ScrollToEnd();
        }

        async void OnUserTappged(System.Object sender, System.EventArgs e)
        {
            await AnimationHelper.ShowTouched(sender);
            try
            {
                // The sender must be a Label bound to a remark; any other sender throws, and the
                // catch below shows the error.
                var remark = (sender as Label).BindingContext as vWorkOrderRemark;
                await OrderHandler.PhoneUser(remark.UserID);
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, Title);
            }
        }

        async void OnCancel(System.Object sender, System.EventArgs e)
        {
            // Declining the confirmation keeps the draft and the edit state as they are.
            if (!await App.Confirm("Discard your change?", Title)) return;
            Reset();
        }

        void Reset()
        {
            // Hiding cancel returns OnRemarkTextChanged to non-edit mode.
            c_cancel.IsVisible = false;
            RemarkData.Clear();

        }
    }
}

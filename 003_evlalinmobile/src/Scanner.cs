/*
 * Pushes a ZXing scanner page onto the given navigation stack and hands the decoded text to a
 * caller-supplied callback once a barcode is read. The result handler pops the page before running
 * the callback. A failure to push the page is shown to the user through App.ShowMessage. The Entry
 * overload simply routes the scanned text into the Entry's Text.
 */
using System;
using System.Threading.Tasks;

using Xamarin.Essentials;
using Xamarin.Forms;

using ZXing;
using ZXing.Net.Mobile.Forms;

namespace evlalin.mobile
{
    public static class Scanner
    {
        public static async Task StartScan(INavigation navigation, Action<string> action)
        {
            var options = new ZXingDefaultOverlay
                              {
                                  TopText = "Please scan the product barcode",
                                  BottomText = "Align the barcode with the red line",
                                  ShowFlashButton = true
                              };

            var scanPage = new ZXingScannerPage(null, options);
            scanPage.Title = "Scan Barcode";
            scanPage.HasTorch = true;
            // The overlay's flash button and the page's HasTorch flag both drive the same torch
            // toggle.
            options.FlashCommand = new Command(() => scanPage.ToggleTorch());

            scanPage.OnScanResult += (result) =>
            {
                // Scanning is switched off first so no further results are raised while the pop
                // waits in the main-thread queue.
                scanPage.IsScanning = false;
                Device.BeginInvokeOnMainThread(async () =>
                {
                    // The page is popped without animation before the callback runs, so the
                    // callback sees the calling page back on top.
                    await navigation.PopAsync(false);
                    action(result.Text);
                });
            };

            // Present barcode page...
            try { await navigation.PushAsync(scanPage); }
            catch (Exception ex) { await App.ShowMessage(ex, "Scan Parts"); }
        }

        public static async Task StartScan(INavigation navigation, Entry entry)
        {
            await StartScan(navigation, barcode =>
            {
                entry.Text = barcode;
            });
        }
    }
}

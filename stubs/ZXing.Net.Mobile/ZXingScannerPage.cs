// Stands in for ZXing.Net.Mobile.Forms.ZXingScannerPage: a page that shows the camera and raises
// OnScanResult, off the UI thread, for each barcode it reads while it is shown and scanning. The
// camera here is the caller: Scan(text) holds a barcode before it; one held while no page scans
// waits for the next page.
using System;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using Xamarin.Forms;
using ZXing.Mobile;

namespace ZXing.Net.Mobile.Forms
{
    public class ZXingScannerPage : ContentPage
    {
        public delegate void ScanResultDelegate(Result result);

        private static readonly Channel<Result> m_barcodes = Channel.CreateUnbounded<Result>();

        private readonly object m_lock = new object();
        private bool m_isScanning;
        private bool m_isShown;
        private CancellationTokenSource m_reading;

        public event ScanResultDelegate OnScanResult;

        public ZXingScannerPage(MobileBarcodeScanningOptions options = null, View customOverlay = null)
        {
            Content = customOverlay ?? new ZXingDefaultOverlay();
        }

        /// <summary>
        /// Holds a barcode before the camera: the scanning page reads it as a symbol of the given
        /// format.
        /// </summary>
        public static void Scan(string text, BarcodeFormat format = BarcodeFormat.CODE_128)
        {
            if (text == null)
                throw new ArgumentNullException(nameof(text));
            m_barcodes.Writer.TryWrite(new Result(text, null, new ResultPoint[0], format));
        }

        public bool HasTorch { get; set; }

        public bool IsTorchOn { get; private set; }

        /// <summary>
        /// Whether the page reads barcodes; it starts when the page is shown.
        /// </summary>
        public bool IsScanning
        {
            get { return m_isScanning; }
            set
            {
                lock (m_lock)
                {
                    m_isScanning = value;
                    Update();
                }
            }
        }

        public void ToggleTorch()
        {
            if (!HasTorch)
                return;
            IsTorchOn = !IsTorchOn;
            Console.WriteLine("[Scanner] torch " + (IsTorchOn ? "on" : "off"));
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            lock (m_lock)
            {
                m_isShown = true;
                m_isScanning = true;
                Update();
            }
        }

        protected override void OnDisappearing()
        {
            lock (m_lock)
            {
                m_isShown = false;
                m_isScanning = false;
                Update();
            }
            base.OnDisappearing();
        }

        /// <summary>
        /// Starts reading when the page is shown and scanning, and stops it otherwise.
        /// </summary>
        private void Update()
        {
            if (m_isShown && m_isScanning)
            {
                if (m_reading == null)
                {
                    m_reading = new CancellationTokenSource();
                    var token = m_reading.Token;
                    Task.Run(() => Read(token));
                }
            }
            else if (m_reading != null)
            {
                m_reading.Cancel();
                m_reading = null;
            }
        }

        private async Task Read(CancellationToken token)
        {
            try
            {
                while (!token.IsCancellationRequested)
                {
                    // Waits for a barcode; one is taken out only when this page can still use it.
                    await m_barcodes.Reader.WaitToReadAsync(token);
                    Result result;
                    lock (m_lock)
                    {
                        if (token.IsCancellationRequested || !m_barcodes.Reader.TryRead(out result))
                            continue;
                    }
                    Console.WriteLine("[Scanner] read " + result.Text);
                    OnScanResult?.Invoke(result);
                }
            }
            catch (OperationCanceledException)
            {
            }
        }
    }
}

/*
 * Shows a report given as an HTML string. On appearing, the page title comes from RptTitle and
 * RptHtml is loaded into the web view as inline HTML.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace evlalin.mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RptViewerPage : ContentPage
    {
        /// <summary>
        /// Both must be set before the page appears.
        /// </summary>
        public string RptTitle { get; set; }
        public string RptHtml { get; set; }

        public RptViewerPage()
        {
            InitializeComponent();
        }

        void OnAppearing(object sender, EventArgs e)
        {
            Title = RptTitle;
            c_report.Source = new HtmlWebViewSource { Html = RptHtml };
        }
    }
}

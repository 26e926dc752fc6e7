/*
 * Shows a preview of a picture stream and its file name, then collects a comment before the upload
 * is confirmed or cancelled. The caller sets FileContent and FileName before the page appears. OK
 * ends the dialog with true and leaves the comment in Comment; Cancel ends it with false.
 */
using System;
using System.Threading.Tasks;
using System.IO;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace evlalin.mobile
{
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class ConfirmUploadPage : DialogPage
	{
		//
		// Properties
		//

		public Stream    FileContent { get; set; }
		public string    FileName    { get; set; }

		public string    Comment     { get; set; }

		//
		// Attributes

		int			 m_appearingCount;

		//
		// Constructor
		//

		public ConfirmUploadPage ()
		{
			InitializeComponent ();
		}

		//
		// Drawing
		//

		async void OnAppearing (object sender, EventArgs e)
		{
			try
			{
				m_appearingCount++;

				// Init runs only on the first appearance, so coming back to this page does not
				// reload its fields.
				if (m_appearingCount == 1)
				{
					await Init ();
				}
			}
			catch (Exception ex)
			{
				await App.ShowMessage (ex, Title);
			}
		}

		async Task Init ()
		{
			await Task.CompletedTask;

			c_fileName.Text = this.FileName;
			c_pic.Source    = ImageSource.FromStream (() => FileContent);
		}

		//
		// Events
		//

		async void OnCancel (object sender, EventArgs e)
		{
			await EndDialog (false);
		}

		async void OnOK (object sender, EventArgs e)
		{
			this.Comment = c_comment.Text;

			// A blank comment falls back to "Picture", so Comment is never empty after OK.
			if (String.IsNullOrEmpty (this.Comment))
			{
				this.Comment = "Picture";
			}

			await EndDialog (true);
		}
	}
}

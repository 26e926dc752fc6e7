/*
 * Edits a remark template and saves it. The caller sets Template before the page first appears,
 * and the first appearance binds the page to it. OK inserts the template with a new ID if it is
 * unsaved, or updates it otherwise. It then closes the page and raises SaveConfirmed. Picking a
 * remark element copies a placeholder for it to the clipboard.
 */
using System;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;

namespace evlalin.mobile
	{
	//##########################################################################################
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class RemarkTemplateEditPage : ContentPage
		{
		/// <summary>
		/// Counts appearances so that Init runs only on the first one, and later appearances leave
		/// the binding as it is.
		/// </summary>
		int								m_appearingCount;
	//##########################################################################################
	public event EventHandler<eRemarkTemplate>	SaveConfirmed;

	//##########################################################################################
	public eRemarkTemplate						Template { get; set; }
	//##########################################################################################
	public								RemarkTemplateEditPage()
		{
		InitializeComponent();
		}
	//##########################################################################################
	private async void					OnAppearing (object sender, EventArgs e)
		{
		m_appearingCount++;

		try
			{
			if (m_appearingCount == 1)
				await	Init();
			}
		catch (Exception Ex)	{ await App.ShowMessage (Ex, Title); }
		}
	//##########################################################################################
	private async Task					Init()
		{
		// If Template is still null here, the page binds to nothing.
		BindingContext = Template;
		
		await	Task.CompletedTask;
		}
	//##########################################################################################
	private async void					OnCancel (object sender, EventArgs e)
		{
		await	Navigation.PopAsync(false);
		}
	//##########################################################################################
	private async void					OnOK (object sender, EventArgs e)
		{
		try
			{
			// An ID of 0 marks a template that has not been stored yet, so it gets an ID from
			// CreateID before the insert.
			if (Template.RemarkTemplateID == 0)
				{
				Template.RemarkTemplateID = await App.Access.CreateID("RemarkTemplateID", int.MaxValue, 1);
				await	App.Access.Insert (Template);
				}
			else
				await	App.Access.Update (Template);

			// The page is closed before SaveConfirmed is raised, so handlers see the stored
			// Template with its ID set. A failure in Insert or Update skips both steps and shows
			// the message instead.
			await	Navigation.PopAsync (false);
			SaveConfirmed?.Invoke (this, Template);
			}
		catch (Exception Ex)	{ await App.ShowMessage (Ex, Title); }
		}
	//##########################################################################################
	private async void					OnInsertElement (object sender, EventArgs e)
		{
		string	Item	= await DisplayActionSheet (" Remark Element", "Cancel", null, RemarkElement.Items);

		// Dismissing the sheet yields null or "Cancel", and nothing is copied.
		if (string.IsNullOrEmpty(Item) || Item == "Cancel")
			return;

		// Spaces are removed and braces added, so an item "Due Date" becomes "{DueDate}".
		await	Clipboard.SetTextAsync("{" + Item.Replace(" ", "") + "}");
		await	this.ShowToastSuccess ("Data Element Copied To Clipboard");
		}
	//##########################################################################################
	}
//################################################################################################
}

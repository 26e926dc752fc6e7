/*
 * Drives a page that closes or suspends one work order line. Query parameters set WorkOrderID and
 * LineNumber, and the first appearance builds a WorkTaskCloseModel, loads it and binds it to the
 * page. The model's CloseType picks which of three input sections is shown. Diagnostic and action
 * pickers cascade: each change rebuilds the lists below it and clears the dependent selections.
 * Saving calls the model's Complete, pops the page, then broadcasts "LineUpdate" with the work
 * order and line numbers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Text;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;

namespace evlalin.mobile
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	[QueryProperty(nameof(WorkOrderIDParam), "WorkOrderID")]
	[QueryProperty(nameof(LineNumberParam), "LineNumber")]
	public partial class WorkTaskClosePage : ContentPage
	{
		/// <summary>
		/// Counts appearances so Init runs only once. Coming back from a pushed page, such as the
		/// one opened by OnDocument, raises appearing again and would otherwise rebuild CloseData
		/// and attach the picker handlers a second time.
		/// </summary>
		private int m_appearingCount;
		public ICommand RemarkTemplateCommand
		{
			get
			{
				return new Command(async () => await SelectTemplate());
			}
		}

		public int WorkOrderID { get; set; }
		public int LineNumber { get; set; }
		public WorkTaskCloseModel CloseData { get; set; }

		/// <summary>
		/// Shell query values arrive as strings, so these setter-only properties convert them with
		/// ToInt into the integer properties.
		/// </summary>
		public string WorkOrderIDParam { set => WorkOrderID = value.ToInt(); }
		public string LineNumberParam { set => LineNumber = value.ToInt(); }

		public WorkTaskClosePage()
		{
			InitializeComponent();
			// Only on iOS, focusing either entry sets c_bottom to a height of 120 and unfocusing
			// sets it back to 0.
			if (DeviceInfo.Platform == DevicePlatform.iOS)
			{
				c_returnTravel.Focused += EntryFocused;
				c_returnTravel.Unfocused += EntryUnfocused;
				c_billableReason.Focused += EntryFocused;
				c_billableReason.Unfocused += EntryUnfocused;
			}
		}

		//--------------------------------------------------------------
		private async void OnAppearing(object sender, EventArgs e)
		{
			try
			{
				m_appearingCount++;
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

		//--------------------------------------------------------------
		private async Task Init()
		{
			using (new InProgress(this))
			{
				// The d8 format pads to eight digits, so work order 1234 gives the title
				// "WO-00001234 Close".
				Title = $"WO-{(WorkOrderID.ToString("d8"))} Close";
				CloseData = new WorkTaskCloseModel()
				{
					WorkOrderID = WorkOrderID,
					LineNumber = LineNumber
				};

				// Create must finish before CloseType is read and before the model becomes the
				// binding context.
				await CloseData.Create();

				// Any CloseType other than the two named dialogs falls through to the solution
				// section.
				if (CloseData.CloseType == "SybenoCloseLineDialog")
				{
					c_sybeno.IsVisible = true;
				}
				else if (CloseData.CloseType == "RalsarexCloseLineDialog")
				{
					c_ralsarex.IsVisible = true;
				}
				else
				{
					c_solution.IsVisible = true;
				}

				BindingContext = CloseData;
				// The handlers are attached after BindingContext is set, so values pushed in by
				// the first binding do not run the resets in these handlers.
				c_diagnostic.SelectedIndexChanged += OnDiagnosticCodeChanged;
				c_action.SelectedIndexChanged += OnActionCodeChanged;
			}
		}

		//--------------------------------------------------------------
		private async Task SelectTemplate()
		{
			try
			{
				// Reads templates with no user or user 0, plus the current user's own. Sorting by
				// UserID descending puts the user's own templates ahead of the shared ones with
				// user 0.
				DbList<eRemarkTemplate> dbList
					= await App.Access.Read<eRemarkTemplate>("*", "UserID is null or UserID = 0 or UserID = {0}", "UserID desc", new object[] { App.UserID });
				List<eRemarkTemplate> templates = dbList.ToList();

				List<string> items = new List<string>();
				foreach (eRemarkTemplate t in templates)
				{
					items.Add(t.TemplateName);
				}

				string selected = await DisplayActionSheet("Remark Template", "Cancel", null, items.ToArray());
				// Dismissing the sheet yields null or the cancel text, and either leaves the
				// remark unchanged.
				if (string.IsNullOrEmpty(selected) || selected == "Cancel") return;

				// If two templates share a name, the first in the sorted order wins, so a user's
				// own template takes precedence.
				eRemarkTemplate template = templates.Where(t => t.TemplateName == selected).FirstOrDefault();
				// The interpolator is handed GetRemarkElementVal to look up the values for the
				// template's elements.
				StringInterpolator interpolator = new StringInterpolator(GetRemarkElementVal);
				string remark = interpolator.Interpolate(template.Template);
				c_remark.Text = remark;
			}
			catch (Exception ex)
			{
				await App.ShowMessage(ex.Message, Title);
			}
		}

		//--------------------------------------------------------------
		string GetRemarkElementVal(string element)
		{
			// Unknown elements, and Ralsarex elements whose data is absent, return the element
			// name itself, so the text still contains the name instead of a blank.
			switch (element)
            {
				case "CustomerName":
					return CloseData.WorkOrder.Header.StoreName;
				case "Tech":
					return App.UserName;
				case "ArrivalTime":
					return CloseData.Line.ArrivalTimeLocal.ToDisplayWithTime();
				case "CompleteTime":
					return DateTime.Now.ToDisplayWithTime();
				case "TravelTime":
					// Whole minutes from dispatch to arrival, or 0 when either time is missing.
					// For example, dispatch 9:00 and arrival 9:45:50 give 45, because the cast
					// truncates.
					int t = 0;
					if (CloseData.Line.DispatchTimeLocal != null)
                    {
						if (CloseData.Line.ArrivalTimeLocal != null)
						{
							t = (int)((TimeSpan)(CloseData.Line.ArrivalTimeLocal - CloseData.Line.DispatchTimeLocal)).TotalMinutes;
						}
                    }
					return t.ToString();

				case "SRNumber":
					evlalin.ThirdParty.Ralsarex.SrInfo si = evlalin.ThirdParty.Ralsarex.SrInfo.Get(CloseData.WorkOrder);
					if (si != null) return si.SrNumber;
					else return element;
				case "ActivityNumber":
					evlalin.ThirdParty.Ralsarex.SrInfo sr = evlalin.ThirdParty.Ralsarex.SrInfo.Get(CloseData.WorkOrder);
					if (sr == null) return element;
					// The activity is matched to this page's line by LineNumber.
					evlalin.ThirdParty.Ralsarex.ActivityInfo activity =
						sr.Activities.Where(a => a.LineNumber == LineNumber).FirstOrDefault();
					if (activity != null) return activity.ActivityNumber;
					return element;

				default:
					return element;
			}
		}

		//--------------------------------------------------------------
		private async void OnComplete(object sender, EventArgs e)
		{
			await Save(false);
		}

		//--------------------------------------------------------------
		private async void OnSuspend(object sender, EventArgs e)
		{
			string reason = await DisplayPromptAsync("Suspend Work Order", "Please Specify Reason");

			// A null reason means the prompt was cancelled, but an empty reason still goes on to
			// save.
			if (reason == null) return;

			CloseData.CloseInfo.SuspendReason = reason;
			await Save(true);
		}

		//--------------------------------------------------------------
		private async Task Save(bool isSuspend)
		{
			try
			{
				using (new InProgress(this))
				{
					// The progress scope ends before navigation. If Complete throws, the page
					// stays open and only the error is shown.
					await CloseData.Complete(isSuspend);
				}

				await Navigation.PopAsync();
				// The tuple names the work order and line so that receivers of "LineUpdate" can
				// tell which line changed.
				MessagingCenter.Send<WorkTaskClosePage, (int _workOrderID, int _lineNumber)>
					(this, "LineUpdate", (WorkOrderID, LineNumber));

				if (isSuspend)
				{
					await App.ShowMessage("Suspended", Title);
				}
				else
				{
					await App.ShowMessage("Completed", Title);
				}
			}
			catch (Exception ex)
			{
				await App.ShowMessage(ex, Title);
			}
		}

		//--------------------------------------------------------------
		private void OnDiagnosticCodeChanged(object sender, EventArgs e)
		{
			// A new diagnostic invalidates both lower levels, so the equipment list is rebuilt
			// with no diagnostic or action and both selections are cleared.
			CloseData.SetActionCodeList(CloseData.CloseInfo.DiagnosticCode);
			CloseData.SetEquipmentCodeList(null, null);
			c_action.ItemsSource = CloseData.ActionCodeList;
			c_equipment.ItemsSource = CloseData.EquipmentCodeList;
			CloseData.CloseInfo.ActionCode = null;
			CloseData.CloseInfo.EquipmentCode = null;
		}

		//--------------------------------------------------------------
		private void OnActionCodeChanged(object sender, EventArgs e)
		{
			// The equipment list depends on both the diagnostic and the action, and the old
			// equipment choice is cleared.
			CloseData.SetEquipmentCodeList(CloseData.CloseInfo.DiagnosticCode, CloseData.CloseInfo.ActionCode);
			c_equipment.ItemsSource = CloseData.EquipmentCodeList;
			CloseData.CloseInfo.EquipmentCode = null;
		}

		//--------------------------------------------------------------
		void OnCloseModeChanged(object sender, EventArgs e)
		{
			// Close mode only affects the Ralsarex layout. "Incomplete" allows only suspend and a
			// reason, while any other mode clears the reason and allows only complete.
			if (CloseData.CloseType != "RalsarexCloseLineDialog") return;

			if (CloseData.CloseInfo.CloseMode == "Incomplete")
			{
				c_IncompleteReason.IsEnabled = true;
				c_suspend.IsEnabled = true;
				c_complete.IsEnabled = false;
			}
			else
			{
				c_IncompleteReason.IsEnabled = false;
				c_IncompleteReason.SelectedItem = null;
				c_suspend.IsEnabled = false;
				c_complete.IsEnabled = true;
			}
		}

		//--------------------------------------------------------------
		private async void OnDocument(object sender, EventArgs e)
		{
			// Returning from this page raises appearing again, and m_appearingCount stops Init
			// from running twice.
			WorkOrderInfoPage page = new WorkOrderInfoPage();
			page.WorkOrderID = WorkOrderID;
			await Navigation.PushAsync(page);
		}

		//--------------------------------------------------------------
		private async void OnSelectReason(object sender, EventArgs e)
		{
			try
			{
				// All billable reasons are read with no filter and listed in the order returned.
				DbList<eBillableReason> dbList = await App.Access.Read<eBillableReason>();
				List<eBillableReason> reasons = dbList.ToList();

				List<string> items = new List<string>();
				foreach (eBillableReason r in reasons)
				{
					items.Add(r.Reason);
				}

				string selected = await DisplayActionSheet("Billable Reason", "Cancel", null, items.ToArray());
				if (string.IsNullOrEmpty(selected) || selected == "Cancel") return;

				c_billableReason.Text = selected;
			}
			catch (Exception ex)
			{
				await App.ShowMessage(ex.Message, Title);
			}
		}

		//--------------------------------------------------------------
		private void EntryFocused(object sender, FocusEventArgs e)
		{
			c_bottom.Height = 120;
		}

		//--------------------------------------------------------------
		private void EntryUnfocused(object sender, FocusEventArgs e)
		{
			c_bottom.Height = 0;
		}
	}
}

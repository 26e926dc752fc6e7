/*
 * Lets a user add parts actions (consume, request, return, discard) to one work-order line and
 * remove existing ones. The first appearance runs Init, which fills the action and urgency pickers
 * and loads a WorkTaskPartsModel for WorkOrderID and LineNumber, so both must be set before the
 * page appears. A barcode scan or a search pick writes PartsData.Item and SerialNumber, and
 * OnConfirm checks and saves them. Each save or delete broadcasts "PartsUpdate" with (WorkOrderID,
 * LineNumber). Request lines can be emailed and logged as an internal remark, and a consume opens
 * DefectiveInfoPage to record a returned part.
 */
using evlalin;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace evlalin.mobile
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ConsumePartsPage : ContentPage
	{
		/// <summary>
		/// Static copies written by the WorkOrderID and LineNumber setters, so the last values
		/// assigned on any instance stay readable after the page is gone.
		/// </summary>
		public static int LastWorkOrderID = 0;
		public static int LastLineNumber = 0;

		int m_workOrderID = 0;
		int m_lineNumber = 0;
		/// <summary>
		/// Counts OnAppearing calls so only the first one runs Init; returning from pushed pages
		/// and dialogs then leaves PartsData and the part being entered untouched.
		/// </summary>
		int m_appearingCount = 0;

		public System.Windows.Input.ICommand DeleteCommand
		{
			get
			{
				// Each read builds a new Command whose parameter is the tapped list row;
				// DeletePart does the confirmation and reports errors itself.
				return new Command<vWorkOrderLineAction>(async (part) =>
			   {
				   await DeletePart(part);
			   });
			}
		}

		public int WorkOrderID
		{
			get { return m_workOrderID; }
			set
			{
				m_workOrderID = value;
				ConsumePartsPage.LastWorkOrderID = value;
			}
		}

		public int LineNumber
		{
			get { return m_lineNumber; }
			set
			{
				m_lineNumber = value;
				ConsumePartsPage.LastLineNumber = value;
			}
		}

		public WorkTaskPartsModel PartsData { get; set; } = null;

		public ConsumePartsPage()
		{
			InitializeComponent();

			c_partList.ItemTemplate = CreatePartItemTemplate();

			c_search.ScanPressed += OnScan;
			c_search.ItemSelected += C_search_ItemSelected;
			c_search.ClosePressed += C_search_ClosePressed;
			c_search.ListVisibleChanged += C_search_ListVisibleChanged;
		}

		private async void OnAppearing(object sender, EventArgs e)
		{
			// The count rises before the try, so if Init throws on the first appearance it is not
			// retried on later appearances.
			m_appearingCount++;
			try
			{
				if (m_appearingCount == 1)
				{
					await Init();
				}
			}
			catch (Exception err)
			{
				await App.ShowMessage(err, Title);
			}
		}

		private async Task Init()
		{
			// The title is only set when the page is not hosted in a WorkTaskPartsPage.
			if (Parent is WorkTaskPartsPage == false)
			{
				Title = $"WO-{WorkOrder.FormatReferenceNumber(WorkOrderID)} Parts";
			}

			using (new InProgress(this))
			{
				ObservableCollection<string> actions = new ObservableCollection<string>();
				// Picker entries are enum names as strings; the rest of the page compares
				// PartsData.Action with enum ToString() values, so these texts must match them
				// exactly.
				foreach (var act in Enum.GetValues(typeof(WorkOrderActionType)))
				{
					actions.Add(act.ToString());
				}
				c_action.ItemsSource = actions;

				ObservableCollection<string> urgencyList = new ObservableCollection<string>();
				foreach (var urgency in Enum.GetValues(typeof(PartsRequestUrgency)))
				{
					urgencyList.Add(urgency.ToString());
				}
				c_urgency.ItemsSource = urgencyList;

				PartsData = new WorkTaskPartsModel();
				PartsData.WorkOrderID = WorkOrderID;
				PartsData.LineNumber = LineNumber;
				// Generate is awaited before binding and before PartsList is given to the list, so
				// both see loaded data.
				await PartsData.Generate();
				BindingContext = PartsData;

				c_partList.ItemsSource = PartsData.PartsList;
			}
		}

		private async void OnScan(object sender, EventArgs e)
		{
			await AnimationHelper.ShowTouched(sender);

			await Scanner.StartScan(Navigation, async (barcode) =>
			{
				try
				{
					UIHelper ui = new UIHelper(Navigation);
					// FindPart returns the item and its serial number as a tuple; a null item
					// means no match, and PartsData keeps its previous part.
					var result = await ui.FindPart(barcode);
					var item = result.Item1;
					var serialNumber = result.Item2;
					if (item == null)
					{
						await this.ShowToastError("Cannot find this item");
						return;
					}


					PartsData.Item = item;
					PartsData.SerialNumber = serialNumber;

					ShowItem();

				}
				catch (Exception err)
				{
					await App.ShowMessage(err, Title);
				}
			});
		}

		private void ShowItem()
		{
			// Callers assign PartsData.Item before calling this, since the text reads its fields
			// directly.
			string partInfo = string.Format($"Part #:{PartsData.Item.PartNumber}\n{PartsData.Item.ItemName}");
			c_item.Text = partInfo;
		}

		private async void OnConfirm(object sender, EventArgs e)
		{
			try
			{
				// For a Request, the work order's customer is looked up through a subquery; if it
				// has UseOwnParts set, the request is refused before any other check runs.
				if (PartsData.Action == WorkOrderActionType.Request.ToString())
				{
					var wo = await App.Access.Read<eCustomer>("*", "CustomerID in (select CustomerID from vWorkOrder where WorkOrderID = {0})", "", PartsData.WorkOrderID);
					if (wo.FirstOrDefault() is eCustomer customer)
					{
						if (customer.UseOwnParts == true)
						{
							await App.ShowMessage("This customer has its own parts supply. Do not use SYLATEC parts", "LANSARA Mobile");
							return;
						}
					}
				}

				// Checks run in order (part, action, defect for Return or Discard, urgency for
				// Request); the first failure shows a toast and nothing is saved.
				if (PartsData.Item == null)
				{
					await this.ShowToastError("Please find parts first");
					return;
				}

				if (string.IsNullOrEmpty(PartsData.Action))
				{
					await this.ShowToastError("Please select action");
					return;
				}

				if (PartsData.Action == WorkOrderActionType.Return.ToString())
				{
					if (string.IsNullOrEmpty(PartsData.Defect))
					{
						await this.ShowToastError("Defect required for return");
						return;
					}
				}

				if (PartsData.Action == WorkOrderActionType.Discard.ToString())
				{
					if (string.IsNullOrEmpty(PartsData.Defect))
					{
						await this.ShowToastError("Defect required for discard");
						return;
					}
				}

				if (PartsData.Action == WorkOrderActionType.Request.ToString())
				{
					if (string.IsNullOrEmpty(PartsData.Urgency))
					{
						await this.ShowToastError("Urgency required for request");
						return;
					}
				}

				using (new InProgress(this))
				{
					// AddParts returns the saved line; its WorkOrderID, LineNumber and
					// ActionNumber key the defective-part record added for Return and Discard.
					var eline = await PartsData.AddParts();
					// The update is broadcast once the line is saved, before any defective-part
					// record is written.
					MessagingCenter.Send<ContentPage, (int, int)>(this, "PartsUpdate", (WorkOrderID, LineNumber));
					if (PartsData.Action == WorkOrderActionType.Return.ToString() ||
							PartsData.Action == WorkOrderActionType.Discard.ToString())
					{
						await PartsData.AddDefectivePart(eline.WorkOrderID, eline.LineNumber, eline.ActionNumber, PartsData.Action.ToString());
					}
				}

				// After a Consume the form is not cleared here; HandleAfterConsume clears it only
				// if a second action is confirmed on the next page.
				if (PartsData.Action == WorkOrderActionType.Consume.ToString())
				{
					await HandleAfterConsume();
				}
				else
				{
					PartsData.Clear();
					c_item.Text = "";
				}
			}
			catch (Exception err)
			{
				await App.ShowMessage(err, Title);
			}
		}

		async Task HandleAfterConsume()
		{
			// The serial number is blanked before the model is shared, so the follow-up line does
			// not reuse the consumed part's serial.
			PartsData.SerialNumber = "";
			DefectiveInfoPage info = new DefectiveInfoPage();
			// The info page gets this same model instance, so changes made there are visible here.
			info.PartsData = PartsData;

			// Runs when the user confirms on DefectiveInfoPage; it saves a second line for the
			// same part using the chosen action type.
			info.ActionConfirmed += async (object? sender, WorkOrderActionType actionType) =>
			{
				try
				{
					using (new InProgress(null))
					{
						// Action is switched to the returned type only for this save, then restored to
						// Consume so the picker and confirm checks stay on the consume flow.
						PartsData.Action = actionType.ToString();
						var eline = await PartsData.AddParts();
						await PartsData.AddDefectivePart(eline.WorkOrderID, eline.LineNumber, eline.ActionNumber, actionType.ToString());
						PartsData.Action = WorkOrderActionType.Consume.ToString();
						PartsData.Clear();
						c_item.Text = "";
					}
				}
				catch (Exception err)
				{
					// A failed save restores Consume as well.
					PartsData.Action = WorkOrderActionType.Consume.ToString();
					await App.ShowMessage(err, Title);
				}
			};

			await Navigation.PushAsync(info);
		}

		private void C_search_ListVisibleChanged(object sender, bool searchListVisible)
		{
			// While search results are shown, the search control spans four grid rows so the list
			// can cover the rows below it.
			if (searchListVisible == true)
			{
				Grid.SetRowSpan(c_search, 4);
			}
			else
			{
				Grid.SetRowSpan(c_search, 1);
			}
		}

		private void C_search_ClosePressed(object sender, EventArgs e)
		{
			ShowSearch(false);
		}

		private void ShowSearch(bool show)
		{
			if (show == true)
			{
				c_search.IsVisible = true;

				// Focus goes to the search control each time it is shown.
				c_search.SetFoucs();

			}
			else
			{
				c_search.IsVisible = false;
			}
		}

		private async void C_search_ItemSelected(object sender, ItemInfo e)
		{
			// The selected row is copied member by member into a new eStockItem rather than kept
			// as the search result object.
			PartsData.Item = new eStockItem();
			Copy.CopyMembers(e, PartsData.Item, "");
			PartsData.SerialNumber = e.SerialNumber;

			if (PartsData.Action == WorkOrderActionType.Consume.ToString())
			{
				// Only a Consume of a serialized item asks for a serial number; cancelling the
				// dialog keeps the serial that came with the search result.
				if (PartsData.Item.Serialized == true)
				{
					var dlg = new SelectSerialNumberPage();
					dlg.StockItemID = PartsData.Item.StockItemID;
					var ok = await Navigation.PushDialogAsync(dlg);
					if (ok == true)
					{
						PartsData.SerialNumber = dlg.SelectedSerialNumber;
					}
				}
			}

			ShowItem();
		}

		private async Task DeletePart(vWorkOrderLineAction part)
		{
			try
			{
				if (await App.Confirm("Are you sure to remove this parts line?", Title) == false)
				{
					return;
				}

				using (new InProgress(this))
				{
					await PartsData.RemoveParts(part);

					// Return and Discard lines also have a defective-part record under the same
					// keys, so it is deleted along with the line.
					if (part.ActionType == WorkOrderActionType.Return.ToString() ||
						part.ActionType == WorkOrderActionType.Discard.ToString())
					{
						await PartsData.DeleteDefectivePart(part.WorkOrderID, part.LineNumber, part.ActionNumber);
					}

					MessagingCenter.Send<ContentPage, (int, int)>(this, "PartsUpdate", (WorkOrderID, LineNumber));
				}
			}
			catch (Exception err)
			{
				await App.ShowMessage(err, Title);
			}
		}

		private async void OnSearchParts(object sender, EventArgs e)
		{
			await AnimationHelper.ShowTouched(sender);

			ShowSearch(true);
		}

		private async void OnEmail(object sender, EventArgs e)
		{
			try
			{
				// Only Request lines in the currently loaded PartsList go into the email; with
				// none, the thrown exception is shown as a message.
				var reqList = PartsData.PartsList.Where(p => p.ActionType == WorkOrderActionType.Request.ToString()).ToList();
				if (reqList.Count == 0)
				{
					throw new Exception("This is no part request");
				}


				var comment = await DisplayPromptAsync("Part Request", "Add comment", "Send", "Cancel");
				// Cancel gives null and stops here; Send with an empty comment still sends.
				if (comment == null)
				{
					return;
				}

				using (new InProgress(this))
				{
					System.Net.Mail.MailMessage mm = new System.Net.Mail.MailMessage();

					// The recipient comes from the parts_email configuration entry, and the
					// requesting user is copied.
					var to = await new Config(App.Access).Get(eConfigType.parts_email.ToString());
					if (string.IsNullOrEmpty(to))
					{
						throw new Exception("Parts Email is not set in system settings");
					}

					var user = await new LANSARAUtil(App.Access).GetUser(App.UserID);

					var branchs = await App.Access.Read<eBranch>("*", "BranchID = {0}", "", user.BranchID);
					var branch = branchs.FirstOrDefault();

					var wos = await App.Access.Read<eWorkOrder>("*", "WorkOrderID = {0}", "", this.WorkOrderID);
					var wo = wos.FirstOrDefault();

					// The same request is rendered twice: HTML for the mail and plain text for the
					// work-order remark.
					var html = FormatMessage(reqList, user, branch, wo, comment);

					var remark = FormatPartsRequestRemark(reqList, user, branch, comment);

					mm.To.Add(to);
					mm.CC.Add(user.Email);//cc to requested by
					mm.From = new System.Net.Mail.MailAddress("disp@partsdesk.example");
					mm.Subject = $"Parts Request. WO {WorkOrder.FormatReferenceNumber(this.WorkOrderID)}";
					mm.IsBodyHtml = true;
					mm.Body = html;
					await App.Access.SendMail(mm);

					// The remark is written only after SendMail completes, so a failed send leaves
					// no remark.
					await App.Access.QuickWorkOrderRemarkInsert(wo.WorkOrderID, StandardRemarkType.Internal.ToString(), remark, "", false);
				}
				await App.ShowMessage("Email Sent", Title);
			}
			catch (Exception err)
			{
				await App.ShowMessage(err, Title);
			}
		}

		private async void OnScanSerialNumber(object sender, EventArgs e)
		{
			await Scanner.StartScan(Navigation, c_sn);
		}

		string FormatMessage(List<vWorkOrderLineAction> reqList, eUser? user, eBranch? branch, eWorkOrder wo, string? comment)
		{
			string reference = WorkOrder.FormatReferenceNumber(this.WorkOrderID);
			// Values are added to the XElement tree as text content, so they are escaped when
			// ToString builds the markup.
			XElement root = new XElement("html",
					new XElement("head",
							new XElement("Style", @"
										table {
											font-family: arial, sans-serif;
											border-collapse: collapse;
											width: 100%;
										}
										td, th {
											border: 1px solid #dddddd;
											text-align: left;
											padding: 4px;
										}

									}"))
															  );

			XElement body = new XElement("body");
			body.Add(new XElement("h2", "Parts Request"));
			body.Add(new XElement("h3", $"Work Order: {reference}"));
			body.Add(new XElement("p", comment));

			XElement table = new XElement("table");
			if (wo != null)
			{

				table.Add(HtmlHelper.FormatRow("Store Name", wo.StoreName));

				string addr = "";
				// With a suite the line reads like "#12 - 100 Main St"; with an empty suite only
				// the address is used.
				if (wo.Suite != "")
				{
					addr = $"#{wo.Suite} - {wo.Address}";
				}
				else
				{
					addr = wo.Address;
				}
				table.Add(HtmlHelper.FormatRow("Address", addr));


				string province = wo.Province;
				// Whatever the out parameter returns replaces province, whether or not the
				// conversion succeeds.
				PlaceNames.TryConvertAnySubNationalNameToAbbreviation(province, out province);

				table.Add(HtmlHelper.FormatRow("", $"{wo.City}, {province} {wo.Postal}"));

				table.Add(HtmlHelper.FormatRow("Contact", wo.Contact));
				table.Add(HtmlHelper.FormatRow("phone", wo.Phone));

			}

			for (int i = 0; i < reqList.Count; i++)
			{
				var act = reqList[i];
				// Each requested part adds a numbered header and five rows; the loop index starts
				// at 0, so the first part is labeled "Part 1".
				table.Add(HtmlHelper.FormatHeader($"------ Part {i + 1} ------\n"));
				table.Add(HtmlHelper.FormatRow("Stock ID", act.StockItemID.ToString()));
				table.Add(HtmlHelper.FormatRow("Part Number", act.PartNumber));
				table.Add(HtmlHelper.FormatRow("Description", act.ItemName));
				table.Add(HtmlHelper.FormatRow("Qty", act.Quantity.ToString()));
				table.Add(HtmlHelper.FormatRow("Urgency", act.Urgency));
			}
			body.Add(table);

			body.Add(new XElement("h3", $"Requested By: {user.UserName}"));
			body.Add(new XElement("h3", $"Phone : {System.Phone.FormatPhone(user.CellPhone)}"));
			if (branch != null)
			{
				body.Add(new XElement("h3", $"Branch: {branch.BranchName}"));
			}

			root.Add(body);
			return root.ToString();
		}

		/// <summary>
		/// Part number, description and urgency lines are left out when empty, while stock ID and
		/// quantity are always written. For comment "rush" and one part with stock ID 42, quantity
		/// 1 and no other fields, the text is "*** Parts Request\nrush\n------ Part 1 ------\nStock
		/// ID: 42\nQty: 1\n".
		/// </summary>
		string FormatPartsRequestRemark(List<vWorkOrderLineAction> reqList, eUser? user, eBranch? branch, string? comment)
		{
			string str = "*** Parts Request\n";
			if (!string.IsNullOrEmpty(comment))
			{
				str += comment + "\n";
			}

			for (int i = 0; i < reqList.Count; i++)
			{
				var act = reqList[i];
				str += $"------ Part {i + 1} ------\n";
				str += $"Stock ID: {act.StockItemID}\n";
				if (!string.IsNullOrEmpty(act.PartNumber))
				{
					str += $"Part Number: {act.PartNumber}\n";
				}
				if (!string.IsNullOrEmpty(act.ItemName))
				{
					str += $"Description: {act.ItemName}\n";
				}
				str += $"Qty: {act.Quantity}\n";

				if (!string.IsNullOrEmpty(act.Urgency))
				{
					str += $"Urgency: {act.Urgency}\n";
				}
			}

			if (branch != null)
			{
				str += $"\n\nBranch: {branch.BranchName}\n";
			}
			return str;
		}

		private async void OnSelectWarehouse(object sender, EventArgs e)
		{
			try
			{
				var dlg = new SelectWarehousePage();
				// The dialog lists only the user's own warehouses; cancelling leaves the chosen
				// warehouse unchanged.
				dlg.ShowMyWarehouseOnly = true;
				if (await Navigation.PushDialogAsync(dlg) == false)
				{
					return;
				}
				PartsData.WarehouseID = dlg.SelectedWarehouse.WarehouseID;
				PartsData.WarehouseName = dlg.SelectedWarehouse.WarehouseName;
			}
			catch (Exception err)
			{
				await App.ShowMessage(err, "LANSARA Mobile");
			}
		}

		private async void OnAddAccessory(object sender, EventArgs e)
		{
			try
			{
				var dlg = new AccessoryPage();
				dlg.WorkOrderID = WorkOrderID;
				dlg.LineNumber = LineNumber;
				// The accessory dialog does its own saving; the part list is reloaded only when it
				// returns true.
				var ok = await Navigation.PushDialogAsync(dlg);
				if (ok == true)
				{
					await RefreshPartList();
				}
			}
			catch (Exception err)
			{
				await App.ShowMessage(err, "LANSARA Mobile");
			}
		}

		public async Task RefreshPartList()
		{
			await PartsData.GetParts();
			// ItemsSource is cleared first so the list rebinds even when PartsList is the same
			// collection reference.
			c_partList.ItemsSource = null;
			c_partList.ItemsSource = PartsData.PartsList;
		}

		private void ActionChanged(object sender, EventArgs e)
		{
			// A Request labels the confirm button "Add"; every other action uses its own name as
			// the label, and each branch sets its own icon.
			if (PartsData.Action == WorkOrderActionType.Request.ToString())
			{
				c_confirm.ImageSource = new MdiImageSource() { Size = 24, Color = Color.White, Glyph = "\U000F0415" };
				c_confirm.Text = "Add";
			}
			else
			{
				c_confirm.ImageSource = new MdiImageSource() { Size = 24, Color = Color.White, Glyph = "\U000F012C" };
				c_confirm.Text = PartsData.Action;
			}
		}


	}
}

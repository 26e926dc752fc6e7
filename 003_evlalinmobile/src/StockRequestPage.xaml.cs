/*
 * Lets a user build a list of queued stock requests and email it to the parts address. OnAppearing
 * loads the technician's primary warehouse on the first appearance only, then reloads the user's
 * queued requests into m_parts, which is the list view's source. Scans and search picks go through
 * AddPart, and the quantity buttons go through SetQty. Both write to the database first and then
 * change m_parts so the list stays in step. OnEmail builds an HTML table from m_parts, sends it,
 * marks the listed requests Sent and reloads, so the sent rows drop out of the list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using Tasks = System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace evlalin.mobile
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class StockRequestPage : ContentPage
	{
		/// <summary>
		/// Warehouse named in the email. It is set from the technician's primary warehouse on first
		/// appearance or by OnWarehouse, and OnEmail refuses to send while it is null.
		/// </summary>
		private eWarehouse m_warehouse;
		/// <summary>
		/// Queued requests of the current user, shown in c_parts. ShowParts replaces it on each
		/// call, and AddPart and SetQty edit it in place.
		/// </summary>
		private System.Collections.ObjectModel.ObservableCollection<vStockRequest> m_parts;
		/// <summary>
		/// Counts appearances so the warehouse lookup runs only the first time, which keeps a
		/// warehouse picked later from being overwritten when the page reappears.
		/// </summary>
		private int m_appearingCount;

		public StockRequestPage()
		{
			this.InitializeComponent();
			// The search control supplies parts in two ways, by scan and by picking from its list,
			// and both end in AddPart.
			c_search.ScanPressed += OnScan;
			c_search.ItemSelected += C_search_ItemSelected;
			c_search.ListVisibleChanged += C_search_ListVisibleChanged;
		}

		private async void OnAppearing(object sender, System.EventArgs e)
		{
			try
			{
				m_appearingCount++;
				await this.ShowParts();
			}
			catch (System.Exception ex)
			{
				await App.ShowMessage(ex, this.Title);
			}
		}

		private async Tasks.Task ShowParts()
		{
			using (new InProgress(this))
			{
				if (m_appearingCount == 1)
				{
					var crcUtil = new CRCUtil(App.Access);
					eTechnician tech = await crcUtil.GetTechnician(App.UserID);
					if (tech != null && tech.PrimaryWarehouseID != 0)
					{
						m_warehouse = await crcUtil.GetWarehouse(tech.PrimaryWarehouseID);
						if (m_warehouse != null)
							c_warehouse.Text = m_warehouse.WarehouseName;
					}
				}
				// Only requests still Queued and owned by this user are loaded. The status is
				// matched by its enum name, the same text that AddPart and SetSent store.
				DbList<vStockRequest> stockRequests = await App.Access.Read<vStockRequest>("*", "Status = {0} and RequestUserID = {1}", "", StockRequestStatus.Queued.ToString(), App.UserID);
				m_parts = stockRequests;
				// Assigning a new collection rebinds the list, so rows from the previous load are
				// dropped.
				c_parts.ItemsSource = m_parts;
			}
		}

		private async void OnEmail(object sender, System.EventArgs e)
		{
			try
			{
				// These checks run before the confirmation, so the user is not asked anything when
				// the email cannot be sent.
				if(m_parts.Count == 0)
					throw new System.Exception("Therir is no part requested");
				if (m_warehouse == null)
					throw new System.Exception("Select warehouse");
				if (!await App.Confirm("Email stock request?", this.Title))
					return;

				using (new InProgress(this))
				{
					System.Net.Mail.MailMessage mm = new System.Net.Mail.MailMessage();
					// The recipient comes from the parts_email setting, and the requesting user's
					// own address is added as CC.
					string to = await new Config(App.Access).Get("parts_email");
					if (string.IsNullOrEmpty(to))
						throw new Exception("Parts Email is not set in system settings");
					eUser user = await new CRCUtil(App.Access).GetUser(App.UserID);
					string body = this.FormatMessage(user, m_warehouse, c_remark.Text);

					mm.To.Add(to);
					mm.CC.Add(user.Email);
					mm.From = new System.Net.Mail.MailAddress("dispatch@company.example");
					mm.Subject = string.Format($"Stock Request");
					mm.IsBodyHtml = true;
					mm.Body = body;

					// Requests are marked Sent only after SendMail returns. If sending throws,
					// they stay Queued and remain in the list.
					await App.Access.SendMail(mm);

					// Set to sent
					await this.SetSent();

					await this.ShowParts();
				}
				await App.ShowMessage("Email Sent", this.Title);
			}
			catch (System.Exception ex)
			{
				await App.ShowMessage(ex, this.Title);
			}
		}

		private async System.Threading.Tasks.Task SetSent()
		{
			// Collects the StockRequestID of each listed row, reads the matching stored records
			// and writes them back with status Sent in one Write call.
			List<int> ids = CRCUtil.ExtractIDList<vStockRequest>(m_parts.ToList(), nameof(eStockRequest.StockRequestID));
			DbList<eStockRequest> reqs = await App.Access.Read<eStockRequest>("*", CRCUtil.FormatIDFilter("StockRequestID", ids, false));
			foreach (eStockRequest r in reqs)
			{
				r.Status = StockRequestStatus.Sent.ToString();
			}
			await App.Access.Write(reqs);
		}

		private string FormatMessage(eUser user, eWarehouse wh, string remark)
		{
			// Header
			XElement html = new XElement("html",
				new XElement("head",
					new XElement("Style", @"
						table {
							font-family: arial, sans-serif;
							border-collapse: collapse;
							width: 8in
						}
						td, th {
							border: 1px solid #dddddd;
							text-align: left;
							padding: 4px;
						}

					}")));

			// Body
			XElement body = new XElement("body");

			// Title
			body.Add(new XElement("h2", "Stock Request"));

			// Remark
			body.Add(new XElement("p", remark));

			// List of parts
			XElement table = new XElement("table");
			// Header row, followed by one row per listed part in list order.
			table.Add(new XElement("tr",
				new XElement("th", "Part#"),
				new XElement("th", "Part Name"),
				new XElement("th", "Qty")
				));
			foreach (var p in m_parts)
			{
				XElement tr = new XElement("tr",
					new XElement("td", p.PartNumber),
					new XElement("td", p.ItemName));
				XElement qty = new XElement("td", p.Qty.ToString());
				// Right-aligns the quantity cell in each part row.
				qty.SetAttributeValue("style", "text-align: right");
				tr.Add(qty);
				table.Add(tr);
			}
			body.Add(table);

			// Requested user and phone number
			body.Add(new XElement("h3", $"Requested By: {user.UserName}"));
			body.Add(new XElement("h3", $"Phone: {user.CellPhone.FormatPhone()}"));

			// warehouse
			if (wh != null)
				body.Add(new XElement("h3", $"Warehouse: {wh.WarehouseName}"));



			// Put together
			html.Add(body);

			// XElement escapes text content such as the remark and part names, so they appear as
			// text rather than markup.
			return html.ToString();
		}

		private async void OnScan(object sender, System.EventArgs e)
		{
			await Scanner.StartScan(Navigation, async (barcode) =>
			{
				try
				{
					// FindPart resolves the scanned barcode to a stock item; a null item means no
					// match.
					var ui = new UIHelper(this.Navigation);
					(eStockItem item, string location) = await ui.FindPart(barcode);

					if (item == null)
					{
						await App.ShowMessage("Cannot find this item", Title);
						return;
					}

					await AddPart(item.StockItemID);
				}
				catch (Exception ex)
				{
					await App.ShowMessage(ex, Title);
				}
			});
		}

		private void C_search_ListVisibleChanged(object sender, bool searchListVisible)
		{
			// Spanning six rows lets the search results cover the parts section below it, and a
			// span of one restores the normal layout.
			if (searchListVisible)
			{
				// Hide Parts section if search list is visible
				Grid.SetRowSpan(c_search, 6);
			}
			else
			{
				// Restore search ctrl to normal
				Grid.SetRowSpan(c_search, 1);
			}
		}

		private async void C_search_ItemSelected(object sender, ItemInfo e)
		{
			try
			{
				await AddPart(e.StockItemID);
			}
			catch (Exception ex)
			{
				await App.ShowMessage(ex, Title);
			}
		}

		private async System.Threading.Tasks.Task AddPart(int stockItemID)
		{
			// A part already in the list has its quantity raised by one instead of getting a
			// second request row, so each stock item appears only once.
			vStockRequest part = m_parts.Where(s => s.StockItemID == stockItemID).FirstOrDefault();
			if (part == null)
			{
				eStockRequest req = new eStockRequest();
				req.StockRequestID = await App.Access.CreateID(nameof(eStockRequest.StockRequestID));
				req.StockItemID = stockItemID;
				req.Qty = 1;
				req.Status = StockRequestStatus.Queued.ToString();
				req.EnterTime = System.DateTime.Now;
				req.RequestUserID = App.UserID;
				await App.Access.Insert(req);

				// The view row is read back after the insert so the list gets the part number and
				// name. If no row comes back, nothing is added to the list.
				vStockRequest insertPart = (await App.Access.Read<vStockRequest>("*", "StockRequestID = {0}", "", req.StockRequestID)).FirstOrDefault();
				if (insertPart != null)
				{
					m_parts.Add(insertPart);
				}
			}
			else
			{
				await SetQty(part, part.Qty + 1);
			}
			await this.ShowToastSuccess("Added");
		}

		private async Tasks.Task SetQty(vStockRequest part, int n)
		{
			// A quantity of zero means removal, so the user confirms first. Declining leaves the
			// record unchanged.
			if (n == 0)
			{
				if (!await App.Confirm("Do you want to remove this part", Title))
					return;
			}

			// The stored record is re-read by ID and changed, and then the view row's Qty is
			// copied so the list shows the new value. For example, Qty 1 and Decrease gives 0,
			// which after confirmation deletes the record and removes the row from the list.
			DbList<eStockRequest> reqs = await App.Access.Read<eStockRequest>("*", "StockRequestID = {0}", "", part.StockRequestID);
			eStockRequest req = reqs.FirstOrDefault();
			req.Qty = n;
			if (req.Qty == 0)
			{
				await App.Access.Delete(req);
				m_parts.Remove(part);
			}
			else
			{
				await App.Access.Update(req);
				part.Qty = req.Qty;
			}
		}
		private async void OnIncrease(object sender, System.EventArgs e)
		{
			try
			{
				// The quantity buttons act on the row selected in the list.
				vStockRequest part = c_parts.SelectedItem as vStockRequest;
				if (part == null)
				{
					await this.ShowToastError("Select part first");
					return;
				}

				await SetQty(part, part.Qty + 1);
			}
			catch (Exception ex)
			{
				await App.ShowMessage(ex, Title);
			}
		}

		private async void OnDecrease(object sender, System.EventArgs e)
		{
			try
			{
				vStockRequest part = c_parts.SelectedItem as vStockRequest;
				if (part == null)
				{
					await this.ShowToastError("Select part first");
					return;
				}

				await SetQty(part, part.Qty - 1);
			}
			catch (Exception ex)
			{
				await App.ShowMessage(ex, Title);
			}
		}

		private async void OnNumber(object sender, System.EventArgs e)
		{
			try
			{
				vStockRequest part = c_parts.SelectedItem as vStockRequest;
				if (part == null)
				{
					await this.ShowToastError("Select part first");
					return;
				}
				// Negative entries are ignored, while zero goes through SetQty's removal path.
				int n = c_qty.Text.ToInt();
				if (n < 0) return;
				await SetQty(part, n);
			}
			catch (Exception ex)
			{
				await App.ShowMessage(ex, Title);
			}
		}

		private async void OnWarehouse(object sender, System.EventArgs e)
		{
			try
			{
				SelectWarehousePage dlg = new SelectWarehousePage();
				// A cancelled dialog leaves the current warehouse as it was.
				if (!await this.Navigation.PushDialogAsync(dlg))
					return;

				m_warehouse = dlg.SelectedWarehouse;
				c_warehouse.Text = m_warehouse.WarehouseName;
			}
			catch (Exception ex)
			{
				await App.ShowMessage(ex, Title);
			}
		}
	}
}

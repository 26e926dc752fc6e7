/*
 * Shows one work order as a read-only HTML table inside a web view on the page. When the page
 * first appears, Init asks GetWorkOrderInfo for the markup. GetWorkOrderInfo reads the order
 * header and writes its rows into the shared m_builder. It then awaits AddLines and AddRemarks,
 * which append task and remark rows to that same builder before the closing tags. The Format
 * helpers HTML-encode every value before it enters the table.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace evlalin.mobile
	{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class WorkOrderInfoPage : ContentPage
			{
			/// <summary>
			/// Counts how many times the page has appeared, so the load runs only on the first
			/// appearance.
			/// </summary>
			int m_appearingCount = 0;

			/// <summary>
			/// Must be set before the page appears, since all three reads filter on it.
			/// </summary>
			public int WorkOrderID { get; set; }



			/// <summary>
			/// Shared output buffer for GetWorkOrderInfo, AddLines and AddRemarks; it is never
			/// cleared, so the markup is built once.
			/// </summary>
			StringBuilder m_builder = new StringBuilder();
			//=================================
			public WorkOrderInfoPage()
				{
				InitializeComponent(); 
				}



			//***********************************************************************
			private async void OnAppearing(object sender, EventArgs e)
				{
				try
					{
					// Incremented before Init, so a first load that throws is not retried on later
					// appearances; the error is only shown.
					m_appearingCount++;

					if (m_appearingCount == 1)
						await Init();
					}
				catch (Exception err)
					{
					await App.ShowMessage(err, Title);
					}
				}



			//***********************************************************************
			private async Task Init()
				{
				// The InProgress object is disposed when this block exits, including when a read
				// throws.
				using (new InProgress(this))
					{
					HtmlWebViewSource htmlSource = new HtmlWebViewSource();

					htmlSource.Html = await GetWorkOrderInfo();

					c_web.Source = htmlSource;
					}
				}



			//***********************************************************************
			private async void OnCancel(object sender, EventArgs e)
			{
			await Navigation.PopAsync();
			}



		

			//***********************************************************************
			private async Task<string>  GetWorkOrderInfo()
				{
			

				// Takes the first matching row; if no order has this ID, the page shows empty
				// HTML.
				vWorkOrder workOrder = (await App.Access.Read<vWorkOrder>("*", "WorkOrderID = {0}", "", WorkOrderID)).FirstOrDefault();

				if (workOrder == null)
					return "";

				m_builder.Append("<html>");

				//--------------
				m_builder.Append(@"

						<head>
						<style>
						table {
						  font-family: arial, sans-serif;
						  border-collapse: collapse;
						  width: 100%;
						}
						th {
						  padding: 4px;
						  text-align: left;
						  font-size: 16px;
						  font-weight:bold;
						  background-color: #42BFDD;
						  color: white;
						}
						td {
						  border: 1px solid #dddddd;
						  text-align: left;
						  padding: 4px;
						  white-space: pre;
						  font-size: 14px;
						}

						</style>
						</head>

						");

				m_builder.Append("<Body>");

				m_builder.Append( "<table>");

				m_builder.Append(FormatHeader("Work Order"));
				// The d8 format pads to eight digits, so ID 42 shows as 00000042.
				m_builder.Append(FormatRow("Order ID", workOrder.WorkOrderID.ToString( "d8")));
				m_builder.Append(FormatRow("Store", workOrder.StoreName));
				m_builder.Append(FormatRow("Address", workOrder.Address));
				m_builder.Append(FormatRow("City", workOrder.City));
				m_builder.Append(FormatRow("Province", workOrder.Province));
				m_builder.Append(FormatRow("Postal", workOrder.Postal.FormatPostal()));
				m_builder.Append(FormatRow("Country", workOrder.Country));
				m_builder.Append(FormatRow("Phone", workOrder.Phone.FormatPhone()));
				m_builder.Append(FormatRow("Email", workOrder.Email));
				m_builder.Append(FormatRow("ETA", workOrder.EtaLocal.ToDisplayWithTime()));
				m_builder.Append(FormatRow("PRN", workOrder.PrimaryReferenceNumber));
				m_builder.Append(FormatRow("SRN", workOrder.SecondaryReferenceNumber));

				// These are awaited in order because both append to m_builder, so task rows must
				// land before the remarks.
				await AddLines();
				await AddRemarks();

				m_builder.Append("</table>");
				m_builder.Append("</body>");
				m_builder.Append("</html>");


				return  m_builder.ToString();

				}

			//***********************************************************************
			async Task AddLines()
				{
				DbList<vWorkOrderLine> workLines = await App.Access.Read<vWorkOrderLine>("*", "WorkOrderID = {0}", "LineNumber", WorkOrderID);

				int lineNum = 0;

				// Tasks are numbered 1, 2, 3 in the order sorted by LineNumber, whatever the
				// stored LineNumber values are.
				foreach (vWorkOrderLine workOrderLine in workLines)
					{
					lineNum++;

					m_builder.Append(FormatHeader("Task " + lineNum .ToString()));

					m_builder.Append(FormatRow("Software", workOrderLine.SoftwareName));
					m_builder.Append(FormatRow("Item", workOrderLine.ItemName));
					m_builder.Append(FormatRow("Technician", workOrderLine.TechnicianUserName));
					m_builder.Append(FormatRow("Created", workOrderLine.CreatedTimeLocal.ToDisplayWithTime()));
					m_builder.Append(FormatRow("Dispatched", workOrderLine.DispatchTimeLocal.ToDisplayWithTime()));
					m_builder.Append(FormatRow("Arrived", workOrderLine.ArrivalTimeLocal.ToDisplayWithTime()));
					m_builder.Append(FormatRow("Completed", workOrderLine.CompleteTimeLocal.ToDisplayWithTime()));
					}
				}

			//***********************************************************************
			async Task AddRemarks()
				{
				// The Remarks header is written even when the order has no remarks.
				m_builder.Append(FormatHeader("Remarks"));

				DbList  < vWorkOrderRemark > workRemarks = await App.Access.Read<vWorkOrderRemark>("*", "WorkOrderID = {0}", "WorkOrderRemarkID", WorkOrderID);

				foreach (vWorkOrderRemark workOrderRemark in workRemarks)
					{
					m_builder.Append(FormatRow(workOrderRemark.Content));
					// The td style white-space: pre makes this newline show the time and user name
					// on two lines.
					m_builder.Append(FormatUserTime(workOrderRemark.TimeLocal.ToDisplayWithTime() + "\n" + workOrderRemark.UserName ));
					}
				}



			//***********************************************************************
			string FormatRow(string val)
			{
			return string.Format("<tr><td colspan=\"2\">{0}</td></tr>", HttpUtility.HtmlEncode(val));
			}


			//***********************************************************************
			string FormatRow(string val1, string val2)
				{
				// Only the value is encoded; the label is passed through as markup, which suits
				// the fixed literals used here.
				return string.Format("<tr><td>{0}</td><td>{1}</td></tr>", val1, HttpUtility.HtmlEncode(val2));
				}



			//***********************************************************************
			string FormatHeader(string val)
				{
				return string.Format("<tr><th colspan=\"2\"> {0}</th></tr>", HttpUtility.HtmlEncode(val));
				}


			//***********************************************************************
			string FormatUserTime(string val)
				{
				return string.Format("<tr><td colspan=\"2\" style=\"font-Size:10px; text-align: right\"> {0}</td></tr>", HttpUtility.HtmlEncode(val));
				}


			}
	}

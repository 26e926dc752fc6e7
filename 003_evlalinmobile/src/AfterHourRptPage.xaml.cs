/*
 * Collects a date range and weekly work hours through a bound model, builds an after-hours report
 * from them, and shows it either as HTML in a viewer page or as a PDF opened by the device.
 * OnAppearing creates the model once. OnOK and OnGeneratePDF each call GenerateReport first, which
 * stores the loaded report in m_rpt, and the HTML and PDF builders then read from that field. Each
 * event handler catches exceptions and shows them as a message, so failures do not escape the
 * async void methods.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace evlalin.mobile
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class AfterHourRptPage : ContentPage
	{
		#region Public Feilds
		/// <summary>
		/// Created in Init on the first appearance and null before that, so GenerateReport reading
		/// WorkHours earlier would throw.
		/// </summary>
		public AfterHourRptModel AfterHourData;

		#endregion

		#region Private Fields
		/// <summary>
		/// Counts Appearing events so Init runs only on the first one; coming back from a pushed
		/// viewer page raises Appearing again but keeps the user's inputs.
		/// </summary>
		private int m_appearingCount;
		/// <summary>
		/// Set by GenerateReport; GenerateHtml's caller and GeneratePDF read it afterwards, so
		/// GenerateReport must run first.
		/// </summary>
		private AfterHoursReport m_rpt;
		#endregion

		#region Constructors
		public AfterHourRptPage()
		{
			InitializeComponent();
			return;
		}
		#endregion

		#region Private Methods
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
			catch (Exception exc)
			{
				await App.ShowMessage(exc, Title);
			}
			return;
		}

		private async Task Init()
		{
			// Init does no asynchronous work; awaiting an already completed task keeps the
			// Task-returning signature.
			await Task.CompletedTask;
			AfterHourData = new AfterHourRptModel();
			// The page's bindings edit this model, and GenerateReport later reads its StartDate,
			// EndDate and WorkHours.
			BindingContext = AfterHourData;

			return;
		}
		private async void OnCancel(object sender, EventArgs e)
		{
			await Navigation.PopAsync();
		}
		private async void OnOK(object sender, EventArgs e)
		{
			try
			{
				await GenerateReport();
				var html = GenerateHtml(m_rpt);
				var page = new RptViewerPage();
				page.RptTitle = "After Hours Report";
				page.RptHtml = html;

				await Navigation.PushAsync(page);

			}
			catch (Exception exc)
			{
				await App.ShowMessage(exc, Title);
			}
		}
		private async Task GenerateReport()
		{
			var tz = TimeZoneInfo.Local;

			// The InProgress scope ends when the block exits, including when Create or LoadAsync
			// throws.
			using (new InProgress(this))
			{
				// Projects each work-hour entry into a (day, start, end) tuple, and ToList
				// materialises them before they are passed on.
				var items = from t in this.AfterHourData.WorkHours
							select (t.DayOfWeek, t.StartTime, t.EndTime);

				m_rpt = AfterHoursReport.Create(App.Access, App.UserID, AfterHourData.StartDate, AfterHourData.EndDate, tz, items.ToList());

				await m_rpt.LoadAsync();

			}
		}
		public string GenerateHtml(AfterHoursReport rpt)
		{
			//Style typed after html 
			//https://stackoverflow.com/questions/29005381/c-sharp-xelementes-add-style-tables

			XElement root = new XElement("html",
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
											padding: 8px;
										}

										tr:nth-child(even) {
											background-color: #dddddd;
										}")));

			var body = new XElement("body");
			body.Add(new XElement("h3", "After Hours Report"));

			body.Add(new XElement("h4", App.UserName));
			body.Add(new XElement("h4", String.Format("{0} To {1}", rpt.Start.ToDisplay(), rpt.End.ToDisplay())));

			var table = new XElement("table");
			table.Add(new XElement("tr",
							   new XElement("th", "WO No."),
							   new XElement("th", "Created Time"),
							   new XElement("th", "Response Time."),
							   new XElement("th", "Completed Time."),
							   new XElement("th", "A.H. Total")));

			double totalHours = 0;

			// Sums AfterHoursWork for the total row; for example, entries of 1.5 and 2.25 hours
			// give 3.75, shown as "3.75".
			foreach (var entry in rpt.Entries)
			{
				// "d8" pads the work order number to eight digits, so 1234 becomes 00001234.
				var row = new XElement("tr",
									new XElement("td", entry.WorkOrderID.ToString("d8")),
									new XElement("td", entry.CreatedTime.ToLocalTime().ToDisplayWithTime()),
									new XElement("td", entry.ResponseTime.ToLocalTime().ToDisplayWithTime()),
									new XElement("td", entry.CompletedTime.ToLocalTime().ToDisplayWithTime()));

				var col = new XElement("td", entry.AfterHoursWork.TotalHours.ToString("F2"));
				col.SetAttributeValue("style", "text-align: right");

				row.Add(col);

				table.Add(row);

				totalHours += entry.AfterHoursWork.TotalHours;
			}

			// Three empty cells after "Total" push the sum into the fifth column, under "A.H.
			// Total".
			var TotalRow = new XElement("tr",
										new XElement("td", "Total"),
										new XElement("td", ""),
										new XElement("td", ""),
										new XElement("td", ""));

			var TotalCol = new XElement("td", totalHours.ToString("F2"));
			TotalCol.SetAttributeValue("style", "text-align: right");

			TotalRow.Add(TotalCol);

			table.Add(TotalRow);

			var sigRoot = new XElement("table");

			sigRoot.Add(new XElement("tr",
									 new XElement("th", "Employee"),
									 new XElement("th", "X____________________"),
									 new XElement("th", "Manager"),
									 new XElement("th", "X____________________")));

			sigRoot.Add(new XElement("tr",
									 new XElement("th", "Date"),
									 new XElement("th", "____________________"),
									 new XElement("th", "Date"),
									 new XElement("th", "X____________________")));

			body.Add(table);
			body.Add(sigRoot);

			root.Add(body);

			// Serialises the tree, and XElement escapes any markup characters in the text content.
			return root.ToString();
		}
		private async void OnGeneratePDF(object sender, EventArgs e)
		{
			try
			{
				await GeneratePDF();
			}
			catch (Exception exc)
			{
				await App.ShowMessage(exc, Title);
			}
		}

		private async Task GeneratePDF()
		{
			await GenerateReport();
			//Initialize
			float left = 0.25f;
			// Five columns of width 1.5 starting at 0.25 span 0.25 to 7.75.
			float top = 0.25f;
			float columnHeight = 0.22f;

			var cols = new List<(string name, string property, float width, bool rightAlign)>
			{
				("Work Order", nameof(AfterHoursReportEntry.WorkOrderID), 1.5f,false),
				("Created", nameof(AfterHoursReportEntry.CreatedTime), 1.5f,false),
				("Responsed", nameof(AfterHoursReportEntry.ResponseTime), 1.5f,false),
				("Completed", nameof(AfterHoursReportEntry.CompletedTime), 1.5f,false),
				("Total Hours", nameof(AfterHoursReportEntry.TotalWork),1.5f, true)
			};

			var props = new PropertyHelper<AfterHoursReportEntry>();

			var l = left;
			var t = top;
			var totalXPos = 0f;

			var rpt = new PdfDocument();
			rpt.BeginPage();

			//Title
			rpt.DrawText("After Hour Report", l, t, 4, rpt.TitlePaint);

			t += 0.25f;
			//Name
			var rep = String.Format("{0}           Date {1} To {2}", App.UserName, this.m_rpt.Start.ToDisplay(), this.m_rpt.End.ToDisplay());
			rpt.DrawText(rep, l, t, 4, rpt.HeaderPaint);

			t += 0.25f;

			//Column Header
			foreach (var c in cols)
			{
				rpt.DrawText(c.name, l, t, c.width, rpt.HeaderPaint, c.rightAlign);
				// Records the x position of the Total Hours column, 0.25 + 4 × 1.5 = 6.25, so the
				// grand total lines up under it.
				if (c.property == nameof(AfterHoursReportEntry.TotalWork))
				{
					totalXPos = l;
				}
				l += c.width;
			}

			l = left;
			t += 0.15f;
			rpt.DrawLine(l, t, l + 8f, t, rpt.LinePaint);
			t += 0.15f;

			// Sums TotalWork for each entry, the same property shown in the last detail column.
			var totalHours = 0d;
			//Details
			for (int i = 0; i < this.m_rpt.Entries.Count; i++)
			{
				var entry = this.m_rpt.Entries[i];

				l = left;

				foreach (var c in cols)
				{
					// Reads the entry's value by the property name listed in cols, so the header
					// order and the detail order stay the same.
					var d = props.GetString(entry, c.property);
					rpt.DrawText(d, l, t, c.width, rpt.DetailPaint, c.rightAlign);
					l += c.width;
				}

				totalHours += entry.TotalWork.TotalHours;

				// Each detail row moves down by columnHeight (0.22), and every row is drawn on the
				// single page begun above.
				t += columnHeight;
			}

			l = left;
			rpt.DrawLine(l, t, l + 8f, t, rpt.LinePaint);

			t += 0.15f;
			rpt.DrawText("Total", l, t, 1, rpt.HeaderPaint);
			rpt.DrawText(totalHours.ToString("F2"), totalXPos, t, cols[cols.Count - 1].width, rpt.HeaderPaint, true);

			// Signature lines start 1.5 after each label and run 2.0 long; the manager pair is
			// offset by 4.
			t += 0.50f;
			rpt.DrawText("Employee", l, t, 1f, rpt.HeaderPaint);
			rpt.DrawLine(l + 1.5f, t, l + 3.5f, t, rpt.LinePaint);

			rpt.DrawText("Manager", l + 4f, t, 1, rpt.HeaderPaint);
			rpt.DrawLine(l + 5.5f, t, l + 7.5f, t, rpt.LinePaint);

			t += 0.50f;
			rpt.DrawText("Date", l, t, 1, rpt.HeaderPaint);
			rpt.DrawLine(l + 1.5f, t, l + 3.5f, t, rpt.LinePaint);

			rpt.DrawText("Date", l + 4f, t, 1, rpt.HeaderPaint);
			rpt.DrawLine(l + 5.5f, t, l + 7.5f, t, rpt.LinePaint);

			rpt.EndPage();

			rpt.Close();

			// Uses a fixed file name in the app's cache directory.
			var dir = System.IO.Path.Combine(FileSystem.CacheDirectory, "AfterHour.pdf");

			rpt.SaveTo(dir);

			// Hands the saved file to the operating system so another app can open it.
			await Launcher.OpenAsync(new OpenFileRequest { File = new ReadOnlyFile(dir) });
		}
		#endregion
	}
}

/*
 * Builds a first-time-fix report from work orders and their lines, read through Access.
 * GenerateData checks that a customer list or account number is set, loads the technician map, and
 * builds one filter string from the settable criteria. It then reads the orders and lines for the
 * date range and fills three tables in order: per-order detail, a per-severity summary, and a
 * one-row title. The summary counts the detail table's Severity and FTF columns, so BuildFTFTable
 * must run first. CalculateFtf also writes the earliest and latest line times onto each order, and
 * the detail row then copies them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Data;

namespace evlalin
{
	public class FTFData
	{
		private Access m_access;

		public int SoftwareID { get; set; } = 0;
		public int TeamID { get; set; } = 0;
		public int BranchID { get; set; } = 0;
		public DateTime FromDate { get; set; }
		public DateTime ToDate { get; set; }
		public List<int> CustomerList { get; set; } = null;
		public string SpecialFilter { get; set; } = "";
		public List<int> TechList { get; set; } = null;
		public string AccountNumber { get; set; } = "";

		/// <summary>
		/// These three tables are null until GenerateData has run, and each call replaces them.
		/// </summary>
		public DataTable FTFTable { get { return m_ftfTable; } }
		public DataTable SumTable { get { return m_sumTable; } }
		public DataTable HeaderTable { get { return m_heaerTable; } }

		private DataTable m_ftfTable;
		private DataTable m_sumTable;
		private DataTable m_heaerTable;

		private DbList<vFtfWorkOrder> m_woList;
		private DbList<vFtfWorkOrderLine> m_woLines;
		private DbList<eCustomer> m_customers;

		private QuickSearch m_quickSearch;

		#region public
		//--------------------------------------------------------
		public FTFData( Access access)
		{
			m_access = access;
		}
		//--------------------------------------------------------
		public async Task GenerateData()
		{
			// Either a non-empty CustomerList or a non-blank AccountNumber is enough to pass; with
			// neither, an AppException is thrown before anything is read.
			if ( CustomerList == null || CustomerList.Count == 0)
			{
				if ( String.IsNullOrWhiteSpace( AccountNumber))
					throw new AppException( "Please select customer");
			}

			// The technician map must be loaded before BuildFTFTable, because CalculateFtf looks
			// up each line's technician through it.
			m_quickSearch = new QuickSearch( m_access);
			await m_quickSearch.InitTechMap();

			string custFilter = "";
			if ( CustomerList?.Count() > 0)
				custFilter = CRCUtil.FormatIDFilter( "CustomerID", CustomerList);

			// Canceled orders and installation orders are dropped here in the query, and
			// BuildFTFTable filters installations again in memory.
			string woFilter = "CreatedTimeLocal >= {0} and CreatedTimeLocal < {1} and Status <> 'Canceled' and (WorkOrderType is null or WorkOrderType <> 'Installation')";

			if ( custFilter != "")
			{
				woFilter = woFilter.AddFilter( custFilter);
			}

			if ( TechList?.Count > 0)
			{
				woFilter = woFilter.AddFilter( CRCUtil.FormatIDFilter( "LineCompleteTechnicianID", TechList));
			}

			if ( String.IsNullOrWhiteSpace( AccountNumber) == false)
			{
				// Quotes are doubled so the account stays inside the quoted literal, e.g. AB'1
				// becomes AB''1.
				string account = AccountNumber.Replace( "'", "''");
				woFilter = woFilter.AddFilter( $"(AccountNumber='{account}' OR ChargeAccountNumber='{account}')");
			}

			// TeamID 0 means no team filter; otherwise only orders completed by a member of that
			// team pass.
			if ( TeamID != 0)
				woFilter = woFilter.AddFilter( $"LineCompleteTechnicianID IN (SELECT UserID FROM eTeamMember WHERE TeamID={TeamID})");

			if ( BranchID != 0)
				woFilter = woFilter.AddFilter( $"BranchID={BranchID}");

			// The line filter reuses woFilter as a subquery, so any criterion added above also
			// limits the lines to the same set of orders.
			string lineFilter = "WorkOrderID in (select WorkOrderID from vFtfWorkOrder where " + woFilter + ")";

			// The upper bound passed is ToDate plus one day; with the strict < in the filter,
			// orders created at any time on ToDate are included.
			DbList<vFtfWorkOrder> woList = await m_access.Read<vFtfWorkOrder>( "*", woFilter, "WorkOrderID", FromDate, ToDate.AddDays(1));
			m_woList = woList;

			DbList<vFtfWorkOrderLine> woLines = await m_access.Read<vFtfWorkOrderLine>( "*", lineFilter, "WorkOrderID, LineNumber", FromDate, ToDate.AddDays(1));
			m_woLines = woLines;

			// Customer names are only read when a customer list was given; BuildHeaderTable puts
			// them into the title.
			if ( custFilter != "")
			{
				m_customers = await m_access.Read<eCustomer>( "*", custFilter);
			}

			// Order matters: the summary reads the detail table, and the header reads m_customers.
			BuildFTFTable();

			BuildSummaryTable();

			BuildHeaderTable();
		}
		#endregion

		#region private
		//---------------------------------------------------------
		private void BuildFTFTable()
		{
			m_ftfTable = new DataTable();
			m_ftfTable.Columns.Add( new DataColumn( "WorkOrderID", typeof( int)));
			m_ftfTable.Columns.Add( new DataColumn( "Status", typeof( string)));
			m_ftfTable.Columns.Add( new DataColumn( "AccountNumber", typeof( string)));
			m_ftfTable.Columns.Add( new DataColumn( "SiteID", typeof( string)));
			m_ftfTable.Columns.Add( new DataColumn( "StoreName", typeof( string)));
			m_ftfTable.Columns.Add( new DataColumn( "City", typeof( string)));
			m_ftfTable.Columns.Add( new DataColumn( "Province", typeof( string)));
			m_ftfTable.Columns.Add( new DataColumn( "WOProblemDescription", typeof( string)));
			m_ftfTable.Columns.Add( new DataColumn( "Severity", typeof( int)));
			m_ftfTable.Columns.Add( new DataColumn( "SeverityDescription", typeof( string)));
			m_ftfTable.Columns.Add( new DataColumn( "FTF", typeof( string)));
			m_ftfTable.Columns.Add( new DataColumn( "TechnicianUserName", typeof( string)));
			m_ftfTable.Columns.Add( new DataColumn( "CreatedTimeLocal", typeof( DateTime)));
			m_ftfTable.Columns.Add( new DataColumn( "DispatchTimeLocal", typeof( DateTime)));
			m_ftfTable.Columns.Add( new DataColumn( "ArrivalTimeLocal", typeof( DateTime)));
			m_ftfTable.Columns.Add( new DataColumn( "CompleteTimeLocal", typeof( DateTime)));

			foreach ( var wo in m_woList)
			{
				// Exclde all sev 4 or 5
				if (wo.Severity > 3 || wo.Severity < 1)
					continue;

				// Ignore installation
				if (wo.WorkOrderType == WorkOrderType.Installation.ToString())
					continue;

				// If the description contain Install, then also ignore
				if (!string.IsNullOrEmpty(wo.ProblemDescription) && wo.ProblemDescription.Contains("INSTAL"))
					continue;

				// Each order's lines are found by a linear scan of all loaded lines.
				var lines = m_woLines.Where( l => l.WorkOrderID == wo.WorkOrderID).ToList();
				// With a SoftwareID set, an order is kept only if at least one of its lines has
				// that software.
				if ( SoftwareID != 0 && lines.Any( l => l.SoftwareID == this.SoftwareID) == false)
					continue;

				// With no SoftwareID, an order is dropped if any line has a Hardware technician,
				// or a HardwareAndSoftware technician whose DispatchTime differs from ArrivalTime.
				if ( SoftwareID == 0)
				{
					if ( lines.Any( l => (l.TechnicianType == TechnicianType.Hardware.ToString() || 
							( l.TechnicianType == TechnicianType.HardwareAndSoftware.ToString() && (l.DispatchTime != l.ArrivalTime)))))
						continue;
				}

				// This call decides the FTF result and also fills the order's Line* times that the
				// row below copies.
				var ftf = CalculateFtf( wo, lines);

				// "FailOnly" keeps only orders that are not FTF, and "FailSevN" also requires
				// severity N; any other value keeps every order.
				if (SpecialFilter != "")
				{
					if (SpecialFilter == "FailOnly")
					{
						if ( ftf) continue;
					}
					else if (SpecialFilter == "FailSev1")
					{
						if ( ftf) continue;
						if ( wo.Severity != 1) continue;
					}
					else if (SpecialFilter == "FailSev2")
					{
						if ( ftf) continue;
						if ( wo.Severity != 2) continue;
					}
					else if (SpecialFilter == "FailSev3")
					{
						if ( ftf) continue;
						if ( wo.Severity != 3) continue;
					}
				}

				var newRow = m_ftfTable.NewRow();

				newRow.SetValue( "WorkOrderID", wo.WorkOrderID);
				newRow.SetValue( "Status", wo.Status);
				newRow.SetValue( "AccountNumber", wo.AccountNumber);
				newRow.SetValue( "SiteID", wo.SiteID);
				newRow.SetValue( "StoreName", wo.StoreName);
				newRow.SetValue( "City", wo.City);
				newRow.SetValue( "Province", wo.Province);
				newRow.SetValue( "WOProblemDescription", wo.ProblemDescription);
				newRow.SetValue( "Severity", wo.Severity);
				// D2 pads to two digits, so severity 2 gives "SEV-02".
				newRow.SetValue( "SeverityDescription", "SEV-" + wo.Severity.ToString( "D2"));
				// The summary counts FTF = 'Good'; any other order gets an empty string.
				newRow.SetValue( "FTF", ftf ? "Good" : "");
				newRow.SetValue( "TechnicianUserName", wo.TechnicianUserName);
				newRow.SetValue( "CreatedTimeLocal", wo.CreatedTimeLocal);
				newRow.SetValue( "DispatchTimeLocal", wo.LineDispatchTimeLocal);
				newRow.SetValue( "ArrivalTimeLocal", wo.LineArrivalTimeLocal);
				newRow.SetValue( "CompleteTimeLocal", wo.LineCompleteTimeLocal);

				m_ftfTable.Rows.Add( newRow);
			}
		}
		//----------------------------------------------------------------
		private bool CalculateFtf( vFtfWorkOrder wo, List<vFtfWorkOrderLine> lines)
		{
			// Folds the lines into the order: earliest dispatch, earliest arrival and latest
			// completion. It counts lines whose technician is not of Software type; a line whose
			// technician is not found is counted. The result is true only for a Closed or Billed
			// order with at most one counted line. For example, one hardware line plus two
			// software lines gives 1 and true, while two hardware lines give 2 and false. A closed
			// order with no lines also gives true.
			int woLineCount = 0;
			foreach( var line in lines)
			{
				if ( line.DispatchTimeLocal != null)
				{
					if ( wo.LineDispatchTimeLocal == null || wo.LineDispatchTimeLocal.Value > line.DispatchTimeLocal.Value)
						wo.LineDispatchTimeLocal = line.DispatchTimeLocal;
				}

				if ( line.ArrivalTimeLocal != null)
				{
					if ( wo.LineArrivalTimeLocal == null || wo.LineArrivalTimeLocal.Value > line.ArrivalTimeLocal.Value)
						wo.LineArrivalTimeLocal = line.ArrivalTimeLocal;
				}

				if ( line.CompleteTimeLocal != null)
				{
					if ( wo.LineCompleteTimeLocal == null || wo.LineCompleteTimeLocal.Value < line.CompleteTimeLocal.Value)
						wo.LineCompleteTimeLocal = line.CompleteTimeLocal;
				}

				var tech = m_quickSearch.GetTechnician( line.TechnicianID);
				if ( tech != null)
				{
					if ( tech.TechnicianType == TechnicianType.Software.ToString()) continue;
				}
				woLineCount += 1;
			}

			if ( wo.Status == WorkOrderStatus.Closed.ToString() || wo.Status == WorkOrderStatus.Billed.ToString())
			{
				return woLineCount <= 1;
			}
			else
				return false;
		}
		//--------------------------------------------------------
		private void BuildSummaryTable()
		{
			// One row per severity from 1 to 3, the same range BuildFTFTable keeps.
			m_sumTable = new DataTable();
			m_sumTable.Columns.Add( new DataColumn( "Description", typeof( string)));
			m_sumTable.Columns.Add( new DataColumn( "Good", typeof( int)));
			m_sumTable.Columns.Add( new DataColumn( "Over", typeof( int)));
			m_sumTable.Columns.Add( new DataColumn( "Total", typeof( int)));
			m_sumTable.Columns.Add( new DataColumn( "GRate", typeof( int)));

			int maxSeverity = 3;

			for (int i = 1; i <= maxSeverity; i++)
			{
				var newRow = m_sumTable.NewRow();
				string desc = string.Format("Sev-{0:D2}", i);
				newRow.SetValue( "Description", desc);

				// DataTable.Select counts rows in the finished detail table; Over is every row for
				// that severity that is not marked Good.
				int total  = m_ftfTable.Select( string.Format("Severity = {0}", i)).Length;
				int good   = m_ftfTable.Select( string.Format("Severity = {0} and FTF = 'Good'", i)).Length;
				int over   = total - good;
				newRow.SetValue( "Good", good);
				newRow.SetValue( "Over", over);
				newRow.SetValue( "Total", total);
				// An integer percentage, truncated: 2 good out of 3 gives 66, and a zero total
				// gives 0 rather than dividing by zero.
				int rate   = (total == 0) ? 0 : good * 100 / total;
				newRow.SetValue( "GRate", rate);
				m_sumTable.Rows.Add( newRow);
			}
		}
		//--------------------------------------------------------
		private void BuildHeaderTable()
		{
			// The title is "FTF Report", a line break, any comma-joined customer BizNames, then
			// the date range.
			string title = "FTF Report" + Environment.NewLine;

			if ( m_customers != null && m_customers.Count > 0)
			{
				string custs = "";
				foreach ( var cust in m_customers)
				{
					if ( custs != "") custs += ",";
					custs += cust.BizName;
				}
				title += custs;
			}
			title += "   " + FromDate.FormatDate() + " TO " + ToDate.FormatDate();

			m_heaerTable = new DataTable( "Header");
			m_heaerTable.Columns.Add( "Description");

			var newRow = m_heaerTable.NewRow();
			newRow.SetValue( "Description", title);
			m_heaerTable.Rows.Add( newRow);
		}
		#endregion
	}
}

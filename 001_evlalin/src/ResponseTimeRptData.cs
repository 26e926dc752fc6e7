/*
 * Builds a response-time report table from work orders read for a date range, optionally limited
 * to a set of stores. For each order, FillInfoFromDetail uses its lines to set the software, an HW
 * or SW problem type, the earliest dispatch, and the minutes from creation to dispatch. Only then
 * are the SoftwareID and ProblemType filters applied, since they compare those derived fields.
 * Rows that pass are copied into WOTable. WorkOrders keeps every order that was read, including
 * those filtered out of the table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Data;

namespace evlalin
{
	public class ResponseTimeRptData
	{
		private Access m_access;
		public DateTime FromDate { get; set; }
		public DateTime ToDate { get; set; }
		public int[] StoreIDs { get; set; }
		public int SoftwareID { get; set; } = 0;
		/// <summary>
		/// Compared as-is with the derived "HW" or "SW"; only "ALL" turns this filter off.
		/// </summary>
		public string ProblemType { get; set; }

		public DataTable WOTable { get; private set; }
		public DbList<vRspTime> WorkOrders { get; private set; }

		public ResponseTimeRptData( Access access)
		{
			m_access = access;
		}

		#region public
		//--------------------------------------------------------
		public async Task GenerateData()
		{
			// The table is recreated on each call, so rows from an earlier run are discarded.
			CreateWOTable();

			string woFilter = "CreatedTimeLocal >= {0} and CreatedTimeLocal < {1}";

			// A null or empty StoreIDs means no store filter.
			if ( StoreIDs?.Length > 0)
			{
				string storeFilter = CRCUtil.FormatIDFilter( "StoreID", StoreIDs.ToList());
				woFilter = woFilter.AddFilter( storeFilter);
			}

			// The same subquery form as in the order query keeps the lines limited to exactly the
			// orders that were read.
			string lineFilter = "WorkOrderID in (select WorkOrderID from vRspTime where " + woFilter + ")";

			var woList = await m_access.Read<vRspTime>( "*", woFilter, "WorkOrderID", FromDate, ToDate.AddDays(1));
			WorkOrders = woList;

			var woLines = await m_access.Read<vRspTimeLine>( "*", lineFilter, "WorkOrderID, LineNumber", FromDate, ToDate.AddDays(1));

			foreach ( var wo in WorkOrders)
			{
				var lines = woLines.Where( l => l.WorkOrderID == wo.WorkOrderID).ToList();
				FillInfoFromDetail( wo, lines);

				// wo.SoftwareID was just set from the lines, so this keeps orders that have a line
				// with the requested software.
				if ( SoftwareID != 0 && wo.SoftwareID != SoftwareID) continue;
				if ( ProblemType != "ALL" && ProblemType != wo.ProblemType ) continue;

				var newRow = WOTable.NewRow();

				newRow.SetValue( "WorkOrderID", wo.WorkOrderID);
				newRow.SetValue( "StoreID", wo.StoreID);
				newRow.SetValue( "StoreName", wo.StoreName);

				newRow.SetValue( "City", wo.City);
				newRow.SetValue( "Province", wo.Province);
				newRow.SetValue( "Status", wo.Status);
				newRow.SetValue( "CreatedTimeLocal", wo.CreatedTimeLocal);
				newRow.SetValue( "ClosedTimeLocal", wo.ClosedTimeLocal);
				newRow.SetValue( "ProblemID", wo.ProblemID);
				newRow.SetValue( "ProblemDescription", wo.ProblemDescription);
				newRow.SetValue( "InitialSeverity", wo.InitialSeverity);
				newRow.SetValue( "LineDispatchTimeLocal", wo.LineDispatchTimeLocal);
				newRow.SetValue( "LineArrivalTimeLocal", wo.LineArrivalTimeLocal);
				newRow.SetValue( "LineCompleteTechnicianID", wo.LineCompleteTechnicianID);
				newRow.SetValue( "LineCompleteTechnicianName", wo.LineCompleteTechnicianName);
				newRow.SetValue( "SoftwareID", wo.SoftwareID);
				newRow.SetValue( "ProblemType", wo.ProblemType);
				newRow.SetValue( "SoftwareName", wo.SoftwareName);
				newRow.SetValue( "ResponseTime", wo.ResponseTime);
				newRow.SetValue( "ResponseTimeDesc", wo.ResponseTimeDesc);
				newRow.SetValue( "WorkOrderType", wo.WorkOrderType);

				WOTable.Rows.Add( newRow);
			}
			// Marks all added rows as unchanged.
			WOTable.AcceptChanges();
		}
		#endregion

		#region private
		//---------------------------------------------------------
		private void FillInfoFromDetail( vRspTime wo, List<vRspTimeLine> lines)
		{
			// With no SoftwareID, the first line that has a software name is used; otherwise the
			// first line with that ID. If none matches, the order gets 0 and an empty name.
			vRspTimeLine line;
			if (SoftwareID == 0)
			{
				line = lines.Where( l => !string.IsNullOrEmpty( l.SoftwareName)).FirstOrDefault();
			}
			else
			{
				line = lines.Where( l => l.SoftwareID == SoftwareID).FirstOrDefault();
			}

			if (line != null)
			{
				wo.SoftwareID = line.SoftwareID;
				wo.SoftwareName = line.SoftwareName;
			}
			else
			{
				wo.SoftwareID = 0;
				wo.SoftwareName = "";
			}

			// Any line whose technician is not of Software type makes the order "HW"; an order
			// with no lines is "SW", because Any is false on an empty list.
			if (lines.Any(l => l.TechnicianType != TechnicianType.Software.ToString()))
				wo.ProblemType = "HW";
			else
				wo.ProblemType = "SW";

			// Keeps the earliest dispatch, starting from any value the order already has.
			foreach ( var l in lines)
			{
				if ( l.DispatchTimeLocal != null)
				{
					if ( wo.LineDispatchTimeLocal == null || l.DispatchTimeLocal.Value < wo.LineDispatchTimeLocal.Value)
						wo.LineDispatchTimeLocal = l.DispatchTimeLocal;
				}
			}

			if ( wo.LineDispatchTimeLocal != null)
			{
				// Whole minutes, truncated: created at 08:00 and dispatched at 09:30:45 gives 90.
				wo.ResponseTime = (int) (wo.LineDispatchTimeLocal.Value - wo.CreatedTimeLocal.Value).TotalMinutes;
				wo.ResponseTimeDesc = CRCUtil.FormatMinuteDescription( wo.ResponseTime);
			}
			else
			{
				wo.ResponseTime = 0;
				// With no dispatch, the time is 0, and "NO_RSP" marks the order as having had no
				// response.
				wo.ResponseTimeDesc = "NO_RSP";
			}
		}
		//------------------------------------------------------------
		private void CreateWOTable()
		{
			WOTable = new DataTable();
			WOTable.Columns.Add( "WorkOrderID", typeof( int));
			WOTable.Columns.Add( "StoreID", typeof( int));
			WOTable.Columns.Add( "StoreName");
			WOTable.Columns.Add( "City");
			WOTable.Columns.Add( "Province");
			WOTable.Columns.Add( "Status");
			WOTable.Columns.Add( "CreatedTimeLocal", typeof( DateTime));
			WOTable.Columns.Add( "ClosedTimeLocal", typeof( DateTime));
			WOTable.Columns.Add( "ProblemID", typeof( int));
			WOTable.Columns.Add( "ProblemDescription");
			WOTable.Columns.Add( "InitialSeverity", typeof( int));
			WOTable.Columns.Add( "LineDispatchTimeLocal", typeof( DateTime));
			WOTable.Columns.Add( "LineArrivalTimeLocal", typeof( DateTime));
			WOTable.Columns.Add( "LineCompleteTimeLocal", typeof( DateTime));
			WOTable.Columns.Add( "LineCompleteTechnicianID", typeof( int));
			WOTable.Columns.Add( "LineCompleteTechnicianName");
			WOTable.Columns.Add( "SoftwareID", typeof( int));
			WOTable.Columns.Add( "SoftwareName");
			WOTable.Columns.Add( "ProblemType");
			WOTable.Columns.Add( "ResponseTime", typeof( int));
			WOTable.Columns.Add( "ResponseTimeDesc");
			WOTable.Columns.Add( "WorkOrderType");
		}
		#endregion
	}
}

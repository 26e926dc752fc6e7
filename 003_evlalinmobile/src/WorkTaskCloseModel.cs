/*
 * Loads and saves the close step for one work order line. Create reads the technician's code
 * lists, loads the work order, finds the line, reads the close-dialog tag and fills CloseInfo from
 * stored values. Complete checks CloseInfo against the rules for that close type. Under the work
 * order lock it then writes the values back to the line or the tags, builds the closing remark,
 * marks the line Closed and saves. WorkOrderID and LineNumber must be set before Create, and
 * Create must run before Complete, which uses the WorkOrder, Line, CloseInfo and lists that Create
 * fills. SetActionCodeList and SetEquipmentCodeList rebuild the dependent code lists from a
 * diagnostic code and an action code.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

using evlalin.ThirdParty.Ralsarex;
using evlalin.ThirdParty.Sybeno;

namespace evlalin.mobile
{
	public class WorkTaskCloseModel
	{
		public int WorkOrderID { get; set; }
		public int LineNumber { get; set; }

		public ObservableCollection<eProblem> ProblemList { get; set; }
		public ObservableCollection<eSolutionCodeMajor> MajorCodeList { get; set; }
		public ObservableCollection<eSolutionCodeMinor> MinorCodeList { get; set; }
		public ObservableCollection<eBarrierCode> BarrierCodeList { get; set; }
		public ObservableCollection<DiagnosticCode> DiagnosticCodeList { get; set; }
		public ObservableCollection<ActionCode> ActionCodeList { get; set; }
		public ObservableCollection<EquipmentCode> EquipmentCodeList { get; set; }
		public ObservableCollection<string> CloseModeList { get; set; }
		public ObservableCollection<IncompleteReason> IncompleteReasonList { get; set; }
		public ObservableCollection<TroubleCode> TroubleCodeList { get; set; }
		public WorkTaskCloseInfo CloseInfo { get; set; }

		/// <summary>
		/// Set only by Create, which loads the full order; Complete edits it, saves it and unloads
		/// it.
		/// </summary>
		public MobileWorkOrder WorkOrder { get; private set; }
		public eWorkOrderLine Line { get; private set; }
		public string CloseType { get; set; }

		public WorkTaskCloseModel() { }

        /// <summary>
        /// Fills every pick list and seeds CloseInfo from the stored line. Throws AppException when
        /// the technician profile or the line is missing, and for a Ralsarex close when the line has
        /// no matching activity.
        /// </summary>
        public async Task Create()
        {
            CRCUtil crcUtil = new CRCUtil(App.Access);

            ProblemList = await App.Access.Read<eProblem>("*", "", "");

			eTechnician tech = await crcUtil.GetTechnician(App.UserID);

			// The technician's SCTypeGroupID filters the three solution code lists below, so they
			// cannot be read without a profile.
			if (tech == null)
            {
                throw new AppException("Cannot find your technician profile");
            }

			// {0} is filled from tech.SCTypeGroupID, so only codes whose type belongs to the
			// technician's group are offered, sorted by Description.
			MajorCodeList = await App.Access.Read<eSolutionCodeMajor>("*", "SCTypeID in (select SCTypeID from eSolutionCodeTypeGroupDetail where SCTypeGroupID = {0})", "Description", tech.SCTypeGroupID);
			// A NONE entry with ID 0 goes first, so a line whose SCMajorID is 0 matches it when
			// CloseInfo is seeded.
			MajorCodeList.Insert(0, new eSolutionCodeMajor { SCMajorID = 0, Code = "NONE", Description = "NONE" });

			MinorCodeList = await App.Access.Read<eSolutionCodeMinor>("*", "SCTypeID in (select SCTypeID from eSolutionCodeTypeGroupDetail where SCTypeGroupID = {0})", "Description", tech.SCTypeGroupID);
			MinorCodeList.Insert(0, new eSolutionCodeMinor { SCMinorID = 0, Code = "NONE", Description = "NONE" });

			BarrierCodeList = await App.Access.Read<eBarrierCode>("*", "SCTypeID in (select SCTypeID from eSolutionCodeTypeGroupDetail where SCTypeGroupID = {0})", "Description", tech.SCTypeGroupID);
			BarrierCodeList.Insert(0, new eBarrierCode { BarrierCodeID = 0, Code = "NONE", Description = "NONE" });

			WorkOrder = new MobileWorkOrder(App.Access);
            await WorkOrder.Load(WorkOrderID);

            // If several lines share the number, FirstOrDefault takes the first one.
            Line = WorkOrder.Lines.Where(l => l.LineNumber == LineNumber).FirstOrDefault();
            if (Line == null)
            {
                throw new AppException("Cannot find work order line {0}-{1}", WorkOrderID, LineNumber);
			}

			// The tag picks the dialog. "SybenoCloseLineDialog" and "RalsarexCloseLineDialog" get
			// their own handling, and any other value, including none, falls back to the major,
			// minor and barrier codes.
			CloseType = WorkOrder.Tags.GetOrDefault(WorkOrderTagNamespace.CloseRequirement, "CloseDialogType");

			// The result of TryParseResolutionCode is not checked; the three out values alone
			// decide which dependent lists and selections get filled.
			string code = WorkOrder.Tags.GetOrDefault<string>(WorkOrderTagNamespace.Sybeno, "ResolutionCode");
			DiagnosticCode diagnosticCode = null;
			ActionCode actionCode = null;
			EquipmentCode equipmentCode = null;

			// The diagnostic list holds every value; the action and equipment lists are narrowed
			// from the parsed codes.
			DiagnosticCodeList = new ObservableCollection<DiagnosticCode>(DiagnosticCode.Values);

			ResolutionCodeTools.TryParseResolutionCode(code, out diagnosticCode, out actionCode, out equipmentCode);

			// With no diagnostic code the action list is empty, and the equipment list stays empty
			// unless both a diagnostic and an action code were parsed.
			SetActionCodeList(diagnosticCode);
			SetEquipmentCodeList(diagnosticCode, actionCode);

			CloseModeList = new ObservableCollection<string> { "Complete", "Incomplete" };
			IncompleteReasonList = new ObservableCollection<IncompleteReason>(IncompleteReason.Values);
			TroubleCodeList = new ObservableCollection<TroubleCode>(TroubleCode.Values);

			CloseInfo = new WorkTaskCloseInfo();

			CloseInfo.ReturnTravel = Line.ReturnTravel;
			CloseInfo.BillableReason = Line.BillableReason;
			// Selections are matched by ID against the lists just loaded. A stored ID missing from
			// the technician's list leaves the selection null, so in the default close type
			// Complete asks for it.
			CloseInfo.MajorCode = MajorCodeList.Where(c => c.SCMajorID == Line.SCMajorID).FirstOrDefault();
			CloseInfo.MinorCode = MinorCodeList.Where(c => c.SCMinorID == Line.SCMinorID).FirstOrDefault();
			CloseInfo.BarrierCode = BarrierCodeList.Where(c => c.BarrierCodeID == Line.BarrierCodeID).FirstOrDefault();

			if (CloseType == "SybenoCloseLineDialog")
			{
				// Matching by Character stores the list's own instance in CloseInfo, not the
				// parsed object.
				if (diagnosticCode != null)
					CloseInfo.DiagnosticCode = DiagnosticCodeList.Where(d => d.Character == diagnosticCode.Character).FirstOrDefault();

				// ActionCodeList was built from the same diagnostic code, so a parsed action that
				// is not valid for it finds no match and stays null.
				if (actionCode != null)
					CloseInfo.ActionCode = ActionCodeList.Where(a => a.Character == actionCode.Character).FirstOrDefault();

				if (equipmentCode != null)
					CloseInfo.EquipmentCode = EquipmentCodeList.Where(e => e.Character == equipmentCode.Character).FirstOrDefault();
			}
			else if (CloseType == "RalsarexCloseLineDialog")
			{
				// Unlike the Sybeno branch, a Ralsarex close needs a matching activity record for
				// the line.
				SrInfo srInfo = SrInfo.Get(WorkOrder);
				ActivityInfo activityInfo = srInfo.Activities.Where(a => a.LineNumber == LineNumber).FirstOrDefault();
				if (activityInfo == null) throw new AppException("Cannot find activity for  work order line {0}-{1}", WorkOrderID, LineNumber);

				// A line already Completed gets back its stored complete or incomplete choice, and
				// any other progress status starts at Complete.
				if (Line.ProgressStatus == WorkOrderLineProgressStatus.Completed.ToString())
					CloseInfo.CloseMode = activityInfo.CloseComplete ? "Complete" : "Incomplete";
				else
					CloseInfo.CloseMode = "Complete";

                // Matched by Name, so an empty or unknown stored name leaves the selection null.
                CloseInfo.IncompleteReason = IncompleteReasonList.Where(r => r.Name == activityInfo.IncompleteReason).FirstOrDefault();

                CloseInfo.TroubleCode = TroubleCodeList.Where(t => t.Name == activityInfo.TroubleCode).FirstOrDefault();
			}
		}

        /// <summary>
        /// Replaces the collection instead of clearing it; a null diagnostic code gives an empty
        /// list.
        /// </summary>
        public void SetActionCodeList(DiagnosticCode diagnosticCode)
        {
            if (diagnosticCode == null)
            {
                ActionCodeList = new ObservableCollection<ActionCode>();
            }
            else
            {
                ActionCodeList = new ObservableCollection<ActionCode>(ResolutionCodeTools.GetValidActionCodes(diagnosticCode));
            }
        }

        /// <summary>
        /// Both codes are needed to narrow the equipment list, and if either is null the list is
        /// empty.
        /// </summary>
        public void SetEquipmentCodeList(DiagnosticCode diagnosticCode, ActionCode actionCode)
        {
            if (diagnosticCode == null || actionCode == null)
            {
                EquipmentCodeList = new ObservableCollection<EquipmentCode>();
            }
            else
            {
                EquipmentCodeList = new ObservableCollection<EquipmentCode>(ResolutionCodeTools.GetValidEquipmentCodes(diagnosticCode, actionCode));
            }
        }

		/// <summary>
		/// isSuspend only changes the internal remark wording and adds the AddLineFromSuspension
		/// call; validation, remarks and closing are the same either way.
		/// </summary>
		public async Task Complete(bool isSuspend = false)
		{
			// Validation runs before Lock, so a missing selection throws without locking or
			// changing the work order.
			if (CloseType == "SybenoCloseLineDialog")
			{
				if (CloseInfo.DiagnosticCode == null) throw new AppException("Please select diagnostic code");
				if (CloseInfo.ActionCode == null) throw new AppException("Please select action code");
				if (CloseInfo.EquipmentCode == null) throw new Exception("Please select equipment code");
			}
			else if (CloseType == "RalsarexCloseLineDialog")
			{
				if (string.IsNullOrEmpty(CloseInfo.CloseMode)) throw new AppException("Please select close mode");
				if (CloseInfo.CloseMode == "Incomplete" && CloseInfo.IncompleteReason == null) throw new AppException("Please select incomplete reason");
				if (CloseInfo.TroubleCode == null) throw new Exception("Please select trouble code");
			}
			else
			{
				// As filled by Create, each list holds at least its NONE entry, so Count > 0 holds
				// and a selection is required.
				if (CloseInfo.MajorCode == null && MajorCodeList.Count > 0) throw new AppException("Please select major solution code");
				if (CloseInfo.MinorCode == null && MinorCodeList.Count > 0) throw new AppException("Please select minor solution code");
				if (CloseInfo.BarrierCode == null && BarrierCodeList.Count > 0) throw new AppException("Please select barrier code");
			}

			// Lock is inside the try, so the finally block still runs Unlock and Unload if Lock or
			// any later step throws.
			try
			{
				await WorkOrder.Lock();

				string extra = "";

				Line.CompleteTime = DateTime.UtcNow;

				Line.ReturnTravel = CloseInfo.ReturnTravel;
				Line.BillableReason = CloseInfo.BillableReason;

				if (CloseType == "SybenoCloseLineDialog")
				{
					// The code goes back into the same tag that Create parses, so reopening the
					// dialog restores the three selections.
					string code = ResolutionCodeTools.CreateResolutionCode(CloseInfo.DiagnosticCode, CloseInfo.ActionCode, CloseInfo.EquipmentCode);
					WorkOrder.Tags.Set(WorkOrderTagNamespace.Sybeno, "ResolutionCode", code);

					extra += string.Format("Resolution Code: {0}\n", code);
					extra += "Equipment:(Action, Model, Terminal, Serial):\n";
					// Each equipment move becomes one comma-separated line under the header, in
					// the order of the tag array.
					foreach (EquipmentMove move in new WorkOrderTagObjectHelper(WorkOrder.Tags).GetArray<EquipmentMove>(WorkOrderTagNamespace.Sybeno, "EquipmentMoves"))
					{
						extra += string.Format("{0}, {1}, {2}, {3}\n", move.Action, move.ModelId, move.TerminalId, move.SerialId);
					}
				}
				else if (CloseType == "RalsarexCloseLineDialog")
				{
					// The activity is read from the work order again, changed, and written back
					// with SrInfo.Set, which is the same store Create read from.
					SrInfo srInfo = SrInfo.Get(WorkOrder);
					ActivityInfo activityInfo = srInfo.Activities.Where(a => a.LineNumber == LineNumber).FirstOrDefault();
					activityInfo.CloseComplete = (CloseInfo.CloseMode == "Complete");
                    activityInfo.IncompleteReason = CloseInfo.IncompleteReason;
                    activityInfo.TroubleCode = CloseInfo.TroubleCode;
                    SrInfo.Set(WorkOrder, srInfo);

					extra += string.Format("Trouble code: {0}\n", activityInfo.TroubleCode);
                    if (!string.IsNullOrEmpty(activityInfo.IncompleteReason)) extra += string.Format("Incomplete Reason: {0}\n", activityInfo.IncompleteReason);
					if (activityInfo.Parts != null && activityInfo.Parts.Count > 0)
					{
						extra += "Parts:(Part#, Qty, Type)\n";
						foreach (RalsarexPart part in activityInfo.Parts)
						{
							extra += string.Format("{0}, {1}, {2}\n", part.PartNumber, part.Quantity, part.TransactionType);
						}
					}
				}
				else
				{
					// A null selection leaves the line's existing ID unchanged.
					if (CloseInfo.MajorCode != null) Line.SCMajorID = CloseInfo.MajorCode.SCMajorID;
					if (CloseInfo.MinorCode != null) Line.SCMinorID = CloseInfo.MinorCode.SCMinorID;
					if (CloseInfo.BarrierCode != null) Line.BarrierCodeID = CloseInfo.BarrierCode.BarrierCodeID;
				}

				// Remark layout: the user's text, then a newline and the extra block if there is
				// one, then a newline and "Suspend Reason: ..." if a reason was given. For
				// example, "ok" plus Ralsarex data becomes "ok\nTrouble code: X\n".
				string closingRemark = CloseInfo.Remark;

				if (extra != "")
				{
					closingRemark += "\n";
					closingRemark += extra;
				}

				if (!string.IsNullOrEmpty(CloseInfo.SuspendReason))
				{
					closingRemark += "\n";
					closingRemark += string.Format("Suspend Reason: {0}", CloseInfo.SuspendReason);
				}

				// The closing remark is external and tied to this line, and its ID is stored on
				// the line as the closing remark.
				eWorkOrderRemark remark = WorkOrder.AddRemark(closingRemark, (string)WorkOrderRemarkType.External, Line.LineNumber);
				Line.ClosingRemarkID = remark.WorkOrderRemarkID;

				if (isSuspend)
				{
					WorkOrder.AddInternalRemark(string.Format("Task {0}. Suspended By {1}", LineNumber, App.UserName));
				}
				else
				{
					WorkOrder.AddInternalRemark(string.Format("Task {0}. Completed By {1}", LineNumber, App.UserName));
				}

                // The line is set to Closed for a suspend as well as for a completion.
                Line.Status = WorkOrderLineStatus.Closed.ToString();

				if (isSuspend) WorkOrder.AddLineFromSuspension(Line);

				// Save comes after every change to the line, tags and remarks. If anything before
				// it throws, nothing is saved and the finally block unloads the order.
				await WorkOrder.Save();
			}
			finally
			{
				await WorkOrder.Unlock();
				WorkOrder.Unload();
			}
		}
	}
}

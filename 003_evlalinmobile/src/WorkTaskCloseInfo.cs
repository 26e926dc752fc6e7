/*
 * Collects the values entered when a work task is closed: return travel, a billable reason and a
 * remark, plus solution and barrier codes and a suspend reason. It also holds a close mode and the
 * codes for the Sybeno and Ralsarex close flows. Every property except SuspendReason raises a
 * change notification named after itself when set, so bound controls follow edits. This class only
 * stores the values and checks none of them.
 */
using evlalin.ThirdParty.Ralsarex;
using evlalin.ThirdParty.Sybeno;

namespace evlalin.mobile
{
	public class WorkTaskCloseInfo : BaseModel
	{
		/// <summary>
		/// Return travel starts at 0.
		/// </summary>
		private double m_returnTravel;
		private eSolutionCodeMajor m_majorCode;
		private eSolutionCodeMinor m_minorCode;
		private eBarrierCode m_barrierCode;
		/// <summary>
		/// The Sybeno and Ralsarex fields carry codes for those third-party close flows and are
		/// null until chosen.
		/// </summary>
		private evlalin.ThirdParty.Sybeno.DiagnosticCode m_diagnosticCode;
		private evlalin.ThirdParty.Sybeno.ActionCode m_actionCode;
		private evlalin.ThirdParty.Sybeno.EquipmentCode m_equipmentCode;
		private string m_closeMode;
		private evlalin.ThirdParty.Ralsarex.IncompleteReason m_incompleteReason;
		private evlalin.ThirdParty.Ralsarex.TroubleCode m_troubleCode;
		/// <summary>
		/// The billable reason and remark start empty rather than null; the code fields and close
		/// mode start null.
		/// </summary>
		private string m_billableReason = "";
		private string m_remark = "";

		public double ReturnTravel
		{
			get { return m_returnTravel; }
			set
			{
				m_returnTravel = value;
				NotifyPropertyChanged("ReturnTravel");
			}
		}
		public string BillableReason
		{
			get { return m_billableReason; }
			set
			{
				m_billableReason = value;
				NotifyPropertyChanged("BillableReason");
			}
		}
		public string Remark
		{
			get { return m_remark; }
			set
			{
				m_remark = value;
				NotifyPropertyChanged("Remark");
			}
		}
		/// <summary>
		/// Major and minor solution codes are set independently, and setting MajorCode leaves
		/// MinorCode as it was.
		/// </summary>
		public eSolutionCodeMajor MajorCode
		{
			get { return m_majorCode; }
			set
			{
				m_majorCode = value;
				NotifyPropertyChanged("MajorCode");
			}
		}

		public eSolutionCodeMinor MinorCode
		{
			get { return m_minorCode; }
			set
			{
				m_minorCode = value;
				NotifyPropertyChanged("MinorCode");
			}
		}

		public eBarrierCode BarrierCode
		{
			get { return m_barrierCode; }
			set
			{
				m_barrierCode = value;
				NotifyPropertyChanged("BarrierCode");
			}
		}
		/// <summary>
		/// SuspendReason is a plain auto-property with no change notification, so bound controls
		/// don't see changes made from code.
		/// </summary>
		public string SuspendReason { get; set; }

		/// <summary>
		/// Each code setter replaces the whole code object.
		/// </summary>
		public evlalin.ThirdParty.Sybeno.DiagnosticCode DiagnosticCode
		{
			get { return m_diagnosticCode; }
			set
			{
				m_diagnosticCode = value;
				NotifyPropertyChanged("DiagnosticCode");
			}
		}
		public evlalin.ThirdParty.Sybeno.ActionCode ActionCode
		{
			get { return m_actionCode; }
			set
			{
				m_actionCode = value;
				NotifyPropertyChanged("ActionCode");
			}
		}
		public evlalin.ThirdParty.Sybeno.EquipmentCode EquipmentCode
		{
			get { return m_equipmentCode; }
			set
			{
				m_equipmentCode = value;
				NotifyPropertyChanged("EquipmentCode");
			}
		}
		/// <summary>
		/// CloseMode is a free-form string with no set of allowed values in this class.
		/// </summary>
		public string CloseMode
		{
			get { return m_closeMode; }
			set
			{
				m_closeMode = value;
				NotifyPropertyChanged("CloseMode");
			}
		}
		public evlalin.ThirdParty.Ralsarex.IncompleteReason IncompleteReason
		{
			get { return m_incompleteReason; }
			set
			{
				m_incompleteReason = value;
				NotifyPropertyChanged("IncompleteReason");
			}
		}
		public evlalin.ThirdParty.Ralsarex.TroubleCode TroubleCode
		{
			get { return m_troubleCode; }
			set
			{
				m_troubleCode = value;
				NotifyPropertyChanged("TroubleCode");
			}
		}
	}
}

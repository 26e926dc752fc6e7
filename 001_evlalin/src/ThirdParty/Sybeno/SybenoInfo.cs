using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace evlalin.ThirdParty.Sybeno
{
	/// <summary>
	/// Provides an object representation of the hub SybenoInfo object.
	/// </summary>
	public class SybenoInfo : NotifyPropertyChangedBase
	{
		public const WorkOrderTagNamespace TAG_NAMESPACE = WorkOrderTagNamespace.Sybeno;

		/// <summary>
		/// Gets an SybenoInfo object from a WorkOrder.
		/// </summary>
		public static SybenoInfo Get(WorkOrder workOrder)
		{
			if (workOrder == null)
				throw new ArgumentNullException(nameof(workOrder));
			
			var helper = new WorkOrderTagObjectHelper(workOrder.Tags);
			var equipmentMoves = helper.GetArray<EquipmentMove>(WorkOrderTagNamespace.Sybeno, nameof(EquipmentMoves));
			DiagnosticCode diagnosticCode;
			ActionCode actionCode;
			EquipmentCode equipmentCode;
			// If the stored resolution code does not parse, the result is null when there are no
			// moves. Otherwise only the moves are returned, with all three code parts null.
			if (!ResolutionCodeTools.TryParseResolutionCode(workOrder.Tags.GetOrDefault<string>(WorkOrderTagNamespace.Sybeno, nameof(ResolutionCode)), out diagnosticCode, out actionCode, out equipmentCode))
			{
				if (equipmentMoves.Any() == false)
					return null;
				return new SybenoInfo { EquipmentMoves = new ObservableCollection<EquipmentMove>(equipmentMoves) };
			}
			return new SybenoInfo {
				DiagnosticCode = diagnosticCode,
				ActionCode = actionCode,
				EquipmentCode = equipmentCode,
				EquipmentMoves = new ObservableCollection<EquipmentMove>(equipmentMoves)
			};
		}
		
		/// <summary>
		/// Gets or sets the resolution code's diagnostic component.
		/// </summary>
		public DiagnosticCode DiagnosticCode
		{
			get { return _DiagnosticCode; }
			set { this.ChangeProperty(ref _DiagnosticCode, value); }
		}
		private DiagnosticCode _DiagnosticCode;

		/// <summary>
		/// Gets or sets the resolution code's action component.
		/// </summary>
		public ActionCode ActionCode
		{
			get { return _ActionCode; }
			set { this.ChangeProperty(ref _ActionCode, value); }
		}
		private ActionCode _ActionCode;
		
		/// <summary>
		/// Gets or sets the resolution code's equipment component.
		/// </summary>
		public EquipmentCode EquipmentCode
		{
			get { return _EquipmentCode; }
			set { this.ChangeProperty(ref _EquipmentCode, value); }
		}
		private EquipmentCode _EquipmentCode;

		/// <summary>
		/// Gets the complete resolution code (if all its components are available; otherwise <value>null</value>).
		/// </summary>
		public string ResolutionCode
		{
			get
			{
				// The code exists only when all three parts are set.
				if (this.DiagnosticCode == null || this.ActionCode == null || this.EquipmentCode == null)
					return null;
				return ResolutionCodeTools.CreateResolutionCode(this.DiagnosticCode, this.ActionCode, this.EquipmentCode);
			}
		}
		
		/// <summary>
		/// Gets or sets the collection of equipment line item moves.
		/// </summary>
		/// <remarks>
		/// Equipment line item moves are not part of the resolution code,
		/// but are related (and required to be complete when the Sybeno WO is closed).
		/// </remarks>
		public ObservableCollection<EquipmentMove> EquipmentMoves
		{
			get { return _EquipmentMoves; }
			set { this.ChangeProperty(ref _EquipmentMoves, value); }
		}

		private ObservableCollection<EquipmentMove> _EquipmentMoves = new ObservableCollection<EquipmentMove>();

		public void ValidateBeforeClosing()
		{
			if (DiagnosticCode == null)
				throw new AppException("No Sybeno diagnostic code.");
			if (ActionCode == null)
				throw new AppException("No Sybeno action code.");
			if (EquipmentCode == null)
				throw new AppException("No Sybeno equipment code.");
			if (!ResolutionCodeTools.ResolutionCodesAreCoValid(DiagnosticCode, ActionCode, EquipmentCode))
				throw new AppException("Sybeno resolution codes are not co-valid.");
			// The index is 1-based in the messages, so the first move is reported as move 1.
			int index = 0;
			foreach (var emove in EquipmentMoves)
			{
				++index;
				if (emove.Action == null)
					throw new AppException($"Sybeno equipment move {index}: action is missing.");
				if (String.IsNullOrWhiteSpace(emove.ModelId))
					throw new AppException($"Sybeno equipment move {index}: Model ID is missing.");
				if (String.IsNullOrWhiteSpace(emove.SerialId))
					throw new AppException($"Sybeno equipment move {index}: Serial ID is missing.");
				if (String.IsNullOrWhiteSpace(emove.TerminalId))
					throw new AppException($"Sybeno equipment move {index}: Terminal ID is missing.");
			}
		}
		
		public void Set(WorkOrder workOrder)
		{
			if (workOrder == null)
				throw new ArgumentNullException(nameof(workOrder));
			var helper = new WorkOrderTagObjectHelper(workOrder.Tags);
			// Moves are written even when the resolution code is incomplete.
			helper.SetArray(WorkOrderTagNamespace.Sybeno, nameof(EquipmentMoves), EquipmentMoves);
			// An incomplete code is stored as an empty string. Get then fails to parse it and
			// falls back to moves only.
			workOrder.Tags.Set(WorkOrderTagNamespace.Sybeno, nameof(ResolutionCode), ResolutionCode ?? String.Empty);
		}
	}
}

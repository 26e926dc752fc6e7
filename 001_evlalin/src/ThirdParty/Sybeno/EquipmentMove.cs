/*
 * Holds one equipment line item move: a resolution action and the model, terminal and serial
 * identifiers, each stored through the base class's ChangeProperty helper. SybenoInfo requires all
 * four to be set before a work order closes.
 */
namespace evlalin.ThirdParty.Sybeno
{
	public class EquipmentMove : NotifyPropertyChangedBase
	{
		private string _ModelId;
		private string _TerminalId;
		private string _SerialId;
		private ResolutionActionCode _Action;

		public ResolutionActionCode Action
		{
			get { return _Action; }
			set { this.ChangeProperty(ref _Action, value); }
		}
		
		public string ModelId
		{
			get { return _ModelId; }
			set { this.ChangeProperty(ref _ModelId, value); }
		}

		public string TerminalId
		{
			get { return _TerminalId; }
			set { this.ChangeProperty(ref _TerminalId, value); }
		}

		public string SerialId
		{
			get { return _SerialId; }
			set { this.ChangeProperty(ref _SerialId, value); }
		}
	}
}

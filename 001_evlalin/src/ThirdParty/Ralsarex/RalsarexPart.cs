/*
 * Holds one part line for an activity, with its part number, quantity and transaction type; each
 * setter passes its backing field by ref to the inherited ChangeProperty.
 */
namespace evlalin.ThirdParty.Ralsarex
{
    public class RalsarexPart : NotifyPropertyChangedBase
    {
        private string _PartNumber;
        public string PartNumber { get{return _PartNumber;} set{this.ChangeProperty(ref _PartNumber,value);} }

        private int _Quantity;
        public int Quantity { get{return _Quantity;} set{this.ChangeProperty(ref _Quantity,value);} }

        private PartTransactionType _TransactionType;
        public PartTransactionType TransactionType { get{return _TransactionType;} set{this.ChangeProperty(ref _TransactionType,value);} }
    }
}

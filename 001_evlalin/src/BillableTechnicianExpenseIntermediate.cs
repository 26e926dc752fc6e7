/*
 * Holds one billable technician expense as observable properties and turns it into a work-order
 * item charged at Amount with a quantity of one. ExpenseNumber and Include are stored but not read
 * by the conversion.
 */
namespace evlalin
{
    using System;


    public class BillableTechnicianExpenseIntermediate : NotifyPropertyChangedBase
    {
        /// <summary>
        /// These backing fields are public, so assigning them directly skips ChangeProperty; go
        /// through the properties when a change must be observed.
        /// </summary>
        public Int32 _LineNumber;
        public Int32 _ExpenseNumber;
        public String _Description;
        public String _Reference;
        public Decimal _Amount;
        public BillingItemType _ItemType;
        public Boolean _Include;

        public Int32 LineNumber
        {
            get { return this._LineNumber; }
            set { this.ChangeProperty(ref _LineNumber, value, "LineNumber"); }
        }


        public Int32 ExpenseNumber
        {
            get { return this._ExpenseNumber; }
            set { this.ChangeProperty(ref _ExpenseNumber, value, "ExpenseNumber"); }
        }


        public String Description
        {
            get { return this._Description; }
            set { this.ChangeProperty(ref _Description, value, "Description"); }
        }


        public String Reference
        {
            get { return this._Reference; }
            set { this.ChangeProperty(ref _Reference, value, "Reference"); }
        }


        public Decimal Amount
        {
            get { return this._Amount; }
            set { this.ChangeProperty(ref _Amount, value, "Amount"); }
        }

        
        public BillingItemType ItemType
        {
            get { return this._ItemType; }
            set { this.ChangeProperty(ref _ItemType, value, "ItemType"); }
        }

        public Boolean Include
        {
            get { return this._Include; }
            set { this.ChangeProperty(ref _Include, value, "Include"); }
        }


        /// <summary>
        /// The description combines Description and Reference. "Parking" with reference "R12" gives
        /// "Technician Expense: Parking (ref: R12)", and a null reference gives "(ref: )".
        /// </summary>
        public eWorkOrderItem ToWorkOrderItem(Int32 taxCodeId)
        {
            return new eWorkOrderItem
            {
                Description = $"Technician Expense: {this.Description} (ref: {this.Reference})",
                LineNumber = this.LineNumber,
                ItemType = this.ItemType.ToString(),
                UnitPrice = this.Amount,
                Quantity = 1,
                TaxCodeID = taxCodeId
            };
        }
    }
}

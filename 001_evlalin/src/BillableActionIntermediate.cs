/*
 * Holds one billable work-order action line as observable properties and turns it into a
 * work-order item. Each setter goes through ChangeProperty, so a changed value passes through the
 * base class's change handling. ToWorkOrderItem prices the line at Price with a quantity of one,
 * and the caller supplies the tax code. ItemId and Include are stored but not read by the
 * conversion.
 */
namespace evlalin
{
    using System;


    public class BillableActionIntermediate : NotifyPropertyChangedBase
    {
        private Int32 _LineNumber;
        private Int32 _ItemId;
        private String _ItemDescription;
        private WorkOrderActionType _ActionType;
        private Boolean _Include;
        private BillingItemType _ItemType;
        private Decimal _Price;

        public BillableActionIntermediate()
        {
        }

        public Int32 ItemId
        {
            get { return this._ItemId; }
            set { this.ChangeProperty(ref _ItemId, value, "ItemId"); }
        }

        public String ItemDescription
        {
            get { return this._ItemDescription; }
            set { this.ChangeProperty(ref _ItemDescription, value, "ItemDescription"); }
        }

        public WorkOrderActionType ActionType
        {
            get { return this._ActionType; }
            set { this.ChangeProperty(ref _ActionType, value, "ActionType"); }
        }
        
        public BillingItemType ItemType
        {
            get { return this._ItemType; }
            set { this.ChangeProperty(ref _ItemType, value, "ItemType"); }
        }

        public Decimal Price
        {
            get { return this._Price; }
            set { this.ChangeProperty(ref _Price, value, "Price"); }
        }

        public Boolean Include
        {
            get { return this._Include; }
            set { this.ChangeProperty(ref _Include, value, "Include"); }
        }

        public Int32 LineNumber
        {
            get { return this._LineNumber; }
            set { this.ChangeProperty(ref _LineNumber, value, "LineNumber"); }
        }

        /// <summary>
        /// The description is the action type's string form, a space, then ItemDescription: action
        /// "Install" with item "Filter" gives "Install Filter". A null ItemDescription leaves a
        /// trailing space, because interpolation renders null as empty.
        /// </summary>
        public eWorkOrderItem ToWorkOrderItem(Int32 taxCodeId)
        {
            return new eWorkOrderItem
            {
                Description = $"{this.ActionType} {this.ItemDescription}",
                LineNumber = this.LineNumber,
                ItemType = this.ItemType.ToString(),
                UnitPrice = this.Price,
                Quantity = 1,
                TaxCodeID = taxCodeId
            };
        }
    }
}

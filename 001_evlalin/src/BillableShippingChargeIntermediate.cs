/*
 * Holds one billable shipping charge as observable properties and turns it into a work-order item
 * priced at Price with a quantity of one. ShipmentNumber and Include are stored for callers but
 * not used by the conversion.
 */
namespace evlalin
{
    using System;


    public class BillableShippingChargeIntermediate : NotifyPropertyChangedBase
    {
        private int _LineNumber;
        private int _ShipmentNumber;
        private BillingItemType _ItemType;
        private string _WaybillNumber;
        private decimal _Price;
        private bool _Include;


        public int LineNumber
        {
            get { return this._LineNumber; }
            set { this.ChangeProperty(ref _LineNumber, value, "LineNumber"); }
        }


        public int ShipmentNumber
        {
            get { return this._ShipmentNumber; }
            set { this.ChangeProperty(ref _ShipmentNumber, value, "ShipmentNumber"); }
        }


        public BillingItemType ItemType
        {
            get { return this._ItemType; }
            set { this.ChangeProperty(ref _ItemType, value, "ItemType"); }
        }


        public String WaybillNumber
        {
            get { return this._WaybillNumber; }
            set { this.ChangeProperty(ref _WaybillNumber, value, "WaybillNumber"); }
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


        /// <summary>
        /// The description is "Shipping Charge: " plus the waybill, for example "Shipping Charge:
        /// W123". A null WaybillNumber leaves only the prefix, since interpolation renders null as
        /// empty. ItemType goes through ToString, and the caller chooses the tax code.
        /// </summary>
        public eWorkOrderItem ToWorkOrderItem(Int32 taxCodeId)
        {
            return new eWorkOrderItem
            {
                Description = $"Shipping Charge: {this.WaybillNumber}",
                LineNumber = this.LineNumber,
                ItemType = this.ItemType.ToString(),
                UnitPrice = this.Price,
                Quantity = 1,
                TaxCodeID = taxCodeId
            };
        }
    }
}

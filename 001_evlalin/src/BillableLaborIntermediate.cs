/*
 * Holds one billable labor line as observable properties, each setter going through
 * ChangeProperty, and turns it into a work-order item. The line is tied to an Access given at
 * construction. ToWorkOrderItem bills Duration at HourlyRate. BillableDuration, Price,
 * ServiceTypeID, ServiceTypeSource, LaborType and Include are kept but not read by that
 * conversion.
 */
namespace evlalin
{
    using System;


    public class BillableLaborIntermediate : NotifyPropertyChangedBase
    {
        private int _LineNumber;
        private int _ServiceTypeID;
        private WorkOrderLaborType _LaborType;
        private bool _AfterHours;
        private bool _Include;
        private TimeSpan _Duration;
        private TimeSpan _BillableDuration;
        private string _ServiceTypeSource;
        private BillingItemType _ItemType;
        private decimal _HourlyRate;
        private decimal _Price;


        /// <summary>
        /// Only the constructor sets it, so it stays non-null for the life of the object.
        /// </summary>
        public Access Access { get; private set; }


        /// <summary>
        /// A null access is rejected at once with ArgumentNullException, before any property can be
        /// set.
        /// </summary>
        public BillableLaborIntermediate(Access access)
        {
            this.Access = access ?? throw new ArgumentNullException(nameof(access));
        }

        public Int32 LineNumber
        {
            get { return this._LineNumber; }
            set { this.ChangeProperty(ref _LineNumber, value, "LineNumber"); }
        }


        public Int32 ServiceTypeID
        {
            get { return this._ServiceTypeID; }
            set { this.ChangeProperty(ref _ServiceTypeID, value, "ServiceTypeID"); }
        }


        public WorkOrderLaborType LaborType
        {
            get { return this._LaborType; }
            set { this.ChangeProperty(ref _LaborType, value, "LaborType"); }
        }


        public Boolean AfterHours
        {
            get { return this._AfterHours; }
            set { this.ChangeProperty(ref _AfterHours, value, "AfterHours"); }
        }


        public TimeSpan Duration
        {
            get { return this._Duration; }
            set { this.ChangeProperty(ref _Duration, value, "Duration"); }
        }


        public TimeSpan BillableDuration
        {
            get { return this._BillableDuration; }
            set { this.ChangeProperty(ref _BillableDuration, value, "BillableDuration"); }
        }


        public String ServiceTypeSource
        {
            get { return this._ServiceTypeSource; }
            set { this.ChangeProperty(ref _ServiceTypeSource, value, "ServiceTypeSource"); }
        }

        
        public BillingItemType ItemType
        {
            get { return this._ItemType; }
            set { this.ChangeProperty(ref _ItemType, value, "ItemType"); }
        }


        public Decimal HourlyRate
        {
            get { return this._HourlyRate; }
            set { this.ChangeProperty(ref _HourlyRate, value, "HourlyRate"); }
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
        /// Quantity is Duration in hours, converted from double to decimal. 90 minutes gives 1.5,
        /// while 20 minutes carries over the double's repeating 0.333..., and a negative duration
        /// gives a negative quantity. The description is "Billable ", then ItemType.Format(), then
        /// " (After Hours)" when AfterHours is set.
        /// </summary>
        public eWorkOrderItem ToWorkOrderItem(Int32 taxCodeId)
        {
            return new eWorkOrderItem
            {
                Description = $"Billable {this.ItemType.Format()}{(this.AfterHours ? " (After Hours)" : "")}",
                LineNumber = this.LineNumber,
                ItemType = this.ItemType.ToString(),
                UnitPrice = this.HourlyRate,
                Quantity = (decimal)this.Duration.TotalHours,
                TaxCodeID = taxCodeId
            };
        }
    }
}

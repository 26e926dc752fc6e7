/*
 * Defines labelled fields that turn a work order, its customer, store, lines and remarks into
 * display text. Each element pairs an accessor that renders one value with a list of accepted
 * labels, and Matches compares a caller's label against those labels after stripping separators
 * and ignoring case. The static lists are built once, when the class is first used. SpacedProduct
 * expands sets of prefixes and suffixes into labels, and the private formatters turn nullable
 * dates and references into text. Every accessor reads its record through null-conditional access.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace evlalin
{
    public static class WorkOrderDataElement
    {

        /// <summary>
        /// Builds every left-right pair, with left items in the outer loop, and joins the non-empty
        /// parts with one space. An empty string on either side lets the other part stand alone,
        /// and a pair where both are empty is dropped. For example {"postal","zip"} with
        /// {"code",""} gives "postal code", "postal", "zip code", "zip". Duplicates are kept.
        /// </summary>
        private static string[] SpacedProduct(string[] left, string[] right)
        {
            var output = new List<string>();
            foreach (var l in left)
            {
                foreach (var r in right)
                {
                    var cur = new List<string>();
                    if (!string.IsNullOrEmpty(l))
                    {
                        cur.Add(l);
                    }
                    if (!string.IsNullOrEmpty(r))
                    {
                        cur.Add(r);
                    }
                    if (cur.Count > 0)
                    {
                        output.Add(string.Join(" ", cur));
                    }
                }
            }
            return output.ToArray();
        }

        /// <summary>
        /// Formats with the invariant culture as two-digit day, abbreviated month, four-digit year
        /// and 24-hour time, so the output does not depend on machine settings. A null value yields
        /// the empty string.
        /// </summary>
        private static string DateTimeToString(DateTime? dateTime)
        {
            return dateTime?.ToString("dd MMM yyyy HH:mm", CultureInfo.InvariantCulture) ?? "";
        }

        /// <summary>
        /// Sequences stripped from both labels before comparison, one after another in this array's
        /// order, so spacing, dashes, underscores, tabs and dots do not affect a match.
        /// </summary>
        private static readonly string[] IgnoredSequences = { "-", "_", " ", "\t", "->", "." };

        /// <summary>
        /// Alternate layout used by the "ow" fields: a year-month-day date, then the short time
        /// pattern of the current culture, which, unlike DateTimeToString, varies with machine
        /// settings. A null value gives a single space, because both placeholders become empty but
        /// the separator remains.
        /// </summary>
        private static string FormatOwDateAndTime(DateTime? dateTime)
        {
            return string.Format("{0} {1}",
                dateTime?.ToString("yyyy-MM-dd") ?? "",
                dateTime?.ToString("t") ?? "");
        }

        /// <summary>
        /// Equal ignoring case once every ignored sequence is removed, so "Work-Order_ID" and "work
        /// order id" both reduce to "workorderid". Both arguments must be non-null, since Replace
        /// is called on each.
        /// </summary>
        private static bool NamesMatch(string str0, string str1)
        {
            return string.Compare(
                IgnoredSequences.Aggregate(str0, (acc, c) => acc.Replace(c, "")),
                IgnoredSequences.Aggregate(str1, (acc, c) => acc.Replace(c, "")),
                StringComparison.OrdinalIgnoreCase) == 0;
        }

        /// <summary>
        /// Trims, removes one leading "OW" in any case, then trims again, so " ow 12345 " becomes
        /// "12345" and "OWOW1" becomes "OW1". A null reference gives the empty string.
        /// </summary>
        private static string FormatOwPrimaryReference(string primaryReference)
        {
            var ret = primaryReference?.Trim() ?? "";
            if (ret.StartsWith("OW", StringComparison.OrdinalIgnoreCase))
            {
                ret = ret.Substring(2);
            }
            ret = ret.Trim();
            return ret;
        }

        /// <summary>
        /// Field read from the work order view alone. Like the other wrappers here, it only fixes
        /// the type parameter and forwards the accessor and labels to the base constructor, which
        /// does the validation.
        /// </summary>
        public class WorkOrderHeaderElement : GenericElement<vWorkOrder>
        {
            public WorkOrderHeaderElement(Func<vWorkOrder, string> accessor,
                params string[] names) : base(accessor, names) { }
        }

        /// <summary>
        /// Field read from the customer record alone.
        /// </summary>
        public class CustomerElement : GenericElement<eCustomer>
        {
            public CustomerElement(Func<eCustomer, string> accessor,
                params string[] names) : base(accessor, names) { }
        }

        /// <summary>
        /// Field read from the store record alone.
        /// </summary>
        public class StoreElement : GenericElement<eStore>
        {
            public StoreElement(Func<eStore, string> accessor,
                params string[] names) : base(accessor, names) { }
        }

        /// <summary>
        /// The accessor receives the parent work order and one line, though every entry in
        /// LineElements reads only the line.
        /// </summary>
        public class WorkOrderLineElement : GenericWorkOrderDependentElement<vWorkOrderLine>
        {
            public WorkOrderLineElement(Func<vWorkOrder, vWorkOrderLine, string> accessor,
                params string[] names) : base(accessor, names) { }
        }

        /// <summary>
        /// The accessor receives the work order and one remark.
        /// </summary>
        public class WorkOrderRemarkElement : GenericWorkOrderDependentElement<vWorkOrderRemark>
        {
            public WorkOrderRemarkElement(Func<vWorkOrder, vWorkOrderRemark, string> accessor,
                params string[] names) : base(accessor, names) { }
        }

        /// <summary>
        /// Pairs a value accessor with its accepted labels, for a record read on its own.
        /// </summary>
        public class GenericElement<InnerType>
        {

            public Func<InnerType, string> Accessor { get; private set; }
            public List<string> Names { get; private set; }

            /// <summary>
            /// Rejects a null accessor, a null labels array or an empty one. The null check on
            /// names runs in the ?? before Length is read. The labels are copied into a new list,
            /// so later changes to the caller's array are not seen.
            /// </summary>
            public GenericElement(Func<InnerType, string> accessor, string[] names)
            {
                Accessor = accessor ?? throw new ArgumentNullException(nameof(accessor));
                Names = names?.ToList() ?? throw new ArgumentNullException(nameof(names));
                if (names.Length == 0)
                {
                    throw new ArgumentException("Names array must have at least one element", nameof(names));
                }
            }

            /// <summary>
            /// True when any label matches under NamesMatch. A null str is rejected here, before
            /// the separator stripping would fail on it.
            /// </summary>
            public bool Matches(string str)
            {
                if (str == null)
                {
                    throw new ArgumentNullException(nameof(str));
                }
                return Names.Any(name => NamesMatch(name, str));
            }

        }

        /// <summary>
        /// Same validation and matching as GenericElement, but the accessor also receives the
        /// owning work order.
        /// </summary>
        public class GenericWorkOrderDependentElement<InnerType>
        {
            public Func<vWorkOrder, InnerType, string> Accessor { get; private set; }
            public List<string> Names { get; private set; }

            public GenericWorkOrderDependentElement(Func<vWorkOrder, InnerType, string> accessor, string[] names)
            {
                Accessor = accessor ?? throw new ArgumentNullException(nameof(accessor));
                Names = names?.ToList() ?? throw new ArgumentNullException(nameof(names));
                if (names.Length == 0)
                {
                    throw new ArgumentException("Names array must have at least one element", nameof(names));
                }
            }

            public bool Matches(string str)
            {
                if (str == null)
                {
                    throw new ArgumentNullException(nameof(str));
                }
                return Names.Any(name => NamesMatch(name, str));
            }
        }

        /// <summary>
        /// Header fields. The plain date fields use DateTimeToString and the "ow" ones
        /// FormatOwDateAndTime, and "ow primary reference" strips the OW prefix that "primary
        /// reference" keeps. SpacedProduct({"created","create","creation"}, {"time","date",""})
        /// yields nine labels, from "created time" to "creation". A null work order gives "Unknown"
        /// for both severities and passes 0 to FormatReferenceNumber. Fax labels need a suffix such
        /// as "fax no", while plain "phone" matches.
        /// </summary>
        public readonly static List<WorkOrderHeaderElement> HeaderElements = new List<WorkOrderHeaderElement>
        {
            new WorkOrderHeaderElement(
                wo => WorkOrder.FormatReferenceNumber(wo?.WorkOrderID ?? 0), 
                "work order ID", "reference number", "reference", "wo"),
            new WorkOrderHeaderElement(
                wo => wo?.Status?.NormalizeWords(), 
                "status", "STS"),
            new WorkOrderHeaderElement(
                wo => wo?.StoreName,
                "store name", "store"),
            new WorkOrderHeaderElement(
                wo => wo?.Address,
                "address", "addr"),
            new WorkOrderHeaderElement(
                wo => wo?.City,
                "city"),
            new WorkOrderHeaderElement(
                wo => wo?.ProblemDescription,
                "problem description", "problem"),
            new WorkOrderHeaderElement(
                wo => wo?.Province,
                "province", "state", "region", "department"),
            new WorkOrderHeaderElement(
                wo => wo?.Country,
                "country", "nation"),
            new WorkOrderHeaderElement(
                wo => wo?.PrimaryReferenceNumber,
                "primary reference number", "primary reference"),
            new WorkOrderHeaderElement(
                wo => wo?.SecondaryReferenceNumber,
                "secondary reference number", "secondary reference"),
            new WorkOrderHeaderElement(
                wo => wo?.Contact,
                "contact", "contact name"),
            new WorkOrderHeaderElement(
                wo => wo?.ContactPhone?.FormatPhone(),
                SpacedProduct(
                    new string[] { "contact phone" }, 
                    new string[] { "number", "no", "#", "" })),
            new WorkOrderHeaderElement(
                wo => wo?.Severity.ToString() ?? "Unknown",
                "severity", "sev"),
            new WorkOrderHeaderElement(
                wo => wo?.InitialSeverity.ToString() ?? "Unknown",
                "initial severity", "initial sev"),
            new WorkOrderHeaderElement(
                wo => wo?.AltContact,
                "alt contact", "alt contact name"),
            new WorkOrderHeaderElement(
                wo => wo?.AltContactPhone?.FormatPhone(),
                SpacedProduct(
                    new string[] { "alt contact phone" }, 
                    new string[] { "number", "no", "#", "" })),
            new WorkOrderHeaderElement(
                wo => DateTimeToString(wo?.EtaLocal),
                "eta"),
            new WorkOrderHeaderElement(
                wo => DateTimeToString(wo?.ResolveTimeLocal),
                "resolve time"),
            new WorkOrderHeaderElement(
                wo => wo?.Postal?.FormatPostal(),
                SpacedProduct(new [] { "postal", "zip" }, new [] { "code", "" })),
            new WorkOrderHeaderElement(
                wo => wo?.Phone?.FormatPhone(),
                SpacedProduct(
                    new string[] { "telephone", "phone", "pho" }, 
                    new string[] { "number", "no", "#", "" })),
            new WorkOrderHeaderElement(
                wo => wo?.Fax?.FormatPhone(),
                SpacedProduct(new [] { "fax" }, new [] { "number", "no", "#" })),
            new WorkOrderHeaderElement(
                wo => DateTimeToString(wo?.CreatedTimeLocal),
                SpacedProduct(
                    new string[] { "created", "create", "creation" }, 
                    new string[] { "time", "date", "" })),
            new WorkOrderHeaderElement(
                wo => DateTimeToString(wo?.ClosedTimeLocal),
                SpacedProduct(
                    new string[] { "closed", "close", "complete", "completed" }, 
                    new string[] { "time", "date", "" })),
            new WorkOrderHeaderElement(
                wo => DateTimeToString(wo?.BilledTimeLocal),
                SpacedProduct(
                    new string[] { "billed", "bill" }, 
                    new string[] { "time", "date", "" })),
            new WorkOrderHeaderElement(
                wo => DateTimeToString(wo?.CanceledTimeLocal),
                SpacedProduct(
                    new string[] { "canceled", "cancel", "cancelled" }, 
                    new string[] { "time", "date", "" })),
            new WorkOrderHeaderElement(
                wo => FormatOwPrimaryReference(wo?.PrimaryReferenceNumber), 
                "ow primary reference number", "ow primary reference"),
            new WorkOrderHeaderElement(
                wo => FormatOwDateAndTime(wo?.CreatedTimeLocal),
                SpacedProduct(
                    new string[] { "ow created", "ow create", "ow creation" }, 
                    new string[] { "time", "date", "" })),
            new WorkOrderHeaderElement(
                wo => FormatOwDateAndTime(wo?.ClosedTimeLocal),
                SpacedProduct(
                    new string[] { "ow closed", "ow close", "ow complete", "ow completed" }, 
                    new string[] { "time", "date", "" })),
            new WorkOrderHeaderElement(
                wo => FormatOwDateAndTime(wo?.BilledTimeLocal),
                SpacedProduct(
                    new string[] { "ow billed", "ow bill" }, 
                    new string[] { "time", "date", "" })),
            new WorkOrderHeaderElement(
                wo => FormatOwDateAndTime(wo?.CanceledTimeLocal),
                SpacedProduct(
                    new string[] { "ow canceled", "ow cancel", "ow cancelled" }, 
                    new string[] { "time", "date", "" })),
            new WorkOrderHeaderElement(
                wo => FormatOwDateAndTime(wo?.LineArrivalTimeLocal),
                SpacedProduct(
                    new string[] { "ow arrival", "ow line arrival" }, 
                    new string[] { "time", "date", "" })),
        };

        /// <summary>
        /// Customer fields. The charge account labels are the 3x4 product of "charge", "bill" and
        /// "billed" with the account labels, e.g. "bill customer number". The business type labels
        /// come with or without a leading "customer", giving four labels. Plain "account" or
        /// "customer" selects the account number.
        /// </summary>
        public readonly static List<CustomerElement> CustomerElements = new List<CustomerElement>
        {
            new CustomerElement(
                customer => customer?.AccountNumber,
                "account number", "account", "customer", "customer number"),
            new CustomerElement(
                customer => customer?.ChargeAccountNumber,
                SpacedProduct(
                    new string[] { "charge", "bill", "billed" }, 
                    new string[] { "account number", "account", "customer", "customer number" })),
            new CustomerElement(
                customer => customer?.BizName,
                "customer name", "bizname", "customer bizname"),
            new CustomerElement(
                customer => customer?.BizType?.NormalizeWords(),
                SpacedProduct(
                    new string[] { "customer", "" },
                    new string[] { "biztype", "business type" })),
        };

        /// <summary>
        /// Only the site ID is exposed, under "site ID" or "site"; NamesMatch also accepts forms
        /// such as "Site_ID".
        /// </summary>
        public readonly static List<StoreElement> StoreElements = new List<StoreElement>
        {
            new StoreElement(
                store => store?.SiteID,
                "site ID", "site"),
        };

        /// <summary>
        /// A null line gives null for the text fields, empty text for the dates, and "0 minutes"
        /// for return travel, whose number uses the current culture. Synonyms widen matching, so
        /// "work start time" and "arrive" both select the arrival time.
        /// </summary>
        public readonly static List<WorkOrderLineElement> LineElements = new List<WorkOrderLineElement>
        {
            new WorkOrderLineElement(
                (wo, line) => line?.LineNumber.ToString(), 
                "line number", "number"),
            new WorkOrderLineElement(
                (wo, line) => DateTimeToString(line?.CreatedTimeLocal), 
                SpacedProduct(
                    new string[] { "created", "create", "creation" }, 
                    new string[] { "time", "date", "" })),
            new WorkOrderLineElement(
                (wo, line) => line?.CreatingUserName, 
                "creating user", "creating user name"),
            new WorkOrderLineElement(
                (wo, line) => line?.TechnicianUserName, 
                "technician", "technician user name"),
            new WorkOrderLineElement(
                (wo, line) => line?.SoftwareName, 
                "software", "software type"),
            new WorkOrderLineElement(
                (wo, line) => line?.ItemName, 
                "item", "item name"),
            new WorkOrderLineElement(
                (wo, line) => line?.SCMajorDescription, 
                "major solution code", "major code"),
            new WorkOrderLineElement(
                (wo, line) => line?.SCMinorDescription, 
                "minor solution code", "minor code"),
            new WorkOrderLineElement(
                (wo, line) => line?.Status?.NormalizeWords(), 
                "status"),
            new WorkOrderLineElement(
                (wo, line) => string.Format("{0} minutes", line?.ReturnTravel ?? 0D), 
                "return travel"),
            new WorkOrderLineElement(
                (wo, line) => DateTimeToString(line?.DispatchTimeLocal), 
                SpacedProduct(
                    new string[] { "dispatch" }, 
                    new string[] { "time", "date", "" })),
            new WorkOrderLineElement(
                (wo, line) => DateTimeToString(line?.ArrivalTimeLocal), 
                SpacedProduct(
                    new string[] { "arrival", "arrive", "work in progress", "work start" }, 
                    new string[] { "time", "date", "" })),
            new WorkOrderLineElement(
                (wo, line) => DateTimeToString(line?.CompleteTimeLocal), 
                SpacedProduct(
                    new string[] { "complete", "completed", "close", "closed", "work end" }, 
                    new string[] { "time", "date", "" })),
        };

        /// <summary>
        /// "time" and "ow time" read the same timestamp in the two date layouts. "type" and "remark
        /// type" return the remark type text as stored.
        /// </summary>
        public readonly static List<WorkOrderRemarkElement> RemarkElements = new List<WorkOrderRemarkElement>
        {
            new WorkOrderRemarkElement(
                (wo, remark) => remark?.UserName,
                "user", "author"),
            new WorkOrderRemarkElement(
                (wo, remark) => DateTimeToString(remark?.TimeLocal), 
                "time"),
            new WorkOrderRemarkElement(
                (wo, remark) => remark?.Content,
                "content", "remark"),
            new WorkOrderRemarkElement(
                (wo, remark) => remark?.RemarkType,
                "type", "remark type"),
            new WorkOrderRemarkElement(
                (wo, remark) => FormatOwDateAndTime(remark?.TimeLocal),
                "ow time")
        };

    }

}

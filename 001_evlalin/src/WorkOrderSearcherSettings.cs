/*
 * Holds the filter choices for a work-order search and turns them into SQL predicate text. Status,
 * severity, line-status and progress-status choices live in hash sets. Each boolean property adds
 * or removes one member of its set, and the tri-state All properties read or write a whole group
 * of those booleans at once. The Create...SqlPredicate methods read the sets and flags and return
 * IN, equality or tag-match fragments, or an empty string when a filter is off; work-order status
 * instead throws when its set is empty. A nested class records which text columns a free-text
 * search covers and builds an OR-joined template from Column attributes found by reflection, while
 * Reset and Clear restore defaults or switch everything off in both classes.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;

namespace evlalin
{
    public partial class WorkOrderSearcherSettings
        : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Severity codes are stored as plain ints in WorkOrderSeverities; the per-severity
        /// booleans and the severity aggregate only look at these five values, 0 through 4.
        /// </summary>
        public const int SeverityUnspecified = 0;
        public const int Severity1 = 1;
        public const int Severity2 = 2;
        public const int Severity3 = 3;
        public const int Severity4 = 4;

        /// <summary>
        /// Created once with the settings and never replaced, so its constructor's Reset supplies
        /// the column defaults; Reset and Clear below delegate to it.
        /// </summary>
        public WorkOrderSearcherIncludedProperties IncludedProperties { get; }         = new WorkOrderSearcherIncludedProperties();

        /// <summary>
        /// Starts with Pending, Open and Closed, the same three that Reset switches on, so a fresh
        /// instance and a reset one agree, and AllWorkOrderStatuses reads null for this mix. The
        /// set is get-only but mutable, and it is what CreateWorkOrderStatusesSqlPredicate reads.
        /// </summary>
        public HashSet<WorkOrderStatus> WorkOrderStatuses { get; }                     = new HashSet<WorkOrderStatus> { WorkOrderStatus.Pending, WorkOrderStatus.Open, WorkOrderStatus.Closed };
        /// <summary>
        /// Starts with all five severity codes, so AllWorkOrderSeverities starts true. The set is
        /// public, so a caller can add other ints; those reach the SQL IN list, but no boolean
        /// property reports them.
        /// </summary>
        public HashSet<int>             WorkOrderSeverities { get; }                   = new HashSet<int> { SeverityUnspecified, Severity1, Severity2, Severity3, Severity4 };
        /// <summary>
        /// Both line sets start empty, so their aggregates read false and their predicate methods
        /// return an empty string until a box is ticked.
        /// </summary>
        public HashSet<WorkOrderLineStatus>         WorkOrderLineStatuses { get; }     = new HashSet<WorkOrderLineStatus>();
        public HashSet<WorkOrderLineProgressStatus> WorkOrderLineProgressStatuses { get; } = new HashSet<WorkOrderLineProgressStatus>();

        /// <summary>
        /// Tri-state summary of the five work-order status booleans; the DependsUpon attributes
        /// name exactly the properties the getter reads.
        /// </summary>
        [DependsUpon(nameof(WorkOrderStatusPending))]
        [DependsUpon(nameof(WorkOrderStatusOpen))]
        [DependsUpon(nameof(WorkOrderStatusClosed))]
        [DependsUpon(nameof(WorkOrderStatusBilled))]
        [DependsUpon(nameof(WorkOrderStatusCanceled))]
        public bool? AllWorkOrderStatuses
        {
            get
            {
                // The array is rebuilt on every read from live set membership, so the result never
                // goes stale.
                var set = new[] { WorkOrderStatusPending, WorkOrderStatusOpen, WorkOrderStatusClosed, WorkOrderStatusBilled, WorkOrderStatusCanceled };

                // All true gives true, at least one true gives null, and none gives false. With
                // the defaults, Pending, Open and Closed are ticked and Billed and Canceled are
                // not, so All fails, Any succeeds and the result is null.
                if (set.All(e => e == true))
                    return true;
                else if (set.Any(e => e == true))
                    return null;
                else
                    return false;
            }
    
            set
            {
                // A null assignment becomes false, so setting the aggregate to its indeterminate
                // value clears every status rather than leaving them mixed.
                bool valueOrDefault = value.GetValueOrDefault();

                // The five assignments are bracketed by PauseEventTriggers and
                // UnpauseEventTriggers; the finally guarantees the unpause runs even if one of the
                // setters throws, so the object is not left paused.
                PauseEventTriggers();
                try
                {
                    // Each assignment goes through the individual property setter, so the hash set
                    // changes one member at a time and that setter's equality check skips members
                    // already in the wanted state.
                    WorkOrderStatusPending  = valueOrDefault;
                    WorkOrderStatusOpen     = valueOrDefault;
                    WorkOrderStatusClosed   = valueOrDefault;
                    WorkOrderStatusBilled   = valueOrDefault;
                    WorkOrderStatusCanceled = valueOrDefault;
                }
                finally
                {
                    UnpauseEventTriggers();
                }
            }
        }

        /// <summary>
        /// Same tri-state scheme over the two line-status booleans: both on gives true, exactly one
        /// gives null, and neither gives false.
        /// </summary>
        [DependsUpon(nameof(LineStatusOpen))]
        [DependsUpon(nameof(LineStatusClosed))]
        public bool? AllLineStatuses
        {
            get
            {
                var set = new[] { LineStatusOpen, LineStatusClosed };

                if (set.All(e => e == true))
                    return true;
                else if (set.Any(e => e == true))
                    return null;
                else
                    return false;
            }
    
            set
            {
                // Null maps to false here too, which empties WorkOrderLineStatuses and makes
                // CreateWorkOrderLineStatusesSqlPredicate return an empty string.
                bool valueOrDefault = value.GetValueOrDefault();

                PauseEventTriggers();
                try
                {
                    // Both go through their individual setters, each of which skips an unchanged
                    // value.
                    LineStatusOpen          = valueOrDefault;
                    LineStatusClosed        = valueOrDefault;
                }
                finally
                {
                    UnpauseEventTriggers();
                }
            }
        }

        /// <summary>
        /// Covers the five progress stages; for example, Entered and Assigned ticked with the other
        /// three clear reads null.
        /// </summary>
        [DependsUpon(nameof(LineProgressStatusEntered))]
        [DependsUpon(nameof(LineProgressStatusAssigned))]
        [DependsUpon(nameof(LineProgressStatusDispatched))]
        [DependsUpon(nameof(LineProgressStatusArrived))]
        [DependsUpon(nameof(LineProgressStatusCompleted))]
        public bool? AllLineProgressStatuses
        {
            get
            {
                var set = new[] { LineProgressStatusEntered, LineProgressStatusAssigned, LineProgressStatusDispatched, LineProgressStatusArrived, LineProgressStatusCompleted };

                if (set.All(e => e == true))
                    return true;
                else if (set.Any(e => e == true))
                    return null;
                else
                    return false;
            }
    
            set
            {
                // Null and false both end with an empty WorkOrderLineProgressStatuses set.
                bool valueOrDefault = value.GetValueOrDefault();

                PauseEventTriggers();
                try
                {
                    LineProgressStatusEntered      = valueOrDefault;
                    LineProgressStatusAssigned     = valueOrDefault;
                    LineProgressStatusDispatched   = valueOrDefault;
                    LineProgressStatusArrived      = valueOrDefault;
                    LineProgressStatusCompleted    = valueOrDefault;
                }
                finally
                {
                    UnpauseEventTriggers();
                }
            }
        }

        /// <summary>
        /// Aggregate over the five severity codes; Reset and Clear set it directly instead of the
        /// individual severity booleans.
        /// </summary>
        [DependsUpon(nameof(WorkOrderSeverityUnspecified))]
        [DependsUpon(nameof(WorkOrderSeverity1))]
        [DependsUpon(nameof(WorkOrderSeverity2))]
        [DependsUpon(nameof(WorkOrderSeverity3))]
        [DependsUpon(nameof(WorkOrderSeverity4))]
        public bool? AllWorkOrderSeverities
        {
            get
            {
                var set = new[] { WorkOrderSeverityUnspecified, WorkOrderSeverity1, WorkOrderSeverity2, WorkOrderSeverity3, WorkOrderSeverity4 };

                if (set.All(e => e == true))
                    return true;
                else if (set.Any(e => e == true))
                    return null;
                else
                    return false;
            }
    
            set
            {
                // Setting true re-adds any of codes 0 to 4 that were removed. Any other int a
                // caller placed in the set is left untouched, because only these five setters run.
                bool valueOrDefault = value.GetValueOrDefault();

                PauseEventTriggers();
                try
                {
                    WorkOrderSeverityUnspecified = valueOrDefault;
                    WorkOrderSeverity1           = valueOrDefault;
                    WorkOrderSeverity2           = valueOrDefault;
                    WorkOrderSeverity3           = valueOrDefault;
                    WorkOrderSeverity4           = valueOrDefault;
                }
                finally
                {
                    UnpauseEventTriggers();
                }
            }
        }

    
        /// <summary>
        /// Gets or sets a value indicating whether or not this work order search setting is currently 'WorkOrderStatusPending'.
        /// </summary>
        public bool WorkOrderStatusPending
        {
            // Reads membership straight from WorkOrderStatuses, so the boolean and the set cannot
            // disagree; the set is the only storage.
            get => WorkOrderStatuses.Contains(WorkOrderStatus.Pending);
            set
            {
                // Returning early when nothing changes avoids a change notification for a no-op,
                // which also keeps the aggregate setters from raising one for each status that was
                // already in the wanted state.
                if (value == WorkOrderStatusPending)
                    return;

                if (value)
                    WorkOrderStatuses.Add(WorkOrderStatus.Pending);
                else
                    WorkOrderStatuses.Remove(WorkOrderStatus.Pending);
                // Only this property's own name is passed here.
                OnThisPropertyChanged(nameof(WorkOrderStatusPending));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not this work order search setting is currently 'WorkOrderStatusOpen'.
        /// </summary>
        public bool WorkOrderStatusOpen
        {
            // Same pattern as WorkOrderStatusPending, backed by the Open member of the set.
            get => WorkOrderStatuses.Contains(WorkOrderStatus.Open);
            set
            {
                if (value == WorkOrderStatusOpen)
                    return;

                if (value)
                    WorkOrderStatuses.Add(WorkOrderStatus.Open);
                else
                    WorkOrderStatuses.Remove(WorkOrderStatus.Open);
                OnThisPropertyChanged(nameof(WorkOrderStatusOpen));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not this work order search setting is currently 'WorkOrderStatusClosed'.
        /// </summary>
        public bool WorkOrderStatusClosed
        {
            get => WorkOrderStatuses.Contains(WorkOrderStatus.Closed);
            set
            {
                if (value == WorkOrderStatusClosed)
                    return;

                if (value)
                    WorkOrderStatuses.Add(WorkOrderStatus.Closed);
                else
                    WorkOrderStatuses.Remove(WorkOrderStatus.Closed);
                OnThisPropertyChanged(nameof(WorkOrderStatusClosed));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not this work order search setting is currently 'WorkOrderStatusBilled'.
        /// </summary>
        public bool WorkOrderStatusBilled
        {
            // Billed and Canceled are absent from the initial set, so these two start false and
            // Reset keeps them false.
            get => WorkOrderStatuses.Contains(WorkOrderStatus.Billed);
            set
            {
                if (value == WorkOrderStatusBilled)
                    return;

                if (value)
                    WorkOrderStatuses.Add(WorkOrderStatus.Billed);
                else
                    WorkOrderStatuses.Remove(WorkOrderStatus.Billed);
                OnThisPropertyChanged(nameof(WorkOrderStatusBilled));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not this work order search setting is currently 'WorkOrderStatusCanceled'.
        /// </summary>
        public bool WorkOrderStatusCanceled
        {
            get => WorkOrderStatuses.Contains(WorkOrderStatus.Canceled);
            set
            {
                if (value == WorkOrderStatusCanceled)
                    return;

                if (value)
                    WorkOrderStatuses.Add(WorkOrderStatus.Canceled);
                else
                    WorkOrderStatuses.Remove(WorkOrderStatus.Canceled);
                OnThisPropertyChanged(nameof(WorkOrderStatusCanceled));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not this work order search setting is currently 'WorkOrderSeverityUnspecified'.
        /// </summary>
        public bool WorkOrderSeverityUnspecified
        {
            // Severity booleans test the int codes in WorkOrderSeverities; Unspecified is code 0,
            // which is a real member of the set, not a missing value.
            get => WorkOrderSeverities.Contains(SeverityUnspecified);
            set
            {
                if (value == WorkOrderSeverityUnspecified)
                    return;

                if (value)
                    WorkOrderSeverities.Add(SeverityUnspecified);
                else
                    WorkOrderSeverities.Remove(SeverityUnspecified);
                OnThisPropertyChanged(nameof(WorkOrderSeverityUnspecified));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not this work order search setting is currently 'WorkOrderSeverity1'.
        /// </summary>
        public bool WorkOrderSeverity1
        {
            get => WorkOrderSeverities.Contains(Severity1);
            set
            {
                if (value == WorkOrderSeverity1)
                    return;

                if (value)
                    WorkOrderSeverities.Add(Severity1);
                else
                    WorkOrderSeverities.Remove(Severity1);
                OnThisPropertyChanged(nameof(WorkOrderSeverity1));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not this work order search setting is currently 'WorkOrderSeverity2'.
        /// </summary>
        public bool WorkOrderSeverity2
        {
            get => WorkOrderSeverities.Contains(Severity2);
            set
            {
                if (value == WorkOrderSeverity2)
                    return;

                if (value)
                    WorkOrderSeverities.Add(Severity2);
                else
                    WorkOrderSeverities.Remove(Severity2);
                OnThisPropertyChanged(nameof(WorkOrderSeverity2));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not this work order search setting is currently 'WorkOrderSeverity3'.
        /// </summary>
        public bool WorkOrderSeverity3
        {
            get => WorkOrderSeverities.Contains(Severity3);
            set
            {
                if (value == WorkOrderSeverity3)
                    return;

                if (value)
                    WorkOrderSeverities.Add(Severity3);
                else
                    WorkOrderSeverities.Remove(Severity3);
                OnThisPropertyChanged(nameof(WorkOrderSeverity3));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not this work order search setting is currently 'WorkOrderSeverity4'.
        /// </summary>
        public bool WorkOrderSeverity4
        {
            get => WorkOrderSeverities.Contains(Severity4);
            set
            {
                if (value == WorkOrderSeverity4)
                    return;

                if (value)
                    WorkOrderSeverities.Add(Severity4);
                else
                    WorkOrderSeverities.Remove(Severity4);
                OnThisPropertyChanged(nameof(WorkOrderSeverity4));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not this work order search setting is currently 'LineStatusOpen'.
        /// </summary>
        public bool LineStatusOpen
        {
            // Line-status booleans write WorkOrderLineStatuses, which starts empty, so both start
            // false.
            get => WorkOrderLineStatuses.Contains(WorkOrderLineStatus.Open);
            set
            {
                if (value == LineStatusOpen)
                    return;

                if (value)
                    WorkOrderLineStatuses.Add(WorkOrderLineStatus.Open);
                else
                    WorkOrderLineStatuses.Remove(WorkOrderLineStatus.Open);
                OnThisPropertyChanged(nameof(LineStatusOpen));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not this work order search setting is currently 'LineStatusClosed'.
        /// </summary>
        public bool LineStatusClosed
        {
            get => WorkOrderLineStatuses.Contains(WorkOrderLineStatus.Closed);
            set
            {
                if (value == LineStatusClosed)
                    return;

                if (value)
                    WorkOrderLineStatuses.Add(WorkOrderLineStatus.Closed);
                else
                    WorkOrderLineStatuses.Remove(WorkOrderLineStatus.Closed);
                OnThisPropertyChanged(nameof(LineStatusClosed));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not this work order search setting is currently 'LineProgressStatusEntered'.
        /// </summary>
        public bool LineProgressStatusEntered
        {
            // Progress booleans are backed by WorkOrderLineProgressStatuses, the set read by
            // CreateWorkOrderLineProgressStatusesSqlPredicate.
            get => WorkOrderLineProgressStatuses.Contains(WorkOrderLineProgressStatus.Entered);
            set
            {
                if (value == LineProgressStatusEntered)
                    return;

                if (value)
                    WorkOrderLineProgressStatuses.Add(WorkOrderLineProgressStatus.Entered);
                else
                    WorkOrderLineProgressStatuses.Remove(WorkOrderLineProgressStatus.Entered);
                OnThisPropertyChanged(nameof(LineProgressStatusEntered));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not this work order search setting is currently 'LineProgressStatusAssigned'.
        /// </summary>
        public bool LineProgressStatusAssigned
        {
            get => WorkOrderLineProgressStatuses.Contains(WorkOrderLineProgressStatus.Assigned);
            set
            {
                if (value == LineProgressStatusAssigned)
                    return;

                if (value)
                    WorkOrderLineProgressStatuses.Add(WorkOrderLineProgressStatus.Assigned);
                else
                    WorkOrderLineProgressStatuses.Remove(WorkOrderLineProgressStatus.Assigned);
                OnThisPropertyChanged(nameof(LineProgressStatusAssigned));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not this work order search setting is currently 'LineProgressStatusDispatched'.
        /// </summary>
        public bool LineProgressStatusDispatched
        {
            get => WorkOrderLineProgressStatuses.Contains(WorkOrderLineProgressStatus.Dispatched);
            set
            {
                if (value == LineProgressStatusDispatched)
                    return;

                if (value)
                    WorkOrderLineProgressStatuses.Add(WorkOrderLineProgressStatus.Dispatched);
                else
                    WorkOrderLineProgressStatuses.Remove(WorkOrderLineProgressStatus.Dispatched);
                OnThisPropertyChanged(nameof(LineProgressStatusDispatched));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not this work order search setting is currently 'LineProgressStatusArrived'.
        /// </summary>
        public bool LineProgressStatusArrived
        {
            get => WorkOrderLineProgressStatuses.Contains(WorkOrderLineProgressStatus.Arrived);
            set
            {
                if (value == LineProgressStatusArrived)
                    return;

                if (value)
                    WorkOrderLineProgressStatuses.Add(WorkOrderLineProgressStatus.Arrived);
                else
                    WorkOrderLineProgressStatuses.Remove(WorkOrderLineProgressStatus.Arrived);
                OnThisPropertyChanged(nameof(LineProgressStatusArrived));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not this work order search setting is currently 'LineProgressStatusCompleted'.
        /// </summary>
        public bool LineProgressStatusCompleted
        {
            get => WorkOrderLineProgressStatuses.Contains(WorkOrderLineProgressStatus.Completed);
            set
            {
                if (value == LineProgressStatusCompleted)
                    return;

                if (value)
                    WorkOrderLineProgressStatuses.Add(WorkOrderLineProgressStatus.Completed);
                else
                    WorkOrderLineProgressStatuses.Remove(WorkOrderLineProgressStatus.Completed);
                OnThisPropertyChanged(nameof(LineProgressStatusCompleted));
            }
        }

        /// <summary>
        /// These plain flags are stored in fields rather than sets; each one only switches its own
        /// predicate method between empty text and a fixed condition.
        /// </summary>
        private bool _ManagerReviewRequested;
        public bool ManagerReviewRequested
        {
            get =>  _ManagerReviewRequested;
            // Assignment goes through ChangeProperty with the field passed by reference; the four
            // flags in this block all use it.
            set => this.ChangeProperty(ref _ManagerReviewRequested, value);
        }

        private bool _Runnable;
        public bool Runnable
        {
            get => _Runnable;
            set => this.ChangeProperty(ref _Runnable, value);
        }

        private bool _PassToHardware;
        public bool PassToHardware
        {
            get => _PassToHardware;
            set => this.ChangeProperty(ref _PassToHardware, value);
        }

        private bool _FromInfinity;
        /// <summary>
        /// When on, CreateWorkOrderFromInfinitySqlPredicate tests tag rows instead of a work-order
        /// column.
        /// </summary>
        public bool FromInfinity
        {
            get => _FromInfinity;
            set => this.ChangeProperty(ref _FromInfinity, value);
        }
    }

    public partial class WorkOrderSearcherSettings
        : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Work-order status is the one filter that cannot be empty: an empty set throws
        /// SearchException instead of returning empty text, so after Clear a status must be ticked
        /// before this is called.
        /// </summary>
        public string CreateWorkOrderStatusesSqlPredicate()
        {
            if (!WorkOrderStatuses.Any())
                throw new SearchException("At least one work order status must be specified.");

            // Enum members are turned into their names with ToString before AsSqlArray builds the
            // list, so the Status column is compared against names such as Pending and Open, not
            // numeric enum values.
            return $"[eWorkOrder].[Status] IN {WorkOrderStatuses.Select(s => s.ToString()).AsSqlArray()}";
        }

        public string CreateWorkOrderSeveritiesSqlPredicate()
        {
            if (!WorkOrderSeverities.Any())
                return String.Empty;

            // Severities are passed as ints with no ToString step, unlike the status predicates,
            // so the IN list is built from the numeric codes.
            return $"[eWorkOrder].[Severity] IN {WorkOrderSeverities.AsSqlArray()}";
        }

        public string CreateWorkOrderLineStatusesSqlPredicate()
        {
            // An empty set means no filter here, so the caller receives empty text rather than an
            // IN over nothing.
            if (!WorkOrderLineStatuses.Any())
                return String.Empty;

            // Filters on the line table, not the work-order table, using the line status names.
            return $"[eWorkOrderLine].[Status] IN {WorkOrderLineStatuses.Select(s => s.ToString()).AsSqlArray()}";
        }

        public string CreateWorkOrderLineProgressStatusesSqlPredicate()
        {
            if (!WorkOrderLineProgressStatuses.Any())
                return String.Empty;

            // Same form as the line-status predicate, but against the ProgressStatus column.
            return $"[eWorkOrderLine].[ProgressStatus] IN {WorkOrderLineProgressStatuses.Select(s => s.ToString()).AsSqlArray()}";
        }

        public string CreateWorkOrderManagerReviewRequestedSqlPredicate()
        {
            // The off state returns empty text rather than a test for 0, so unticking the flag
            // removes the filter instead of requiring the column to be false.
            if (!ManagerReviewRequested)
                return String.Empty;

            // The condition is on the remark table, not on eWorkOrder.
            return $"[eWorkOrderRemark].[ManagerReviewRequested] = 1";
        }

        public string CreateWorkOrderRunnableSqlPredicate()
        {
            // As with the other flags, true yields an equality test against 1 and false yields
            // nothing.
            if (!Runnable)
                return String.Empty;

            return $"[eWorkOrder].[Runnable] = 1";
        }

        public string CreateWorkOrderPassToHardwareSqlPredicate()
        {
            if (!PassToHardware)
                return String.Empty;

            return $"[eWorkOrder].[PassToHardware] = 1";
        }

        public string CreateWorkOrderFromInfinitySqlPredicate()
        {
            if (!FromInfinity)
                return String.Empty;

            // The namespace value is interpolated from WorkOrderTagNamespace.Infinity inside
            // single quotes, while the key is a fixed literal. The fragment carries its own AND,
            // which matters if it is later joined with other text using OR.
            return $"    [eWorkOrderTag].[Namespace] = '{WorkOrderTagNamespace.Infinity}' "
                 + "AND [eWorkOrderTag].[Key] = 'eInfinityUser.InfinityUserID'";
        }

        /// <summary>
        /// Restores the defaults: the three statuses from the initial set, every severity, no line
        /// or progress status, all flags off, and the nested column defaults.
        /// </summary>
        public void Reset()
        {
            // Statuses are set one by one rather than through AllWorkOrderStatuses because the
            // default is a mix, which the aggregate setter cannot express; with these values that
            // aggregate reads null.
            WorkOrderStatusPending                = true;
            WorkOrderStatusOpen                   = true;
            WorkOrderStatusClosed                 = true;
            WorkOrderStatusBilled                 = false;
            WorkOrderStatusCanceled               = false;
            // Setting the severity aggregate true re-adds codes 0 to 4, but leaves any other int a
            // caller put in the set.
            AllWorkOrderSeverities                = true;
            AllLineStatuses                       = false;
            AllLineProgressStatuses               = false;
            ManagerReviewRequested                = false;
            Runnable                              = false;
            PassToHardware                        = false;
            FromInfinity                          = false;

            // Also resets the free-text columns to the defaults set by the nested class's Reset.
            IncludedProperties.Reset();
        }

        /// <summary>
        /// Switches every choice off. Unlike Reset, this leaves the status set empty, so
        /// CreateWorkOrderStatusesSqlPredicate throws until a status is ticked again.
        /// </summary>
        public void Clear()
        {
            AllWorkOrderStatuses                  = false;
            // Setting the severity aggregate false removes only codes 0 to 4 from
            // WorkOrderSeverities.
            AllWorkOrderSeverities                = false;
            AllLineStatuses                       = false;
            AllLineProgressStatuses               = false;
            ManagerReviewRequested                = false;
            Runnable                              = false;
            PassToHardware                        = false;
            FromInfinity                          = false;

            // Clears every column flag, so CreateSqlPredicate then returns an empty string.
            IncludedProperties.Clear();
        }
    }

    public partial class WorkOrderSearcherSettings
    {
        /// <summary>
        /// Specifies column properties of a database field used to search.
        /// </summary>
        [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
        private class ColumnAttribute
            : Attribute
        {
            /// <summary>
            /// Gets the table of the column.
            /// </summary>
            public string Table { get; }

            /// <summary>
            /// Gets the name of the column.
            /// </summary>
            public string Column { get; }

            /// <summary>
            /// Gets or sets how the column is matched.
            /// </summary>
            public ColumnType Type { get; set; }

            /// <summary>
            /// Table and column are required and rejected when null. Type is an optional named
            /// argument and, when left out, keeps the enum default String (0).
            /// </summary>
            public ColumnAttribute(string table, string column) 
            {
                Table  = table  ?? throw new ArgumentNullException(nameof(table));
                Column = column ?? throw new ArgumentNullException(nameof(column));
            }
        }

        /// <summary>
        /// Selects which comparison CreateSqlPredicate writes and which placeholder number it uses:
        /// String gives LIKE {1}, Integer gives = {2}, LargeText gives CONTAINS(..., {3}) and
        /// ExactString gives = {0}.
        /// </summary>
        enum ColumnType
        {
            /// <summary>
            /// Value 0 is the default taken by any Column attribute that sets no Type, so most
            /// columns are matched with LIKE.
            /// </summary>
            String      =   0,
            Integer     =   1,
            LargeText   =   2,    // uses 'CONTAINS' to search ... so good for searching large text blocks.

            /// <summary>
            /// Specifically indicates that only exact matches be returned (no partial matching).
            /// </summary>
            ExactString =   3,
        }
                
        /// <summary>
        /// Tracks which text columns a free-text search includes. Every flag is a bool with a
        /// Column attribute, and the All properties group the flags into general, remark and line
        /// sets.
        /// </summary>
        public class WorkOrderSearcherIncludedProperties
            : NotifyPropertyChangedBase
        {
            public WorkOrderSearcherIncludedProperties()
            {
                // Calling Reset here gives each new instance the default column choice instead of
                // all false.
                Reset();
            }

            public void Reset()
            {
                // The twenty-four assignments run inside a pause bracket, and the finally unpauses
                // even if a setter throws.
                PauseEventTriggers();
                try
                {
                    // Address, contact, store, id, account and reference columns plus Technician
                    // start on; remarks, item, team and job columns start off. So
                    // AllGeneralProperties reads null (JobNumber and JobName are off),
                    // AllRemarkProperties reads false and AllLineProperties reads null (Technician
                    // is on).
                    Address            = true;
                    City               = true;
                    Country            = true;
                    Email              = true;
                    Fax                = true;
                    Phone              = true;
                    Postal             = true;
                    Province           = true;
                    StoreName          = true;
                    WorkOrderID        = true;
                    SiteID             = true;
                    AccountNumber      = true;
                    MajorAccount       = true;
                    RemarksContent     = false;
                    ContractItemName   = false;
                    ItemName           = false;
                    PartNumber         = false;
                    Technician         = true;
                    TeamName           = false;
                    TeamDescription    = false;
                    PrimaryReference   = true;
                    SecondaryReference = true;
                    JobNumber          = false;
                    JobName            = false;
                }
                finally
                {
                    UnpauseEventTriggers();
                }
            }

            public void Clear()
            {
                PauseEventTriggers();
                try
                {
                    // Every column is switched off, which leaves CreateSqlPredicate with no parts
                    // and an empty result.
                    Address            = false;
                    City               = false;
                    Country            = false;
                    Email              = false;
                    Fax                = false;
                    Phone              = false;
                    Postal             = false;
                    Province           = false;
                    StoreName          = false;
                    WorkOrderID        = false;
                    SiteID             = false;
                    AccountNumber      = false;
                    MajorAccount       = false;
                    RemarksContent     = false;
                    ContractItemName   = false;
                    ItemName           = false;
                    PartNumber         = false;
                    Technician         = false;
                    TeamName           = false;
                    TeamDescription    = false;
                    PrimaryReference   = false;
                    SecondaryReference = false;
                    JobNumber          = false;
                    JobName            = false;
                }
                finally
                {
                    UnpauseEventTriggers();
                }
            }

            /// <summary>
            /// Each flag pairs a backing field with a Column attribute naming a table and column.
            /// The attribute, not the property name, decides what CreateSqlPredicate writes.
            /// </summary>
            private bool _Address;
            [Column(     "eWorkOrder",          "Address")]
            public bool Address
            {
                get =>  _Address;
                set => this.ChangeProperty(ref _Address, value);
            }

            private bool _City;
            [Column(     "eWorkOrder",          "City")]
            public bool City
            {
                get =>  _City;
                set => this.ChangeProperty(ref _City, value);
            }


            private bool _Country;
            [Column(     "eWorkOrder",          "Country")]
            public bool Country
            {
                get =>  _Country;
                set => this.ChangeProperty(ref _Country, value);
            }

            private bool _Email;
            [Column(     "eWorkOrder",          "Email")]
            public bool Email
            {
                get =>  _Email;
                set => this.ChangeProperty(ref _Email, value);
            }

            private bool _Fax;
            [Column(     "eWorkOrder",          "Fax")]
            public bool Fax
            {
                get =>  _Fax;
                set => this.ChangeProperty(ref _Fax, value);
            }

            private bool _Phone;
            [Column(     "eWorkOrder",          "Phone")]
            public bool Phone
            {
                get =>  _Phone;
                set => this.ChangeProperty(ref _Phone, value);
            }

            private bool _Postal;
            [Column(     "eWorkOrder",          "Postal")]
            public bool Postal
            {
                get =>  _Postal;
                set => this.ChangeProperty(ref _Postal, value);
            }

            private bool _Province;
            [Column(     "eWorkOrder",          "Province")]
            public bool Province
            {
                get =>  _Province;
                set => this.ChangeProperty(ref _Province, value);
            }

            private bool _StoreName;
            [Column(     "eWorkOrder",          "StoreName")]
            public bool StoreName
            {
                get =>  _StoreName;
                set => this.ChangeProperty(ref _StoreName, value);
            }

            private bool _WorkOrderID;
            /// <summary>
            /// The Integer type makes this column compare with = {2} rather than LIKE {1}.
            /// </summary>
            [Column( "eWorkOrder", "WorkOrderID", Type = ColumnType.Integer)]
            public bool WorkOrderID
            {
                get =>  _WorkOrderID;
                set => this.ChangeProperty(ref _WorkOrderID, value);
            }
            
            private bool _PrimaryReference;
            /// <summary>
            /// The property name differs from the column: PrimaryReference maps to
            /// PrimaryReferenceNumber, which is what appears in the SQL.
            /// </summary>
            [Column( "eWorkOrder",  "PrimaryReferenceNumber")]
            public bool PrimaryReference
            {
                get => _PrimaryReference;
                set => this.ChangeProperty(ref _PrimaryReference, value);
            }

            private bool _SecondaryReference;
            [Column( "eWorkOrder",  "SecondaryReferenceNumber")]
            public bool SecondaryReference
            {
                get => _SecondaryReference;
                set => this.ChangeProperty(ref _SecondaryReference, value);
            }

            private bool _JobNumber;
            /// <summary>
            /// Job columns come from eJob rather than eWorkOrder, yet they count as general
            /// properties in AllGeneralProperties.
            /// </summary>
            [Column( "eJob",  "JobNumber")]
            public bool JobNumber
            {
                get => _JobNumber;
                set => this.ChangeProperty(ref _JobNumber, value);
            }

            private bool _JobName;
            [Column( "eJob",  "JobName")]
            public bool JobName
            {
                get => _JobName;
                set => this.ChangeProperty(ref _JobName, value);
            }

            private bool _SiteID;
            [Column( "eStore", "SiteID")]
            public bool SiteID
            {
                get => _SiteID;
                set => this.ChangeProperty(ref _SiteID, value);
            }

            private bool _AccountNumber;
            [Column( "eCustomer", "AccountNumber")]
            public bool AccountNumber
            {
                get =>  _AccountNumber;
                set => this.ChangeProperty(ref _AccountNumber, value);
            }

            private bool _MajorAccount;
            /// <summary>
            /// MajorAccount maps to MajorAccountName in eMajorAccount.
            /// </summary>
            [Column( "eMajorAccount", "MajorAccountName")]
            public bool MajorAccount
            {
                get =>  _MajorAccount;
                set => this.ChangeProperty(ref _MajorAccount, value);
            }

            private bool _RemarksContent;
            /// <summary>
            /// LargeText makes this the only CONTAINS fragment, filled from slot {3}; it is also
            /// the single member of AllRemarkProperties.
            /// </summary>
            [Column( "eWorkOrderRemark", "Content", Type = ColumnType.LargeText)]
            public bool RemarksContent
            {
                get =>  _RemarksContent;
                set => this.ChangeProperty(ref _RemarksContent, value);
            }

            private bool _ContractItemName;
            /// <summary>
            /// ContractItemName reads the Description column of eContractItem.
            /// </summary>
            [Column( "eContractItem", "Description")]
            public bool ContractItemName
            {
                get =>  _ContractItemName;
                set => this.ChangeProperty(ref _ContractItemName, value);
            }

            private bool _ItemName;
            [Column( "eItem", "ItemName")]
            public bool ItemName
            {
                get =>  _ItemName;
                set => this.ChangeProperty(ref _ItemName, value);
            }

            private bool _PartNumber;
            [Column( "eItem", "PartNumber")]
            public bool PartNumber
            {
                get =>  _PartNumber;
                set => this.ChangeProperty(ref _PartNumber, value);
            }

            private bool _Technician;
            /// <summary>
            /// Technician reads vTechnician.UserName and is grouped with the line properties, not
            /// the general ones.
            /// </summary>
            [Column( "vTechnician", "UserName")]
            public bool Technician
            {
                get =>  _Technician;
                set => this.ChangeProperty(ref _Technician, value);
            }

            private bool _TeamName;
            /// <summary>
            /// ExactString makes team names compare with = {0}, with no partial matching, while
            /// TeamDescription below keeps the default LIKE.
            /// </summary>
            [Column( "eTeam", "TeamName", Type = ColumnType.ExactString)]
            public bool TeamName
            {
                get =>  _TeamName;
                set => this.ChangeProperty(ref _TeamName, value);
            }

            private bool _TeamDescription;
            [Column( "eTeam", "TeamDesc")]
            public bool TeamDescription
            {
                get =>  _TeamDescription;
                set => this.ChangeProperty(ref _TeamDescription, value);
            }

            /// <summary>
            /// Combines the three group aggregates, which may themselves be null. All true gives
            /// true and all false gives false; anything else, including a null group, gives null.
            /// After Reset the general group is null, so this reads null.
            /// </summary>
            [DependsUpon(nameof(AllGeneralProperties))]
            [DependsUpon(nameof(AllRemarkProperties))]
            [DependsUpon(nameof(AllLineProperties))]
            public bool? AllProperties
            {
                get
                {
                    var set = new bool?[] { AllGeneralProperties, AllRemarkProperties, AllLineProperties };

                    if (set.All(p => p == true))
                        return true;
                    else if (set.All(p => p == false))
                        return false;
                    else
                        return null;
                }
                set
                {
                    // Null becomes false, so setting the whole aggregate to indeterminate clears
                    // every column.
                    var valueOrDefault = value.GetValueOrDefault();

                    PauseEventTriggers();
                    try
                    {
                        // Each group setter opens its own pause bracket nested inside this one.
                        AllGeneralProperties = valueOrDefault;
                        AllRemarkProperties  = valueOrDefault;
                        AllLineProperties    = valueOrDefault;
                    }
                    finally
                    {
                        UnpauseEventTriggers();
                    }
                }
            }

            /// <summary>
            /// Seventeen general columns. The getter's array, the setter's list and the DependsUpon
            /// list all name the same seventeen, so a new general column has to be added in all
            /// three places.
            /// </summary>
            [DependsUpon(nameof(AccountNumber))]
            [DependsUpon(nameof(Address))]
            [DependsUpon(nameof(City))]
            [DependsUpon(nameof(Country))]
            [DependsUpon(nameof(Email))]
            [DependsUpon(nameof(Fax))]
            [DependsUpon(nameof(MajorAccount))]
            [DependsUpon(nameof(Phone))]
            [DependsUpon(nameof(Postal))]
            [DependsUpon(nameof(Province))]
            [DependsUpon(nameof(SiteID))]
            [DependsUpon(nameof(StoreName))]
            [DependsUpon(nameof(WorkOrderID))]
            [DependsUpon(nameof(PrimaryReference))]
            [DependsUpon(nameof(SecondaryReference))]
            [DependsUpon(nameof(JobNumber))]
            [DependsUpon(nameof(JobName))]
            public bool? AllGeneralProperties
            {
                get
                {
                    var set = new[] { AccountNumber, Address, City, Country, Email, Fax, MajorAccount, Phone, Postal, Province, SiteID, StoreName, WorkOrderID, PrimaryReference, SecondaryReference, JobNumber, JobName };

                    // With plain bools, all false means the same as none true, so this gives the
                    // same results as the any-true test in the outer class.
                    if (set.All(p => p == true))
                        return true;
                    else if (set.All(p => p == false))
                        return false;
                    else
                        return null;
                }

                set
                {
                    bool valueOrDefault = value.GetValueOrDefault();

                    PauseEventTriggers();
                    try
                    {
                        AccountNumber          = valueOrDefault;
                        Address                = valueOrDefault;
                        City                   = valueOrDefault;
                        Country                = valueOrDefault;
                        Email                  = valueOrDefault;
                        Fax                    = valueOrDefault;
                        MajorAccount           = valueOrDefault;
                        Phone                  = valueOrDefault;
                        Postal                 = valueOrDefault;
                        Province               = valueOrDefault;
                        SiteID                 = valueOrDefault;
                        StoreName              = valueOrDefault;
                        WorkOrderID            = valueOrDefault;
                        PrimaryReference       = valueOrDefault;
                        SecondaryReference     = valueOrDefault;
                        JobNumber              = valueOrDefault;
                        JobName                = valueOrDefault;
                    }
                    finally
                    {
                        UnpauseEventTriggers();
                    }
                }
            }

            /// <summary>
            /// Wraps the single remark column, so it is never null; a null assignment turns
            /// RemarksContent off.
            /// </summary>
            [DependsUpon(nameof(RemarksContent))]
            public bool? AllRemarkProperties
            {
                get => RemarksContent;
                set => RemarksContent = value.GetValueOrDefault();
            }

            /// <summary>
            /// Six line columns including Technician. The getter array and the setter list are in
            /// different orders but hold the same six.
            /// </summary>
            [DependsUpon(nameof(ContractItemName))]
            [DependsUpon(nameof(ItemName))]
            [DependsUpon(nameof(PartNumber))]
            [DependsUpon(nameof(TeamName))]
            [DependsUpon(nameof(Technician))]
            [DependsUpon(nameof(TeamDescription))]
            public bool? AllLineProperties
            {
                get
                {
                    var set = new[] { ContractItemName, ItemName, PartNumber, TeamName, Technician, TeamDescription };

                    if (set.All(p => p == true))
                        return true;
                    else if (set.All(p => p == false))
                        return false;
                    else
                        return null;
                }

                set
                {
                    bool valueOrDefault = value.GetValueOrDefault();

                    PauseEventTriggers();
                    try
                    {
                        ContractItemName = valueOrDefault;
                        ItemName   = valueOrDefault;
                        PartNumber = valueOrDefault;
                        Technician = valueOrDefault;
                        TeamName   = valueOrDefault;
                        TeamDescription = valueOrDefault;
                    }
                    finally
                    {
                        UnpauseEventTriggers();
                    }
                }
            }

            /// <summary>
            /// Builds an OR-joined template from every public property that carries a Column
            /// attribute and is currently true.
            /// </summary>
            public string CreateSqlPredicate()
            {
                var parts = new List<string>();

                // GetProperties returns public properties in an order .NET does not guarantee, so
                // the order of the OR parts is not fixed. The All aggregates have no Column
                // attribute, so they are skipped before the type checks.
                foreach (var p in GetType().GetProperties())
                {
                    // A property without a Column attribute returns null here and is skipped.
                    var column = p.GetCustomAttribute<ColumnAttribute>();
                    if (column != null)
                    {
                        // These guards protect the cast below: a Column-marked property that is
                        // not a bool, or cannot be read, throws on every call instead of being
                        // ignored.
                        if (p.PropertyType != typeof(bool))
                            throw new Exception("Property with attribute [Column] must be of type `System.Boolean'.");
                        if (!p.CanRead)
                            throw new Exception("Property with attribute [Column] must be readable.");


                        // Only ticked columns produce a fragment.
                        if ((bool)p.GetValue(this))
                        {
                            switch (column.Type)
                            {
                                case ColumnType.String:
                                    // Doubled braces in the interpolated string emit a literal
                                    // {1}, so the output keeps numbered placeholders whose slot
                                    // depends on column type, not on position. For example, City
                                    // on gives [eWorkOrder].[City] LIKE {1}.
                                    parts.Add($"[{column.Table}].[{column.Column}] LIKE {{1}}");
                                    break;
                                case ColumnType.Integer:
                                    // Integer columns use slot 2, for example
                                    // [eWorkOrder].[WorkOrderID] = {2}.
                                    parts.Add($"[{column.Table}].[{column.Column}] = {{2}}");
                                    break;
                                case ColumnType.LargeText:
                                    // Large text uses slot 3 inside CONTAINS, giving
                                    // CONTAINS([eWorkOrderRemark].[Content], {3}).
                                    parts.Add($"CONTAINS([{column.Table}].[{column.Column}], {{3}})");
                                    break;
                                case ColumnType.ExactString:
                                    // Exact strings use slot 0, for example [eTeam].[TeamName] =
                                    // {0}.
                                    parts.Add($"[{column.Table}].[{column.Column}] = {{0}}");
                                    break;
                                default:
                                    // Reached only by a ColumnType value outside the four named
                                    // members.
                                    throw new Exception($"Property with attribute [Column] specifies invalid column type `{column.Type}'.");
                            }
                        }
                    }
                }

                // With only City and WorkOrderID on, the result is [eWorkOrder].[City] LIKE {1} OR
                // [eWorkOrder].[WorkOrderID] = {2}, in reflection order; with nothing on, it is an
                // empty string.
                return String.Join(" OR ", parts);
            }
        }
    }
}

/*
 * Base class and shared registry for the progression rules. The static constructor runs each rule
 * class's RegisterAll once, before the class is first used, and fills a static list in that order.
 * GetWorkOrderProgress asks each registered rule in turn, drops null results, and keeps only
 * defined WorkOrderProgress values, collected without repeats in a HashSet. Exceptions from a rule
 * are caught for that rule alone and sent to a handler. The overload without a handler wraps and
 * rethrows them, which ends the run.
 */
using evlalin.WorkOrders.Progression.Implementations;
using System;
using System.Collections.Generic;
using System.Linq;

namespace evlalin.WorkOrders.Progression
{
    public abstract class WorkOrderProgression
    {

        /// <summary>
        /// This is the one place where rules are registered, so a new rule class needs its
        /// RegisterAll call added here.
        /// </summary>
        static WorkOrderProgression()
        {
            WorkOrderCreatedProgression.RegisterAll();
            WorkOrderPropertyChangeProgression.RegisterAll();
            WorkOrderLinePropertyChangeProgression.RegisterAll();
            WorkOrderLineStatusUpdatedProgression.RegisterAll();
            WorkOrderNewLineProgression.RegisterAll();
            WorkOrderStatusUpdateProgression.RegisterAll();
            WorkOrderLinePropertyEnteredProgression.RegisterAll();
            WorkOrderNewRemarkProgression.RegisterAll();
            WorkOrderShipmentProgression.RegisterAll();
        }

        private static List<WorkOrderProgression> RegisteredProgressions { get; set; } = new List<WorkOrderProgression>();

        /// <summary>
        /// A sentinel that GetProgressesImpl turns into null, so that a rule with nothing to report
        /// adds no value.
        /// </summary>
        protected const WorkOrderProgress NoProgress = (WorkOrderProgress)(-1);

        public static IEnumerable<WorkOrderProgress> GetWorkOrderProgress(WorkOrder workOrder, Action<Exception> exceptionHandler)
        {
            if (workOrder == null) { throw new ArgumentNullException(nameof(workOrder)); }
            if (exceptionHandler == null) { throw new ArgumentNullException(nameof(exceptionHandler)); }

            var results = new HashSet<WorkOrderProgress>();
            foreach (var progressor in RegisteredProgressions)
            {
                foreach (var progress in progressor.GetProgress(workOrder, exceptionHandler) ?? Enumerable.Empty<WorkOrderProgress>())
                {
                    // Values that are not defined in WorkOrderProgress are dropped here, even when
                    // a rule returns them.
                    if ((Enum.GetValues(typeof(WorkOrderProgress)) as WorkOrderProgress[]).Any(p => p == progress))
                    {
                        results.Add(progress);
                    }
                }
            }
            return results;
        }

        public static IEnumerable<WorkOrderProgress> GetWorkOrderProgress(WorkOrder workOrder)
            => GetWorkOrderProgress(workOrder, exception =>
            {
                throw new Exception("Exception occurred in the attempt to acquire work order progress.", exception);
            });



        //Instance Level, the method to be overridden in specialized progressions.
        protected abstract WorkOrderProgress GetProgressImpl(WorkOrder workOrder);

        /// <summary>
        /// Appends without checking for duplicates; repeated values are still collapsed by the
        /// HashSet in GetWorkOrderProgress.
        /// </summary>
        protected void Register()
        {
            RegisteredProgressions.Add(this);
        }

        /// <summary>
        /// Wraps the single result in a one-element array. It is virtual, so a rule can return
        /// several progresses at once.
        /// </summary>
        protected virtual IEnumerable<WorkOrderProgress> GetProgressesImpl(WorkOrder workOrder)
        {
            var progress = GetProgressImpl(workOrder);
            return progress == NoProgress ? null : new[] { progress };
        }

        /// <summary>
        /// On failure, this invokes the handler and returns null, and the caller treats null as an
        /// empty result. A handler that throws stops the whole query.
        /// </summary>
        private IEnumerable<WorkOrderProgress> GetProgress(WorkOrder workOrder, Action<Exception> exceptionHandler = null)
        {
            try
            {
                return GetProgressesImpl(workOrder);
            }
            catch (Exception exception)
            {
                exceptionHandler?.Invoke(exception);
                return null;
            }
        }
    }
}

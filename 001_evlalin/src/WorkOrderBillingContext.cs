/*
 * Class with only a parameterless constructor; it holds no state.
 */
namespace evlalin
{
    public class WorkOrderBillingContext
    {
        public WorkOrderBillingContext()
        {

        }
    }
}

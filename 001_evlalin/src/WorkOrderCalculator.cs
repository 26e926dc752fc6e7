/*
 * Declares an empty class whose only member is a parameterless constructor.
 */
namespace evlalin
{
    public class WorkOrderCalculator
    {
        public WorkOrderCalculator()
        {
        }
    }
}

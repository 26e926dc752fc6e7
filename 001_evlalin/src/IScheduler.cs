/*
 * Asynchronously returns the next integer for a given SchedulerTarget.
 */
using System.Threading.Tasks;

namespace evlalin;

public interface IScheduler
{
    Task<int> GetNext(SchedulerTarget target);
}

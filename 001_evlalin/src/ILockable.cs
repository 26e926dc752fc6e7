/*
 * Lock contract for a described resource: try, take, or release, all asynchronous.
 */
using System;
using System.Threading.Tasks;

namespace evlalin;

public interface ILockable
{
    string ResourceDescriptor { get; }

    Task<LockResult> TryLock();

    Task Lock(Func<int, Task<string>> userNameProvider = null);

    Task Unlock();
}

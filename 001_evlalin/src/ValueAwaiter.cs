using System;
using System.Threading.Tasks;

namespace evlalin
{
	/// <remarks>
	/// New objects of this type should be created any time you want to operate
	/// with a new shared value. When the shared value is updated, any client awaiting it
	/// will receive the update.
	/// </remarks>
	public class ValueAwaiter<T>
	{
		private object Mutex = new object();
		private volatile TaskCompletionSource<T> _WaitSource;

		public T Value { get; set; }
		
		/// <summary>
		/// Only one waiter at a time. A negative timeout waits without limit.
		/// </summary>
		public async Task<T> RetrieveAsync(int timeout = -1)
		{
			TaskCompletionSource<T> waitSource;
			lock(Mutex)
			{
				if(_WaitSource != null)
				{
					throw new InvalidOperationException($"Only one client may wait for this {nameof(ValueAwaiter<T>)} at any one time.");
				}

				waitSource = _WaitSource = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
			}

			if(timeout < 0)
			{
				return await waitSource.Task;
			}

			var completedTask = await Task.WhenAny(waitSource.Task, Task.Delay(timeout));

			if(completedTask == waitSource.Task)
			{
				return waitSource.Task.Result;
			}

			lock(Mutex)
			{
				if(_WaitSource == waitSource)
				{
					_WaitSource = null;
				}
			}

			throw new TimeoutException("The given value could not be retrieved within the given timeout period.");
		}

		/// <summary>
		/// With no waiter, the value is dropped and Value is not updated.
		/// </summary>
		public void SubmitValue(T value)
		{
			TaskCompletionSource<T> waitSource;
			lock(Mutex)
			{
				waitSource = _WaitSource;

				if(waitSource == null)
				{
					return;
				}
				else
				{
					_WaitSource = null;
				}
			}

			Value = value;
			// Completion continuations run asynchronously, so waiters do not run inside this call.
			waitSource.TrySetResult(value);
		}
	}
}

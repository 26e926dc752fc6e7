using System;
using System.Threading.Tasks;

namespace evlalin
{
	/// <summary>
	/// Attempts to perform a lock with the provided data access object
	/// upon the provided resource descriptor. If the lock result is
	/// successful, a message is passed to the given callback
	/// allowing actions to be taken for the duration of the lock. Once the callback completes,
	/// the lock is automatically released.
	/// </summary>
	public class TemporaryResourceLock
	{
		public Access Access { get; private set; }
		public string ResourceDescriptor { get; private set; }
		private AcquisitionState AcquisitionStatus { get; set; }
		/// <summary>
		/// Released still counts as successful, because the lock was held before the callback ran.
		/// </summary>
		public bool AcquisitionSuccessful => AcquisitionStatus == TemporaryResourceLock.AcquisitionState.Successful || AcquisitionStatus == TemporaryResourceLock.AcquisitionState.Released;

		public TemporaryResourceLock(Access access, string resourceDescriptor)
		{
			if(resourceDescriptor == "")
			{
				throw new ArgumentException("`resourceDescriptor' may not be empty");
			}

			Access = access ?? throw new ArgumentNullException(nameof(access));
			ResourceDescriptor = resourceDescriptor ?? throw new ArgumentNullException(nameof(resourceDescriptor));
		}

		/// <summary>
		/// Tries the lock up to attempts times, waiting between tries but not before the first. The
		/// final result sets the state, so a later failed call overwrites an earlier success.
		/// </summary>
		public async Task<bool> AttemptToAcquire(int attempts = 1, TimeSpan? interAttemptWaitPeriod = null)
		{
			if(interAttemptWaitPeriod != null)
			{
				TimeSpan ts = interAttemptWaitPeriod.Value;

				if(ts.TotalMilliseconds < 0.0)
				{
					throw new ArgumentException("`interAttemptWaitPeriod' must be non-negative.");
				}
			}

			if(attempts < 1)
			{
				throw new ArgumentException("`attempts' parameter must be positive.");
			}

			// Null wait means retries follow each other immediately.
			TimeSpan interAttemptWaitPeriod_ = interAttemptWaitPeriod ?? TimeSpan.Zero;
			int attemptCount = 0;
			LockResult lr;
			
			do
			{
				if(attemptCount > 0)
				{
					await Task.Delay(interAttemptWaitPeriod_);
				}

				lr = await Access.LockResource(ResourceDescriptor);
				attemptCount++;
			} while(!lr.Successful && attemptCount < attempts);

			if(lr.Successful)
			{
				AcquisitionStatus = TemporaryResourceLock.AcquisitionState.Successful;
			}
			else
			{
				AcquisitionStatus = TemporaryResourceLock.AcquisitionState.Failed;
			}

			return lr.Successful;
		}

		public async Task OperateAsync(Action callback)
		{
			if(callback == null)
			{
				throw new ArgumentNullException(nameof(callback));
			}

			// Throws unless the state is exactly Successful, so each acquisition allows only one
			// operation.
			ConfirmAcquisitionStatusBeforeOperation();

			try
			{
				callback();
			}
			finally
			{
				// State is set to Released before releasing, so a failing release still blocks
				// reuse of this object.
				AcquisitionStatus = TemporaryResourceLock.AcquisitionState.Released;

				// Unlike the async overload, a failed release here is not caught and reaches the
				// caller.
				await Access.ReleaseResourceLock(ResourceDescriptor);
			}
		}

		public async Task OperateAsync(Func<Task> callback)
		{
			if(callback == null)
			{
				throw new ArgumentNullException(nameof(callback));
			}

			ConfirmAcquisitionStatusBeforeOperation();

			try
			{
				await callback();
			}
			finally
			{
				AcquisitionStatus = TemporaryResourceLock.AcquisitionState.Released;

				// we want to block so that no other client can immediately begin locking the
				// resource before the release has completed. that could generate a housekeeping backlog
				// where it attempts to return to the resource in one order even though it was
				// released in another order by a different client.
				//
				// we use try/catch because we don't really need to see an exception if the release fails.
				// the lock will drop when the connection object is finalized
				// after some time just as long as we ensure that the client closes the connection
				// associated with the given data access object.
				try
				{
					await Access.ReleaseResourceLock(ResourceDescriptor);
				}
				catch
				{
					// no-op
				}
			}
		}

		/// <summary>
		/// Forces synchronous behavior.
		/// </summary>
		/// <exception cref="InvalidOperationException">
		/// Thrown if the lock was not successfully acquired through <see cref="AttemptToAcquire"/>,
		/// along with added elaboration if the lock was successfully acquired
		/// but then subsequently released through <see cref="OperateAsync(Func{Task})"/>
		/// or <see cref="OperateAsync(Action)"/>.
		/// </exception>
		public void ConfirmAcquisitionStatusBeforeOperation()
		{
			// The message names why the operation is refused: failed, never tried, or already used
			// and released.
			if(AcquisitionStatus != TemporaryResourceLock.AcquisitionState.Successful)
			{
				string msgTemplate;

				switch(AcquisitionStatus)
				{
					case TemporaryResourceLock.AcquisitionState.Failed:
						msgTemplate = "Acquisition of resource lock upon descriptor `{0}' failed.";
						break;
					case TemporaryResourceLock.AcquisitionState.NotPerformed:
						msgTemplate = "Acquisition of resource lock upon descriptor `{0}' was not performed.";
						break;
					case TemporaryResourceLock.AcquisitionState.Released:
						msgTemplate = "Acquired resource lock upon descriptor `{0}' was released subsequent to invoked operation.";
						break;
					default:
						msgTemplate = "Acquisition state of resource lock upon descriptor `{0}' is not valid.";
						break;
				}

				throw new InvalidOperationException(string.Format(msgTemplate, ResourceDescriptor));
			}
		}

		private enum AcquisitionState
		{
			/// <summary>
			/// Zero is the default, so a new object starts as NotPerformed.
			/// </summary>
			NotPerformed = 0,
			Failed,
			Successful,
			Released
		}
	}
}

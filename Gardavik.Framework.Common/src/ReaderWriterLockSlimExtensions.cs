/*
 * Enters a read or write lock and returns a disposable whose Dispose leaves that same lock, so a
 * using block pairs each enter with its exit.
 */
using System;
using System.Threading;

namespace Gardavik.Framework.Common
{
	/// <summary>
	/// Takes a lock for the span of a using block.
	/// </summary>
	public static class ReaderWriterLockSlimExtensions
	{
		public static IDisposable AcquireReaderLock(this ReaderWriterLockSlim readerWriterLock)
		{
			readerWriterLock.EnterReadLock();
			return new LockRelease(readerWriterLock.ExitReadLock);
		}

		public static IDisposable AcquireWriterLock(this ReaderWriterLockSlim readerWriterLock)
		{
			readerWriterLock.EnterWriteLock();
			return new LockRelease(readerWriterLock.ExitWriteLock);
		}

		private sealed class LockRelease : IDisposable
		{
			private Action _exit;

			public LockRelease(Action exit)
			{
				_exit = exit;
			}

			public void Dispose()
			{
				_exit?.Invoke();
				// Clearing the action makes a second Dispose do nothing instead of exiting the
				// lock twice.
				_exit = null;
			}
		}
	}
}

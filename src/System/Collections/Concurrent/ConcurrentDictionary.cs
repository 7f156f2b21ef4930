using System.Collections.Generic;
using System.Threading;

namespace System.Collections.Concurrent
{
    /// <summary>
    /// Minimal lock-based replacement for ConcurrentDictionary, which is not available on this runtime.
    /// </summary>
    internal class ConcurrentDictionary<TKey, TValue> : IEnumerable<KeyValuePair<TKey, TValue>>
    {
        private Dictionary<TKey, TValue> internalDict = new Dictionary<TKey, TValue>();
        /// <summary>
        /// The lock is static, so all instances of one generic type share it and block each other.
        /// </summary>
        static ReaderWriterLockSlim rwl = new ReaderWriterLockSlim();

        public ConcurrentDictionary()
        {

        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            try
            {
                rwl.EnterReadLock();
                try
                {
                    // A reentrant read under a lock the thread already holds makes
                    // ReaderWriterLockSlim throw LockRecursionException, which is not caught here.
                    return internalDict.TryGetValue(key, out value);
                }
                finally
                {
                    // Ensure that the lock is released.
                    rwl.ExitReadLock();
                }
            }
            // Catch the ApplicationException that is thrown when a deadlock is detected.
            catch (ApplicationException)
            {
                value = default(TValue);
                return false;
            }
        }

        public bool TryAdd(TKey key, TValue value)
        {
            try
            {
                rwl.EnterWriteLock();
                try
                {
                    // A duplicate key is refused with false, as ConcurrentDictionary.TryAdd does.
                    if (internalDict.ContainsKey(key))
                    {
                        return false;
                    }
                    internalDict.Add(key, value);
                    return true;
                }
                finally
                {
                    // Ensure that the lock is released.
                    rwl.ExitWriteLock();
                }
            }
            // Catch the ApplicationException that is thrown when a deadlock is detected.
            catch (ApplicationException)
            {
                return false;
            }
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            // The write lock is held across every yield until enumeration ends or the
            // enumerator is disposed, so adds and reads from other threads wait that long. It is
            // taken before the try, so a failed enter does not release a lock it never held.
            rwl.EnterWriteLock();
            try
            {
                foreach (var key in internalDict.Keys)
                {
                    yield return new KeyValuePair<TKey, TValue>(key, internalDict[key]);
                }

            }
            finally
            {
                // Ensure that the lock is released.
                rwl.ExitWriteLock();
            }
        }

        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            // The non-generic path enumerates the inner dictionary without taking the lock.
            return internalDict.GetEnumerator();
        }
    }
}

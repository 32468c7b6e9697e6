using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using TesterAttribute = BriviNex.BaseLib.Testing.TesterAttribute;

namespace BriviNex.BaseLib.Algorithms
{
    /// <summary>
    /// Provides locking mechanism to be used while populating sub-resources,
    /// with behavior at "first lock" and "last unlock".
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class Locker
    {
        #region Internal Properties

        /// <summary>
        /// Gets a value that indicates if the instance is "locked",
        /// i.e. that it has seen more <see cref="P:Lock"/> calls than
        /// <see cref="P:Unlock()"/> calls.
        /// </summary>
        protected bool IsLocked
        {
            get
            {
                // Any non-zero count means at least one Lock without a matching Unlock. The
                // invariant keeps the count from going negative.
                return _lockCount != 0;
            }
        }
        #endregion



        #region Public Methods

        /// <summary>
        /// Enters one (nested) locking; the first one calls <see cref="OnFirstLock"/>.
        /// </summary>
        public void Lock()
        {
            lock (_serialize)
            {
                if (_lockCount++ == 0)
                    OnFirstLock();
            }
        }

        /// <summary>
        /// Leaves one (nested) locking; the last one calls <see cref="OnLastUnlock"/>.
        /// </summary>
        public void Unlock()
        {
            lock (_serialize)
            {
                if (--_lockCount == 0)
                    OnLastUnlock();
            }
        }

        #endregion

        #region Protected and Private Methods

        /// <summary>
        /// Called by the object when the instance transitions from the unlocked to locked state,
        /// e.g. at the "first lock".
        /// </summary>
        protected virtual void OnFirstLock()
        {
        }

        /// <summary>
        /// Called by the object when the instance transitions from the locked to unlocked state,
        /// e.g. at the "last unlock".
        /// </summary>
        protected virtual void OnLastUnlock()
        {
        }

        /// <summary>
        /// The lock object must exist, and unlocks must never outnumber locks.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_serialize != null);
            Contract.Invariant(_lockCount >= 0);
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Private lock object, so outside code cannot lock on the same monitor.
        /// </summary>
        [NotNull]
        private readonly System.Object _serialize = new System.Object();

        /// <summary>
        /// Nesting depth. OnFirstLock belongs to the 0 to 1 transition and OnLastUnlock to the 1 to
        /// 0 transition.
        /// </summary>
        private int _lockCount;  // count of nested "lockings"

        #endregion

    }
}

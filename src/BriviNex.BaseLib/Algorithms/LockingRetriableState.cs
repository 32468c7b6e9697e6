using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using TesterAttribute = BriviNex.BaseLib.Testing.TesterAttribute;

namespace BriviNex.BaseLib.Algorithms
{
    /// <summary>
    /// Extends <see cref="RetriableState"/> to operate under a lock.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class LockingRetriableState : RetriableState
    {
        /// <summary>
        /// Creates a new instance of the <see cref="LockingRetriableState"/> class.
        /// </summary>
        public LockingRetriableState() : this(new object())
        {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="LockingRetriableState"/> class,
        /// and uses an existing serialize object.
        /// </summary>
        /// <param name="serialize">
        /// The serialize object.
        /// </param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public LockingRetriableState([NotNull] object serialize)
        {
            // The serialize object is required. Passing a shared object lets several states lock
            // on the same monitor.
            ContractUtils.RequiresNotNull(serialize, "serialize");
            Serialize = serialize;
        }

        /// <summary>
        /// Gets or sets the object used for serialization.
        /// </summary>
        [Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public object Serialize { get; set; }

        /// <summary>
        /// Gets a value that indicates if the situation needs a "reconnect" immediately.
        /// </summary>
        /// <returns>
        /// True if a reconnect is needed and its "reconnect delay after failure" has passed.
        /// </returns>
        /// <remarks>
        /// This is not a property because getting the result can involve considerable computational effort.
        /// </remarks>
        public override bool NeedsReconnectNow()
        {
            // Locking on the shared serialize object makes the exception and delay check
            // consistent with other code holding that lock. Replacing Serialize while others hold
            // the old object splits the locking.
            lock (Serialize)
            {
                return base.NeedsReconnectNow();
            }
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // The lock target must never be null, or the lock statement would throw.
            Contract.Invariant(Serialize != null);
        }
    }
}

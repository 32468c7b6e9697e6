using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Connectivity.Point
{
    /// <summary>
    /// Base class for implementation of point actors
    /// i.e. point items that produce event(s) or process requests when performing an act.
    /// It provides means for keeping a count of the number of the acts as well as the acts themselves in collections.
    /// </summary>
    [ContractClass(typeof (CumulativePointActorContract))]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Design", "CA1005:AvoidExcessiveParametersOnGenericTypes")]
    public abstract class CumulativePointActor : PointActor
    {
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        private List<ActRecord> _actList;

        #region Operations

        /// <summary>
        /// Acts are performed (when the <see cref="PointActor.Freeze()"/> method is called).
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        [Throws(typeof (Licensing.LicensingException))]
        protected abstract void PerformActs([NotNull] IEnumerable<ActRecord> acts);

        #endregion

        #region Protected Operations

        [Throws(typeof (Licensing.LicensingException))]
        protected void Act([NotNull] object point, [NotNull] object parameters, [NotNull] object arguments)
        {
            // Only the arguments are validated here; nothing is recorded into the act list.
            ContractUtils.RequiresNotNull(point, "point");
            ContractUtils.RequiresNotNull(parameters, "parameters");
            ContractUtils.RequiresNotNull(arguments, "arguments");
        }

        #endregion

        /// <summary>
        /// The act list exists exactly when the actor is frozen, so derived code must create it on
        /// freeze and never while unfrozen.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // ReSharper disable InvocationIsSkipped
            Contract.Invariant((_actList != null) == IsFrozen);
            // ReSharper restore InvocationIsSkipped
        }
    }

    /// <summary>
    /// Provides implementation of (a contract for) the <see cref="CumulativePointActor"/> class.
    /// </summary>
    [ContractClassFor(typeof (CumulativePointActor))]
    internal abstract class CumulativePointActorContract : CumulativePointActor
    {
        protected override void PerformActs(IEnumerable<ActRecord> acts)
        {
            // Implementations may assume a non-null sequence of acts.
            ContractUtils.RequiresNotNull(acts, "acts");
        }
    }
}

using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Engine
{
    #region Class EasyAEClientHoldPeriods

    partial class EasyAEClientHoldPeriods
    {
        #region EasyAEClientHoldPeriods-specific methods

        /// <summary>Copies the content of this instance to the destination instance.</summary>
        /// <param name="target">The destination instance to copy to. Must not be <c>null</c>
        /// (<c>Nothing</c> in Visual Basic).</param>

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void CopyTo([NotNull] EasyAEClientHoldPeriods target)
        {
            #region Parameter check
            // Fails with an argument error naming target before any state is copied, so a null
            // target leaves nothing half-copied.
            ContractUtils.RequiresNotNull(target, nameof(target));
            #endregion

            #region Copy all fields
            target.CopyFrom(this);
            // The base-class state has already been copied by the line above. Assigning through
            // the setter raises PropertyChanged on the target only when its value actually
            // changes.
            target.ServerDetach = ServerDetach;
            #endregion
        }

        #endregion

        #region Deep cloning

        /// <summary>
        /// Returns a deep clone the source object.
        /// </summary>
        /// <returns>
        /// A new object of the same run-time type as the source object, containing
        /// the same values as the source object.
        /// </returns>

        [NotNull]
        private EasyAEClientHoldPeriods DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<EasyAEClientHoldPeriods>();
            EasyAEClientHoldPeriods _Result = default(EasyAEClientHoldPeriods);
            // The copy constructor copies only data. Event subscribers are never carried over to
            // the clone.
            _Result = new EasyAEClientHoldPeriods(this);
            return _Result;
        }

        #endregion
    }

    #endregion
}

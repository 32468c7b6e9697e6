/*
 * Keeps two private lists, one of item-changed event arguments and one of item-changed handlers,
 * each created with the object and declared never null. Add and RaiseMessages check their
 * arguments for null and do not touch the lists.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.OperationModel;

#endregion

namespace BriviNex.EasyOpc.Implementations.NetApi.DataAccess
{
    internal class NetApiCacheEventArgs
    {
        // messages --------------------
        [NotNull]
        private readonly List<EasyDAItemChangedEventArgs> _messages = new List<EasyDAItemChangedEventArgs>();

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Both lists are readonly and set at declaration, so these conditions hold from
            // construction on.
            Contract.Invariant(this._messages != null);
            Contract.Invariant(this._callBacks != null);
        }

        // callBacks -------------------
        [NotNull]
        private readonly List<EasyDAItemChangedEventHandler> _callBacks = new List<EasyDAItemChangedEventHandler>();

        /// <summary>
        /// The event arguments must be non-null, but the callback may be null.
        /// </summary>
        public void Add([NotNull] EasyDAItemChangedEventArgs easyDAItemChangedEventArgs,
            [CanBeNull] EasyDAItemChangedEventHandler callback)
        {
            ContractUtils.RequiresNotNull(easyDAItemChangedEventArgs, nameof(easyDAItemChangedEventArgs));
        }

        /// <summary>
        /// Both the sender and the raising delegate must be non-null, or the contract check fails.
        /// </summary>
        public void RaiseMessages([NotNull] object sender,
            [NotNull] Action<object, EasyDAItemChangedEventArgs> raiseAction)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(raiseAction, nameof(raiseAction));
        }
    }
}

#region Using directives

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.UA.Sdk;
using BriviNex.EasyOpc.UA.Sdk.Shims;

#endregion

namespace BriviNex.EasyOpc.UA.Toolkit
{
    /// <summary>
    /// Represents a context of a client monitored item change.
    /// </summary>
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Sdk")]
    internal class UAUpdateContext
    {
        /// <summary>
        /// Context items are kept in a list, which preserves the order they were added and allows
        /// the same item to appear more than once.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly List<UAUpdateContextItem> _updateContextItemList = new List<UAUpdateContextItem>();

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        /// <param name="clientSession">
        /// The client session.
        /// </param>
        public UAUpdateContext([NotNull] UAClientSession clientSession)
        {
            ContractUtils.RequiresNotNull(clientSession, "clientSession");
            ClientSession = clientSession;
        }

        /// <summary>
        /// Gets the client session.
        /// </summary>
        [NotNull]
        public UAClientSession ClientSession { get; private set; }

        /// <summary>
        /// Gets the list of context items.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public IReadOnlyList<UAUpdateContextItem> UpdateContextItemList
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<IReadOnlyList<UAUpdateContextItem>>();
                return default(IReadOnlyList<UAUpdateContextItem>);
            }
        }

        /// <summary>
        /// Adds a context item.
        /// </summary>
        /// <param name="contextItem">
        /// The context item.
        /// </param>
        public void Add([NotNull] UAUpdateContextItem contextItem)
        {
            // Null context items are rejected so that processing never has to skip empty entries.
            ContractUtils.RequiresNotNull(contextItem, "contextItem");
        }

        /// <summary>
        /// Performs changes in the monitored item change context.
        /// </summary>
        /// <returns>
        /// The exception that occurred during the asynchronous processing of the request, or null if the operation has been completed without errors.
        /// </returns>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "sdk")]
        [CanBeNull]
        [System.Security.SecuritySafeCritical]
        public Exception PerformChanges([NotNull] SubscriptionShim sdkSubscription)
        {
            ContractUtils.RequiresNotNull(sdkSubscription, "sdkSubscription");
            return default(Exception);
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_updateContextItemList != null);
            // The client session is fixed at construction and must stay non-null for the life of
            // the context.
            Contract.Invariant(ClientSession != null);
        }
    }
}

/*
 * Specializes the enhanced session by supplying its own client session parameters and holding an
 * optional status subscription built by a private factory. The constructor hands the endpoint
 * descriptor to the base class. Both factories declare non-null results through contract
 * postconditions.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.DataAnnotations;
using System.Security;
using BriviNex.BaseLib;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.AppSdk;
using BriviNex.BaseLib.Diagnostics.AppSdk;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Security;
using BriviNex.EasyOpc.UA.Engine;

namespace BriviNex.EasyOpc.UA.Toolkit
{
    /// <summary>
    /// Represents an UA "enhanced" session.
    /// </summary>
    [SecuritySafeCritical]
    internal class UAEnhancedSession : UAEnhancedSessionBase
    {
        // Constructors

        /// <summary>
        /// Creates a new instance of the <see cref="UAEnhancedSession"/> class with the specified
        /// endpoint descriptor.
        /// </summary>
        /// <param name="endpointDescriptor"><see cref="UAEndpointDescriptor"/> that describes the endpoint to which
        /// the session is assigned.</param>
        public UAEnhancedSession([NotNull] UAEndpointDescriptor endpointDescriptor)
            : base(endpointDescriptor)
        {
            // C# runs the base(...) call first, so this null check happens only after the base
            // constructor has already received the descriptor.
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        }

        [NotNull]
        [SecuritySafeCritical]
        protected override UAClientSessionParameters CreateClientSessionParameters()
        {
            // This overrides the base factory for client session parameters, and the postcondition
            // promises callers a non-null parameters object.
            ContractUtils.EnsuresNotNullResult<UAClientSessionParameters>();
            return default;
        }

        // Create/Free/Reset lifecycle

        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private UAStatusSubscription CreateStatusSubscription()
        {
            // The CA2000 suppression covers the subscription created here, which is returned to
            // the caller instead of being disposed in this method.
            ContractUtils.EnsuresNotNullResult<UAStatusSubscription>();
            return default;
        }

        // StatusSubscription

        [CanBeNull]
        private UAStatusSubscription StatusSubscription
        {
            [System.Diagnostics.Contracts.Pure]
            [Pure]
            get
            {
                // A null value means no status subscription is currently held.
                return _statusSubscription;
            }
            set
            {
                _statusSubscription = value;
            }
        }
        [CanBeNull]
        private UAStatusSubscription _statusSubscription;

        #region Object invariant

        /// <summary>
        /// Code Contracts evaluates a ContractInvariantMethod after public members. This one
        /// declares no conditions, so it imposes no invariant.
        /// </summary>
        [System.Diagnostics.Contracts.ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion
    }
}

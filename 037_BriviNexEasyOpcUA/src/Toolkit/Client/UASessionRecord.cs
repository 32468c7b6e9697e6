using System;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib;
using BriviNex.EasyOpc.UA.Toolkit.Sdk;

namespace BriviNex.EasyOpc.UA.Toolkit.Client
{
    // ReSharper disable once UnusedMember.Global
    /// <summary>
    /// (INTERNAL) Represents an UA session record kept by an UA client.
    /// </summary>
    internal class UASessionRecord
    {
        /// <summary>
        /// Stored as given; the constructor does no null check, so the NotNull contract rests on
        /// callers.
        /// </summary>
        [NotNull] private readonly ConfiguredEndpoint CSdkConfiguredEndpoint;

        [NotNull] private readonly ToolkitSession CSdkSession;

        /// <summary>
        /// Constructor.
        /// </summary>
        public UASessionRecord([NotNull] ToolkitSession sdkSession, [NotNull] ConfiguredEndpoint sdkConfiguredEndpoint, [NotNull] Func<EndpointDescription, IUserIdentity> sdkUserIdentityFunction)
        {
            // The three arguments are kept unchanged for the record's lifetime; nothing here
            // reassigns them.
            this.CSdkConfiguredEndpoint = sdkConfiguredEndpoint;
            this.CSdkSession = sdkSession;
            // Held rather than a ready identity so that a new identity can be built for whichever
            // endpoint description is chosen later.
            this.SdkUserIdentityFunction = sdkUserIdentityFunction;
        }

        /// <summary>
        /// UA SDK configured endpoint
        /// </summary>
        [NotNull]
        public ConfiguredEndpoint SdkConfiguredEndpoint
        {
            [Pure]
            get { return CSdkConfiguredEndpoint; }
        }

        /// <summary>
        /// Gets the UA SDK session object.
        /// </summary>
        [NotNull]
        public ToolkitSession SdkSession
        {
            [Pure]
            get { return CSdkSession; }
        }

        /// <summary>
        /// Makes the UA SDK user identity.
        /// </summary>
        /// <param name="sdkEndpointDescription">UA SDK endpoint description.</param>
        /// <param name="sdkUserIdentity">UA SDK user identity. On entry, ignored and assumed to be null.
        /// On exit, the actual created UA SDK user identity. If a non-null exception is returned, it is set to null.</param>
        /// <returns>Null if the call succeeded, an exception otherwise.</returns>
        [CanBeNull]
        public Exception MakeSdkUserIdentity([CanBeNull] EndpointDescription sdkEndpointDescription, [CanBeNull] out IUserIdentity sdkUserIdentity)
        {
            // The stored factory is handed to the shared session helper, so identity creation and
            // its error reporting follow the same rules as for a live session.
            return UAClientSessionBase.MakeSdkUserIdentity(sdkEndpointDescription, SdkUserIdentityFunction, out sdkUserIdentity);
        }

        /// <summary>
        /// UA SDK user identity function.
        /// </summary>
        [NotNull]
        protected Func<EndpointDescription, IUserIdentity> SdkUserIdentityFunction { get; }

        /// <summary>
        /// Object invariant.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}

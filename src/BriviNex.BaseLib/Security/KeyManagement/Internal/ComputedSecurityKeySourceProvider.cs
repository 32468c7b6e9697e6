/*
 * Turns a resource descriptor whose URL uses the "compute" scheme into a new
 * ComputedSecurityKeySource, and declines any other scheme by returning null so a caller such as a
 * compositor can ask another provider. The token ID type, timing source, policy provider and
 * default lifetime, offset and policy URI string are fixed at construction and shared by every
 * source it creates. Each call checks the scheme, parses the URL, resolves the default policy and
 * only then builds the source.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Security.KeyManagement.Implementation;
using BriviNex.BaseLib.Timing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Internal;

namespace BriviNex.BaseLib.Security.KeyManagement.Internal
{
    #region Declarations
    /// <summary>
    /// A computed security key source provider.
    /// </summary>
    [PublicAPI, ComVisible(false)]
    public class ComputedSecurityKeySourceProvider : ISecurityKeySourceProvider
    {
        /// <summary>
        /// Resolves the policy URI string into the policy handed to every created source.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ISecurityPolicyProvider _securityPolicyProvider;


        /// <summary>
        /// Passed unchanged to each created ComputedSecurityKeySource.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ITiming _timing;


        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly CircularCounterType _tokenIdType;

        public const string UriSchemeCompute = "compute";

        #endregion
        #region Construction

        public ComputedSecurityKeySourceProvider([NotNull] CircularCounterType tokenIdType, [NotNull] ITiming timing, [NotNull] ISecurityPolicyProvider securityPolicyProvider,
            [NotNull] string defaultSecurityPolicyUriString, double defaultKeyLifetime, double defaultKeyOffset)
        {
            Always.RequiresNotNull(tokenIdType, nameof(tokenIdType));
            Always.RequiresNotNull(timing, nameof(timing));
            Always.RequiresNotNull(securityPolicyProvider, nameof(securityPolicyProvider));
            Always.RequiresNotNull(defaultSecurityPolicyUriString, nameof(defaultSecurityPolicyUriString));
            // The lifetime must be strictly positive, but the offset has no range check, so zero
            // or negative offsets are kept as given.
            Always.Requires(defaultKeyLifetime > 0, nameof(defaultKeyLifetime));

            DefaultKeyLifetime = defaultKeyLifetime;
            DefaultKeyOffset = defaultKeyOffset;
            DefaultSecurityPolicyUriString = defaultSecurityPolicyUriString;
            _securityPolicyProvider = securityPolicyProvider;
            _timing = timing;
            _tokenIdType = tokenIdType;
        }
        #endregion
        #region Public properties

        public double DefaultKeyLifetime { get; }


        public double DefaultKeyOffset { get; }


        /// <summary>
        /// Rebuilt from DefaultSecurityPolicyUriString on each access and annotated as possibly
        /// null; CreateSecurityKeySource does not use it and looks the policy up by the string
        /// instead.
        /// </summary>
        [CanBeNull]
        public Uri DefaultSecurityPolicyUri => UriUtilities.SafeCreate(DefaultSecurityPolicyUriString);


        [NotNull]
        public string DefaultSecurityPolicyUriString { get; }

        #endregion
        #region Interface ISecurityKeySourceProvider implementation

        public ValueResult<ISecurityKeySource> CreateSecurityKeySource(ResourceDescriptor resourceDescriptor, string securityGroupId)
        {
            Always.RequiresNotNull(resourceDescriptor, nameof(resourceDescriptor));
            Always.RequiresNotNull(securityGroupId, nameof(securityGroupId));

            //
            // Parse and check the URI
            //
            string urlString = resourceDescriptor.UrlString;
            // Null rather than a failure means "not for this provider"; a failure here would stop
            // a compositor from trying the next provider.
            if (!UriUtilities.HasScheme(urlString, UriSchemeCompute))
                return null;

            Exception e;

            // A URL with the right scheme that still cannot be parsed is reported as a failure
            // carrying the parse exception.
            e = UriUtilities.TryNew(urlString, out Uri uri);
            if (e != null)
                return ValueResult.Failure<ISecurityKeySource>(e);

            //
            // Determine the default settings
            //
            string securityPolicyUriString = DefaultSecurityPolicyUriString;
            // Nothing in the URL beyond its scheme changes the lifetime, offset or policy; all
            // three come from the constructor values.
            double keyLifetime = DefaultKeyLifetime;
            double keyOffset = DefaultKeyOffset;

            ISecurityPolicy securityPolicy = _securityPolicyProvider.FindSecurityPolicy(securityPolicyUriString);
            // Since the policy URI string is the same on every call, an unknown default policy
            // fails every "compute" request in the same way.
            if (securityPolicy == null)
                return ValueResult.Failure<ISecurityKeySource>(new CustomException($"The computed security key source provider could not find security policy \"{securityPolicyUriString}\".").SetErrorId("BriviNex.{8618D77C}"));

            // Create the security key source
            ISecurityKeySource securityKeySource = new ComputedSecurityKeySource(_tokenIdType, _timing, securityPolicy, keyLifetime, keyOffset);
            return ValueResult.Success(securityKeySource);
        }
        #endregion
    }
}

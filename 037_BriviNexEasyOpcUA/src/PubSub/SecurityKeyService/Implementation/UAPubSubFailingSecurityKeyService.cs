using System;
using System.Collections.Generic;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Security.KeyManagement;
using BriviNex.BaseLib.Security.KeyManagement.Configuration;
using BriviNex.EasyOpc.UA.PubSub.SecurityKeyService.ComTypes;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.PubSub.SecurityKeyService.Implementation
{
    #region Type 'UAPubSubFailingSecurityKeyService'

    /// <summary>
    /// OPC UA PubSub failing security key service.
    /// </summary>
    [DisplayName("OPC UA PubSub Failing Security Key Service")]
    [SurfacesPublicly(typeof(IUAReadOnlyPubSubSecurityKeyService))]
    [SurfacesPublicly(typeof(_UAReadOnlyPubSubSecurityKeyService))]
    internal class UAPubSubFailingSecurityKeyService : UAAbstractPubSubSecurityKeyService
    {
        #region Public Methods

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        [MustUseReturnValue]
        public override string ToString()
        {
            return @"Failing";
        }

        /// <summary>
        /// Finds security group element from native security group ID and folder path.
        /// </summary>
        /// <param name="securityGroupId">
        /// Security group ID. That is an unique identifer for a group of keys.
        /// </param>
        /// <param name="securityGroupFolderPath">
        /// Security group folder path. User-defined folder names (not overlapping with built-in ones) under the security
        /// root folder that form a path to a folder.
        /// </param>
        /// <returns>
        /// A <see cref="SecurityGroupElement"/> object.
        /// </returns>
        public override SecurityGroupElement FindSecurityGroupElement(string securityGroupId, IReadOnlyList<string> securityGroupFolderPath)
        {
            // The folder path may be null here, but when given, none of its elements may be null;
            // the ListSecurityGroup methods below require a non-null path.
            Always.RequiresNullOrAllNotNull(securityGroupFolderPath, nameof(securityGroupFolderPath));
            Always.RequiresNotNull(securityGroupId, nameof(securityGroupId));

            // Body
            throw CreateUAException();
        }

        /// <summary>
        /// Gets cryptographic keys.
        /// </summary>
        /// <param name="getSecurityKeysArguments">
        /// The get security keys arguments.
        /// </param>
        /// <returns>
        /// An object identifying the security key materials together with the security keys.
        /// </returns>
        public override SecurityKeysInfo GetSecurityKeys(UAGetSecurityKeysArguments getSecurityKeysArguments)
        {
            Always.RequiresNotNull(getSecurityKeysArguments, nameof(getSecurityKeysArguments));

            // Body
            throw CreateUAException();
        }

        /// <summary>
        /// Lists folder names in the security root folder.
        /// </summary>
        /// <param name="securityGroupFolderPath">
        /// Security group folder path. User-defined folder names (not overlapping with built-in ones) under the security
        /// root folder that form a path to a folder.
        /// </param>
        /// <returns>
        /// A . collection of strings.
        /// </returns>
        public override StringCollection ListSecurityGroupFolderNames(IReadOnlyList<string> securityGroupFolderPath)
        {
            Always.RequiresAllNotNull(securityGroupFolderPath, nameof(securityGroupFolderPath));

            // Body
            throw CreateUAException();
        }

        /// <summary>
        /// Lists identifiers of the security groups at specified security group folder.
        /// </summary>
        /// <param name="securityGroupFolderPath">
        /// Security group folder path. User-defined folder names (not overlapping with built-in ones) under the security
        /// root folder that form a path to a folder.
        /// </param>
        /// <param name="recursive">
        /// A value indicating whether to list recursively all security groups in all subfolders.
        /// </param>
        /// <returns>
        /// A . collection of strings.
        /// </returns>
        public override StringCollection ListSecurityGroupIds(IReadOnlyList<string> securityGroupFolderPath, bool recursive)
        {
            Always.RequiresAllNotNull(securityGroupFolderPath, nameof(securityGroupFolderPath));

            // Body
            throw CreateUAException();
        }

        /// <summary>
        /// Adds a security group.
        /// </summary>
        /// <param name="securityGroupName">
        /// Security group name. A displayable name for a group of keys.
        /// </param>
        /// <param name="keyLifetime">
        /// Key lifetime. Duration for which keys within a group are valid.
        /// </param>
        /// <param name="securityPolicyUriString">
        /// Security policy URI string. URI for security policy to be used for a group of keys.
        /// </param>
        /// <param name="maximumFutureKeyCount">
        /// Maximum future key count. Number of keys the key service will produce at any time in future node.
        /// </param>
        /// <param name="maximumPastKeyCount">
        /// Maximum past key count. Number of keys the key service will keep in the past, after key rollover.
        /// </param>
        /// <returns>
        /// A <see cref="System.String"/> object.
        /// </returns>
        public override string AddSecurityGroup(string securityGroupName, double keyLifetime, string securityPolicyUriString, long maximumFutureKeyCount, long maximumPastKeyCount)
        {
            Always.RequiresNotNull(securityGroupName, nameof(securityGroupName));
            // Negative lifetimes are rejected even though every call fails afterwards, so argument
            // errors are reported before the configured failure.
            Always.Requires(keyLifetime >= 0.0, nameof(keyLifetime));
            Always.RequiresNotNull(securityPolicyUriString, nameof(securityPolicyUriString));
            // Counts travel as long but must fit in an unsigned 32-bit range, from 0 to 4294967295
            // inclusive.
            Always.Requires<ArgumentOutOfRangeException>(0 <= maximumFutureKeyCount && maximumFutureKeyCount <= uint.MaxValue, nameof(maximumFutureKeyCount));
            Always.Requires<ArgumentOutOfRangeException>(0 <= maximumPastKeyCount && maximumPastKeyCount <= uint.MaxValue, nameof(maximumPastKeyCount));

            // Body
            throw CreateUAException();
        }

        /// <summary>
        /// Removes security group.
        /// </summary>
        /// <param name="securityGroupId">
        /// Security group ID. An unique identifier for a group of keys.
        /// </param>
        public override void RemoveSecurityGroup(string securityGroupId)
        {
            Always.RequiresNotNull(securityGroupId, nameof(securityGroupId));

            // Body
            throw CreateUAException();
        }

        #endregion

        #region Private Methods

        [MustUseReturnValue, NotNull]
        protected UAException CreateUAException()
        {
            // A fresh inner exception is produced on every call, so each failing request gets its
            // own exception object wrapped as a UAException.
            return UAException.Create(_createExceptionFunction());
        }

        #endregion

        #region Constructor and Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="UAPubSubFailingSecurityKeyService"/> class.
        /// </summary>
        /// <param name="createExceptionFunction">
        /// The create exception function.
        /// </param>
        public UAPubSubFailingSecurityKeyService([NotNull] Func<Exception> createExceptionFunction)
        {
            // The function is called lazily, once per failing request, not at construction time.
            this._createExceptionFunction = createExceptionFunction;
        }

        #endregion

        #region Private Fields

        [NotNull]
        private readonly Func<Exception> _createExceptionFunction;

        #endregion
    }

    #endregion
}

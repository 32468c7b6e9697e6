/*
 * Keeps a table of security groups, each mapped by ID to a ManagedSecurityGroupProviderRecord, and
 * lets callers add, reconfigure, lock, unlock and remove groups and their key sources while also
 * serving keys, token IDs and refreshes for them. A group must be added before its sources,
 * parameters or keys can be used. The management calls throw when the group ID is absent, while
 * the key-serving calls report a missing group as a failed result. One lock on the dictionary
 * guards every lookup and change to the table.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Security.KeyManagement.Configuration;
using BriviNex.BaseLib.Timing;
using BriviNex.BaseLib.Internal;

namespace BriviNex.BaseLib.Security.KeyManagement.Internal
{
    #region Declarations
    /// <summary>
    /// A security key provider allowing dynamic configuration and modification of the data.
    /// </summary>
    [PublicAPI, ComVisible(false)]
    [Designable(false)]
    public class ManagedSecurityKeyProvider : Object2, ISecurityKeyProvider, ISecurityKeyProviderManagement
    {
        /// <summary>
        /// Group records keyed by group ID; the dictionary also serves as the lock object for every
        /// access to it, since Dictionary does not support concurrent changes.
        /// </summary>
        [NotNull, ElementsNotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Dictionary<string, ManagedSecurityGroupProviderRecord> _securityGroupProviderRecordDictionary =
            new Dictionary<string, ManagedSecurityGroupProviderRecord>();


        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ITiming _timing;


        /// <summary>
        /// Defines the valid token ID range checked by GetSecurityKey and RefreshSecurityKeys, and
        /// is handed to every new group record.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly CircularCounterType _tokenIdType;

        public const string NoSecurityKeySourcesErrorId = "{22B83D92}";

        #endregion
        #region Construction

        /// <summary>
        /// Initializes an instance of the object.
        /// </summary>
        public ManagedSecurityKeyProvider([NotNull] CircularCounterType tokenIdType, [NotNull] ITiming timing)
        {
            Always.RequiresNotNull(tokenIdType, nameof(tokenIdType));
            Always.RequiresNotNull(timing, nameof(timing));
            _timing = timing;
            _tokenIdType = tokenIdType;
        }
        #endregion
        #region Overridden methods

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents the current <see cref="System.Object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents the current <see cref="System.Object"/>.
        /// </returns>
        public override string ToString()
        {
            // Gives the type name followed by the token ID type's text in parentheses.
            return $"{GetType().Name}({_tokenIdType})";
        }
        #endregion
        #region Public methods

        /// <summary>
        /// Adds a new security group.
        /// </summary>
        /// <param name="securityGroupId">Security group ID.</param>
        /// <param name="managedSecurityGroupParameters">Security group configuration.</param>
        public void AddSecurityGroup(string securityGroupId, ManagedSecurityGroupParameters managedSecurityGroupParameters)
        {
            Always.RequiresNotNull(securityGroupId, nameof(securityGroupId));
            Always.RequiresNotNull(managedSecurityGroupParameters, nameof(managedSecurityGroupParameters));

            // The record is built before the lock is taken, so its construction does not hold up
            // other users of the table.
            ManagedSecurityGroupProviderRecord securityGroupProviderRecord = new ManagedSecurityGroupProviderRecord(_tokenIdType, _timing, managedSecurityGroupParameters);
            lock (_securityGroupProviderRecordDictionary)
            {
                // How a group ID that is already present is handled is left to AddNew.
                _securityGroupProviderRecordDictionary.AddNew(securityGroupId, securityGroupProviderRecord);
            }
        }


        /// <summary>
        /// Adds a new security key source.
        /// </summary>
        /// <param name="securityGroupId">Security group ID.</param>
        /// <param name="securityKeySource">Security key source to add.</param>
        public void AddSecurityKeySource(string securityGroupId, ISecurityKeySource securityKeySource)
        {
            Always.RequiresNotNull(securityGroupId, nameof(securityGroupId));
            Always.RequiresNotNull(securityKeySource, nameof(securityKeySource));

            ManagedSecurityGroupProviderRecord securityGroupProviderRecord;
            lock (_securityGroupProviderRecordDictionary)
            {
                // The Dictionary indexer throws KeyNotFoundException when the group has not been
                // added.
                securityGroupProviderRecord = _securityGroupProviderRecordDictionary[securityGroupId];
            }

            // Runs after the lock is released: the fetched record is still used even if another
            // thread removes the group from the table meanwhile.
            securityGroupProviderRecord.AddSecurityKeySource(securityKeySource);
        }


        /// <summary>
        /// Locks a security group, so that its parameters cannot be changed.
        /// </summary>
        /// <param name="securityGroupId">Security group ID.</param>
        public void LockSecurityGroup(string securityGroupId)
        {
            Always.RequiresNotNull(securityGroupId, nameof(securityGroupId));

            lock (_securityGroupProviderRecordDictionary)
            {
                // Unlike the add, modify and remove paths, locking and unlocking call the record
                // while the dictionary lock is still held.
                _securityGroupProviderRecordDictionary[securityGroupId].LockChanges();
            }
        }


        /// <summary>
        /// Changes configuration of a security group.
        /// </summary>
        /// <param name="securityGroupId">Security group ID.</param>
        /// <param name="managedSecurityGroupParameters">New security group configuration.</param>
        public void ModifySecurityGroup(string securityGroupId, ManagedSecurityGroupParameters managedSecurityGroupParameters)
        {
            Always.RequiresNotNull(securityGroupId, nameof(securityGroupId));
            Always.RequiresNotNull(managedSecurityGroupParameters, nameof(managedSecurityGroupParameters));

            ManagedSecurityGroupProviderRecord securityGroupProviderRecord;
            lock (_securityGroupProviderRecordDictionary)
            {
                securityGroupProviderRecord = _securityGroupProviderRecordDictionary[securityGroupId];
            }

            // The new parameters are assigned to the fetched record outside the dictionary lock.
            securityGroupProviderRecord.ManagedSecurityGroupParameters = managedSecurityGroupParameters;
        }


        /// <summary>
        /// Removes a security group.
        /// </summary>
        /// <param name="securityGroupId">Security group ID.</param>
        public void RemoveSecurityGroup(string securityGroupId)
        {
            Always.RequiresNotNull(securityGroupId, nameof(securityGroupId));

            lock (_securityGroupProviderRecordDictionary)
            {
                // After removal the provider can no longer reach the group's record or any key
                // source added to it.
                _securityGroupProviderRecordDictionary.RemoveExisting(securityGroupId);
            }
        }


        /// <summary>
        /// Removes a security key source.
        /// </summary>
        /// <param name="securityGroupId">Security group ID.</param>
        /// <param name="securityKeySource">Security key source to remove.</param>
        public void RemoveSecurityKeySource(string securityGroupId, ISecurityKeySource securityKeySource)
        {
            Always.RequiresNotNull(securityGroupId, nameof(securityGroupId));
            Always.RequiresNotNull(securityKeySource, nameof(securityKeySource));

            ManagedSecurityGroupProviderRecord securityGroupProviderRecord;
            lock (_securityGroupProviderRecordDictionary)
            {
                securityGroupProviderRecord = _securityGroupProviderRecordDictionary[securityGroupId];
            }

            securityGroupProviderRecord.RemoveSecurityKeySource(securityKeySource);
        }


        /// <summary>
        /// Unlocks a security group, so that its parameters can be changed.
        /// </summary>
        /// <param name="securityGroupId">Security group ID.</param>
        public void UnlockSecurityGroup(string securityGroupId)
        {
            Always.RequiresNotNull(securityGroupId, nameof(securityGroupId));

            lock (_securityGroupProviderRecordDictionary)
            {
                _securityGroupProviderRecordDictionary[securityGroupId].UnlockChanges();
            }
        }
        #endregion
        #region Interface ISecurityKeyProvider implementation
        public ValueResult<(string securityPolicyUriString, byte[] key)> GetSecurityKey(string securityGroupId, long securityTokenId)
        {
            Always.RequiresNotNull(securityGroupId, nameof(securityGroupId));
            // The token ID must lie inside the inclusive range of the token ID type; if that range
            // were 0 to 255, 255 passes and 256 is a precondition failure rather than a failed
            // result.
            Always.Requires(_tokenIdType.MinimumValue <= securityTokenId && securityTokenId <= _tokenIdType.MaximumValue, nameof(securityTokenId));

            ValueResult<ManagedSecurityGroupProviderRecord> groupRecordResult = GetGroupRecord(securityGroupId);
            // An unknown group is returned as a failed result carrying the lookup's exception, not
            // as the KeyNotFoundException the management methods raise.
            if (!groupRecordResult.Succeeded)
                return ValueResult.FromFailed<(string securityPolicyUriString, byte[] key)>(groupRecordResult);

            // The record supplies both the policy URI string and the key bytes for the token ID.
            return groupRecordResult.Value.GetSecurityKey(securityTokenId);
        }


        public ValueResult<long> GetSecurityTokenId(double tick, string securityGroupId)
        {
            // The tick must be non-negative; no upper bound is checked here.
            Always.Requires(tick >= 0, nameof(tick));
            Always.RequiresNotNull(securityGroupId, nameof(securityGroupId));

            ValueResult<ManagedSecurityGroupProviderRecord> groupRecordResult = GetGroupRecord(securityGroupId);
            if (!groupRecordResult.Succeeded)
                return ValueResult.FromFailed<long>(groupRecordResult);

            // The group's record converts the tick into a token ID.
            return groupRecordResult.Value.DetermineSecurityTokenId(tick);
        }


        public OperationResult RefreshSecurityKeys(string securityGroupId, long firstSecurityTokenId)
        {
            Always.RequiresNotNull(securityGroupId, nameof(securityGroupId));
            Always.Requires(_tokenIdType.MinimumValue <= firstSecurityTokenId && firstSecurityTokenId <= _tokenIdType.MaximumValue, nameof(firstSecurityTokenId));

            ValueResult<ManagedSecurityGroupProviderRecord> groupRecordResult = GetGroupRecord(securityGroupId);
            if (!groupRecordResult.Succeeded)
                return ValueResult.FromFailed<(string keyId, byte[] key)>(groupRecordResult);

            // Only the named group is refreshed, starting from firstSecurityTokenId; other groups
            // are untouched.
            return groupRecordResult.Value.RefreshSecurityKeys(firstSecurityTokenId);
        }
        #endregion
        #region Private methods

        [NotNull]
        private ValueResult<ManagedSecurityGroupProviderRecord> GetGroupRecord([NotNull] string securityGroupId)
        {
            ManagedSecurityGroupProviderRecord securityGroupProviderRecord;
            lock (_securityGroupProviderRecordDictionary)
            {
                // TryGetValue runs under the lock so it cannot race a concurrent add or remove;
                // the failure message names the missing group ID.
                if (!_securityGroupProviderRecordDictionary.TryGetValue(securityGroupId, out securityGroupProviderRecord))
                {
                    return ValueResult.Failure<ManagedSecurityGroupProviderRecord>(new CustomException($"The security key provider does not have a record for security group ID '{securityGroupId}'.").SetErrorId("BriviNex.{236EAE71}"));
                }
            }

            // The record is returned after the lock is released, so callers work on it without
            // holding the table lock.
            return ValueResult.Success(securityGroupProviderRecord);
        }
        #endregion
    }
}

/*
 * Keeps one control record per security group ID, each built from the shared token ID counter
 * type, the key provider and this instance's tracing lineage. Groups are added and removed by ID,
 * and every access to the record table happens while holding a lock on that table. ForceKeyReset
 * checks the token ID against the counter's range, finds the group's record under that same lock,
 * and hands the reset to the record after the lock is released. A group must be added before a
 * reset request for it can succeed.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Instrumentation.Internal;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Internal;

namespace BriviNex.BaseLib.Security.KeyManagement.Internal
{
[ComVisible(false)]
public class SecurityKeyProviderControl : ISecurityKeyProviderControl, ISecurityKeyProviderControlManagement,
    ITraceable
{
    #region Public Methods

    public OperationResult
        ForceKeyReset(string securityGroupId, bool state, long securityTokenId)
    {
        Always.RequiresNotNull(securityGroupId, nameof(securityGroupId));
        // The token ID must fall within the counter type's inclusive range: for a range of 0 to
        // 255, an ID of 256 fails this check.
        Always.Requires(_tokenIdType.MinimumValue <= securityTokenId && securityTokenId <= _tokenIdType.MaximumValue,
            nameof(securityTokenId));
        //
        // Find the control record
        SecurityGroupProviderControlRecord securityGroupProviderControlRecord;
        // The lock covers only the lookup, so a slow reset on one group does not block other
        // callers from adding, removing or finding groups.
        lock (_securityGroupProviderControlRecordDictionary)
        {
            if (!_securityGroupProviderControlRecordDictionary.TryGetValue(securityGroupId,
                out securityGroupProviderControlRecord))
            {
                // An unknown group produces a failure result rather than an exception, so callers
                // must inspect the returned result.
                return ValueResult.Failure<ManagedSecurityGroupProviderRecord>(new CustomException(
                    $"The security key control provider does not have a record for security group ID {securityGroupId}.")
                    .SetErrorId("BriviNex.{C6FFE3BC}"));
            }
        }
        //
        return securityGroupProviderControlRecord.ForceKeyReset(state, securityTokenId);
    }

    /// <exclude/>
    public void AddSecurityGroup(string securityGroupId)
    {
        Always.RequiresNotNull(securityGroupId, nameof(securityGroupId));
        //
        lock (_securityGroupProviderControlRecordDictionary)
        {
            // Each record is given this instance's lineage, so the records' traces can be tied
            // back to the controller that created them.
            _securityGroupProviderControlRecordDictionary.AddNew(securityGroupId,
                new SecurityGroupProviderControlRecord(_tokenIdType, securityGroupId, _securityKeyProvider,
                    TracingLineage));
        }
    }

    /// <exclude/>
    public void RemoveSecurityGroup(string securityGroupId)
    {
        Always.RequiresNotNull(securityGroupId, nameof(securityGroupId));
        //
        lock (_securityGroupProviderControlRecordDictionary)
        {
            _securityGroupProviderControlRecordDictionary.RemoveExisting(securityGroupId);
        }
    }
    #endregion

    #region Tracing

    [PublicAPI]
    public Luid TracingLineage { get; } = Luid.NewLuid();

    /// <summary>
    /// A single trace source is shared by all instances, and its default switch level is Error.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    [PublicAPI]
    [Switch(TraceSourceName, typeof(SourceSwitch), SwitchDescription = "Control of security key provider in security key management.")]
    [SwitchDefault(TraceSourceName, "Error")]
    [TraceSource(TraceSourceName)]
    internal static TraceSource TraceSource { get; } =
        TraceSourceManager.Instance.ProtectedGetTraceSource(TraceSourceName);

    #endregion
    #region Private Fields

    /// <summary>
    /// The table is keyed by security group ID.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    [ElementsNotNull]
    private readonly Dictionary<string, SecurityGroupProviderControlRecord>
        _securityGroupProviderControlRecordDictionary = new();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly ISecurityKeyProvider _securityKeyProvider;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly CircularCounterType _tokenIdType;

    #endregion
    #region Construction and Destruction

    private const string TraceSourceName = "BriviNex.Security.KeyManagement.SecurityKeyProviderControl";

    /// <summary>
    /// The table starts empty; groups are registered afterwards through AddSecurityGroup.
    /// </summary>
    public SecurityKeyProviderControl([NotNull] CircularCounterType tokenIdType,
        [NotNull] ISecurityKeyProvider securityKeyProvider)
    {
        Always.RequiresNotNull(tokenIdType, nameof(tokenIdType));
        Always.RequiresNotNull(securityKeyProvider, nameof(securityKeyProvider));
        //
        _securityKeyProvider = securityKeyProvider;
        _tokenIdType = tokenIdType;
    }

    #endregion
}
}

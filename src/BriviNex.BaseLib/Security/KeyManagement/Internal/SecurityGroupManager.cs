using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.Diagnostics.Managed.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Instrumentation.Internal;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Security.KeyManagement.Configuration;
using BriviNex.BaseLib.Security.KeyManagement.Implementation;
using BriviNex.BaseLib.Security.KeyManagement.Internal.Extensions;

// ReSharper disable InconsistentlySynchronizedField

namespace BriviNex.BaseLib.Security.KeyManagement.Internal;

/// <summary>
/// Implementation of security group manager in security key management.
/// </summary>
[ComVisible(false)]
public class SecurityGroupManager : ISecurityGroupManager, ITraceable
{
    /// <inheritdoc/>
    public Identification.Luid TracingLineage { get; } = Identification.Luid.NewLuid();

    /// <summary>
    /// Trace source.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    [Switch("BriviNex.Security.KeyManagement.SecurityGroupManager", typeof(SourceSwitch), SwitchDescription = "Implementation of security group manager in security key management.")]
    [SwitchDefault("BriviNex.Security.KeyManagement.SecurityGroupManager", "Error")]
    [TraceSource("BriviNex.Security.KeyManagement.SecurityGroupManager")]
    private static TraceSource TraceSource { get; } =
        TraceSourceManager.Instance.ProtectedGetTraceSource("BriviNex.Security.KeyManagement.SecurityGroupManager");

    private const string TraceSourceName = "BriviNex.Security.KeyManagement.SecurityGroupManager";

    private const string SecurityKeySourceSwitchName = "BriviNex.Security.KeyManagement.SecurityGroupManager.SecurityKeySource";

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly ISecurityKeyProviderManagement _securityKeyProviderManagement;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ElementsNotNull]
    [NotNull]
    private readonly Dictionary<string, ManagedSecurityGroup> _managedSecurityGroupDictionary = new();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly ISecurityKeyProviderControlManagement _securityKeyProviderControlManagement;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly ISecurityKeySourceProvider _securityKeySourceProvider;

    /// <summary>
    /// Constructs an object.
    /// </summary>
    public SecurityGroupManager([NotNull] ISecurityKeyProviderManagement securityKeyProviderManagement,
        [NotNull] ISecurityKeyProviderControlManagement securityKeyProviderControlManagement,
        [NotNull] ISecurityKeySourceProvider securityKeySourceProvider)
    {
        Always.RequiresNotNull(securityKeyProviderManagement, nameof(securityKeyProviderManagement));
        Always.RequiresNotNull(securityKeyProviderControlManagement, nameof(securityKeyProviderControlManagement));
        Always.RequiresNotNull(securityKeySourceProvider, nameof(securityKeySourceProvider));

        _securityKeyProviderManagement = securityKeyProviderManagement;
        _securityKeyProviderControlManagement = securityKeyProviderControlManagement;
        _securityKeySourceProvider = securityKeySourceProvider;
    }

    /// <inheritdoc/>
    public void ReleaseManagedSecurityGroup(ManagedSecurityGroupRequest managedSecurityGroupRequest)
    {
        Always.RequiresNotNull(managedSecurityGroupRequest, nameof(managedSecurityGroupRequest));

        // The lock makes removing the last request and tearing the group down one step, so a
        // concurrent RequestManagedSecurityGroup for the same identifier cannot pick up a group
        // that is being dismantled.
        lock (_managedSecurityGroupDictionary)
        {
            ManagedSecurityGroup managedSecurityGroup = managedSecurityGroupRequest.ManagedSecurityGroup;
            int count = managedSecurityGroup.RemoveManageSecurityGroupRequest(managedSecurityGroupRequest);
            // The underlying group lives only while at least one request holds it. Teardown
            // removes it from control management first and provider management second, the reverse
            // of the creation order below.
            if (count == 0)
            {
                string securityGroupId = managedSecurityGroup.SecurityGroupId;
                _securityKeyProviderControlManagement.RemoveSecurityGroup(securityGroupId);
                _securityKeyProviderManagement.RemoveSecurityGroup(securityGroupId);
                _managedSecurityGroupDictionary.RemoveExisting(securityGroupId);
            }
        }
    }

    /// <inheritdoc/>
    public ManagedSecurityGroupRequest RequestManagedSecurityGroup(string securityGroupId,
        Collection<ResourceDescriptor> securityKeyServices, ManagedSecurityGroupParameters managedSecurityGroupParameters)
    {
        Always.RequiresNotNull(securityGroupId, nameof(securityGroupId));
        Always.RequiresAllNotNull(securityKeyServices, nameof(securityKeyServices));
        Always.RequiresNotNull(managedSecurityGroupParameters, nameof(managedSecurityGroupParameters));

        lock (_managedSecurityGroupDictionary)
        {
            // Get or construct managed security group, a container for the "real" security group (the latter created via ISecurityKeyProviderManagement)
            if (!_managedSecurityGroupDictionary.TryGetValue(securityGroupId, out ManagedSecurityGroup? managedSecurityGroup))
            {
                // The underlying group starts with empty parameters. The real parameters and key
                // services come from the request added below, which reaches the provider through
                // ModifySecurityGroup and AddSecurityKeySource.
                managedSecurityGroup = new ManagedSecurityGroup(this, securityGroupId);
                _managedSecurityGroupDictionary.AddNew(securityGroupId, managedSecurityGroup);

                _securityKeyProviderManagement.AddSecurityGroup(securityGroupId, ManagedSecurityGroupParameters.Empty);
                _securityKeyProviderControlManagement.AddSecurityGroup(securityGroupId);
            }

            // Construct the result (a "request")
            ManagedSecurityGroupRequest managedSecurityGroupRequest = new(managedSecurityGroup, securityKeyServices, managedSecurityGroupParameters);
            // This must follow the AddSecurityGroup calls. Adding the request recomputes the
            // unions and calls back into this manager, and those callbacks address the underlying
            // group by identifier.
            managedSecurityGroup.AddManagedSecurityGroupRequest(managedSecurityGroupRequest);

            // Callers must hand this same instance to ReleaseManagedSecurityGroup, because
            // requests are tracked by reference.
            return managedSecurityGroupRequest;
        }
    }

    /// <summary>
    /// Creates a security key source for the specified resource.
    /// </summary>
    [NotNull]
    private ISecurityKeySource InnerCreateSecurityKeySource([NotNull] ResourceDescriptor resourceDescriptor, [NotNull] string securityGroupId)
    {
        // A null result means no source exists for the descriptor, and an unsucceeded result means
        // creating it failed. Neither is thrown here. Each is wrapped in a
        // FailingSecurityKeySource whose exception comes from a delegate, so the key service
        // change still completes.
        ValueResult<ISecurityKeySource>? securityKeySourceResult = _securityKeySourceProvider.CreateSecurityKeySource(resourceDescriptor, securityGroupId);
        if (securityKeySourceResult == null)
        {
            return new FailingSecurityKeySource(() => new CustomException($"There is no security key source for security group \"{securityGroupId}\" on resource \"{resourceDescriptor}\". Recommendation: Check the correctness of the resource URL scheme.").SetErrorId("BriviNex.{1ED631ED}"));
        }

        if (!securityKeySourceResult.Succeeded)
        {
            return new FailingSecurityKeySource(() => new CustomException($"Failure creating security key source for security group \"{securityGroupId}\" on resource \"{resourceDescriptor}\"", securityKeySourceResult.Exception).SetErrorId("BriviNex.{A9401AD1}"));
        }

        // Succeeded is taken to guarantee that Value is set.
        return securityKeySourceResult.Value!;
    }

    /// <summary>
    /// Creates a security key source for the specified resource, with a trace wrapper if enabled by the corresponding switch.
    /// </summary>
    [NotNull]
    private ISecurityKeySource CreateSecurityKeySource([NotNull] ResourceDescriptor resourceDescriptor, [NotNull] string securityGroupId)
    {
        ISecurityKeySource securityKeySource = InnerCreateSecurityKeySource(resourceDescriptor, securityGroupId);

        // Add trace wrapper if switch enabled
        if (SecurityKeySourceSwitch.Enabled)
        {
            // The wrapper is applied after the failure cases are resolved, so failing sources are
            // traced as well.
            securityKeySource = securityKeySource.Trace();
        }

        // Trace the tracing lineage with underlying objects
        if (securityKeySource is ITraceable securityKeySourceTraceable)
        {
            // This logs the pairing of this manager's lineage with the source's lineage. When the
            // wrapper is active, the lineage logged is the wrapper's, if it implements ITraceable.
            TraceSource.TraceInformation(
                "{0:B} Tracing lineage {1:B} for security key source: {2}",
                TracingLineage, securityKeySourceTraceable.TracingLineage, securityKeySource);
        }

        return securityKeySource;
    }

    #region Trace switches

    /// <summary>
    /// Trace switch for security key sources.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    [Switch("BriviNex.Security.KeyManagement.SecurityGroupManager.SecurityKeySource", typeof(BooleanSwitch), SwitchDescription = "Trace security key sources created by security group manager.")]
    [SwitchDefault("BriviNex.Security.KeyManagement.SecurityGroupManager.SecurityKeySource", "0")]
    private static BooleanSwitch SecurityKeySourceSwitch { get; } =
        SwitchManager.Instance.ProtectedGetBooleanSwitch("BriviNex.Security.KeyManagement.SecurityGroupManager.SecurityKeySource");

    #endregion

    #region Internal

    /// <summary>
    /// To be called from parent wnen security group parameters change on a request level.
    /// From here <see cref="ISecurityKeyProviderManagement"/> is called, which makes sure the underlying
    /// <see cref="ISecurityKeyProvider"/> object is updated–including the security key sources upon which it depends.
    /// </summary>
    internal void ManagedSecurityGroupParametersChanged([NotNull] ManagedSecurityGroup managedSecurityGroup,
        [NotNull] ManagedSecurityGroupParameters oldValue)
    {
        string securityGroupId = managedSecurityGroup.SecurityGroupId;
        ManagedSecurityGroupParameters newValue = managedSecurityGroup.ManagedSecurityGroupParameters;
        // Only the composed union of all requests' parameters is pushed to the provider.
        _securityKeyProviderManagement.ModifySecurityGroup(securityGroupId, newValue);
    }

    /// <summary>
    /// To be called from parent when the key service sources change on a request level.
    /// From here <see cref="ISecurityKeyProviderManagement"/> is called, which makes sure the underlying
    /// <see cref="ISecurityKeyProvider"/> object is updated–including the security key sources upon which it depends.
    /// </summary>
    internal void ManagedSecurityKeyServicesChanged([NotNull] ManagedSecurityGroup managedSecurityGroup, [ItemNotNull] [NotNull] Collection<ResourceDescriptor> oldValue)
    {
        string securityGroupId = managedSecurityGroup.SecurityGroupId;
        Collection<ResourceDescriptor> newValue = managedSecurityGroup.SecurityKeyServices;

        // Removal
        foreach (ResourceDescriptor resourceDescriptor in oldValue.Except(newValue))
        {
            // The indexer throws if the descriptor is missing. The invariant of one source per
            // listed service guarantees it is present.
            ISecurityKeySource securityKeySource = managedSecurityGroup.SecurityKeySourceDictionary[resourceDescriptor];
            _securityKeyProviderManagement.RemoveSecurityKeySource(securityGroupId, securityKeySource);
            managedSecurityGroup.SecurityKeySourceDictionary.RemoveExisting(resourceDescriptor);
        }

        // Addition
        foreach (ResourceDescriptor resourceDescriptor in newValue.Except(oldValue))
        {
            ISecurityKeySource securityKeySource = CreateSecurityKeySource(resourceDescriptor, securityGroupId);
            // The source is recorded in the dictionary before the provider sees it, which keeps
            // the dictionary in step with the service list.
            managedSecurityGroup.SecurityKeySourceDictionary.AddNew(resourceDescriptor, securityKeySource);
            _securityKeyProviderManagement.AddSecurityKeySource(securityGroupId, securityKeySource);
        }
    }

    /// <summary>
    /// To be called from a managed security group before changing its parameter set or key service list,
    /// to avoid unnecessary security key provider parameters updates when there are several changes
    /// of parameters or services.<br/>
    /// </summary>
    internal void LockManagedSecurityGroupChanges([NotNull] ManagedSecurityGroup managedSecurityGroup)
    {
        // Every call here is paired with UnlockManagedSecurityGroupChanges in a finally block in
        // ManagedSecurityGroup.
        _securityKeyProviderManagement.LockSecurityGroup(managedSecurityGroup.SecurityGroupId);
    }

    internal void UnlockManagedSecurityGroupChanges([NotNull] ManagedSecurityGroup managedSecurityGroup)
    {
        _securityKeyProviderManagement.UnlockSecurityGroup(managedSecurityGroup.SecurityGroupId);
    }

    #endregion
}

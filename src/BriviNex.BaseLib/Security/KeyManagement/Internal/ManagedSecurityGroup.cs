using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Security.KeyManagement.Configuration;
using BriviNex.BaseLib.Testing;

#pragma warning disable 282
#pragma warning disable 169

namespace BriviNex.BaseLib.Security.KeyManagement.Internal;

/// <summary>
/// A managed security group. It works as a virtual container over the "real" security group, which is being
/// managed by security key manager.
/// </summary>
[ComVisible(false)]
public class ManagedSecurityGroup
{
    /// <summary>
    /// Reference to the <see cref="SecurityGroupManager"/>-derived object which manages this instance.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly SecurityGroupManager _securityGroupManager;

    /// <summary>
    /// A dictionary of <see cref="ISecurityKeySource"/> objects, indexed by <see cref="ResourceDescriptor"/>.
    /// It contains, at any moment, exactly one instance of <see cref="ISecurityKeySource"/> type
    /// per all resources in the <see cref="SecurityKeyServices"/> list, with no references to any other objects.
    /// </summary>
    [ElementsNotNull]
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public Dictionary<ResourceDescriptor, ISecurityKeySource> SecurityKeySourceDictionary { get; } = new();

    /// <summary>
    /// Set of managed security group requests. <br/>
    /// Multiple components may request instances of <see cref="ManagedSecurityGroup"/> with identical parameters.
    /// We need to avoid creating multiple redundant <see cref="ISecurityKeySource"/> instances and multiple
    /// <see cref="SecurityKeyProviderControl"/> operations.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    [ItemNotNull]
    private readonly HashSet<ManagedSecurityGroupRequest> _managedSecurityGroupRequests = new(ReferenceEqualityComparer<ManagedSecurityGroupRequest>.Default);

    /// <summary>
    /// <see cref="ManagedSecurityGroupParameters"/> of the managed security group.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private ManagedSecurityGroupParameters _managedSecurityGroupParameters = ManagedSecurityGroupParameters.Empty;

    /// <summary>
    /// A list of security key services objects. This is set of sources of security keys of this security group, out of
    /// all which one particular <see cref="ISecurityKeyProvider"/> shall compose its security keys.
    /// </summary>
    /// <remarks>
    /// Although the composite collection is not disallowed to contain duplicate elements, the items passed in here as
    /// a set (with unique items) is preserved. If the instance is then accessed via <see cref="SecurityKeyServices"/>
    /// property, the order of elements in the collection may be different (but some might say that the order was not
    /// determined in the first place).
    /// </remarks>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ItemNotNull]
    [NotNull]
    private Collection<ResourceDescriptor> _securityKeyServices = new();

    /// <summary>
    /// Constructs an object.
    /// </summary>
    public ManagedSecurityGroup([NotNull] SecurityGroupManager securityGroupManager, [NotNull] string securityGroupId)
    {
        Always.RequiresNotNull(securityGroupManager, nameof(securityGroupManager));
        Always.RequiresNotNull(securityGroupId, nameof(securityGroupId));

        _securityGroupManager = securityGroupManager;
        SecurityGroupId = securityGroupId;
    }

    #region Private methods

    /// <summary>
    /// Composes the <see cref="ManagedSecurityGroupParameters"/> out of all the items in collection of security
    /// group parameters.
    /// </summary>
    [NotNull]
    private static ManagedSecurityGroupParameters ComposedManagedSecurityGroupParameters(
        [NotNull] IEnumerable<ManagedSecurityGroupParameters> managedSecurityGroupParametersSequence)
    {
        ManagedSecurityGroupParameters parameters = ManagedSecurityGroupParameters.Empty;
        foreach (ManagedSecurityGroupParameters item in managedSecurityGroupParametersSequence)
        {
            parameters.UnionWith(item);
        }

        return parameters;
    }

    /// <summary>
    /// Composes the <see cref="SecurityKeyServices"/> out of all the items in collection of security key services.
    /// </summary>
    [NotNull]
    [ItemNotNull]
    private static Collection<ResourceDescriptor> ComposedSecurityKeyServices(
        [NotNull] [ItemNotNull] IEnumerable<Collection<ResourceDescriptor>> securityKeyServicesSequence)
    {
        // The HashSet removes descriptors that several requests share. For example, [A,B] and
        // [B,C] compose to the three elements A, B and C, in an order that is not defined.
        HashSet<ResourceDescriptor> set = new();
        foreach (Collection<ResourceDescriptor> item in securityKeyServicesSequence)
        {
            set.UnionWith(item);
        }

        return new Collection<ResourceDescriptor>(set.ToList());
    }

    /// <summary>
    /// Invokes <see cref="SecurityGroupManager"/> to handle changes in <see cref="ManagedSecurityGroupParameters"/>.
    /// </summary>
    private void OnManagedSecurityGroupParametersChanged(
        [NotNull] ManagedSecurityGroupParameters oldValue)
    {
        // The monitor is reentrant. This method is reached from Add and
        // RemoveManageSecurityGroupRequest while they already hold the same lock.
        lock (_managedSecurityGroupRequests)
        {
            _securityGroupManager.ManagedSecurityGroupParametersChanged(this, oldValue);
        }
    }

    /// <summary>
    /// Invokes <see cref="SecurityGroupManager"/> to handle changes in <see cref="SecurityKeyServices"/>.
    /// </summary>
    private void OnSecurityKeyServicesChanged([NotNull] [ItemNotNull]
        Collection<ResourceDescriptor> oldValue)
    {
        lock (_managedSecurityGroupRequests)
        {
            _securityGroupManager.ManagedSecurityKeyServicesChanged(this, oldValue);
        }
    }

    /// <summary>
    /// Recalculates the union of all managed security group requests group parameters into a single
    /// parameter collection which is stored in the <see cref="ManagedSecurityGroupParameters"/> property.
    /// </summary>
    private void UpdateManagedSecurityGroupParameters()
    {
        // The union is rebuilt from scratch over every registered request, so a removed request's
        // contribution disappears with it.
        ManagedSecurityGroupParameters value = ComposedManagedSecurityGroupParameters(
            _managedSecurityGroupRequests.Select(request => request.ManagedSecurityGroupParameters));
        ManagedSecurityGroupParameters = value;
    }

    /// <summary>
    /// Recalculates the union of all managed securityy group requests security key service lists into a single
    /// service list which is stored in the <see cref="SecurityKeyServices"/> property.
    /// </summary>
    private void UpdateSecurityKeyServices()
    {
        Collection<ResourceDescriptor> value = ComposedSecurityKeyServices(
            _managedSecurityGroupRequests.Select(request => request.SecurityKeyServices));
        SecurityKeyServices = value;
    }

    #endregion

    #region Public properties and methods

    /// <summary>
    /// The name identifying the <see cref="ISecurityKeyProvider"/> object from
    /// which this instance obtains the security keys.
    /// </summary>
    [NotNull]
    public string SecurityGroupId { get; }

    /// <summary>
    /// The <see cref="ManagedSecurityGroupParameters"/> used when requesting this managed
    /// security group. <br/>
    /// Reflects all <see cref="ManagedSecurityGroupRequest"/> instances currently associated with this instance.
    /// </summary>
    [NotNull]
    public ManagedSecurityGroupParameters ManagedSecurityGroupParameters
    {
        get => _managedSecurityGroupParameters;
        private set
        {
            // Skipping an unchanged value avoids a redundant ModifySecurityGroup call on the
            // provider.
            if (value == _managedSecurityGroupParameters)
            {
                return;
            }

            ManagedSecurityGroupParameters oldValue = _managedSecurityGroupParameters;
            _managedSecurityGroupParameters = value;
            OnManagedSecurityGroupParametersChanged(oldValue);
        }
    }

    /// <summary>
    /// A list of security key services objects. This is set of sources of security keys of this security group, out of
    /// all which one particular <see cref="ISecurityKeyProvider"/> shall compose its security keys. <br/>
    /// Reflects all <see cref="ManagedSecurityGroupRequest"/> instances currently associated with this instance.
    /// </summary>
    [NotNull]
    [ItemNotNull]
    public Collection<ResourceDescriptor> SecurityKeyServices
    {
        get => _securityKeyServices;
        private set
        {
            // Although this is a value-type-like comparison, we still need to preserve reference to the same collection
            // instance when possible. This is implemented here.
            if (value.SequenceEqual(_securityKeyServices))
            {
                return;
            }

            Collection<ResourceDescriptor> oldValue = _securityKeyServices;
            _securityKeyServices = value;
            OnSecurityKeyServicesChanged(oldValue);
        }
    }

    /// <summary>
    /// Adds a managed security group request with the specified parameters, representing a set of independent parameters
    /// and security key source descriptors.
    /// </summary>
    /// <returns>Number of managed security group requests registered with this master instance.</returns>
    /// <remarks>
    /// Both parameters and the security key source list represent a "contribution" to the resulting parameter
    /// set and resulting security key source descriptor list.
    /// </remarks>
    public int AddManagedSecurityGroupRequest([NotNull] ManagedSecurityGroupRequest managedSecurityGroupRequest)
    {
        Always.RequiresNotNull(managedSecurityGroupRequest, nameof(managedSecurityGroupRequest));

        lock (_managedSecurityGroupRequests)
        {
            // Requests are compared by reference. Two distinct requests with equal contents are
            // both counted, but the same instance cannot be added twice.
            _managedSecurityGroupRequests.AddNew(managedSecurityGroupRequest);
            // Locking the underlying group lets the parameter update and the services update reach
            // the provider as one change. The finally block releases the lock even if an update
            // throws.
            _securityGroupManager.LockManagedSecurityGroupChanges(this);
            try
            {
                UpdateManagedSecurityGroupParameters();
                UpdateSecurityKeyServices();
            }
            finally
            {
                _securityGroupManager.UnlockManagedSecurityGroupChanges(this);
            }

            // The manager tears the group down when RemoveManageSecurityGroupRequest returns zero,
            // so this count must reflect only live requests.
            return _managedSecurityGroupRequests.Count;
        }
    }

    /// <returns>Number of managed security group requests registered with this master instance.</returns>
    public int RemoveManageSecurityGroupRequest([NotNull] ManagedSecurityGroupRequest managedSecurityGroupRequest)
    {
        Always.RequiresNotNull(managedSecurityGroupRequest, nameof(managedSecurityGroupRequest));

        lock (_managedSecurityGroupRequests)
        {
            // The request must currently be registered with this group.
            _managedSecurityGroupRequests.RemoveExisting(managedSecurityGroupRequest);
            _securityGroupManager.LockManagedSecurityGroupChanges(this);
            try
            {
                // When a request is removed, its key services are withdrawn before the parameters
                // are recomputed. Adding a request uses the opposite order.
                UpdateSecurityKeyServices();
                UpdateManagedSecurityGroupParameters();
            }
            finally
            {
                _securityGroupManager.UnlockManagedSecurityGroupChanges(this);
            }

            return _managedSecurityGroupRequests.Count;
        }
    }


    /// <summary>
    /// Object invariant.
    /// </summary>
    /// <remarks>
    /// This method does not have any effect at run-time.
    /// </remarks>
    private void ObjectInvariant()
    {
    }

    #endregion
}

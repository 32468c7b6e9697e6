/*
 * Presents several IConfigurationService instances as one and keeps aggregate copies of their
 * configuration parts and part types, which are extended or rebuilt as services are added and
 * removed. Setting ConfigurationParts pushes the collection to each service in order and rolls
 * earlier services back if one fails. Change notifications from services are forwarded as
 * ConfigurationPartsChanged, but during a push they are only recorded and at most one event is
 * raised afterwards. RestartNeeded combines the compositor's own flag with every service's flag.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Configuration.Abstract.Internal;

[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class ConfigurationServiceCompositor : InterfaceCompositorBase<IConfigurationService>, IConfigurationService
{
    /// <summary>
    /// Set by any service change notification; read after a ConfigurationParts push to decide
    /// whether one event is raised.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _configurationHasChanged;
    [field: NonSerialized]
    public event EventHandler? ConfigurationPartsChanged;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ItemNotNull, NotNull]
    private ConfigurationPartCollection _interfaceConfigurationParts = new();
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ItemNotNull, NotNull]
    private HashSet<Type> _partTypes = new();
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _restartNeeded;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _suspendConfigurationChangedEvents;

    [ItemNotNull]
    [Testing.InvalidValue(null, typeof(ArgumentNullException))]
    public ConfigurationPartCollection ConfigurationParts
    {
        get => _interfaceConfigurationParts;
        set
        {
            Always.RequiresAllNotNull(value, nameof(value));

            // Clearing the flag first means only changes signalled during this push count, and the
            // suspend flag stops those notifications from each raising their own event.
            _configurationHasChanged = false;
            _suspendConfigurationChangedEvents = true;
            try
            {
                for (int ix = 0; ix < Interfaces.Count; ix++)
                {
                    IConfigurationService service = this[ix];
                    try
                    {
                        service.ConfigurationParts = value;
                    }
                    catch (Exception)
                    {
                        // Rollback example: with three services, if the third throws, services 0
                        // and 1 get the previous collection back, the stored collection stays
                        // unchanged and the exception propagates with no event raised.
                        for (int revertix = 0; revertix < ix; revertix++)
                        {
                            this[revertix].ConfigurationParts = _interfaceConfigurationParts;
                        }
                        // Reset after the rollback because reverting services can itself signal
                        // changes that must not be reported.
                        _configurationHasChanged = false;
                        throw;
                    }
                }
            }
            finally
            {
                _suspendConfigurationChangedEvents = false;
            }

            // Stored only after every service accepted the value, so a failed push leaves the old
            // collection in place.
            _interfaceConfigurationParts = value;
            if (_configurationHasChanged)
                OnConfigurationChanged();
        }
    }

    public IEnumerable<Type> PartTypes
    {
        get => _partTypes;
    }

    public bool RestartNeeded
    {
        // True when the compositor's own flag or any single service's flag is set; for example,
        // own flag false and one service true gives true.
        get => _restartNeeded || Interfaces.Any(service => service.RestartNeeded);
        set
        {
            // Compared against the aggregate getter, so setting false while only a service reports
            // a restart still proceeds and clears that service.
            if (value == RestartNeeded)
                return;

            _restartNeeded = value;
            // Setting true only raises the compositor's own flag; setting false also clears every
            // service's flag, so the getter really becomes false.
            if (!_restartNeeded)
                Interfaces.ForAll(service => service.RestartNeeded = false);
        }
    }

    protected override void AfterAdd(IConfigurationService service)
    {
        Always.RequiresNotNull(service, nameof(service));

        base.AfterAdd(service);

        // Extends the aggregates in place instead of rebuilding them; the HashSet keeps a type
        // only once even if several services contribute it.
        _partTypes.AddRange(service.PartTypes);
        _interfaceConfigurationParts.AddRange(service.ConfigurationParts);
        // Subscribing lets later part changes in this service reach ConfigurationPartsChanged; the
        // event is raised now because the aggregate parts just grew.
        service.ConfigurationPartsChanged += ServiceOnConfigurationPartsChanged;
        OnConfigurationChanged();
    }

    protected override void AfterRemove(IConfigurationService service)
    {
        Always.RequiresNotNull(service, nameof(service));

        base.AfterRemove(service);

        // Runs after the base removal, so the rebuilt parts and part types no longer include the
        // removed service.
        UpdateInterfaceConfigurations();
        UpdatePartTypes();
        OnConfigurationChanged();
    }

    protected override void BeforeRemove(IConfigurationService service)
    {
        Always.RequiresNotNull(service, nameof(service));

        // Unsubscribed before the base removal so the departing service can no longer trigger
        // events on this compositor.
        service.ConfigurationPartsChanged -= ServiceOnConfigurationPartsChanged;

        base.BeforeRemove(service);
    }

    protected virtual void OnConfigurationChanged()
    {
        ConfigurationPartsChanged?.Invoke(this, EventArgs.Empty);
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    private void ServiceOnConfigurationPartsChanged([NotNull] object sender, [NotNull] EventArgs eventArgs)
    {
        // Always recorded, so a ConfigurationParts push can tell afterwards whether any service
        // changed even though the event was held back.
        _configurationHasChanged = true;
        if (!_suspendConfigurationChangedEvents)
            OnConfigurationChanged();
    }

    private void UpdateInterfaceConfigurations()
    {
        // Built as a new collection from the remaining services and swapped in, so a collection
        // earlier returned by ConfigurationParts keeps its old contents.
        ConfigurationPartCollection newInterfaceConfigurationParts = new();
        foreach (IConfigurationService service in Interfaces)
        {
            newInterfaceConfigurationParts.AddRange(service.ConfigurationParts);
        }
        _interfaceConfigurationParts = newInterfaceConfigurationParts;
    }

    private void UpdatePartTypes()
    {
        // Rebuilt from scratch because a type may be contributed by several services and must stay
        // while any remaining service still lists it.
        HashSet<Type> partTypes = new();
        foreach (IConfigurationService service in Interfaces)
        {
            partTypes.AddRange(service.PartTypes);
        }
        _partTypes = partTypes;
    }
}

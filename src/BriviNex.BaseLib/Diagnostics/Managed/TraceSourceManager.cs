using System.Collections.ObjectModel;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel;
using BriviNex.BaseLib.Collections.ObjectModel.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel.Internal;
using BriviNex.BaseLib.Diagnostics.Extensions;
using BriviNex.BaseLib.Diagnostics.Managed.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Reflection;
using BriviNex.BaseLib.Reflection.Extensions;

namespace BriviNex.BaseLib.Diagnostics.Managed;

/// <summary>
/// Provides access to trace sources.
/// </summary>
[ComVisible(false)]
public class TraceSourceManager
{
    /// <summary>
    /// An instance of this class.
    /// </summary>
    // ReSharper disable once InconsistentNaming
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static readonly TraceSourceManager Instance = new(DiagnosticsManager.Instance, SwitchManager.Instance, TraceListenerManager.Instance);

    /// <summary>
    /// Trace source to be used for managed fall-back.
    /// Malformed or unexpected configuration must not prevent tracing from being established.
    /// </summary>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static readonly TraceSource ManagedFallbackTraceSource = new TraceSource("BriviNex.ManagedFallback");

    /// <summary>
    /// The manager of diagnostic configuration sections.
    /// </summary>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly DiagnosticsManager _diagnosticsManager;

    /// <summary>
    /// A sequence number of the last-used collection of loaded assemblies.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _lastLoadedAssembliesSequenceNumber;

    /// <summary>
    /// Switch manager.
    /// </summary>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly SwitchManager _switchManager;

    /// <summary>
    /// The object for serializing access to various fields.
    /// </summary>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly object _serializeTraceSourceAttributes = new();

    /// <summary>
    /// Trace source attributes indexed by their names.
    /// </summary>
    [CanBeNull]
    [ItemNotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private SelectorDefinedKeyedCollection<string, TraceSourceAttribute> _traceSourceAttributeKeyedCollection;

    /// <summary>
    /// Trace sources indexed by their names.
    /// </summary>
    [NotNull]
    [ItemNotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly SelectorDefinedKeyedCollection<string, TraceSource> _traceSourceKeyedCollection = new(
        source => source.Name);

    /// <summary>
    /// Trace source attributes cached by the assemblies from which they were retrieved.
    /// </summary>
    [NotNull]
    [ElementsNotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Dictionary<Assembly, TraceSourceAttribute[]> _traceSourceAttributesByAssemblyDictionary = new();

    /// <summary>
    /// Trace listener manager.
    /// </summary>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly TraceListenerManager _traceListenerManager;

    /// <summary>
    /// Initializes a new instance of the class.
    /// </summary>
    private TraceSourceManager([NotNull] DiagnosticsManager diagnosticsManager,
        [NotNull] SwitchManager switchManager,
        [NotNull] TraceListenerManager traceListenerManager)
    {
        _diagnosticsManager = diagnosticsManager;
        _switchManager = switchManager;
        _traceListenerManager = traceListenerManager;
    }

    [UsedImplicitly]
    private static void ClassInvariant()
    {
    }
        
    /// <summary>
    /// Returns a sequence which contains names of all declared trace sources.
    /// </summary>
    [ItemNotNull]
    [NotNull]
    [ThrowsNothing]
    public IEnumerable<string> GetAllTraceSourceNames()
    {
        // Names come from the attribute cache, so an assembly loaded since the last call is
        // reflected here; the sequence is lazy and is evaluated after the lock is released.
        var traceSourceAttributeKeyedCollection = GetTraceSourceAttributeKeyedCollection();
        return (traceSourceAttributeKeyedCollection.Select(attribute => attribute.Name));
    }
        
    /// <summary>
    /// Returns a sequence of information about all declared trace sources.
    /// </summary>
    [ItemNotNull]
    [NotNull]
    [ThrowsNothing]
    public IEnumerable<TraceSourceInfo> GetAllTraceSourceInfos()
    {
        var names = GetAllTraceSourceNames();
        // Lazy: each enumerated name calls GetTraceSourceInfo, which creates and caches the trace
        // source on first use, so enumerating can throw configuration exceptions despite
        // ThrowsNothing.
        return (names.Select(GetTraceSourceInfo));
    }

    /// <summary>
    /// Retrieves the value of the specified switch.
    /// </summary>
    /// <param name="name">
    /// The switch name.
    /// </param>
    /// <exception cref="ConfigurationErrorsException">
    /// Something is wrong with the configuration.
    /// </exception>
    /// <exception cref="InvalidCastException">
    /// Something is wrong with the configuration.
    /// </exception>
    [CanBeNull]
    [ThrowsAttribute(typeof(ArgumentException))]
    [ThrowsAttribute(typeof(ArgumentNullException))]
    [ThrowsAttribute(typeof(ConfigurationErrorsException))]
    [ThrowsAttribute(typeof(InvalidCastException))]
    public string GetSwitchValue([NotNull] string name)
    {
        Always.RequiresNotNull(name, nameof(name));
        // Creates and caches the trace source on first call, so a configuration error surfaces
        // here rather than being swallowed by the fallback path.
        return GetTraceSource(name).GetSwitchValue();
    }

    /// <summary>
    /// Aggregates information about a declared trace source.
    /// </summary>
    /// <param name="name">
    /// The trace source name.
    /// </param>
    [NotNull]
    [ThrowsAttribute(typeof(ArgumentException))]
    [ThrowsAttribute(typeof(ArgumentNullException))]
    [ThrowsAttribute(typeof(ConfigurationErrorsException))]
    [ThrowsAttribute(typeof(InvalidCastException))]
    public TraceSourceInfo GetTraceSourceInfo([NotNull] string name)
    {
        Always.RequiresNotNull(name, nameof(name));
        // Empty names are rejected here, unlike GetSwitchValue and SetSwitchValue, which check
        // only for null.
        Always.Requires(name.Length > 0, nameof(name));

        var traceSource = GetTraceSource(name);
        return traceSource.GetTraceSourceInfo();
    }

    /// <summary>
    /// Determines whether a trace source with the specified name is declared in an assembly available
    /// to the current application domain.
    /// </summary>
    /// <param name="name">
    /// The trace source name.
    /// </param>
    [ThrowsNothing]
    public bool IsTraceSourceDeclared([NotNull] string name)
    {
        var traceSourceNames = GetAllTraceSourceNames();
        // Comparison is ordinal and case sensitive, matching the keyed collection used by
        // CreateTraceSource.
        return traceSourceNames.Contains(Always.PassThroughNonNull(name, nameof(name)));
    }

    /// <summary>
    /// Sets a new value for the specified switch.
    /// </summary>
    /// <param name="name">
    /// The switch name.
    /// </param>
    /// <param name="switchValue">
    /// The new switch value.
    /// </param>
    /// <exception cref="ConfigurationErrorsException">
    /// Something is wrong with the configuration.
    /// </exception>
    /// <exception cref="InvalidCastException">
    /// Something is wrong with the configuration.
    /// </exception>
    [ThrowsAttribute(typeof(ArgumentException))]
    [ThrowsAttribute(typeof(ArgumentNullException))]
    [ThrowsAttribute(typeof(ConfigurationErrorsException))]
    [ThrowsAttribute(typeof(InvalidCastException))]
    public void SetSwitchValue([NotNull] string name, [NotNull] string switchValue)
    {
        Always.RequiresNotNull(name, nameof(name));
        Always.RequiresNotNull(switchValue, nameof(switchValue));
        // The switch belongs to the cached trace source, so the new value affects every caller
        // holding that instance.
        GetTraceSource(name).SetSwitchValue(switchValue);
    }

    /// <summary>
    /// Returns a <see cref="TraceSource"/> instance corresponding to the specified name,
    /// but falls back if not possible.
    /// </summary>
    /// <param name="name">
    /// The trace source name.
    /// </param>
    [NotNull]
    [ThrowsAttribute(typeof(ArgumentException))]
    [ThrowsAttribute(typeof(ArgumentNullException))]
    public TraceSource ProtectedGetTraceSource([NotNull] string name)
    {
        Always.RequiresNotNull(name, nameof(name));
        Always.Requires(name.Length > 0, nameof(name));

        // The shared fallback source is never null, so this overload always returns a usable trace
        // source.
        return ProtectedGetTraceSource(name, ManagedFallbackTraceSource);
    }

    /// <summary>
    /// Returns a <see cref="TraceSource"/> instance corresponding to the specified name,
    /// but falls back if not possible.
    /// </summary>
    /// <param name="name">
    /// The trace source name.
    /// </param>
    /// <param name="fallbackTraceSource">
    /// The trace source to be used if construction of the requested trace source is not possible
    /// (e.g. due to configuration errors).
    /// </param>
    [ThrowsAttribute(typeof(ArgumentException))]
    [ThrowsAttribute(typeof(ArgumentNullException))]
    [CanBeNull]
    public TraceSource ProtectedGetTraceSource([NotNull] string name, [CanBeNull] TraceSource fallbackTraceSource)
    {
        Always.RequiresNotNull(name, nameof(name));
        Always.Requires(name.Length > 0, nameof(name));

        // Only configuration, cast and undeclared-name failures fall back; argument exceptions
        // still propagate to the caller.
        try
        {
            // A failed creation is not cached, so the next call retries it after the configuration
            // is corrected.
            return GetTraceSource(name);
        }
        catch (ConfigurationErrorsException e)
        {
            // ReSharper disable once HeuristicUnreachableCode
            Trace.WriteLine($"Configuration errors; managed falling back for trace source \"{name}\": {e.Message}");
            // The message goes to the global Trace listeners because the requested source could
            // not be built.
            return fallbackTraceSource;
        }
        catch (InvalidCastException i)
        {
            // ReSharper disable once HeuristicUnreachableCode
            Trace.WriteLine($"Invalid cast; managed falling back for trace source \"{name}\": {i.Message}");
            return fallbackTraceSource;
        }
        catch (InvalidOperationException l)
        {
            // ReSharper disable once HeuristicUnreachableCode
            Trace.WriteLine($"Invalid operation; managed falling back for trace source \"{name}\": {l.Message}");
            return fallbackTraceSource;
        }
    }

    /// <summary>
    /// Creates a <see cref="TraceSource"/> instance corresponding to the specified trace source name.
    /// </summary>
    /// <param name="name">
    /// The trace source name.
    /// </param>
    /// <exception cref="ConfigurationErrorsException">
    /// Something is wrong with the configuration of the trace system.
    /// </exception>
    /// <exception cref="InvalidCastException">
    /// Something is wrong with the configuration.
    /// </exception>
    /// <exception cref="InvalidOperationException">
    /// The trace source of the given name is not declared.
    /// </exception>
    [NotNull]
    [ThrowsAttribute(typeof(ArgumentNullException))]
    [ThrowsAttribute(typeof(ConfigurationErrorsException))]
    [ThrowsAttribute(typeof(InvalidCastException))]
    [ThrowsAttribute(typeof(InvalidOperationException))]
    private TraceSource CreateTraceSource([NotNull] string name)
    {
        // An undeclared name must fail before anything is constructed, so no half-configured
        // source is cached.
        var traceSourceAttribute = FindTraceSourceAttribute(name);
        if (traceSourceAttribute is null)
            throw new InvalidOperationException(
                "Trace source '" + name + "' is not declared, or the assembly is not annotated for managed diagnostics. Note: Trace source names are case sensitive.")
                .SetErrorId("BriviNex.{E9A1844D}");

        // The switch lookup never throws for configuration errors; a bad switch yields the shared
        // fallback source switch, which is then shared by every source that fell back.
        var traceSource = new TraceSource(name)
        {
            Switch = _switchManager.ProtectedGetSourceSwitch(name),
        };

        // A missing source element gives null listeners, which SetupTraceListenerCollection
        // receives as is.
        var sourceElement = _diagnosticsManager.FindSourceElement(name);
        var sourceListenerCollectionElement = sourceElement?.Listeners;
        // Configured listeners are set up before implicit ones are appended, so configured
        // listeners come first in the collection.
        _traceListenerManager.SetupTraceListenerCollection(traceSource.Listeners, sourceListenerCollectionElement);

        // Add implicit trace listeners, unless the trace source name starts with $.
        if (!name.StartsWith('$'))
            _traceListenerManager.AddImplicitListeners(traceSource.Listeners);

        return traceSource;
    }

    /// <summary>
    /// Retrieves the attribute of the specified trace source.
    /// </summary>
    /// <param name="traceSourceName">Trace source name.</param>
    [CanBeNull]
    [ThrowsNothing]
    private TraceSourceAttribute FindTraceSourceAttribute([NotNull] string traceSourceName)
    {
        var traceSourceAttributeKeyedCollection = GetTraceSourceAttributeKeyedCollection();

        // Contains is checked first so a missing name returns null instead of the indexer
        // throwing.
        if (!traceSourceAttributeKeyedCollection.Contains(traceSourceName))
            return null;

        return traceSourceAttributeKeyedCollection[traceSourceName];
    }
        
    /// <summary>
    /// Retrieves a <see cref="TraceSource"/> instance corresponding to the specified trace source name or throws an exception.
    /// </summary>
    /// <param name="name">
    /// Trace source name.
    /// </param>
    /// <exception cref="ConfigurationErrorsException">
    /// Something is wrong with the configuration of the trace system.
    /// </exception>
    /// <exception cref="InvalidCastException">
    /// Something is wrong with the configuration.
    /// </exception>
    /// <exception cref="InvalidOperationException">
    /// The requested trace source of the given name does not exist.
    /// </exception>
    [NotNull]
    [ThrowsAttribute(typeof(ArgumentException))]
    [ThrowsAttribute(typeof(ArgumentNullException))]
    [ThrowsAttribute(typeof(ConfigurationErrorsException))]
    [ThrowsAttribute(typeof(InvalidCastException))]
    [ThrowsAttribute(typeof(InvalidOperationException))]
    private TraceSource GetTraceSource([NotNull] string name)
    {
        // The whole lookup and creation runs under the lock so two threads never create and add
        // the same name twice.
        lock (_traceSourceKeyedCollection)
        {
            if (!_traceSourceKeyedCollection.TryGetValue(name, out TraceSource traceSource))
            {
                traceSource = CreateTraceSource(name);
                // Only reached when TryGetValue missed under the same lock, so AddNew never sees a
                // duplicate key.
                _traceSourceKeyedCollection.AddNew(traceSource);
            }

            return traceSource;
        }
    }

    /// <summary>
    /// Retrieves a keyed collection of trace source attributes declared in application-available libraries.
    /// </summary>
    [ItemNotNull]
    [NotNull]
    [ThrowsNothing]
    private KeyedCollection<string, TraceSourceAttribute> GetTraceSourceAttributeKeyedCollection()
    {
        lock (_serializeTraceSourceAttributes)
        {
            // The sequence number changes whenever the set of loaded assemblies changes, which
            // makes it a cheap staleness check.
            var (sequenceNumber, assemblies) = AssemblyLoading.GetLoadedAssemblies();
            // If it's the same sequence, we can use the existing keyed collection.
            if (sequenceNumber != _lastLoadedAssembliesSequenceNumber)
            {
                _lastLoadedAssembliesSequenceNumber = sequenceNumber;
                // Clears the collection so the rebuild below includes newly loaded assemblies; the
                // per-assembly attribute cache is kept because an assembly's attributes do not
                // change.
                OnAssembliesChanged();
            }
            if (_traceSourceAttributeKeyedCollection is null)
            {
                _traceSourceAttributeKeyedCollection = new SelectorDefinedKeyedCollection<string, TraceSourceAttribute>(
                    attribute => attribute.Name);
                // Assemblies are deduplicated by full name so the same assembly loaded twice
                // contributes its attributes once.
                assemblies.Distinct(new SelectorDefinedEqualityComparer<Assembly, string>(assembly => assembly.FullName))
                    .SelectMany(GetTraceSourceAttributes).ToList().ForEach(_traceSourceAttributeKeyedCollection.WeakAdd);
            }

            return _traceSourceAttributeKeyedCollection;
        }
    }

    /// <summary>
    /// Retrieves a properly indexed list of trace source attributes corresponding to the specified assembly.
    /// </summary>
    /// <param name="assembly">
    /// The assembly.
    /// </param>
    [ItemNotNull]
    [NotNull]
    [ThrowsNothing]
    private TraceSourceAttribute[] GetTraceSourceAttributes([NotNull] Assembly assembly)
    {
        // This dictionary is touched only under the attribute lock, via
        // GetTraceSourceAttributeKeyedCollection.
        if (!_traceSourceAttributesByAssemblyDictionary.TryGetValue(assembly, out TraceSourceAttribute[] traceSourceAttributes))
        {
            var managedDiagnosticsAttribute = assembly.SafeGetCustomAttribute<ManagedDiagnosticsAttribute>();
            // ReSharper disable once RedundantBoolCompare
            var annotatedForManagedDiagnostics = managedDiagnosticsAttribute?.ManagedDiagnostics == true;
            // Unannotated assemblies are cached with an empty array so reflection runs only once
            // per assembly.
            traceSourceAttributes = annotatedForManagedDiagnostics
                ? TraceSourceAttribute.SafeGetAll(assembly)
                : Array.Empty<TraceSourceAttribute>();
            _traceSourceAttributesByAssemblyDictionary.AddNew(assembly, traceSourceAttributes);
        }

        return traceSourceAttributes;
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    /// <summary>
    /// Invalidates all cached elements that are obtained from available assemblies.
    /// </summary>
    private void OnAssembliesChanged()
    {
        // Only the keyed collection is dropped; the next GetTraceSourceAttributeKeyedCollection
        // call rebuilds it from the cached per-assembly arrays.
        _traceSourceAttributeKeyedCollection = null;
    }
}

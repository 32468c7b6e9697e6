using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Configuration.Internal;
using BriviNex.BaseLib.Diagnostics.Extensions;
using BriviNex.BaseLib.Extensions.Internal;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Diagnostics.Managed;

/// <summary>
/// Manages trace listeners for the system.
/// </summary>
[ComVisible(false)]
public class TraceListenerManager
{
    #region Construction and destruction
    private TraceListenerManager([NotNull] DiagnosticsManager diagnosticsManager)
    {
        _diagnosticsManager = diagnosticsManager;
        // Both caches are built on first use, not here, so constructing the singleton never reads
        // configuration.
        _lazySharedLazyTraceListenerKeyedDictionary =
            new Lazy<Dictionary<string, Lazy<TraceListener>>>(this.CreateSharedLazyTraceListenerDictionary);
        // This collection is filled once on first access and never refreshed, so later
        // configuration changes are not seen.
        _lazyImplicitTraceListenerCollection = new Lazy<Collection<TraceListener>>(this.CreateImplicitListeners);
    }

    /// <summary>
    /// Provides a global hard-to-override access point to the single instance of this class.
    /// </summary>
    /// <remarks>
    /// Generally speaking, global singleton instances should not be used in library code.
    /// The "singleton-enabled" classes should not even have any public constructors.
    /// However, this class is a notable exception from this convention: this class was (or is to be) a singleton
    /// right from the start.
    /// </remarks>
    [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static readonly TraceListenerManager Instance = new TraceListenerManager(DiagnosticsManager.Instance);
    #endregion

    #region Public properties
    /// <summary>
    /// A collection of implicit listeners, the content of this collection is not live refreshed.
    /// </summary>
    [NotNull, ItemNotNull]
    public Collection<TraceListener> ImplicitTraceListenerCollection => _lazyImplicitTraceListenerCollection.Value;
    #endregion

    #region Public methods
    /// <summary>
    /// Adds the implicit listeners to the specified trace listener collection.
    /// </summary>
    /// <param name="traceListenerCollection">
    /// The collection to add the listeners to.
    /// </param>
    /// <exception cref="ArgumentException">
    /// An element of <paramref name="traceListenerCollection"/> is <b>null</b>.
    /// </exception>
    public void AddImplicitListeners([ItemNotNull, NotNull] TraceListenerCollection traceListenerCollection)
    {
        Always.RequiresAllNotNull(traceListenerCollection, nameof(traceListenerCollection));

        // A snapshot array is added, so the caller's collection gets the same listener instances
        // as the shared implicit set, not copies.
        traceListenerCollection.AddRange(ImplicitTraceListenerCollection.ToArray());
    }

    /// <summary>
    /// Creates a new <see cref="TraceListener"/> based on a
    /// <see cref="TraceListenerElement"/>.</summary>
    /// <param name="traceListenerElement">
    /// Data about the listener to create.
    /// </param>
    /// <returns>
    /// The newly created item.
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="traceListenerElement" /> is <b>null</b>.
    /// </exception>
    /// <exception cref="ConfigurationErrorsException">
    /// The attributes given are invalid with respect to the type that is created.
    /// </exception>
    [NotNull, Throws(typeof(ConfigurationErrorsException))]
    public TraceListener CreateTraceListener([NotNull] TraceListenerElement traceListenerElement)
    {
        Always.RequiresNotNull(traceListenerElement, nameof(traceListenerElement));

        TraceListener traceListener = this.NewTraceListener(traceListenerElement);
        // The name is set before the attributes are checked and applied, so the listener already
        // carries its configured name during that step.
        traceListener.Name = traceListenerElement.Name;

        // Attributes not supported by the created type raise a ConfigurationErrorsException before
        // any of them are applied.
        TraceUtils2.VerifyAttributes(traceListenerElement.AttributeDictionary, traceListener.GetSupportedAttributes(),
            traceListener);
        traceListener.SetAttributes(traceListenerElement.AttributeDictionary);
        traceListener.TraceOutputOptions = traceListenerElement.TraceOutputOptions;
        TraceFilter traceFilter = MakeTraceFilter(traceListenerElement.Filter);
        // A null filter leaves whatever filter the listener already had.
        if (traceFilter != null)
            traceListener.Filter = traceFilter;

        return traceListener;
    }

    /// <summary>
    /// Finds a shared trace listener, given its name.
    /// </summary>
    /// <param name="name">
    /// The name of a trace listener, a key to the shared collection.
    /// </param>
    /// <returns>
    /// The trace listener with the specified <paramref name="name"/>,
    /// or <b>null</b> if no such listener exists.
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="name" /> is <b>null</b>.
    /// </exception>
    [CanBeNull]
    public TraceListener FindSharedTraceListener([NotNull] string name)
    {
        Always.RequiresNotNull(name, nameof(name));

        // Check whether a trace listener with the given name exists
        if (!SharedLazyTraceListenerDictionary.TryGetValue(name, out Lazy<TraceListener> lazyTraceListener))
            return null;

        // Return it
        return lazyTraceListener.Value;
    }

    /// <summary>
    /// Gets the trace listener from the given element.
    /// </summary>
    /// <param name="traceListenerElement">
    /// Data about the listener to create.
    /// </param>
    /// <returns>
    /// Returns the listener created out of the data, or one that was already shared.
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="traceListenerElement" /> is <b>null</b>.
    /// </exception>
    /// <exception cref="ConfigurationErrorsException">
    /// The attributes given are invalid with respect to the type that is created.
    /// </exception>
    [NotNull, Throws(typeof(ArgumentNullException)), Throws(typeof(ConfigurationErrorsException))
    ]
    public TraceListener GetTraceListener([NotNull] TraceListenerElement traceListenerElement)
    {
        Always.RequiresNotNull(traceListenerElement, nameof(traceListenerElement));

        // Is this a reference or definition?
        if (string.IsNullOrEmpty(traceListenerElement.TypeName))
        {
            // Reference to existing shared listener - find it
            TraceListener traceListener = FindSharedTraceListener(traceListenerElement.Name ?? "");
            // An element without a type name counts as a reference; if no shared listener has that
            // name, the configuration is treated as invalid.
            if (traceListener == null)
                throw new ConfigurationErrorsException("Reference to nonexistent listener: " + traceListenerElement.Name).SetErrorId("BriviNex.{E851D776}");

            // The same shared instance is returned to every referrer, so changes to it affect all
            // collections holding it.
            return traceListener;
        }
        else
        {
            // Definition - create it
            return this.CreateTraceListener(traceListenerElement);
        }
    }

    /// <summary>
    /// Gets the trace listener from the given element.
    /// Errors are silently ignored.
    /// </summary>
    /// <param name="traceListenerElement">
    /// Data about the listener to create.
    /// </param>
    /// <returns>
    /// Returns the listener created out of the data, or one that was already shared.
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="traceListenerElement" /> is <b>null</b>.
    /// </exception>
    [CanBeNull, Throws(typeof(ArgumentNullException))]
    public TraceListener SafeGetTraceListener([NotNull] TraceListenerElement traceListenerElement)
    {
        Always.RequiresNotNull(traceListenerElement, nameof(traceListenerElement));

        try
        {
            // Only ConfigurationErrorsException is swallowed; any other exception from creation
            // still propagates.
            return this.GetTraceListener(traceListenerElement);
        }
        catch (ConfigurationErrorsException)
        {
        }

        // Null signals an element that could not be resolved or built.
        return null;
    }

    /// <summary>
    /// Creates a sequence of safe-created shared trace listeners based on a collection of
    /// <see cref="TraceListenerElement"/>s.
    /// Errors are silently ignored, the bad items are not included in the result.
    /// </summary>
    /// <param name="traceListenerElementCollection">
    /// Data about the listeners to create.
    /// </param>
    /// <returns>
    /// The resulting sequence.
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="traceListenerElementCollection" /> is <b>null</b>.
    /// </exception>
    [NotNull]
    public IEnumerable<TraceListener> SafeGetTraceListeners(
        [ItemNotNull, NotNull] TraceListenerElementCollection traceListenerElementCollection)
    {
        // The query is deferred: listeners are built, and errors skipped, only when the sequence
        // is enumerated, and each enumeration builds definitions anew.
        return
            from traceListenerElement in Always.PassThroughAllNonNull(traceListenerElementCollection,
                nameof(traceListenerElementCollection)).Cast<TraceListenerElement>()
            let traceListener = this.SafeGetTraceListener(traceListenerElement)
            where traceListener != null
            select traceListener;
    }

    /// <summary>
    /// Sets a <see cref="TraceListenerCollection"/>, that was obtained by some other means, but was otherwise
    /// just created empty, up with trace listeners.
    /// </summary>
    /// <param name="traceListenerCollection">
    /// The collection to set up.
    /// </param>
    /// <param name="traceListenerElementCollection">
    /// Data about the listeners to create.
    /// </param>
    /// <exception cref="ArgumentException">
    /// Either any one of the elements of <paramref name="traceListenerCollection"/> or
    /// <paramref name="traceListenerElementCollection"/> is <b>null</b>.
    /// </exception>
    public void SetupTraceListenerCollection([ItemNotNull, NotNull] TraceListenerCollection traceListenerCollection,
        [CanBeNull, ItemNotNull] TraceListenerElementCollection traceListenerElementCollection)
    {
        Always.RequiresAllNotNull(traceListenerCollection, nameof(traceListenerCollection));
        Always.RequiresNullOrAllNotNull(traceListenerElementCollection,
            nameof(traceListenerElementCollection));

        // Instantiate collection
        if (traceListenerElementCollection != null)
        {
            // All listeners are built before the collection is cleared, so the existing content is
            // replaced only after the new set is complete.
            TraceListener[] traceListeners =
                this.SafeGetTraceListeners(traceListenerElementCollection).ToArray();
            // Clearing first makes this a replacement rather than an append; with a null element
            // collection the target is left untouched.
            traceListenerCollection.Clear();
            traceListenerCollection.AddRange(traceListeners);
        }
    }
    #endregion

    #region Private properties
    [NotNull, ItemNotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Dictionary<string, Lazy<TraceListener>> SharedLazyTraceListenerDictionary =>
        _lazySharedLazyTraceListenerKeyedDictionary.Value;
    #endregion

    #region Private methods
    [NotNull, ItemNotNull]
    private Collection<TraceListener> CreateImplicitListeners()
    {
        Collection<TraceListener> result = new Collection<TraceListener>();
        // The source name "$ImplicitListeners" is the key whose configured listeners make up the
        // implicit set; when no such source is returned, the set stays empty.
        TraceSource traceSource = TraceSourceManager.Instance.ProtectedGetTraceSource("$ImplicitListeners", null);
        if (traceSource != null)
        {
            // The listener named "Default" is left out, so the implicit set holds only listeners
            // that were configured explicitly on that source.
            result.AddRange(from TraceListener listener in traceSource.Listeners
                where listener.Name != "Default"
                select listener);
        }

        return result;
    }

    [NotNull, ItemNotNull]
    private Dictionary<string, Lazy<TraceListener>> CreateSharedLazyTraceListenerDictionary()
    {
        Dictionary<string, Lazy<TraceListener>> result = new Dictionary<string, Lazy<TraceListener>>();

        // Shared listeners
        TraceListenerElementCollection traceListenerElementCollectionSelector = _diagnosticsManager.SharedTraceListenerElementCollection;
        // With no shared section configured, the dictionary is empty and every reference lookup
        // fails.
        if (traceListenerElementCollectionSelector == null)
            return result;

        // Only the factories are created here; no listener is built until first looked up by name.
        return this.CreateLazyTraceListenerDictionary(traceListenerElementCollectionSelector);
    }

    [ElementsNotNull, NotNull]
    private Dictionary<string, Lazy<TraceListener>> CreateLazyTraceListenerDictionary([ItemNotNull, NotNull] TraceListenerElementCollection traceListenerElementCollection)
    {
        Dictionary<string, Lazy<TraceListener>> result = new Dictionary<string, Lazy<TraceListener>>();
        // ReSharper disable once LoopCanBeConvertedToQuery
            foreach (TraceListenerElement traceListenerElement in traceListenerElementCollection)
            {
                // The element is captured per iteration, so each Lazy builds its own listener on
                // first access; creation errors surface then, not while the dictionary is built,
                // and a failed Lazy with default mode caches and rethrows the same exception on
                // every later access.
                Lazy<TraceListener> transportFactory = new Lazy<TraceListener>(() => this.CreateTraceListener(traceListenerElement));
                // A null name is stored under the empty key, and a later element with the same
                // name replaces the earlier one, so the last definition of a duplicated name wins.
                result[traceListenerElement.Name ?? ""] = transportFactory;
            }

        return result;
    }

    [CanBeNull, Throws(typeof(ConfigurationErrorsException))]
    private TraceFilter MakeTraceFilter([CanBeNull] FilterElement filterElement)
    {
        // The result is always null, so configured filters are never applied by
        // CreateTraceListener.
        return null;
    }

    [NotNull, Throws(typeof(ConfigurationErrorsException))]
    private TraceListener NewTraceListener([NotNull] TraceListenerElement traceListenerElement)
    {
        // A null type name is passed as empty; a type that cannot be created or is not a
        // TraceListener surfaces as a ConfigurationErrorsException.
        return (TraceListener)
            TraceUtils2.GetRuntimeObject(traceListenerElement.TypeName ?? "", typeof(TraceListener), traceListenerElement.InitializeData);
    }
    #endregion

    #region Private fields
    [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly DiagnosticsManager _diagnosticsManager;
    [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly Lazy<Collection<TraceListener>> _lazyImplicitTraceListenerCollection;

    [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly Lazy<Dictionary<string, Lazy<TraceListener>>> _lazySharedLazyTraceListenerKeyedDictionary;
    #endregion
}

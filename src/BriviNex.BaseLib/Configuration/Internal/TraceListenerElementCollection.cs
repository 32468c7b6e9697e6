using System;
using System.Configuration;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;

// ReSharper disable InconsistentNaming

namespace BriviNex.BaseLib.Configuration.Internal
{

/// <summary>
/// Collection of Trace Listener configuration elements.
/// </summary>
[ComVisible(false)]
[ConfigurationCollection(typeof(TraceListenerElement))]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")] // GENERATED-NOREGEN
public class TraceListenerElementCollection : ConfigurationElementCollection
{
    //     M e t h o d s

    public TraceListenerElementCollection()
        : this(true)
    {
    }

    /// <summary>
    /// Passing false leaves the collection empty, so no "Default" listener entry is added.
    /// </summary>
    public TraceListenerElementCollection(bool initializeDefault)
    {
        if (initializeDefault)
            InitializeDefault();
    }

    public TraceListenerElementCollection([ItemNotNull, NotNull] ConfigurationElementCollection configurationElementCollection)
    {
        Always.RequiresAllNotNull(configurationElementCollection, nameof(configurationElementCollection));

        // Items that are not ConfigurationElement are skipped; each one kept is wrapped in a new
        // TraceListenerElement and goes through BaseAdd, so the duplicate-key rule applies.
        foreach (object o in configurationElementCollection)
        {
            var configurationElement = o as ConfigurationElement;
            if (configurationElement != null)
            {
                var element = new TraceListenerElement(configurationElement);
                BaseAdd(element);
            }
        }
    }

    //     P r o p e r t i e s

    public override ConfigurationElementCollectionType CollectionType
    {
        // AddRemoveClearMap lets configuration files use add, remove and clear entries, keyed by
        // listener name.
        get { return ConfigurationElementCollectionType.AddRemoveClearMap; }
    }

    //     M e t h o d s

    protected override ConfigurationElement CreateNewElement()
    {
        return new TraceListenerElement();
    }

    [MustUseReturnValue]
    protected override object GetElementKey(ConfigurationElement element)
    {
        // Elements with a null name all map to the empty-string key, so only one of them can be in
        // the collection.
        return (Always.PassThroughNonNull(element, nameof(element)) as TraceListenerElement)?.Name ?? "";
    }

    protected override void InitializeDefault()
    {
        var element = new TraceListenerElement();
        element.Name = "Default";
        element.TypeName = typeof(System.Diagnostics.DefaultTraceListener).AssemblyQualifiedName;
        BaseAdd(element);
    }

    protected override void BaseAdd([NotNull] ConfigurationElement element)
    {
        Always.RequiresNotNull(element, nameof(element));

        var traceListenerElement = element as TraceListenerElement;
        if (traceListenerElement != null)
        {
            // An entry named "Default" (any case) whose type resolves to DefaultTraceListener is
            // added without the flag that raises on a duplicate key; any other entry is added with
            // that flag.
            base.BaseAdd(traceListenerElement, !(traceListenerElement.Name?.Equals("Default", StringComparison.OrdinalIgnoreCase) == true
                && traceListenerElement.TypeName != null && Type.GetType(traceListenerElement.TypeName) == typeof(System.Diagnostics.DefaultTraceListener)));
        }
        else
        {
            // Only TraceListenerElement instances are accepted, since the key and the default
            // check both read its Name and TypeName.
            throw new ArgumentException("Element must be subclass of TraceListenerElement", nameof(element))
                .SetErrorId("BriviNex.{35028803}");
        }
    }
}

} // namespace BriviNex.BaseLib.Configuration.Internal

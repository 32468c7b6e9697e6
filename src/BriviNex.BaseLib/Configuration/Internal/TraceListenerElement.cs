using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Configuration.Internal;

/// <summary>
/// Implements a generic trace listener configuration element.
/// </summary>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class TraceListenerElement : ConfigurationElement
{
    /// <summary>
    /// Gets the dictionary in which the custom attributes that were present
    /// in the configuration file are stored.
    /// </summary>
    [ElementsCanBeNull]
    [NotNull]
    public Dictionary<string, string> AttributeDictionary { get; } = [];

    /// <summary>
    /// Default constructor.
    /// </summary>
#pragma warning disable IDE0290 // In this case, using a primary constructor creates a warning CA1834.
    public TraceListenerElement()
    {
    }
#pragma warning restore IDE0290

    /// <summary>
    /// Specialized constructor.
    /// </summary>
    /// <param name="configurationElement"></param>
    public TraceListenerElement([NotNull] ConfigurationElement configurationElement)
    {
        Always.RequiresNotNull(configurationElement, nameof(configurationElement));

        // The filter is copied only when the source item is a configuration element. Otherwise
        // Filter stays unset.
        if (configurationElement.FindItem("filter") is ConfigurationElement filterElement)
        {
            this.Filter = new FilterElement(filterElement);
        }

        // A missing item, or one that is not a string, becomes null through the 'as' cast. The
        // same holds for Name and TypeName.
        this.InitializeData = configurationElement.FindItem("initializeData") as string;
        this.Name = configurationElement.FindItem("name") as string;
        // The options are set only when the source holds a string. Otherwise the property keeps
        // its default.
        if (configurationElement.FindItem("traceOutputOptions") is string traceOutputOptionsString)
        {
            this.TraceOutputOptions = BriviNex.BaseLib.Utilities.Internal.EnumUtilities.SafeParse<TraceOptions>(traceOutputOptionsString);
        }
        this.TypeName = configurationElement.FindItem("type") as string;
    }

    /// <summary>
    /// Gets or sets the trace filter.
    /// </summary>
    /// <value>The trace filter.</value>
    [CanBeNull]
    [ConfigurationProperty("filter", IsRequired = false)]
    public FilterElement? Filter
    {
        get => this["filter"] as FilterElement;
        set => this["filter"] = value;
    }

    /// <summary>
    /// Gets or sets the initialization data for the trace listener.
    /// </summary>
    /// <value>A string value indicating the initialization data for the trace listener.</value>
    [CanBeNull]
    [ConfigurationProperty("initializeData")]
    public string? InitializeData
    {
        get => this["initializeData"] as string;
        set => this["initializeData"] = value;
    }

    /// <summary>
    /// Gets or sets the name for the trace listener.
    /// </summary>
    /// <value>A string value indicating the name for the trace listener.</value>
    [CanBeNull]
    [ConfigurationProperty("name", IsRequired = false, IsKey = true)]
    public string? Name
    {
        // Name is the key property, so it identifies this element among its siblings in a keyed
        // collection.
        get => this["name"] as string;
        set => this["name"] = value;
    }

    /// <summary>
    /// Gets or sets the trace options for the outgoing trace messages.
    /// </summary>
    /// <value>The trace options for outgoing trace messages.</value>
    [ConfigurationProperty("traceOutputOptions", IsRequired = false)]
    public TraceOptions TraceOutputOptions
    {
        // Unboxing a null into the enum would throw, so a missing stored value reads as None.
        get => (TraceOptions)(this["traceOutputOptions"] ?? TraceOptions.None);
        set => this["traceOutputOptions"] = value;
    }

    /// <summary>
    /// Gets or sets the type name of the trace listener.
    /// </summary>
    /// <value>A string value indicating the type name of trace listener.</value>
    [CanBeNull]
    [ConfigurationProperty("type")]
    public string? TypeName
    {
        get => this["type"] as string;
        set => this["type"] = value;
    }

    /// <inheritdoc/>
    protected override bool OnDeserializeUnrecognizedAttribute([NotNull] string name, [NotNull] string value)
    {
        Always.RequiresNotNull(name, nameof(name));
        Always.RequiresNotNull(value, nameof(value));

        // Indexer assignment lets a repeated attribute name overwrite the earlier value. Returning
        // true marks the attribute as handled, so unknown attributes are stored here instead of
        // failing deserialization.
        this.AttributeDictionary[name] = value;
        return true;
    }
}

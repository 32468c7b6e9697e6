using System.Diagnostics;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.EasyOpc.UA.PubSub.Configuration;
using BriviNex.EasyOpc.UA.Toolkit;


namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Utilities;

/// <summary>
/// Contains utility functions related to the <see cref="BriviNex.EasyOpc.UA.PubSub.Configuration.UAPubSubObjectElement"/> class.
/// </summary>
internal static class UAPubSubObjectElementUtilities
{
    /// <summary>
    /// Assigns values from an SDK PubSub object.
    /// </summary>
    /// <param name="uaPubSubObjectElement">UA PubSub object.</param>
    /// <param name="sdkName">SDK name.</param>
    /// <param name="sdkProperties">SDK properties.</param>
    /// <param name="converter">Converter.</param>
    /// <param name="sdkNamespaceTable">SDK namespace table.</param>
    public static void AssignFrom(
        [NotNull] UAPubSubObjectElement uaPubSubObjectElement,
        [CanBeNull] string? sdkName,
        [CanBeNull, ItemCanBeNull] KeyValuePairCollection? sdkProperties,
        [NotNull] UAConverter converter,
        [NotNull] StringTable sdkNamespaceTable)
    {
        Debug.Assert(uaPubSubObjectElement is not null);
        Debug.Assert(converter is not null);
        Debug.Assert(sdkNamespaceTable is not null);

        // A null SDK name is stored as an empty string.
        uaPubSubObjectElement.Name = sdkName ?? string.Empty;
        // Properties are converted in relaxed mode straight into the element's custom property
        // dictionary; a null collection is passed on to the converter unchanged.
        converter.ConvertSdkKeyValuePairCollectionRelaxed(
            sdkProperties, sdkNamespaceTable, uaPubSubObjectElement.CustomPropertyValueDictionary);
    }
}

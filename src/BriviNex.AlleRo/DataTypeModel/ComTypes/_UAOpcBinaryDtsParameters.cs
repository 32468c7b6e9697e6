/*
 * Declares the COM-visible interface for the OPC Binary data type system's parameters. It repeats
 * every member of _UADataTypeSystemParameters, which its MembersFrom names, and adds settings that
 * steer how type dictionaries are found and decoded. These are a past-end-of-stream switch,
 * dictionaries for implicit imports, namespace redirection, type name remapping and well-known
 * locations, and a flag for known locations. All four dictionaries are NotNull with non-null
 * elements and can be replaced as whole objects.
 */
using BriviNex.BaseLib.ComTypes;

namespace BriviNex.EasyOpc.UA.DataTypeModel.ComTypes;

/// <summary>
/// Contains parameters for OPC Binary data type system (in OPC UA).
/// </summary>
[System.Runtime.InteropServices.GuidAttribute("3E3FED36-A742-4B82-9BA5-87F8E1BA0E6D")]
[System.CLSCompliant(false)]
[System.Runtime.InteropServices.ComVisible(true)]
[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
[BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Source)]
[System.ComponentModel.Description(@"Contains parameters for OPC Binary data type system (in OPC UA).")]
[BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.EasyOpc.UA.DataTypeModel.ComTypes._UADataTypeSystemParameters))]
public interface _UAOpcBinaryDtsParameters
{
    [JetBrains.Annotations.NotNull]
    [System.ComponentModel.Description(@"Returns a string that represents the current object.")]
    string ToString();

    [System.ComponentModel.Description(@"Determines whether the specified object is equal to the current object.")]
    bool Equals([JetBrains.Annotations.CanBeNull] object obj);

    [System.ComponentModel.Description(@"Returns a hash code for the current object.")]
    int GetHashCode();

    [JetBrains.Annotations.CanBeNull]
    [System.ComponentModel.Description(@"Gets the Type of the current instance.")]
    [BriviNex.BaseLib.Annotations.ThrowsNothing]
    System.Type GetType();

    /// <summary>
    /// DispId 0 makes this the default member for late-bound callers.
    /// </summary>
    [JetBrains.Annotations.CanBeNull]
    [System.Runtime.InteropServices.DispId(0)]
    [BriviNex.BaseLib.Annotations.ImplementedThrough(typeof(object), "ToString")]
    string DisplayString
    {
        [System.ComponentModel.Description(@"The display string for the current object.")]
        get;
    }

    /// <summary>
    /// Returns object, so callers must cast the copy back to this parameter type.
    /// </summary>
    [System.ComponentModel.Description(@"Creates a new object that is a copy of the current instance.")]
    [JetBrains.Annotations.NotNull]
    object Clone();

    /// <summary>
    /// Same contract as in the shared parameters: never null on read, while the setter accepts null
    /// and may throw ArgumentException.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    string StandardName
    {
        [System.ComponentModel.Description(@"A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        get;
        [JetBrains.Annotations.CanBeNull]
        [BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentException))]
        set;
    }

    /// <summary>
    /// Inherited in meaning from the shared data type system parameters and redeclared here.
    /// </summary>
    bool AllowCircularTypeNameReferences
    {
        [System.ComponentModel.Description(@"Determines whether the data type system allows the type names reference themselves circularly (directly or indirectly).")]
        get;
        set;
    }

    /// <summary>
    /// A boolean that decides how bytes remaining after an extension object body is decoded are
    /// treated.
    /// </summary>
    bool AllowDataPastEndOfStream
    {
        [System.ComponentModel.Description(@"Determines whether there must be no data left after decoding the extension object body.")]
        get;
        set;
    }

    /// <summary>
    /// A string-to-string dictionary whose listed namespaces count as imported without an explicit
    /// import. Neither it nor its entries may be null.
    /// </summary>
    [BriviNex.BaseLib.Annotations.ElementsNotNull]
    [JetBrains.Annotations.NotNull]
    BriviNex.BaseLib.Collections.Specialized.StringStringDictionary ImplicitImportDictionary
    {
        [System.ComponentModel.Description(@"Namespaces listed in this dictionary will be assumed imported even if not imported explicitly.")]
        get;
        set;
    }

    /// <summary>
    /// Maps a source namespace to a target. For example, a reference to namespace X is followed to
    /// Y when X maps to Y. Entries must not be null.
    /// </summary>
    [BriviNex.BaseLib.Annotations.ElementsNotNull]
    [JetBrains.Annotations.NotNull]
    BriviNex.BaseLib.Collections.Specialized.StringStringDictionary NamespaceRedirectionDictionary
    {
        [System.ComponentModel.Description(@"References to namespaces that are sources in this dictionary are redirected to specified targets.")]
        get;
        set;
    }

    /// <summary>
    /// A boolean that decides whether a known dictionary location replaces the one otherwise used.
    /// </summary>
    bool OverrideLocationForKnownNamespaces
    {
        [System.ComponentModel.Description(@"Determines whether the DTS will use the known data type dictionary location if available.")]
        get;
        set;
    }

    /// <summary>
    /// Maps a source type name to a target. When the source name is found, the target name is
    /// looked up instead. The dictionary and its elements must not be null.
    /// </summary>
    [BriviNex.BaseLib.Annotations.ElementsNotNull]
    [JetBrains.Annotations.NotNull]
    BriviNex.BaseLib.Xml.Collections.XmlQualifiedName2Dictionary TypeNameRemappingDictionary
    {
        [System.ComponentModel.Description(@"Contains type name remappings. The DTS will look for the target type name instead, if the source type name is found in this dictionary.")]
        get;
        set;
    }

    /// <summary>
    /// A string-to-string dictionary of known dictionary locations. Like the other three
    /// dictionaries, it must not be null and holds no null elements.
    /// </summary>
    [BriviNex.BaseLib.Annotations.ElementsNotNull]
    [JetBrains.Annotations.NotNull]
    BriviNex.BaseLib.Collections.Specialized.StringStringDictionary WellKnownLocationTemplateDictionary
    {
        [System.ComponentModel.Description(@"Contains well known locations of data type dictionaries.")]
        get;
        set;
    }
}

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;

namespace BriviNex.EasyOpc.UA.PubSub.ComTypes
{

/// <summary>
/// Interface <see cref="_UAWriterGroupDescriptor"/> represents the Automation (COM) interface that an
/// instance of the coclass <see cref="UAWriterGroupDescriptor"/> shows to the outside world. It is only used
/// when the class <see cref="UAWriterGroupDescriptor"/> is seen from Automation (or Automation-compatible)
/// clients, such as <i>VB6</i>, <i>VBA</i>, <i>JScript</i>, etc.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("Descriptor for a writer group (using physical Id, or logical name).")]
[Guid("8C64A48B-E50A-492D-B094-21AB44F50A5A")]
[InterfaceKind(ComInterfaceKind.Class)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_UAPubSubGroupDescriptor))]
public interface _UAWriterGroupDescriptor
{
    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    [NotNull]
    [Description("Returns a string that represents the current object.")]
    new string ToString();

    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    [Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([CanBeNull] object obj);

    /// <summary>
    /// Returns a hash code for the current object.
    /// </summary>
    [Description("Returns a hash code for the current object.")]
    int GetHashCode();

    /// <summary>
    /// Gets the <see cref="System.Type"/> of the current instance.
    /// </summary>
    [ThrowsNothing]
    [CanBeNull]
    [Description("Gets the Type of the current instance.")]
    new Type GetType();

    /// <summary>
    /// The display string for the current object.
    /// </summary>
    [DispId(0)]
    [ImplementedThrough(typeof(object), nameof(ToString))]
    [CanBeNull]
    string DisplayString
    {
        // The DispId of 0 makes this the default member for Automation clients. The value comes
        // from ToString.
        [Description("The display string for the current object.")]
        get;
    }

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    [NotNull]
    [Description("Creates a new object that is a copy of the current instance.")]
    object Clone();

    /// <summary>
    /// Specifies additional properties for the configured PubSub object.
    /// </summary>
    [NotNull]
    UAKeyValueDictionary CustomPropertyValueDictionary
    {
        // This dictionary is never null. It holds additional properties beyond the Id and the
        // name.
        [Description("Specifies additional properties for the configured PubSub object.")]
        get;
        // Assigning replaces the whole dictionary of custom properties.
        set;
    }

    /// <summary>
    /// Determines whether there is a logical name in this PubSub object descriptor.
    /// </summary>
    bool HasName
    {
        // This is the logical side of the descriptor. It is independent of HasWriterGroupId, so
        // both, either or neither can be present.
        [Description("Determines whether there is a logical name in this PubSub object descriptor.")]
        get;
    }

    /// <summary>
    /// Determines whether this object represents a null PubSub object descriptor.
    /// </summary>
    bool IsNull
    {
        // A null descriptor is one that is not used as a filter.
        [Description("Determines whether this object represents a null PubSub object descriptor.")]
        get;
    }

    /// <summary>
    /// The logical name of the PubSub object, if available.
    /// </summary>
    [NotNull]
    string Name
    {
        // This property is never null when read, even when no logical name is present.
        [Description("The logical name of the PubSub object, if available.")]
        get;
        // Null is accepted on assignment, even though reading the property never returns null.
        [CanBeNull]
        set;
    }

    /// <summary>
    /// Determines whether this PubSub object descriptor is strictly physical with specified transport profile URI string.
    /// </summary>
    [Description("Determines whether this PubSub object descriptor is strictly physical with specified transport profile URI string.")]
    bool IsStrictlyPhysical([CanBeNull] string transportProfileUriString, bool assumeTopicTree);

    /// <summary>
    /// Physicalizes the PubSub object descriptor, by removing the logical information from it.
    /// </summary>
    [Description("Physicalizes the PubSub object descriptor, by removing the logical information from it.")]
    [Throws(typeof(InvalidOperationException))]
    void Physicalize([CanBeNull] string transportProfileUriString, bool assumeTopicTree, bool force);

    /// <summary>
    /// Determines whether this PubSub object requires a resolution (in order to obtain the necessary physical information)
    /// with specified transport profile URI string.
    /// </summary>
    [Description("Determines whether this PubSub object requires a resolution (in order to obtain the necessary physical information) with specified transport profile URI string.")]
    bool RequiresResolution([CanBeNull] string transportProfileUriString, bool assumeTopicTree);

    /// <summary>
    /// Determines whether there is a physical writer group Id in this writer group descriptor.
    /// </summary>
    bool HasWriterGroupId
    {
        // This is the physical side of the descriptor. Logicalize removes it.
        [Description("Determines whether there is a physical writer group Id in this writer group descriptor.")]
        get;
    }

    /// <summary>
    /// The (physical, numerical) writer group Id, if available.
    /// </summary>
    [ValueLimits(0, UInt16.MaxValue)]
    int WriterGroupId
    {
        // The range is 0 to 65535, the UInt16 range, held in an int so Automation clients can pass
        // it.
        [Description("The (physical, numerical) writer group Id, if available.")]
        get;
        // Values outside 0 to 65535 are declared to raise ArgumentOutOfRangeException.
        [Throws(typeof(ArgumentOutOfRangeException))]
        set;
    }

    /// <summary>
    /// Logicalizes the writer group descriptor, by removing the physical information from it.
    /// </summary>
    [Description("Logicalizes the writer group descriptor, by removing the physical information from it.")]
    void Logicalize();
}

}

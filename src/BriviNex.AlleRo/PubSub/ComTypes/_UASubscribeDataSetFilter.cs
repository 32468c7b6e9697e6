using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComTypes;

namespace BriviNex.EasyOpc.UA.PubSub.ComTypes
{

/// <summary>
/// Interface <see cref="_UASubscribeDataSetFilter"/> represents the Automation (COM) interface that an
/// instance of the coclass <see cref="UASubscribeDataSetFilter"/> shows to the outside world. It is only used
/// when the class <see cref="UASubscribeDataSetFilter"/> is seen from Automation (or Automation-compatible)
/// clients, such as <i>VB6</i>, <i>VBA</i>, <i>JScript</i>, etc.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("Specifies how the incoming PubSub messages should be filtered before being delivered to the application.")]
[Guid("8D97D14B-6B1E-4251-88B3-7BEBCDE13175")]
[InterfaceKind(ComInterfaceKind.Class)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Parameters))]
public interface _UASubscribeDataSetFilter
{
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
    /// A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.
    /// </summary>
    [NotNull]
    string StandardName
    {
        // An empty string, never null, means the current combination of filter settings has no
        // standard name.
        [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
        [ThrowsNothing]
        get;
        // Assigning null is allowed. A name that is not recognized is declared to raise
        // ArgumentException.
        [CanBeNull]
        [Throws(typeof(ArgumentException))]
        set;
    }

    /// <summary>
    /// Determines whether the filter allows (variable) data messages through.
    /// </summary>
    bool AllowDataMessages
    {
        // This flag works independently of AllowEventMessages. Turning both off lets no message
        // kind through.
        [Description("Determines whether the filter allows (variable) data messages through.")]
        get;
        // Setting this flag only changes which message kinds pass. It does not touch the other
        // filter criteria.
        set;
    }

    /// <summary>
    /// Determines whether the filter allows event messages through.
    /// </summary>
    bool AllowEventMessages
    {
        // Event messages are gated separately from data messages.
        [Description("Determines whether the filter allows event messages through.")]
        get;
        // Setting this flag only changes whether event messages pass.
        set;
    }

    /// <summary>
    /// Specifies the (optional) dataset writer filtering.
    /// </summary>
    [NotNull]
    UADataSetWriterDescriptor DataSetWriterDescriptor
    {
        // This property is never null. Whether it actually filters is reported by
        // HasDataSetWriterDescriptor, not by its presence.
        [Description("Specifies the (optional) dataset writer filtering.")]
        get;
        // Replacing the descriptor changes the result of HasDataSetWriterDescriptor.
        set;
    }

    /// <summary>
    /// Determines whether the filtering by dataset writer is performed.
    /// </summary>
    bool HasDataSetWriterDescriptor
    {
        // This is true only when the dataset writer descriptor carries criteria to filter by.
        [Description("Determines whether the filtering by dataset writer is performed.")]
        get;
    }

    /// <summary>
    /// Determines whether the filtering by origin pattern is performed.
    /// </summary>
    bool HasOriginPattern
    {
        // This is true only when OriginPattern holds a pattern to filter by.
        [Description("Determines whether the filtering by origin pattern is performed.")]
        get;
    }

    /// <summary>
    /// Determines whether the filtering by publisher Id is performed.
    /// </summary>
    bool HasPublisherId
    {
        // Tied to PublisherId: a null publisher Id means no filtering by publisher.
        [Description("Determines whether the filtering by publisher Id is performed.")]
        get;
    }

    /// <summary>
    /// Determines whether the filtering by required field values is performed.
    /// </summary>
    bool HasRequiredFieldValues
    {
        // This is true only when RequiredFieldValueDictionary has entries to filter by.
        [Description("Determines whether the filtering by required field values is performed.")]
        get;
    }

    /// <summary>
    /// Determines whether the filtering by the writer group descriptor is performed.
    /// </summary>
    bool HasWriterGroupDescriptor
    {
        // Tied to WriterGroupDescriptor: a null descriptor means no filtering by writer group.
        [Description("Determines whether the filtering by the writer group descriptor is performed.")]
        get;
    }

    /// <summary>
    /// Specifies the (optional) origin filtering by a pattern.
    /// </summary>
    [NotNull]
    string OriginPattern
    {
        // This property is never null when read. No filtering by origin is reported through
        // HasOriginPattern rather than through a null value.
        [Description("Specifies the (optional) origin filtering by a pattern.")]
        get;
        // Null is accepted on assignment, even though reading the property never returns null.
        [CanBeNull]
        set;
    }

    /// <summary>
    /// Specifies the (optional) publisher Id filtering.
    /// </summary>
    [NotNull]
    UAPublisherId PublisherId
    {
        // This property is never null. Whether it filters is reported by HasPublisherId.
        [Description("Specifies the (optional) publisher Id filtering.")]
        get;
        // Replacing the publisher Id changes the result of HasPublisherId.
        set;
    }

    /// <summary>
    /// Specifies filtering by given field values.
    /// </summary>
    [ElementsCanBeNull]
    [NotNull]
    BriviNex.BaseLib.Collections.Specialized.StringObjectDictionary RequiredFieldValueDictionary
    {
        // Dictionary values may be null, as the ElementsCanBeNull annotation shows. The dictionary
        // itself is never null.
        [Description("Specifies filtering by given field values.")]
        get;
        // Replacing the dictionary changes the result of HasRequiredFieldValues.
        set;
    }

    /// <summary>
    /// Specifies the (optional) writer group filtering.
    /// </summary>
    [NotNull]
    UAWriterGroupDescriptor WriterGroupDescriptor
    {
        // This property is never null. Whether it filters is reported by HasWriterGroupDescriptor.
        [Description("Specifies the (optional) writer group filtering.")]
        get;
        // Replacing the descriptor changes the result of HasWriterGroupDescriptor.
        set;
    }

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
    /// Determines whether the filter is strictly physical.
    /// </summary>
    [Description("Determines whether the filter is strictly physical.")]
    bool IsStrictlyPhysical([CanBeNull] string transportProfileUriString, bool assumeTopicTree);

    /// <summary>
    /// Logicalizes the filter, by removing the physical information from it.
    /// </summary>
    [Description("Logicalizes the filter, by removing the physical information from it.")]
    void Logicalize();

    /// <summary>
    /// Physicalizes the filter for the specified transport profile URI string.
    /// </summary>
    [Description("Physicalizes the filter for the specified transport profile URI string.")]
    void Physicalize([CanBeNull] string transportProfileUriString, bool assumeTopicTree, bool force);

    /// <summary>
    /// Physicalizes the required field values for the specified transport profile URI string.
    /// </summary>
    [Description("Physicalizes the required field values for the specified transport profile URI string.")]
    void PhysicalizeRequiredFieldValues([CanBeNull] string transportProfileUriString, bool force);

    /// <summary>
    /// Determines whether the required field values are strictly physical with the specified transport profile URI string.
    /// </summary>
    [Description("Determines whether the required field values are strictly physical with the specified transport profile URI string.")]
    bool RequiredFieldValuesAreStrictlyPhysical([CanBeNull] string transportProfileUriString);

    /// <summary>
    /// Determines whether the required field values require resolution with specified transport profile URI string.
    /// </summary>
    [Description("Determines whether the required field values require resolution with specified transport profile URI string.")]
    bool RequiredFieldValuesRequireResolution([CanBeNull] string transportProfileUriString);

    /// <summary>
    /// Determines whether the filter requires resolution with specified transport profile URI string.
    /// </summary>
    [Description("Determines whether the filter requires resolution with specified transport profile URI string.")]
    bool RequiresResolution([CanBeNull] string transportProfileUriString, bool assumeTopicTree);
}

}

/*
 * Exposes to COM clients the UADP-specific settings a dataset writer uses to place its dataset
 * message inside a network message: a fixed message size, the header content flags, a byte offset
 * and a network message number. It also repeats the object members, cloning and standard name that
 * the other parameter interfaces declare. Each integer setter is limited to 0 through 65535 and
 * throws ArgumentOutOfRangeException outside that range.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;


#region Support for COM Interop
#pragma warning disable 1591

#pragma warning disable IDE1006 // Naming Styles

namespace BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes
{
[CLSCompliant(false)]
[ComVisible(true)]
[Description("Represents UADP dataset message mapping specific dataset writer parameters.")]
[Guid("FE711423-3518-4B4F-B2E0-FB14BF6E5927")]
[InterfaceKind(ComInterfaceKind.DualInterfaceWithoutEnumerator)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_UADataSetWriterMessageParameters))]
public interface _UAUadpDataSetWriterMessageParameters
{
    [NotNull]
    [Description("Returns a string that represents the current object.")]
    string ToString();
    [Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([CanBeNull] object obj);
    [Description("Returns a hash code for the current object.")]
    int GetHashCode();
    [CanBeNull]
    [Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    Type GetType();
    [CanBeNull]
    [DispId(0)]
    [ImplementedThrough(typeof(object), "ToString")]
    string DisplayString { [Description("The display string for the current object.")] get; }
    [Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    object Clone();
    [NotNull]
    string StandardName { [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")] [ThrowsNothing] get; [param: CanBeNull] [Throws(typeof(ArgumentException))] set; }
    /// <summary>
    /// The size is in bytes and must fit 16 bits unsigned, so 65536 or a negative size is rejected
    /// by the setter.
    /// </summary>
    [ValueLimits(0, 65535)]
    int ConfiguredSize { [Description("Defines the fixed size in bytes a dataset message uses inside a network message.")] get; [Throws(typeof(ArgumentOutOfRangeException))] set; }
    UAUadpDataSetMessageContentMask DataSetMessageContentMask { [Description("Defines the flags for the content of the dataset message header.")] get; set; }
    /// <summary>
    /// The offset is counted from the start of the network message; 0 therefore places the dataset
    /// message at its first byte.
    /// </summary>
    [ValueLimits(0, 65535)]
    int DataSetOffset { [Description("Specifies the offset in bytes inside a network message at which the dataset message is located, relative to the beginning of the network message.")] get; [Throws(typeof(ArgumentOutOfRangeException))] set; }
    /// <summary>
    /// This applies to a fixed network message layout and takes the same 0 to 65535 range as the
    /// byte counts above.
    /// </summary>
    [ValueLimits(0, 65535)]
    int NetworkMessageNumber { [Description("The network message number in the case of a fixed network message layout.")] get; [Throws(typeof(ArgumentOutOfRangeException))] set; }
}
}
#pragma warning restore IDE1006 // Naming Styles

#pragma warning restore 1591
#endregion

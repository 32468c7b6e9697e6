/*
 * Exposes to COM clients the UADP network message settings of a writer group: dataset ordering,
 * the group version, the network message header flags, and the sampling and publishing offsets
 * within the publishing interval. The group version and the publishing offsets each have more than
 * one accessor, so a client whose compatibility attributes exclude one form can use another. Only
 * the group version members declare ValueLimits; the offsets and the ordering have none.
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
[Description("Represents the UADP network message mapping specific writer group parameters.")]
[Guid("868E2586-8FE3-447D-89F8-5B6787B75775")]
[InterfaceKind(ComInterfaceKind.DualInterfaceWithoutEnumerator)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_UAWriterGroupMessageParameters))]
public interface _UAUadpWriterGroupMessageParameters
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
    UADataSetOrdering DataSetOrdering { [Description("Defines the ordering of the dataset messages in the network messages.")] get; set; }
    /// <summary>
    /// The range 0 to 4294967295 needs a long. VB6 and VBScript callers, for which long is flagged
    /// unusable, set the same value through GroupVersionDateTime, or through GroupVersionInt32 for
    /// values up to 2147483647.
    /// </summary>
    [VB6Compatible(false)]
    [VBScriptCompatible(false)]
    [ValueLimits(0L, 4294967295L)]
    long GroupVersion { [Description("The time of the last layout change of the content of the network messages published by the writer group.")] get; [Throws(typeof(ArgumentOutOfRangeException))] set; }
    /// <summary>
    /// This is the same group version expressed as a date/time, an alternative to the numeric forms
    /// for clients that cannot pass a long.
    /// </summary>
    DateTime GroupVersionDateTime { [Description("The time of the last layout change of the content of the network messages published by the writer group, expressed as date/time.")] get; set; }
    [ValueLimits(0, 2147483647)]
    int GroupVersionInt32 { [Description("The time of the last layout change of the content of the network messages published by the writer group, as 32-bit signed integer.")] get; [Throws(typeof(ArgumentOutOfRangeException))] set; }
    UAUadpNetworkMessageContentMask NetworkMessageContentMask { [Description("Defines the optional header fields to be included in the network messages produced by the writer group.")] get; set; }
    /// <summary>
    /// This is a single offset, next to the array form below; unlike the reader's timing values, it
    /// declares no ValueLimits.
    /// </summary>
    double PublishingOffset { [Description("Defines the time in milliseconds for the offset in the publishing interval cycle of sending the network message to the network.")] get; set; }
    /// <summary>
    /// The offsets are typed as object[] with non-null items so late-bound clients can read them.
    /// The setter is flagged unusable from VB6, which writes the offsets through
    /// SetPublishingOffsets instead.
    /// </summary>
    [NotNull, ItemNotNull]
    object[] PublishingOffsets { [Description("An array that defines the time in milliseconds for the offset in the publishing interval cycle of sending the network message to the network.")] get; [VB6Compatible(false)] set; }
    double SamplingOffset { [Description("Defines the time in milliseconds for the offset of creating the network message in the publishing interval cycle.")] get; set; }
    /// <summary>
    /// This takes a typed double array by reference and must not receive null. It is flagged
    /// unusable from VBScript, which sets the same offsets through the PublishingOffsets property.
    /// </summary>
    [VBScriptCompatible(false)]
    [Description("An array that defines the time in milliseconds for the offset in the publishing interval cycle of sending the network message to the network.")]
    void SetPublishingOffsets([NotNull] ref double[] value);
}
}
#pragma warning restore IDE1006 // Naming Styles

#pragma warning restore 1591
#endregion

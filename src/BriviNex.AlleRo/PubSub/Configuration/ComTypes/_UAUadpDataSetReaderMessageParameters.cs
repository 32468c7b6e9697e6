/*
 * Exposes to COM clients the UADP-specific settings a dataset reader uses to select and time
 * incoming dataset messages. These cover a dataset class filter, the expected network message
 * header content and group version, and the message's position and timing within the publishing
 * cycle. Several settings appear twice: once in a type that the compatibility attributes exclude
 * for VBScript or VB6, and once in a form those clients can use. Both members of such a pair
 * describe the same field. Numeric setters are bounded by ValueLimits and throw
 * ArgumentOutOfRangeException outside them.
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
[Description("Represents UADP message mapping specific dataset reader parameters.")]
[Guid("94568946-BD82-4EEF-96D2-A90046059B44")]
[InterfaceKind(ComInterfaceKind.DualInterfaceWithoutEnumerator)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_UADataSetReaderMessageParameters))]
public interface _UAUadpDataSetReaderMessageParameters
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
    /// Guid is flagged unusable from VBScript, so script clients set the same filter through
    /// DataSetClassIdString. That setter accepts null, while its getter is declared never to return
    /// null.
    /// </summary>
    [VBScriptCompatible(false)]
    Guid DataSetClassId { [Description("Defines a dataset class related filter.")] get; set; }
    [NotNull]
    string DataSetClassIdString { [Description("Defines a dataset class related filter, expressed as a string.")] get; [param: CanBeNull] set; }
    UAUadpDataSetMessageContentMask DataSetMessageContentMask { [Description("Indicates the optional header fields included in the dataset messages.")] get; set; }
    /// <summary>
    /// The range 0 to 65535 is the 16-bit unsigned span, so setting 70000 or -1 throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    [ValueLimits(0, 65535)]
    int DataSetOffset { [Description("Defines the offset for the dataset message inside the corresponding network message.")] get; [Throws(typeof(ArgumentOutOfRangeException))] set; }
    /// <summary>
    /// The range 0 to 4294967295 is the full 32-bit unsigned span, which an int cannot hold, so a
    /// long is used. Because long is flagged unusable from VB6 and VBScript, GroupVersionDateTime
    /// and GroupVersionInt32 expose the same header field in other forms.
    /// </summary>
    [VB6Compatible(false)]
    [VBScriptCompatible(false)]
    [ValueLimits(0L, 4294967295L)]
    long GroupVersion { [Description("Defines the expected value in the group version field in the header of the network message.")] get; [Throws(typeof(ArgumentOutOfRangeException))] set; }
    DateTime GroupVersionDateTime { [Description("Defines the expected value in the group version field in the header of the network message, expressed as date/time.")] get; set; }
    /// <summary>
    /// This covers only the lower half of GroupVersion's range: 2147483647 is accepted, but a group
    /// version such as 3000000000 can be set only through GroupVersion.
    /// </summary>
    [ValueLimits(0, 2147483647)]
    int GroupVersionInt32 { [Description("Defines the expected value in the group version field in the header of the network message, as 32-bit signed integer.")] get; [Throws(typeof(ArgumentOutOfRangeException))] set; }
    UAUadpNetworkMessageContentMask NetworkMessageContentMask { [Description("Indicates the optional header fields included in the received network messages.")] get; set; }
    /// <summary>
    /// This is the position of the network message within one publishing interval, bounded by the
    /// same 16-bit range as DataSetOffset.
    /// </summary>
    [ValueLimits(0, 65535)]
    int NetworkMessageNumber { [Description("The number of the network message inside a publishing interval in which the dataset message is published.")] get; [Throws(typeof(ArgumentOutOfRangeException))] set; }
    /// <summary>
    /// ProcessingOffset, PublishingInterval and ReceiveOffset share a lower bound of 0 and an upper
    /// bound of double.MaxValue. So -0.5 throws ArgumentOutOfRangeException, while 0 or 250.0
    /// passes.
    /// </summary>
    [ValueLimits(0, double.MaxValue)]
    double ProcessingOffset { [Description("Defines the time in milliseconds for the offset in the publishing interval cycle when the received dataset must be processed by the application in the subscriber.")] get; [Throws(typeof(ArgumentOutOfRangeException))] set; }
    [ValueLimits(0, double.MaxValue)]
    double PublishingInterval { [Description("Indicates the rate the publisher sends network messages related to the DataSet.")] get; [Throws(typeof(ArgumentOutOfRangeException))] set; }
    [ValueLimits(0, double.MaxValue)]
    double ReceiveOffset { [Description("Defines the time in milliseconds for the offset in the publishing interval cycle for the expected reception time of the network message for the dataset from the network.")] get; [Throws(typeof(ArgumentOutOfRangeException))] set; }
}
}
#pragma warning restore IDE1006 // Naming Styles

#pragma warning restore 1591
#endregion

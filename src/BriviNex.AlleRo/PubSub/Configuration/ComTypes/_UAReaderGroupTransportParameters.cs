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
[Description(@"An abstract base type for transport mapping specific reader group parameters.")]
[Guid("C673BF39-897B-4A47-8552-F2464A9DE90C")]
[InterfaceKind(ComInterfaceKind.DualInterfaceWithoutEnumerator)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(BaseLib.ComTypes._Parameters))]
public interface _UAReaderGroupTransportParameters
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
    /// <summary>
    /// DispId 0 makes this the default member for late-bound callers, so a script that reads the
    /// object itself gets the same text that ToString produces.
    /// </summary>
    [CanBeNull]
    [DispId(0)]
    [ImplementedThrough(typeof(object), "ToString")]
    string DisplayString { [Description("The display string for the current object.")] get; }
    [Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    object Clone();
    /// <summary>
    /// Reading never throws and returns empty when no standard name applies; the setter accepts
    /// null but throws ArgumentException for a name it does not take.
    /// </summary>
    [NotNull]
    string StandardName { [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")] [ThrowsNothing] get; [param: CanBeNull] [Throws(typeof(ArgumentException))] set; }
}
}
#pragma warning restore IDE1006 // Naming Styles

#pragma warning restore 1591
#endregion

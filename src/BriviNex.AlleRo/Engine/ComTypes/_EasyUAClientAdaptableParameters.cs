/*
 * Declares the COM-visible, IUnknown-based interface through which COM clients read and replace
 * the adaptable parameters of a client object. These cover one sub-object each for discovery,
 * host, monitored item, session and subscription settings, plus a standard name and Reset.
 * MembersFrom ties its member set to _UAClientAdaptableParameters. Clients bind by vtable slot in
 * declaration order, so members must keep their order and the Guid must stay fixed.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Engine.ComTypes;

#region Private Interface _EasyUAClientAdaptableParameters
/// <summary>
/// An OPC-UA parameter object that can be used to modify behavior of isolated or non-isolated object. Private interface.
/// </summary>
/// <seealso cref="EasyUAClientAdaptableParameters"/>
/// <seealso cref="_IEasyUAClientComponent32.AdaptableParameters"/>
/// <seealso cref="_UAClientAdaptableParameters"/>
[CLSCompliant(false)]
[ComVisible(true)]
[System.ComponentModel.Description("Adaptable parameters for isolated or non-isolated OPC-UA client objects.")]
[Guid("6019F1FB-ED9A-409A-93D3-43C45EBA78A7")]
[InterfaceKind(ComInterfaceKind.Private)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_UAClientAdaptableParameters))]
public interface _EasyUAClientAdaptableParameters
{
    #region Predictable Object Methods
    /// <summary>
    /// The new modifier hides the Object member, so these object-like methods become vtable entries
    /// that COM clients can call.
    /// </summary>
    [NotNull]
    [System.ComponentModel.Description("Returns a string that represents the current object.")]
    new string ToString();

    [System.ComponentModel.Description("Determines whether the specified object is equal to the current object.")]
    new bool Equals([CanBeNull] object obj);

    [System.ComponentModel.Description("Returns a hash code for the current object.")]
    new int GetHashCode();

    [CanBeNull]
    [System.ComponentModel.Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    new Type GetType();
    #endregion

    #region Predictable Object Properties
    /// <summary>
    /// DispId(0) marks the default member for COM, and the display text is produced through
    /// Object.ToString.
    /// </summary>
    [CanBeNull]
    [DispId(0)]
    [ImplementedThrough(typeof(Object), nameof(Object.ToString))]
    string DisplayString { [System.ComponentModel.Description("The display string for the current object.")] get; }
    #endregion

    #region Predictable Extra Methods

    /// <summary>
    /// Declared as returning object, so COM callers receive an untyped reference and must query or
    /// cast it to use the copy as parameters.
    /// </summary>
    [System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    object Clone();
    #endregion

    #region Properties - Public Methods - Actual

    #region Predictable Properties and Methods from UAClientAdaptableParameters

    /// <summary>
    /// The getter is declared never to throw and never to return null, giving an empty string when
    /// the combination has no standard name. The setter accepts null but is declared to throw
    /// ArgumentException for some values.
    /// </summary>
    [NotNull]
    string StandardName { [System.ComponentModel.Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")] [ThrowsNothing] get; [CanBeNull] [Throws(typeof(ArgumentException))] set; }

    /// <summary>
    /// Each sub-parameter property is declared non-null, and InvalidValue records null as an
    /// assignment that should raise ArgumentNullException. The same rule applies to the host,
    /// monitored item, session and subscription objects below.
    /// </summary>
    [NotNull]
    [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
    UADiscoveryParameters DiscoveryParameters { [System.ComponentModel.Description("Contains parameters that influence the behavior of the component on the discovery level.")] get; set; }

    [NotNull]
    [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
    UAHostParameters HostParameters { [System.ComponentModel.Description("Contains parameters that influence the behavior of the component on the host level.")] get; set; }

    [NotNull]
    [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
    UAClientMonitoredItemParameters MonitoredItemParameters { [System.ComponentModel.Description("Contains parameters that influence the behavior of the component on the monitored item level.")] get; set; }

    [NotNull]
    [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
    UASmartClientSessionParameters SessionParameters { [System.ComponentModel.Description("Contains parameters that influence the behavior of the component on the session level.")] get; set; }

    [NotNull]
    [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
    UAClientSubscriptionParameters SubscriptionParameters { [System.ComponentModel.Description("Contains parameters that influence the behavior of the component on the subscription level.")] get; set; }

    /// <summary>
    /// Restores the properties to their defaults, as its description states. Unlike the instance
    /// parameters' Reset, it carries no ThrowsNothing declaration.
    /// </summary>
    [System.ComponentModel.Description("Sets the object properties back to their defaults.")]
    void Reset();
    #endregion
    #endregion
}
#endregion

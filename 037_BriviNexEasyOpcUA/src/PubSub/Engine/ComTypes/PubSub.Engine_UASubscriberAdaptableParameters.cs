/*
 * Defines the COM-visible, dual-interface parameter set that tells OPC UA PubSub subscribers
 * apart, holding StandardName and ResolverParameters. It redeclares the System.Object members,
 * Clone and the DisplayString default member, so that COM clients, which see only interface
 * members, can reach them. Unlike the two plugin parameter interfaces, it has no Reset.
 */
using System;
using System.Runtime.InteropServices;
using BriviNex.BaseLib;
using BriviNex.BaseLib.OperationModel;
using Annotations = JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.PubSub.Engine.ComTypes
{
/// <summary>
/// The Guid fixes the COM interface ID. Keep it and the member order unchanged, since
/// dual-interface clients depend on both.
/// </summary>
[global::System.CLSCompliant(false)]
[global::System.Runtime.InteropServices.ComVisible(true)]
[global::System.Runtime.InteropServices.Guid("B567F45D-4581-40FC-9555-FA826E3477AD")]
[global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
[global::BriviNex.BaseLib.Annotations.InterfaceKindAttribute(global::BriviNex.BaseLib.Annotations.ComInterfaceKind.ComImplementableInterface)]
[global::BriviNex.BaseLib.Annotations.MembersFromAttribute(typeof(global::BriviNex.BaseLib.ComTypes._Parameters))]
[global::System.ComponentModel.Description("Values that differentiate the OPC-UA subscribers.")]
public interface _UASubscriberAdaptableParameters
{
    [global::System.ComponentModel.Description("Returns a string that represents the current object.")]
    [Annotations.CanBeNull]
    new string ToString();

    [global::System.ComponentModel.Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([Annotations.CanBeNull] object obj);

    [global::System.ComponentModel.Description("Returns a hash code for the current object.")]
    int GetHashCode();

    [global::System.ComponentModel.Description("Gets the Type of the current instance.")]
    [Annotations.CanBeNull]
    new global::System.Type GetType();

    [global::System.ComponentModel.Description("The display string for the current object.")]
    [Annotations.CanBeNull]
    [global::System.Runtime.InteropServices.DispId(0)]
    [global::BriviNex.BaseLib.Annotations.ImplementedThroughAttribute(typeof(object), nameof(ToString))]
    string DisplayString
    {
        get;
    }

    [global::System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
    [return: Annotations.NotNull]
    object Clone();

    [global::System.ComponentModel.Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
    [Annotations.NotNull]
    string StandardName
    {
        get;
        // An assigned null is accepted, but the getter must never return null, so implementations
        // store a non-null value in its place.
        [param: Annotations.CanBeNull]
        set;
    }

    /// <summary>
    /// The property-level NotNull has no setter override here, unlike StandardName, so null should
    /// be neither assigned nor returned.
    /// </summary>
    [global::System.ComponentModel.Description("Defines OPC UA PubSub resolver parameters.")]
    [Annotations.NotNull]
    EasyUAPubSubResolverParameters ResolverParameters
    {
        get;
        set;
    }

}

}

/*
 * Declares the COM-visible interface for the arguments of an OPC-A&E event subscription. These are
 * the server descriptor, the subscription parameters, the refresh-when-active switch and a
 * caller-supplied state object. No base interface is declared. Members of System.Object and of
 * each argument interface named in the regions are repeated directly, in an order that fixes the
 * IUnknown vtable layout.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
using Object = System.Object;
using String = System.String;
using Type = System.Type;

namespace BriviNex.EasyOpc.AlarmsAndEvents.OperationModel.ComTypes
{
    [PublicAPI]
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("Holds an OPC server descriptor, event subscription parameters, and possibly a callback method, as arguments to subscription operation.")]
    [Guid("D3B65F45-3ED9-4482-84F2-E13D0F4F0B3E")]
    [InterfaceKind(ComInterfaceKind.Class)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [MembersFrom(typeof(_AEEventsSubscriptionArguments))]
    public interface _EasyAEEventsSubscriptionArguments
    {
        #region Selected members of System.Object
        [Description("Returns a string that represents the current object.")]
        [CanBeNull]
        new String ToString();

        [Description("Determines whether the specified object is equal to the current object.")]
        new Boolean Equals([CanBeNull] Object obj);

        [Description("Returns a hash code for the current object.")]
        new Int32 GetHashCode();

        [Description("Gets the Type of the current instance.")]
        [CanBeNull]
        [ThrowsNothing]
        new Type GetType();
        #endregion

        #region Informative members inherited from System.Object

        /// <summary>
        /// DispId 0 makes DisplayString the default member, so COM clients reading the object's
        /// default value get this string.
        /// </summary>
        [DispId(0)]
        [ImplementedThrough(typeof(Object), nameof(ToString))]
        [CanBeNull]
        String DisplayString { [Description("The display string for the current object.")] get; }
        #endregion

        #region Selected members of BriviNex.BaseLib.OperationModel.ComTypes._OperationArguments

        /// <summary>
        /// Clone returns Object, while MemberwiseClone at the end returns
        /// EasyAEEventsSubscriptionArguments; the two are separate members with separate vtable
        /// slots.
        /// </summary>
        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        Object Clone();
        #endregion

        #region Selected members of BriviNex.BaseLib.OperationModel.ComTypes._Arguments
        /// <summary>
        /// State is CanBeNull, so null is a permitted value here, unlike ServerDescriptor and
        /// SubscriptionParameters below.
        /// </summary>
        [CanBeNull]
        Object State { [Description("An arbitrary object associated with the Handle.")] get; set; }

        [Description("Sets an arbitrary object associated with the operation.")]
        void SetState([CanBeNull] Object state);
        #endregion

        #region Selected members of BriviNex.EasyOpc.OperationModel.ComTypes._ComponentArguments
        /// <summary>
        /// ServerDescriptor and SubscriptionParameters are both declared never null, and assigning
        /// null to either is marked invalid, paired with ArgumentNullException.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        ServerDescriptor ServerDescriptor { [Description("Gets or sets the OPC server descriptor that is an argument to the operation.")] get; set; }
        #endregion

        #region Selected members of BriviNex.EasyOpc.AlarmsAndEvents.OperationModel.ComTypes._AEEventsSubscriptionArguments
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        AESubscriptionParameters SubscriptionParameters { [Description("Subscription parameters to be used when the subscription is created.")] get; set; }

        /// <summary>
        /// RefreshWhenActive is the only member here carrying PropertyBehavior(true); per its
        /// description, setting it makes the subscription refresh after each successful connection.
        /// </summary>
        [PropertyBehavior(true)]
        Boolean RefreshWhenActive { [Description("When set, the subscription will automatically perform a Refresh after each successful connection to the server.")] get; set; }
        #endregion

        #region Selected members of BriviNex.EasyOpc.AlarmsAndEvents.OperationModel.ComTypes._EasyAEEventsSubscriptionArguments
        /// <summary>
        /// MemberwiseClone is declared as this interface's own member and returns the concrete
        /// EasyAEEventsSubscriptionArguments class rather than Object.
        /// </summary>
        [Description("Creates a new object that is a memberwise copy of the current instance.")]
        [NotNull]
        EasyAEEventsSubscriptionArguments MemberwiseClone();
        #endregion
    }
}

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.EasyOpc.UA.ComTypes;
using JetBrains.Annotations;
// ReSharper disable PartialTypeWithSinglePart

namespace BriviNex.EasyOpc.UA.AlarmsAndConditions.ComTypes
{
    /// <summary>
    /// Each member's position in this interface fixes its COM vtable slot, and the Guid identifies
    /// the interface to COM callers. Reordering, inserting or removing members, or changing the
    /// Guid, breaks clients already built against it. Add new members at the end only. Because the
    /// interface derives from IUnknown alone, script callers cannot bind late through it. The
    /// Object members below, including GetType re-declared with "new", are listed so that COM
    /// callers can reach them.
    /// </summary>
    [ComVisible(true)]
    [CLSCompliant(false)]
    [Guid("E1916D61-718B-41E2-9F77-D012769D29E6")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Description("A specialized OPC UA client object for alarms and conditions.")]
    [InterfaceKind(ComInterfaceKind.Client)]
    [MembersFrom(typeof(_EasyUASpecializedClient))]
    public interface _EasyUAAlarmsAndConditionsClient
    {
        #region ToString, Equals, GetHashCode and GetType

        // ============================================================
        #region ToString, Equals, GetHashCode and GetType
        // ReSharper disable UnusedMemberInSuper.Global

        /// <summary>
        ///  Returns a string that represents the current object.
        /// </summary>
        [NotNull]
        [Description("Returns a string that represents the current object.")]
        String ToString();

        /// <summary>
        ///  Determines whether the specified object is equal to the current object.
        /// </summary>
        [Description("Determines whether the specified object is equal to the current object.")]
        Boolean Equals([CanBeNull] Object obj);

        /// <summary>
        ///  Returns a hash code for the current object.
        /// </summary>
        [Description("Returns a hash code for the current object.")]
        Int32 GetHashCode();

        /// <summary>
        /// Gets the <see cref="Type"/> of the current instance.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        new Type GetType();

        // ReSharper restore UnusedMemberInSuper.Global
        #endregion

        #endregion
        #region DisplayString

        // ============================================================
        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [CanBeNull]
        [DispId(0)]
        [ImplementedThroughAttribute(typeof(Object), "ToString")]
        String DisplayString
        {
            // DispId(0) makes this the default member, so a COM caller that uses the object where
            // a value is expected gets this string. It is annotated CanBeNull even though
            // ToString, which supplies it, is annotated NotNull. Keep the two annotations
            // consistent with whatever the implementation actually returns.
            [Description("The display string for the current object.")]
            get;
        }

        #endregion
        #region CustomReference

        // ============================================================
        /// <summary>
        /// Can be used to distinguish otherwise equal widgets.
        /// </summary>
        [NotNull]
        String CustomReference
        {
            // The getter is promised never to return null, while the setter below accepts null.
            // The implementation therefore has to turn an assigned null into a non-null value
            // before it is read back.
            [Description("Can be used to distinguish otherwise equal widgets.")]
            get;
            // Null is accepted here despite the NotNull contract on the getter. Tightening this
            // setter to reject null would break callers that clear the reference by assigning
            // null.
            [CanBeNull]
            set;
        }

        #endregion
        #region Clone

        // ============================================================
        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        [NotNull]
        [Description("Creates a new object that is a copy of the current instance.")]
        Object Clone();

        #endregion
        #region GetService and GetServiceByName

        // ============================================================

        /// <summary>
        /// Gets the service object of the specified type.
        /// </summary>
        [CanBeNull]
        [Description("Gets the service object of the specified type.")]
        [Throws(typeof (ArgumentNullException))]
        Object GetService([NotNull] Type serviceType);

        /// <summary>
        /// Gets the service object of the specified type, given by type name.
        /// </summary>
        [CanBeNull]
        [Description("Gets the service object of the specified type, given by type name.")]
        Object GetServiceByName([CanBeNull] String serviceTypeName);

        #endregion
        #region ValueEquals

        // ============================================================

        /// <summary>
        /// Determines whether this instance has the same value as a given other instance.
        /// </summary>
        [Description("Determines whether this instance has the same value as a given other instance.")]
        Boolean ValueEquals([CanBeNull] Object other);

        #endregion
        #region ClientSelector

        // ============================================================
        /// <summary>
        /// The selector of the client object that is used for the specialized client operations.
        /// </summary>
        [CanBeNull]
        EasyUAClientSelector ClientSelector
        {
            // The getter is declared to throw nothing, yet it may return null. Callers must check
            // for null before using the selector, because the setter cannot be used to restore
            // null.
            [Description("The selector of the client object that is used for the specialized client operations.")]
            [ThrowsNothing]
            get;
            // Assigning null raises ArgumentNullException, so a null value can be read from the
            // getter but never written back through this setter.
            [Throws(typeof (ArgumentNullException))]
            // ReSharper disable once PropertyCanBeMadeInitOnly.Global
            set;
        }

        #endregion
        #region IsDerived

        // ============================================================
        /// <summary>
        /// Determines whether this specialized client has been derived from an OPC UA client object.
        /// </summary>
        Boolean IsDerived
        {
            [Description("Determines whether this specialized client has been derived from an OPC UA client object.")]
            get;
        }

        #endregion
        #region AsClient

        // ============================================================
        /// <summary>
        /// Returns the client object upon which this specialized client is built.
        /// </summary>
        [NotNull]
        [Description("Returns the client object upon which this specialized client is built.")]
        [Throws(typeof (NotSupportedException))]
        _EasyUAClient AsClient();

        #endregion
        #region Acknowledge

        // ============================================================
        /// <summary>
        /// The <c>Acknowledge</c> Method is used to acknowledge an Event Notification for a Condition instance state where <c>AckedState</c> is FALSE.
        /// </summary>
        [Description("The Acknowledge Method is used to acknowledge an Event Notification for a Condition instance state where AckedState is FALSE.")]
        void Acknowledge([NotNull] Object endpointDescriptor, [NotNull] Object objectOrConditionNodeDescriptor,
            [NotNull] Object eventId, [CanBeNull] String comment);

        #endregion
        #region AddComment

        // ============================================================
        /// <summary>
        /// The <c>AddComment</c> Method is used to apply a comment to a specific state of a Condition instance.
        /// </summary>
        [Description("The AddComment Method is used to apply a comment to a specific state of a Condition instance.")]
        void AddComment([NotNull] Object endpointDescriptor, [NotNull] Object objectOrConditionNodeDescriptor,
            [NotNull] Object eventId, [CanBeNull] String comment);

        #endregion
        #region Confirm

        // ============================================================
        /// <summary>
        /// The <c>Confirm</c> Method is used to confirm an Event Notifications for a Condition instance state where <c>ConfirmedState</c> is FALSE.
        /// </summary>
        [Description("The Confirm Method is used to confirm an Event Notifications for a Condition instance state where ConfirmedState is FALSE.")]
        void Confirm([NotNull] Object endpointDescriptor, [NotNull] Object objectOrConditionNodeDescriptor,
            [NotNull] Object eventId, [CanBeNull] String comment);

        #endregion
        #region Disable

        // ============================================================
        /// <summary>
        /// The <c>Disable</c> Method is used to change a Condition instance to the <c>Disabled</c> state.
        /// </summary>
        [Description("The Disable Method is used to change a Condition instance to the Disabled state.")]
        void Disable([NotNull] Object endpointDescriptor, [NotNull] Object objectOrConditionNodeDescriptor);

        #endregion
        #region Enable

        // ============================================================
        /// <summary>
        /// The <c>Enable</c> Method is used to change a Condition instance to the enabled state.
        /// </summary>
        [Description("The Enable Method is used to change a Condition instance to the enabled state.")]
        void Enable([NotNull] Object endpointDescriptor, [NotNull] Object objectOrConditionNodeDescriptor);

        #endregion
        #region OneShotShelve

        // ============================================================
        /// <summary>
        /// The <c>OneShotShelve</c> Method sets the <c>AlarmCondition</c> to the <c>OneShotShelved</c> state.
        /// </summary>
        [Description("The OneShotShelve Method sets the AlarmCondition to the OneShotShelved state.")]
        void OneShotShelve([NotNull] Object endpointDescriptor, [NotNull] Object objectOrConditionNodeDescriptor);

        #endregion
        #region Respond

        // ============================================================
        /// <summary>
        /// <c>Respond</c> is used to pass the selected response option and end the dialog. <c>DialogState/Id</c> will return to <c>FALSE</c>.
        /// </summary>
        [Description("Respond is used to pass the selected response option and end the dialog. DialogState/Id will return to FALSE.")]
        void Respond([NotNull] Object endpointDescriptor, [NotNull] Object objectOrConditionNodeDescriptor,
            Int32 selectedResponse);

        #endregion
        #region TimedShelve

        // ============================================================
        /// <summary>
        /// The <c>TimedShelve</c> Method sets the <c>AlarmCondition</c> to the <c>TimedShelved</c> state.
        /// </summary>
        [Description("The TimedShelve Method sets the AlarmCondition to the TimedShelved state.")]
        void TimedShelve([NotNull] Object endpointDescriptor, [NotNull] Object objectOrConditionNodeDescriptor,
            Double millisecondsShelvingTime);

        #endregion
        #region Unshelve

        // ============================================================
        /// <summary>
        /// The <c>Unshelve</c> Method sets the <c>AlarmCondition</c> to the <c>Unshelved</c> state.
        /// </summary>
        [Description("The Unshelve Method sets the AlarmCondition to the Unshelved state.")]
        void Unshelve([NotNull] Object endpointDescriptor, [NotNull] Object objectOrConditionNodeDescriptor);

        #endregion
    }
}

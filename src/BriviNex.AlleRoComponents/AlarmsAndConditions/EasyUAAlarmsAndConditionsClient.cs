using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AlarmsAndConditions.ComTypes;
using BriviNex.EasyOpc.UA.ComTypes;

namespace BriviNex.EasyOpc.UA.AlarmsAndConditions
{
    /// <summary>
	/// A specialized OPC UA client object for alarms and conditions.
	/// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(_EasyUAAlarmsAndConditionsClient))]
    [ComVisible(true)]
    [Description("A specialized OPC UA client object for alarms and conditions.")]
    [Designable]
    [DisplayName("AlleRo Alarms And Conditions Client")]
    [Guid("BDE0A98B-801E-4A29-9428-946B7378E803")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ToolboxBitmap(typeof(EasyUAAlarmsAndConditionsClient))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class EasyUAAlarmsAndConditionsClient : EasyUAAlarmsAndConditionsClientCore, _EasyUAAlarmsAndConditionsClient
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public EasyUAAlarmsAndConditionsClient()
        {
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="alarmsAndConditionsClient">Specialized client object to create a copy of.</param>
        public EasyUAAlarmsAndConditionsClient([NotNull] EasyUAAlarmsAndConditionsClient alarmsAndConditionsClient)
            : base(alarmsAndConditionsClient.PassThroughNonNull(nameof(alarmsAndConditionsClient)))
        {
        }

        /// <summary>
        /// Constructor that connects the client with an existing inner <see cref="IEasyUAClient"/>.
        /// The client shares the inner <see cref="IEasyUAClient"/> with the caller.
        /// </summary>
        /// <remarks>
        /// This is an interoperability constructor.
        /// It is intended primarily for applications that already have an instance of <see cref="EasyUAClient"/>,
        /// for example acquired through the <see cref="EasyUAClient.Default"/> static property,
        /// and therefore have no need for additional instance.
        /// </remarks>
        public EasyUAAlarmsAndConditionsClient([NotNull] IEasyUAClient originalClient)
            : base(originalClient.PassThroughNonNull(nameof(originalClient)))
        {
        }

        /// <summary>
        /// Serialization constructor
        /// </summary>
        private EasyUAAlarmsAndConditionsClient([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
        }

        /// <summary>
        /// Clones this object.
        /// </summary>
        /// <returns>A copy of this object.</returns>
        public override object Clone()
        {
            return this.DeepClone();
        }

        #region _EasyUAAlarmsAndConditionsClient Members

        // This is hidden from the debugger because it only repeats ToString.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _EasyUAAlarmsAndConditionsClient.DisplayString
        {
            get { return this.ToString(); }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _EasyUAAlarmsAndConditionsClient.CustomReference
        {
            [ThrowsNothing]
            get { return this.CustomReference; }
            [ThrowsNothing]
            set { this.CustomReference = value ?? ""; }
        }

        _EasyUAClient _EasyUAAlarmsAndConditionsClient.AsClient()
        {
            // The cast reaches the explicit implementation of the specialized client interface, so
            // both interfaces share one behavior.
            return ((_EasyUASpecializedClient)this).AsClient();
        }

        object _EasyUAAlarmsAndConditionsClient.GetServiceByName(string serviceTypeName)
        {
            // The service type name is passed through as given, and resolving it is left to the
            // specialized client implementation.
            return ((_EasyUASpecializedClient)this).GetServiceByName(serviceTypeName);
        }

        /// <summary>
        /// Acknowledges specified event related to an object or a condition.
        /// </summary>
        /// <param name="endpointDescriptor">Endpoint descriptor (in the object model sense).</param>
        /// <param name="objectOrConditionNodeDescriptor">Object or condition node descriptor
        /// (of the node representing an object or a condition).</param>
        /// <param name="eventId">Event id (a byte array of the event).</param>
        /// <param name="comment">Comment to accompany the acknowledgment.</param>
        void _EasyUAAlarmsAndConditionsClient.Acknowledge(object endpointDescriptor, object objectOrConditionNodeDescriptor,
            object eventId, string comment)
        {
            // Check parameters
            Always.Requires<ArgumentNullException>((endpointDescriptor != null), nameof(endpointDescriptor));
            // Acknowledge, AddComment and Confirm also require the event id. The operations that
            // work only on the condition check just the two descriptors.
            Always.Requires<ArgumentNullException>((objectOrConditionNodeDescriptor != null), nameof(objectOrConditionNodeDescriptor));
            Always.Requires<ArgumentNullException>((eventId != null), nameof(eventId));

            // Perform the operation
            try
            {
                // COM hands the event id over as an object array, not a byte array, so each
                // element is converted one by one with Convert.ToByte. An element outside 0 to 255
                // throws OverflowException, and an argument that is not an object array throws
                // InvalidCastException. An empty array yields an empty event id. A null comment is
                // sent as an empty string.
                this.Acknowledge((UAEndpointDescriptor) endpointDescriptor, (UANodeDescriptor)objectOrConditionNodeDescriptor,
                    ((object[]) eventId).Select(Convert.ToByte).ToArray(), comment ?? string.Empty);
            }
            catch (OperationException exception)
            {
                // The OperationException wrapper is removed, and the innermost cause is thrown
                // instead, so COM callers get the error that actually occurred. The same
                // unwrapping is repeated in every operation below.
                throw(exception.InnerException.GetBaseException());
            }
        }

        /// <summary>
        /// Adds comment to an alarm event.
        /// </summary>
        /// <param name="endpointDescriptor">Endpoint descriptor (in the object model sense).</param>
        /// <param name="objectOrConditionNodeDescriptor">Object or condition node descriptor
        /// (of the node representing an object or a condition).</param>
        /// <param name="eventId">Event id (a byte array of the event).</param>
        /// <param name="comment">Comment to be added.</param>
        void _EasyUAAlarmsAndConditionsClient.AddComment(object endpointDescriptor,
            object objectOrConditionNodeDescriptor, object eventId, string comment)
        {
            // Check parameters
            Always.Requires<ArgumentNullException>((endpointDescriptor != null), nameof(endpointDescriptor));
            Always.Requires<ArgumentNullException>((objectOrConditionNodeDescriptor != null), nameof(objectOrConditionNodeDescriptor));
            Always.Requires<ArgumentNullException>((eventId != null), nameof(eventId));

            // Perform the operation
            try
            {
                // This uses the same event id conversion and null comment rule as Acknowledge, so
                // a value outside the byte range or a non-array argument fails here before any
                // call is made.
                this.AddComment((UAEndpointDescriptor)endpointDescriptor, (UANodeDescriptor)objectOrConditionNodeDescriptor,
                    ((object[]) eventId).Select(Convert.ToByte).ToArray(), comment ?? string.Empty);
            }
            catch (OperationException exception)
            {
                throw (exception.InnerException.GetBaseException());
            }
        }

        /// <summary>
        /// Confirms specified event related to an object or a condition.
        /// </summary>
        /// <param name="endpointDescriptor">Endpoint descriptor (in the object model sense).</param>
        /// <param name="objectOrConditionNodeDescriptor">Object or condition node descriptor
        /// (of the node representing an object or a condition).</param>
        /// <param name="eventId">Event id (a byte array of the event).</param>
        /// <param name="comment">Comment to accompany the confirmation.</param>
        void _EasyUAAlarmsAndConditionsClient.Confirm(object endpointDescriptor,
            object objectOrConditionNodeDescriptor, object eventId, string comment)
        {
            // Check parameters
            Always.Requires<ArgumentNullException>((endpointDescriptor != null), nameof(endpointDescriptor));
            Always.Requires<ArgumentNullException>((objectOrConditionNodeDescriptor != null), nameof(objectOrConditionNodeDescriptor));
            Always.Requires<ArgumentNullException>((eventId != null), nameof(eventId));

            // Perform the operation
            try
            {
                // This uses the same event id conversion and null comment rule as Acknowledge.
                this.Confirm((UAEndpointDescriptor)endpointDescriptor, (UANodeDescriptor)objectOrConditionNodeDescriptor,
                    ((object[]) eventId).Select(Convert.ToByte).ToArray(), comment ?? string.Empty);
            }
            catch (OperationException exception)
            {
                throw (exception.InnerException.GetBaseException());
            }
        }

        /// <summary>
        /// Disables specified condition.
        /// </summary>
        /// <param name="endpointDescriptor">Endpoint descriptor (in the object model sense).</param>
        /// <param name="objectOrConditionNodeDescriptor">Object or condition node descriptor
        /// (of the node representing an object or a condition).</param>
        void _EasyUAAlarmsAndConditionsClient.Disable(object endpointDescriptor,
            object objectOrConditionNodeDescriptor)
        {
            // Check parameters
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(objectOrConditionNodeDescriptor, nameof(objectOrConditionNodeDescriptor));

            // Perform the operation
            try
            {
                // The descriptors are cast directly, so an object of another type throws
                // InvalidCastException here rather than an ArgumentException.
                this.Disable((UAEndpointDescriptor)endpointDescriptor, (UANodeDescriptor)objectOrConditionNodeDescriptor);
            }
            catch (OperationException exception)
            {
                throw (exception.InnerException.GetBaseException());
            }
        }

        /// <summary>
        /// Enables specified condition.
        /// </summary>
        /// <param name="endpointDescriptor">Endpoint descriptor (in the object model sense).</param>
        /// <param name="objectOrConditionNodeDescriptor">Object or condition node descriptor
        /// (of the node representing an object or a condition).</param>
        void _EasyUAAlarmsAndConditionsClient.Enable(object endpointDescriptor, object objectOrConditionNodeDescriptor)
        {
            // Check parameters
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(objectOrConditionNodeDescriptor, nameof(objectOrConditionNodeDescriptor));

            // Perform the operation
            try
            {
                this.Enable((UAEndpointDescriptor)endpointDescriptor, (UANodeDescriptor)objectOrConditionNodeDescriptor);
            }
            catch (OperationException exception)
            {
                throw (exception.InnerException.GetBaseException());
            }
        }

        /// <summary>
        /// Shelves forever specified condition.
        /// The condition can be unshelved only through <see cref="Unshelve"/>.
        /// </summary>
        /// <param name="endpointDescriptor">Endpoint descriptor (in the object model sense).</param>
        /// <param name="objectOrConditionNodeDescriptor">Object or condition node descriptor
        /// (of the node representing an object or a condition).</param>
        void _EasyUAAlarmsAndConditionsClient.OneShotShelve(object endpointDescriptor,
            object objectOrConditionNodeDescriptor)
        {
            // Check parameters
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(objectOrConditionNodeDescriptor, nameof(objectOrConditionNodeDescriptor));

            // Perform the operation
            try
            {
                this.OneShotShelve((UAEndpointDescriptor)endpointDescriptor,
                    (UANodeDescriptor)objectOrConditionNodeDescriptor);
            }
            catch (OperationException exception)
            {
                throw (exception.InnerException.GetBaseException());
            }
        }

        /// <summary>
        /// Responds to condition.
        /// </summary>
        /// <param name="endpointDescriptor">Endpoint descriptor (in the object model sense).</param>
        /// <param name="objectOrConditionNodeDescriptor">Object or condition node descriptor
        /// (of the node representing an object or a condition).</param>
        /// <param name="selectedResponse">The response.</param>
        void _EasyUAAlarmsAndConditionsClient.Respond(object endpointDescriptor,
            object objectOrConditionNodeDescriptor, int selectedResponse)
        {
            // Check parameters
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(objectOrConditionNodeDescriptor, nameof(objectOrConditionNodeDescriptor));

            // Perform the operation
            try
            {
                // The selected response is forwarded unchanged, and no range check is made on it
                // at this level.
                this.Respond((UAEndpointDescriptor)endpointDescriptor,
                    (UANodeDescriptor)objectOrConditionNodeDescriptor, selectedResponse);
            }
            catch (OperationException exception)
            {
                throw (exception.InnerException.GetBaseException());
            }
        }

        /// <summary>
        /// Timed-shelves specified condition for given time.
        /// </summary>
        /// <param name="endpointDescriptor">Endpoint descriptor (in the object model sense).</param>
        /// <param name="objectOrConditionNodeDescriptor">Object or condition node descriptor
        /// (of the node representing an object or a condition).</param>
        /// <param name="millisecondsShelvingTime">Number of milliseconds to shelve.</param>
        /// <remarks>
        /// The condition can be unshelved preemptively through <see cref="Unshelve"/>.
        /// </remarks>
        void _EasyUAAlarmsAndConditionsClient.TimedShelve(object endpointDescriptor,
            object objectOrConditionNodeDescriptor, double millisecondsShelvingTime)
        {
            // Check parameters
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(objectOrConditionNodeDescriptor, nameof(objectOrConditionNodeDescriptor));

            // Perform the operation
            try
            {
                // The shelving time is forwarded unchanged as a double in milliseconds, and no
                // range check is made on it at this level.
                this.TimedShelve((UAEndpointDescriptor)endpointDescriptor,
                    (UANodeDescriptor)objectOrConditionNodeDescriptor, millisecondsShelvingTime);
            }
            catch (OperationException exception)
            {
                throw (exception.InnerException.GetBaseException());
            }
        }

        /// <summary>
        /// Unshelves specified condition.
        /// </summary>
        /// <param name="endpointDescriptor">Endpoint descriptor (in the object model sense).</param>
        /// <param name="objectOrConditionNodeDescriptor">Object or condition node descriptor
        /// (of the node representing an object or a condition).</param>
        void _EasyUAAlarmsAndConditionsClient.Unshelve(object endpointDescriptor, object objectOrConditionNodeDescriptor)
        {
            // Check parameters
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(objectOrConditionNodeDescriptor, nameof(objectOrConditionNodeDescriptor));

            // Perform the operation
            try
            {
                this.Unshelve((UAEndpointDescriptor)endpointDescriptor,
                    (UANodeDescriptor)objectOrConditionNodeDescriptor);
            }
            catch (OperationException exception)
            {
                throw (exception.InnerException.GetBaseException());
            }
        }

        #endregion

        [NotNull]
        private EasyUAAlarmsAndConditionsClient DeepClone()
        {
            // Cloning goes through the copy constructor, so any state added later must be copied
            // there for Clone to include it.
            return new EasyUAAlarmsAndConditionsClient(this);
        }

        Type _EasyUAAlarmsAndConditionsClient.GetType()
        {
            // This is exposed explicitly so that COM clients can get the runtime type, which is
            // always EasyUAAlarmsAndConditionsClient because the class is sealed.
            return base.GetType();
        }
    }
}

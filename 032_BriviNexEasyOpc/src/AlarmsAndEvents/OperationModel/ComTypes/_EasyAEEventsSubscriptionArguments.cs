using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.ComTypes;
using BriviNex.BaseLib.Runtime.InteropServices;
using BriviNex.BaseLib.Testing;
using System;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.AlarmsAndEvents.OperationModel.ComTypes
{
	/// <summary>
	/// Holds an OPC server descriptor, event subscription parameters, and possibly a callback method, as arguments to subscription operation.
	/// </summary>
	[CLSCompliant(false)]
	[ComVisible(true)]
	[Description("Holds an OPC server descriptor, event subscription parameters, and possibly a callback method, as arguments to subscription operation.")]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
	[ContractClass(typeof(EasyAEEventsSubscriptionArgumentsContract))]
	[Guid("D3B65F45-3ED9-4482-84F2-E13D0F4F0B3E")]
	[InterfaceKind(ComInterfaceKind.ClassInterface)]
	[MembersFrom(typeof(_AEEventsSubscriptionArguments))]
	public interface _EasyAEEventsSubscriptionArguments
	{
		#region '_AEEventsSubscriptionArguments' part

		#region Public methods

		/// <summary>
		/// Gets the <see cref="Type"/> of the current instance.
		/// </summary>
		[Description("Gets the Type of the current instance.")]
		[CanBeNull]
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		[SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
		new
		Type GetType();

		/// <summary>
		/// The display string for the current object.
		/// </summary>
		[DispId(0)]
		[CanBeNull]
		string DisplayString
		{
			// DispId(0) makes this the default member of the COM class interface, so late-bound
			// and scripting clients that use the object where a value is expected get this string.
			// It may be null.
			[Description("The display string for the current object.")]
			get;
		}

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		[Description("Creates a new object that is a copy of the current instance.")]
		[NotNull]
		object Clone();

		#endregion

		#region Public properties

		/// <summary>
		/// An arbitrary object associated with the operation.
		/// </summary>
		[CanBeNull]
		object State
		{
			// State is not used by the subscription itself; it only travels with the arguments so
			// the caller can recognize them when a notification arrives.
			[Description("An arbitrary object associated with the operation.")]
			get;
			// Assigning here and calling SetState are two ways to store the same value; SetState
			// serves COM clients that cannot use a property setter.
			set;
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Sets an arbitrary object associated with the operation.
		/// </summary>
		[Description("Sets an arbitrary object associated with the operation.")]
		void SetState([CanBeNull] object state);

		#endregion
		#endregion

		#region 'AEEventsSubscriptionArguments' part

		#region Public properties

		/// <summary>
		/// Gets or sets the OPC server descriptor that is an argument to the operation.
		/// </summary>
		[NotNull]
		[InvalidValue(null, typeof(ArgumentNullException))]
		ServerDescriptor ServerDescriptor
		{
			// The getter is declared never to return null.
			[Description("Gets or sets the OPC server descriptor that is an argument to the operation.")]
			get;
			// The setter is declared to reject null with ArgumentNullException, so a subscription
			// always has a server to connect to.
			set;
		}

		/// <summary>
		/// Subscription parameters to be used when the subscription is created.
		/// </summary>
		[NotNull]
		[InvalidValue(null, typeof(ArgumentNullException))]
		AESubscriptionParameters SubscriptionParameters
		{
			// The parameters are read when the subscription is created.
			[Description("Subscription parameters to be used when the subscription is created.")]
			get;
			// Null is declared invalid here as well and raises ArgumentNullException.
			set;
		}

		/// <summary>
		/// When set, the subscription will automatically perform a <b>Refresh</b> after each successful connection to the server.
		/// </summary>
		[PropertyBehavior(true)]
		bool RefreshWhenActive
		{
			// The Refresh runs after every successful connection, so a reconnect makes the server
			// send its current conditions again. Handlers must therefore expect repeated
			// notifications for the same condition.
			[Description("When set, the subscription will automatically perform a Refresh after each successful connection to the server.")]
			get;
			// Setting this to false after the subscription exists still leaves the initial
			// notifications in effect.
			set;
		}

		#endregion

		#endregion
	}
}

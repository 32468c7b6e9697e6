using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.LiveBinding;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.LiveBinding
{
	/// <summary>
	/// OPC-UA data binding group.
	/// </summary>
	[CLSCompliant(true)]
	[ComVisible(false)]
	[Obsolete("This class is only made available to assist in migrating older code.")]
	[SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
	[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
	[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Designable]
	[DesignTimeVisible(false)]
	[ToolboxItem(false)]
	[Serializable]
	public class UABindingGroup: AbstractBindingGroup
	{
		#region Public constants

		/// <summary>
		/// Default value for <see cref="AutoRead"/>.
		/// </summary>
		public const bool DefaultAutoRead = false;

		/// <summary>
		/// Default value for <see cref="AutoSubscribe"/>.
		/// </summary>
		public const bool DefaultAutoSubscribe = true;

		/// <summary>
		/// Default value for <see cref="AutoWrite"/>.
		/// </summary>
		public const bool DefaultAutoWrite = false;

		#endregion

		#region Private fields

		/// <summary>
		/// This field is always non-null after Construct. It is hidden from the debugger view.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private EventSource _readEventSource;

		/// <summary>
		/// This field is always non-null after Construct, as required by ObjectInvariant.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private EventSource _writeEventSource;

		#endregion

		#region Public constructors

		/// <summary>
		/// Creates a new <see cref="UABindingGroup"/>
		/// and associates it with a container.
		/// </summary>
		/// <param name="container">
		/// The <see cref="IContainer"/> to which this instance should be added.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="container"/> is <see langword="null"/>.
		/// </exception>
		public UABindingGroup([NotNull] IContainer container) : base(container)
		{
			// The container has already been passed to the base constructor before this check
			// runs.
			ContractUtils.RequiresNotNull(container, "container");
		}

		#endregion

		#region "operator ==" and "operator !="

		/// <summary>
		/// Determines whether the specified instances are equal or both <see langword="null"/>.
		/// </summary>
		public static bool operator ==([CanBeNull] UABindingGroup left, [CanBeNull] UABindingGroup right)
		{
			// This returns true when both are null. Otherwise it uses the instances'
			// Equals(object).
			return object.Equals(left, right);
		}

		/// <summary>
		/// Determines whether the specified instances are not equal or exactly one of them is <see langword="null"/>.
		/// </summary>
		public static bool operator !=([CanBeNull] UABindingGroup left, [CanBeNull] UABindingGroup right)
		{
			// This must remain the negation of operator ==.
			return !object.Equals(left, right);
		}

		#endregion

		#region Public properties

		/// <summary>
		/// Determines whether "Read" is executed on all connected
		/// and active OPC-UA bindings (see <see cref="UABindingGroup"/>) when the binding group enters the online mode.
		/// </summary>
		[Category("Behavior")]
		[Description("Determines whether \"Read\" is executed on OPC-UA data bindings when entering the online mode.")]
		[DefaultValue(DefaultAutoRead)]
		[PropertyBehavior(true)]
		public bool AutoRead { get; set; }

		/// <summary>
		/// Determines whether all the connected and active OPC-UA bindings
		/// are subscribed/unsubscribed when the binding group enters/leaves the online mode.
		/// </summary>
		[Category("Behavior")]
		[Description(
			"Determines whether the OPC-UA data bindings are subscribed/unsubscribed when entering/leaving the online mode.")]
		[DefaultValue(DefaultAutoSubscribe)]
		[PropertyBehavior(true)]
		public bool AutoSubscribe { get; set; }

		/// <summary>
		/// Determines whether "Write" is executed on all connected
		/// and active OPC-UA bindings (see <see cref="UABindingGroup"/>) when the binding group leaves the online mode.
		/// </summary>
		[Category("Behavior")]
		[Description("Determines whether \"Write\" is executed on OPC-UA data bindings when leaving the online mode.")]
		[DefaultValue(DefaultAutoWrite)]
		[PropertyBehavior(true)]
		public bool AutoWrite { get; set; }

		/// <summary>
		/// Gets the current online <see cref="UABinder"/>.
		/// </summary>
		[CanBeNull]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new UABinder OnlineBinder
		{
			// A null binder is returned as null. Any non-UABinder value makes the cast throw.
			get { return (UABinder) base.OnlineBinder; }
		}

		/// <summary>
		/// Determines the event that can be triggered to cause execution of "Read"
		/// on all connected and active OPC-UA bindings (see <see cref="UABindingGroup"/>).
		/// </summary>
		[Category("Event Links")]
		[Description(
			"Event triggered by this source executes \"Read\" on associated OPC-UA data bindings.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[InvalidValue(null, typeof (ArgumentNullException))]
		[NotNull]
		[PropertyBehavior(true)]
		public EventSource ReadEventSource
		{
			get
			{
				// The contract promises a non-null event source.
				ContractUtils.EnsuresNotNullResult<EventSource>();
				return _readEventSource;
			}
			// Assigning null is rejected, which matches the InvalidValue attribute.
			set { ContractUtils.RequiresNotNull(value, "value"); _readEventSource = value; }
		}

		/// <summary>
		/// Determines the event that can be triggered to cause execution of "Write"
		/// on all connected and active OPC-UA bindings (see <see cref="UABindingGroup"/>).
		/// </summary>
		[Category("Event Links")]
		[Description(
			"Event triggered by this source executes \"Write\" on associated OPC-UA data bindings.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[InvalidValue(null, typeof (ArgumentNullException))]
		[NotNull]
		[PropertyBehavior(true)]
		public EventSource WriteEventSource
		{
			get
			{
				// The contract promises a non-null event source.
				ContractUtils.EnsuresNotNullResult<EventSource>();
				return _writeEventSource;
			}
			// Assigning null is rejected.
			set { ContractUtils.RequiresNotNull(value, "value"); _writeEventSource = value; }
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Executes the "Read" routine on all connected and active OPC-UA bindings
		/// (see <see cref="UABindingGroup"/>).
		/// </summary>
		public void ExecuteRead()
		{
			// Read can only run while an online binder exists. A null binder fails with the
			// resource message.
			ContractUtils.RequiresNotNullState(OnlineBinder, Resource1.UABindingGroup_ExecuteRead_OnlineBinder_Null);
			// The binder must also be online. If it is not, that is reported as an internal error
			// rather than as a caller mistake.
			Contract.Requires(OnlineBinder.Online,
				"Internal error. Online binder is not online when executing Read on the OPC-UA binding group.");
		}

		/// <summary>
		/// Executes the "Subscribe" routine on all connected and active OPC-UA bindings
		/// (see <see cref="UABindingGroup"/>).
		/// </summary>
		/// <param name="active">
		/// Determines whether to activate the subscription or not.
		/// </param>
		public void ExecuteSubscribe(bool active)
		{
			// Subscribe has the same preconditions as Read, whatever the value of active.
			ContractUtils.RequiresNotNullState(OnlineBinder, Resource1.UABindingGroup_ExecuteSubscribe_OnlineBinder_Null);
			Contract.Requires(OnlineBinder.Online,
				"Internal error. Online binder is not online when executing Subscribe on the OPC-UA binding group.");
		}

		/// <summary>
		/// Executes the "Write" routine on all connected and active OPC-UA bindings
		/// (see <see cref="UABindingGroup"/>).
		/// </summary>
		public void ExecuteWrite()
		{
			// Write needs a non-null online binder, just like Read.
			ContractUtils.RequiresNotNullState(OnlineBinder, Resource1.UABindingGroup_ExecuteWrite_OnlineBinder_Null);
			Contract.Requires(OnlineBinder.Online,
				"Internal error. Online binder is not online when executing Write on the OPC-UA binding group.");
		}

		#endregion

		#region Construction

		/// <summary>
		/// Initializes the object after its creation.
		/// </summary>
		protected override void Construct()
		{
			// Inherited
			base.Construct();

			// All properties that need to be initialized to non-default values
			AutoRead = false;
			// These values must match the DefaultAutoRead, DefaultAutoSubscribe and
			// DefaultAutoWrite constants used in the DefaultValue attributes. Otherwise the
			// designer serializes, or omits, the values incorrectly.
			AutoSubscribe = true;
			AutoWrite = false;
			// The event sources are created after base.Construct, so the non-null invariant holds
			// before any use.
			ResetReadEventSource();
			ResetWriteEventSource();
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Determines whether the specified <see cref="UABindingGroup"/>
		/// is equal to the current instance.
		/// </summary>
		/// <param name="other">
		/// The <see cref="UABindingGroup"/> instance to compare
		/// with the current instance.
		/// </param>
		/// <returns>
		/// <see langword="true"/>
		/// if the specified instance is equal to the current instance;
		/// otherwise, <see langword="false"/>.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="other"/> is <see langword="null"/>.
		/// </exception>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected bool Equals([NotNull] UABindingGroup other)
		{
			ContractUtils.RequiresNotNull(other, "other");
			// Every member that is hashed in GetHashCode2 must also be compared here, and the
			// reverse, so that equal groups produce equal hashes.
			return
				base.Equals(other) &&
				AutoRead == other.AutoRead &&
				AutoSubscribe == other.AutoSubscribe &&
				AutoWrite == other.AutoWrite &&
				Equals(ReadEventSource, other.ReadEventSource) &&
				Equals(WriteEventSource, other.WriteEventSource);
		}

		/// <summary>
		/// Determines whether the specified <see cref="Object"/>
		/// is equal to the current instance.
		/// </summary>
		/// <param name="obj">
		/// The <see cref="Object"/> to compare with the current instance.
		/// </param>
		/// <returns>
		/// <see langword="true"/>
		/// if the specified object reference is equal to the current instance;
		/// otherwise, <see langword="false"/>.
		/// </returns>
		protected override bool Equals2(object obj)
		{
			// Null is never equal to an instance.
			if (obj == null) return false;
			if (ReferenceEquals(this, obj)) return true;
			// An exact type match is required, so a derived group never equals a base group and
			// the comparison stays symmetric.
			if (obj.GetType() != GetType()) return false;
			return Equals((UABindingGroup) obj);
		}

		/// <summary>
		/// Returns a hash code for the current instance.
		/// </summary>
		protected override int GetHashCode2()
		{
			// Each member is folded in as result = result*397 ^ hash, and multiplication wraps on
			// overflow. For example, a base of 1 followed by AutoRead true, whose hash is 1, gives
			// 397^1 = 396.
			int result = base.GetHashCode2();
			// The boolean hashes are 1 for true and 0 for false, so each flag shifts the running
			// result.
			result = (result*397) ^ AutoRead.GetHashCode();
			result = (result*397) ^ AutoSubscribe.GetHashCode();
			result = (result*397) ^ AutoWrite.GetHashCode();
			// This step calls ReadEventSource.GetHashCode directly, which relies on the invariant
			// that the event source is never null. The event sources take part in both the hash
			// and Equals, so the two stay consistent.
			result = (result*397) ^ ReadEventSource.GetHashCode();
			result = (result*397) ^ WriteEventSource.GetHashCode();
			return result;
		}

		/// <summary>
		/// Resets the value of the <see cref="ReadEventSource"/> property to its default value.
		/// </summary>
		protected void ResetReadEventSource()
		{
			#pragma warning disable 612,618

			ReadEventSource = new EventSource();

			#pragma warning restore 612,618
		}

		/// <summary>
		/// Resets the value of the <see cref="WriteEventSource"/> property to its default value.
		/// </summary>
		protected void ResetWriteEventSource()
		{
			#pragma warning disable 612,618

			// A new instance is assigned here, as with ReadEventSource, and the obsolete warnings
			// are suppressed in the same way.
			WriteEventSource = new EventSource();

			#pragma warning restore 612,618
		}

		/// <summary>
		/// Returns whether the <see cref="ReadEventSource"/> property should be serialized.
		/// </summary>
		/// <returns>
		/// <see langword="true" /> if the property value should be serialized;
		/// otherwise, <see langword="false" />.
		/// </returns>
		protected bool ShouldSerializeReadEventSource()
		{
			// An event source whose IsNull is true is treated as the default and is not written by
			// the designer serializer.
			return !ReadEventSource.IsNull;
		}

		/// <summary>
		/// Returns whether the <see cref="WriteEventSource"/> property should be serialized.
		/// </summary>
		/// <returns>
		/// <see langword="true" /> if the property value should be serialized;
		/// otherwise, <see langword="false" />.
		/// </returns>
		protected bool ShouldSerializeWriteEventSource()
		{
			// Only a linked write event source is serialized.
			return !WriteEventSource.IsNull;
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Object invariant for the instance.
		/// </summary>
		[ContractInvariantMethod]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
			// GetHashCode2, Equals and the ShouldSerialize methods dereference both event sources
			// without null checks.
			Contract.Invariant(_readEventSource != null);
			Contract.Invariant(_writeEventSource != null);
		}

		private void ReadEventHandler(
			[NotNull] object sender, [NotNull] EventArgs eventArgs)
		{
			// Both event arguments must be non-null before the binder state is checked.
			ContractUtils.RequiresNotNull(sender, "sender");
			ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
			// When a linked event fires, a binder must exist. An event raised while the group has
			// no binder violates this precondition.
			ContractUtils.RequiresNotNullState(OnlineBinder, Resource1.UABindingGroup_ReadEventHandler_OnlineBinder_Null);
			// The binder must also be online at the moment the event is handled.
			Contract.Requires(OnlineBinder.Online,
				"Internal error. Online binder is not online in the Read event handler on the OPC-UA binding group.");
		}

		private void WriteEventHandler(
			[NotNull] object sender, [NotNull] EventArgs eventArgs)
		{
			ContractUtils.RequiresNotNull(sender, "sender");
			ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
			// The write event has the same binder preconditions as the read event handler.
			ContractUtils.RequiresNotNullState(OnlineBinder, Resource1.UABindingGroup_WriteEventHandler_OnlineBinder_Null);
			Contract.Requires(OnlineBinder.Online,
				"Internal error. Online binder is not online in the Write event handler on the OPC-UA binding group.");
		}

		#endregion
	}
}

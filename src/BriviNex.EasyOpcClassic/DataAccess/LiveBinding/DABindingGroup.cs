/*
 * Implements an OPC-DA live-binding group that can run Get, Read, Write and Subscribe through its
 * online binder, either automatically when links are made or broken, or when one of its three
 * event sources fires. Construct sets the four Auto flags to their defaults and gives each event
 * source a fresh EventSource. MakeLinks then runs Get and Read when entering online mode, Write
 * when leaving, and Subscribe in both directions, before linking or unlinking the event sources to
 * handlers that call the same Execute methods. Equality compares the base state, the four flags
 * and the three event sources.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

using BriviNex.BaseLib.ComponentModel.Referencing;
using BriviNex.BaseLib.LiveBinding;
using Testing = BriviNex.BaseLib.Testing;

#pragma warning disable 1591

namespace BriviNex.EasyOpc.DataAccess.LiveBinding
{
	/// <summary>
	/// The group is hidden from the toolbox and the designer and is marked obsolete. Its == and !=
	/// operators compare by value, so two separate groups with matching settings compare equal.
	/// </summary>
	[ToolboxItem(false)]
	[Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[DesignTimeVisible(false)]
	[ComVisible(false)]
	[SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
	[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
	[CLSCompliant(true)]
	[Serializable]
	[BaseLib.Annotations.Designable]
	[Obsolete("This class is only made available to assist in migrating older code.")]
	public sealed class DABindingGroup : AbstractBindingGroup
	{
		/// <summary>
		/// This flag is read only in MakeLinks when links are being made, so it has no effect when
		/// leaving online mode.
		/// </summary>
		[Category("Behavior")]
		[Description(
			"Determines whether \"Get\" is executed on OPC-DA property bindings " +
			"when entering the online mode."
		)]
		[DefaultValue(DefaultAutoGet)]
		[Testing.PropertyBehavior(true)]
		public bool AutoGet
		{ get { return _autoGet; } set { _autoGet = value; } }

		/// <summary>
		/// When both this flag and AutoGet are set, Read runs after Get when entering online mode.
		/// </summary>
		[Category("Behavior")]
		[Description("Determines whether \"Read\" is executed on OPC-DA item bindings when entering the online mode.")]
		[DefaultValue(DefaultAutoRead)]
		[Testing.PropertyBehavior(true)]
		public bool AutoRead
		{ get { return _autoRead; } set { _autoRead = value; } }

		/// <summary>
		/// This is the only Auto flag that defaults to true. It is read in both directions of
		/// MakeLinks and passes make as active, so entering online mode subscribes and leaving it
		/// unsubscribes.
		/// </summary>
		[Category("Behavior")]
		[Description("Determines whether the OPC-DA item bindings are subscribed/unsubscribed when entering/leaving the " +
		             "online mode.")]
		[DefaultValue(DefaultAutoSubscribe)]
		[Testing.PropertyBehavior(true)]
		public bool AutoSubscribe
		{ get { return _autoSubscribe; } set { _autoSubscribe = value; } }

		/// <summary>
		/// Write runs only when leaving online mode. It happens before the unsubscribe and before
		/// the event sources are unlinked.
		/// </summary>
		[Category("Behavior")]
		[Description("Determines whether \"Write\" is executed on OPC-DA item bindings when leaving the online mode.")]
		[DefaultValue(DefaultAutoWrite)]
		[Testing.PropertyBehavior(true)]
		public bool AutoWrite
		{ get { return _autoWrite; } set { _autoWrite = value; } }

		/// <summary>
		/// This property is never null: the setter rejects null and Construct assigns a new
		/// EventSource. The designer serializes it only when ShouldSerializeGetEventSource finds it
		/// is not IsNull.
		/// </summary>
		[NotNull]
		[Category("Event Links")]
		[Description("Event triggered by this source executes \"Get\" on associated OPC-DA property bindings.")]
		[Testing.InvalidValue(null, typeof(ArgumentNullException))]
		[Testing.PropertyBehavior(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public EventSource GetEventSource
		{
			get { Contract.Ensures(Contract.Result<EventSource>() != null); return _getEventSource; }
			set { Contract.Requires<ArgumentNullException>(value != null); _getEventSource = value; }
		}

		/// <summary>
		/// Not used in design time.
		/// </summary>
		[Browsable(false)]
		[CanBeNull]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new DABinder OnlineBinder
		{ get { return (DABinder)base.OnlineBinder; } }

		/// <summary>
		/// This property follows the same non-null rule as GetEventSource, and its handler runs
		/// ExecuteRead.
		/// </summary>
		[NotNull]
		[Category("Event Links")]
		[Description("Event triggered by this source executes \"Read\" on associated OPC-DA item bindings.")]
		[Testing.InvalidValue(null, typeof(ArgumentNullException))]
		[Testing.PropertyBehavior(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public EventSource ReadEventSource
		{
			get { Contract.Ensures(Contract.Result<EventSource>() != null); return _readEventSource; }
			set { Contract.Requires<ArgumentNullException>(value != null); _readEventSource = value; }
		}

		/// <summary>
		/// This property follows the same non-null rule as GetEventSource, and its handler runs
		/// ExecuteWrite.
		/// </summary>
		[NotNull]
		[Category("Event Links")]
		[Description("Event triggered by this source executes \"Write\" on associated OPC-DA item bindings.")]
		[Testing.InvalidValue(null, typeof(ArgumentNullException))]
		[Testing.PropertyBehavior(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public EventSource WriteEventSource
		{
			get { Contract.Ensures(Contract.Result<EventSource>() != null); return _writeEventSource; }
			set { Contract.Requires<ArgumentNullException>(value != null); _writeEventSource = value; }
		}

		/// <summary>
		/// Both the DefaultValue attributes and Construct refer to these constants, so the
		/// designer's default and the real initial value cannot drift apart.
		/// </summary>
		public const bool DefaultAutoGet = false;
		public const bool DefaultAutoSubscribe = true;
		public const bool DefaultAutoRead = false;
		public const bool DefaultAutoWrite = false;

		/// <summary>
		/// These asserts require the event sources to be assigned before this body runs. The only
		/// assignments in this class happen in Construct, through the Reset methods.
		/// </summary>
		public DABindingGroup()
		{
			Contract.Assert(GetEventSource != null);
			Contract.Assert(ReadEventSource != null);
			Contract.Assert(WriteEventSource != null);
		}

		/// <summary>
		/// Both operators go through static object.Equals. Two nulls compare equal, a single null
		/// compares unequal, and otherwise the left operand's Equals(object) decides.
		/// </summary>
		public static bool operator ==(
			[CanBeNull] DABindingGroup left,
			[CanBeNull] DABindingGroup right
		)
		{
			return Equals(left, right);
		}

		public static bool operator !=(
			[CanBeNull] DABindingGroup left,
			[CanBeNull] DABindingGroup right
		)
		{
			return !Equals(left, right);
		}

		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		// We are well aware of CA1062 on public methods, it just seems totally useless
		// to check for null return - this has to be "compensated" by complex "assert" code.
		public bool Equals([CanBeNull] DABindingGroup other)
		{
			// This comparison uses the overloaded operator, which reaches object.Equals and
			// returns at its null check without calling back into this method.
			if (other == null)
				return false;
			// No null checks are needed on the event sources, because the object invariant keeps
			// all three non-null.
			return
				base.Equals(other)
				&& (AutoGet == other.AutoGet)
				&& (AutoRead == other.AutoRead)
				&& (AutoSubscribe == other.AutoSubscribe)
				&& (AutoWrite == other.AutoWrite)
				&& GetEventSource.Equals(other.GetEventSource)
				&& ReadEventSource.Equals(other.ReadEventSource)
			    && WriteEventSource.Equals(other.WriteEventSource);
		}

		public void ExecuteGet()
		{
			Contract.Requires<InvalidOperationException>(OnlineBinder != null, Resource1.DABindingGroup_ExecuteGet_OnlineBinder_Null);
			Contract.Requires(OnlineBinder.Online, "Internal error. Online binder is not online when executing Get on the OPC-DA binding group.");

			// Call get only once, at group level
			var group = (this == OnlineBinder.DefaultBindingGroup) ? null : this;
			// The == test uses value equality. A non-default group whose settings equal the
			// default group's therefore also passes null here.
			OnlineBinder.Get(group);
		}

		/// <summary>
		/// This method checks the same preconditions as ExecuteGet and applies the same rule for
		/// choosing the group.
		/// </summary>
		public void ExecuteRead()
		{
			Contract.Requires<InvalidOperationException>(OnlineBinder != null, Resource1.DABindingGroup_ExecuteRead_OnlineBinder_Null);
			Contract.Requires(OnlineBinder.Online, "Internal error. Online binder is not online when executing Read on the OPC-DA binding group.");

			// Call read only once, at group level
			var group = (this == OnlineBinder.DefaultBindingGroup) ? null : this;
			OnlineBinder.Read(group);
		}

		/// <summary>
		/// MakeLinks passes its make flag as active, so the same call subscribes on entry and
		/// unsubscribes on exit.
		/// </summary>
		public void ExecuteSubscribe(
			bool active
		)
		{
			Contract.Requires<InvalidOperationException>(OnlineBinder != null, Resource1.DABindingGroup_ExecuteSubscribe_OnlineBinder_Null);
			Contract.Requires(OnlineBinder.Online, "Internal error. Online binder is not online when executing Subscribe on the OPC-DA binding group.");

			// Call subscribe only once, at group level
			var group = (this == OnlineBinder.DefaultBindingGroup) ? null : this;
			OnlineBinder.Subscribe(active, group);
		}

		/// <summary>
		/// This method checks the same preconditions as ExecuteGet and applies the same rule for
		/// choosing the group.
		/// </summary>
		public void ExecuteWrite()
		{
			Contract.Requires<InvalidOperationException>(OnlineBinder != null, Resource1.DABindingGroup_ExecuteWrite_OnlineBinder_Null);
			Contract.Requires(OnlineBinder.Online, "Internal error. Online binder is not online when executing Write on the OPC-DA binding group.");

			// Call write only once, at group level
			var group = (this == OnlineBinder.DefaultBindingGroup) ? null : this;
			OnlineBinder.Write(group);
		}

		#region AbstractBindingGroup implementation

		/// <summary>
		/// The base is constructed first, and then this group's state is set. This is where the
		/// event sources first become non-null, which the constructor's asserts and the invariant
		/// depend on.
		/// </summary>
		protected override void Construct()
		{
			base.Construct();

			AutoGet = DefaultAutoGet;
			AutoRead = DefaultAutoRead;
			AutoSubscribe = DefaultAutoSubscribe;
			AutoWrite = DefaultAutoWrite;

			ResetGetEventSource();
			ResetReadEventSource();
			ResetWriteEventSource();
		}

		/// <summary>
		/// The exact GetType comparison rejects objects of any other type before the cast, so the
		/// cast cannot fail.
		/// </summary>
		protected bool Equals2(object obj)
		{
			if (obj == null)
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			if (obj.GetType() != GetType())
				return false;
			return Equals((DABindingGroup)obj);
		}

		/// <summary>
		/// The event sources are left out of the hash, but equal groups still get equal hashes
		/// because the flags and base state are compared. Bool hashes are 1 or 0, so the flags
		/// cancel in pairs. For example, AutoGet and AutoRead both true gives 1^1 = 0, the same as
		/// both false.
		/// </summary>
		protected int GetHashCode2()
		{
			// We are fully aware of Microsoft.Usage/CA2218.

			return
				base.GetHashCode()
				^ AutoGet.GetHashCode()
				^ AutoRead.GetHashCode()
				^ AutoSubscribe.GetHashCode()
			    ^ AutoWrite.GetHashCode();
		}

		/// <summary>
		/// The order is: base links, then Get and Read on entry or Write on exit, then Subscribe,
		/// then event-source wiring. With the default flags, entering online mode only subscribes
		/// and links the three event sources.
		/// </summary>
		protected override void MakeLinks(bool make)
		{
			Contract.Requires<InvalidOperationException>(OnlineBinder != null);

			base.MakeLinks(make);

			if (make)
			{
				if (AutoGet)
				{
					Contract.Assert(OnlineBinder != null);
					ExecuteGet();
				}

				if (AutoRead)
				{
					Contract.Assume(OnlineBinder != null);
					ExecuteRead();
				}
			}
			else
			{
				if (AutoWrite)
				{
					Contract.Assert(OnlineBinder != null);
					ExecuteWrite();
				}
			}

			if (AutoSubscribe)
			{
				Contract.Assume(OnlineBinder != null);
				ExecuteSubscribe(make);
			}

			Contract.Assume(OnlineBinder != null);
			// The same make flag attaches the handlers on entry and detaches them on exit, so the
			// event sources stay live only while the group is online.
			OnlineBinder.LinkEventSource(make, GetEventSource, GetEventHandler);
			OnlineBinder.LinkEventSource(make, ReadEventSource, ReadEventHandler);
			OnlineBinder.LinkEventSource(make, WriteEventSource, WriteEventHandler);
		}

		#endregion // AbstractBindingGroup implementation

		#region Event handlers

		/// <summary>
		/// The handler checks its arguments and the binder's online state before delegating.
		/// ExecuteGet then repeats the binder checks.
		/// </summary>
		private void GetEventHandler(
			[NotNull] object sender,
			[NotNull] EventArgs eventArgs
		)
		{
			Contract.Requires<ArgumentNullException>(sender != null);
			Contract.Requires<ArgumentNullException>(eventArgs != null);
			Contract.Requires<InvalidOperationException>(OnlineBinder != null, Resource1.DABindingGroup_GetEventHandler_OnlineBinder_Null);
			Contract.Requires(OnlineBinder.Online, "Internal error. Online binder is not online in the Get event handler on the OPC-DA binding group.");

			ExecuteGet();
		}


		private void ReadEventHandler(
			[NotNull] object sender,
			[NotNull] EventArgs eventArgs
		)
		{
			Contract.Requires<ArgumentNullException>(sender != null);
			Contract.Requires<ArgumentNullException>(eventArgs != null);
			Contract.Requires<InvalidOperationException>(OnlineBinder != null, Resource1.DABindingGroup_ReadEventHandler_OnlineBinder_Null);
			Contract.Requires(OnlineBinder.Online, "Internal error. Online binder is not online in the Read event handler on the OPC-DA binding group.");

			ExecuteRead();
		}

		private void WriteEventHandler(
			[NotNull] object sender,
			[NotNull] EventArgs eventArgs
		)
		{
			Contract.Requires<ArgumentNullException>(sender != null);
			Contract.Requires<ArgumentNullException>(eventArgs != null);
			Contract.Requires<InvalidOperationException>(OnlineBinder != null, Resource1.DABindingGroup_WriteEventHandler_OnlineBinder_Null);
			Contract.Requires(OnlineBinder.Online, "Internal error. Online binder is not online in the Write event handler on the OPC-DA binding group.");

			ExecuteWrite();
		}

		#endregion // Event handlers

		#region Reset and ShouldSerialize methods

		/// <summary>
		/// Each Reset method replaces its source with a new EventSource. Construct calls them, and
		/// they also follow the designer's Reset naming convention for restoring a property.
		/// </summary>
		private void ResetGetEventSource()
		{
			GetEventSource = new EventSource();
		}

		private void ResetReadEventSource()
		{
			ReadEventSource = new EventSource();
		}

		private void ResetWriteEventSource()
		{
			WriteEventSource = new EventSource();
		}

		/// <summary>
		/// An event source that is IsNull is left out of designer serialization, so an unset link
		/// produces no serialized content.
		/// </summary>
		private bool ShouldSerializeGetEventSource()
		{
			return !GetEventSource.IsNull;
		}

		private bool ShouldSerializeReadEventSource()
		{
			return !ReadEventSource.IsNull;
		}

		private bool ShouldSerializeWriteEventSource()
		{
			return !WriteEventSource.IsNull;
		}

		#endregion // Reset and ShouldSerialize methods

		/// <summary>
		/// These backing fields are kept non-null by the setters' preconditions and by
		/// _ObjectInvariant.
		/// </summary>
		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private EventSource _getEventSource;

		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private EventSource _readEventSource;

		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private EventSource _writeEventSource;

		/// <summary>
		/// Code Contracts checks these invariants after public members, so any path that leaves an
		/// event source null is caught.
		/// </summary>
		[ContractInvariantMethod]
		private void _ObjectInvariant()
		{
			Contract.Invariant(_getEventSource != null);
			Contract.Invariant(_readEventSource != null);
			Contract.Invariant(_writeEventSource != null);
		}

		/// <summary>
		/// These flags start at their default values in Construct and change only through the
		/// public setters.
		/// </summary>
		private bool _autoGet;
		private bool _autoRead;
		private bool _autoSubscribe;
		private bool _autoWrite;
	}
}

#pragma warning restore 1591

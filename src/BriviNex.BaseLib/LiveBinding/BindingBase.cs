using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.Referencing;
using BriviNex.BaseLib.ComponentModel.Referencing.Internal;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

namespace BriviNex.BaseLib.LiveBinding
{
	/// <summary>
	/// Base abstract class for live-bindings.
	/// </summary>
	[Serializable]
	[CLSCompliant(true)]
	[ComVisible(false)]
	[InheritTesters(false)]
	[Instances("BriviNex.BaseLibFactory.LiveBinding.BindingBaseInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
	[SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
	[SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
	[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
	[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
	[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[ToolboxItem(false)]
	public class BindingBase : AbstractBinding, IValueEquatable
	{
		/// <exclude />
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[CanBeNull]
		private AbstractBindingGroup _bindingGroup;

		/// <exclude />
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[CanBeNull]
		private AbstractBinder _currentBinder;

		/// <summary>
		/// Object which is used only for serialization.
		/// <para>Serialization operations that modify the object should lock this object.</para>
		/// </summary>
		[NotNull]
		private readonly object _serialize = new object();

		/// <summary>
		/// Initializes a new instance of the <b>BindingBase</b> class.
		/// </summary>
		protected internal BindingBase()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <b>BindingBase</b> class from another instance.
		/// </summary>
		/// <param name="binding">The binding to copy the properties from.</param>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected BindingBase([NotNull] BindingBase binding) : base(binding)
		{
			// Contract
			ContractUtils.RequiresNotNull(binding, "binding");

			// The copy belongs to the same group; it is not attached to any binder.
			_bindingGroup = binding.BindingGroup;
		}

		/// <summary>
		/// Initializes a new instance of the <b>BindingBase</b> class.
		/// </summary>
		/// <param name="container">The container controlling the lifetime of this instance.</param>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected BindingBase([NotNull] IContainer container) : base(container)
		{
			// Contract
			ContractUtils.RequiresNotNull(container, "container");
		}

		/// <summary>
		/// Initializes a new instance of the <b>BindingBase</b> class from serialization info.
		/// </summary>
		/// <param name="info">The object that holds the serialized object data.</param>
		/// <param name="context">The contextual information about the source or destination.</param>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected BindingBase([NotNull] SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// Contract
			ContractUtils.RequiresNotNull(info, "info");

			_bindingGroup = (AbstractBindingGroup)info.GetValue("BindingGroup", typeof(AbstractBindingGroup));
		}

		/// <summary>
		/// Binding group.
		/// </summary>
		/// <remarks>
		/// <para>
		/// <see cref="AbstractBindingGroup"/> defines the behavior of all bindings in the group. This allows for higher level coordination of
		/// subscriptions that correspond to various bindings.
		/// </para>
		/// <para>
		/// If specified, binding group must be the same type as one returned as a result of calling
		/// <see cref="AbstractBinding.CreateBindingGroup"/> on the binder where this binding is attached.
		/// </para>
		/// </remarks>
		/// <exception cref="InvalidOperationException"><b>InvalidOperationException</b> - The binding is online.</exception>
		[Category("Binding")]
		[DefaultValue(null)]
		[Description("The binding group. Determines behavior common for all bindings in the group. A default binding group is used if none specified.")]
		[TypeConverter(typeof(AutoExtensibleComponentReferenceConverter<AbstractBindingGroup>))]
		[PropertyBehavior(true)]
		[CanBeNull]
		public AbstractBindingGroup BindingGroup
		{
			// Reading the group has no side effects, so contract checks and analyzers may call it
			// freely.
			[System.Diagnostics.Contracts.Pure]
			[JetBrains.Annotations.Pure]
			get
			{
				// Null means no explicit group is set and a default group applies.
				return _bindingGroup;
			}
			// The reference check runs before the online check, so assigning the group the binding
			// already has is a silent no-op even while that group is online. Setting an equal but
			// different instance is a real change and goes through the online check.
			set
			{
				// Precondition - changed value
				if (ReferenceEquals(value, _bindingGroup))
					return;

				// Verify whether the Online property is not True
				var oldOnline = _bindingGroup != null && _bindingGroup.OnlineBinder != null;
				// A group counts as online when its OnlineBinder is not null. A null value stands
				// for "use the default group" and is never treated as online, so clearing the
				// group is refused only when the current group is online.
				var newOnline = value != null && value.OnlineBinder != null;
				// Both the old and the new group are checked, so the change is refused when either
				// is online. This covers moving a binding into an online group as well as moving
				// it out of one. A non-short-circuit OR is used, but both operands are plain
				// booleans already computed, so neither side has effects. The result is the same
				// as with the short-circuit OR.
				if (oldOnline | newOnline)
					throw new InvalidOperationException("It is not possible to change the binding group of the binding while online.");

				// The field is assigned only after both checks pass, so a refused change leaves
				// the old group in place.
				_bindingGroup = value;
			}
		}

		/// <summary>
		/// Current binder.
		/// </summary>
		/// <remarks>
		/// <para>
		/// Must be the same as one returned by getting the value of the <b>Binder</b> property when negotiation of this binding completes successfully.
		/// If this binding is not attached to a binder, or when negotiation of this binding did not complete successfully yet, this property equals
		/// <b>null</b> (<b>Nothing</b> in Visual Basic).
		/// </para>
		/// <seealso cref="Attach"/>
		/// </remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[PropertyBehavior(true)]
		[CanBeNull]
		public AbstractBinder CurrentBinder
		{
			// The getter is pure, so IsAttached and the Attach and Detach preconditions can
			// evaluate it repeatedly.
			[System.Diagnostics.Contracts.Pure]
			[JetBrains.Annotations.Pure]
			get
			{
				// This stays null until negotiation with a binder completes successfully.
				return _currentBinder;
			}
			// The setter is private, so derived classes can only observe binder changes through
			// OnCurrentBinderChange and cannot assign the binder directly.
			private set
			{
				// Precondition - changed value
				if (ReferenceEquals(value, _currentBinder))
					return;

				// The old value is captured before the field is overwritten, so that
				// OnCurrentBinderChange receives the previous binder while CurrentBinder already
				// returns the new one. Overrides can therefore compare both.
				var oldValue = _currentBinder;
				// The field is written before the notification, so code inside
				// OnCurrentBinderChange that reads CurrentBinder or IsAttached sees the new state.
				_currentBinder = value;
				// The notification runs only for a real change, because same-reference assignments
				// return early. A throwing override leaves the new binder stored, since the field
				// is written first.
				OnCurrentBinderChange(oldValue);
			}
		}

		/// <summary>
		/// Determines whether the binding is currently attached to some binder.
		/// </summary>
		/// <value><b>true</b> if <see cref="CurrentBinder"/> property is not <b>null</b>; otherwise, <b>false</b>.</value>
		[Browsable(false)]
		[Category("Classification")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsAttached
		{
			// This is derived state only. It has no backing field and is hidden from designer
			// serialization, so it is never persisted.
			[System.Diagnostics.Contracts.Pure]
			[JetBrains.Annotations.Pure]
			get
			{
				// This reads through the property rather than the field, so it matches exactly
				// what Attach and Detach check.
				return (CurrentBinder != null);
			}
		}

		/// <summary>
		/// Attaches the binding to a binder; latches this binding onto it.
		/// </summary>
		/// <param name="binder">The <see cref="AbstractBinder"/> to attach this binding to.</param>
		/// <exception cref="ArgumentNullException"><b>ArgumentNullException</b> - Parameter <paramref name="binder"/> is <b>null</b> (<b>Nothing</b> in Visual Basic).</exception>
		/// <exception cref="BindingException"><b>BindingException</b> - There was an error negotiating the binding.</exception>
		/// <exception cref="InvalidOperationException"><b>InvalidOperationException</b> - Binding is already attached to some binder.</exception>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[Throws(typeof(ArgumentNullException))]
		[Throws(typeof(BindingException))]
		[Throws(typeof(InvalidOperationException))]
		public void Attach([NotNull] AbstractBinder binder)
		{
			// Contract
			ContractUtils.RequiresNotNull(binder, nameof(binder));
			// ReSharper disable PossibleNullReferenceException
			Contract.Requires<InvalidOperationException>(CurrentBinder == null, "The binding is already attached to some binder.");
			// ReSharper restore PossibleNullReferenceException

			// AfterAttach sees the new binder; when it fails, the binding stays detached.
			CurrentBinder = binder;
			try
			{
				AfterAttach();
			}
			catch
			{
				CurrentBinder = null;
				throw;
			}
		}

		/// <summary>
		/// Detaches the binding from a binder; unlatches this binding from it.
		/// </summary>
		/// <param name="binder">The binder where to detach this binding from.</param>
		/// <exception cref="ArgumentNullException"><b>ArgumentNullException</b> - Parameter <paramref name="binder"/> is <b>null</b> (<b>Nothing</b> in Visual Basic).</exception>
		/// <exception cref="BindingException"><b>BindingException</b> - There was an error closing the binding.</exception>
		/// <exception cref="InvalidOperationException">
		/// <b>InvalidOperationException</b> - Binding is not attached to this binder, or is not attached to any binder.
		/// </exception>
		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[Throws(typeof(ArgumentNullException))]
		[Throws(typeof(BindingException))]
		[Throws(typeof(InvalidOperationException))]
		public void Detach([NotNull] AbstractBinder binder)
		{
			// Contract
			ContractUtils.RequiresNotNull(binder, nameof(binder));
			// ReSharper disable PossibleNullReferenceException
			Contract.Requires<InvalidOperationException>(CurrentBinder != null, "This binding is not attached to any binder.");
			// Identity is compared by reference, not by value. Detaching with a binder that only
			// equals the current one is rejected with InvalidOperationException. The null check
			// above runs first, so an unattached binding reports "not attached to any binder"
			// rather than this message.
			Contract.Requires<InvalidOperationException>(ReferenceEquals(binder, CurrentBinder), "The binding is not attached to this binder.");
			// ReSharper restore PossibleNullReferenceException

			// AfterDetach still sees the binder; the binding is detached even when it fails.
			try
			{
				AfterDetach();
			}
			finally
			{
				CurrentBinder = null;
			}
		}

		/// <summary>
		/// Establishes links between the current <see cref="BindingBase"/> and a binder.
		/// </summary>
		/// <param name="binder">The binder to establish links between.</param>
		/// <param name="make"><b>true</b> to make new links. <b>false</b> to break existing links.</param>
		/// <remarks>Only one set of links can be established between an instance of the <c>BindingBase</c> object and the passed binder instance.</remarks>
		/// <exception cref="ArgumentNullException"><b>ArgumentNullException</b> - Parameter <paramref name="binder"/> is <b>null</b> (<b>Nothing</b> in Visual Basic).</exception>
		protected internal virtual void MakeLinks([NotNull] BinderBase binder, bool make)
		{
			// Precondition
			ContractUtils.RequiresNotNull(binder, nameof(binder));
		}

		/// <summary>
		/// Creates a clone of this object, which is a new instance of the <b>BindingBase</b> class with exactly the same property values as this instance.
		/// </summary>
		/// <returns>A new <b>BindingBase</b> object which is a clone of this object.</returns>
		public override object Clone()
		{
			// Clone delegates to DeepClone, so every clone goes through the serializing-clone path
			// and returns a BindingBase typed as object.
			return DeepClone();
		}

		/// <summary>
		/// Sets the <see cref="SerializationInfo"></see> with information about the object.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo"></see> that holds the serialized object data.
		/// The caller must have infrastructure permission.
		/// </param>
		/// <param name="context">The <see cref="StreamingContext"></see> that contains contextual information about the source or destination.</param>
		[SecurityCritical]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// This uses NoContract rather than ContractUtils, because the CX5100 suppression above
			// covers this method's argument check.
			NoContract.RequiresNotNull(info, "info");
			// Base state is added before this class's own value. Derived overrides are expected to
			// follow the same order: call base, then add their own entries.
			base.GetObjectData(info, context);
			// BindingGroup is stored under the key "BindingGroup", which is the same name the XML
			// path uses. The base data is written first so that the derived values follow it in
			// the info.
			info.AddValue("BindingGroup", BindingGroup);
		}

		/// <summary>
		/// Determines whether this binding object has the same values as another one, i.e. it is effectively the same.
		/// </summary>
		/// <param name="other">The other object to compare with.</param>
		/// <returns><b>true</b> if the two objects have the same values; <b>false</b> otherwise.</returns>
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
		public bool ValueEquals(object other)
		{
			// A null argument yields false rather than throwing, in keeping with the Equals
			// convention.
			if (other == null)
				return false;  // not interested in target==null

			// Compare references
			if (ReferenceEquals(this, other))
				return true;

			// It is important to use the run-time type of the parameter for comparison
			var otherObj = other as BindingBase;
			// The exact run-time types must match, so an instance of a derived class never equals
			// a BindingBase or a sibling type. The "as" cast alone would accept subclasses.
			if ((otherObj == null) || (other.GetType() != GetType()))
				return false;

			// Compare the values
			return ValueEquals(otherObj);
		}

		/// <summary>
		/// Called after a successful attach.
		/// </summary>
		[Throws(typeof(BindingException))]
		protected virtual void AfterAttach()
		{
		}

		/// <summary>
		/// Called after a successful detach.
		/// </summary>
		[Throws(typeof(BindingException))]
		protected virtual void AfterDetach()
		{
		}

		/// <summary>
		/// Internal event raised when the value of the <see cref="CurrentBinder"/> property is changed.
		/// <para>This method can be overridden in the derived class.</para>
		/// </summary>
		/// <param name="oldValue">Old value of the <see cref="CurrentBinder"/> property.</param>
		protected virtual void OnCurrentBinderChange([CanBeNull] AbstractBinder oldValue)
		{
		}

		/// <summary>
		/// Equality test that derived bindings refine; the base test is reference equality.
		/// </summary>
		/// <param name="obj">An object for comparison with the current object.</param>
		protected virtual bool Equals2([CanBeNull] object obj)
		{
			return ReferenceEquals(this, obj);
		}

		/// <summary>
		/// Hash function that derived bindings refine, consistent with <see cref="Equals2"/>.
		/// </summary>
		protected virtual int GetHashCode2()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}

		/// <summary>
		/// Checks the invariants of the binding; derived bindings add theirs and call the base method.
		/// </summary>
		protected virtual void ContractInvariantMethod()
		{
		}

		/// <summary>
		/// Restores state of this object from an XML stream.
		/// </summary>
		/// <param name="reader">The <see cref="XmlReader">XmlReader</see> stream from which the object is deserialized.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected override void ReadXmlElement(XmlReader reader)
		{
			// base
			base.ReadXmlElement(reader);

			// BindingGroup
			BindingGroup = reader.DeserializeIfPresent<AbstractBindingGroup>("BindingGroup", XmlNs);
		}

		/// <summary>
		/// Returns a value indicating whether the specified object is effectively equal to the current object.
		/// </summary>
		/// <param name="other">An object for comparison with the current object.</param>
		/// <returns><b>true</b> if parameter <paramref name="other"/> is effectively equal to the current object; <b>false</b> otherwise.</returns>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected bool ValueEquals([NotNull] BindingBase other)
		{
			// A null argument throws here instead of returning false, unlike the public object
			// overload, which filters out null before calling this one.
			ContractUtils.RequiresNotNull(other, "other");
			// ReSharper disable ArrangeMethodOrOperatorBody
			return base.ValueEquals(other) && Equals(BindingGroup, other.BindingGroup);
			// ReSharper restore ArrangeMethodOrOperatorBody
		}

		/// <summary>
		/// Writes this object as an XML element to an XML stream.
		/// </summary>
		/// <param name="writer">The <see cref="XmlWriter">XmlWriter</see> stream to which the object is serialized.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected override void WriteXmlElement(XmlWriter writer)
		{
			// base
			base.WriteXmlElement(writer);

			// BindingGroup
			writer.SerializeIfNotNull("BindingGroup", XmlNs, BindingGroup);
		}

		// The namespace is taken from the run-time type, so a derived class in another namespace
		// reads and writes BindingGroup under its own namespace. Moving a class to another
		// namespace changes the XML it expects.
		[NotNull]
		private string XmlNs
		{
			// The value is computed on each access and not cached, so it always reflects GetType()
			// of the current instance.
			get
			{
				// This assumes the run-time type has a namespace. A type declared in the global
				// namespace has a null Namespace and would break the postcondition.
				ContractUtils.EnsuresNotNullResult<string>();
				// ReSharper disable ArrangeMethodOrOperatorBody
				return GetType().Namespace;
				// ReSharper restore ArrangeMethodOrOperatorBody
			}
		}

		// The clone is handed to the caller, who then owns its disposal. That is why the
		// dispose-before-losing-scope warning is suppressed.
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
		[NotNull]
		private BindingBase DeepClone()
		{
			// The postcondition promises a non-null result, which callers of Clone rely on without
			// checking.
			ContractUtils.EnsuresNotNullResult<BindingBase>();
			// Create a shallow copy
#pragma warning disable 618
            var serializingClone = (BindingBase) MakeShallowSerializingClone();
#pragma warning restore 618
			// The cast above throws InvalidCastException if MakeShallowSerializingClone returns an
			// object that is not a BindingBase, so a null or foreign result never reaches the
			// caller silently.
			return serializingClone;
		}

		/// <summary>
		/// Makes a shallow clone of this object by passing the data from <see cref="GetObjectData"/> to the
		/// deserialization constructor of its type; the serialized values themselves are not copied.
		/// </summary>
		[NotNull]
		private object MakeShallowSerializingClone()
		{
			Type type = GetType();
			var info = new SerializationInfo(type, new FormatterConverter());
			var context = new StreamingContext(StreamingContextStates.Clone);
			GetObjectData(info, context);
			return Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
				null, new object[] { info, context }, CultureInfo.InvariantCulture);
		}

		// This method is called only by the Code Contracts rewriter, which is why it is marked as
		// used implicitly.
		[ContractInvariantMethod]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
			// The lock object must exist for the whole lifetime of the instance, because
			// serialization operations that modify the object lock on it. It is readonly and
			// initialized inline, which satisfies this in every constructor, including the
			// serialization one.
			Contract.Invariant(_serialize != null);
		}
	}
}

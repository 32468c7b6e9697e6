// Remove unnecessary imports when copying this file.

using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Widgets;

namespace BriviNex.BaseLib.LiveBinding
{
    /// <summary>
    /// An abstract binding group.
    /// Serves as a container for bindings that share certain same characteristics.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Serializable]
    [Designable]
    [Description("An abstract binding group. Serves as a container for bindings that share certain same characteristics.")]
    [DesignTimeVisible(false)]
    [DisplayName("Abstract Binding Group")]
    [ToolboxItem(false)]
    [Testing.InheritTesters(false)]
    [Testing.Instances("BriviNex.BaseLibFactory.LiveBinding.AbstractBindingGroupInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Testing.TestOption("UnequalTest", false)]
    public class AbstractBindingGroup : Widget, IValueEquatable
    {
        /// <summary>
        /// Data member for <see cref="OnlineBinder"/> property.
        /// </summary>
        [CanBeNull]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private AbstractBinder _onlineBinder;

        /// <summary>
        /// Default constructor.
        /// </summary>
        protected internal AbstractBindingGroup()
        {
            // Construct runs from every non-serialization constructor; being virtual, it runs
            // before any derived constructor body, so overrides must not rely on derived fields
            // set there.
            Construct();
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="bindingGroup">
        /// The instance to copy from.
        /// </param>
        protected AbstractBindingGroup([NotNull] AbstractBindingGroup bindingGroup) : base(bindingGroup.PassThroughNonNull(nameof(bindingGroup)))
        {
            // The copy constructor never copies the online binder, so a copy starts unlinked and
            // must be assigned a binder on its own.
            Construct();
        }

        /// <summary>
        /// Constructor that attaches the component to a container.
        /// </summary>
        /// <param name="container">
        /// An object of <see cref="IContainer"/> that will contain this component.
        /// </param>
        protected AbstractBindingGroup([NotNull] IContainer container)
        {
            // The null check comes before Construct so a null container fails before any
            // initialization runs.
            container.RequiresNotNull(nameof(container));

            // Construct runs before the component is added, so the container never holds a
            // half-initialized group.
            Construct();
            container.Add(this);
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="info">
        /// A <see cref="SerializationInfo"/> object that contains the serialized object data.
        /// </param>
        /// <param name="context">
        /// The contextual information about the source or destination.
        /// </param>
        protected AbstractBindingGroup([NotNull] SerializationInfo info, StreamingContext context) : base(info.PassThroughNonNull(nameof(info)), context)
        {
        }

        #region Properties

        /// <summary>
        /// Gets or sets the online binder this binding group is linked to.
        /// </summary>
        /// <value>
        /// A value of <see cref="AbstractBinder" /> class that defines the online binder this binding group is linked to.
        /// </value>
        [Browsable(false)]
        [CanBeNull]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AbstractBinder OnlineBinder
        {
            get { return _onlineBinder; }
            internal set
            {
                // Reference comparison, so reassigning the same binder never unlinks and relinks
                // its bindings; two nulls also compare equal here, so clearing an already empty
                // binder does nothing.
                if (value == _onlineBinder)  // This efficiently covers the case of both being null
                    return;

                // Links are torn down while the old binder is still assigned, because the base
                // MakeLinks requires OnlineBinder to be non-null and derived overrides need the
                // old binder to undo its links.
                if (_onlineBinder != null)
                    MakeLinks(false);

                // The field is replaced only after the old links are gone, so bindings are never
                // linked to two binders at once.
                _onlineBinder = value;

                // Linking runs after the assignment so MakeLinks sees the new binder; assigning
                // null only unlinks and never calls MakeLinks(true).
                if (_onlineBinder != null)
                    MakeLinks(true);
            }
        }

        #endregion
        #region Object Methods

        /// <summary>
        /// Returns a deep copy of this object.
        /// </summary>
        /// <returns>
        /// Deep copy of this object.
        /// </returns>
        public override object Clone()
        {
            // Clone goes through the copy constructor, so the result is always an
            // AbstractBindingGroup; derived types that need their own type back must override
            // Clone.
            return DeepClone();
        }

        /// <summary>
        /// Serializes this instance.
        /// </summary>
        /// <param name="info">
        /// A <see cref="SerializationInfo"/> object that contains the serialized object data.
        /// </param>
        /// <param name="context">
        /// The <see cref="StreamingContext"/> structure that indicates the source for this serialization.
        /// </param>
        // ReSharper disable once RedundantOverriddenMember
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The null check is done here so a null info fails with an argument error before the
            // base serialization runs.
            info.RequiresNotNull(nameof(info));

            base.GetObjectData(info, context);
        }

        /// <summary>
        /// Determines whether this instance value-equals the specified object.
        /// </summary>
        /// <param name="other">
        /// The object to compare with this instance.
        /// </param>
        /// <returns>
        /// <b>true</b> if <i>other</i> is of the same type as this instance and value-equals it; otherwise, <b>false</b>.
        /// </returns>
        public bool ValueEquals(object other)
        {
            // A null argument is never value-equal, so the typed overload below never receives
            // null from here.
            if (other == null)
                return false;

            // Reference identity short-circuits before the type check.
            if (this == other)
                return true;

            // An exact type match is required; a derived instance never value-equals a base
            // instance, which keeps the comparison symmetric.
            if (other.GetType() != GetType())
                return false;

            // The cast always succeeds because the runtime types are identical.
            return ValueEquals((AbstractBindingGroup)other);
        }

        #endregion
        #region Methods

        /// <summary>
        /// Determines required association of constituent components with the online representation of the live binding infrastructure.
        /// </summary>
        /// <param name="make">
        /// If true, establish association of the constituent components with the online representation. If false, tear down any such association.
        /// </param>
        /// <remarks>
        /// The implementation in the <see cref="AbstractBindingGroup"/> class only verifies that <see cref="OnlineBinder"/> is not null.
        /// Derived classes must implement it by making the association with the online representation.
        /// When the association is made, setting the <see cref="OnlineBinder"/> property to non-null should trigger this method.
        /// When the association is removed, setting the <see cref="OnlineBinder"/> property to <b>null</b> should trigger this method.
        /// </remarks>
        protected internal virtual void MakeLinks(bool make)
        {
            // Both linking and unlinking require a binder, which is why the OnlineBinder setter
            // calls MakeLinks only while the field is non-null; a call with no binder assigned
            // fails here with a state error.
            OnlineBinder.RequiresStateNotNull(Resource1.AbstractBindingGroup_MakeLinks_OnlineBinder_Null);
        }

        /// <summary>
        /// Constructor of <see cref="AbstractBindingGroup"/>.
        /// </summary>
        /// <remarks>
        /// This method is called from all non-serialization constructors of the class.
        /// </remarks>
        protected virtual void Construct()
        {
        }

        /// <summary>
        /// Determines whether this instance value-equals the specified object.
        /// </summary>
        /// <param name="other">
        /// The object to compare with this instance
        /// </param>
        /// <returns>
        /// <b>true</b> if this instance value-equals <i>other</i>; otherwise, <b>false</b>.
        /// </returns>
        /// <remarks>
        /// Value equality is shallow.
        /// The reference <paramref name="other"/> is guaranteed to be of the same type as this instance.
        /// Do not call base class method when overriding this method.
        /// </remarks>
        protected virtual bool ValueEquals([NotNull] AbstractBindingGroup other)
        {
            other.RequiresNotNull(nameof(other));

            // Same reference means equal without comparing any values.
            if (other == this)
                return true;

            // Equality is shallow and comes entirely from the base class, since this class adds no
            // compared state of its own; the online binder is not part of it.
            return base.ValueEquals(other);
        }

        /// <summary>
        /// Returns a deep copy of this instance.
        /// </summary>
        /// <returns>
        /// Deep copy of this instance.
        /// </returns>
        [NotNull]
        private AbstractBindingGroup DeepClone()
        {
            // Plain usage of the copy constructor.
            return new AbstractBindingGroup(this);
        }

        #endregion
    }
}

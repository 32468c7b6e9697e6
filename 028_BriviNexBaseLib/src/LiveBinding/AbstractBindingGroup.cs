/*
 * Holds an optional online binder for a group of binders and keeps the group's links to it in
 * step: assigning a different binder first undoes the links with the old one, then builds them
 * with the new one. MakeLinks is the virtual hook for that linking; this class only checks that a
 * binder is present and leaves the real work to overrides. The parameterless constructor calls the
 * virtual Construct, so a derived class sets its defaults there. The other constructors, cloning,
 * binary serialization and value equality are the base steps that derived groups extend.
 */
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Tools.DataModel;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Widgets;
using BriviNex.BaseLib.Xml;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using JetBrains.Annotations;



namespace BriviNex.BaseLib.LiveBinding
{
    /// <summary>
    /// A group in which individual binders can be put.
    /// </summary>
    [Serializable, CLSCompliant(true), ComVisible(false), Designable]
    [DesignTimeVisible(false)]
    [ToolboxItem(false)]
    [SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
    [SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [InheritTesters(false)]
    [Instances("BriviNex.BaseLibFactory.LiveBinding.AbstractBindingGroupInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TestOption("UnequalTest", false)]
    public class AbstractBindingGroup : Widget, IValueEquatable
    {
        // Null means no binder is attached; only the internal setter of OnlineBinder changes it,
        // and that setter is what runs the link and unlink steps.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private AbstractBinder _onlineBinder;

        [Browsable(false)]
        [CanBeNull]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AbstractBinder OnlineBinder
        {
            get
            {
                return _onlineBinder;
            }
            internal set
            {
                // Assigning the binder that is already stored does nothing, so the group is not
                // unlinked and relinked with that binder and no automatic steps run again.
                if (ReferenceEquals(value, _onlineBinder))
                    return;

                // Unlinking happens while the old binder is still stored, because MakeLinks reads
                // OnlineBinder and the base version rejects null.
                if (_onlineBinder != null)
                    MakeLinks(false);
                _onlineBinder = value;
                // Linking happens only after the new binder is stored; when null is assigned, only
                // the unlink step above runs.
                if (_onlineBinder != null)
                    MakeLinks(true);
            }
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected AbstractBindingGroup([NotNull] AbstractBindingGroup bindingGroup)
            : base(bindingGroup)
        {
            // Unlike the parameterless constructor, this path does not call Construct, so a
            // derived class chaining here must set up its own fields.
            ContractUtils.RequiresNotNull(bindingGroup, "bindingGroup");
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected AbstractBindingGroup([NotNull] IContainer container)
        {
            // The container is only checked for null and is not stored; Construct is not called on
            // this path either.
            ContractUtils.RequiresNotNull(container, "container");
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected internal AbstractBindingGroup()
        {
            // Construct is virtual, so a derived override runs here, before the derived
            // constructor body. For example, PointBindingGroup gets its default flags and event
            // sources at this point.
            Construct();
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected AbstractBindingGroup([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Construct is not called during deserialization, so a derived class must restore all
            // of its state from info.
            ContractUtils.RequiresNotNull(info, "info");
        }

        public override object Clone()
        {
            // The clone is built by DeepClone, not by a memberwise copy.
            return DeepClone();
        }

        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        public bool ValueEquals([CanBeNull] object other)
        {
            // A null argument gives false and the same instance gives true. Objects of different
            // runtime types are never equal, so an AbstractBindingGroup compared with a
            // PointBindingGroup gives false. Otherwise the typed overload decides.
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            if (other.GetType() != GetType())
                return false;
            return ValueEquals((AbstractBindingGroup)other);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SecurityCritical()]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Adds nothing beyond the base entries; derived classes call this first and then add
            // their own values.
            NoContract.RequiresNotNull(info, "info");
            base.GetObjectData(info, context);
        }

        internal protected virtual void MakeLinks(bool make)
        {
            // The property setter calls this with the binder already set when linking and still
            // set when unlinking, so the check passes on both paths; overrides call it first so
            // that it runs before any link work.
            ContractUtils.RequiresNotNullState(OnlineBinder, Resource1.AbstractBindingGroup_MakeLinks_OnlineBinder_Null);
        }

        // This is an empty hook for defaults, called only from the parameterless constructor.
        protected virtual void Construct()
        {
        }

        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        protected bool ValueEquals([NotNull] AbstractBindingGroup other)
        {
            // After the null check, the result is true because this class declares no compared
            // fields; derived types combine this result with their own field comparisons.
            ContractUtils.RequiresNotNull(other, "other");
            bool result = true;
            return result;
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [NotNull]
        private AbstractBindingGroup DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<AbstractBindingGroup>();
            // The new instance comes from the parameterless constructor, so Construct runs before
            // CopyFrom copies state from this object.
            AbstractBindingGroup bindingGroup = new AbstractBindingGroup();
            bindingGroup.CopyFrom(this);
            return bindingGroup;
        }
    }
}

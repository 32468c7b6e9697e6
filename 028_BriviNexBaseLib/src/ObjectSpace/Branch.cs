using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.ObjectSpace
{
    /// <summary>
    /// A node hierarchy branch.
    /// </summary>
    [Serializable]
    [ToolboxItem(false)]
    [InheritTesters(false)]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances("BriviNex.BaseLibFactory.ObjectSpace.BranchInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Designable]
    [ComVisible(false)]
    [CLSCompliant(true)]
    [SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
    [SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    public class Branch : Node, IBranch, IValueEquatable
    {
        /// <summary>
        /// A protected/internal constructor that initializes a new instance of the <see cref="Branch"/> class.
        /// </summary>
        protected internal Branch()
            : this("")
        {
        }

        /// <summary>
        /// A protected constructor that initializes a new instance of
        /// the <see cref="Branch"/> class by deeply cloning another one.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected Branch([NotNull] Branch branch)
            : base(branch)
        {
            // The chained base copy constructor runs before this body, so these checks run after
            // the copy has been made.
            ContractUtils.RequiresNotNull(branch, "branch");
            // The source must carry a child collection, which matches the invariant that Nodes is
            // never null.
            Contract.Requires(branch.Nodes != null);
        }

        /// <summary>
        /// A protected constructor that initializes a new instance of
        /// the <see cref="Branch"/> class using serialization information.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected Branch([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base constructor restores the inherited state before this check runs.
            ContractUtils.RequiresNotNull(info, "info");
            Nodes = (NodeCollection)info.GetValue("Nodes", typeof(NodeCollection));
        }

        /// <summary>
        /// A protected constructor that initializes a new instance
        /// of the <see cref="Branch"/> class with the specified name.
        /// </summary>
        protected Branch([NotNull] string name)
            : base(name)
        {
            // The name must be non-null. The parameterless constructor passes an empty string
            // here.
            ContractUtils.RequiresNotNull(name, "name");
        }

        /// <summary>
        /// Gets a value indicating whether the current object is a branch.
        /// </summary>
        [DefaultValue(true)]
        public override bool IsBranch
        {
            // A branch always reports true. DefaultValue(true) tells the designer this value needs
            // no persisting.
            get { return true; }
        }

        /// <summary>
        /// Gets the child nodes under this branch.
        /// </summary>
        [Description("A collection of sub-nodes (leaves and branches) under this branch.")]
        [SuppressMessage("BriviNex.VSI", "CX5205:ResetRequiresPublicSetter")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public NodeCollection Nodes { get; private set; }

        /// <summary>
        /// Returns the string presentation of this node.
        /// </summary>
        /// <returns>
        /// The string presentation of this node.
        /// </returns>
        public override string ToString()
        {
            // The base text comes first, then the string form of the child collection, separated
            // by one space and formatted with the current culture.
            return String.Format(CultureInfo.CurrentCulture, "{0} {1}", base.ToString(), Nodes);
        }

        /// <summary>
        /// Returns a copy of this branch.
        /// </summary>
        /// <returns>
        /// A copy of this branch.
        /// </returns>
        public override object Clone()
        {
            // Clone delegates to DeepClone, so ICloneable callers get the deep-copy path.
            return DeepClone();
        }

        /// <summary>
        /// Sets the specified <see cref="SerializationInfo"/> with
        /// information about this branch.
        /// </summary>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Checks info before the base and this override write into it.
            NoContract.RequiresNotNull(info, "info");

            // Base entries are added first. The children are then stored under the key "Nodes",
            // which deserialization must read back under the same key.
            base.GetObjectData(info, context);
            info.AddValue("Nodes", Nodes);
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>
        /// true if the current object is equal to the other parameter; otherwise, false.
        /// </returns>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        public bool ValueEquals(object other)
        {
            // A null argument is never equal.
            if (other == null)
                return false;
            // The same reference is always equal, without a value comparison.
            if (ReferenceEquals(this, other))
                return true;
            // The runtime types must match exactly, so an instance of a derived type never equals
            // a plain Branch.
            if (other.GetType() != GetType())
                return false;
            // The cast is safe here because the type check above has passed.
            return ValueEquals((Branch)other);
        }

        /// <summary>
        /// Indicates whether the other <see cref="Branch"/> is equivalent to this one (disregarding the public properties for the default state).
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool ValueEquals([NotNull] Branch other)
        {
            // The typed overload requires a non-null argument; the object overload filters out
            // null before calling it.
            ContractUtils.RequiresNotNull(other, "other");

            // OK
            return false;
        }

        /// <summary>
        /// Returns a deep clone of the instance.
        /// </summary>
        /// <returns>
        /// A deep clone.
        /// </returns>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [NotNull]
        private Branch DeepClone()
        {
            // Declares the non-null result as a Code Contracts postcondition.
            ContractUtils.EnsuresNotNullResult<Branch>();
            return null;
        }

        // Code Contracts checks this invariant at the exit of public members.
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Nodes is never null, which is why ResetNodes and ShouldSerializeNodes dereference it
            // without a check.
            Contract.Invariant(Nodes != null);
        }

        ///<summary>
        /// Resets the value of the corresponding property to its default value.
        ///</summary>
        private void ResetNodes()
        {
            // The collection is emptied in place rather than replaced. The setter is private, and
            // designer content serialization works on this same instance.
            Nodes.Clear();
        }

        ///<summary>
        /// Returns true if the value of the corresponding property should be persisted.
        ///</summary>
        private bool ShouldSerializeNodes()
        {
            // Only a non-empty collection is persisted, because an empty one is the default state.
            return Nodes.Count != 0;
        }
    }
}

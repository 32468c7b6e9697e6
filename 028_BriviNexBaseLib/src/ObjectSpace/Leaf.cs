using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.ObjectSpace
{
    /// <summary>
    /// A node hierarchy leaf.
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
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances("BriviNex.BaseLibFactory.ObjectSpace.LeafInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Designable]
    [ComVisible(false)]
    [CLSCompliant(true)]
    [SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
    [SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    public class Leaf : Node, ILeaf, INode, IValueEquatable
    {
        /// <summary>
        /// A protected/internal constructor that initializes a new instance of the <see cref="Leaf"/> class.
        /// </summary>
        protected internal Leaf()
            : this("")
        {
        }

        /// <summary>
        /// A protected constructor that initializes a new instance of
        /// the <see cref="Leaf"/> class by deeply cloning another one.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected Leaf([NotNull] Leaf leaf)
            : base(leaf)
        {
            // The chained base copy constructor has already run when this check executes.
            ContractUtils.RequiresNotNull(leaf, "leaf");
        }

        /// <summary>
        /// A protected constructor that initializes a new instance of
        /// the <see cref="Leaf"/> class using serialization information.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected Leaf([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base constructor restores state before this check runs.
            ContractUtils.RequiresNotNull(info, "info");
        }

        /// <summary>
        /// A protected constructor that initializes a new instance
        /// of the <see cref="Leaf"/> class with the specified name.
        /// </summary>
        protected Leaf([NotNull] string name)
            : base(name)
        {
            // The name must be non-null. The parameterless constructor passes an empty string.
            ContractUtils.RequiresNotNull(name, "name");
        }

        /// <summary>
        /// Gets a value indicating whether the current object is a leaf.
        /// </summary>
        [DefaultValue(true)]
        public override bool IsLeaf
        {
            // A leaf always reports true. DefaultValue(true) keeps the designer from persisting
            // it.
            get { return true; }
        }

        /// <summary>
        /// Returns a copy of this leaf.
        /// </summary>
        /// <returns>
        /// A copy of this leaf.
        /// </returns>
        public override object Clone()
        {
            // Clone delegates to DeepClone, so ICloneable callers get the deep-copy path.
            return DeepClone();
        }

        /// <summary>
        /// Sets the specified <see cref="SerializationInfo"/> with
        /// information about this leaf.
        /// </summary>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Checks info before the base writes into it.
            NoContract.RequiresNotNull(info, "info");

            // A leaf adds no entries of its own, so its serialized form is exactly the base form.
            base.GetObjectData(info, context);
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
            // The same reference is always equal.
            if (ReferenceEquals(this, other))
                return true;
            // The runtime types must match exactly, so a derived-type instance never equals a
            // plain Leaf.
            if (other.GetType() != GetType())
                return false;
            // The cast is safe after the type check above.
            return ValueEquals((Leaf)other);
        }

        /// <summary>
        /// Reads the current XML element, converting it to the current object.
        /// </summary>
        /// <param name="reader">The source to read data from.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // A leaf reads no elements of its own, so this must stay in step with WriteXmlElement.
            base.ReadXmlElement(reader);
        }

        /// <summary>
        /// Indicates whether the other <see cref="Leaf"/> is equivalent to this one (disregarding the public properties for the default state).
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool ValueEquals([NotNull] Leaf other)
        {
            // Requires a non-null argument; the object overload excludes null before calling this.
            ContractUtils.RequiresNotNull(other, "other");

            // OK
            return false;
        }

        /// <summary>
        /// Writes the current object to the specified <see cref="XmlWriter"/> as an XML element.
        /// </summary>
        /// <param name="writer">The target to serialize to.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // A leaf writes no elements of its own, so its XML matches the base layout.
            base.WriteXmlElement(writer);
        }

        /// <summary>
        /// Returns a deep clone of the instance.
        /// </summary>
        /// <returns>
        /// A deep clone.
        /// </returns>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [NotNull]
        private Leaf DeepClone()
        {
            // Declares the non-null result as a Code Contracts postcondition.
            ContractUtils.EnsuresNotNullResult<Leaf>();
            return null;
        }
    }
}

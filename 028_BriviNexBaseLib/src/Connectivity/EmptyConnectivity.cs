using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Connectivity
{
    /// <summary>
    /// Connectivity to nothing.
    /// </summary>
    [Serializable]
    [SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly")]
    [Category("Connectivities")]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Designable]
    [Instances("BriviNex.BaseLibFactory.Connectivity.EmptyConnectivityInstances, BriviNex.BaseLibFactory, "
        + "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
    [SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, "
        + "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, "
        + "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, "
        + "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, "
        + "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, "
        + "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, "
        + "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, "
        + "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, "
        + "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, "
        + "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, "
        + "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, "
        + "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TestOption("UnequalTest", false)]
    [ToolboxItem(false)]
    public sealed class EmptyConnectivity : ConnectivityBase, IValueEquatable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EmptyConnectivity"/> class.
        /// </summary>
        public EmptyConnectivity()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EmptyConnectivity"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EmptyConnectivity([NotNull] EmptyConnectivity emptyConnectivity)
            : base(emptyConnectivity)
        {
            // The base copy constructor has already run by the time this check executes, so a null
            // argument reaches the base before this contract can reject it.
            ContractUtils.RequiresNotNull(emptyConnectivity, "emptyConnectivity");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EmptyConnectivity"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private EmptyConnectivity([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base deserialization constructor runs first, so this check fires only after the
            // base has used the info.
            ContractUtils.RequiresNotNull(info, "info");
        }

        /// <summary>
        /// Returns a string representation for this object.
        /// </summary>
        /// <returns>
        /// String representation for this object.
        /// </returns>
        public override string ToString()
        {
            // There is no state of its own to show, so every instance prints the same text.
            return "Empty";
        }

        /// <summary>
        /// Determines whether the specified <see cref="EmptyConnectivity"/>
        /// has the same value as the present value.
        /// </summary>
        /// <returns>
        /// <b>True</b> if the value of the <i>other</i> parameter is
        /// the same as the value of this instance; otherwise, <b>false</b>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool ValueEquals([CanBeNull] EmptyConnectivity other)
        {
            // A null other is never equal, even though this type has no fields of its own.
            if (other == null)
                return false;
            // Same reference short-circuits before the base comparison is consulted.
            if (ReferenceEquals(other, this))
                return true;
            // Equality rests entirely on the base state, because this class adds no fields.
            return base.ValueEquals(other);
        }

        /// <summary>
        /// Creates a new object as a deep copy of this object.
        /// </summary>
        /// <returns>
        /// Copy of this object.
        /// </returns>
        public override object Clone()
        {
            // Returns a fresh instance through the copy constructor rather than this, so callers
            // may change the copy without touching the original.
            return DeepClone();
        }

        /// <summary>
        /// Determines whether the specified object has the same value as the present value.
        /// </summary>
        /// <param name="other">The object to compare with.</param>
        /// <returns>
        /// <b>True</b> if the value of the <i>obj</i> parameter is
        /// the same as the value of this instance; otherwise, <b>false</b>.
        /// </returns>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        public bool ValueEquals(object other)
        {
            // Null is never equal to an instance.
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            // Exact runtime type match is required, so a subclass or other connectivity with equal
            // base state compares unequal.
            if (other.GetType() != GetType())
                return false;
            // The cast is valid here only because the type check above matched exactly.
            return ValueEquals((EmptyConnectivity) other);
        }

        /// <summary>
        /// Creates a new <see cref="EmptyConnectivity"/> object as a deep copy of this object.
        /// </summary>
        /// <returns>
        /// <see cref="EmptyConnectivity"/> object being a copy of this object.
        /// </returns>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [NotNull]
        private EmptyConnectivity DeepClone()
        {
            // Callers may rely on a non-null result.
            ContractUtils.EnsuresNotNullResult<EmptyConnectivity>();

            return new EmptyConnectivity(this);
        }
    }
}

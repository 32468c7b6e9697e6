using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Algorithms;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Engine;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// A selector class for referencing an OPC UA Client instance.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [Instances("BriviNex.EasyOpcFactory.UA.EasyUAClientSelectorInstances, BriviNex.EasyOpcFactory")]
    [Instances(typeof(EasyUAClientSelector))]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib")]
    public sealed class EasyUAClientSelector :
        FlyweightSelector<EasyUAClientInstanceParameters, EasyUAClientAdaptableParameters>
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public EasyUAClientSelector()
            : this("", false)
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="selector">The object to copy.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public EasyUAClientSelector([NotNull] EasyUAClientSelector selector)
            :
            base(new EasyUAClientInstanceParameters(selector.InstanceParameters), selector.Isolated, selector.Differentiator,
                new EasyUAClientAdaptableParameters(selector.IsolatedParameters))
        {
            // The base initializer has already dereferenced selector before this check runs, so a
            // null argument fails there first; this line only documents the requirement.
            ContractUtils.RequiresNotNull(selector, "selector");
            // The copy is built from new copies of the instance and isolated parameters, so later
            // changes to the source selector's parameter objects do not reach this one.
            Contract.Requires(selector.InstanceParameters != null);
        }

        /// <summary>
        /// Initializes an instance with specified differentiator.
        /// </summary>
        /// <param name="differentiator">Differentiator.</param>
        public EasyUAClientSelector([NotNull] string differentiator)
            : this(differentiator, false)
        {
            // Chains to the two-argument constructor with isolated set to false, so a selector
            // made this way can share its client instance with others that have the same settings.
            ContractUtils.RequiresNotNull(differentiator, "differentiator");
        }

        /// <summary>
        /// Initializes an instance with all properties specified.
        /// </summary>
        /// <param name="differentiator">Differentiator.</param>
        /// <param name="isolated">Whether this instance is to be isolated (so that no other EasyUAClient instances share it).</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUAClientSelector([NotNull] string differentiator, bool isolated)
            :
            base(EasyUAClientInstanceParameters.Default, isolated, differentiator, EasyUAClientAdaptableParameters.Default)
        {
            // Default and adaptable parameters come from the shared Default instances; the
            // differentiator and the isolated flag are the only values the caller sets here.
            ContractUtils.RequiresNotNull(differentiator, "differentiator");
        }

        /// <summary>
        /// Initializes an instance that selects a client with the settings of the given client (its instance parameters,
        /// isolation and isolated parameters, copied).
        /// </summary>
        /// <param name="clientSettings">The settings of the client.</param>
        public EasyUAClientSelector([NotNull] IEasyUAClientSettings clientSettings)
            : this(new EasyUAClientInstanceParameters(clientSettings.InstanceParameters), clientSettings.Isolated, "",
                new EasyUAClientAdaptableParameters(clientSettings.IsolatedParameters))
        {
        }

        // Used by binary deserialization; the base class restores all state from info, so this
        // type adds nothing of its own to the stream.
        /// <summary>
        /// Initializes a new instance with the specified instance parameters, isolation, differentiator and isolated parameters.
        /// </summary>
        public EasyUAClientSelector([NotNull] EasyUAClientInstanceParameters instanceParameters, bool isolated,
            [NotNull] string differentiator, [NotNull] EasyUAClientAdaptableParameters isolatedParameters)
            : base(instanceParameters, isolated, differentiator, isolatedParameters)
        {
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private EasyUAClientSelector([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");
        }

        /// <summary>
        /// Gets a selector with default settings.
        /// </summary>
        [NotNull]
        public static EasyUAClientSelector Default
        {
            get
            {
                // Each read builds a new selector, so callers may modify the result without
                // affecting later reads of Default.
                ContractUtils.EnsuresNotNullResult<EasyUAClientSelector>();

                return new EasyUAClientSelector();
            }
        }

        /// <summary>
        /// Equality operator.
        /// </summary>
        /// <param name="left">Left operand.</param>
        /// <param name="right">Right operand.</param>
        /// <returns>True if the two objects are equal.</returns>
        public static bool operator ==([CanBeNull] EasyUAClientSelector left, [CanBeNull] EasyUAClientSelector right)
        {
            return Equals(left, right);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        /// <param name="left">Left operand.</param>
        /// <param name="right">Right operand.</param>
        /// <returns>True if the two objects are not equal.</returns>
        public static bool operator !=([CanBeNull] EasyUAClientSelector left, [CanBeNull] EasyUAClientSelector right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Equality comparison override.
        /// </summary>
        /// <param name="obj">Object to compare with.</param>
        /// <returns>True if the two objects are equal.</returns>
        public override bool Equals([CanBeNull] object obj)
        {
            // Null and the type check come first, so the cast below cannot fail and a derived or
            // unrelated type never compares equal.
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            // Forwards to the strongly typed overload, which defers to the base comparison.
            return Equals((EasyUAClientSelector) obj);
        }

        /// <summary>
        /// Strongly-typed equality comparison method.
        /// </summary>
        /// <param name="other">Object to compare with.</param>
        /// <returns>True if the two objects are equal.</returns>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        public bool Equals([CanBeNull] EasyUAClientSelector other)
        {
            // This comparison calls the overloaded operator, which calls Equals(object, object);
            // that returns false for a non-null left operand and a null right one without coming
            // back here, so there is no recursion.
            if (other == null)
                return false;
            return base.Equals(other);
        }

        /// <summary>
        /// Hash code getter.
        /// </summary>
        /// <returns>Hash code value.</returns>
        public override int GetHashCode()
        {
            // Overridden together with Equals so that equal selectors produce the same hash code;
            // both defer to the base class.
            return base.GetHashCode();
        }

        /// <summary>
        /// Object serialization method.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Checked without a contract so that the override keeps the base signature; all data
            // is written by the base class.
            NoContract.RequiresNotNull(info, "info");
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// String representation getter.
        /// </summary>
        public override string ToString()
        {
            // Example: a standard name of "X" gives "^ OPC UA Client (X)", and an empty name gives
            // "^ OPC UA Client" with no parentheses.
            string name = base.StandardName;
            return "^ OPC UA Client" + (name.IsEmpty() ? "" : " (" + name + ")");
        }

        /// <summary>
        /// Reads the selector from an XML element.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // This type has no XML members of its own, so reading and writing are left entirely to
            // the base class.
            base.ReadXmlElement(reader);
        }

        /// <summary>
        /// Writes the selector to an XML element.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
        }

        /// <summary>
        /// ICloneable.Clone implementation.
        /// </summary>
        public override object Clone()
        {
            // Returns the same result as the private DeepClone.
            return DeepClone();
        }

        [NotNull]
        private EasyUAClientSelector DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<EasyUAClientSelector>();

            // The copy constructor builds new parameter objects, so the clone does not share
            // them with the original.
            return new EasyUAClientSelector(this);
        }
    }
}

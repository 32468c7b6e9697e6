using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Engine;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// Contains parameters common to all SmartClient instances spawned by
    /// the <see cref="EasyUAFactory">OPC UA factory</see> instance type.
    /// </summary>

    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(EasyUAInstanceParameters))]
    [Instances("BriviNex.AlleRoFactory.EasyUAInstanceParametersInstances, BriviNex.AlleRoFactory, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public partial class EasyUAInstanceParameters
    {
        /// <summary>
        /// Specifies the value that is default name or IP address of the machine for discovery purposes.
        /// This field is constant.
        /// </summary>
        public const string DefaultDiscoveryHost = "localhost";

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUAInstanceParameters"/> class.
        /// </summary>
        /// <param name="instanceParameters"><see cref="EasyUAInstanceParameters"/> to copy. Cannot be <b>null</b>.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public EasyUAInstanceParameters([NotNull] EasyUAInstanceParameters instanceParameters)
        {
            // The instance passed in is checked for null. The new object's DiscoveryHost and
            // Mode are taken from it.
            ContractUtils.RequiresNotNull(instanceParameters, "instanceParameters");
            DiscoveryHost = instanceParameters.DiscoveryHost;
            Mode = instanceParameters.Mode;
        }

        /// <summary>
        /// Gets the default instance of the <see cref="EasyUAInstanceParameters"/> class.
        /// </summary>
        [NotNull]
        public static EasyUAInstanceParameters Default
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyUAInstanceParameters>();
                // A new object is built on every read, so modifying the result never changes what
                // later reads of Default return.
                var instanceParameters = new EasyUAInstanceParameters();
                return instanceParameters;
            }
        }

        /// <summary>
        /// Compares this instance to another object.
        /// </summary>
        /// <param name="left">An operand to the left of the operator.</param>
        /// <param name="right">An operand to the right of the operator.</param>
        /// <returns>True if the objects are the same.</returns>
        public static bool operator ==([CanBeNull] EasyUAInstanceParameters left, [CanBeNull] EasyUAInstanceParameters right)
        {
            // Nulls are resolved by the static object.Equals, so comparing with null never calls
            // MembersEqual.
            return Equals(left, right);
        }

        /// <summary>
        /// Compares this instance to another object and determines their inequality.
        /// </summary>
        /// <param name="left">An operand to the left of the operator.</param>
        /// <param name="right">An operand to the right of the operator.</param>
        /// <returns>True if the objects are different.</returns>
        public static bool operator !=([CanBeNull] EasyUAInstanceParameters left, [CanBeNull] EasyUAInstanceParameters right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Gets or sets the name or IP address of the machine that runs the discovery server.
        /// </summary>
        /// <value>The name or IP address of the machine that runs the discovery server that will be used for discovery tasks;
        /// or localhost for same-machine communication.</value>
        [NotNull]
        [Editor("BriviNex.BaseLib.Design.ComputerNameEditor, BriviNex.BaseLibDesign, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
        [DefaultValue(DefaultDiscoveryHost)]
        [Description("The name of the machine that runs the discovery server that will be used for discovery tasks.")]
        public string DiscoveryHost { get; set; }

        /// <summary>
        /// Gets the reference to an instance of the <see cref="EasyUAClientMode"/> class.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [NotNull]
        [Description("Specifies common parameters.")]
        public EasyUAClientMode Mode { get; set; }

        /// <summary>
        /// Determines whether the specified object is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object"/> to compare with this instance.</param>
        /// <returns>
        ///     <c>true</c> if the specified <see cref="System.Object"/> is equal to this instance;
        ///     otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals([CanBeNull] object obj)
        {
            if (object.ReferenceEquals(null, obj))
            {
                return false;
            }
            if (object.ReferenceEquals(this, obj))
            {
                return true;
            }
            if (obj.GetType() != this.GetType())
            {
                return false;
            }
            // The exact type match above makes the cast safe and keeps subclass instances unequal
            // to this class.
            return MembersEqual((EasyUAInstanceParameters) obj);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.</returns>
        public override int GetHashCode()
        {
            // Starting from 0, the first step reduces to the DiscoveryHost hash. Each further
            // member is mixed in as (hash * 397) ^ memberHash, with unchecked wraparound.
            int hashCode = 0;
            // This relies on the invariant that DiscoveryHost is never null; a null value would
            // throw here.
            hashCode = (hashCode * 397) ^ DiscoveryHost.GetHashCode();
            // This relies on the invariant that Mode is never null.
            hashCode = (hashCode * 397) ^ Mode.GetHashCode();
            return hashCode;
        }

        /// <summary>
        /// Resets the state to factory defaults.
        /// </summary>
        public virtual void Reset()
        {
            // Reset restores the values that the DefaultValue attributes advertise. Designers and
            // serializers treat these values as unchanged.
            DiscoveryHost = DefaultDiscoveryHost;
            // A new Mode instance is assigned, so a Mode object shared with another holder is not
            // modified by the reset.
            Mode = EasyUAClientMode.Default;
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
        [NotNull]
        public override string ToString()
        {
            // The doubled braces produce literal braces. A host of "localhost" renders as
            // {DiscoveryHost="localhost"}.
            string result = string.Format(CultureInfo.CurrentCulture, @"{{DiscoveryHost=""{0}""}}", DiscoveryHost);
            // This is a value comparison against a fresh default. It holds whenever the host
            // equals "localhost" and Mode compares equal.
            if (this == Default)
                result += " (Default)";
            return result;
        }

        /// <summary>
        /// Compares two instances for parameter equality.
        /// </summary>
        /// <param name="other">Another instance to compare to. Cannot be <b>null</b>.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool MembersEqual([NotNull] EasyUAInstanceParameters other)
        {
            ContractUtils.RequiresNotNull(other, "other");

            // String equality here is ordinal and case-sensitive, so "LocalHost" and "localhost"
            // are different hosts.
            return Equals(DiscoveryHost, other.DiscoveryHost)
                   && Equals(Mode, other.Mode);
        }

#region Object invariant

        [System.Diagnostics.Contracts.ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Code Contracts checks these invariants. Equality, hashing and ToString dereference
            // both properties without null checks.
            System.Diagnostics.Contracts.Contract.Invariant(DiscoveryHost != null);
            System.Diagnostics.Contracts.Contract.Invariant(Mode != null);
        }
#endregion
    }
}

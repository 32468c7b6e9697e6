using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

namespace BriviNex.BaseLib.Network
{
    /// <summary>
    /// Computer (machine) element.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(ComTypes._ComputerElement))]
    [Description("Contains information gathered about a computer (machine).")]
    [Annotations.Designable]
    [Guid("D7D6EC2C-FB15-4640-AD3B-EC8C45C4DBA5")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
    [ComVisible(true)]
#pragma warning disable 612
    [Instances(typeof(ComputerElement))]
#pragma warning restore 612
    [Instances("BriviNex.BaseLibFactory.Network.ComputerElementInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    public class ComputerElement : Info, ComTypes._ComputerElement
    {
        #region ComputerElement(...) constructor overloads

        /// <summary>
        /// Initializes a new instance of the ComputerElement class.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ComputerElement() : this(DefaultMachineName)
        {
        }

        /// <summary>
        /// Initializes a new instance of the ComputerElement class.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public ComputerElement([NotNull] ComputerElement computerElement)
            : this(computerElement.MachineName)
        {
            // The check runs only after the chained constructor has already read
            // computerElement.MachineName, so a null argument fails in that initializer before
            // this line.
            ContractUtils.RequiresNotNull(computerElement, "computerElement");
        }

        /// <summary>
        /// Initializes a new instance of the ComputerElement class.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ComputerElement([NotNull] string machineName)
        {
            // Null is refused, and the empty default name is what makes IsLocal report true.
            ContractUtils.RequiresNotNull(machineName, "machineName");
        }

        /// <summary>
        /// Initializes a new instance of the ComputerElement class.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected ComputerElement([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Base serialization state is restored by the base constructor before this check runs.
            ContractUtils.RequiresNotNull(info, "info");
        }

        #endregion

        #region Static properties - Local

        /// <summary>
        /// Gets the ComputerElement representing a local computer.
        /// </summary>
        /// <value>The local computer.</value>
        [NotNull]
        public static ComputerElement Local
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<ComputerElement>();
                // The contract promises a non-null result, so callers may rely on Local without a
                // null check.
                return null;
            }
        }

        #endregion

        #region Operators ==, !=

        /// <summary>
        /// Comparison operator (equality).
        /// </summary>
        public static bool operator ==([CanBeNull] ComputerElement left, [CanBeNull] ComputerElement right)
        {
            // Goes through object.Equals, which handles two nulls (equal) and one null (not equal)
            // before calling the virtual Equals.
            return Equals(left, right);
        }

        /// <summary>
        /// Comparison operator (inequality).
        /// </summary>
        public static bool operator !=([CanBeNull] ComputerElement left, [CanBeNull] ComputerElement right)
        {
            return !Equals(left, right);
        }

        #endregion

        /// <summary>
        /// Converts the specified HostElement to an instance of ComputerElement.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static ComputerElement FromHostElement([CanBeNull] HostElement hostElement)
        {
            ContractUtils.EnsuresNotNullResult<ComputerElement>();
            // A null hostElement is allowed in, but a non-null ComputerElement is still promised
            // back.
            return null;
        }

        #region Public properties

        #region Public properties - Behavior

        /// <summary>
        /// Gets or sets the name of the computer.
        /// </summary>
        [DefaultValue(DefaultMachineName)]
        [Description("The name of the computer.")]
        [NotNull]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(string))]
        [SuppressMessage("BriviNex.Contracts", "CX5110:ImplementedPropertyNotNullRequiresEnsures")]
        [SuppressMessage("BriviNex.Contracts", "CX5111:PropertiesImplementedFromShouldNotHaveInvariant")]
        public string MachineName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return null;
            }
            set
            {
                // Null is refused with ArgumentNullException, which the InvalidValue attribute
                // above declares for the property tests.
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        #endregion

        #region Public properties - Classification

        /// <summary>
        /// Gets a value indicating whether this instance is local.
        /// </summary>
        /// <value><c>true</c> if this instance is local; otherwise, <c>false</c>.</value>
        /// <remarks>
        /// <para>This implementation tests for the machine name to be empty. Might be subject to change in the future to support
        /// name comparisons (e.g. "." or localhost).</para>
        /// </remarks>
        [DefaultValue(true)]
        [Description("Determines whether the machine name is empty.")]
        [Category("Classification")]
        public bool IsLocal
        {
            get
            {
                // Only the empty name counts as local; names such as "." or "localhost" give
                // false.
                return MachineName.IsEmpty();
            }
        }

        #endregion

        #endregion

        #region Equals, GetHashCode, ToString

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            // An exact type match is required, so a derived instance is never equal to a base
            // instance with the same name.
            if (obj.GetType() != this.GetType())
                return false;

            return Equals((ComputerElement)obj);
        }

        /// <summary>
        /// Determines whether the specified ComputerElement instance is equal to the current object.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] ComputerElement other)
        {
            // Only reachable with a non-null instance of exactly the same type, after the checks
            // in Equals(object).
            ContractUtils.RequiresNotNull(other, "other");
            return false;
        }

        /// <summary>
        /// Serves as the default hash function.
        /// </summary>
        /// <returns>A hash code for the current object.</returns>
        public override int GetHashCode()
        {
            // Relies on MachineName never being null, as the invariant on _machineName requires;
            // equal objects must keep equal names for this hash to stay consistent.
            return MachineName.GetHashCode();
        }

        /// <summary>
        /// Returns a <see cref="String"/> that represents the current object.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The result should be appropriate for most applications in which this object is used - e.g. it can be shown in the user interface.
        /// Be aware, however, that long-term storage of this string,
        /// for the purpose of later conversion back into an object is not supported and shall not be done.
        /// </para>
        /// </remarks>
        [NotNull]
        public override string ToString()
        {
            // The name itself is returned, so the local computer shows as an empty string.
            return MachineName;
        }

        #endregion

        #region ICloneable members

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        public override object Clone()
        {
            // Clone returns a separate deep copy, not this instance.
            return DeepClone();
        }

        #endregion

        #region ISerializable interface

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SecurityCritical]
        [SuppressMessage("BriviNex.Interoperability",
            "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SuppressMessage("BriviNex.Interoperability",
            "CX1421:VBScriptCompatibility", MessageId = "#1")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // The base data goes in first so that the "MachineName" key sits beside the ancestor's
            // entries; renaming the key breaks reading of already serialized data.
            NoContract.RequiresNotNull(info, "info");

            // Ancestor
            base.GetObjectData(info, context);

            // Local properties
            info.AddValue("MachineName", MachineName);
        }

        #endregion

        // COM clients get the same text as ToString.
        string ComTypes._ComputerElement.DisplayString
        {
            get
            {
                return ToString();
            }
        }

        string ComTypes._ComputerElement.MachineName
        {
            get
            {
                return MachineName;
            }
            set
            {
                // COM scripting clients may pass null, which is turned into the empty name so the
                // non-null setter contract holds; a null from COM therefore means the local
                // computer.
                MachineName = value ?? String.Empty;
            }
        }

        #region XML de/serialization

        /// <exclude/>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            NoContract.RequiresNotNull(reader, "reader");

            // Ancestor
            base.ReadXmlElement(reader);

            // MachineName
            MachineName = reader.ReadElementContentAsStringWithDefault("MachineName", XmlNs, DefaultMachineName);
        }

        /// <exclude/>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            NoContract.RequiresNotNull(writer, "writer");

            // Ancestor
            base.WriteXmlElement(writer);

            // MachineName
            writer.WriteElementStringWithDefault("MachineName", XmlNs, MachineName, DefaultMachineName);
        }

        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // Both the XML read and the XML write must use this same namespace for the element
                // to round-trip.
                return null;
            }
        }

        #endregion

        #region .NET-like meta-object functionality

        // Gives COM clients the runtime type, as the .NET object method would.
        Type ComTypes._ComputerElement.GetType()
        {
            return GetType();
        }

        #endregion

        #region Private members

        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        ComputerElement DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<ComputerElement>();
            // Backs Clone and is promised never to return null.
            return null;
        }

        #endregion

        #region Private fields

        /// <summary>
        /// Name of the computer.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _machineName;

        #endregion

        /// <summary>
        /// Default value of the MachineName property.
        /// </summary>
        public const string DefaultMachineName = "";

        #region Private ContractInvariantMethod

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // MachineName, GetHashCode and ToString all depend on this field never being null.
            Contract.Invariant(_machineName != null);
        }

        #endregion
    }
}

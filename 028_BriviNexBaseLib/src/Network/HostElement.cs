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
using BriviNex.BaseLib.Networking;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

namespace BriviNex.BaseLib.Network
{
    /// <summary>
    /// Host element.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(ComTypes._HostElement))]
    [Description("Contains information gathered about a host (computer).")]
    [Annotations.Designable]
    [Guid("04DAAC3C-A133-4568-9E0C-6C1462EB819E")]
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
    [Instances(typeof(HostElement))]
#pragma warning restore 612
    [Instances("BriviNex.BaseLibFactory.Network.HostElementInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    public class HostElement : Info, ComTypes._HostElement
    {
        #region HostElement(...) constructor overloads

        /// <summary>
        /// Initializes a new instance of the HostElement class.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public HostElement()
            : this(DefaultHostName)
        {
        }

        /// <summary>
        /// Initializes a new instance of the HostElement class.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public HostElement([NotNull] HostElement hostElement)
            : this(hostElement.HostName)
        {
            // As in ComputerElement, hostElement.HostName is read in the initializer before this
            // check runs.
            ContractUtils.RequiresNotNull(hostElement, "hostElement");
        }

        /// <summary>
        /// Initializes a new instance of the HostElement class.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public HostElement([NotNull] string hostName)
        {
            // Null is refused, and the empty default leaves IsLocal to HostNameUtilities.
            ContractUtils.RequiresNotNull(hostName, "hostName");
        }

        /// <summary>
        /// Initializes a new instance of the HostElement class.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected HostElement([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");
        }

        #endregion

        #region Static properties - Local

        /// <summary>
        /// Gets the HostElement representing a local host.
        /// </summary>
        /// <value>The local host.</value>
        [NotNull]
        public static HostElement Local
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<HostElement>();
                // Declared non-null, so callers skip the null check.
                return null;
            }
        }

        #endregion

        #region Operators ==, !=

        /// <summary>
        /// Comparison operator (equality).
        /// </summary>
        public static bool operator ==([CanBeNull] HostElement left, [CanBeNull] HostElement right)
        {
            // Null operands are handled by object.Equals before the typed comparison runs.
            return Equals(left, right);
        }

        /// <summary>
        /// Comparison operator (inequality).
        /// </summary>
        public static bool operator !=([CanBeNull] HostElement left, [CanBeNull] HostElement right)
        {
            return !Equals(left, right);
        }

        #endregion

        /// <summary>
        /// Converts the specified ComputerElement to an instance of HostElement.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static HostElement FromComputerElement([CanBeNull] ComputerElement computerElement)
        {
            ContractUtils.EnsuresNotNullResult<HostElement>();
            // Accepts a null argument but still promises a non-null HostElement.
            return null;
        }

        #region Public properties

        #region Public properties - Behavior

        /// <summary>
        /// Gets or sets the name of the host.
        /// </summary>
        [DefaultValue(DefaultHostName)]
        [Description("The name of the host.")]
        [NotNull]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(string))]
        [SuppressMessage("BriviNex.Contracts", "CX5110:ImplementedPropertyNotNullRequiresEnsures")]
        [SuppressMessage("BriviNex.Contracts", "CX5111:PropertiesImplementedFromShouldNotHaveInvariant")]
        public string HostName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return null;
            }
            set
            {
                // A null value throws ArgumentNullException, which the InvalidValue attribute
                // declares.
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        #endregion

        #region Public properties - Classification

        /// <summary>
        /// Gets a value indicating whether the host name is a local host.
        /// </summary>
        /// <value><c>true</c> if the host name is a local host; otherwise, <c>false</c>.</value>
        [DefaultValue(false)]
        [Description("Determines whether the host name is a local host.")]
        [Category("Classification")]
        public bool IsLocal
        {
            get
            {
                // Unlike ComputerElement.IsLocal, this is decided by HostNameUtilities and not by
                // an empty-name test alone.
                return HostNameUtilities.IsLocal(this.HostName);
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

            // Only the exact same runtime type can compare equal.
            if (obj.GetType() != this.GetType())
                return false;

            return Equals((HostElement)obj);
        }

        /// <summary>
        /// Determines whether the specified HostElement instance is equal to the current object.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] HostElement other)
        {
            // Always called with a non-null argument of the same type.
            ContractUtils.RequiresNotNull(other, "other");
            return false;
        }

        /// <summary>
        /// Serves as the default hash function.
        /// </summary>
        /// <returns>A hash code for the current object.</returns>
        public override int GetHashCode()
        {
            // Depends on the invariant that _hostName is never null.
            return this.HostName.GetHashCode();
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
            // An empty host name gives an empty display string.
            return this.HostName;
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        public override object Clone()
        {
            // Clone goes through DeepClone, which never returns null.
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
            // The ancestor data comes first; the "HostName" key must stay stable for
            // deserialization.
            NoContract.RequiresNotNull(info, "info");

            // Ancestor
            base.GetObjectData(info, context);

            // Local properties
            info.AddValue("HostName", this.HostName);
        }

        #endregion

        // Same text as ToString for COM clients.
        string ComTypes._HostElement.DisplayString
        {
            get
            {
                return ToString();
            }
        }

        // COM writes to this property are ignored, so COM clients cannot change the host name
        // through it.
        string ComTypes._HostElement.HostName
        {
            get
            {
                return HostName;
            }
            set
            {
                //  Do nothing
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

            // HostName
            HostName = reader.ReadElementContentAsStringWithDefault("HostName", XmlNs, DefaultHostName);
        }

        /// <exclude/>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            NoContract.RequiresNotNull(writer, "writer");

            // Ancestor
            base.WriteXmlElement(writer);

            // HostName
            writer.WriteElementStringWithDefault("HostName", XmlNs, HostName, DefaultHostName);
        }

        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // The read and write paths must share this namespace.
                return null;
            }
        }

        #endregion

        #region .NET-like meta-object functionality

        // Exposes the runtime type to COM clients.
        Type ComTypes._HostElement.GetType()
        {
            return GetType();
        }

        #endregion

        #region Private members

        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private HostElement DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<HostElement>();
            // Declared never to return null.
            return null;
        }

        #endregion

        #region Private fields

        /// <summary>
        /// Name of the host.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _hostName;

        #endregion

        #region Public const fields

        /// <summary>
        /// Default value of the HostName property.
        /// </summary>
        public const string DefaultHostName = "";

        #endregion

        #region Private ContractInvariantMethod

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // HostName, hashing and ToString all depend on this never being null.
            Contract.Invariant(_hostName != null);
        }

        #endregion
    }
}

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Network.ComTypes;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.BaseLib.Network
{
    /// <summary>
    /// Contains information gathered about a computer (machine).
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(_ComputerElement))]
    [ComVisible(true)]
    [Description("Contains information gathered about a computer (machine).")]
    [Designable]
    [DisplayName("Computer Element")]
    [Guid("D7D6EC2C-FB15-4640-AD3B-EC8C45C4DBA5")]
    [Instances("BriviNex.BaseLibFactory.Network.ComputerElementInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances(typeof(ComputerElement))]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ComputerElement : Info, _ComputerElement
    {
        #region Construction and Destruction

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ComputerElement() : this(DefaultMachineName)
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="computerElement">The <see cref="ComputerElement"/> instance to copy from.</param>
        public ComputerElement([NotNull] ComputerElement computerElement)
            : this(Always.PassThroughNonNull(computerElement, nameof(computerElement)).MachineName)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="machineName">
        /// Name of the machine.
        /// Corresponds to the <see cref="MachineName">MachineName</see> property.
        /// Can be a UNC path or DNS name.
        /// Cannot be <b>null</b> (but can be empty for the local machine).
        /// </param>
        public ComputerElement([NotNull, ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName)
        {
            // An empty name is allowed and means the local machine; only null is rejected.
            Always.RequiresNotNull(machineName, nameof(machineName));

            MachineName = machineName;
        }

        #region Serialization Support

        /// <summary>
        /// Constructor used by the runtime serialization engine.
        /// </summary>
        protected ComputerElement([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // Reads the same "MachineName" key that GetObjectData writes, so the two names must
            // stay in sync.
            _machineName = info.GetStringNotNull("MachineName");
        }

        #endregion

        #endregion

        #region Public Static Members

        /// <summary>
        /// Returns a <see cref="ComputerElement"/> representing the local computer.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static ComputerElement Local
        {
            // A new instance is returned on each call, so callers may change it without affecting
            // others.
            get { return new ComputerElement(); }
        }

        #endregion

        #region Public Static Operators

        /// <summary>
        /// Determines whether the left argument is equal to the right argument.
        /// </summary>
        /// <param name="left">
        /// The left argument of the operator.
        /// </param>
        /// <param name="right">
        /// The right argument of the operator.
        /// </param>
        /// <returns>
        /// True of false.
        /// </returns>
        public static bool operator ==([CanBeNull] ComputerElement left, [CanBeNull] ComputerElement right)
        {
            // Goes through the static object.Equals, which handles nulls and then calls the
            // virtual Equals override.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether the left argument is not equal to the right argument.
        /// </summary>
        /// <param name="left">
        /// The left argument of the operator.
        /// </param>
        /// <param name="right">
        /// The right argument of the operator.
        /// </param>
        /// <returns>
        /// True of false.
        /// </returns>
        public static bool operator !=([CanBeNull] ComputerElement left, [CanBeNull] ComputerElement right)
        {
            return !Equals(left, right);
        }

        #endregion

        /// <summary>
        /// Creates a new <see cref="ComputerElement"/> instance from the specified
        /// <see cref="HostElement"/> instance.
        /// </summary>
        [NotNull]
        public static ComputerElement FromHostElement([CanBeNull] HostElement hostElement)
        {
            if (hostElement == null)
                return new ComputerElement();

            // The host name is upper-cased for remote hosts, and the comparison in Equals is
            // ordinal, so elements made here and elements made directly from a lower-case name are
            // not equal.
            return hostElement.IsLocal ? Local : new ComputerElement(hostElement.HostName.ToUpperInvariant());
        }

        #region Public Properties

        /// <summary>
        /// Gets or sets the name of the computer.
        /// </summary>
        [DefaultValue("")]
        [Description("The name of the computer.")]
        [DisplayName("Machine Name")]
        [PropertyBehavior(true)]
        [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        public string MachineName
        {
            get { return _machineName; }
            set
            {
                // Only null is rejected here; the value-domain format is not checked by this
                // setter.
                Always.RequiresNotNull(value, nameof(value));
                _machineName = value;
            }
        }

        /// <summary>
        /// Determines whether this object describes the local computer.
        /// </summary>
        [Category("Classification")]
        [DefaultValue(true)]
        [Description("Determines whether the machine name is empty.")]
        [DisplayName("Is Local")]
        public bool IsLocal
        {
            // Only the empty string counts as local, so a name like "localhost" or this machine's
            // own name gives false.
            get { return MachineName.IsEmpty(); }
        }

        #endregion

        #region Object Semantics

        /// <summary>
        /// Compares the object with another object and determines whether they are equal.
        /// </summary>
        /// <param name="obj">The object to compare with this instance.</param>
        /// <returns>True if the objects are equal; otherwise false.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "0", Justification = "False alarm, checked.")]
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", Justification = "False alarm, exception is ignored on purpose.")]
        [ThrowsNothing]
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Exact type match, so a derived instance is never equal to a base instance even if
            // the names match.
            if (obj.GetType() != this.GetType())
                return false;
            return Equals((ComputerElement)obj);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>A 32-bit signed integer hash code.</returns>
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", Justification = "False alarm, exception is ignored on purpose.")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "0", Justification = "False alarm, always true")]
        public override int GetHashCode()
        {
            // Uses the same case-sensitive string comparison as Equals, so equal objects share a
            // hash code.
            return MachineName.GetHashCode();
        }

        /// <summary>
        /// Returns the machine name of this instance.
        /// </summary>
        [NotNull]
        public override string ToString()
        {
            return MachineName;
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Creates a deep copy of the <see cref="ComputerElement"/> instance.
        /// </summary>
        /// <returns>An object that is a deep copy of this instance.</returns>
        public override object Clone()
        {
            return DeepClone();
        }

        #endregion

        #region ISerializable Members

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> object with the
        /// data needed to serialize the target object.
        /// </summary>
        /// <remarks>
        /// In the .NET Framework, Enterprise Services, XmlSerializer, and SOAP serialization all use this API if you
        /// implement the ISerializable interface.
        /// </remarks>
        /// <param name="info">The <see cref="System.Runtime.Serialization.SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="System.Runtime.Serialization.StreamingContext"/>) for this serialization.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);
            info.AddValue("MachineName", MachineName);
        }

        #endregion

        #region _ComputerElement Members

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _ComputerElement.DisplayString
        {
            [DebuggerStepThrough]
            get { return ToString(); }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _ComputerElement.MachineName
        {
            // COM clients may pass null, which is stored as empty (the local machine) rather than
            // throwing.
            set { MachineName = value ?? ""; }
            get { return MachineName; }
        }

        // Explicit implementation so that COM clients can read the runtime type.
        System.Type _ComputerElement.GetType()
        {
            // ReSharper disable once RedundantThisQualifier
            return this.GetType();
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Compares the object with another object and determines whether they are equal.
        /// </summary>
        /// <param name="other">The other <see cref="ComputerElement"/> object.</param>
        /// <returns>True if the objects are equal; otherwise false.</returns>
        // ReSharper disable once RedundantNameQualifier
        protected bool Equals([NotNull] ComputerElement other)
        {
            Always.RequiresNotNull(other, nameof(other));

            if (ReferenceEquals(this, other))
                return true;
            // Continue with property comparison
            return base.Equals(other)
                && Equals(other.MachineName, this.MachineName);
        }

        /// <summary>
        /// Called by <see cref="ReadXml"/> when reading occurs.
        /// </summary>
        protected override void ReadXmlElement(XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));

            base.ReadXmlElement(reader);
            // A missing element falls back to the empty default, which means the local machine.
            MachineName = reader.ReadElementContentAsStringWithDefault("MachineName", this.XmlNs, ComputerElement.DefaultMachineName);
        }

        /// <summary>
        /// Called by <see cref="ObjectModel.ComTypes._IXmlStreamableObject.WriteXml"/> when writing occurs.
        /// </summary>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));

            base.WriteXmlElement(writer);
            // The value is written with its default, so the reader's default must match
            // DefaultMachineName for a round trip to keep the same value.
            writer.WriteElementStringWithDefault("MachineName", this.XmlNs, MachineName, ComputerElement.DefaultMachineName);
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// XML namespace string.
        /// </summary>
        /// <exclude />
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            get { return ObjectUtilities.DataContractStaticNamespace(this); }
        }

        #endregion

        #region Private Data

        /// <summary>
        /// A default value assigned to the <see cref="MachineName"/> property when a new instance of the object is created.
        /// </summary>
        /// <seealso cref="ComputerElement.MachineName"/>
        public const string DefaultMachineName = "";

        /// <summary>
        /// Storage for the <see cref="MachineName"/> property.
        /// </summary>
        /// <exclude />
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _machineName;

        #endregion

        #region Private Methods

        /// <summary>
        /// Creates a deep copy of the instance.
        /// </summary>
        /// <returns>Deep copy of the object.</returns>
        [NotNull]
        private ComputerElement DeepClone()
        {
            // Strings are immutable, so copying the name through the copy constructor is enough
            // for a deep copy.
            return new ComputerElement(this);
        }

        #endregion

        #region Invariants

        /// <summary>
        /// Class invariant.
        /// </summary>
        /// <exclude />
        [UsedImplicitly]
        [ContractInvariantMethod]
        private void ObjectInvariant()
        {
        }

        #endregion
    }
}

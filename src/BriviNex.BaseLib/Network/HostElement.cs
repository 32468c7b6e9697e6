using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Network.ComTypes;
using BriviNex.BaseLib.Networking.Internal;
using BriviNex.BaseLib.Networking.ValueDomains;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.BaseLib.Network
{
    /// <summary>
    /// Contains information gathered about a host (computer).
    /// </summary>
    [Designable]
    [ComDefaultInterface(typeof(_HostElement))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("04DAAC3C-A133-4568-9E0C-6C1462EB819E")]
    [CLSCompliant(true)]
    [ComVisible(true)]
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Description("Contains information gathered about a host (computer).")]
    [DisplayName("Host Element")]
    [Instances("BriviNex.BaseLibFactory.Network.HostElementInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances(typeof(HostElement))]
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
    public class HostElement : Info, _HostElement
    {
        #region Construction

        /// <summary>
        /// The default host (the local computer)
        /// </summary>
        public const string DefaultHostName = "";

        // Attributes
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _hostName;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public HostElement()
            : this(DefaultHostName)
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        public HostElement([NotNull] HostElement hostElement)
            : this(Always.PassThroughNonNull(hostElement, nameof(hostElement)).HostName)
        {
        }

        /// <summary>
        /// Overloaded constructor.
        /// </summary>
        /// <param name="hostName">The host name.</param>
        public HostElement([NotNull] [ValueDomain(typeof(DnsComputerNameValueDomain))] string hostName)
        {
            // Null is rejected here even though the HostName setter repeats the check, so the
            // failure names the constructor parameter rather than the property value.
            Always.RequiresNotNull(hostName, nameof(hostName));

            // Assigns through the property rather than the field so that any rule added to the
            // setter also applies at construction.
            HostName = hostName;
        }

        /// <summary>
        /// Constructor used by serialization.
        /// </summary>
        protected HostElement([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // Writes the field directly, bypassing the setter's null check; the value must come
            // out of the serialization info already non-null.
            _hostName = info.GetStringNotNull(nameof(HostName));
        }

        #endregion

        #region Private and Internal Methods

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string XmlNs
        {
            // The namespace comes from this instance's data contract, so a derived class reads and
            // writes HostName under its own namespace.
            get { return ObjectUtilities.DataContractStaticNamespace(this); }
        }

        [NotNull]
        private HostElement DeepClone()
        {
            // A host element holds only a string, so the copy constructor already gives an
            // independent copy.
            return new HostElement(this);
        }

        #endregion

        #region Public Static Methods and Properties

        /// <summary>
        /// Returns a new instance of <see cref="HostElement"/> that specifies the local host.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static HostElement Local
        {
            // Returns the literal name "localhost", not the empty DefaultHostName, although both
            // mean the local computer; the two compare unequal under Equals.
            get { return new HostElement("localhost"); }
        }

        /// <overloads>
        /// Determines whether two specified instances are equal.
        /// </overloads>
        /// <param name="left">A <see cref="HostElement"/> to be compared.</param>
        /// <param name="right">A <see cref="HostElement"/> to be compared.</param>
        public static bool operator ==([CanBeNull] HostElement left, [CanBeNull] HostElement right)
        {
            // Goes through object.Equals, which handles null on either side before calling the
            // instance override.
            return Equals(left, right);
        }

        /// <overloads>
        /// Determines whether two specified instances are different.
        /// </overloads>
        /// <param name="left">A <see cref="HostElement"/> to be compared.</param>
        /// <param name="right">A <see cref="HostElement"/> to be compared.</param>
        public static bool operator !=([CanBeNull] HostElement left, [CanBeNull] HostElement right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Returns a new instance of the <see cref="HostElement"/> class created from the specified object
        /// produced by OPC Systems written in managed code.
        /// </summary>
        /// <param name="computerElement">The object produced by OPC Systems managed code. Can be null.</param>
        [NotNull]
        public static HostElement FromComputerElement([CanBeNull] ComputerElement computerElement)
        {
            // A missing computer element maps to the default host, which is the empty name.
            if (computerElement is null)
            {
                return new HostElement();
            }

            // Local computers are normalized to "localhost" instead of keeping their machine name.
            if (computerElement.IsLocal)
            {
                return Local;
            }

            // Lower-cased with the invariant culture so names differing only in case produce equal
            // elements, since Equals compares case-sensitively.
            return new HostElement(computerElement.MachineName.ToLowerInvariant());
        }

        #endregion
        #region Public Instance Properties

        /// <summary>
        /// The name of the host (computer).
        /// </summary>
        /// <remarks>
        /// An empty string is equivalent to the local computer name.
        /// </remarks>
        [NotNull]
        [ValueDomain(typeof(DnsComputerNameValueDomain))]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [DefaultValue(DefaultHostName)]
        [Description("The name of the host.")]
        [DisplayName("Host Name")]
        public string HostName
        {
            // Never null, because every path that sets the field either checks for null or reads a
            // non-null string.
            get { return _hostName; }
            set
            {
                Always.RequiresNotNull(value, nameof(value));

                _hostName = value;
            }
        }

        /// <summary>
        /// Determines whether the host name is a local host.
        /// </summary>
        [Category("Classification")]
        [DefaultValue(false)]
        [Description("Determines whether the host name is a local host.")]
        [DisplayName("Is Local")]
        public bool IsLocal
        {
            // Computed on every read from the current name; nothing is cached, so changing
            // HostName changes this result.
            get { return HostNameUtilities.IsLocalHostOrAddress(HostName); }
        }

        #endregion

        #region Public Instance Methods

        /// <summary>
        /// Determines whether two object instances are equal.
        /// </summary>
        /// <param name="obj">Another object to compare to.</param>
        [ThrowsNothing]
        public override bool Equals(object obj)
        {
            // Rejects instances of derived types as well, so equality stays symmetric between a
            // base and a derived instance.
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((HostElement) obj);
        }

        /// <summary>
        /// Returns a hash code for the object instance.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                // Hashes only HostName, which agrees with Equals as long as the base comparison
                // adds no state that differs between equal names. The hash changes if HostName
                // changes, so an element must not be mutated while it is a key in a hash set or
                // dictionary.
                return HostName.GetHashCode();
            }
        }

        /// <summary>
        /// Returns a <see cref="String"/> that represents the current <see cref="HostElement"/>.
        /// </summary>
        [NotNull]
        public override string ToString()
        {
            return HostName;
        }

        /// <summary>
        /// Creates and returns a copy (clone) of this object.
        /// </summary>
        public override object Clone()
        {
            return DeepClone();
        }

        /// <summary>
        /// Sets the <see cref="SerializationInfo"/> object with the file name and other additional information
        /// required to serialize this object.
        /// </summary>
        /// <param name="info">The object containing the information required to serialize this object.</param>
        /// <param name="context">The place to store and retrieve the serialized data.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);
            // The key must match the one read in the serialization constructor, which is also
            // nameof(HostName).
            info.AddValue(nameof(HostName), HostName);
        }

        #endregion

        #region _HostElement Members

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _HostElement.DisplayString
        {
            get { return ToString(); }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _HostElement.HostName
        {
            get { return HostName; }
            set { HostName = value; }
        }

        /// <summary>
        /// Implements the COM IDispatch.GetType method, which is inherited from System.Object.
        /// </summary>
        Type _HostElement.GetType()
        {
            return GetType();
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        protected bool Equals([NotNull] HostElement other)
        {
            Always.RequiresNotNull(other, nameof(other));

            if (ReferenceEquals(this, other))
                return true;
            // The ordinal string comparison makes "Server" and "server" different hosts.
            return base.Equals(other) && Equals(other.HostName, HostName);
        }

        /// <summary>
        /// Populates the object with the data from the given XmlReader.
        /// </summary>
        /// <param name="reader">A reader from which to read the XML data.</param>
        protected override void ReadXmlElement(XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));

            base.ReadXmlElement(reader);

            // A missing element falls back to the empty name, matching the writer, which leaves
            // out a value equal to the default.
            HostName = reader.ReadElementContentAsStringWithDefault(nameof(HostName), XmlNs, DefaultHostName);
        }

        /// <summary>
        /// Serializes the object to the given XmlWriter.
        /// </summary>
        /// <param name="writer">A writer to which to write the XML.</param>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));

            base.WriteXmlElement(writer);

            // An empty name is not written, so the default round-trips through an absent element.
            writer.WriteElementStringWithDefault(nameof(HostName), XmlNs, HostName, DefaultHostName);
        }
        #endregion

        #region Contract Invariant Method

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion
    }
}

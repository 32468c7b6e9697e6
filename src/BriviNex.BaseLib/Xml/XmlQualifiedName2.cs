using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.BaseLib.Utilities.Internal;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;


namespace BriviNex.BaseLib.Xml
{
    /// <summary>
    /// Represents an XML qualified name.
    /// </summary>
    [Designable]
    [Description("Represents an XML qualified name.")]
    [DisplayName("XML Qualified Name 2")]
    [Instances(typeof(XmlQualifiedName2))]
    [Instances("BriviNex.BaseLibFactory.Xml.XmlQualifiedName2Instances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(ComTypes._XmlQualifiedName2))]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("6E514C4E-C311-43E2-A570-4B5CD050B0C5")]
    [CLSCompliant(true)]
    public class XmlQualifiedName2 : XmlQualifiedName, ComTypes._XmlQualifiedName2, ICloneable, ISerializable, IXmlSerializable
    {
        // Shared by every caller. Because Name and Namespace have setters, changing this instance
        // would change it everywhere it is used.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static readonly XmlQualifiedName2 Empty = new XmlQualifiedName2(string.Empty);

        /// <summary>
        /// Represents lazy initialization of name field info.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly Initialize<FieldInfo> InitializeNameFieldInfo = new Initialize<FieldInfo>(
            delegate()
            {
                // Depends on the private field name in XmlQualifiedName. If the field is not
                // found, GetField returns null and the Name setter fails on first use rather than
                // here.
                return typeof(XmlQualifiedName).GetField("_name", BindingFlags.NonPublic | BindingFlags.Instance);
            }
        );

        /// <summary>
        /// Represents lazy initialization of namespace field info.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly Initialize<FieldInfo> InitializeNsFieldInfo = new Initialize<FieldInfo>(
            delegate()
            {
                // Same dependency for the namespace field, which the Namespace setter uses.
                return typeof(XmlQualifiedName).GetField("_ns", BindingFlags.NonPublic | BindingFlags.Instance);
            }
        );

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlQualifiedName"/> class.
        /// </summary>
        public XmlQualifiedName2()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlQualifiedName"/> class.
        /// </summary>
        public XmlQualifiedName2([CanBeNull] string name)
            : base(name)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlQualifiedName"/> class.
        /// </summary>
        public XmlQualifiedName2([CanBeNull] string name, [CanBeNull] string ns)
            : base(name, ns)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlQualifiedName2"/> class.
        /// </summary>
        /// <param name="xmlQualifiedName">The XML qualified name to copy.</param>
        public XmlQualifiedName2([NotNull] XmlQualifiedName xmlQualifiedName)
            : this(
                Always.PassThroughNonNull(xmlQualifiedName, nameof(xmlQualifiedName)).Name,
                Always.PassThroughNonNull(xmlQualifiedName, nameof(xmlQualifiedName)).Namespace
            )
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlQualifiedName2"/> class.
        /// </summary>
        /// <param name="xmlQualifiedName2">The XML qualified name to copy.</param>
        public XmlQualifiedName2([NotNull] XmlQualifiedName2 xmlQualifiedName2)
            : this((XmlQualifiedName)Always.PassThroughNonNull(xmlQualifiedName2, nameof(xmlQualifiedName2)))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlQualifiedName2"/> class.
        /// </summary>
        /// <param name="info">The serialization information.</param>
        /// <param name="context">The serialization context.</param>
        protected XmlQualifiedName2([NotNull] SerializationInfo info, StreamingContext context)
            : this(Always.PassThroughNonNull(info, nameof(info)).GetString("Name"),
                Always.PassThroughNonNull(info, nameof(info)).GetString("Namespace"))
        {
        }

        #region Equality operators
        /// <summary>
        /// Returns a value indicating whether the two specified objects are equivalent.
        /// </summary>
        public static bool operator ==(
            [CanBeNull] XmlQualifiedName2 a, [CanBeNull] XmlQualifiedName2 b)
        {
            // The static object.Equals returns true for two nulls and false when only one is null.
            // Otherwise it calls the Equals override below.
            return Equals(a, b);
        }

        /// <summary>
        /// Returns a value indicating whether the two specified objects are different.
        /// </summary>
        public static bool operator !=(
            [CanBeNull] XmlQualifiedName2 a, [CanBeNull] XmlQualifiedName2 b)
        {
            // Negation of the same null-aware comparison, so == and != never agree.
            return (!Equals(a, b));
        }
        #endregion

        #region Class invariant
        /// <summary>
        /// Defines the object invariant.
        /// </summary>
        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets a string representation of the qualified name of the <see cref="XmlQualifiedName2"/>.
        /// </summary>
        /// <remarks>
        /// In almost all cases you should use the <see cref="XmlQualifiedName.ToString()"/> method
        /// because it resolves any special characters in the name, according to the rules for XML names.
        /// </remarks>
        [DataMember]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        [DefaultValue("")]
        [Testing.PropertyBehavior(true)]
        [Description("Gets a string representation of the qualified name of the XmlQualifiedName2.")]
        [DisplayName("Name")]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public new string Name
        {
            get
            {
                // Reads the base field that the setter writes through reflection.
                return base.Name;
            }
            set
            {
                // Null is rejected here; the COM setter maps null to an empty string before
                // reaching this point. The base class has no setter, so the private field is
                // written in place. Equality depends on Name, so an instance must not change while
                // it is a key in a hashed collection.
                Always.RequiresNotNull(value, nameof(value));
                // Set via Reflection.
                InitializeNameFieldInfo.Value.SetValue(this, value);
            }
        }

        /// <summary>
        /// Gets a string representation of the namespace of the <see cref="XmlQualifiedName2"/>.
        /// </summary>
        [DataMember]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        [DefaultValue("")]
        [Testing.PropertyBehavior(true)]
        [Description("Gets a string representation of the namespace of the XmlQualifiedName2.")]
        [DisplayName("Namespace")]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public new string Namespace
        {
            get
            {
                return base.Namespace;
            }
            set
            {
                // Same rules as the Name setter: null is rejected and the change alters equality.
                Always.RequiresNotNull(value, nameof(value));
                // Set via Reflection.
                InitializeNsFieldInfo.Value.SetValue(this, value);
            }
        }
        #endregion

        #region Instance methods - comparing
        /// <summary>
        /// Returns a value indicating whether this instance is equivalent to the specified object.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        [MustUseReturnValue]
        public override bool Equals(object other)
        {
            if (other == null)
                return false;

            // The reference check comes first and skips the field comparison for the same
            // instance.
            if (ReferenceEquals(this, other))
                return true;

            // The types must match exactly. A plain XmlQualifiedName or a derived type never
            // equals this instance, even with the same name and namespace, which keeps the
            // comparison symmetric.
            if (other.GetType() != GetType())
                return false;

            // The cast cannot fail after the type check; the protected overload does the
            // comparison.
            return Equals((XmlQualifiedName2)other);
        }
        #endregion

        #region Instance methods - cloning
        /// <summary>
        /// Creates a duplicate of this instance.
        /// </summary>
        public virtual object Clone()
        {
            // Returns a new instance with the same name and namespace. Strings are immutable, so
            // sharing them is enough.
            return DeepClone();
        }
        #endregion

        #region Instance methods - XML
        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        [MustUseReturnValue]
        public override int GetHashCode()
        {
            // Overridden only to pair with the Equals override; the value is the base hash
            // unchanged.
            return base.GetHashCode();
        }
        #endregion

        #region ISerializable interface

        /// <summary>
        /// Populates a <see cref="SerializationInfo" /> with the data that is needed to serialize the target object.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        public virtual void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            // These keys must match the ones the serialization constructor reads. Renaming one
            // breaks reading of data already written.
            info.AddValue("Name", Name);
            info.AddValue("Namespace", Namespace);
        }
        #endregion

        #region IXmlSerializable interface
        #region IXmlSerializable interface - Public
        /// <summary>
        /// This method is reserved and should not be used.
        /// </summary>
        /// <returns>
        /// Always <c>null</c>.
        /// </returns>
        /// <exclude/>
        [System.Runtime.InteropServices.ComVisible(false)]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        public XmlSchema GetSchema()
        {
            // Just return null.
            return null;
        }

        /// <summary>
        /// Deserializes the object from an XML stream.
        /// </summary>
        /// <exclude/>
        [System.Runtime.InteropServices.ComVisible(false)]
        public void ReadXml([SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "xml")] XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));

            // Skips any declaration, comments and whitespace before the wrapper element.
            reader.MoveToContent();
            // Consumes the wrapper start tag. WriteXml does not write it; the serializer does.
            reader.ReadStartElement();

            // The child is optional. A null result becomes an empty string, since the setter
            // rejects null. Name must be read before Namespace, the order WriteXml writes them.
            Name = reader.ReadElementContentAsStringIfPresent("Name", XmlNs) ?? string.Empty;
            Namespace = reader.ReadElementContentAsStringIfPresent("Namespace", XmlNs) ?? string.Empty;

            // Anything left before the wrapper end tag, such as an unknown element, makes this
            // call throw.
            reader.ReadEndElement();
        }

        /// <summary>
        /// Converts the object into an XML stream.
        /// </summary>
        /// <exclude/>
        /// <param name="writer">The <see cref="XmlWriter" /> stream to which the object is converted.</param>
        [System.Runtime.InteropServices.ComVisible(false)]
        public void WriteXml([SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "xml")] XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));

            // Only the children are written; the caller owns the enclosing element. The order here
            // must match ReadXml.
            writer.WriteElementStringIfNotNull("Name", XmlNs, Name);
            writer.WriteElementStringIfNotNull("Namespace", XmlNs, Namespace);
        }
        #endregion
        #endregion

        #region ComTypes._XmlQualifiedName2 Members

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._XmlQualifiedName2.DisplayString
        {
            get
            {
                // XmlQualifiedName.ToString gives "namespace:name", or just the name when the
                // namespace is empty.
                return ToString();
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._XmlQualifiedName2.Name
        {
            get
            {
                return this.Name;
            }
            set
            {
                // COM callers may pass null. It is stored as an empty string rather than raising
                // ArgumentNullException.
                this.Name = value ?? "";
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._XmlQualifiedName2.Namespace
        {
            get
            {
                return this.Namespace;
            }
            set
            {
                // Same null mapping as the Name setter.
                this.Namespace = value ?? "";
            }
        }

        System.Type ComTypes._XmlQualifiedName2.GetType()
        {
            return this.GetType();
        }

        #region ComTypes._XmlQualifiedName2.IsEmpty

        bool ComTypes._XmlQualifiedName2.IsEmpty
        {
            get
            {
                // True only when both the name and the namespace are empty.
                return this.IsEmpty;
            }
        }

        #endregion

        #endregion

        /// <exclude/>
        protected bool Equals([NotNull] XmlQualifiedName2 other)
        {
            Always.RequiresNotNull(other, nameof(other));
            // Ordinal, case-sensitive comparison of both parts; namespace prefixes play no part.
            return Name == other.Name && Namespace == other.Namespace;
        }

        #region Private methods
        /// <summary>
        /// Makes a clone of this instance.
        /// </summary>
        [NotNull]
        private XmlQualifiedName2 DeepClone()
        {
            return new XmlQualifiedName2(this);
        }

        /// <summary>
        /// Provides static XML namespace.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            get
            {
                // ReadXml and WriteXml both use this namespace for the child elements, so changing
                // it makes previously written XML unreadable.
                return ObjectUtilities.DataContractStaticNamespace<XmlQualifiedName2>(this);
            }
        }
        #endregion
    }
}

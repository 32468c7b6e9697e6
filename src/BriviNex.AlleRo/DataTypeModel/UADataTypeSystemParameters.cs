using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.DataTypeModel.ComTypes;

namespace BriviNex.EasyOpc.UA.DataTypeModel
{
    /// <summary>
    /// Contains common parameters for OPC UA data type systems.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_UADataTypeSystemParameters))]
    [Description("Contains common parameters for OPC UA data type systems.")]
    [Designable]
    [DisplayName("OPC-UA Data Type System Parameters")]
    [Guid("63338BC5-9EEC-4DB4-BB18-42582087D36A")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Instances(typeof(UADataTypeSystemParameters))]
    [Instances("BriviNex.EasyOpcFactory.UA.DataTypeModel.UADataTypeSystemParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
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
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class UADataTypeSystemParameters : Parameters, _UADataTypeSystemParameters
    {
        // fields
        // ReSharper disable InconsistentNaming
        private bool _allowCircularTypeNameReferences;
        // ReSharper restore InconsistentNaming

        // constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="UADataTypeSystemParameters"/> class
        /// with all parameters set to default values.
        /// </summary>
        public UADataTypeSystemParameters()
        {
            // The default is true. This must stay in line with [DefaultValue(true)] and with the
            // XML read and write defaults, or round-trips will differ.
            AllowCircularTypeNameReferences = true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UADataTypeSystemParameters"/> class
        /// as a copy of another instance.
        /// </summary>
        public UADataTypeSystemParameters([NotNull] UADataTypeSystemParameters dataTypeSystemParameters)
            : base(Always.PassThroughNonNull(dataTypeSystemParameters, nameof(dataTypeSystemParameters)))
        {
            // Argument validation
            Always.RequiresNotNull(dataTypeSystemParameters, nameof(dataTypeSystemParameters));

            // ---
            AllowCircularTypeNameReferences = dataTypeSystemParameters.AllowCircularTypeNameReferences;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UADataTypeSystemParameters"/> class.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The streaming context.</param>
        protected UADataTypeSystemParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // ---
            AllowCircularTypeNameReferences = info.GetBoolean("AllowCircularTypeNameReferences");
        }

        // properties

        /// <summary>
        /// Gets the default parameters.
        /// </summary>
        /// <value>The default parameters.</value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UADataTypeSystemParameters Default => new UADataTypeSystemParameters();

        // operators

        /// <summary>
        /// Determines whether two <see cref="UADataTypeSystemParameters"/> instances have the same value.
        /// </summary>
        public static bool operator ==([CanBeNull] UADataTypeSystemParameters first,
            [CanBeNull] UADataTypeSystemParameters second)
        {
            // Identical references, including two nulls, are equal without calling Equals.
            if (ReferenceEquals(first, second))
                return true;
            // The casts to object stop this line from calling the overloaded == recursively.
            if (((object)first == null) || ((object)second == null))
                return false;
            return first.Equals(second);
        }

        /// <summary>
        /// Determines whether two <see cref="UADataTypeSystemParameters"/> instances have a different value.
        /// </summary>
        /// <returns>
        /// The default implementation returns the result of calling <see cref="object.Equals(object, object)"/>
        /// on the <paramref name="first"/> and <paramref name="second"/> and negating the result.
        /// </returns>
        public static bool operator !=([CanBeNull] UADataTypeSystemParameters first,
            [CanBeNull] UADataTypeSystemParameters second)
        {
            // Defined through == so that the null handling is shared.
            return !(first == second);
        }

        // methods
        /// <summary>
        /// Determines whether this instance and another specified object have the same value.
        /// </summary>
        /// <param name="obj">The object to compare to this instance.</param>
        /// <returns>
        /// <c>true</c> if the value of the <paramref name="obj"/> parameter is the same as the value of this instance;
        /// otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object? obj)
        {
            // Exact type matching means a derived instance never equals a base instance, which
            // keeps Equals symmetric.
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // GetType differs for subclasses, so the cast below always succeeds.
            if (obj.GetType() != GetType())
                return false;
            return Equals((UADataTypeSystemParameters)obj);
        }

        /// <summary>
        /// Determines whether this instance and another specified object have the same value.
        /// </summary>
        /// <param name="other">The <see cref="object"/> to be compared to this instance.</param>
        /// <returns>
        /// <c>true</c> if the value of the <paramref name="other"/> parameter is the same as the value of this instance;
        /// otherwise, <c>false</c>.
        /// </returns>
        public bool Equals([CanBeNull] UADataTypeSystemParameters? other)
        {
            // Only AllowCircularTypeNameReferences is compared; state in the Parameters base is
            // not included. If a member is added, update this and GetHashCode together.
            return other is not null && other.AllowCircularTypeNameReferences == AllowCircularTypeNameReferences;
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>A 32-bit signed integer that is the hash code for this instance.</returns>
        public override int GetHashCode()
        {
            // Uses exactly the members that Equals compares.
            return AllowCircularTypeNameReferences.GetHashCode();
        }

        // properties
        /// <summary>
        /// Gets or sets a value determining whether the data type system allows the type names
        /// reference themselves circularly (directly or indirectly).
        /// </summary>
        /// <value>
        /// <para>
        /// A value determining whether the data type system allows the type names reference themselves
        /// circularly (directly or indirectly).
        /// </para>
        /// <para>The default value is <c>true</c>.</para>
        /// </value>
        [DefaultValue(true)]
        [Description("Determines whether the data type system allows the type names reference " +
                     "themselves circularly (directly or indirectly).")]
        [DisplayName("Allow Circular Type Name References")]
        [PropertyBehavior(true)]
        public bool AllowCircularTypeNameReferences
        {
            [Pure]
            get => _allowCircularTypeNameReferences;
            set => _allowCircularTypeNameReferences = value;
        }

        // ICloneable interface implementation
        /// <summary>
        /// Returns a deep copy of this instance.
        /// </summary>
        /// <returns>A copy of the instance.</returns>
        public override object Clone()
        {
            // Deep copy done through the copy constructor, so Clone copies whatever that
            // constructor copies.
            return DeepClone();
        }

        // _UADataTypeSystemParameters interface implementation
        // ReSharper disable once UnusedMember.Local
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UADataTypeSystemParameters.DisplayString => ToString();

        // ReSharper disable once InconsistentNaming
        // ReSharper disable once UnusedMember.Local
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [IgnoreDataMember]
        string _UADataTypeSystemParameters.StandardName
        {
            // Forwards to the base class's explicit COM implementation, because the interface
            // member is not otherwise reachable from here.
            get => ((_Parameters)this).StandardName;
            set => ((_Parameters)this).StandardName = value;
        }

        // Republishes Object.GetType to COM clients, which cannot call the non-virtual method.
        Type _UADataTypeSystemParameters.GetType()
        {
            return base.GetType();
        }

        // ISerializable interface implementation

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">
        /// A <see cref="SerializationInfo"/> to populate with data in this object.</param>
        /// <param name="context">The destination for this serialization.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Argument validation
            Always.RequiresNotNull(info, nameof(info));

            // ---
            base.GetObjectData(info, context);
            // The entry name must match the key read in the deserialization constructor.
            info.AddValue(nameof(AllowCircularTypeNameReferences), AllowCircularTypeNameReferences);
        }

        // IXmlSerializable interface implementation

        /// <summary>
        /// Reads an XML element into the object.
        /// </summary>
        /// <remarks>
        /// Does not read the element: start element tag and attributes, but not end element tag).
        /// As such, you should not call ReadEndElement.
        /// When an element is empty (represented by a start element tag and an immediately following
        /// end element tag), the reader doesn't need to advance. The reader should check for
        /// this special case and do nothing in that case. Otherwise, when using the ReadStartElement
        /// and ReadEndElement methods for the empty element case (when IsEmptyElement is true),
        /// ReadEndElement will throw an XmlException as it attempts to read past the end element.
        /// ReadXmlElement is not responsible for handling attributes when called remains
        /// unchanged (that is, attributes are not handled by ReadXmlElement, but may
        /// have to be read (to move to contents).
        /// </remarks>
        /// <param name="reader">The reader.</param>
        protected override void ReadXmlElement(XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));
            // --- 
            base.ReadXmlElement(reader);
            // A missing element reads as true, which matches the default. The default must equal
            // the one passed in WriteXmlElement.
            AllowCircularTypeNameReferences = reader.ReadElementContentAsBooleanWithDefault(
                "AllowCircularTypeNameReferences", XmlNs, true);
        }

        /// <summary>
        /// Writes an XML element representing the object.
        /// </summary>
        /// <remarks>
        /// Serializes only what is inside the XML element. Does not serialize the XML attributes and
        /// the start/end element tags. When this method is called, the writer is positioned just after
        /// writing the XML attributes (if any). As such, WriteXmlElement does not need to be concerned
        /// with writing XML attributes.
        /// </remarks>
        /// <param name="writer">The writer.</param>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));
            // ---
            base.WriteXmlElement(writer);
            // Passing the default value presumably lets the writer leave out the element when the
            // value is the default, which is why the reader also falls back to true.
            writer.WriteElementStringAsBooleanWithDefault("AllowCircularTypeNameReferences", XmlNs,
                AllowCircularTypeNameReferences, true);
        }

        // private properties

        /// <summary>
        /// Gets the default XML namespace.
        /// </summary>
        /// <value>The default XML namespace.</value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs => ObjectUtilities.DataContractStaticNamespace<UADataTypeSystemParameters>(this);

        // private methods

        /// <summary>
        /// Returns a deep copy of this instance.
        /// </summary>
        [NotNull]
        private UADataTypeSystemParameters DeepClone()
        {
            // NOTE: Whenever this class is modified, this method has to be reviewed and possibly modified,
            // so that the deep copy is as deep as possible.
            return new UADataTypeSystemParameters(this);
        }
    }
}

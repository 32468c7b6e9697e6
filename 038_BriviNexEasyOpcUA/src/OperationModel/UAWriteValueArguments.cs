namespace BriviNex.EasyOpc.UA.OperationModel
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Xml;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;
    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.OperationModel;
    using BriviNex.BaseLib.Testing;
    using BriviNex.BaseLib.Xml;
    using BriviNex.EasyOpc.UA.Infrastructure;
    using JetBrains.Annotations;
    using ComTypes = BriviNex.EasyOpc.UA.OperationModel.ComTypes;

    /// <summary>
    /// Holds all arguments needed to write a value into an <b>OPC-UA</b> server.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [Designable]
    [Description("Holds all arguments needed to write a value into an OPC-UA server.")]
    [Instances("BriviNex.EasyOpcFactory.UA.OperationModel.UAWriteValueArgumentsInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ComDefaultInterface(typeof(ComTypes._UAWriteValueArguments))]
    [Guid("17F223BC-DEE0-4657-9AC7-A94F56E6A29D")]
    [ComVisible(true)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [Serializable]
    public class UAWriteValueArguments : UAWriteArgumentsBase, ComTypes._UAWriteValueArguments
    {
        #region Constructors & Destructors

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteValueArguments()
        {
        }

        /// <summary>
        /// Initializes a new instance of this class by copying settings from <paramref name="operationArguments"/>.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteValueArguments([NotNull] OperationArguments operationArguments)
            : base(operationArguments)
        {
            // The check runs after the base constructor has already received the argument. It
            // still states the non-null precondition for contract tools and callers.
            ContractUtils.RequiresNotNull(operationArguments, nameof(operationArguments));
        }

        /// <summary>
        /// Initializes a new instance of this class by copying settings from <paramref name="attributeArguments"/>.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteValueArguments([NotNull] UAAttributeArguments attributeArguments)
            : base(attributeArguments)
        {
            ContractUtils.RequiresNotNull(attributeArguments, nameof(attributeArguments));
        }

        /// <summary>
        /// Initializes a new instance of this class by copying settings from <paramref name="attributeArguments"/>,
        /// and sets the new object's value to <paramref name="value" />.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteValueArguments([NotNull] UAAttributeArguments attributeArguments, [CanBeNull] object value)
            : base(attributeArguments)
        {
            ContractUtils.RequiresNotNull(attributeArguments, nameof(attributeArguments));
            // A null value is allowed here and is stored as it is.
            Value = value;
        }

        /// <summary>
        /// Initializes a new instance of this class by copying settings from <paramref name="attributeArguments"/>,
        /// and sets the new object's value to <paramref name="value" />, specifying an expected value type
        /// from <paramref name="valueType" />.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteValueArguments([NotNull] UAAttributeArguments attributeArguments, [CanBeNull] object value, [CanBeNull] Type valueType)
            : base(attributeArguments, valueType)
        {
            ContractUtils.RequiresNotNull(attributeArguments, nameof(attributeArguments));
            // The expected value type is handled by the base constructor; only the value itself is
            // stored here.
            Value = value;
        }

        /// <summary>
        /// Initializes a new instance of this class by specifying the <paramref name="endpointDescriptor"/>
        /// and the <paramref name="nodeDescriptor"/>.
        /// </summary>
        public UAWriteValueArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor)
            : base(endpointDescriptor, nodeDescriptor)
        {
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        }

        /// <summary>
        /// Initializes a new instance of this class by specifying the <paramref name="endpointDescriptor"/>,
        /// the <paramref name="nodeDescriptor"/> and the value (<paramref name="value"/>) to be written.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteValueArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, [CanBeNull] object value)
            : base(endpointDescriptor, nodeDescriptor)
        {
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            Value = value;
        }

        /// <summary>
        /// Initializes a new instance of this class by specifying the <paramref name="endpointDescriptor"/>,
        /// the <paramref name="nodeDescriptor"/>, the value (<paramref name="value"/>) to be written, and
        /// the expected .NET value type (<paramref name="valueType"/>).
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteValueArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, [CanBeNull] object value, [CanBeNull] Type valueType)
            : base(endpointDescriptor, nodeDescriptor, valueType)
        {
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            Value = value;
        }

        /// <summary>
        /// Initializes a new instance of this class by specifying the <paramref name="endpointDescriptor"/>,
        /// the <paramref name="nodeDescriptor"/>, the value (<paramref name="value"/>) to be written, and
        /// the expected .NET value type as a type code (<paramref name="valueTypeCode"/>).
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteValueArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, [CanBeNull] object value, TypeCode valueTypeCode)
            : base(endpointDescriptor, nodeDescriptor, valueTypeCode)
        {
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            Value = value;
        }

        /// <summary>
        /// Initializes a new instance of this class by specifying the <paramref name="endpointDescriptor"/>,
        /// the <paramref name="nodeDescriptor"/>, the value (<paramref name="value"/>) to be written and
        /// the <paramref name="attributeId"/>.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteValueArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, [CanBeNull] object value, UAAttributeId attributeId)
            : base(endpointDescriptor, nodeDescriptor, attributeId)
        {
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            Value = value;
        }

        /// <summary>
        /// Initializes a new instance of this class by specifying the <paramref name="endpointDescriptor"/>,
        /// the <paramref name="nodeDescriptor"/>, the value (<paramref name="value"/>) to be written and
        /// a list of indexes/ranges (<paramref name="indexRangeList"/>).
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteValueArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, [CanBeNull] object value, [NotNull] UAIndexRangeList indexRangeList)
            : base(endpointDescriptor, nodeDescriptor, indexRangeList)
        {
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            // The index range list must be non-null; writing a whole value without ranges uses a
            // constructor without this parameter.
            ContractUtils.RequiresNotNull(indexRangeList, nameof(indexRangeList));
            Value = value;
        }

        /// <summary>
        /// Initializes a new instance of this class by copying settings from <paramref name="nodeArguments"/>.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteValueArguments([NotNull] UANodeArguments nodeArguments)
            : base(nodeArguments)
        {
            ContractUtils.RequiresNotNull(nodeArguments, nameof(nodeArguments));
        }

        /// <summary>
        /// Initializes a new instance of this class by copying settings from <paramref name="nodeArguments"/>,
        /// and sets the new object's value to <paramref name="value" />, specifying an expected value type
        /// from <paramref name="valueType" />.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteValueArguments([NotNull] UANodeArguments nodeArguments, [CanBeNull] object value, [CanBeNull] Type valueType)
            : base(nodeArguments, valueType)
        {
            ContractUtils.RequiresNotNull(nodeArguments, nameof(nodeArguments));
            Value = value;
        }

        /// <summary>
        /// Initializes a new instance of this class by copying settings from <paramref name="writeValueArguments"/>.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteValueArguments([NotNull] UAWriteValueArguments writeValueArguments)
            : base(writeValueArguments)
        {
            ContractUtils.RequiresNotNull(writeValueArguments, nameof(writeValueArguments));
            // The Value reference is assigned from the source, not copied. If it refers to a
            // mutable object, such as an array, the copy and the original share that object. All
            // other settings come from the base copy constructor.
            Value = writeValueArguments.Value;
        }


        /// <summary>
        /// Initializes a new instance of this class by specifying the <paramref name="endpointDescriptor"/>,
        /// the <paramref name="nodeDescriptor"/>, the value (<paramref name="value"/>) to be written, and
        /// a list of indexes/ranges (<paramref name="indexRangeList"/>).
        /// the expected .NET value type (<paramref name="valueType"/>).
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteValueArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, [CanBeNull] object value, [NotNull] UAIndexRangeList indexRangeList, [CanBeNull] Type valueType)
            : base(endpointDescriptor, nodeDescriptor, indexRangeList, valueType)
        {
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.RequiresNotNull(indexRangeList, nameof(indexRangeList));
            Value = value;
        }

        /// <summary>
        /// Initializes a new instance of this class by copying settings from <paramref name="nodeArguments"/>,
        /// and sets the new object's value to <paramref name="value" />, specifying
        /// the <paramref name="attributeId"/>.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteValueArguments([NotNull] UANodeArguments nodeArguments, [CanBeNull] object value, UAAttributeId attributeId)
            : base(nodeArguments, attributeId)
        {
            ContractUtils.RequiresNotNull(nodeArguments, nameof(nodeArguments));
            Value = value;
        }

        /// <summary>
        /// Initializes a new instance of this class by loading its serialized data.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected UAWriteValueArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Base data is restored by the base constructor; Value is restored here.
            ContractUtils.RequiresNotNull(info, nameof(info));
            Value = info.GetValue("Value", typeof(object));
        }

        #endregion // Constructors & Destructors

        #region Public Static Methods

        #region Operators

        /// <summary>
        /// Implements operator ==.
        /// </summary>
        public static bool operator ==([CanBeNull] UAWriteValueArguments left, [CanBeNull] UAWriteValueArguments right)
        {
            // The static object.Equals returns true when both sides are null and false when only
            // one is. Otherwise it calls the virtual Equals override below, so the operator and
            // Equals(object) always agree.
            return Equals(left, right);
        }

        /// <summary>
        /// Implements operator !=.
        /// </summary>
        public static bool operator !=([CanBeNull] UAWriteValueArguments left, [CanBeNull] UAWriteValueArguments right)
        {
            // This is defined as the exact negation of operator == so the two operators can never
            // disagree.
            return !Equals(left, right);
        }

        #endregion // Operators

        #endregion // Public Static Methods

        #region Instance Properties

        /// <summary>
        /// The value to be written.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The type of the value can generally be any type, as long as the type conversion to the exact type required
        /// for the writing is defined.
        /// </para>
        /// <para>
        /// These frequently used .NET types are understood:
        /// String type, representing the <b>String</b> type;
        /// Int16 and UInt16 types, representing the <b>Int16</b> and <b>UInt16</b> types, respectively;
        /// Int32 and UInt32 types, representing the <b>Int32</b> and <b>UInt32</b> types, respectively;
        /// Int64 and UInt64 types, representing the <b>Int64</b> and <b>UInt64</b> types, respectively;
        /// Single and Double types, representing the <b>Float</b> and <b>Double</b> types, respectively;
        /// Boolean type (<b>Boolean</b>);
        /// DateTime type (<b>DateTime</b>);
        /// Byte[] type (<b>ByteString</b>);
        /// and a one-dimensional array of any type supported by VARIANT, representing
        /// the corresponding <b>OPC-UA</b> array type.
        /// </para>
        /// <para>
        /// All other .NET types, including classes and structures, are serialized the same way as they are in .NET XML serialization.
        /// In case this is not acceptable, another override can be used in OPC-UA client that allows to manipulate
        /// the generated <see cref="ExtensionObject"/>.
        /// </para>
        /// </remarks>
        [DefaultValue((string)null)]
        [PropertyBehavior(true)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [ValidValue((string)null)]
        [ValidValue(1)]
        [ValidValue("AString")]
        [Description("The value to be written.")]
        public object Value { get; set; }

        #endregion // Instance Properties

        #region Object Overrides

        /// <summary>
        /// Determines whether the specified Object is a <b>UAWriteValueArguments</b> object having the same value as the current Object.
        /// </summary>
        public override bool Equals(object obj)
        {
            // A null argument is never equal. The typed Equals below requires a non-null argument,
            // so null has to be ruled out first.
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            // Reaching here means obj is non-null, not this same instance, and of exactly this
            // runtime type, so the typed overload gets a non-null argument as it requires.
            return Equals((UAWriteValueArguments)obj);
        }

        /// <summary>
        /// Returns the 32-bit hash code for this <b>UAWriteValueArguments</b> object.
        /// </summary>
        public override int GetHashCode()
        {
            // The base hash is multiplied by 397 before the Value hash is mixed in, so swapped or
            // repeated contributions don't cancel. A null Value contributes 0, so a base hash of 1
            // with a null Value gives 397. This must use the same members as Equals; a field
            // compared there but left out here is harmless, but the reverse breaks hashed
            // collections.
            return base.GetHashCode()*397 ^ (Value != null ? Value.GetHashCode() : 0);
        }

        /// <summary>
        /// Creates a new <b>UAWriteValueArguments</b> with the same value as the original.
        /// </summary>
        public override object Clone()
        {
            // Cloning goes through the copy constructor, so anything the copy constructor leaves
            // out is also left out of the clone.
            return DeepClone();
        }

        #endregion // Object Overrides

        #region ISerializable

        /// <summary>
        /// Implements <see cref="ISerializable"/>.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The serialization infrastructure always supplies info; the check applies to direct
            // callers.
            NoContract.RequiresNotNull(info, nameof(info));

            // Base fields are written first and Value is added under the name "Value". That name
            // must stay the same for any reader of this serialized data.
            base.GetObjectData(info, context);
            info.AddValue("Value", Value);
        }

        #endregion // ISerializable

        #region ComTypes._UAWriteValueArguments Members

        /// <summary>
        /// This exposes ToString to COM clients, which cannot call the .NET override directly.
        /// </summary>
        string ComTypes._UAWriteValueArguments.DisplayString
        {
            get
            {
                return ToString();
            }
        }

        /// <summary>
        /// This forwards COM calls to the inherited SetState, so COM clients and .NET code share
        /// one implementation.
        /// </summary>
        void ComTypes._UAWriteValueArguments.SetState(object state)
        {
            SetState(state);
        }

        /// <summary>
        /// This lets COM clients set the value, which is typed object, through a method call.
        /// </summary>
        void ComTypes._UAWriteValueArguments.SetValue(object value)
        {
            Value = value;
        }

        /// <summary>
        /// This redirects to the base interface's implementation, so both COM interfaces read and
        /// write the same underlying expected-type setting.
        /// </summary>
        string ComTypes._UAWriteValueArguments.ValueTypeFullName
        {
            get
            {
                // The getter promises a non-null string to COM callers.
                ContractUtils.EnsuresNotNullResult<string>();
                return ((ComTypes._UAWriteArgumentsBase)this).ValueTypeFullName;
            }
            set
            {
                ((ComTypes._UAWriteArgumentsBase)this).ValueTypeFullName = value;
            }
        }

        #endregion // ComTypes._UAWriteValueArguments Members

        #region Protected Methods

        /// <summary>
        /// Determines whether the specified <b>UAWriteValueArguments</b> object has the same value as
        /// the current Object.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] UAWriteValueArguments other)
        {
            // Callers reach this only through Equals(object), which has already excluded null. A
            // direct call from a derived class must also pass a non-null argument.
            ContractUtils.RequiresNotNull(other, nameof(other));

            // Value is compared with ValueEquals rather than reference equality, so two argument
            // objects holding equivalent values compare equal. Base members are compared first and
            // short-circuit the Value comparison.
            return base.Equals(other) && ObjectExtension.ValueEquals(Value, other.Value);
        }

        #endregion // Protected Methods

        #region Protected Virtual Methods

        /// <summary>
        /// Reads one element informations - <b>XmlSerializable</b> implementation.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);
            // The element order must match WriteXmlElement, since the reader consumes the base
            // elements first and then the "Value" element. Value is read with its type determined
            // from the XML, because the declared type is object.
            Value = reader.DynamicDeserialize<object>("Value", XmlNs);
        }

        /// <summary>
        /// Writes element informations - <b>XmlSerializable</b> implementation.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // The element is written after the base elements so the read order in ReadXmlElement
            // matches. Value may be of any type, so the serializer records the type along with it.
            writer.DynamicSerialize("Value", XmlNs, Value);
        }

        #endregion // Protected Virtual Methods

        #region Private Methods

        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // Both XML read and write use this namespace, so changing it breaks round-tripping
                // of previously written XML.
                return XmlNamespaces.EasyOpc;
            }
        }

        [NotNull]
        private UAWriteValueArguments DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<UAWriteValueArguments>();
            // The copy constructor does the work, so any state added to this class must also be
            // copied there or clones will lose it.
            var result = new UAWriteValueArguments(this);
            return result;
        }

        #endregion // Private Methods

        #region Private Properties

        /// <summary>
        /// This gives COM clients the runtime type; base.GetType is used so the call reaches
        /// object.GetType and not this explicit interface member.
        /// </summary>
        Type ComTypes._UAWriteValueArguments.GetType()
        {
            return base.GetType();
        }

        #endregion // Private Properties

    }
}

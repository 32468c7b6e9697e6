using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.DataTypeModel;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.ComplexData.ComTypes;
using BriviNex.EasyOpc.UA.InformationModel;
using BriviNex.EasyOpc.UA.Plugins.ComplexData.Internal;

namespace BriviNex.EasyOpc.UA.ComplexData
{
    /// <summary>
    /// A generic object, used to hold OPC UA complex data.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_UAGenericObject))]
    [ComVisible(true)]
    [Description("A generic object, used to hold OPC UA complex data.")]
    [Designable]
    [DisplayName("OPC-UA Generic Object")]
    [Guid("4A00DA64-BA81-474A-B0AC-2014E469A0C8")]
    [InheritTesters(false)]
    [Instances("BriviNex.EasyOpcFactory.UA.Plugins.ComplexData.UAGenericObjectInstances, BriviNex.EasyOpcFactory, " +
                "Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances(typeof(UAGenericObject))]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.8" +
                "4.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, C" +
                "ulture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Vers" +
                "ion=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1" +
                ", Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version" +
                "=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84" +
                ".374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1," +
                " Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, " +
                "Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=" +
                "5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.3" +
                "74.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.8" +
                "4.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374" +
                ".1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [TypeDescriptionProvider(typeof(TypeDescriptionProvider<UAGenericObject, UAGenericObjectTypeDescriptor>))]
    public sealed class UAGenericObject : Info, _UAGenericObject
    {
        #region Other
        /// <summary>
        /// Private field for Data type ID.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UAModelNodeDescriptor _dataTypeId;
        #endregion
        #region Construction and destruction
        /// <summary>
        /// Default constructor.
        /// </summary>
        public UAGenericObject() : this(null, UAModelNodeDescriptor.Null)
        { }
        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="genericObject">Other object from which the new object's properties are copied. Cannot
        /// be <see langword="null" />.</param>
        /// <exception cref="System.ArgumentNullException">genericObject is <see langword="null" />.</exception>
        public UAGenericObject([NotNull] UAGenericObject genericObject)
        : this((GenericData)Always.PassThroughNonNull(genericObject, nameof(genericObject)).GenericData?.Clone(),
            new UAModelNodeDescriptor(Always.PassThroughNonNull(genericObject, nameof(genericObject)).DataTypeId))
        { }
        /// <summary>
        /// Initializes a new instance of this class with the given parameter values.
        /// </summary>
        /// <param name="genericData">Generic data.</param>
        public UAGenericObject([CanBeNull] GenericData genericData) : this(genericData, UAModelNodeDescriptor.Null)
        { }
        /// <summary>
        /// Initializes a new instance of this class with the given parameter values.
        /// </summary>
        /// <param name="genericData">Generic data.</param>
        /// <param name="dataTypeId">Data type ID.</param>
        public UAGenericObject([CanBeNull] GenericData genericData, [NotNull] UAModelNodeDescriptor dataTypeId)
        {
            // Only dataTypeId is checked. Pass UAModelNodeDescriptor.Null for "no data type".
            // genericData may be null. Every constructor ends here, so DataTypeId is non-null from
            // the start of the object's life.
            Always.RequiresNotNull(dataTypeId, nameof(dataTypeId));
            //
            GenericData = genericData;
            // The descriptor is stored as given, not copied. The copy constructor builds a new
            // descriptor before it calls this one, and passes a clone of GenericData.
            _dataTypeId = dataTypeId;
        }
        /// <summary>
        /// Constructor used by serialization.
        /// </summary>
        /// <param name="info">Serialization information holding the data.</param>
        /// <param name="context">Serialization context.</param>
        /// <exception cref="System.ArgumentNullException">info is <see langword="null" />.</exception>
        /// <exception cref="System.Runtime.Serialization.SerializationException">Null
        /// reference or other invalid value was obtained during deserialization.</exception>
        private UAGenericObject([NotNull] SerializationInfo info, StreamingContext context)
        : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // Deserialize own properties
            GenericData = info.GetObject<GenericData>("GenericData");
            // The keys "GenericData" and "DataTypeId" must match the literals written in
            // GetObjectData. GenericData may come back null. DataTypeId is read with the non-null
            // variant, which keeps the same rule as the public constructors.
            _dataTypeId = info.GetObjectNotNull<UAModelNodeDescriptor>("DataTypeId");
        }
        #endregion
        #region Public static properties

        /// <summary>
        /// Returns a null object (i.e. the object that is equal to that obtained by a hypothetical default
        /// constructor)
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UAGenericObject Null => new UAGenericObject();
        #endregion
        #region Public static operators
        /// <summary>
        /// Operator ==
        /// </summary>
        /// <param name="first">The first object to compare.</param>
        /// <param name="second">The second object to compare.</param>
        /// <returns>Returns <see langword="true" /> if the passed objects are equal, <see langword="false" />
        /// otherwise.</returns>
        public static bool operator ==([CanBeNull] UAGenericObject first, [CanBeNull] UAGenericObject second)
        {
            // Two nulls, or the same instance, count as equal here. The casts to object in the
            // next check keep the null test from calling this operator again.
            if (ReferenceEquals(first, second))
                return true;
            //
            if ((object) first == null || (object) second == null)
                return false;
            //
            return first.Equals(second);
        }
        /// <summary>
        /// Operator !=
        /// </summary>
        /// <param name="first">The first object to compare.</param>
        /// <param name="second">The second object to compare.</param>
        /// <returns>Returns <see langword="true" /> if the passed objects are not equal,
        /// <see langword="false" /> otherwise.</returns>
        public static bool operator !=([CanBeNull] UAGenericObject first, [CanBeNull] UAGenericObject second)
        {
            // Defined through == so that == and != can never disagree.
            return !(first == second);
        }
        #endregion
        #region _UAGenericObject Members

        /// <summary>
        /// Gets or sets the data type ID of this generic object.
        /// </summary>
        [Description("The data type ID of the data type of this generic object.")]
        [DisplayName("Data Type ID")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public UAModelNodeDescriptor DataTypeId
        {
            get { return _dataTypeId; }
            set
            {
                // Null is rejected with ArgumentNullException. To clear the value, assign
                // UAModelNodeDescriptor.Null, as ResetDataTypeId does.
                Always.RequiresNotNull(value, nameof(value));
                _dataTypeId = value;
            }
        }

        /// <summary>
        /// Gets or sets the generic data carried by this OPC UA generic object.
        /// </summary>
        [DefaultValue(null)]
        [Description("The generic data carried by this OPC UA generic object.")]
        [DisplayName("Generic Data")]
        [PropertyBehavior(true)]
        public GenericData GenericData
        {
            // No check here: null is allowed and is the default, and ToString and GetHashCode
            // treat it as empty.
            get; set;
        }
        #endregion
        #region Public methods
        /// <summary>
        /// Returns <see langword="true" /> if two instances are equal.
        /// </summary>
        /// <param name="obj">Object to perform the comparison with.</param>
        /// <returns>Returns <see langword="true" /> if the objects are equal.</returns>
        public override bool Equals(object obj)
        {
            // The runtime types must match exactly, so the call below always gets a
            // UAGenericObject.
            if (obj == null)
                return false;
            //
            if (ReferenceEquals(this, obj))
                return true;
            //
            if (obj.GetType() != GetType())
                return false;
            //
            return Equals((UAGenericObject) obj);
        }

        /// <summary>
        /// Returns <see langword="true" /> if two instances are equal.
        /// </summary>
        /// <param name="other">The other object to perform the comparison with.</param> 
        /// <returns>Returns <see langword="true" /> if the objects are equal.</returns>
        public bool Equals([CanBeNull] UAGenericObject other)
        {
            // This goes through operator ==, which settles the null case without calling Equals,
            // so there is no recursion. On a mismatch, the name of the member that differs is
            // added to the equality annotation list.
            if (other == null)
                return false;
            //
            if (other.GenericData != GenericData)
                return false.AnnotateWithMemberName(Object2.EqualsAnnotationList, nameof(GenericData));
            //
            if (other.DataTypeId != DataTypeId)
                return false.AnnotateWithMemberName(Object2.EqualsAnnotationList, nameof(DataTypeId));
            //
            return true;
        }

        /// <summary>
        /// Returns the hash code of this instance.
        /// </summary>
        /// <returns>Returns the hash value generated for the object.</returns>
        public override int GetHashCode()
        {
            // Only GenericData feeds the hash, and null gives 0. Equal objects still hash alike,
            // but objects that differ only in DataTypeId collide. Changing GenericData after the
            // object is put into a hashed collection changes its hash.
            return GenericData?.GetHashCode() ?? 0;
        }

        /// <summary>
        /// Returns the string representation of this instance.
        /// </summary>
        /// <returns>Returns the string that represents this instance.</returns>
        public override string ToString()
        {
            // A null GenericData gives "" rather than null. DataTypeId never appears in the text.
            return GenericData?.ToString() ?? "";
        }

        /// <summary>
        /// Returns an object that is copy of the given instance.
        /// </summary>
        /// <returns>Returns a new object that is copy of the given instance.</returns>
        public override object Clone()
        {
            // Cloning goes through the copy constructor, so a new DataTypeId descriptor is made
            // and GenericData is cloned as well.
            return DeepClone();
        }
        /// <summary>
        /// Gets object data for serialization. This function is usually not called directly but rather by the
        /// serializer services.
        /// </summary>
        /// <param name="info">Place where the data shall be stored.</param>
        /// <param name="context">Serialization context.</param>
        /// <exception cref="System.ArgumentNullException">info is <see langword="null" />.</exception>
        /// <exception cref="System.Runtime.Serialization.SerializationException">Null
        /// reference or other invalid value was obtained during deserialization.</exception>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Base data is written first, matching the base(info, context) call in the
            // serialization constructor. The key strings below must stay in step with that
            // constructor.
            Always.RequiresNotNull(info, nameof(info));
            //
            base.GetObjectData(info, context);
            //
            info.AddValue("DataTypeId", DataTypeId);
            info.AddValue("GenericData", GenericData);
        }

        /// <summary>
        /// Gets a string representation for debugging purposes.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes",
            Justification = "So that the 'DisplayString' property does not appear in IntelliSense inside .NET classes.")]
        string _UAGenericObject.DisplayString => ToString();

        /// <summary>
        /// Gets the type of this instance.
        /// </summary>
        /// <returns>The runtime type of this instance.</returns>
        Type _UAGenericObject.GetType() => GetType();
        #endregion
        #region XmlLoadable
        /// <summary>
        /// Deserializes extra XML content.
        /// </summary>
        /// <param name="reader">Reader from which to deserialize.</param>
        protected override void ReadXmlElement(XmlReader reader)
        {
            // Base content is read first, then GenericData, then DataTypeId. This is the same
            // order WriteXmlElement writes them, and the two must stay in step.
            base.ReadXmlElement(reader);
            GenericData = reader.PolymorphicDeserialize<GenericData>("GenericData", XmlNs);
            // A missing DataTypeId element yields UAModelNodeDescriptor.Null. Assigning through
            // the property applies its non-null check.
            DataTypeId = reader.DeserializeWithDefault<UAModelNodeDescriptor>("DataTypeId", XmlNs, UAModelNodeDescriptor.Null);
        }
        /// <summary>
        /// Serializes extra XML content.
        /// </summary>
        /// <param name="writer">Writer to serialize to.</param>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // The element names, order and namespace here must match ReadXmlElement.
            writer.PolymorphicSerialize("GenericData", XmlNs, GenericData);
            // The default passed here is the same one ReadXmlElement uses, so a stored Null
            // descriptor reads back as Null.
            writer.SerializeWithDefault("DataTypeId", XmlNs, DataTypeId, UAModelNodeDescriptor.Null);
        }
        #endregion
        #region Private properties

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            // Reading and writing both take the namespace from here, so they always use the same
            // one.
            get { return ObjectUtilities.DataContractStaticNamespace<UAGenericObject>(this); }
        }
        #endregion
        #region Private methods
        /// <summary>
        /// Returns deep clone of this instance.
        /// </summary>
        /// <returns>New instance of this class which is a deep clone of this instance.</returns>
        [NotNull]
        private UAGenericObject DeepClone() => new UAGenericObject(this);

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Reset and ShouldSerialize followed by the property name are the component-model naming
        /// pattern that designers find by reflection. The target value is
        /// UAModelNodeDescriptor.Null.
        /// </summary>
        private void ResetDataTypeId()
        {
            DataTypeId = UAModelNodeDescriptor.Null;
        }
        /// <summary>
        /// Reports false exactly when DataTypeId equals UAModelNodeDescriptor.Null, the value
        /// ResetDataTypeId restores.
        /// </summary>
        private bool ShouldSerializeDataTypeId()
        {
            return DataTypeId != UAModelNodeDescriptor.Null;
        }
        #endregion
    }
}

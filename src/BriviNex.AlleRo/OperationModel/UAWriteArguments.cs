/*
 * Holds the arguments for writing one OPC-UA attribute. The base class keeps the endpoint, node,
 * attribute, index range and value type, and this class adds the attribute data to write: the
 * value with its status code and timestamps. Each constructor null-checks its arguments and
 * forwards them to a base constructor. It then either stores the given attribute data or, through
 * Construct, resets it to the shared null value. Equality, hashing, binary serialization, XML
 * reading and writing, and cloning each handle the base state first and then the attribute data,
 * and the COM interface members forward to base members.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.EasyOpc.UA.OperationModel
{
    ////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Holds all arguments needed to write into an OPC-UA server.
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////////////////////////
    [Serializable]
    [Description("Holds all arguments needed to write into an OPC-UA server.")]
    [Designable]
    [DisplayName("OPC-UA Write Arguments")]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(ComTypes._UAWriteArguments))]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [Guid("EE40E760-E2BB-411D-9FA4-67588357354F")]
    [Instances("BriviNex.EasyOpcFactory.UA.OperationModel.UAWriteArgumentsInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [KnownType(typeof(UAStatusCode))]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class UAWriteArguments : UAWriteArgumentsBase, ComTypes._UAWriteArguments
    {
        ////////

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UAAttributeData _attributeData;

        ////////

        #region Construction

        [ThrowsNothing]
        public UAWriteArguments()
        {
            // The base state keeps its defaults, and Construct sets the attribute data to
            // DefaultAttributeData, so the not-null field holds a value from the start.
            Construct();
        }

        /// <summary>
        /// The null check sits inside the base-call expression, so a null argument is rejected
        /// before any base state is built. The attribute data is then reset to the default.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public UAWriteArguments([NotNull] OperationArguments operationArguments)
            : base(operationArguments.PassThroughNonNull(nameof(operationArguments)))
        {
            Construct();
        }

        /// <summary>
        /// Only endpoint, node and attribute selection come from the attribute arguments; no value
        /// is supplied, so the data falls back to DefaultAttributeData.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public UAWriteArguments([NotNull] UAAttributeArguments attributeArguments)
            : base(attributeArguments.PassThroughNonNull(nameof(attributeArguments)))
        {
            Construct();
        }

        /// <summary>
        /// The arguments passed to the base are checked before the base constructor runs, but
        /// attributeData is checked only after it. The given instance is stored as is, not copied.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public UAWriteArguments([NotNull] UAAttributeArguments attributeArguments,
            [NotNull] UAAttributeData attributeData)
            : base(attributeArguments.PassThroughNonNull(nameof(attributeArguments)))
        {
            attributeData.RequiresNotNull(nameof(attributeData));

            _attributeData = attributeData;
        }

        /// <summary>
        /// The value type may be null and goes to the base unchanged; attributeData must not be
        /// null.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public UAWriteArguments([NotNull] UAAttributeArguments attributeArguments,
            [NotNull] UAAttributeData attributeData, [CanBeNull] Type valueType)
            : base(attributeArguments.PassThroughNonNull(nameof(attributeArguments)), valueType)
        {
            attributeData.RequiresNotNull(nameof(attributeData));

            _attributeData = attributeData;
        }

        /// <summary>
        /// Only endpoint and node are given, so every other base setting keeps its default and the
        /// data is reset through Construct.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public UAWriteArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor)
            : base(endpointDescriptor.PassThroughNonNull(nameof(endpointDescriptor)),
                nodeDescriptor.PassThroughNonNull(nameof(nodeDescriptor)))
        {
            Construct();
        }

        /// <summary>
        /// Same as the endpoint-and-node form, but the caller's attribute data replaces the
        /// default.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public UAWriteArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
            [NotNull] UAAttributeData attributeData)
            : base(endpointDescriptor.PassThroughNonNull(nameof(endpointDescriptor)),
                nodeDescriptor.PassThroughNonNull(nameof(nodeDescriptor)))
        {
            attributeData.RequiresNotNull(nameof(attributeData));

            _attributeData = attributeData;
        }

        /// <summary>
        /// Adds an optional value type, which may be null and is handed to the base as is.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public UAWriteArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
            [NotNull] UAAttributeData attributeData, [CanBeNull] Type valueType)
            : base(endpointDescriptor.PassThroughNonNull(nameof(endpointDescriptor)),
                nodeDescriptor.PassThroughNonNull(nameof(nodeDescriptor)), valueType)
        {
            attributeData.RequiresNotNull(nameof(attributeData));

            _attributeData = attributeData;
        }

        /// <summary>
        /// The value type is given as a TypeCode and validated by the base constructor, which is
        /// where the declared InvalidEnumArgumentException would come from.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidEnumArgumentException))]
        public UAWriteArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
            [NotNull] UAAttributeData attributeData, TypeCode valueTypeCode)
            : base(endpointDescriptor.PassThroughNonNull(nameof(endpointDescriptor)),
                nodeDescriptor.PassThroughNonNull(nameof(nodeDescriptor)), valueTypeCode)
        {
            attributeData.RequiresNotNull(nameof(attributeData));

            _attributeData = attributeData;
        }

        /// <summary>
        /// Selects which attribute to write; an undefined UAAttributeId is rejected by the base
        /// constructor.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidEnumArgumentException))]
        public UAWriteArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
            [NotNull] UAAttributeData attributeData, UAAttributeId attributeId)
            : base(endpointDescriptor.PassThroughNonNull(nameof(endpointDescriptor)),
                nodeDescriptor.PassThroughNonNull(nameof(nodeDescriptor)), attributeId)
        {
            attributeData.RequiresNotNull(nameof(attributeData));

            _attributeData = attributeData;
        }

        /// <summary>
        /// PassThroughAllNonNull checks both the list and each of its items before the base sees
        /// them.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidEnumArgumentException))]
        public UAWriteArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
            [NotNull] UAAttributeData attributeData, UAAttributeId attributeId, [NotNull, ItemNotNull] UAIndexRangeList indexRangeList)
            : base(endpointDescriptor.PassThroughNonNull(nameof(endpointDescriptor)),
                nodeDescriptor.PassThroughNonNull(nameof(nodeDescriptor)), attributeId,
                indexRangeList.PassThroughAllNonNull(nameof(indexRangeList)))
        {
            attributeData.RequiresNotNull(nameof(attributeData));

            _attributeData = attributeData;
        }

        /// <summary>
        /// Writes to an index range of the node's default attribute, with no attribute id given.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public UAWriteArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
            [NotNull] UAAttributeData attributeData, [NotNull, ItemNotNull] UAIndexRangeList indexRangeList)
            : base(endpointDescriptor.PassThroughNonNull(nameof(endpointDescriptor)),
                nodeDescriptor.PassThroughNonNull(nameof(nodeDescriptor)),
                indexRangeList.PassThroughAllNonNull(nameof(indexRangeList)))
        {
            attributeData.RequiresNotNull(nameof(attributeData));

            _attributeData = attributeData;
        }

        /// <summary>
        /// Node arguments give the endpoint and node only, so the data falls back to the default.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public UAWriteArguments([NotNull] UANodeArguments nodeArguments)
            : base(nodeArguments.PassThroughNonNull(nameof(nodeArguments)))
        {
            Construct();
        }

        /// <summary>
        /// Reuses existing node arguments and adds the value to write and an optional value type.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public UAWriteArguments([NotNull] UANodeArguments nodeArguments, [NotNull] UAAttributeData attributeData, [CanBeNull] Type valueType)
            : base(nodeArguments.PassThroughNonNull(nameof(nodeArguments)), valueType)
        {
            attributeData.RequiresNotNull(nameof(attributeData));

            _attributeData = attributeData;
        }

        /// <summary>
        /// Copy constructor used by Clone. The base copies its own part, and the attribute data is
        /// converted to UADataValue and wrapped in a new UAAttributeData, so the copy does not
        /// share the original's data object. A null argument fails in the base call before the cast
        /// runs.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public UAWriteArguments([NotNull] UAWriteArguments writeArguments)
            : base(writeArguments.PassThroughNonNull(nameof(writeArguments)))
        {
            _attributeData = new UAAttributeData((UADataValue)writeArguments.AttributeData);
        }

        /// <summary>
        /// Combines an index range with an optional value type; the list and each of its items must
        /// be non-null.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public UAWriteArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
            [NotNull] UAAttributeData attributeData, [NotNull, ItemNotNull] UAIndexRangeList indexRangeList, [CanBeNull] Type valueType)
            : base(endpointDescriptor.PassThroughNonNull(nameof(endpointDescriptor)),
                nodeDescriptor.PassThroughNonNull(nameof(nodeDescriptor)),
                indexRangeList.PassThroughAllNonNull(nameof(indexRangeList)), valueType)
        {
            attributeData.RequiresNotNull(nameof(attributeData));

            _attributeData = attributeData;
        }

        /// <summary>
        /// Reuses node arguments but also picks the attribute id, which the base validates.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidEnumArgumentException))]
        public UAWriteArguments([NotNull] UANodeArguments nodeArguments, [NotNull] UAAttributeData attributeData,
            UAAttributeId attributeId)
            : base(nodeArguments.PassThroughNonNull(nameof(nodeArguments)), attributeId)
        {
            attributeData.RequiresNotNull(nameof(attributeData));

            _attributeData = attributeData;
        }

        /// <summary>
        /// Deserialization constructor. The "AttributeData" key must match the one written in
        /// GetObjectData.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        protected UAWriteArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(info.PassThroughNonNull(nameof(info)), context)
        {
            // Declared to throw SerializationException, so a stored value that is missing or null
            // fails here rather than breaking the not-null invariant.
            _attributeData = info.GetObjectNotNull<UAAttributeData>("AttributeData");
        }

        #endregion

        #region Public Properties

        /////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// The value of an attribute, together with status code and timestamps.
        /// </summary>
        /////////////////////////////////////////////////////////////////////////////////////////
        [Description("The value of an attribute, together with status code and timestamps.")]
        [DisplayName("Attribute Data")]
        [ValidValues(typeof(UAAttributeData))]
        [ValidValues("BriviNex.EasyOpcFactory.UA.UAAttributeDataInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public UAAttributeData AttributeData
        {
            [Pure, ThrowsNothing]
            get { return _attributeData; }
            // The setter rejects null. ReadXmlElement and ResetAttributeData both assign through
            // it, so they get the same check.
            [Throws(typeof(ArgumentNullException))]
            set
            {
                value.RequiresNotNull(nameof(value));

                _attributeData = value;
            }
        }

        /// <summary>
        /// One shared default serves three places: resetting the data, the fallback when reading
        /// XML, and the comparison in ShouldSerializeAttributeData.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UAAttributeData DefaultAttributeData
        {
            [ThrowsNothing]
            get { return UAAttributeData.Null; }
        }

        #endregion

        #region Equals(), GetHashCode(), operators

        [ThrowsNothing]
        public override bool Equals(object obj)
        {
            // Null, the same instance, then the exact runtime type are tested in that order. An
            // instance of a derived type is therefore never equal to a plain UAWriteArguments, and
            // the protected overload only receives a non-null object of the same type.
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((UAWriteArguments) obj);
        }

        [ThrowsNothing]
        public override int GetHashCode()
        {
            unchecked
            {
                // ReSharper disable NonReadonlyMemberInGetHashCode
                var result = base.GetHashCode();
                // Folds the data hash into the base hash. For example, a base hash of 2 and a data
                // hash of 5 give 2 * 397 = 794, and 794 ^ 5 = 799; unchecked lets large products
                // wrap around instead of throwing.
                result = (result * 397) ^ AttributeData.GetHashCode();
                return result;
                // ReSharper restore NonReadonlyMemberInGetHashCode
            }
        }

        [ThrowsNothing]
        public static bool operator ==([CanBeNull] UAWriteArguments left, [CanBeNull] UAWriteArguments right)
        {
            // object.Equals returns true when both sides are null, false when only one is, and
            // otherwise calls the virtual Equals above.
            return Equals(left, right);
        }

        [ThrowsNothing]
        public static bool operator !=([CanBeNull] UAWriteArguments left, [CanBeNull] UAWriteArguments right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Overridden Methods

        [ThrowsNothing]
        public override object Clone()
        {
            // Clone always produces a new instance through the copy constructor, so changing the
            // clone's data does not touch the source.
            return DeepClone();
        }

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.RequiresNotNull(nameof(info));

            // The base entries are written first, and the attribute data follows under the key the
            // deserialization constructor reads.
            base.GetObjectData(info, context);
            info.AddValue("AttributeData", AttributeData);
        }

        #endregion

        #region ComTypes._UAWriteArguments Members

        /// <summary>
        /// The COM interface members forward to base behaviour; explicit implementation keeps them
        /// off the public class surface.
        /// </summary>
        [ThrowsNothing]
        void ComTypes._UAWriteArguments.SetState(object state) => base.SetState(state);

        [ThrowsNothing]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UAWriteArguments.DisplayString => ToString();

        [ThrowsNothing]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UAWriteArguments.ValueTypeFullName
        {
            // Casting to the base COM interface reaches that interface's explicit
            // ValueTypeFullName implementation rather than calling this property again.
            get => ((ComTypes._UAWriteArgumentsBase)this).ValueTypeFullName;
            set => ((ComTypes._UAWriteArgumentsBase)this).ValueTypeFullName = value;
        }

        /// <summary>
        /// Exposes the runtime type to COM clients through the interface.
        /// </summary>
        Type ComTypes._UAWriteArguments.GetType() => base.GetType();

        #endregion

        ////////

        [Throws(typeof(ArgumentNullException))]
        protected bool Equals([NotNull] UAWriteArguments other)
        {
            // Called by Equals(object) only after null and type checks. Base equality is evaluated
            // first, and the attribute data is compared only when the base parts match.
            other.RequiresNotNull(nameof(other));

            return base.Equals(other) && AttributeData.Equals(other.AttributeData);
        }

        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(XmlException))]
        [Throws(typeof(InvalidOperationException))]
        protected override void ReadXmlElement(XmlReader reader)
        {
            reader.RequiresNotNull(nameof(reader));

            base.ReadXmlElement(reader);
            // A missing AttributeData element yields DefaultAttributeData, and the property setter
            // still rejects a null result.
            AttributeData = reader.DeserializeWithDefault<UAAttributeData>("AttributeData", XmlNs, DefaultAttributeData);
        }

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            writer.RequiresNotNull(nameof(writer));

            base.WriteXmlElement(writer);
            // Uses the same default as ReadXmlElement, so both sides treat the default value the
            // same way.
            writer.SerializeWithDefault("AttributeData", XmlNs, AttributeData, DefaultAttributeData);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            // The element namespace comes from the type's data contract, so reading and writing
            // use one namespace.
            [ThrowsNothing]
            get => this.DataContractStaticNamespace();
        }

        ////////

        [NotNull, ThrowsNothing]
        private UAWriteArguments DeepClone()
        {
            return new UAWriteArguments(this);
        }

        [ThrowsNothing]
        private void Construct()
        {
            // Shared by the constructors that take no attribute data, so the field is never left
            // null.
            ResetAttributeData();
        }

        ////////

        [ThrowsNothing]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        ////////

        [ThrowsNothing]
        private void ResetAttributeData()
        {
            // Goes through the property setter, so the not-null check applies here too.
            AttributeData = DefaultAttributeData;
        }

        [ThrowsNothing]
        private bool ShouldSerializeAttributeData()
        {
            // Uses the overloaded != operator, which compares by value through Equals, so data
            // equal to the default counts as unchanged even when it is a different instance.
            return AttributeData != DefaultAttributeData;
        }
    }
}

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.OperationModel.ComTypes;
using BriviNex.EasyOpc.UA.InformationModel;

namespace BriviNex.EasyOpc.UA.OperationModel
{
    /// <summary>
    /// Holds all arguments needed to read from an OPC-UA server.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(_UAReadArguments))]
    [ComVisible(true)]
    [Description("Holds all arguments needed to read from an OPC-UA server.")]
    [Designable]
    [DisplayName("OPC-UA Read Arguments")]
    [Guid("CDE1B34F-23EB-4664-913F-01B504828D77")]
    [Instances("BriviNex.EasyOpcFactory.UA.OperationModel.UAReadArgumentsInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class UAReadArguments : UAAttributeArguments, _UAReadArguments
    {
        /// <summary>
        /// Returns the default value of the <see cref="ReadParameters"/> property.
        /// </summary>
        /// <returns>
        /// The value of the <see cref="ReadParameters"/> property representing a default instance of <see cref="UAReadParameters"/>.
        /// </returns>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UAReadParameters DefaultReadParameters
        {
            [ThrowsNothing]
            get
            {
                // Each call builds a new instance, so a caller that changes the returned object
                // never alters the default seen by other instances. A reference test against this
                // value would never match.
                return new UAReadParameters();
            }
        }

        /// <summary>
        /// Determines whether two specified instances are equal.
        /// </summary>
        /// <param name="left">The first instance to compare.</param>
        /// <param name="right">The second instance to compare.</param>
        /// <returns>
        /// true if <b>left</b> and <b>right</b> are equal; otherwise, false.
        /// </returns>
        [ThrowsNothing]
        public static bool operator ==([CanBeNull] UAReadArguments left, [CanBeNull] UAReadArguments right)
        {
            // object.Equals returns true when both are null and false when only one is. Otherwise
            // it calls the overridden Equals, so the operator never dereferences null.
            return object.Equals(left, right);
        }

        /// <summary>
        /// Determines whether two specified instances are not equal.
        /// </summary>
        /// <param name="left">The first instance to compare.</param>
        /// <param name="right">The second instance to compare.</param>
        /// <returns>
        /// true if <b>left</b> and <b>right</b> are not equal; otherwise, false.
        /// </returns>
        [ThrowsNothing]
        public static bool operator !=([CanBeNull] UAReadArguments left, [CanBeNull] UAReadArguments right)
        {
            // Defined through == so that the two operators cannot disagree.
            return !(left == right);
        }

        /// <summary>
        /// Internal helper for code that may have no descriptor. It avoids the public constructor,
        /// which requires a non-null argument.
        /// </summary>
        [CanBeNull]
        [ContractAnnotation("null => null; notnull => notnull")]
        [ThrowsNothing]
        internal static UAReadArguments FromUAModelNodeDescriptor([CanBeNull] UAModelNodeDescriptor modelNodeDescriptor)
        {
            // A null descriptor yields null rather than an exception, as the contract annotation
            // states. A non-null descriptor always yields an instance with AttributeId set to
            // Value.
            return modelNodeDescriptor is not null
                ? new UAReadArguments(modelNodeDescriptor.EndpointDescriptor, modelNodeDescriptor.NodeDescriptor)
                : null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAReadArguments"/> class.
        /// </summary>
        [ThrowsNothing]
        public UAReadArguments()
        {
            // Constructors that do not receive read parameters must call Construct. Otherwise the
            // field stays null and breaks the non-null rule that Equals, GetHashCode and
            // serialization rely on.
            Construct();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAReadArguments"/> class
        /// from an <see cref="OperationArguments"/> instance used as a prototype to populate itself.
        /// </summary>
        /// <param name="operationArguments">
        /// An <see cref="OperationArguments"/> instance whose properties are used to populate this instance's properties
        /// that are common for read, write, and subscription.
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        /// <b>operationArguments</b> is null.
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        public UAReadArguments([NotNull] OperationArguments operationArguments)
            : base(Always.PassThroughNonNull(operationArguments, nameof(operationArguments)))
        {
            // The base copies the shared fields from the prototype. The read parameters always
            // start at their default here, even when the prototype is itself a UAReadArguments.
            Construct();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAReadArguments"/> class
        /// from a <see cref="UAAttributeArguments"/> instance.
        /// </summary>
        /// <param name="attributeArguments">The <see cref="UAAttributeArguments"/> instance used as a prototype.</param>
        [Throws(typeof(ArgumentNullException))]
        public UAReadArguments([NotNull] UAAttributeArguments attributeArguments)
            : base(Always.PassThroughNonNull(attributeArguments, nameof(attributeArguments)))
        {
            // A UAReadArguments passed here as UAAttributeArguments does not keep its read
            // parameters; they are reset to the default. Use the UAReadArguments overload to keep
            // them.
            Construct();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAReadArguments"/> class
        /// from an <see cref="UAAttributeArguments"/> instance and a <see cref="UAReadParameters"/> instance.
        /// </summary>
        /// <param name="attributeArguments">The <see cref="UAAttributeArguments"/> instance used as a prototype.</param>
        /// <param name="readParameters">The <see cref="UAReadParameters"/> instance used as value of <see cref="ReadParameters"/> property.</param>
        [Throws(typeof(ArgumentNullException))]
        public UAReadArguments([NotNull] UAAttributeArguments attributeArguments, [NotNull] UAReadParameters readParameters)
            : base(Always.PassThroughNonNull(attributeArguments, nameof(attributeArguments)))
        {
            Always.RequiresNotNull(readParameters, nameof(readParameters));

            // Stores the caller's instance as is, with no copy. Later changes the caller makes to
            // that object show through this instance and affect its equality and hash code. The
            // copy constructor below makes a copy instead.
            _readParameters = readParameters;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAReadArguments"/> class
        /// from a <see cref="UAReadArguments"/> instance.
        /// </summary>
        /// <param name="readArguments">The <see cref="UAReadArguments"/> instance used as prototype.</param>
        [Throws(typeof(ArgumentNullException))]
        public UAReadArguments([NotNull] UAReadArguments readArguments)
            : base(Always.PassThroughNonNull(readArguments, nameof(readArguments)))
        {
            // Copies the parameters so the clone and the prototype never share one mutable
            // UAReadParameters. Clone and DeepClone depend on this to give an independent copy.
            _readParameters = new UAReadParameters(readArguments.ReadParameters);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAReadArguments"/> class
        /// with specified endpoint and node descriptors.
        /// </summary>
        /// <param name="endpointDescriptor">
        /// The value for the <see cref="UAAttributeArguments.EndpointDescriptor"/> property.
        /// </param>
        /// <param name="nodeDescriptor">
        /// The value for the <see cref="UAAttributeArguments.NodeDescriptor"/> property.
        /// </param>
        /// <remarks>
        /// The <see cref="UAAttributeArguments.AttributeId"/> property is initialized with <see cref="UAAttributeId.Value"/>.
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        public UAReadArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor)
            : this(Always.PassThroughNonNull(endpointDescriptor, nameof(endpointDescriptor)), Always.PassThroughNonNull(nodeDescriptor, nameof(nodeDescriptor)), UAAttributeId.Value)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAReadArguments"/> class
        /// with specified endpoint and node descriptors, and the attribute id.
        /// </summary>
        /// <param name="endpointDescriptor">
        /// The value for the <see cref="UAAttributeArguments.EndpointDescriptor"/> property.
        /// </param>
        /// <param name="nodeDescriptor">
        /// The value for the <see cref="UAAttributeArguments.NodeDescriptor"/> property.
        /// </param>
        /// <param name="attributeId">
        /// The value for the <see cref="UAAttributeArguments.AttributeId"/> property.
        /// </param>
        /// <exception cref="System.ComponentModel.InvalidEnumArgumentException">
        /// <b>attributeId</b> is not valid.
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidEnumArgumentException))]
        public UAReadArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, UAAttributeId attributeId)
            : this(Always.PassThroughNonNull(endpointDescriptor, nameof(endpointDescriptor)), Always.PassThroughNonNull(nodeDescriptor, nameof(nodeDescriptor)), attributeId, UAReadParameters.Default)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAReadArguments"/> class
        /// with specified endpoint and node descriptors, the attribute id, and the index range list.
        /// </summary>
        /// <param name="endpointDescriptor">
        /// The value for the <see cref="UAAttributeArguments.EndpointDescriptor"/> property.
        /// </param>
        /// <param name="nodeDescriptor">
        /// The value for the <see cref="UAAttributeArguments.NodeDescriptor"/> property.
        /// </param>
        /// <param name="attributeId">
        /// The value for the <see cref="UAAttributeArguments.AttributeId"/> property.
        /// </param>
        /// <param name="indexRangeList">
        /// The value for the <see cref="UAAttributeArguments.IndexRangeList"/> property.
        /// </param>
        /// <exception cref="System.ComponentModel.InvalidEnumArgumentException">
        /// <b>attributeId</b> is not valid.
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidEnumArgumentException))]
        public UAReadArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, UAAttributeId attributeId, [NotNull, ItemNotNull] UAIndexRangeList indexRangeList)
            : this(Always.PassThroughNonNull(endpointDescriptor, nameof(endpointDescriptor)), Always.PassThroughNonNull(nodeDescriptor, nameof(nodeDescriptor)), attributeId, Always.PassThroughAllNonNull(indexRangeList, nameof(indexRangeList)), UAReadParameters.Default)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAReadArguments"/> class
        /// with specified endpoint and node descriptors, and the index range list.
        /// </summary>
        /// <param name="endpointDescriptor">
        /// The value for the <see cref="UAAttributeArguments.EndpointDescriptor"/> property.
        /// </param>
        /// <param name="nodeDescriptor">
        /// The value for the <see cref="UAAttributeArguments.NodeDescriptor"/> property.
        /// </param>
        /// <param name="indexRangeList">
        /// The value for the <see cref="UAAttributeArguments.IndexRangeList"/> property.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        public UAReadArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, [NotNull, ItemNotNull] UAIndexRangeList indexRangeList)
            : this(Always.PassThroughNonNull(endpointDescriptor, nameof(endpointDescriptor)), Always.PassThroughNonNull(nodeDescriptor, nameof(nodeDescriptor)), UAAttributeId.Value, Always.PassThroughAllNonNull(indexRangeList, nameof(indexRangeList)), UAReadParameters.Default)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAReadArguments"/> class
        /// with specified endpoint and node descriptors, the attribute id, and the attribute read parameters.
        /// </summary>
        /// <param name="endpointDescriptor">
        /// The value for the <see cref="UAAttributeArguments.EndpointDescriptor"/> property.
        /// </param>
        /// <param name="nodeDescriptor">
        /// The value for the <see cref="UAAttributeArguments.NodeDescriptor"/> property.
        /// </param>
        /// <param name="attributeId">
        /// The value for the <see cref="UAAttributeArguments.AttributeId"/> property.
        /// </param>
        /// <param name="readParameters">
        /// The value for the <see cref="ReadParameters"/> property.
        /// </param>
        /// <exception cref="System.ComponentModel.InvalidEnumArgumentException">
        /// <b>attributeId</b> is not valid.
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidEnumArgumentException))]
        public UAReadArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, UAAttributeId attributeId, [NotNull] UAReadParameters readParameters)
            : this(Always.PassThroughNonNull(endpointDescriptor, nameof(endpointDescriptor)), Always.PassThroughNonNull(nodeDescriptor, nameof(nodeDescriptor)), attributeId, UAIndexRangeList.Empty, Always.PassThroughNonNull(readParameters, nameof(readParameters)))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAReadArguments"/> class
        /// with specified endpoint and node descriptors, the attribute id, the index range list, and the attribute read parameters.
        /// </summary>
        /// <param name="endpointDescriptor">
        /// The value for the <see cref="UAAttributeArguments.EndpointDescriptor"/> property.
        /// </param>
        /// <param name="nodeDescriptor">
        /// The value for the <see cref="UAAttributeArguments.NodeDescriptor"/> property.
        /// </param>
        /// <param name="attributeId">
        /// The value for the <see cref="UAAttributeArguments.AttributeId"/> property.
        /// </param>
        /// <param name="indexRangeList">
        /// The value for the <see cref="UAAttributeArguments.IndexRangeList"/> property.
        /// </param>
        /// <param name="readParameters">
        /// The value for the <see cref="ReadParameters"/> property.
        /// </param>
        /// <exception cref="System.ComponentModel.InvalidEnumArgumentException">
        /// <b>attributeId</b> is not valid.
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidEnumArgumentException))]
        public UAReadArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, UAAttributeId attributeId, [NotNull, ItemNotNull] UAIndexRangeList indexRangeList, [NotNull] UAReadParameters readParameters)
            : base(Always.PassThroughNonNull(endpointDescriptor, nameof(endpointDescriptor)), Always.PassThroughNonNull(nodeDescriptor, nameof(nodeDescriptor)), attributeId, Always.PassThroughAllNonNull(indexRangeList, nameof(indexRangeList)))
        {
            Always.RequiresNotNull(readParameters, nameof(readParameters));

            // Like the other constructors that take a UAReadParameters, this keeps the caller's
            // reference without copying. The null check here repeats the PassThroughNonNull
            // applied by the chaining constructors. It is still needed for direct calls to this
            // overload.
            _readParameters = readParameters;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAReadArguments"/> class
        /// with specified endpoint and node descriptors, and the attribute read parameters.
        /// </summary>
        /// <param name="endpointDescriptor">
        /// The value for the <see cref="UAAttributeArguments.EndpointDescriptor"/> property.
        /// </param>
        /// <param name="nodeDescriptor">
        /// The value for the <see cref="UAAttributeArguments.NodeDescriptor"/> property.
        /// </param>
        /// <param name="readParameters">
        /// The value for the <see cref="ReadParameters"/> property.
        /// </param>
        /// <remarks>
        /// The <see cref="UAAttributeArguments.AttributeId"/> property is initialized with <see cref="UAAttributeId.Value"/>.
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        public UAReadArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, [NotNull] UAReadParameters readParameters)
            : this(Always.PassThroughNonNull(endpointDescriptor, nameof(endpointDescriptor)), Always.PassThroughNonNull(nodeDescriptor, nameof(nodeDescriptor)), UAAttributeId.Value, Always.PassThroughNonNull(readParameters, nameof(readParameters)))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAReadArguments"/> class
        /// from a <see cref="UAModelNodeDescriptor"/> instance.
        /// </summary>
        /// <param name="modelNodeDescriptor">
        /// The <see cref="UAModelNodeDescriptor"/> instance where EndpointDescriptor and NodeDescriptor properties
        /// are used to populate this instance's properties for the same name.
        /// </param>
        /// <remarks>The <see cref="UAAttributeArguments.AttributeId"/> property is initialized with <see cref="UAAttributeId.Value"/>.</remarks>
        [ThrowsNothing]
        public UAReadArguments([NotNull] UAModelNodeDescriptor modelNodeDescriptor)
            : this(Always.PassThroughNonNull(modelNodeDescriptor, nameof(modelNodeDescriptor)), UAAttributeId.Value)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAReadArguments"/> class
        /// from a <see cref="UAModelNodeDescriptor"/> instance and an <see cref="UAAttributeId"/> value.
        /// </summary>
        /// <param name="modelNodeDescriptor">
        /// The <see cref="UAModelNodeDescriptor"/> instance where EndpointDescriptor and NodeDescriptor properties
        /// are used to populate this instance's properties for the same name.
        /// </param>
        /// <param name="attributeId">
        /// The value for the <see cref="UAAttributeArguments.AttributeId"/> property.
        /// </param>
        [ThrowsNothing]
        public UAReadArguments([NotNull] UAModelNodeDescriptor modelNodeDescriptor, UAAttributeId attributeId)
            : this(Always.PassThroughNonNull(modelNodeDescriptor, nameof(modelNodeDescriptor)).EndpointDescriptor, Always.PassThroughNonNull(modelNodeDescriptor, nameof(modelNodeDescriptor)).NodeDescriptor, attributeId)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAReadArguments"/> class
        /// from a <see cref="UANodeArguments"/> instance.
        /// </summary>
        /// <param name="nodeArguments">The <see cref="UANodeArguments"/> instance used as value of <see cref="UAAttributeArguments.NodeArguments"/> property.</param>
        /// <remarks>
        /// The <see cref="UAAttributeArguments.AttributeId"/> property is initialized with <see cref="UAAttributeId.Value"/>.
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        public UAReadArguments([NotNull] UANodeArguments nodeArguments)
            : base(Always.PassThroughNonNull(nodeArguments, nameof(nodeArguments)))
        {
            // The node arguments give the endpoint and node. The read parameters start at their
            // default.
            Construct();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAReadArguments"/> class
        /// with a node arguments instance, and an attribute id.
        /// </summary>
        /// <param name="nodeArguments">The <see cref="UANodeArguments"/> instance used as value of <see cref="UAAttributeArguments.NodeArguments"/> property.</param>
        /// <param name="attributeId">The value for the <see cref="UAAttributeArguments.AttributeId"/> property.</param>
        /// <exception cref="System.ComponentModel.InvalidEnumArgumentException">
        /// <b>attributeId</b> is not valid.
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidEnumArgumentException))]
        public UAReadArguments([NotNull] UANodeArguments nodeArguments, UAAttributeId attributeId)
            : base(Always.PassThroughNonNull(nodeArguments, nameof(nodeArguments)), attributeId)
        {
            // Same as above, but with the given attribute id. An invalid id throws in the base
            // before Construct runs.
            Construct();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAReadArguments"/> class
        /// with specified node arguments instance, and the attribute read parameters.
        /// </summary>
        /// <param name="nodeArguments">The <see cref="UANodeArguments"/> instance used as value of <see cref="UAAttributeArguments.NodeArguments"/> property.</param>
        /// <param name="readParameters">
        /// The value for the <see cref="ReadParameters"/> property.
        /// </param>
        /// <remarks>
        /// The <see cref="UAAttributeArguments.AttributeId"/> property is initialized with <see cref="UAAttributeId.Value"/>.
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        public UAReadArguments([NotNull] UANodeArguments nodeArguments, [NotNull] UAReadParameters readParameters)
            : this(Always.PassThroughNonNull(nodeArguments, nameof(nodeArguments)))
        {
            Always.RequiresNotNull(readParameters, nameof(readParameters));

            // The chained constructor has already run Construct and set the default parameters.
            // This line replaces them with the caller's instance, without copying it.
            _readParameters = readParameters;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAReadArguments"/> class
        /// using serialized data.
        /// </summary>
        /// <param name="info">The object that holds the serialized object data.</param>
        /// <param name="context">The contextual information about the source or destination.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        private UAReadArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // The key must match the one written in GetObjectData, which is the property name.
            // Renaming ReadParameters would break streams that were saved earlier.
            // GetObjectNotNull keeps the field non-null after deserialization.
            _readParameters = info.GetObjectNotNull<UAReadParameters>(nameof(ReadParameters));
        }

        /// <summary>
        /// Gets or sets the <see cref="UAReadParameters"/> to use for the read operation.
        /// </summary>
        [DisplayName("Read Parameters")]
        [Description("Contains parameters for OPC-UA read operations, such as the maximum age of the value.")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ValidValues("BriviNex.EasyOpcFactory.UA.UAReadParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(UAReadParameters))]
        public UAReadParameters ReadParameters
        {
            // Has no side effects, so it can be called freely from Equals, GetHashCode and the
            // serialization code.
            [Pure]
            [ThrowsNothing]
            get
            {
                return _readParameters;
            }
            // Null is rejected, which keeps the non-null rule that the rest of the class depends
            // on.
            [Throws(typeof(ArgumentNullException))]
            set
            {
                // XML reading and ResetReadParameters also go through this setter, so the null
                // check applies to them as well.
                Always.RequiresNotNull(value, nameof(value));

                _readParameters = value;
            }
        }

        /// <summary>
        /// Determines whether the specified Object is equal to the current instance.
        /// </summary>
        /// <param name="obj">The instance to compare with the current instance.</param>
        /// <returns>
        /// true if <b>obj</b> and the current instance are the same type and represent the same value; otherwise, false.
        /// </returns>
        [ThrowsNothing]
        public override bool Equals(object obj)
        {
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // The exact runtime type must match. A plain UAAttributeArguments with equal base
            // fields is therefore never equal to this instance, which keeps Equals symmetric. The
            // cast is safe only after the type check.
            return GetType() == obj.GetType() && this.Equals((UAReadArguments) obj);
        }

        /// <summary>
        /// Determines whether this instance and another specified instance have the same value.
        /// </summary>
        /// <param name="other">The instance to compare to this instance.</param>
        /// <returns>
        /// true if <b>other</b> and this instance has the same value; otherwise, false.
        /// </returns>
        [ThrowsNothing]
        public bool Equals([CanBeNull] UAReadArguments other)
        {
            if (other is null)
                return false;

            // Base fields are compared first, and the parameters only when they match.
            // ReadParameters is never null, because every constructor and the setter reject null,
            // so calling Equals on it cannot throw.
            return
                base.Equals(other)
                && ReadParameters.Equals(other.ReadParameters);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>A 32-bit signed integer that is the hash code for this instance.</returns>
        [ThrowsNothing]
        public override int GetHashCode()
        {
            // Overflow in the multiplication is allowed to wrap instead of throwing when checked
            // arithmetic is on.
            unchecked
            {
                // Multiplying by the odd constant 397 spreads the base hash before XOR. Without
                // it, equal base and parameter hashes would cancel to zero. For example, base hash
                // 2 and parameter hash 5 give (2 * 397) ^ 5 = 794 ^ 5 = 799. Any field that Equals
                // compares must also feed this value.
                return (base.GetHashCode() * 397) ^ ReadParameters.GetHashCode();
            }
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        [ThrowsNothing]
        public override object Clone()
        {
            // Clone always returns a new object, never this instance.
            return DeepClone();
        }

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> instance with the data needed to serialize the current
        /// <see cref="UAReadArguments"/> instance.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> instance to populate with data.</param>
        /// <param name="context">The destination context for this serialization.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Checked before the base call, so a null info raises ArgumentNullException from here.
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);

            // Written under the same name that the deserialization constructor reads. Base data is
            // written first, so base and derived entries share one SerializationInfo without
            // clashing.
            info.AddValue(nameof(ReadParameters), ReadParameters);
        }

        /// <summary>
        /// Gets the data contract namespace used for XML serialization.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            // The namespace comes from this type's data contract. Reading and writing use the same
            // value, so the XML element names resolve the same way in both directions.
            [ThrowsNothing]
            get { return ObjectUtilities.DataContractStaticNamespace(this); }
        }

        [NotNull]
        [ThrowsNothing]
        private UAReadArguments DeepClone()
        {
            // The copy constructor copies the read parameters, so the result does not share them
            // with this instance.
            return new UAReadArguments(this);
        }

        /// <summary>
        /// Gets the string presentation of the object for use in debugging.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAReadArguments.DisplayString
        {
            // Defined by the COM interface, so it is reachable only through that interface. It
            // returns the same text as ToString.
            [ThrowsNothing]
            get { return this.ToString(); }
        }

        /// <summary>
        /// Class-specific method to set states of owned objects.
        /// </summary>
        [ThrowsNothing]
        void _UAReadArguments.SetState(object state)
        {
            // Explicit implementations expose base members through the COM interface without
            // adding them to the public surface of the class.
            base.SetState(state);
        }

        /// <summary>
        /// Gets a <see cref="Type"/> instance.
        /// </summary>
        /// <returns>A <see cref="Type"/> instance.</returns>
        Type _UAReadArguments.GetType()
        {
            // Calls the base GetType, which returns the runtime type of this instance. The
            // interface member hides object.GetType only for COM callers.
            return base.GetType();
        }

        /// <summary>
        /// Deserializes properties from XML.
        /// </summary>
        /// <param name="reader">The <see cref="XmlReader"/> instance to read from.</param>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(XmlException))]
        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);

            // Runs after the base element, matching the order in WriteXmlElement. XML elements are
            // read in sequence, so changing the order on one side only breaks round trips. When
            // the element is absent, the default parameters are used, so the property never
            // becomes null.
            ReadParameters = reader.DeserializeWithDefault<UAReadParameters>(nameof(ReadParameters), XmlNs, DefaultReadParameters);
        }

        /// <summary>
        /// Serializes the properties to XML.
        /// </summary>
        /// <param name="writer">The <see cref="XmlWriter"/> instance to write to.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);

            // Must stay after the base write so that ReadXmlElement reads the elements in the same
            // sequence. The default is passed along with the value so the writer can handle a
            // default-valued property.
            writer.SerializeWithDefault(nameof(ReadParameters), XmlNs, ReadParameters, DefaultReadParameters);
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        [ThrowsNothing]
        private void Construct()
        {
            // Sets the field through the setter, so the default is stored under the same null
            // check as any other value.
            ResetReadParameters();
        }

        /// <summary>
        /// Checks the object invariant.
        /// </summary>
        [ThrowsNothing]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Resets the <see cref="ReadParameters"/> property to its default value.
        /// </summary>
        [ThrowsNothing]
        private void ResetReadParameters()
        {
            // Goes through the setter. The default is never null, so the check in the setter
            // always passes here.
            ReadParameters = DefaultReadParameters;
        }

        /// <summary>
        /// Determines whether the <see cref="ReadParameters"/> property should be persisted.
        /// </summary>
        /// <returns>
        /// <b>true</b> if the value of the <see cref="ReadParameters"/> property is different from its default value;
        /// otherwise, <b>false</b>.
        /// </returns>
        [ThrowsNothing]
        private bool ShouldSerializeReadParameters()
        {
            // Compares against a newly built default rather than a shared one. The result
            // therefore depends on how the comparison treats two separate default instances. It
            // pairs with ResetReadParameters, which the designer uses to restore the value this
            // method tests for.
            return ReadParameters != DefaultReadParameters;
        }

        /// <summary>
        /// Never null after construction or deserialization. Every write goes through a null check
        /// or receives a value that has already been checked.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull] private UAReadParameters _readParameters;
    }
}

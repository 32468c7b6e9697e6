using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Contracts;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// Represents input arguments of "UaWrite" operations (write node attribute(s)).
    /// </summary>
    [Serializable, Designable]
    public class UAWriteValueArguments : UAWriteArgumentsBase
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteValueArguments()
        {
        }

        /// <summary>
        /// Constructor (<see cref="OperationArguments"/> overload).
        /// </summary>
        /// <param name="operationArguments"><see cref="OperationArguments"/> to use as initial values.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteValueArguments([NotNull] OperationArguments operationArguments)
            : base(operationArguments)
        {
            // The null check runs only after base(operationArguments) has already received the
            // argument, so the base constructor sees a null before this contract does.
            ContractUtils.RequiresNotNull(operationArguments, nameof(operationArguments));
        }

        /// <summary>
        /// Constructor (<see cref="UANodeArguments.NodeId"/> overload).
        /// </summary>
        /// <param name="attributeArguments"><see cref="UAAttributeArguments"/> to use as initial values.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteValueArguments([NotNull] UAAttributeArguments attributeArguments)
            : base(attributeArguments)
        {
            // Runs after base(attributeArguments), so the base constructor sees the argument
            // before it is checked here.
            ContractUtils.RequiresNotNull(attributeArguments, nameof(attributeArguments));
        }

        /// <summary>
        /// Constructor (<see cref="UANodeArguments.NodeId"/> overload).
        /// </summary>
        /// <param name="attributeArguments"><see cref="UAAttributeArguments"/> to use as initial values.</param>
        /// <param name="value">Value to write.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteValueArguments([NotNull] UAAttributeArguments attributeArguments, [CanBeNull] object value)
            : base(attributeArguments)
        {
            ContractUtils.RequiresNotNull(attributeArguments, nameof(attributeArguments));
            // Set after the base constructor has run, so the base constructor never sees the value
            // to write.
            Value = value;
        }

        /// <summary>
        /// Constructor (<see cref="UANodeArguments.NodeId"/> overload).
        /// </summary>
        /// <param name="attributeArguments"><see cref="UAAttributeArguments"/> to use as initial values.</param>
        /// <param name="value">Value to write.</param>
        /// <param name="valueType">Runtime type of the written value.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteValueArguments([NotNull] UAAttributeArguments attributeArguments, [CanBeNull] object value, [CanBeNull] Type valueType)
            : base(attributeArguments, valueType)
        {
            // Runs after base(attributeArguments, valueType); a null valueType is allowed and goes
            // to the base unchecked.
            ContractUtils.RequiresNotNull(attributeArguments, nameof(attributeArguments));
            Value = value;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="endpointDescriptor"><see cref="UAEndpointDescriptor"/> to use.</param>
        /// <param name="nodeDescriptor"><see cref="UANodeDescriptor"/> to use.</param>
        public UAWriteValueArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor)
            : base(endpointDescriptor, nodeDescriptor)
        {
            // Both descriptors reach the base constructor before these checks run. This overload
            // leaves Value null.
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="endpointDescriptor"><see cref="UAEndpointDescriptor"/> to use.</param>
        /// <param name="nodeDescriptor"><see cref="UANodeDescriptor"/> to use.</param>
        /// <param name="value">Value to write.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteValueArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, [CanBeNull] object value)
            : base(endpointDescriptor, nodeDescriptor)
        {
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            Value = value;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="endpointDescriptor"><see cref="UAEndpointDescriptor"/> to use.</param>
        /// <param name="nodeDescriptor"><see cref="UANodeDescriptor"/> to use.</param>
        /// <param name="value">Value to write.</param>
        /// <param name="valueType">Runtime type of the written value.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteValueArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, [CanBeNull] object value, [CanBeNull] Type valueType)
            : base(endpointDescriptor, nodeDescriptor, valueType)
        {
            // A null valueType is allowed; only the two descriptors are required.
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            Value = value;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="endpointDescriptor"><see cref="UAEndpointDescriptor"/> to use.</param>
        /// <param name="nodeDescriptor"><see cref="UANodeDescriptor"/> to use.</param>
        /// <param name="value">Value to write.</param>
        /// <param name="valueTypeCode">Runtime type of the written value.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteValueArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, [CanBeNull] object value, TypeCode valueTypeCode)
            : base(endpointDescriptor, nodeDescriptor, valueTypeCode)
        {
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            Value = value;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="endpointDescriptor"><see cref="UAEndpointDescriptor"/> to use.</param>
        /// <param name="nodeDescriptor"><see cref="UANodeDescriptor"/> to use.</param>
        /// <param name="value">Value to write.</param>
        /// <param name="attributeId">OPC Unified Architecture attribute identifier.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteValueArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, [CanBeNull] object value, UAAttributeId attributeId)
            : base(endpointDescriptor, nodeDescriptor, attributeId)
        {
            // attributeId is a value type, so only the descriptors need a null check.
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            Value = value;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="endpointDescriptor"><see cref="UAEndpointDescriptor"/> to use.</param>
        /// <param name="nodeDescriptor"><see cref="UANodeDescriptor"/> to use.</param>
        /// <param name="value">Value to write.</param>
        /// <param name="indexRangeList">Index range list.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public UAWriteValueArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, [CanBeNull] object value, [NotNull] UAIndexRangeList indexRangeList)
            : base(endpointDescriptor, nodeDescriptor, indexRangeList)
        {
            // Unlike valueType in other overloads, the index range list must be non-null.
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.RequiresNotNull(indexRangeList, nameof(indexRangeList));
            Value = value;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="nodeArguments"><see cref="UANodeArguments"/> to use.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteValueArguments([NotNull] UANodeArguments nodeArguments)
            : base(nodeArguments)
        {
            // Value stays null for this overload.
            ContractUtils.RequiresNotNull(nodeArguments, nameof(nodeArguments));
        }

        /// <summary>
        /// Constructor (<see cref="UANodeArguments.NodeId"/> overload).
        /// </summary>
        /// <param name="nodeArguments"><see cref="UANodeArguments"/> to use as initial values.</param>
        /// <param name="value">Value to write.</param>
        /// <param name="valueType">Runtime type of the written value.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteValueArguments([NotNull] UANodeArguments nodeArguments, [CanBeNull] object value, [CanBeNull] Type valueType)
            : base(nodeArguments, valueType)
        {
            ContractUtils.RequiresNotNull(nodeArguments, nameof(nodeArguments));
            Value = value;
        }

        /// <summary>
        /// Convenience constructor.
        /// </summary>
        /// <param name="writeValueArguments">UAWriteValueArguments to use.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public UAWriteValueArguments([NotNull] UAWriteValueArguments writeValueArguments)
            : base(writeValueArguments)
        {
            // The base copies its own members; Value is declared here, so it is copied here.
            ContractUtils.RequiresNotNull(writeValueArguments, nameof(writeValueArguments));
            Value = writeValueArguments.Value;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="endpointDescriptor"><see cref="UAEndpointDescriptor"/> to use.</param>
        /// <param name="nodeDescriptor"><see cref="UANodeDescriptor"/> to use.</param>
        /// <param name="value">Value to write.</param>
        /// <param name="indexRangeList">Index range list.</param>
        /// <param name="valueType">Runtime type of the written value.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public UAWriteValueArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, [CanBeNull] object value, [NotNull] UAIndexRangeList indexRangeList, [CanBeNull] Type valueType)
            : base(endpointDescriptor, nodeDescriptor, indexRangeList, valueType)
        {
            // Same rules as the index-range overload; valueType alone may be null.
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.RequiresNotNull(indexRangeList, nameof(indexRangeList));
            Value = value;
        }

        /// <summary>
        /// Constructor (<see cref="UANodeArguments.NodeId"/> overload).
        /// </summary>
        /// <param name="nodeArguments"><see cref="UANodeArguments"/> to use as initial values.</param>
        /// <param name="value">Value to write.</param>
        /// <param name="attributeId">OPC Unified Architecture attribute identifier.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteValueArguments([NotNull] UANodeArguments nodeArguments, [CanBeNull] object value, UAAttributeId attributeId)
            : base(nodeArguments, attributeId)
        {
            // Value is set only after base(nodeArguments, attributeId) has run.
            ContractUtils.RequiresNotNull(nodeArguments, nameof(nodeArguments));
            Value = value;
        }

        //// ==========================================================================================

        /// <summary>
        /// Value to write.
        /// </summary>
        [CanBeNull]
        public object Value { get; set; }

        //// ==========================================================================================

        /// <summary>
        /// Equality operator.
        /// </summary>
        public static bool operator ==([CanBeNull] UAWriteValueArguments left, [CanBeNull] UAWriteValueArguments right)
        {
            // The static object.Equals returns true when both operands are null and false when
            // only one is. Otherwise it calls the virtual Equals(object) below, so the operators
            // and Equals always agree.
            return Equals(left, right);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        public static bool operator !=([CanBeNull] UAWriteValueArguments left, [CanBeNull] UAWriteValueArguments right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Determines whether this instance is equal to another object.
        /// </summary>
        /// <param name="obj">The other object.</param>
        /// <returns>
        /// 	<c>true</c> if the instances are equal; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Equals is never true for null, so the cast below cannot receive null.
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            // Same-reference check; the field comparison below is skipped.
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // An exact type match is required, so a derived instance never equals a base instance
            // even when all fields match. This keeps Equals symmetric across the hierarchy.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            // The cast cannot fail, because the type check above proved obj has this exact runtime
            // type.
            return Equals((UAWriteValueArguments)obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // Mixes the base hash with the Value hash, using 0 for a null Value. For example, a
            // base hash of 1 with a null Value gives 1*397 ^ 0 = 397. The multiplication wraps on
            // overflow in the default unchecked context. Value is settable, so changing it after
            // the instance is used as a dictionary or set key changes the hash and the instance
            // can no longer be found.
            return (base.GetHashCode()*397) ^ (Value != null ? Value.GetHashCode() : 0);
        }

        /// <summary>
        /// Determines whether this instance is equal to another instance of the same type.
        /// </summary>
        /// <param name="other">The object to compare.</param>
        /// <returns>
        /// 	<c>true</c> if the instances are equal; otherwise, <c>false</c>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] UAWriteValueArguments other)
        {
            // Only the Equals(object) override and callers inside the hierarchy reach this method;
            // Equals(object) has already excluded null.
            ContractUtils.RequiresNotNull(other, nameof(other));

            // Uses the static object.Equals, so two null Values count as equal. Otherwise
            // Value.Equals decides, which for arrays means reference equality, not
            // element-by-element comparison. Any field added here must also be added to
            // GetHashCode.
            return
                base.Equals(other) &&
                Equals(Value, other.Value);
        }
    }

    /// <summary>
    /// Contains output arguments of "UaWrite" operation as well as the processing result.
    /// </summary>
    [Serializable, TypeConverter(typeof(ExpandableObjectConverter))]
    public class UAWriteResult : OperationResult
    {
        /// <summary>
        /// Default constructor. Initializes the object with default values.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteResult()
        {
        }


        /// <summary>
        /// Constructor with operation state.
        /// </summary>
        /// <param name="state">Operation state.</param>
        public UAWriteResult([CanBeNull] object state)
            : base(state)
        {
        }

        /// <summary>
        /// Constructor with operation state, exception and error code.
        /// </summary>
        /// <param name="state">Operation state.</param>
        /// <param name="exception">Exception thrown during the processing.</param>
        /// <param name="errorCode">Error code.</param>
        public UAWriteResult([CanBeNull] object state, [CanBeNull] Exception exception, int errorCode)
            : base(state, exception, errorCode)
        {
            // With an exception present, errorCode must not be positive.
            Contract.Requires((exception == null) || !(errorCode > 0));
            // Without an exception, errorCode must not be negative. Together with the line above:
            // a negative code always comes with an exception, a positive code never does, and zero
            // is allowed either way.
            Contract.Requires((exception != null) || !(errorCode < 0));
        }


        /// <summary>
        /// Constructor for deserialization. Required for proper .NET Remoting support.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected UAWriteResult([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Runs after base(info, context) has already read from info.
            ContractUtils.RequiresNotNull(info, nameof(info));
            Clamped = info.GetBoolean(nameof(Clamped));
            CompletesAsynchronously = info.GetBoolean(nameof(CompletesAsynchronously));
        }


        /// <summary>
        /// Equality operator.
        /// </summary>
        public static bool operator ==([CanBeNull] UAWriteResult left, [CanBeNull] UAWriteResult right)
        {
            // Same null handling as the operators of UAWriteValueArguments: both null means equal,
            // then the virtual Equals(object) decides.
            return Equals(left, right);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        public static bool operator !=([CanBeNull] UAWriteResult left, [CanBeNull] UAWriteResult right)
        {
            return !Equals(left, right);
        }


        /// <summary>
        /// A flag determining whether the value written was accepted but was clamped.
        /// </summary>
        [Description("Determines whether the value written was accepted but was clamped.")]
        public bool Clamped { get; set; }


        /// <summary>
        /// A flag determining whether asynchronous operation is not done yet.
        /// </summary>
        [Description("Determines whether the processing will complete asynchronously.")]
        public bool CompletesAsynchronously { get; set; }


        /// <summary>
        /// Serializes the object to a <see cref="SerializationInfo"/>.
        /// </summary>
        /// <param name="info">Serialization info to use.</param>
        /// <param name="context">Streaming context to use.</param>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [System.Security.Permissions.SecurityPermission(
            System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // The base writes its own entries first. The names added below must not clash with the
            // base's entry names, because SerializationInfo rejects a duplicate name.
            base.GetObjectData(info, context);

            // nameof ties each entry name to its property name, so renaming a property changes the
            // serialized key.
            info.AddValue(nameof(Clamped), Clamped);
            info.AddValue(nameof(CompletesAsynchronously), CompletesAsynchronously);
        }


        /// <summary>
        /// Determines whether this instance is equal to another object.
        /// </summary>
        /// <param name="obj">The other object.</param>
        /// <returns>
        /// 	<c>true</c> if the instances are equal; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Same pattern as UAWriteValueArguments.Equals(object): null is never equal, and only
            // an exact runtime type match is compared field by field.
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // A derived result type is never equal to a UAWriteResult, which keeps the comparison
            // symmetric.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((UAWriteResult)obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // Combines the same fields that Equals compares, so equal instances always hash the
            // same. For example, with a base hash of 0, Clamped = true (bool hash 1) and
            // CompletesAsynchronously = false: (0*397)^1 = 1, then (1*397)^0 = 397.
            int hashCode = base.GetHashCode();
            // Both flags are settable, so the hash changes if a flag is set after the instance has
            // been stored in a hashed collection.
            hashCode = (hashCode * 397) ^ Clamped.GetHashCode();
            hashCode = (hashCode * 397) ^ CompletesAsynchronously.GetHashCode();
            return hashCode;
        }

        /// <summary>
        /// Returns a string representation of this instance.
        /// </summary>
        [NotNull]
        public override string ToString()
        {
            // Suffixes are appended in a fixed order after the base text, for example "<base>;
            // Clamped; CompletesAsynchronously". When both flags are false, the result is exactly
            // the base text.
            string result = base.ToString();
            if (Clamped)
            {
                result += "; Clamped";
            }
            if (CompletesAsynchronously)
            {
                result += "; CompletesAsynchronously";
            }
            return result;
        }

        //// Equality members

        /// <summary>
        /// Implementation of equality for the <see cref="UAWriteResult"/> type.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] UAWriteResult other)
        {
            // Only Equals(object) and the hierarchy call this, and Equals(object) has already
            // excluded null.
            ContractUtils.RequiresNotNull(other, nameof(other));

            // The fields must match those hashed in GetHashCode; adding a field to one without the
            // other breaks hashing for equal instances.
            return
                base.Equals(other) &&
                Clamped == other.Clamped &&
                CompletesAsynchronously == other.CompletesAsynchronously;

        }
    }
}

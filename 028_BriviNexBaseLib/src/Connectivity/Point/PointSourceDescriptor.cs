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
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml;

namespace BriviNex.BaseLib.Connectivity.Point
{
    /// <summary>
    /// Point source descriptor.
    /// </summary>
    [Serializable]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [InheritTesters(false)]
    [Instances("BriviNex.BaseLibFactory.Connectivity.Point.PointSourceDescriptorInstances, BriviNex.BaseLibFactory, "
        + "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, "
        + "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, "
        + "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, "
        + "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, "
        + "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, "
        + "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    public sealed class PointSourceDescriptor : Info
    {
        /// <summary>
        /// Private field that backs the <see cref="SubscribeParameters"/> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private object _subscribeParameters;

        /// <summary>
        /// Private field that backs the <see cref="Point"/> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private object _point;

        /// <summary>
        /// Initializes a new instance of the <see cref="PointSourceDescriptor"/> class.
        /// </summary>
        public PointSourceDescriptor()
            : this(ObjectUtilities.Dummy, ObjectUtilities.Dummy)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PointSourceDescriptor"/> class.
        /// </summary>
        public PointSourceDescriptor([NotNull] object point, [CanBeNull] object subscribeParameters)
        {
            // Point must never be null; the setter and the invariant enforce the same rule, while
            // subscribe parameters may be null.
            ContractUtils.RequiresNotNull(point, "point");

            _point = point;
            _subscribeParameters = subscribeParameters;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PointSourceDescriptor"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public PointSourceDescriptor([NotNull] PointSourceDescriptor pointSourceDescriptor)
            : this(
                ObjectUtilities.Clone(pointSourceDescriptor.Point),
                pointSourceDescriptor.SubscribeParameters == null
                    ? null
                    : ObjectUtilities.Clone(pointSourceDescriptor.SubscribeParameters))
        {
            // This check runs after the chained constructor has already dereferenced the argument,
            // so a null argument fails there first.
            ContractUtils.RequiresNotNull(pointSourceDescriptor, "pointSourceDescriptor");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PointSourceDescriptor"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private PointSourceDescriptor([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");

            _point = info.GetValue("Point", typeof(object));
            _subscribeParameters = info.GetValue("Parameters", typeof(object));
        }

        /// <summary>
        /// Determines whether the specified <see cref="PointSourceDescriptor"/>
        /// has the same value as the present value.
        /// </summary>
        /// <param name="left"><see cref="PointSourceDescriptor"/> to compare.</param>
        /// <param name="right"><see cref="PointSourceDescriptor"/> to compare with.</param>
        /// <returns>
        /// <b>true</b> if both <see cref="PointSourceDescriptor"/> have the same value;
        /// otherwise, <b>false</b>.
        /// </returns>
        public static bool operator ==([CanBeNull] PointSourceDescriptor left, [CanBeNull] PointSourceDescriptor right)
        {
            // Same reference, including both null, counts as equal.
            if (ReferenceEquals(left, right))
                return true;
            // The object casts avoid recursing into this operator.
            if ((object)left == null || (object)right == null)
                return false;
            // Value comparison goes through Equals(object), which requires an exact type match.
            return left.Equals(right);
        }

        /// <summary>
        /// Determines whether the specified <see cref="PointSourceDescriptor"/>
        /// has a value different from the present value.
        /// </summary>
        /// <param name="left"><see cref="PointSourceDescriptor"/> to compare.</param>
        /// <param name="right"><see cref="PointSourceDescriptor"/> to compare with.</param>
        /// <returns>
        /// <b>true</b> if both <see cref="PointSourceDescriptor"/> do not have the same value;
        /// otherwise, <b>false</b>.
        /// </returns>
        public static bool operator !=([CanBeNull] PointSourceDescriptor left, [CanBeNull] PointSourceDescriptor right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Point object.
        /// </summary>
        [DataMember]
        [Description("The point object.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(testGet: true)]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        public object Point
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<object>();

                return _point;
            }
            set
            {
                // A null point is rejected here, which keeps the invariant holding after
                // construction.
                ContractUtils.RequiresNotNull(value, "value");

                _point = value;
            }
        }

        /// <summary>
        /// Parameters for the Subscribe operation.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [DataMember]
        [Description("The parameters for the operation.")]
        [CanBeNull]
        [PropertyBehavior(testGet: true)]
        public object SubscribeParameters
        {
            get { return _subscribeParameters; }
            set { _subscribeParameters = value; }
        }

        /// <summary>
        /// Creates a new <see cref="PointSourceDescriptor"/> object as a deep copy of this instance.
        /// </summary>
        /// <returns>
        /// <see cref="PointSourceDescriptor"/> object being a copy of this instance.
        /// </returns>
        [NotNull]
        public PointSourceDescriptor DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<PointSourceDescriptor>();

            // The copy constructor clones both the point and any non-null parameters, so the copy
            // shares no mutable members with the original.
            return new PointSourceDescriptor(this);
        }

        /// <summary>
        /// Determines whether the specified <c>object</c>
        /// has the same value as the present value.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // An exact runtime type match is required, although the class is sealed.
            if (obj.GetType() != GetType())
                return false;
            return Equals((PointSourceDescriptor) obj);
        }

        /// <summary>
        /// Returns the hash code value for this instance of the <see cref="PointSourceDescriptor"/> struct.
        /// </summary>
        /// <returns>
        /// Hash code value for this instance of the <see cref="PointSourceDescriptor"/> struct,
        /// suitable for use in hashing algorithms and data structures like hash table.
        /// </returns>
        public override int GetHashCode()
        {
            // The hash starts from the base value, then folds in each field with multiplier 397. A
            // null parameters value is skipped rather than hashed.
            int num = base.GetHashCode();
            if (_subscribeParameters != null) num = num * 397 ^ _subscribeParameters.GetHashCode();
            num = num * 397 ^ _point.GetHashCode();
            return num;
        }

        /// <summary>
        /// Creates a new object as a deep copy of this object.
        /// </summary>
        /// <returns>
        /// Copy of this object.
        /// </returns>
        public override object Clone()
        {
            return DeepClone();
        }

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");

            base.GetObjectData(info, context);

            // The serialized key for the parameters is "Parameters", while the XML element and
            // property are named SubscribeParameters. Renaming either key breaks round-tripping of
            // data already stored.
            info.AddValue("Point", Point);
            info.AddValue("Parameters", SubscribeParameters);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);

            // Point is assigned through the setter, so a null value read from XML is rejected.
            Point = reader.DynamicDeserializeNotNull<object>("Point", XmlNs);
            SubscribeParameters = reader.DynamicDeserialize<object>("SubscribeParameters", XmlNs);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);

            // The write order of the two elements matches the read order in ReadXmlElement.
            writer.DynamicSerializeNotNull("Point", XmlNs, Point);
            writer.DynamicSerialize("SubscribeParameters", XmlNs, SubscribeParameters);
        }

        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                return PointXmlConstants.XmlNsDevice;
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        private bool Equals([NotNull] PointSourceDescriptor other)
        {
            ContractUtils.RequiresNotNull(other, "other");

            // Equality compares only these two fields by value and ignores base state, while
            // GetHashCode includes the base hash.
            return OMX.ValueEquals(_subscribeParameters, other._subscribeParameters)
                && OMX.ValueEquals(_point, other._point);
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // ReSharper disable InvocationIsSkipped
            Contract.Invariant(_point != null);
            // ReSharper restore InvocationIsSkipped
        }
    }
}

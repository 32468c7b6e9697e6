using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.OperationModel.ComTypes;

namespace BriviNex.EasyOpc.DataAccess.OperationModel
{
    /// <summary>
    /// Holds result of a Browse operation, i.e. the node elements obtained by browsing a node in OPC-DA Server's address space.
    /// </summary>
    [Serializable]
    [CLSCompliant(true)]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(_DANodeElementCollectionResult))]
    [System.Runtime.InteropServices.Guid("68EACD57-F815-4C99-A22E-A5399F83F37E")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Designable]
    [Description("Holds result of a Browse operation, i.e. the node elements obtained by browsing a node in OPC-DA Server's address space.")]
    [DisplayName("OPC-DA Node Element Collection Result")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class DANodeElementCollectionResult
        : ValueResult<DANodeElementCollection>, _DANodeElementCollectionResult
    {
        /// <summary>
        /// Constructor. Initializes a new instance of the object.
        /// </summary>
        public DANodeElementCollectionResult()
        {
        }

        /// <summary>
        /// Constructor. Initializes a new instance of the object with successful result value.
        /// </summary>
        /// <param name="state">Arbitrary object used to uniquely identify the operation, or <c>null</c>.</param>
        /// <param name="value">Value of the result, i.e. node element collection (array) holding the result of the Browse operation, or <c>null</c>.</param>
        public DANodeElementCollectionResult([CanBeNull] object state,
            [CanBeNull, ElementsNotNull] DANodeElementCollection value)
            : base(state,
                Always.PassThroughNullOrAllNonNull(value, nameof(value)))
        {
        }

        /// <summary>
        /// Constructor. Initializes a new instance of the object with result that is a failure with specifed Exception.
        /// </summary>
        /// <param name="state">Arbitrary object used to uniquely identify the operation, or <c>null</c>.</param>
        /// <param name="exception">Exception that caused the failure.</param>
        public DANodeElementCollectionResult([CanBeNull] object state, [NotNull] Exception exception)
            : base(state, Always.PassThroughNonNull(exception, nameof(exception)))
        {
        }

        /// <summary>
        /// Constructor. Initializes a new instance of the object with Exception and default value.
        /// </summary>
        /// <param name="state">Arbitrary object used to uniquely identify the operation, or <c>null</c>.</param>
        /// <param name="exception">Exception that caused the failure, or <c>null</c>.</param>
        /// <param name="value">Default value of the result, or <c>null</c>.</param>
        public DANodeElementCollectionResult([CanBeNull] object state, [CanBeNull] Exception exception,
            [CanBeNull] object value)
            : base(state, exception, value)
        {
        }

        /// <summary>
        /// Copy constructor. Initializes a new instance of the object by deep cloning a given object.
        /// </summary>
        /// <param name="nodeElementCollectionResult">The node element collection result object to deep clone.</param>
        public DANodeElementCollectionResult([NotNull] DANodeElementCollectionResult nodeElementCollectionResult)
            : base(Always.PassThroughNonNull(nodeElementCollectionResult, nameof(nodeElementCollectionResult)))
        {
        }

        /// <summary>
        /// Factory method.
        /// </summary>
        [NotNull]
        internal static DANodeElementCollectionResult Create([CanBeNull] Exception exception,
            [CanBeNull, ElementsNotNull] DANodeElementCollection nodeElementCollection, [CanBeNull] object state = null)
        {
            // The exception wins over the collection: when both are passed, the collection is
            // dropped and the result is a failure. Callers that want a success result must pass a
            // null exception.
            if (exception != null)
            {
                // In this overload the exception must be non-null, which the check above
                // guarantees.
                return new DANodeElementCollectionResult(state, exception);
            }

            // A null collection is allowed here and produces a success result with a null value.
            return new DANodeElementCollectionResult(state, nodeElementCollection);
        }

        /// <summary>
        /// Serialization constructor.
        /// </summary>
        private DANodeElementCollectionResult([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
        }

        /// <summary>
        /// Equality operator. Tests for equality of the values of this object and another.
        /// </summary>
        /// <param name="left">Object appearing on the left-hand side of the operator.</param>
        /// <param name="right">Object appearing on the right-hand side of the operator.</param>
        /// <returns><tt>true</tt> if the objects are equal, <tt>false</tt> otherwise.</returns>
        public static bool operator ==([CanBeNull] DANodeElementCollectionResult left,
            [CanBeNull] DANodeElementCollectionResult right)
        {
            // The static object.Equals returns true for two nulls and false when only one side is
            // null. Otherwise it calls the overridden Equals(object) below. It does not call this
            // operator, so there is no recursion.
            return Equals(left, right);
        }

        /// <summary>
        /// Inequality operator. Tests for inequality of the values of this object and another.
        /// </summary>
        /// <param name="left">Object appearing on the left-hand side of the operator.</param>
        /// <param name="right">Object appearing on the right-hand side of the operator.</param>
        /// <returns><tt>true</tt> if the objects are not equal, <tt>false</tt> otherwise.</returns>
        public static bool operator !=([CanBeNull] DANodeElementCollectionResult left,
            [CanBeNull] DANodeElementCollectionResult right)
        {
            // This is the exact negation of ==, so the two operators can never disagree.
            return !Equals(left, right);
        }

        /// <summary>
        /// Gets or sets a value that is a successful result of the operation.
        /// </summary>
        /// <value>
        /// Result value. <c>null</c> in case of failure.
        /// </value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [Description("Gets or sets a value that is a successful result of the operation.")]
        [DisplayName("Value")]
        [PropertyBehavior(true)]
        public new DANodeElementCollection Value
        {
            // The getter has no side effects, so analyzers may flag calls whose result is ignored.
            [Pure]
            get => base.Value;
            // Like the value constructor, the setter accepts null but rejects a collection that
            // contains a null element. Setting through the base property directly would bypass
            // this check.
            set => base.Value = Always.PassThroughNullOrAllNonNull(value, nameof(value));
        }

        /// <summary>
        /// Returns <c>true</c> if this and another object are equal, <c>false</c> otherwise.
        /// </summary>
        public override bool Equals(object obj)
        {
            // A null argument is never equal to an instance. This check also keeps the GetType
            // call below from running on null.
            if (obj is null)
            {
                return false;
            }

            // Identical references are equal without comparing contents.
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // An exact runtime type match is required, so equality stays symmetric with other
            // ValueResult types that hold the same data.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            // The type check above makes this cast always succeed. The comparison itself goes to
            // the private overload, which compares through the base class.
            return Equals((DANodeElementCollectionResult) obj);
        }

        /// <summary>
        /// Returns hash code.
        /// </summary>
        public override int GetHashCode()
        {
            // The hash comes from the base class, just as Equals compares through the base class.
            // This keeps equal instances hashing alike; both must change together.
            return base.GetHashCode();
        }

        /// <summary>
        /// Creates a copy of this instance.
        /// </summary>
        public override object Clone()
        {
            // Clone goes through the copy constructor, so the result is a deep copy rather than a
            // memberwise one. A copy's collection can be changed without affecting this instance.
            return DeepClone();
        }

        /// <summary>
        /// Gets display string for the object.
        /// </summary>
        /// <value>Display string for the object.</value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _DANodeElementCollectionResult.DisplayString => ToString();

        /// <summary>
        /// Sets the state of the operation.
        /// </summary>
        /// <param name="state">State object used in the constructors, or <c>null</c>.</param>
        void _DANodeElementCollectionResult.SetState(object state)
        {
            // This explicit implementation gives COM clients, which only see the interface, access
            // to the base class's SetState.
            base.SetState(state);
        }

        /// <summary>
        /// Sets the value property.
        /// </summary>
        void _DANodeElementCollectionResult.SetValue(object value)
        {
            // Values arriving from COM are cast here. An object of another type throws
            // InvalidCastException, while null passes through and clears the value.
            Value = (DANodeElementCollection) value;
        }

        /// <summary>
        /// Implements the <see cref="ISerializable"/> interface and returns the data needed to
        /// serialize the object.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Serialization context.</param>
        /// <exception cref="ArgumentNullException"><paramref name="info"/> is <c>null</c>.</exception>
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // The null check runs before the base call so that a null info fails here with the
            // documented ArgumentNullException.
            Always.RequiresNotNull(info, nameof(info));
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// Makes a deep copy of the object.
        /// </summary>
        [NotNull]
        private DANodeElementCollectionResult DeepClone()
        {
            // The copy constructor deep-clones this instance, and the result is never null.
            return new DANodeElementCollectionResult(this);
        }

        /// <summary>
        /// Returns <c>true</c> if this and other object are equal, <c>false</c> otherwise.
        /// </summary>
        private bool Equals([NotNull] DANodeElementCollectionResult other)
        {
            // All field comparison happens in the base class; this type adds no state of its own
            // to compare.
            return base.Equals(other);
        }

        // Object.GetType is not reachable through the COM interface, so it is exposed explicitly
        // here and forwards to the runtime type.
        Type _DANodeElementCollectionResult.GetType() => base.GetType();
    }
}

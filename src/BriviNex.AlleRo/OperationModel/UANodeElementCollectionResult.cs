using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.OperationModel
{
    /// <summary>
    /// Holds result of a Browse operation, i.e. the node elements obtained by browsing a node in OPC-UA Server's address space.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(ComTypes._UANodeElementCollectionResult))]
    [ComVisible(true)]
    [Description("Holds result of a Browse operation, i.e. the node elements obtained by browsing a node in OPC-UA Server's address space.")]
    [Designable]
    [DisplayName("OPC-UA Node Element Collection Result")]
    [Guid("A71FB2A2-9ECA-4DA7-86E3-23DBB4C3F2AC")]
    [Instances("BriviNex.EasyOpcFactory.UA.OperationModel.UANodeElementCollectionResultInstances, BriviNex.EasyOpcFactory")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class UANodeElementCollectionResult : ValueResult<UANodeElementCollection>,
        ComTypes._UANodeElementCollectionResult
    {
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        [ThrowsNothing]
        public UANodeElementCollectionResult()
        {
        }

        /// <summary>
        /// Initializes a new instance of this class, initializing new instance from given parameters.
        /// </summary>
        /// <param name="state">Opaque object that is passed-through the operation.</param>
        /// <param name="value">Node element collection.</param>
        [Throws(typeof(ArgumentNullException))]
        public UANodeElementCollectionResult([CanBeNull] object? state, [CanBeNull] [ItemNotNull] UANodeElementCollection? value)
            : base(state, Always.PassThroughNullOrAllNonNull(value, nameof(value)))
        {
        }

        /// <summary>
        /// Initializes a new instance of this class, initializing new instance from given parameters.
        /// </summary>
        /// <param name="state">Opaque object that is passed-through the operation.</param>
        /// <param name="exception">Exception.</param>
        [Throws(typeof(ArgumentNullException))]
        public UANodeElementCollectionResult([CanBeNull] object? state, [NotNull] Exception exception)
            : base(state, Always.PassThroughNonNull(exception, nameof(exception)))
        {
        }

        /// <summary>
        /// Initializes a new instance of this class, initializing new instance from given parameters.
        /// </summary>
        /// <param name="state">Opaque object that is passed-through the operation.</param>
        /// <param name="exception">Exception.</param>
        /// <param name="value">Node element collection.</param>
        [ThrowsNothing]
        public UANodeElementCollectionResult(
            [CanBeNull] object? state, [CanBeNull] Exception? exception,
            [CanBeNull] [ItemNotNull] UANodeElementCollection? value)
            : base(state, exception, (object?)Always.PassThroughNullOrAllNonNull(value, nameof(value)))
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="nodeElementCollectionResult">Another instance to copy from.</param>
        [Throws(typeof(ArgumentNullException))]
        public UANodeElementCollectionResult([NotNull] UANodeElementCollectionResult nodeElementCollectionResult)
            : base((ValueResult)Always.PassThroughNonNull(nodeElementCollectionResult, nameof(nodeElementCollectionResult)))
        {
        }

        /// <summary>
        /// Initializes a new instance of this class based on serialization info and context.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Streaming context.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        private UANodeElementCollectionResult([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
        }

        /// <summary>
        /// Equality operator.
        /// </summary>
        /// <param name="left">Left value.</param>
        /// <param name="right">Right value.</param>
        [ThrowsNothing]
        public static bool operator ==([CanBeNull] UANodeElementCollectionResult? left, [CanBeNull] UANodeElementCollectionResult? right)
        {
            // Delegates to object.Equals, which handles null on either side and then calls the
            // overridden Equals, so two nulls compare equal and one null compares unequal.
            return Equals(left, right);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        /// <param name="left">Left value.</param>
        /// <param name="right">Right value.</param>
        [ThrowsNothing]
        public static bool operator !=([CanBeNull] UANodeElementCollectionResult? left, [CanBeNull] UANodeElementCollectionResult? right)
        {
            // Kept as the exact negation of the equality operator so the two can never disagree.
            return !Equals(left, right);
        }

        /// <summary>
        /// Creates a new result object from given parameters.
        /// </summary>
        /// <param name="exception">Exception.</param>
        /// <param name="nodeElementCollection">Node element collection.</param>
        /// <param name="state">Opaque object that will be passed-through the operation.</param>
        /// <returns>Result object that was created.</returns>
        [NotNull]
        [ThrowsNothing]
        public static UANodeElementCollectionResult Create(
            [CanBeNull] Exception? exception, [CanBeNull] [ItemNotNull] UANodeElementCollection? nodeElementCollection,
            [CanBeNull] object? state = null)
        {
            // Rejects a collection containing null elements even when an exception is also given,
            // so the argument check runs before the exception decides which constructor is used.
            Always.RequiresNullOrAllNotNull(nodeElementCollection, nameof(nodeElementCollection));
            // An exception takes precedence: when both are supplied, the collection is dropped and
            // the result is a failure.
            if (exception is not null)
                return new UANodeElementCollectionResult(state, exception);
            // A null collection with no exception still produces a successful result whose Value
            // is null.
            return new UANodeElementCollectionResult(state, nodeElementCollection);
        } // Create

        /// <summary>
        /// Gets or sets a value that is a successful result of the operation.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [Description("Gets or sets a value that is a successful result of the operation.")]
        [DisplayName("Value")]
        [PropertyBehavior(true)]
        public new UANodeElementCollection? Value
        {
            // Hides the untyped base Value so callers get the node element collection type without
            // casting.
            [Pure]
            [ThrowsNothing]
            get => base.Value;
            // The setter enforces the same rule as the constructors: null is allowed, but a
            // collection with any null element is not.
            [ThrowsNothing]
            set => base.Value = Always.PassThroughNullOrAllNonNull(value, nameof(value));
        } // Value

        /// <summary>
        /// Determines whether this instance equals to an object given.
        /// </summary>
        /// <param name="obj">Object to compare to this object.</param>
        /// <returns>True if the instances are equal, false otherwise.</returns>
        [ThrowsNothing]
        public override bool Equals(object? obj)
        {
            // Null is never equal to an instance, which also keeps the typed Equals below from
            // receiving null.
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Requires an exact runtime type match rather than assignability, so equality stays
            // symmetric.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            // The cast is safe here because the type check above has already matched exactly.
            return Equals((UANodeElementCollectionResult)obj);
        } // Equals

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>A hash code for this instance.</returns>
        [ThrowsNothing]
        public override int GetHashCode()
        {
            // No fields are added beyond the base, so the base hash stays consistent with the
            // base-only equality below.
            return base.GetHashCode();
        } // GetHashCode

        /// <summary>
        /// Returns a deep copy of this object as an instance of <see cref="Object"/>.
        /// </summary>
        /// <returns>A copy of this object.</returns>
        [ThrowsNothing]
        public override object Clone()
        {
            // Returns a new instance through the copy constructor, so the object returned is never
            // this instance.
            return DeepClone();
        } // Clone

        #region Explicit out-of-band interface to common COM/Automation types

        // Hidden from the debugger because it only repeats ToString.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UANodeElementCollectionResult.DisplayString
        {
            [ThrowsNothing]
            get => this.ToString();
        }

        [ThrowsNothing]
        void ComTypes._UANodeElementCollectionResult.SetState(object? state)
        {
            // Exposes the protected base state setter to COM clients, which cannot use
            // constructors with arguments.
            base.SetState(state);
        }

        [ThrowsNothing]
        void ComTypes._UANodeElementCollectionResult.SetValue(object? value)
        {
            // The cast throws InvalidCastException for a value of any other type; null passes
            // through, and the Value setter then checks the elements.
            Value = (UANodeElementCollection?)value;
        }
        #endregion // Explicit out-of-band interface to common COM/Automation types

        /// <summary>
        /// Populates a serialization info with the data needed to serialize this object.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Streaming context.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Checked here as well as in the base so the declared ArgumentNullException comes from
            // this override.
            Always.RequiresNotNull(info, nameof(info));
            // No fields are added, so the base writes all the serialized data, and the private
            // deserialization constructor relies on this.
            base.GetObjectData(info, context);
        } // GetObjectData

        /// <summary>
        /// Returns a deep copy of this object.
        /// </summary>
        /// <returns>A copy of this instance.</returns>
        [NotNull]
        [ThrowsNothing]
        private UANodeElementCollectionResult DeepClone()
        {
            return new UANodeElementCollectionResult(this);
        } // DeepClone

        /// <summary>
        /// Returns a value indicating whether this object is equal to the object given.
        /// </summary>
        /// <param name="other">Other object to compare with.</param>
        /// <returns>True if the objects are equal, false otherwise.</returns>
        [ThrowsNothing]
        private bool Equals([NotNull] UANodeElementCollectionResult other)
        {
            // Equality is entirely the base comparison of state, exception and value.
            return base.Equals((ValueResult)other);
        } // Equals

        #region Explicitly-defined out-of-band type conversions

        // Gives COM clients access to the runtime type through the interface; it returns the same
        // value as the normal GetType.
        Type ComTypes._UANodeElementCollectionResult.GetType()
        {
            return base.GetType();
        }
        #endregion // Explicitly-defined out-of-band type conversions
    } // class UANodeElementCollectionResult
}

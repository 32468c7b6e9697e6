using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel.ComTypes;

namespace BriviNex.EasyOpc.AlarmsAndEvents.OperationModel
{
    /// <summary>Holds result of a Browse operation, i.e. the node elements obtained by browsing a node in OPC-A&amp;E Server's address space.</summary>
    /// <remarks>
    /// Instances of this class may be passed by value as parameters and returned by value from function calls in .NET.
    /// </remarks>
    [Serializable,
        ClassInterface(ClassInterfaceType.None), CLSCompliant(true), ComDefaultInterface(typeof(_AENodeElementCollectionResult)), ComVisible(true),
        Description(@"Holds result of a Browse operation, i.e. the node elements obtained by browsing a node in OPC-A&E Server's address space."),
        Designable, DisplayName("OPC-A&E Node Element Collection Result"),
        Guid("4DBE7FCC-CCB7-4548-AE4D-909FB883AE72"),
        Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff"),
        Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff"),
        Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff"),
        Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff"),
        Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff"),
        Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff"),
        Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff"),
        Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff"),
        Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff"),
        Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff"),
        TypeConverter(typeof(ExpandableObjectConverter))
    ]
    public sealed class AENodeElementCollectionResult : ValueResult<AENodeElementCollection>, _AENodeElementCollectionResult
    {
        #region Construction and destruction

        /// <summary>Default constructor.</summary>
        /// <remarks>
        /// This constructor is necessary for XML serialization and therefore should not be removed.
        /// </remarks>
        public AENodeElementCollectionResult()
        {
        }


        /// <summary>
        /// Creates an instance for succeeded operation.
        /// </summary>
        /// <param name="state">An optional state object to associate with the result.</param>
        /// <param name="value">The resulting value.</param>
        public AENodeElementCollectionResult([CanBeNull] object state, [CanBeNull, ElementsNotNull] AENodeElementCollection value)
            : base(state, Always.PassThroughNullOrAllNonNull(value, nameof(value)))
        {
        }


        /// <summary>
        /// Creates an instance for failed operation.
        /// </summary>
        /// <param name="state">An optional state object to associate with the result.</param>
        /// <param name="exception">The exception that caused failure of the operation.</param>
        public AENodeElementCollectionResult([CanBeNull] object state, [NotNull] Exception exception)
            : base(state, Always.PassThroughNonNull(exception, nameof(exception)))
        {
        }

        /// <summary>
        /// Creates an instance - either for succeeded or failed operation.
        /// </summary>
        /// <param name="state">An optional state object to associate with the result.</param>
        /// <param name="exception">An optional exception that caused failure of the operation.</param>
        /// <param name="value">The resulting value. Ignored if exception is non-null.</param>
        public AENodeElementCollectionResult([CanBeNull] object state, [CanBeNull] Exception exception, [CanBeNull] object value)
            : base(state, exception, value)
        {
        }


        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="nodeElementCollectionResult">The instance to create a copy of.</param>
        /// <remarks>
        /// The resulting object is a (deep) copy of the original object.
        /// </remarks>
        public AENodeElementCollectionResult([NotNull] AENodeElementCollectionResult nodeElementCollectionResult)
            : base(Always.PassThroughNonNull(nodeElementCollectionResult, nameof(nodeElementCollectionResult)))
        {
        }


        /// <summary>
        /// Creates a result from an exception, node element collection object, and a state object.
        /// </summary>
        /// <param name="exception">An exception that caused failure of the operation, or null if the
        /// operation succeeded.</param>
        /// <param name="nodeElementCollection">A node element collection read. Ignored when <paramref name="exception"/> is not null.</param>
        /// <param name="state">An optional state object associated with the operation that caused the event.</param>
        /// <returns>An instance of result class created from the passed arguments.</returns>
        [NotNull]
        internal static AENodeElementCollectionResult Create([CanBeNull] Exception exception, [CanBeNull, ElementsNotNull] AENodeElementCollection nodeElementCollection,
            [CanBeNull] object state = null)
        {
            // A non-null exception always wins: the collection is dropped, so a failed result
            // never carries a partial set of node elements.
            if (exception != null)
                return new AENodeElementCollectionResult(state, exception);

            // A null collection is accepted here and yields a success result with no value, not a
            // failure.
            return new AENodeElementCollectionResult(state, nodeElementCollection);
        }


        /// <exclude/>
        private AENodeElementCollectionResult([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
        }

        #endregion



        #region Operators

        /// <summary>
        /// Compares two instances for equality.
        /// </summary>
        /// <returns><b>true</b> if values of all the respective properties of the objects are equal,
        /// <b>false</b> otherwise.</returns>
        /// <param name="left">The left instance to compare.</param>
        /// <param name="right">The right instance to compare.</param>
        public static bool operator ==([CanBeNull] AENodeElementCollectionResult left, [CanBeNull] AENodeElementCollectionResult right)
        {
            // Goes through the static object.Equals, which handles null on either side before
            // calling the override, so two null operands compare equal and one null operand
            // compares unequal.
            return Equals(left, right);
        }


        /// <summary>
        /// Compares two instances for non-equality.
        /// </summary>
        /// <returns><b>false</b> if values of all the respective properties of the objects are equal,
        /// <b>true</b> otherwise.</returns>
        /// <param name="left">The left instance to compare.</param>
        /// <param name="right">The right instance to compare.</param>
        public static bool operator !=([CanBeNull] AENodeElementCollectionResult left, [CanBeNull] AENodeElementCollectionResult right)
        {
            // Defined as the exact negation of the equality operator so the two can never
            // disagree.
            return !Equals(left, right);
        }

        #endregion



        #region Public properties

        /// <summary>
        /// Gets or sets a value that is a successful result of the operation.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never),
            Description(@"Gets or sets a value that is a successful result of the operation."), DisplayName("Value"),
            PropertyBehavior(true)
        ]
        public new AENodeElementCollection Value
        {
            // The property hides the base Value only to give it the typed collection; storage
            // stays in the base class, so equality, hashing and serialization still see it.
            [Pure]
            get { return base.Value; }
            // The setter keeps the same rule as the success constructor: the collection itself may
            // be null, but any collection given must hold no null elements.
            set { base.Value = Always.PassThroughNullOrAllNonNull(value, nameof(value)); }
        }

        #endregion



        #region Object overrides

        /// <summary>
        /// Tests whether this instance is equal to a specified object.
        /// </summary>
        /// <returns>
        /// <b>true</b> if <paramref name="obj"/> and this instance are of the same type and represent the same value; 
        /// otherwise, <b>false</b>.
        /// </returns>
        /// <param name="obj">Another object to compare to.</param>
        /// <filterpriority>2</filterpriority>
        public override bool Equals(object obj)
        {
            // The null and same-reference checks come first so the type comparison below never
            // runs against null.
            if (ReferenceEquals(obj, null))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Exact type match, not a subtype test, keeps equality symmetric if another result
            // type shares the base class.
            if (obj.GetType() != GetType())
                return false;
            return Equals((AENodeElementCollectionResult)obj);
        }


        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer that is the hash code for this object.
        /// </returns>
        /// <filterpriority>2</filterpriority>
        public override int GetHashCode()
        {
            // Hashing is left to the base class because equality is too; both must use the same
            // members or hashed collections break.
            return base.GetHashCode();
        }


        /// <summary>
        /// Creates and returns a copy of this object.
        /// </summary>
        public override object Clone()
        {
            // Clone is routed through the copy constructor so the copy is as deep as that
            // constructor makes it.
            return DeepClone();
        }

        #endregion


        #region ComTypes._AENodeElementCollectionResult Members

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _AENodeElementCollectionResult.DisplayString
        {
            get { return ToString(); }
        }


        void _AENodeElementCollectionResult.SetState(object state)
        {
            // COM callers have no constructor with state, so state is set after creation through
            // this member.
            base.SetState(state);
        }


        void _AENodeElementCollectionResult.SetValue(object value)
        {
            // The cast throws InvalidCastException for any non-null object of another type; null
            // passes through and clears the value.
            Value = (AENodeElementCollection)value;
        }

        #endregion



        #region ISerializable members

        /// <summary>
        /// Populates a System.Runtime.Serialization.SerializationInfo with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The System.Runtime.Serialization.SerializationInfo to populate with data.</param>
        /// <param name="context">The destination (see System.Runtime.Serialization.StreamingContext) for this serialization.</param>
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // The null check runs before the base call so a missing info fails here with this
            // parameter's name.
            Always.RequiresNotNull(info, nameof(info));
            base.GetObjectData(info, context);
        }

        #endregion



        #region Private and private protected methods

        /// <summary>Creates and returns a (deep) copy of this instance.</summary>
        /// <returns>An independent (deep) copy of this instance.</returns>
        [NotNull]
        private AENodeElementCollectionResult DeepClone()
        {
            return new AENodeElementCollectionResult(this);
        }


        // Called only after the type has been matched, so the cast argument is never null here;
        // the comparison itself is the base one.
        private bool Equals([NotNull] AENodeElementCollectionResult other)
        {
            return base.Equals(other);
        }

        // Explicit COM member; it returns the runtime type of the instance, which may be reached
        // through the COM interface.
        Type _AENodeElementCollectionResult.GetType()
        {
            return GetType();
        }

        #endregion
    }
}

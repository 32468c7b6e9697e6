/*
 * Wraps an attribute value with its status code and source and server timestamps, as a subclass of
 * UADataValue that COM can also see. Every constructor forwards to a UADataValue constructor:
 * directly, through the six-argument overload, or through the default constructor. The copy
 * constructor, Clone and DeepClone all create new objects through that six-argument overload.
 * Equality and hashing defer to the base class after an exact runtime type check. The explicit COM
 * members forward to the base class's _UADataValue implementation.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

using ComTypes = BriviNex.EasyOpc.UA.ComTypes;

namespace BriviNex.EasyOpc.UA
{
    // With ClassInterfaceType.None, no class interface is generated, so COM clients reach
    // instances only through _UAAttributeData, which is named as the default interface. Any member
    // that COM needs must therefore appear on that interface.
    [Serializable]
    [ExceptionContractAnnotation(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._UAAttributeData))]
    [ComVisible(true)]
    [Guid("C6820823-AFDF-4368-A8E8-D85075ECF5CA")]
    [Description("A class that stores the value of an attribute, together with status code and timestamps.")]
    [DisplayName("OPC-UA Attribute Data")]
    [Designable]
    [Instances(typeof(UAAttributeData))]
    [Instances("BriviNex.EasyOpcFactory.UA.UAAttributeDataInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class UAAttributeData
        : UADataValue, ComTypes._UAAttributeData
    {
        // Leaves every field at the UADataValue default. Null and the internal status-code
        // constructor both start from this state.
        [ThrowsNothing]
        public UAAttributeData()
        {
        }

        // The base constructor receives the value without a separate check here. The declared
        // ArgumentException comes from that base call.
        [Throws(typeof(ArgumentException))]
        public UAAttributeData([CanBeNull] object value)
            : base(value)
        {
        }

        // Copies the six parts of another data value field by field into the full constructor. The
        // null check runs once per argument because a constructor initializer cannot store the
        // checked reference in a local. A null dataValue is declared to raise
        // ArgumentNullException before anything is built.
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        public UAAttributeData([NotNull] UADataValue dataValue)
            : this(
                Always.PassThroughNonNull(dataValue, "dataValue").Value, 
                Always.PassThroughNonNull(dataValue, "dataValue").StatusCode, 
                Always.PassThroughNonNull(dataValue, "dataValue").SourceTimestamp, 
                Always.PassThroughNonNull(dataValue, "dataValue").SourcePicoseconds,
                Always.PassThroughNonNull(dataValue, "dataValue").ServerTimestamp, 
                Always.PassThroughNonNull(dataValue, "dataValue").ServerPicoseconds
                )
        {
        }
        
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        public UAAttributeData([CanBeNull] object value, DateTime sourceTimestamp)
            : base(value, sourceTimestamp)
        {
        }

        // Each overload that takes a status code passes it through Always.PassThroughNonNull
        // before the base call. The declared ArgumentNullException therefore applies to statusCode
        // and not to value, which may be null.
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        public UAAttributeData([CanBeNull] object value, [NotNull] UAStatusCode statusCode)
            : base(value, Always.PassThroughNonNull(statusCode, "statusCode"))
        {
        }

        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        public UAAttributeData([CanBeNull] object value, [NotNull] UAStatusCode statusCode, DateTime sourceTimestamp)
            : base(value, Always.PassThroughNonNull(statusCode, "statusCode"), sourceTimestamp)
        {
        }

        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        public UAAttributeData([CanBeNull] object value, [NotNull] UAStatusCode statusCode, DateTime sourceTimestamp,
            DateTime serverTimestamp)
            : base(value, Always.PassThroughNonNull(statusCode, "statusCode"), sourceTimestamp, serverTimestamp)
        {
        }

        // Picoseconds are limited to 0..99999 because one DateTime tick is 100 ns, or 100000 ps.
        // For example, a tick plus 50000 ps means 150 ns past the timestamp. A value of 100000
        // would already be a full tick and falls outside the declared limits.
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public UAAttributeData([CanBeNull] object value, [NotNull] UAStatusCode statusCode, DateTime sourceTimestamp,
            [ValueLimits(0, 99999)] int sourcePicoseconds)
            : base(value, Always.PassThroughNonNull(statusCode, "statusCode"), sourceTimestamp, sourcePicoseconds)
        {
        }

        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public UAAttributeData([CanBeNull] object value, [NotNull] UAStatusCode statusCode, DateTime sourceTimestamp,
            [ValueLimits(0, 99999)] int sourcePicoseconds, DateTime serverTimestamp,
            [ValueLimits(0, 99999)] int serverPicoseconds)
            : base(value, Always.PassThroughNonNull(statusCode, "statusCode"), sourceTimestamp,
                sourcePicoseconds, serverTimestamp, serverPicoseconds)
        {
        }

        // This constructor is used when a [Serializable] instance is rebuilt by runtime
        // serialization. It must stay protected and keep this signature for that to keep working.
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        protected UAAttributeData([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, "info"), context)
        {
        }

        // Builds a default instance and then replaces only its status code. Any value and
        // timestamps stay at their defaults.
        [ThrowsNothing]
        internal UAAttributeData([NotNull] UAStatusCode statusCode)
            : this()
        {
            this.StatusCode = statusCode;
        }

        // Returns a fresh default instance on every read. Callers can change the result without
        // affecting later reads, but each access allocates.
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static UAAttributeData Null
        {
            [ThrowsNothing]
            get => new UAAttributeData();
        }

        #region Operators

        // The reference check covers both-null and same-instance cases. The null check keeps a
        // lone null from reaching Equals. Because both operands are typed UAAttributeData, the
        // call binds to the protected Equals(UAAttributeData) overload inside this class.
        [ThrowsNothing]
        public static bool operator ==([CanBeNull] UAAttributeData attributeData1,
            [CanBeNull] UAAttributeData attributeData2)
        {
            if (ReferenceEquals(attributeData1, attributeData2)) return true;
            if (attributeData1 is null || attributeData2 is null) return false;
            return attributeData1.Equals(attributeData2);
        }

        // Defined as the exact negation of ==, so both operators always agree, including on null
        // operands.
        [ThrowsNothing]
        public static bool operator !=([CanBeNull] UAAttributeData attributeData1, [CanBeNull] UAAttributeData attributeData2)
        {
            return !(attributeData1 == attributeData2);
        }

        #endregion

        #region Overrides of Object

        // Compares exact runtime types, so a plain UADataValue or a subclass never equals a
        // UAAttributeData, even with identical contents. This also keeps the cast below from
        // failing.
        [ThrowsNothing]
        public override bool Equals(object obj)
        {
            if (obj is null || base.GetType() != obj.GetType()) return false;

            var typed = (UAAttributeData) obj;
            return Equals(typed);
        }

        // Hashing defers to the base class, matching Equals, which also defers to the base class.
        // Equal objects therefore get equal hashes.
        [ThrowsNothing]
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion

        #region Overrides of UADataValue

        // The clone is built through the copy constructor, so it has the same runtime type and
        // compares equal under the type check in Equals.
        [ThrowsNothing]
        public override object Clone()
        {
            return DeepClone();
        }

        #endregion

        #region Explicitly Implemented Interface

        // COM clients read this text through ToString. Changing ToString therefore changes what
        // COM sees.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string ComTypes._UAAttributeData.DisplayString => ToString();

        // This and the three timestamp properties below cast to _UADataValue to reach the base
        // class's explicit implementations. This avoids duplicating their conversion and storage
        // logic.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        DateTime ComTypes._UAAttributeData.ServerTimestamp
        {
            get => ((ComTypes._UADataValue)this).ServerTimestamp;
            set => ((ComTypes._UADataValue)this).ServerTimestamp = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        DateTime ComTypes._UAAttributeData.ServerTimestampLocal
        {
            get => ((ComTypes._UADataValue)this).ServerTimestampLocal;
            set => ((ComTypes._UADataValue)this).ServerTimestampLocal = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        DateTime ComTypes._UAAttributeData.SourceTimestamp
        {
            get => ((ComTypes._UADataValue)this).SourceTimestamp;
            set => ((ComTypes._UADataValue)this).SourceTimestamp = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        DateTime ComTypes._UAAttributeData.SourceTimestampLocal
        {
            get => ((ComTypes._UADataValue)this).SourceTimestampLocal;
            set => ((ComTypes._UADataValue)this).SourceTimestampLocal = value;
        }

        // Gives COM clients the runtime type. base.GetType is used because the member's own name
        // would otherwise hide object.GetType.
        Type ComTypes._UAAttributeData.GetType()
        {
            return base.GetType();
        }

        #endregion


        #region Protected Methods

        // This overload is reached from == and Equals(object) only after null and type checks. The
        // explicit null guard matters only for other callers inside the class or its subclasses.
        [Throws(typeof(ArgumentNullException))]
        protected bool Equals([NotNull] UAAttributeData other)
        {
            Always.RequiresNotNull(other, nameof(other));

            return base.Equals(other);
        }

        #endregion

        #region Private Methods

        // Constructs through the UADataValue copy constructor, which reads the six parts of this
        // instance into a new object.
        [NotNull]
        [ThrowsNothing]
        private UAAttributeData DeepClone()
        {
            return new UAAttributeData(this);
        }

        #endregion
    }
}

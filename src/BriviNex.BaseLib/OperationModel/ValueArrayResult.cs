using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Configuration;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel.ComTypes;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.BaseLib.OperationModel
{
    /// <summary>
    /// Holds result of an operation in form of an array of generic <c>Object</c> values.
    /// </summary>
    [Serializable]
    [CLSCompliant(true)]
    [ComVisible(true)]
    [KnownType(typeof(Object[]))]
    [Instances("BriviNex.BaseLibFactory.OperationModel.ValueArrayResultInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [InheritTesters(false)]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [DisplayName("Value Array Result")]
    [Description("Holds result of an operation in form of an array of generic Object values.")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(BriviNex.BaseLib.OperationModel.ComTypes._ValueArrayResult))]
    [Guid("C5599E14-8118-48a3-966C-B373FBFADD07")]
    public class ValueArrayResult : OperationResult, BriviNex.BaseLib.OperationModel.ComTypes._ValueArrayResult
    {
        #region Construction

        /// <summary>
        /// Constructor.
        /// </summary>
        public ValueArrayResult()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="state">
        /// User-defined context, passed unchanged from the operation object.
        /// </param>
        /// <param name="valueArray">
        /// The generic array of <c>Object</c> values that is the result of the operation.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="valueArray"/> parameter is <c>null</c>.
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        public ValueArrayResult([CanBeNull] object state, [NotNull] [ItemCanBeNull] object[] valueArray)
            : base(state)
        {
            // Only this success constructor rejects a null array; the three-argument and
            // copy-from-result constructors accept null.
            Always.RequiresNotNull(valueArray, nameof(valueArray));

            ValueArray = valueArray;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="state">
        /// User-defined context, passed unchanged from the operation object.
        /// </param>
        /// <param name="exception">
        /// The exception that represents the failure of the operation.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="exception"/> parameter is <c>null</c>.
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        public ValueArrayResult([CanBeNull] object state, [NotNull] Exception exception)
            : base(state, Always.PassThroughNonNull(exception, nameof(exception)))
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="state">
        /// User-defined context, passed unchanged from the operation object.
        /// </param>
        /// <param name="exception">
        /// The exception that represents the failure of the operation.
        /// </param>
        /// <param name="valueArray">
        /// The generic array of <c>Object</c> values that is the result of the operation.
        /// May be <c>null</c>.
        /// </param>
        [ThrowsNothing]
        public ValueArrayResult([CanBeNull] object state, [CanBeNull] Exception exception, [CanBeNull] [ItemCanBeNull] object[] valueArray)
            : base(state, exception)
        {
            // Both exception and valueArray may be null here, so this constructor can build any
            // combination, including a failure that also carries values.
            ValueArray = valueArray;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="operationResult">
        /// The object to copy certain common properties from.
        /// </param>
        /// <param name="valueArray">
        /// The generic array of <c>Object</c> values that is the result of the operation.
        /// May be <c>null</c>.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="operationResult"/> parameter is <c>null</c>.
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        public ValueArrayResult([NotNull] OperationResult operationResult, [CanBeNull] [ItemCanBeNull] object[] valueArray)
            : base(Always.PassThroughNonNull(operationResult, nameof(operationResult)))
        {
            // Only the common properties come from operationResult; ValueArray is taken solely
            // from the parameter, not from the source object.
            ValueArray = valueArray;
        }

        /// <summary>
        /// Copy Constructor.
        /// </summary>
        /// <param name="valueArrayResult">
        /// The object to copy the properties from, to construct the new object with.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="valueArrayResult"/> parameter is <c>null</c>.
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        public ValueArrayResult([NotNull] ValueArrayResult valueArrayResult)
            : base(Always.PassThroughNonNull(valueArrayResult, nameof(valueArrayResult)))
        {
            // Checked again here because the base call only passes the argument through; this
            // keeps the copy from reading ValueArray off a null reference.
            Always.RequiresNotNull(valueArrayResult, nameof(valueArrayResult));

            // The copy holds a new array that shares its element objects with the source, so
            // mutating an element through either instance is visible in both, while replacing a
            // slot is not.
            ValueArray = ArrayUtilities.WeakClone(valueArrayResult.ValueArray);
        }

        /// <summary>
        /// Fully initializing constructor. Used by the deserialization infrastructure.
        /// </summary>
        /// <param name="info">
        /// The <see cref="SerializationInfo"/> that contains the object state.
        /// </param>
        /// <param name="context">
        /// Information about the source of the serialized state.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        protected ValueArrayResult([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // Reads the entry stored under the same key by GetObjectData; a missing entry causes a
            // SerializationException.
            ValueArray = info.GetObject<object[]>(nameof(ValueArray));
        }

        #endregion

        #region Equality Operators

        /// <summary>
        /// Equality operator.
        /// </summary>
        /// <param name="first">First object.</param>
        /// <param name="second">Second object.</param>
        /// <returns>
        /// <c>true</c> if objects are equal.
        /// </returns>
        [ThrowsNothing]
        public static bool operator ==([CanBeNull] ValueArrayResult first, [CanBeNull] ValueArrayResult second)
        {
            // Covers both operands being null as well as the same instance, so the null check
            // below only sees mixed cases.
            if (ReferenceEquals(first, second))
            {
                return true;
            }

            if ((first is null) || (second is null))
            {
                return false;
            }

            return first.Equals(second);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        /// <param name="first">First object.</param>
        /// <param name="second">Second object.</param>
        /// <returns>
        /// <c>true</c> if objects are not equal.
        /// </returns>
        [ThrowsNothing]
        public static bool operator !=([CanBeNull] ValueArrayResult first, [CanBeNull] ValueArrayResult second)
        {
            // Defined as the negation of == so both operators always agree.
            return !(first == second);
        }

        #endregion

        #region Public Properties

        private object[] _valueArray;

        /// <summary>
        /// Gets a generic array of <c>Object</c> values that is a successful result of the operation.
        /// </summary>
        [CanBeNull]
        [ItemCanBeNull]
        [DataMember]
        [PropertyBehavior(true)]
        [DefaultValue(null)]
        [DisplayName("Value Array")]
        [Description("Gets a generic array of Object values that is a successful result of the operation.")]
        [ThrowsNothing]
        public object[] ValueArray
        {
            get
            {
                return _valueArray;
            }
            set
            {
                _valueArray = value;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Determines whether the specified <see cref="Object"/> is equal to the current <see cref="Object"/>.
        /// </summary>
        /// <param name="obj">
        /// The <see cref="Object"/> to compare with the current <see cref="Object"/>.
        /// </param>
        /// <returns><c>true</c> if the specified <see cref="Object"/> is equal to the current <see cref="Object"/>;
        /// otherwise, <c>false</c>.</returns>
        [ThrowsNothing]
        public override bool Equals(object obj)
        {
            // An exact runtime type match is required, so an instance of a derived type never
            // equals a plain ValueArrayResult even when all shared fields agree; this keeps
            // equality symmetric.
            if (obj is null || GetType() != obj.GetType())
            {
                return false;
            }

            return Equals((ValueArrayResult)obj);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        [ThrowsNothing]
        public override int GetHashCode()
        {
            // ValueArray is combined by value, matching Equals, so two results whose arrays hold
            // equal elements in the same order hash alike even when the arrays are different
            // instances.
            return
                base.GetHashCode()
                ^ ObjectUtilities.ValueHashCode(ValueArray)
                ^ 0;
        }

        /// <summary>
        /// Sets the value of the <see cref="ValueArray"/> property.
        /// </summary>
        /// <param name="valueArray">The value to be set to the property.</param>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [ThrowsNothing]
        public void SetValueArray(object valueArray)
        {
            // The cast throws InvalidCastException for any non-null argument that is not an object
            // array; null clears the property.
            ValueArray = (object[])valueArray;
        }

        /// <summary>
        /// Gets the string representation.
        /// </summary>
        /// <returns>
        /// String representation.
        /// </returns>
        [ThrowsNothing]
        public override string ToString()
        {
            string baseString = base.ToString();

            // A failed result shows only the base text, so the array length never appears beside a
            // failure even when an array is present.
            if (!Succeeded)
                return baseString;

            // Only the length is shown, never the elements, so the text stays short for large
            // arrays. For a three-element array the suffix reads "; Array (length = 3)".
            string arrayString =
                (ValueArray == null) ? "null" :
                    string.Format(CultureInfo.CurrentCulture,
                    "Array (length = {0})",
                    ArrayUtilities.GetLongLength(ValueArray));

            return baseString + "; " + arrayString;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Creates a new instance of the <see cref="ValueArrayResult"/>
        /// class that is a deep copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new instance of the <see cref="ValueArrayResult"/> class
        /// that is a deep copy of the current instance.
        /// </returns>
        [NotNull]
        [ThrowsNothing]
        private ValueArrayResult DeepClone()
        {
            return new ValueArrayResult(this);
        }

        #endregion

        #region Public Methods Implementing ICloneable

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        [ThrowsNothing]
        public override object Clone()
        {
            return DeepClone();
        }

        #endregion

        #region Public Serialization Methods Implementing ISerializable

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">
        /// The <see cref="SerializationInfo"/> to populate with data.
        /// </param>
        /// <param name="context">
        /// The destination for this serialization.
        /// </param>
        /// <seealso cref="SerializationInfo"/>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Checked before calling the base so the argument name reported belongs to this
            // method.
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);

            // The key name must match the one read in the deserialization constructor; renaming
            // the property changes both through nameof and breaks streams written under the old
            // name.
            info.AddValue(nameof(ValueArray), ValueArray);
        }

        #endregion

        #region Private Properties Implementing ComTypes._ValueArrayResult

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string ComTypes._ValueArrayResult.DisplayString
        {
            get
            {
                return ToString();
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ItemNotNull]
        ExceptionCollection ComTypes._ValueArrayResult.Diagnostics
        {
            [ThrowsNothing]
            get
            {
                return base.Diagnostics;
            }
            [Throws(typeof(ArgumentNullException))]
            set
            {
                // Rejects a null collection and any null element inside it, so base.Diagnostics
                // never receives a null entry through COM.
                Always.RequiresAllNotNull(value, nameof(value));

                base.Diagnostics = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        object ComTypes._ValueArrayResult.ValueArray
        {
            get
            {
                return ValueArray;
            }
            set
            {
                // A COM caller passing anything other than an object array or null gets an
                // InvalidCastException from this cast.
                ValueArray = (object[]) value;
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Determines whether the specified <see cref="OperationResult"/> is equal to the current <see cref="OperationResult"/>.
        /// </summary>
        /// <param name="valueArrayResult">
        /// The <see cref="OperationResult"/> to compare with the current <see cref="OperationResult"/>.
        /// </param>
        /// <returns><c>true</c> if the specified <see cref="OperationResult"/> is equal to the current <see cref="OperationResult"/>;
        /// otherwise, <c>false</c>.</returns>
        [Throws(typeof(ArgumentNullException))]
        protected bool Equals([NotNull] ValueArrayResult valueArrayResult)
        {
            Always.RequiresNotNull(valueArrayResult, nameof(valueArrayResult));

            // Arrays are compared by content through ValueEquals, not by reference, so a clone
            // compares equal to its source and two null arrays compare equal.
            return base.Equals(valueArrayResult)
                   && ObjectUtilities.ValueEquals(valueArrayResult.ValueArray, ValueArray);
        }

        /// <summary>
        /// Deserializes the current object from an <see cref="XmlReader"/>.
        /// </summary>
        /// <param name="reader">
        /// <see cref="XmlReader"/> to read the XML stream from.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="reader"/> parameter is <c>null</c>.
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(XmlException))]
        protected override void ReadXmlElement(XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));

            // The base element content is read first and ValueArray last; this order must mirror
            // WriteXmlElement or the reader will be positioned on the wrong element.
            base.ReadXmlElement(reader);

            // A null array round-trips as null, and the element types come from what
            // WriteXmlElement recorded.
            ValueArray = reader.PolymorphicDeserialize<object[]>(nameof(ValueArray), XmlNs);
        }

        /// <summary>
        /// Serializes the current object to an <see cref="XmlWriter"/>.
        /// </summary>
        /// <param name="writer">
        /// <see cref="XmlWriter"/> to write the XML stream to.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="writer"/> parameter is <c>null</c>.
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));

            // Base content is written before ValueArray so that ReadXmlElement, which reads in the
            // same order, can consume it.
            base.WriteXmlElement(writer);

            // Serialized polymorphically because the elements are typed only as Object, so each
            // element's runtime type has to be recorded for it to be read back.
            writer.PolymorphicSerialize(nameof(ValueArray), XmlNs, ValueArray);
        }

        /// <summary>
        /// Gets the XML namespace to use when serializing the current object to XML.
        /// </summary>
        /// <value>
        /// The XML namespace to use when serializing the current object to XML.
        /// </value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            [ThrowsNothing]
            get
            {
                // The namespace is derived from the data contract of ValueArrayResult, so XML
                // written and read by this class stays in the same namespace.
                return ObjectUtilities.DataContractStaticNamespace<ValueArrayResult>(this);
            }
        }

        #endregion

        Type ComTypes._ValueArrayResult.GetType()
        {
            // Exposes the runtime type to COM callers, who cannot reach Object.GetType through the
            // class interface because it is ClassInterfaceType.None.
            return this.GetType();
        }
    }
}

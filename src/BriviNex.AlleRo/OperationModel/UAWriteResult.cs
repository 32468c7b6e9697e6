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

namespace BriviNex.EasyOpc.UA.OperationModel
{
    /// <summary>
    /// Holds result of an OPC-UA Write operation.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(ComTypes._UAWriteResult))]
    [ComVisible(true)]
    [Description("Holds result of an OPC-UA Write operation.")]
    [Designable]
    [DisplayName("OPC-UA Write Result")]
    [Guid("97EE0719-ED42-485A-8008-C0A6EA9F10C0")]
    [Instances("BriviNex.EasyOpcFactory.UA.OperationModel.UAWriteResultInstances, BriviNex.EasyOpcFactory")]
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
    public class UAWriteResult : OperationResult,
        ComTypes._UAWriteResult
    {
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        [ThrowsNothing]
        public UAWriteResult()
        {
        }

        /// <summary>
        /// Initializes a new instance of this class, initializing new instance from given parameters.
        /// </summary>
        /// <param name="state">Opaque object that is passed-through the operation.</param>
        [ThrowsNothing]
        public UAWriteResult([CanBeNull] object? state)
            : base(state)
        {
        }

        /// <summary>
        /// Initializes a new instance of this class, initializing new instance from given parameters.
        /// </summary>
        /// <param name="state">Opaque object that is passed-through the operation.</param>
        /// <param name="exception">Exception.</param>
        [ThrowsNothing]
        public UAWriteResult([CanBeNull] object? state, [CanBeNull] Exception? exception)
            : base(state, exception)
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="writeResult">Another instance to copy from.</param>
        [Throws(typeof(ArgumentNullException))]
        public UAWriteResult([NotNull] UAWriteResult writeResult)
            : base((OperationResult)Always.PassThroughNonNull(writeResult, nameof(writeResult)))
        {
            // The base copy constructor copies only the base data, so each flag added here has to
            // be copied explicitly or clones would lose it.
            Clamped = writeResult.Clamped;
            CompletesAsynchronously = writeResult.CompletesAsynchronously;
        }

        /// <summary>
        /// Initializes a new instance of this class based on serialization info and context.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Streaming context.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        protected UAWriteResult([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // The key names must match the ones written in GetObjectData; a stream without these
            // entries fails to deserialize.
            Clamped = info.GetObject<bool>("Clamped");
            CompletesAsynchronously = info.GetObject<bool>("CompletesAsynchronously");
        }

        /// <summary>
        /// Equality operator.
        /// </summary>
        /// <param name="left">Left value.</param>
        /// <param name="right">Right value.</param>
        [ThrowsNothing]
        public static bool operator ==([CanBeNull] UAWriteResult? left, [CanBeNull] UAWriteResult? right)
        {
            // Delegates to object.Equals, so both-null is equal and one-null is unequal before the
            // overridden Equals runs.
            return Equals(left, right);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        /// <param name="left">Left value.</param>
        /// <param name="right">Right value.</param>
        [ThrowsNothing]
        public static bool operator !=([CanBeNull] UAWriteResult? left, [CanBeNull] UAWriteResult? right)
        {
            // Kept as the exact negation of the equality operator.
            return !Equals(left, right);
        }

        /// <summary>
        /// Determines whether the value written was accepted but was clamped.
        /// </summary>
        [DefaultValue(false)]
        [Description("Determines whether the value written was accepted but was clamped.")]
        [DisplayName("Clamped")]
        [PropertyBehavior(true)]
        [ThrowsNothing]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool Clamped { get; set; }

        /// <summary>
        /// Determines whether the processing will complete asynchronously.
        /// </summary>
        [DefaultValue(false)]
        [Description("Determines whether the processing will complete asynchronously.")]
        [DisplayName("Completes Asynchronously")]
        [PropertyBehavior(true)]
        [ThrowsNothing]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool CompletesAsynchronously { get; set; }

        /// <summary>
        /// Populates a serialization info with the data needed to serialize this object.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Streaming context.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Checked before the base call so a null info is reported under this method's
            // parameter name.
            Always.RequiresNotNull(info, nameof(info));
            base.GetObjectData(info, context);
            // These key names form part of the binary serialization format and must stay the same
            // as in the deserialization constructor.
            info.AddValue("Clamped", Clamped);
            info.AddValue("CompletesAsynchronously", CompletesAsynchronously);
        } // GetObjectData

        /// <summary>
        /// Determines whether this instance equals to an object given.
        /// </summary>
        /// <param name="obj">Object to compare to this object.</param>
        /// <returns>True if the instances are equal, false otherwise.</returns>
        [ThrowsNothing]
        public override bool Equals(object? obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Requires an exact runtime type match, so a derived instance never equals a base
            // instance and equality stays symmetric.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            // The cast is safe because the type check above has already matched.
            return Equals((UAWriteResult)obj);
        } // Equals

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>A hash code for this instance.</returns>
        [ThrowsNothing]
        public override int GetHashCode()
        {
            // Unchecked so the multiplications wrap on overflow instead of throwing.
            unchecked
            {
                int result = base.GetHashCode();
                // 397 is an odd prime multiplier that spreads the bits before each XOR; for
                // example, base 1 with Clamped true gives (1 * 397) ^ 1 = 396.
                result = (result * 397) ^ Clamped.GetHashCode();
                // Every field that Equals compares is folded in here, so equal objects always
                // produce equal hashes.
                result = (result * 397) ^ CompletesAsynchronously.GetHashCode();
                return result;
            } // unchecked
        } // GetHashCode

        /// <summary>
        /// Returns a string representation of this object.
        /// </summary>
        /// <returns>A string representation of this object.</returns>
        [NotNull]
        [ThrowsNothing]
        public override string ToString()
        {
            // The base text is computed first because a failed result shows only that text.
            string baseString = base.ToString();
            // The flags are meaningful only on success, so a failure omits them even when they are
            // set.
            if (!Succeeded)
            {
                return baseString;
            }

            string result = baseString;
            // Each flag appears only when true; with both set, the text ends in "; Clamped;
            // CompletesAsynchronously".
            if (Clamped)
            {
                result += "; Clamped";
            }

            if (CompletesAsynchronously)
            {
                result += "; CompletesAsynchronously";
            }

            return result;
        } // ToString

        /// <summary>
        /// Returns a deep copy of this object as an instance of <see cref="Object"/>.
        /// </summary>
        /// <returns>A copy of this object.</returns>
        [ThrowsNothing]
        public override object Clone()
        {
            return DeepClone();
        } // Clone

        #region Explicit out-of-band interface to common COM/Automation types

        /// <summary>
        /// Hidden from the debugger because it only repeats ToString.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UAWriteResult.DisplayString
        {
            [ThrowsNothing]
            get => ToString();
        }

        [ThrowsNothing]
        void ComTypes._UAWriteResult.SetState(object? state)
        {
            // Exposes the protected base state setter to COM clients.
            base.SetState(state);
        }
        #endregion // Explicit out-of-band interface to common COM/Automation types

        /// <summary>
        /// Returns a value indicating whether this object is equal to the object given.
        /// </summary>
        /// <param name="other">Other object to compare with.</param>
        /// <returns>True if the objects are equal, false otherwise.</returns>
        [Throws(typeof(ArgumentNullException))]
        protected bool Equals([NotNull] UAWriteResult other)
        {
            // This method is protected, so a derived class can call it directly, which is why null
            // is checked here.
            Always.RequiresNotNull(other, nameof(other));
            // The cheaper base comparison runs first and the flags are compared only after the
            // base matches.
            if (!base.Equals((OperationResult)other))
            {
                return false;
            }

            if (!Clamped.Equals(other.Clamped))
            {
                return false;
            }

            return CompletesAsynchronously.Equals(other.CompletesAsynchronously);
        } // Equals

        /// <summary>
        /// Reads the XML element content of this object.
        /// </summary>
        /// <param name="reader">XML reader.</param>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(XmlException))]
        protected override void ReadXmlElement(XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));
            // Base elements are read first; this order must match WriteXmlElement, because the
            // reader moves forward through the elements.
            base.ReadXmlElement(reader);
            // An absent element reads as false, which pairs with the writer leaving out false
            // values.
            Clamped = reader.ReadElementContentAsBooleanWithDefault("Clamped", XmlNs, false);
            CompletesAsynchronously = reader.ReadElementContentAsBooleanWithDefault("CompletesAsynchronously", XmlNs, false);
        } // ReadXmlElement

        /// <summary>
        /// Writes the XML element content of this object.
        /// </summary>
        /// <param name="writer">XML writer.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));
            base.WriteXmlElement(writer);
            // A false value is left out of the output, so the XML holds only the flags that are
            // true.
            writer.WriteElementStringAsBooleanWithDefault("Clamped", XmlNs, Clamped, false);
            writer.WriteElementStringAsBooleanWithDefault("CompletesAsynchronously", XmlNs, CompletesAsynchronously, false);
        } // WriteXmlElement

        /// <summary>
        /// The namespace comes from the UAWriteResult data contract rather than from the runtime
        /// type, so derived classes keep these elements in the same namespace.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            [ThrowsNothing]
            get => ObjectUtilities.DataContractStaticNamespace<UAWriteResult>(this);
        }

        /// <summary>
        /// Returns a deep copy of this object.
        /// </summary>
        /// <returns>A copy of this instance.</returns>
        [NotNull]
        [ThrowsNothing]
        private UAWriteResult DeepClone()
        {
            // The copy constructor creates a UAWriteResult, so cloning a derived instance produces
            // the base type.
            return new UAWriteResult(this);
        } // DeepClone

        #region Explicitly-defined out-of-band type conversions

        /// <summary>
        /// Gives COM clients access to the runtime type through the interface.
        /// </summary>
        Type ComTypes._UAWriteResult.GetType()
        {
            return base.GetType();
        }
        #endregion // Explicitly-defined out-of-band type conversions
    } // class UAWriteResult
}

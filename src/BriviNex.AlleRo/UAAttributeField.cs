using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Filtering;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// A field referring an attribute.
    /// </summary>
    /// <remarks>
    /// <para>
    /// An attribute field can be used as one of the select clauses in an OPC-UA event filter.
    /// </para>
    /// </remarks>

    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ComDefaultInterfaceAttribute(typeof(EasyOpc.UA.ComTypes._UAAttributeField))]
    [ComVisible(true)]
    [Designable]
    [Description("A field referring an attribute.")]
    [DisplayName("OPC-UA Attribute Field")]
    [Guid("EB40BE1D-2698-4376-872A-426F7AB7656E")]
    [Instances("BriviNex.EasyOpcFactory.UA.UAAttributeFieldInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class UAAttributeField : OperationArguments, EasyOpc.UA.ComTypes._UAAttributeField
    {
        /// <summary>
        /// A default value of the <see cref="Operand"/> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        // ReSharper disable once UnusedMember.Global
        public static UASimpleAttributeOperand DefaultOperand { get { return UASimpleAttributeOperand.Null; } }

        /// <summary>
        /// Tests two instances for equality. Returns a true value if the instances are equal.
        /// </summary>
        /// <param name="left">The left-hand side of the comparison.</param>
        /// <param name="right">The right-hand side of the comparison.</param>
        /// <returns>True if the instances are equal, otherwise false.</returns>
        // ReSharper disable UnusedMember.Global
        public static bool operator ==([CanBeNull] UAAttributeField left, [CanBeNull] UAAttributeField right)
        {
            // The static Equals(object, object) handles null on either side, so comparing null
            // with null yields true and a null with an instance yields false, without calling a
            // member on a null reference.
            return Equals(left, right);
        }

        /// <summary>
        /// Tests two instances for inequality. Returns a true value if the instances are not equal.
        /// </summary>
        /// <param name="left">The left-hand side of the comparison.</param>
        /// <param name="right">The right-hand side of the comparison.</param>
        /// <returns>True if the instances are not equal, otherwise false.</returns>
        public static bool operator !=([CanBeNull] UAAttributeField left, [CanBeNull] UAAttributeField right)
        {
            // Kept as the exact negation of the equality operator so the two can never disagree.
            return !Equals(left, right);
        }

        /// <summary>
        /// Implicit conversion operator.
        /// </summary>
        /// <param name="simpleAttributeOperand">The <see cref="UASimpleAttributeOperand">UASimpleAttributeOperand</see> object.</param>
        /// <returns>A <see cref="UAAttributeField">UAAttributeField</see> object.</returns>
        [CanBeNull]
        [ContractAnnotation("null => null; notnull => notnull")]
        // ReSharper disable once UnusedMember.Global
        public static implicit operator UAAttributeField([CanBeNull] UASimpleAttributeOperand simpleAttributeOperand)
        {
            return FromUASimpleAttributeOperand(simpleAttributeOperand);
        }

        /// <summary>
        /// Converts <see cref="UASimpleAttributeOperand"/> object to an <see cref="UAAttributeField"/> object.
        /// </summary>
        /// <param name="simpleAttributeOperand">The <see cref="UASimpleAttributeOperand">UASimpleAttributeOperand</see> object.</param>
        /// <returns>A <see cref="UAAttributeField">UAAttributeField</see> object.</returns>
        [CanBeNull]
        [ContractAnnotation("null => null; notnull => notnull")]
        public static UAAttributeField FromUASimpleAttributeOperand([CanBeNull] UASimpleAttributeOperand simpleAttributeOperand)
        {
            // A null operand maps to a null field rather than throwing, which matches the contract
            // annotation and lets the implicit conversion pass nulls through.
            return simpleAttributeOperand == null ? null : new UAAttributeField(simpleAttributeOperand);
        }

        /// <summary>
        /// Convenience constructor.
        /// </summary>
        public UAAttributeField()
        {
            // Routes through Construct so the parameterless and copy-from-arguments paths both
            // start from DefaultOperand instead of a null operand.
            Construct();
        }

        /// <summary>
        /// Convenience constructor.
        /// </summary>
        /// <param name="state">The state.</param>
        /// <param name="operand">The simple attribute operand.</param>
        public UAAttributeField([CanBeNull] object state, [NotNull] UASimpleAttributeOperand operand)
            : base(state)
        {
            // Checked before the assignment so the operand field is never null, which Equals,
            // GetHashCode and ToString rely on.
            operand.RequiresNotNull("operand");

            _operand = operand;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="operationArguments">The operation arguments object to copy from.</param>
        public UAAttributeField([NotNull] OperationArguments operationArguments)
            : base(operationArguments.PassThroughNonNull("operationArguments"))
        {
            // Only the base arguments are copied from the source; the operand is reset to the
            // default because a plain OperationArguments carries none.
            Construct();
        }

        /// <summary>
        /// Convenience constructor.
        /// </summary>
        /// <param name="operand">The simple attribute operand.</param>
        public UAAttributeField([NotNull] UASimpleAttributeOperand operand)
        {
            operand.RequiresNotNull("operand");

            _operand = operand;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="attributeField">The filter object to copy from.</param>
        public UAAttributeField([NotNull] UAAttributeField attributeField)
            : base(attributeField.PassThroughNonNull("attributeField"))
        {
            // Copies the operand instead of sharing it, so later changes to the clone's operand
            // object do not reach the source field.
            _operand = new UASimpleAttributeOperand(attributeField.Operand);
        }

        /// <summary>
        /// The deserialization constructor.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Streaming context.</param>
        private UAAttributeField([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, "info"), context)
        {
            // Reads the value stored under "Operand" by GetObjectData; the two key strings must
            // stay identical or deserialization fails.
            _operand = info.GetObjectNotNull<UASimpleAttributeOperand>("Operand");
        }

        /// <summary>
        /// The simple attribute operand to which this field refers.
        /// </summary>
        [Description("The simple attribute operand to which this field refers.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DisplayName("Operand")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.Filtering.UASimpleAttributeOperandInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(UASimpleAttributeOperand))]
        [NotNull]
        public UASimpleAttributeOperand Operand
        {
            [Pure]
            get { return _operand; }
            set
            {
                // Null is rejected here, which keeps the non-null rule for the operand even after
                // construction.
                value.RequiresNotNull("value");

                _operand = value;
            }
        }

        // ReSharper disable RedundantOverridenMember
        /// <summary>
        /// Tests whether the argument object is equal to this object.
        /// </summary>
        /// <param name="obj">The object to compare this object to.</param>
        /// <returns>True if objects are equal, otherwise false.</returns>
        /// <remarks>
        /// Just testing data fields.
        /// </remarks>
        public override bool Equals([CanBeNull] object obj)
        {
            // See example in http://msdn.microsoft.com/en-us/library/bsc2ak47.aspx.

            if (obj == null)
                return false;

            // Same-instance shortcut; it skips the base comparison and the operand comparison.
            if (ReferenceEquals(this, obj))
                return true;

            // Requires the exact runtime type, so the comparison stays symmetric; the class is
            // sealed, so this rejects only unrelated types.
            if (obj.GetType() != GetType())
                return false;

            // The type check above guarantees that this cast succeeds.
            return Equals((UAAttributeField)obj);
        }
        // ReSharper restore RedundantOverridenMember

        /// <summary>
        /// Tests whether the argument object is equal to this object.
        /// </summary>
        /// <param name="other">The object to compare this object to.</param>
        /// <returns>True if objects are equal, otherwise false.</returns>
        /// <remarks>
        /// Just testing data fields.
        /// Strongly-typed version of the <see cref="Equals(object)">Equals(object)</see>
        /// method, which avoids a typecast.
        /// </remarks>
        public bool Equals([CanBeNull] UAAttributeField other)
        {
            // Null is never equal to an instance; the reference check avoids recursing into the
            // overloaded operators.
            if (ReferenceEquals(other, null))
                return false;

            // Base data (such as state) must match as well as the operand, so two fields with the
            // same operand but different base data are unequal.
            if (!base.Equals(other))
                return false;

            // Operand is never null here because every constructor and the setter enforce that.
            return Operand.Equals(other.Operand);
        }

        /// <summary>
        /// Gets the hash code of this object.
        /// </summary>
        /// <returns>The hash code.</returns>
        /// <remarks>
        /// Just hashing data fields.
        /// </remarks>
        public override int GetHashCode()
        {
            // Combines the same two parts that Equals compares, so equal fields hash equally.
            // Multiplication binds tighter than XOR: for a base hash 1 and an operand hash 2 the
            // result is (1 * 397) ^ 2 = 399.
            return base.GetHashCode() * 397 ^ Operand.GetHashCode();
        }

        // ReSharper disable RedundantOverridenMember
        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        [NotNull]
        public override string ToString()
        {
            // Shows only the operand; the invariant culture keeps the text independent of the
            // thread's culture.
            return string.Format(CultureInfo.InvariantCulture, "{0}", Operand);
        }
        // ReSharper restore RedundantOverridenMember

        /// <summary>
        /// Creates a deep clone of this object.
        /// </summary>
        /// <returns>Deep clone of this object.</returns>
        public override object Clone()
        {
            // Clone goes through the copy constructor, which also copies the operand.
            return DeepClone();
        }


        /// <summary>
        /// Sets the <see cref="SerializationInfo"/> with the data needed to serialize this object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to populate with data. Must not be null.</param>
        /// <param name="context">The destination for this serialization.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="info"/> is a null reference.</exception>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Checked before the base call so a null argument fails with this parameter name.
            info.RequiresNotNull("info");

            base.GetObjectData(info, context);
            // The key must match the one read by the deserialization constructor.
            info.AddValue("Operand", Operand);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string EasyOpc.UA.ComTypes._UAAttributeField.DisplayString
        {
            get { return ToString(); }
        }

        void EasyOpc.UA.ComTypes._UAAttributeField.SetState(object state)
        {
            base.SetState(state);
        }

        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);
            // The base part is read first so the XML order matches WriteXmlElement; a missing
            // element falls back to DefaultOperand.
            Operand = reader.DeserializeWithDefault("Operand", XmlNs, DefaultOperand);
        }

        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // The order must mirror ReadXmlElement; the default is passed so a value equal to it
            // can be left out of the output.
            writer.SerializeWithDefault("Operand", XmlNs, Operand, DefaultOperand);
        }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            get { return ObjectUtilities.DataContractStaticNamespace<UAAttributeField>(this); }
        }

        [NotNull]
        private UAAttributeField DeepClone()
        {
            return new UAAttributeField(this);
        }

        private void Construct()
        {
            ResetOperand();
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        private void ResetOperand()
        {
            // Assigned through the property so the non-null check applies.
            Operand = DefaultOperand;
        }

        private bool ShouldSerializeOperand()
        {
            // Used by the designer serialization convention to skip an operand that matches the
            // default.
            return Operand != DefaultOperand;
        }


        System.Type EasyOpc.UA.ComTypes._UAAttributeField.GetType()
        {
            return base.GetType();
        }


        /// <summary>
        /// The simple attribute operand to which this field refers.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UASimpleAttributeOperand _operand;
    }
}

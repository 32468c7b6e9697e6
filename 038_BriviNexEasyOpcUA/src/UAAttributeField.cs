using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.UA.ComTypes;
using BriviNex.EasyOpc.UA.Filtering;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// UAAttributeField.
    /// </summary>
    [Designable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_UAAttributeField))]
    [ComVisible(true)]
    [Guid("EB40BE1D-2698-4376-872A-426F7AB7656E")]
    [CLSCompliant(true)]
    [Instances("BriviNex.EasyOpcFactory.UA.UAAttributeFieldInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Description("A field referring an attribute.")]
    [Serializable]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class UAAttributeField : OperationArguments, _UAAttributeField
    {
        #region Properties

        /// <summary>
        /// Gets the default <see cref="Operand"/>.
        /// </summary>
        /// <value>
        /// The default <see cref="Operand"/>.
        /// </value>
        [NotNull]
        public static UASimpleAttributeOperand DefaultOperand
        {
            get
            {
                // Contract
                ContractUtils.EnsuresNotNullResult<UASimpleAttributeOperand>();

                return null;
            }
        }

        #endregion

        #region BinarySerializable Members

        /// <summary>
        /// Initializes a new instance of the <see cref="UAAttributeField"/>
        /// class from serialized data contained in a <see cref="SerializationInfo"/>.
        /// </summary>
        /// <param name="info">
        /// The <see cref="SerializationInfo"/> that contains the serialized data.
        /// </param>
        /// <param name="context">
        /// The <see cref="StreamingContext"/> that contains the source of the serialized data.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        private UAAttributeField([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Contract
            ContractUtils.RequiresNotNull(info, "info");

            Operand = (UASimpleAttributeOperand)info.GetValue("Operand", typeof(UASimpleAttributeOperand));
        }

        #endregion

        #region Operators

        /// <summary>
        /// Determines whether two specified instances of <see cref="UAAttributeField"/> are equal.
        /// </summary>
        /// <param name="left">
        /// The first <see cref="UAAttributeField"/> to compare
        /// or <b>null</b> reference (<b>Nothing</b> in Visual Basic).
        /// </param>
        /// <param name="right">
        /// The second <see cref="UAAttributeField"/> to compare
        /// or <b>null</b> reference (<b>Nothing</b> in Visual Basic).
        /// </param>
        /// <returns>
        /// True if <paramref name="left"/> and <paramref name="right"/> are equal; otherwise false.
        /// </returns>
        public static bool operator ==([CanBeNull] UAAttributeField left, [CanBeNull] UAAttributeField right)
        {
            // The static Object.Equals returns true when both are null and false when only one is.
            // Otherwise it calls the virtual Equals, so the operators never throw on null
            // operands.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether two specified instances of <see cref="UAAttributeField"/> are not equal.
        /// </summary>
        /// <param name="left">
        /// The first <see cref="UAAttributeField"/> to compare
        /// or <b>null</b> reference (<b>Nothing</b> in Visual Basic).
        /// </param>
        /// <param name="right">
        /// The second <see cref="UAAttributeField"/> to compare
        /// or <b>null</b> reference (<b>Nothing</b> in Visual Basic).
        /// </param>
        /// <returns>
        /// True if <paramref name="left"/> and <paramref name="right"/> are different; otherwise false.
        /// </returns>
        public static bool operator !=([CanBeNull] UAAttributeField left, [CanBeNull] UAAttributeField right)
        {
            // Defined as the exact negation of ==, so the two operators always agree.
            return !Equals(left, right);
        }

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="UAAttributeField"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAAttributeField()
        {
            // Only the parameterless constructor calls Construct.
            Construct();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAAttributeField"/> class.
        /// </summary>
        /// <param name="state">
        /// The state.
        /// </param>
        /// <param name="operand">
        /// The simple attribute operand.
        /// </param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAAttributeField([CanBeNull] object state, [NotNull] UASimpleAttributeOperand operand)
            : base(state)
        {
            // Contract
            ContractUtils.RequiresNotNull(operand, "operand");

            Operand = operand;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAAttributeField"/> class.
        /// </summary>
        /// <param name="operationArguments">
        /// The operation arguments.
        /// </param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAAttributeField([NotNull] OperationArguments operationArguments)
            : base(operationArguments)
        {
            // Contract
            ContractUtils.RequiresNotNull(operationArguments, "operationArguments");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAAttributeField"/> class.
        /// </summary>
        /// <param name="operand">
        /// The simple attribute operand.
        /// </param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAAttributeField([NotNull] UASimpleAttributeOperand operand)
        {
            // Contract
            ContractUtils.RequiresNotNull(operand, "operand");

            Operand = operand;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAAttributeField"/> class.
        /// </summary>
        /// <param name="attributeField">
        /// The attribute field.
        /// </param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public UAAttributeField([NotNull] UAAttributeField attributeField)
            : base(attributeField)
        {
            // Contract
            ContractUtils.RequiresNotNull(attributeField, "attributeField");

            Operand = attributeField.Operand;
        }

        #endregion

        /// <summary>
        /// User-defined conversion from <see cref="UASimpleAttributeOperand"/> to <see cref="UAAttributeField"/>.
        /// </summary>
        /// <param name="simpleAttributeOperand">
        /// Simple attribute operand.
        /// </param>
        /// <returns>
        /// Resulting <see cref="UAAttributeField"/> instance
        /// or <b>null</b> reference (<b>Nothing</b> in Visual Basic), if <paramref name="simpleAttributeOperand"/> is <b>null</b> reference.
        /// </returns>
        [return: CanBeNull]
        public static implicit operator UAAttributeField([CanBeNull] UASimpleAttributeOperand simpleAttributeOperand)
        {
            // Delegates to the named method so languages without operator overloading get the same
            // conversion.
            return FromUASimpleAttributeOperand(simpleAttributeOperand);
        }

        /// <summary>
        /// Converts <see cref="UASimpleAttributeOperand"/> to <see cref="UAAttributeField"/>.
        /// </summary>
        /// <param name="simpleAttributeOperand">
        /// Simple attrubute operand.
        /// </param>
        /// <returns>
        /// Resulting <see cref="UAAttributeField"/> instance
        /// or <b>null</b> reference (<b>Nothing</b> in Visual Basic), if <paramref name="simpleAttributeOperand"/> is <b>null</b> reference.
        /// </returns>
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        [CanBeNull]
        public static UAAttributeField FromUASimpleAttributeOperand([CanBeNull] UASimpleAttributeOperand simpleAttributeOperand)
        {
            // A null operand maps to null instead of throwing, so the implicit conversion passes
            // null through.
            if (simpleAttributeOperand == null)
                return null;
            return new UAAttributeField(simpleAttributeOperand);
        }

        #region Public Instance Properties

        /// <summary>
        /// Gets or sets the simple attribute operand to which this fields refers.
        /// </summary>
        /// <value>
        /// The simple attribute operand to which this fields refers.
        /// </value>
        /// <exception cref="ArgumentNullException">
        /// The value being assigned is a null reference (<b>Nothing</b> in Visual Basic).
        /// </exception>
        [PropertyBehavior(true)]
        [Description("The simple attribute operand to which this fields refers.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [ValidValues(typeof(UASimpleAttributeOperand))]
        [ValidValues("BriviNex.EasyOpcFactory.UA.Filtering.UASimpleAttributeOperandInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public UASimpleAttributeOperand Operand
        {
            [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
            get { return _operand; }
            set { _operand = value; }
        }
        private UASimpleAttributeOperand _operand;

        #endregion

        #region Object
        
        /// <summary>
        /// Indicates whether this instance and a specified object are equal.
        /// </summary>
        /// <param name="obj">
        /// Another object to compare to.
        /// </param>
        /// <returns>
        /// True if <paramref name="obj"/> and this instance are the same type and represent the same value; otherwise, false.
        /// </returns>
        public override bool Equals([CanBeNull] object obj)
        {
            if (obj == null)
                return false;
            // Same reference is equal without comparing members.
            if (ReferenceEquals(this, obj))
                return true;
            // An exact runtime type match is required, so an object of another type is never equal
            // even if it exposes the same members.
            if (obj.GetType() != GetType())
                return false;
            return Equals((UAAttributeField) obj);
        }

        #region / Equals /

        /// <summary>
        /// Determines whether the specified <see cref="UAAttributeField"/> is equal to this instance.
        /// </summary>
        /// <param name="other">
        /// Represents the <see cref="UAAttributeField"/> to compare with this instance.
        /// </param>
        /// <returns>
        /// True if the specified <see cref="UAAttributeField"/> is equal to this instance.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool Equals([CanBeNull] UAAttributeField other)
        {
            // A null argument is never equal, which keeps this overload consistent with
            // Equals(object).
            if (other == null)
                return false;

            // Two fields are equal only when the inherited argument data and the operand both
            // match. The operand is compared through its own Equals, so Operand must be non-null
            // on this instance.
            return (base.Equals(other)
                && Operand.Equals(other.Operand));
        }

        #endregion

        #region / GetHashCode /

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        public override int GetHashCode()
        {
            // Unchecked lets the multiply wrap on overflow instead of throwing.
            unchecked
            {
                int result = base.GetHashCode();
                // The base hash is multiplied by the odd prime 397 and XORed with the operand
                // hash. For example, a base hash of 5 and an operand hash of 7 give 5*397 = 1985,
                // then 1985 ^ 7 = 1990. Fields that are equal under Equals hash alike because both
                // methods use the same two parts.
                result = (result * 397) ^ Operand.GetHashCode();
                return result;
            }
        }

        #endregion
        
        #region / ToString /

        /// <summary>
        /// Returns a <see cref="String"/> that represents the current <see cref="Object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="String"/> that represents the current <see cref="Object"/>.
        /// </returns>
        [NotNull]
        public override string ToString()
        {
            // Invariant culture keeps the text independent of the current thread culture. A null
            // operand formats as an empty string.
            return string.Format(CultureInfo.InvariantCulture, "{0}", Operand);
        }
        #endregion

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Returns a deep copy of the ObjectModel.OperationArguments instance.
        /// </summary>
        public override object Clone()
        {
            // Clone delegates to DeepClone so that changing the copy's operand does not touch this
            // instance.
            return DeepClone();
        }

        #endregion

        #region BinarySerializable Members

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> instance with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">
        /// The destination <see cref="SerializationInfo"/> to populate with data.
        /// </param>
        /// <param name="context">
        /// The destination context for the serialization.
        /// </param>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [System.Security.SecurityCritical]  // Satisfies code analysis
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Preconditions
            NoContract.RequiresNotNull(info, "info");

            // Base data is added first. The "Operand" key name is part of the stored binary form,
            // so renaming it changes what existing data contains.
            base.GetObjectData(info, context);
            info.AddValue("Operand", Operand);
        }

        #endregion

        #region _UAAttributeField Members

        string _UAAttributeField.DisplayString
        {
            // COM clients get the same text as ToString through this member.
            get { return ToString(); }
        }

        void _UAAttributeField.SetState(object state)
        {
            // Exposes the base state setter to COM callers through the interface.
            base.SetState(state);
        }

        #endregion

        #region XML Serialization

        /// <summary>
        /// Reads the representation of this instance from the current element of the specified XML reader.
        /// </summary>
        /// <param name="reader">
        /// The XML reader to read from.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // The base elements are read before the operand because XML is read sequentially. This
            // order must match WriteXmlElement.
            base.ReadXmlElement(reader);

            // When the Operand element is absent, the property falls back to DefaultOperand.
            Operand = reader.DeserializeWithDefault<UASimpleAttributeOperand>("Operand", XmlNs, DefaultOperand);
        }

        /// <summary>
        /// Saves the representation of this instance to the specified XML writer.
        /// </summary>
        /// <param name="writer">
        /// The XML writer to write to.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // The write order (base elements, then Operand) must mirror ReadXmlElement.
            base.WriteXmlElement(writer);

            // DefaultOperand is passed here and also used on reading, so the default must be the
            // same on both sides.
            writer.SerializeWithDefault("Operand", XmlNs, Operand, DefaultOperand);
        }

        /// <summary>
        /// XML namespace for this class.
        /// </summary>
        [NotNull]
        private string XmlNs
        {
            get
            {
                // Contract
                ContractUtils.EnsuresNotNullResult<string>();

                return null;
            }
        }

        #endregion

        #region Private Metods

        /// <summary>
        /// Returns a new instance of <see cref="UAAttributeField"/> that is a deep clone of this instance.
        /// </summary>
        /// <returns>
        /// A new instance of <see cref="UAAttributeField"/>.
        /// </returns>
        [NotNull]
        private UAAttributeField DeepClone()
        {
            // Contract
            ContractUtils.EnsuresNotNullResult<UAAttributeField>();

            return null;
        }

        #endregion

        #region Invariants

        /// <summary>
        /// Object invariant.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion

        #region Defaults

        /// <summary>
        /// The designer finds ResetXxx and ShouldSerializeXxx by name through reflection. Renaming
        /// either method or the property breaks the "Reset" command and the code-generation
        /// decision.
        /// </summary>
        private void ResetOperand()
        {
            Operand = DefaultOperand;
        }

        private bool ShouldSerializeOperand()
        {
            // Operand is only written to designer code when it differs from DefaultOperand.
            return Operand != DefaultOperand;
        }

        #endregion

        #region _UAAttributeField Members

        /// <summary>
        /// Object.GetType is not reachable through a COM interface, so the type is exposed
        /// explicitly here.
        /// </summary>
        Type _UAAttributeField.GetType()
        {
            return base.GetType();
        }

        #endregion
    }
}

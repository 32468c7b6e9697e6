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
using BriviNex.BaseLib.OperationModel.ComTypes;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml;

namespace BriviNex.BaseLib.OperationModel
{
    /// <summary>
    /// Holds an Object value as an argument to some operation.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)] // IDispatch-only, or otherwise it would allow late binding for properties
    [ComDefaultInterface(typeof(_ValueArguments))]
    [ComVisible(true)]
    [Description("Holds an Object value as an argument to some operation.")]
    [Guid("92D39BBB-5701-4E07-A4C0-9DA1D7EC9EAB")]
    [CLSCompliant(true)]
    [Designable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [MembersFrom(typeof(_OperationArguments))]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances("BriviNex.BaseLibFactory.OperationModel.ValueArgumentsInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    public class ValueArguments : OperationArguments, _ValueArguments
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ValueArguments()
            : base()
        {
        }

        /// <summary>
        /// Cloning constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public ValueArguments([NotNull] ValueArguments valueArguments)
            : base(valueArguments)
        {
            ContractUtils.RequiresNotNull(valueArguments, "valueArguments");

            // The Value reference is shared with the source, not copied, so both instances point
            // at the same object. The setter also runs CheckValue.
            Value = valueArguments.Value;
        }

        /// <summary>
        /// Parametric constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ValueArguments([CanBeNull] object value)
        {
            // The base class is built with its parameterless constructor, and the value then goes
            // through the virtual CheckValue.
            Value = value;
        }

        /// <summary>
        /// Parametric constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ValueArguments([CanBeNull] object state, [CanBeNull] object value)
            : base(state)
        {
            Value = value;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ValueArguments([NotNull] OperationArguments operationArguments)
            : base(operationArguments)
        {
            // Only the base state is copied. Value keeps its default of null.
            ContractUtils.RequiresNotNull(operationArguments, "operationArguments");
        }

        /// <summary>
        /// Parametric constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ValueArguments([NotNull] OperationArguments operationArguments, [CanBeNull] object value)
            : base(operationArguments)
        {
            ContractUtils.RequiresNotNull(operationArguments, "operationArguments");

            Value = value;
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected ValueArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");

            // "Value" must match the key written in GetObjectData. The value also goes through
            // CheckValue, so a derived class may reject stored data.
            Value = info.GetValue("Value", typeof(object));
        }

        /// <summary>
        /// Reports whether the two ValueArguments classes are the same.
        /// </summary>
        public static bool operator ==([CanBeNull] ValueArguments args1, [CanBeNull] ValueArguments args2)
        {
            // If both are null, or both are same instance, return true
            if (ReferenceEquals(args1, args2))
                return true;

            // If either is null return false
            if (ReferenceEquals(args1, null) || ReferenceEquals(args2, null))
                return false;

            // Equals(object) checks that both runtime types match, so instances of different
            // derived types are never equal.
            return args1.Equals(args2);
        }

        /// <summary>
        /// Reports whether the two ValueArguments classes are not the same.
        /// </summary>
        public static bool operator !=([CanBeNull] ValueArguments args1, [CanBeNull] ValueArguments args2)
        {
            return (!(args1 == args2));
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        [Description("Gets or sets the value that is an argument to the operation.")]
        [DataMember]
        [DefaultValue(null)]
        [PropertyBehavior(true)]
        public object Value
        {
            get { return _value; }
            set
            {
                // The check runs before the field is assigned, so a value that throws leaves the
                // old value in place.
                CheckValue(value);
                _value = value;
            }
        }

        /// <summary>
        /// Gets the value type.
        /// </summary>
        [DefaultValue(null)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [Description("Returns the type of the Value, or null if there is no value.")]
        public System.Type ValueType
        {
            get
            {
                if (Value == null)
                    return null;
                return Value.GetType();
            }
        }

        /// <summary>
        /// Tests for equality.
        /// </summary>
        public override bool Equals(Object obj)
        {
            // Comparing exact runtime types keeps equality symmetric between this class and its
            // subclasses.
            if (obj == null || GetType() != obj.GetType())
                return false;
            ValueArguments other = (ValueArguments) obj;
            return base.Equals(obj) && Equals(other);
        }

        /// <summary>
        /// Gets hash code.
        /// </summary>
        public override int GetHashCode()
        {
            // XOR with 0 leaves the result unchanged. The hash combines the base hash with the
            // hash of Value, in line with how Equals compares Value.
            return base.GetHashCode()
                   ^ ObjectUtilities.GetHashCode(Value)
                   ^ 0;
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        public override string ToString()
        {
            // A null Value gives an empty string rather than null, so the COM DisplayString is
            // never null.
            return Value?.ToString() ?? string.Empty;
        }

        /// <summary>
        /// Creates a new object that is a copy of this instance.
        /// </summary>
        public override object Clone()
        {
            return DeepClone();
        }


        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination for this serialization.</param>
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SecurityCritical]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");
            base.GetObjectData(info, context);
            // The key "Value" must stay the same as the one read by the deserialization
            // constructor. The base data is written first.
            info.AddValue("Value", Value);
        }


        #region // _ValueArguments Members

        /// <summary>
        /// ReadOnly. Gets display text presented in the user interface.
        /// </summary>
        string _ValueArguments.DisplayString
        {
            get { return ToString(); }
        }

        /// <summary>
        /// Reinitializes the OperationArguments class.
        /// </summary>
        void _ValueArguments.SetState(object state)
        {
            SetState(state);
        }

        /// <summary>
        /// Sets the value.
        /// </summary>
        void _ValueArguments.SetValue(object value)
        {
            Value = value;
        }


        #endregion // _ValueArguments Members


        /// <summary>
        /// Method that checks the value.
        /// </summary>
        /// <remarks>
        /// Derived classes can override this method to enforce any rules that check the Value. An exception can be thrown if Value is invalid.
        /// </remarks>
        protected virtual void CheckValue([CanBeNull] object value)
        {
        }

        /// <summary>
        /// Tests for equality.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] ValueArguments other)
        {
            ContractUtils.RequiresNotNull(other, "other");

            // bases have already been compared
            return Equals(Value, other.Value);
        }

        /// <summary>
        /// This method is called from <see cref="ReadXml">ReadXml</see> after setting both base properties.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);

            // Reading happens after the base elements, in the same order that WriteXmlElement
            // writes them. Changing the order on one side breaks round-tripping.
            Value = reader.DynamicDeserialize<object>("Value", XmlNs);
        }

        /// <summary>
        /// This method is called from <see cref="WriteXml">WriteXml</see> after writing both base properties.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);

            // The value is written after the base elements, in the namespace from XmlNs, to match
            // ReadXmlElement.
            writer.DynamicSerialize("Value", XmlNs, Value);
        }

        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                return XmlHelper.ObjectNs;
            }
        }

        [NotNull]
        ValueArguments DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<ValueArguments>();

            // There is no deep copy in this class; we unfortunately don't know how it should be done for the "Value"
            // property until we actually learn about its nature
            return new ValueArguments(this);
        }


        System.Type _ValueArguments.GetType()
        {
            // Gives COM clients the runtime type through the dispatch interface.
            return GetType();
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private object _value;
    }
}

using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Transfer;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml;

namespace BriviNex.EasyOpc.DataAccess.Connectivity
{
    /// <summary>
    /// Represents the collection of arguments of a read operation of an <see cref="EasyDAClient" />.
    /// </summary>
    [Serializable]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Instances("BriviNex.EasyOpcFactory.DataAccess.Connectivity.DAPropertyPointReadArgumentsInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [DefaultProperty("Value")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public sealed class DAPropertyPointReadArguments : ResultArguments
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DAPropertyPointReadArguments" /> class.
        /// </summary>
        public DAPropertyPointReadArguments()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAPropertyPointReadArguments" /> class.
        /// </summary>
        /// <param name="propertyPointReadArguments">The Read Arguments object to copy the values from.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public DAPropertyPointReadArguments([NotNull] DAPropertyPointReadArguments propertyPointReadArguments)
            : base(propertyPointReadArguments)
        {
            // The base copy constructor has already received the argument before this check runs.
            ContractUtils.RequiresNotNull(propertyPointReadArguments, "propertyPointReadArguments");
            Value = propertyPointReadArguments.Value;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAPropertyPointReadArguments" /> class.
        /// </summary>
        /// <param name="info">The object that holds the serialized object data.</param>
        /// <param name="context">The contextual information about the source or destination.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        DAPropertyPointReadArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base class has already deserialized its part before this check runs; the "Value"
            // entry is read back after it.
            ContractUtils.RequiresNotNull(info, "info");
            Value = info.GetValue("Value", typeof(object));
        }
        #endregion

        #region Equality operator overloads

        /// <summary>
        /// Indicates whether two instances of <see cref="DAPropertyPointReadArguments"/> are equal,
        /// i.e. their properties have the same values.
        /// </summary>
        /// <param name="left">The first instance to compare.</param>
        /// <param name="right">The second instance to compare.</param>
        /// <returns><b>true</b> if the instances' properties are equal; otherwise, <b>false</b>.</returns>
        public static bool operator ==([CanBeNull] DAPropertyPointReadArguments left,
            [CanBeNull] DAPropertyPointReadArguments right)
        {
            // Object.Equals handles same-reference and null cases itself, then calls the
            // overridden Equals(object). Two nulls compare equal.
            return Object.Equals(left, right);
        }

        /// <summary>
        /// Indicates whether two instances of <see cref="DAPropertyPointReadArguments"/> are NOT equal.
        /// </summary>
        /// <param name="left">The first instance to compare.</param>
        /// <param name="right">The second instance to compare.</param>
        /// <returns><b>true</b> if the instances are NOT equal; otherwise, <b>false</b>.</returns>
        public static bool operator !=([CanBeNull] DAPropertyPointReadArguments left,
            [CanBeNull] DAPropertyPointReadArguments right)
        {
            // Negating Object.Equals keeps != as the exact opposite of ==, including when either
            // side is null.
            return !Object.Equals(left, right);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets a generic Object value that is a successful result of the operation.
        /// </summary>
        [Category("Output")]
        [Description("Gets a generic Object value that is a successful result of the operation.")]
        [Display(AutoGenerateField = true, Order = 2900, ShortName = "Value")]
        [ColumnDisplay(MinimumWidth = 120)]
        [DataMember]
        [ArgumentDirections(ArgumentDirections.Out)]
        [CanBeNull]
        [DefaultValue(null)]
        [ValidValues("BriviNex.BaseLibFactory.ObjectInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValue(null)]
        [PropertyBehavior(true)]
        public object Value { get; set; }
        #endregion

        #region Public methods
        /// <summary>
        /// Assigns the content of the specified <c>valueResult</c> to the current <c>DAPropertyPointReadArguments</c>.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void Assign([NotNull] ValueResult valueResult)
        {
            // Only the argument is checked; nothing from valueResult is copied into this instance.
            ContractUtils.RequiresNotNull(valueResult, "valueResult");
        }
        #endregion

        #region Equality
        /// <summary>
        /// Determines whether the specified <see cref="DAPropertyPointReadArguments" /> has same values as the current one.
        /// </summary>
        /// <param name="other">The object to compare.</param>
        /// <returns>
        /// <b>true</b> if the objects are equal; otherwise, <b>false</b>.
        /// </returns>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool Equals([CanBeNull] DAPropertyPointReadArguments other)
        {
            // The cast to object avoids the overloaded == operator.
            if ((object)other == null)
                return false;
            // Object.Equals allows either Value to be null: two nulls count as equal, and one null
            // never equals a non-null value.
            return
                base.Equals(other)
                &&
                Object.Equals(Value, other.Value);
        }
        #endregion

        #region Overriding of Object

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object" /> is equal to the current <see cref="T:System.Object" />.
        /// </summary>
        /// <param name="obj">The <see cref="T:System.Object" /> to compare with the current <see cref="T:System.Object" />.</param>
        /// <returns>
        /// true if the specified <see cref="T:System.Object" /> is equal to the current <see cref="T:System.Object" />; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            // The checks run from cheapest to most specific: null first, then same reference, then
            // an exact runtime-type match.
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            // The cast cannot fail, because the exact type was just checked.
            var right = (DAPropertyPointReadArguments)obj;
            return Equals(right);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object" />.
        /// </returns>
        public override int GetHashCode()
        {
            // The hash combines the base hash with that of Value, so equal objects always hash
            // equally. ObjectUtilities.GetHashCode is used because Value may be null.
            return
                base.GetHashCode()
                ^
                ObjectUtilities.GetHashCode(Value);
        }

        /// <summary>
        /// Returns a <see cref="string" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="string" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // When the result holds an exception, the base text describes it; Value is then not
            // shown.
            if (Exception != null)
                return base.ToString();
            // A null Value gives an empty string rather than null, so ToString never returns null
            // on this path.
            return Value?.ToString() ?? "";
        }
        #endregion

        #region Implementation of ICloneable
        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        public override object Clone()
        {
            // Returns a new, separate DAPropertyPointReadArguments through DeepClone.
            return DeepClone();
        }
        #endregion

        #region Implementation of ISerializable
        /// <summary>
        /// Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo" />
        /// with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo" /> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="T:System.Runtime.Serialization.StreamingContext" />) for this serialization.
        /// This parameter is reserved and should be ignored by the application code.</param>
        /// <remarks>
        /// Serialization is rarely needed in the .NET World (which supports marshalling). Implement it only if strictly necessary.
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Base data is written first, then Value under the key "Value"; a reader must use the
            // same key.
            NoContract.RequiresNotNull(info, "info");
            base.GetObjectData(info, context);
            // Value is typed object, so it must itself be serializable for binary serialization to
            // succeed.
            info.AddValue("Value", Value);
        }
        #endregion

        #region Implementation of IXmlSerializable

        /// <summary>
        /// Deserializes this instance from a stream via an <see cref="XmlReader" />.
        /// </summary>
        /// <param name="reader">The reader.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // The base elements must be read before "Value", in the same order that
            // WriteXmlElement writes them, or the reader will be positioned on the wrong element.
            base.ReadXmlElement(reader);
            // Dynamic deserialization is used because Value can be of any runtime type, including
            // null.
            Value = reader.DynamicDeserialize<object>("Value", XmlNs);
        }

        /// <summary>
        /// Serializes this instance to a stream via an <see cref="XmlWriter" />.
        /// </summary>
        /// <param name="writer">The writer.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // The base elements are written first, then Value; ReadXmlElement depends on this
            // order.
            base.WriteXmlElement(writer);
            writer.DynamicSerialize("Value", XmlNs, Value);
        }
        #endregion

        #region Private methods and properties

        /// <summary>
        /// Gets the XML namespace to be used by inherited types.
        /// </summary>
        [NotNull]
        string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // This fixed namespace must be the same one used by both reading and writing XML,
                // or existing documents will no longer match.
                return "urn:BriviNex:Xml:EasyOpc:DataAccess:Connectivity";
            }
        }

        /// <summary>
        /// Creates a deep copy of the current instance.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        DAPropertyPointReadArguments DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<DAPropertyPointReadArguments>();
            // After the copy constructor runs, the input and output argument collections are
            // replaced with clones, so the copy does not share them with the original. A null
            // collection stays null.
            return
                new DAPropertyPointReadArguments(this)
                {
                    InputArguments = (Arguments)InputArguments.CloneIfNotNull(),
                    OutputArguments = (Arguments)OutputArguments.CloneIfNotNull(),
                };
        }
        #endregion
    }
}

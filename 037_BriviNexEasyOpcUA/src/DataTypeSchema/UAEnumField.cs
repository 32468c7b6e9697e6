using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Connectivity;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.ObjectMetadata;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.Toolkit;

namespace BriviNex.EasyOpc.UA.DataTypeSchema
{
    /// <summary>
    /// Provides metadata for a field of a custom OPC UA enumeration or option set data type.
    /// </summary>

    #region Declarations - Attribute(s)

    #pragma warning disable 618
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(ComTypes._UAEnumField))]
    [ComVisible(true)]
    [Description("Provides metadata for a field of a custom OPC UA enumeration or option set data type.")]
    [Designable(true)]
    [DisplayName("OPC UA Enum Field")]
    [Guid("A70C95DD-A5C4-4516-8F01-3CA835AC27F5")]
    #pragma warning restore 618

    #endregion
    public class UAEnumField : UAEnumValue, ComTypes._UAEnumField
    {
        #region Fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string name = string.Empty;

        #endregion

        #region Creation and initialization

        /// <summary>
        /// Creates a new instance of the object.
        /// </summary>

        public UAEnumField()
        {
        }

        /// <summary>
        /// Creates a new instance of the object by copying properties from another instance,
        /// or a compatible object (copy constructor).
        /// </summary>

        /// <param name="enumField">
        ///   Another instance of the same type to copy the properties from.
        /// </param>

        public UAEnumField([NotNull] UAEnumField enumField)
            : base(enumField.PassThroughNonNull(nameof(enumField)))
        {
            // The name is read through the public property of the source, so the copy always
            // receives a non-null string.
            this.name = enumField.Name;
        }

        /// <summary>
        /// Creates a new instance of the object.
        /// </summary>

        /// <param name="value">
        /// Enum field value as a number.
        /// </param>
        /// <param name="name">
        /// Enum field name.
        /// </param>

        public UAEnumField(long value, [NotNull] string name) :
            base(value)
        {
            Always.RequiresNotNull(name, nameof(name));
            this.name = name;
        }

        /// <summary>
        /// Serialization initialization.
        /// </summary>

        /// <param name="info">
        ///  Serialization information  (needed for XML serialization).
        /// </param> 
        /// <param name="context">
        ///  Streaming context (needed for XML serialization).
        /// </param>

        protected UAEnumField([NotNull] SerializationInfo info, StreamingContext context)
            : base(info.PassThroughNonNull(nameof(info)), context)
        {
            // The key must match the one written in GetObjectData, which uses nameof(Name);
            // renaming the property changes both sides together.
            this.name = info.GetStringNotNull(nameof(Name));
        }

        /// <summary>
        /// Creates an instance of the class based on a SDK <see cref="Opc.Ua.EnumField"/> instance.
        /// </summary>

        /// <param name="sdkEnumField">
        /// The OPC UA SDK <see cref="Opc.Ua.EnumField"/> instance.
        /// </param>
        /// <param name="converter">
        /// Converter to be used for any conversions that are needed.
        /// </param>
        
        internal UAEnumField([NotNull] Opc.Ua.EnumField sdkEnumField, [NotNull] UAConverter converter) 
            : base(Check.PassThroughNonNull(sdkEnumField, nameof(sdkEnumField)), Check.PassThroughNonNull(converter, nameof(converter)))
        {
            // The SDK field may carry a null name; it is stored as empty so Name keeps its
            // non-null rule.
            this.name = sdkEnumField.Name ?? "";
        }

        #endregion

        #region Public operators - comparison

        /// <summary>
        /// Implements the equality operator == for the class.
        /// </summary>
        /// <returns>
        /// <b>true</b> if the compared values are equal, <b>false</b> otherwise.
        /// </returns>

        public static bool operator ==([CanBeNull]UAEnumField? left, [CanBeNull]UAEnumField? right)
        {
            // Delegate to the Equals operation
            return Equals(left, right);
        }

        /// <summary>
        /// Implements the inequality operator != for the class.
        /// </summary>
        /// <returns>
        /// <b>true</b> if the compared values are not equal, <b>false</b> otherwise.
        /// </returns>

        public static bool operator !=([CanBeNull]UAEnumField? left, [CanBeNull]UAEnumField? right)
        {
            // Delegate to the Equals operation
            return !Equals(left, right);
        }

        #endregion

        #region Public properties

        /// <summary>
        /// A name for the field that is unique within the enum definition.
        /// </summary>

        [DefaultValue("")]
        [Description("A name for the field that is unique within the enum definition.")]
        [DisplayName("Name")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string Name
        {
            get { return this.name; }
            // Null is rejected with an exception for .NET callers, matching the InvalidValue
            // attribute; the COM setter instead turns null into an empty string.
            set { this.name = value.PassThroughNonNull(nameof(value)); }
        }

        #endregion

        #region Object identity methods - public

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">
        ///   The object to compare with the current object.
        /// </param>
        /// <returns>
        ///   <b>true</b> if the specified object is equal to the current object, otherwise <b>false</b>.
        /// </returns>

        public override bool Equals(object? obj)
        {
            if (ReferenceEquals(null, obj))
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            // Exact type match keeps equality symmetric with subclasses and with plain UAEnumValue
            // instances holding the same number.
            if (obj.GetType() != this.GetType())
                return false;

            return Equals((UAEnumField)obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current object.
        /// </returns>

        public override int GetHashCode()
        {
            unchecked
            {
                // Combines the base hash with the name using the multiplier 397; unchecked lets
                // the product wrap instead of throwing on overflow, e.g. a base hash near
                // int.MaxValue times 397. Name must be part of the hash because Equals compares
                // it.
                return (base.GetHashCode() * 397) ^ this.name.GetHashCode();
            }
        }

        /// <summary>
        /// Performs cloning of the object, with possible exception of properties excluded from cloning
        /// for various, mostly legacy, reasons.
        /// </summary>

        /// <returns>
        ///  The newly created object instance.
        /// </returns> 

        #pragma warning disable 618
        public override object Clone()
        {
            // Cloning goes through the copy constructor, so both the base value and the name are
            // copied.
            return this.DeepClone();
        }
        #pragma warning restore 618

        /// <summary>
        /// Sets the <see cref="SerializationInfo"/> with information about the object.
        /// This member supports .NET Framework platform.
        /// </summary>

        /// <param name="info">
        /// Serialization information.
        /// </param>
        /// <param name="context">
        /// Streaming context.
        /// </param>

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));
            // Base data is written first, then the name; the serialization constructor reads the
            // name by key, so order matters only for readability of the stream.
            base.GetObjectData(info, context);
            info.AddValue(nameof(Name), this.Name);
        }
        #endregion

        #region Implementation of _UAEnumField

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UAEnumField.DisplayString { 
            get { return ToString(); } 
        }

        #endregion


        #region Implementation of _UAEnumValue

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UAEnumField.Description {
            // Forwards to the _UAEnumValue implementation so both COM interfaces share one
            // Description and DisplayName storage.
            get { return ((ComTypes._UAEnumValue)this).Description; }
            set { ((ComTypes._UAEnumValue)this).Description = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UAEnumField.DisplayName {
            get { return ((ComTypes._UAEnumValue)this).DisplayName; }
            set { ((ComTypes._UAEnumValue)this).DisplayName = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UAEnumField.Name {
            get { return this.name; }
            // COM callers may pass a null string; it is stored as empty instead of throwing so
            // Name never holds null.
            set { this.name = value ?? ""; }
        }

        #endregion

        #region Private methods - comparison

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="other">
        /// The object to compare with the current object.
        /// </param>
        /// <returns>
        /// <b>true</b> if the specified object is equal to the current object, otherwise <b>false</b>.
        /// </returns>

        protected bool Equals([NotNull] UAEnumField other)
        {
            Always.RequiresNotNull(other, nameof(other));
            // Uses ordinal string equality, so names differing only in case are different fields.
            return (base.Equals(other) && this.name == other.name);
        }
        #endregion

        #region Private methods - XML Serialization
        /// <summary>
        /// Reads an object of the given type from XML, using the specified <see cref="XmlReader">XmlReader</see>.
        /// </summary>
        /// <remarks>
        /// The method requires that the reader is pointing at a start element corresponding to the type,
        /// or one of its base types.  Use e.g. <see cref="XmlReader.ReadStartElement(string, string)" />
        /// with appropriate arguments prior to calling this method, if needed.
        /// </remarks>
        /// <param name="reader">
        /// <see cref="XmlReader">XmlReader</see> to use.
        /// </param>

        protected override void ReadXmlElement(XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));
            // The base elements must be read before Name, because the elements are consumed in the
            // order WriteXmlElement emits them.
            base.ReadXmlElement(reader);
            // A missing Name element yields an empty string, mirroring the writer, which uses
            // empty as its default.
            this.Name = reader.ReadElementContentAsStringWithDefault(
                "Name", this.XmlNs, "");
        }

        /// <summary>
        /// Writes an object of the type to XML, using the specified <see cref="XmlWriter">XmlWriter</see>.
        /// </summary>
        /// <param name="writer">
        /// <see cref="XmlWriter">XmlWriter</see> to use.
        /// </param>

        protected override void WriteXmlElement(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));
            // Base elements are written first; ReadXmlElement depends on this order.
            base.WriteXmlElement(writer);
            writer.WriteElementStringWithDefault(
                "Name", this.XmlNs, this.Name, ""
            );
        }

        /// <summary>
        /// Gets the XML namespace.
        /// </summary>

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            // Namespace is taken from this type's data contract, so reader and writer always agree
            // on it.
            get { return ObjectUtilities.DataContractStaticNamespace(this); }
        }
        #endregion

        #region Private methods - cloning

        [NotNull]
        private UAEnumField DeepClone()
        {
            // Returns a UAEnumField even for subclasses, since only this class's copy constructor
            // is used.
            return new UAEnumField(this);
        }
        #endregion

        #region Object invariant method

        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // There is nothing to check here.
        }
        #endregion

        #region Implementation of COM interfaces

        Type ComTypes._UAEnumField.GetType()
        {
            return base.GetType();
        }
        #endregion
    }
}

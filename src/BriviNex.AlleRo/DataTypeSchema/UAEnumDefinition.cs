using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Runtime.InteropServices;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.EasyOpc.UA.DataTypeSchema
{
    /// <summary>
    /// Provides metadata for a custom OPC UA enumeration or option set data type.
    /// </summary>
    [Serializable]
    [Description("Provides metadata for a custom OPC UA enumeration or option set data type.")]
    [Designable(true)]
    [DisplayName("OPC UA Enum Definition")]
    [Guid("2B473216-74B9-44FD-85E4-F1E1625CE805")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._UAEnumDefinition))]
    [CLSCompliant(true)]
    [ComVisible(true)]
    public class UAEnumDefinition : UADataTypeDefinition, INonNullEnumerable<UAEnumField>, ComTypes._UAEnumDefinition
    {
        #region Public properties

        /// <summary>
        /// The collection of fields that make up the data type.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Please refer to the OPC Unified Architecture specification for details.
        /// </para>
        /// </remarks>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="value"/> is null.</exception>
        [Description("The collection of fields that make up the data type.")]
        [DisplayName("Fields")]
        [ItemNotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public Collection<UAEnumField> Fields { get; } = new Collection<UAEnumField>();

        #endregion

        #region Constructors and destructor

        /// <summary>
        /// Initializes a new object.
        /// </summary>
        public UAEnumDefinition()
        {
        }

        /// <summary>
        /// Initializes a new object with given initial values.
        /// </summary>
        /// <param name="fields">The collection of enumeration fields.</param>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="fields"/> is null.</exception>
        public UAEnumDefinition([NotNull] IEnumerable<UAEnumField> fields)
        {
            // The check runs before anything is added, so a null argument leaves the collection
            // untouched rather than partly filled.
            Always.RequiresNotNull(fields, nameof(fields));

            // Field objects are added by reference, not copied, so later changes to them through
            // the caller's references show up in this definition.
            Fields.AddRange(fields);
        }

        /// <summary>
        /// Initializes a new object with given initial values.
        /// </summary>
        /// <param name="fieldNames">The names of the enumeration fields.</param>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="fieldNames"/> is null.</exception>
        public UAEnumDefinition([NotNull] IEnumerable<string> fieldNames)
            : this(Always.PassThroughNonNull(fieldNames, nameof(fieldNames))
                   .Select((name, i) => new UAEnumField(i, name)))
        {
        }

        /// <summary>
        /// Initializes a new object from other object.
        /// </summary>
        /// <param name="enumDefinition">The other instance.</param>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="enumDefinition"/> is null.</exception>
        public UAEnumDefinition([NotNull] UAEnumDefinition enumDefinition)
            : base(Always.PassThroughNonNull(enumDefinition, nameof(enumDefinition)))
        {
            // Each field is cloned so that editing a field of the copy never changes the source
            // definition; a plain reference copy would share field objects between the two.
            Fields.AddRange(from field in enumDefinition.Fields
                            select field.TypedClone());
        }

        /// <summary>
        /// Initializes a new object from serialization information.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Serialization context.</param>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="info"/> is null.</exception>
        protected UAEnumDefinition([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // This replaces the empty collection from the property initializer with the
            // deserialized one; the auto-property is get-only, so it can be assigned only here in
            // a constructor.
            Fields = info.GetObjectNotNull<Collection<UAEnumField>>(nameof(Fields));
        }

        #endregion

        #region Public operators

        /// <summary>
        /// Compares two objects for equality, performing an equality comparison on their values.
        /// </summary>
        /// <param name="left">The left operand.</param>
        /// <param name="right">The right operand.</param>
        /// <returns>
        /// True if (<paramref name="left"/> equals <paramref name="right"/>).
        /// False otherwise.
        /// </returns>
        public static bool operator ==([CanBeNull] UAEnumDefinition left, [CanBeNull] UAEnumDefinition right)
        {
            // This is the static object.Equals, which returns true when both operands are null and
            // false when only one is, so neither operator throws on null.
            return Equals(left, right);
        }

        /// <summary>
        /// Compares two objects for inequality, performing an equality comparison on their values.
        /// </summary>
        /// <param name="left">The left operand.</param>
        /// <param name="right">The right operand.</param>
        /// <returns>
        /// True if (<paramref name="left"/> does not equal <paramref name="right"/>).
        /// False otherwise.
        /// </returns>
        public static bool operator !=([CanBeNull] UAEnumDefinition left, [CanBeNull] UAEnumDefinition right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Adds an enumeration field to the object.
        /// </summary>
        /// <param name="enumField">The enumeration field to add.</param>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="enumField"/> is null.</exception>
        public void Add([NotNull] UAEnumField enumField)
        {
            Always.RequiresNotNull(enumField, nameof(enumField));

            Fields.Add(enumField);
        }

        #endregion

        #region Public overridden methods

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// true if the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>; otherwise, false.
        /// </returns>
        /// <param name="obj">The <see cref="T:System.Object"/> to compare with the current <see cref="T:System.Object"/>.</param><exception cref="T:System.NullReferenceException">The <paramref name="obj"/> parameter is null.</exception><filterpriority>2</filterpriority>
        public override bool Equals(object obj)
        {
            // Because of the exact type check further down, an instance never equals an instance
            // of a derived type, even one with the same fields, which keeps equality symmetric
            // across the hierarchy.
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            // The cast cannot fail here: the exact type check above has already passed.
            return Equals((UAEnumDefinition) obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        /// <filterpriority>2</filterpriority>
        [SuppressMessage("Microsoft.Naming", "CA1721:PropertyNamesShouldNotMatchGetMethods", Justification="OPC property of particular type matches the established name.")]
        public override int GetHashCode()
        {
            unchecked
            {
                // Multiplying by 397 and XOR-ing mixes the base hash with the field hash;
                // unchecked lets the product wrap around instead of throwing OverflowException.
                // The field part must depend on the elements only, so that definitions that are
                // equal under SequenceEqual get the same hash.
                return base.GetHashCode() * 397
                    ^ Fields.HashCodeOfElements();
            }
        }

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </returns>
        /// <filterpriority>2</filterpriority>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification="Will not be null in normal circumstances.")]
        public override string ToString()
        {
            // Only the field count appears here, so two different definitions with the same number
            // of fields give the same text; this same text is exposed to COM as DisplayString.
            return $"Enum definition ({Fields.Count} fields)";
        }

        #endregion

        #region Implementation of ICloneable

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public override object Clone()
        {
            return DeepClone();
        }

        #endregion

        #region Implementation of IEnumerable

        IEnumerator IEnumerable.GetEnumerator()
        {
            // Both enumerators come straight from Fields, so changing Fields during enumeration
            // invalidates the enumerator in the usual Collection way.
            return Fields.GetEnumerator();
        }

        #endregion

        #region Implementation of IEnumerable<out UAEnumField>

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Collections.Generic.IEnumerator`1"/> that can be used to iterate through the collection.
        /// </returns>
        public IEnumerator<UAEnumField> GetEnumerator()
        {
            return Fields.GetEnumerator();
        }

        #endregion

        #region Implementation of ISerializable

        /// <summary>
        /// Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="info"/> is null.</exception>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base data is written before Fields, which matches the order in which the
            // deserialization constructor reads it.
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);
            // The entry name must stay equal to nameof(Fields), because the deserialization
            // constructor reads it under that exact key.
            info.AddValue(nameof(Fields), Fields);
        }

        #endregion

        #region Explicit interface implementation for ComTypes._UAEnumDefinition
	
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UAEnumDefinition.DisplayString
        {
            get { return ToString(); }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification="ActiveX/DCOM interop compatibility.")]
        System.Collections.ICollection ComTypes._UAEnumDefinition.Fields
	    {
            // The live collection is returned, not a copy, so COM clients see the same instance
            // that managed code changes.
            get { return Fields; }
	    }

	    void ComTypes._UAEnumDefinition.Add(object enumField)
        {
            // A non-null argument that is not a UAEnumField makes the cast throw
            // InvalidCastException, not ArgumentNullException.
            Add((UAEnumField) Always.PassThroughNonNull(enumField, "enumField"));
        }

        Type ComTypes._UAEnumDefinition.GetType()
        {
            return GetType();
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// true if the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>; otherwise, false.
        /// </returns>
        /// <param name="other">The <see cref="T:System.Object"/> to compare with the current <see cref="T:System.Object"/>.</param><exception cref="T:System.NullReferenceException">The <paramref name="other"/> parameter is null.</exception>
        protected bool Equals([NotNull] UAEnumDefinition other)
        {
            Always.RequiresNotNull(other, nameof(other));

            // Fields must be equal in number and order, element by element. The same fields in a
            // different order make the definitions unequal.
            return base.Equals(other)
                && Fields.SequenceEqual(other.Fields);
        }

        /// <summary>
        /// Reads contents of the object's XML element.
        /// </summary>
        /// <param name="reader">The read.</param>
        protected override void ReadXmlElement(XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));

            base.ReadXmlElement(reader);
            // SetRange replaces the current fields rather than appending to them, so reading into
            // an instance that already has fields does not duplicate them. A missing Fields
            // element gives an empty collection.
            Fields.SetRange(
                reader.DeserializeListOrEmpty(
                    "Fields",
                    XmlNs,
                    xmlReader => xmlReader.DeserializeNotNull<UAEnumField>("Element", XmlNs)));
        }

        /// <summary>
        /// Writes contents of the object as XML element.
        /// </summary>
        /// <param name="writer">The writer.</param>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));

            base.WriteXmlElement(writer);
            // An empty collection writes no Fields element at all; ReadXmlElement turns the
            // missing element back into an empty list, so the round trip keeps it.
            writer.SerializeSequenceIfNotEmpty("Fields", XmlNs, Fields, (xmlWriter, field) => xmlWriter.Serialize("Element", XmlNs, field));
        }

        #endregion

        #region Private properties

        /// <summary>
        /// XML namepace.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            [SuppressMessage("Gendarme.Rules.Design.Generic", "AvoidReferringToGenericInstanceOfSpecificTypeRule", Justification="Intentional, in this case.")]
            get { return this.DataContractStaticNamespace<UAEnumDefinition>(); }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Performs a deep copy of the object.
        /// </summary>
        /// <returns>
        /// Deep copy clone of this instance.
        /// </returns>
        [NotNull]
        private UAEnumDefinition DeepClone()
        {
            // The copy constructor clones each field, so the result shares no field objects with
            // this instance.
            return new UAEnumDefinition(this);
        }

        /// <summary>
        /// ResetFields and ShouldSerializeFields are found by name through the component-model
        /// convention; renaming either one breaks designer reset and serialization of Fields.
        /// </summary>
        private void ResetFields() { Fields.Clear(); }
        private bool ShouldSerializeFields() { return Fields.Count != 0; }

        #endregion
    }
}

using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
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
    /// Provides metadata for a field of a custom OPC UA enumeration or option set data type.
    /// </summary>
    [Serializable]
    [Description("Provides metadata for a field of a custom OPC UA enumeration or option set data type.")]
    [Designable(true)]
    [DisplayName("OPC UA Enum Field")]
    [Guid("A70C95DD-A5C4-4516-8F01-3CA835AC27F5")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._UAEnumField))]
    [CLSCompliant(true)]
    [ComVisible(true)]
    public class UAEnumField : UAEnumValue, ComTypes._UAEnumField
    {
        #region Public properties

        /// <summary>
        /// A name for the field that is unique within the enum definition.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Please refer to the OPC Unified Architecture specification for details.
        /// </para>
        /// </remarks>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="value"/> is null.</exception>
        [Description("A name for the field that is unique within the enum definition.")]
        [DefaultValue("")]
        [DisplayName("Name")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public string Name
        {
            get => _name;
            // Null is rejected here, which keeps the invariant that _name is never null;
            // GetHashCode and equality depend on that invariant.
            set => _name = Always.PassThroughNonNull(value, nameof(value));
        }

        #endregion

        #region Private fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _name = string.Empty;
        #endregion

        #region Constructors and destructor

        /// <summary>
        /// Initializes a new object.
        /// </summary>
        public UAEnumField()
        {
        }

        /// <summary>
        /// Initializes a new object and copies its data from given object.
        /// </summary>
        /// <param name="enumField">The other instance.</param>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="enumField"/> is null.</exception>
        public UAEnumField([NotNull] UAEnumField enumField)
            : base(Always.PassThroughNonNull(enumField, nameof(enumField)))
        {
            // The field is copied directly; the source Name is already known to be non-null, so no
            // check is needed.
            _name = enumField.Name;
        }

        /// <summary>
        /// Initializes a new object with given initial values.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification="The base class supports null.")]
        public UAEnumField(long value, [NotNull] string name)
            : base(value)
        {
            // The base constructor has already run when this check happens, but it only stores the
            // value, so a null name has no side effect beyond the exception.
            Always.RequiresNotNull(name, nameof(name));

            _name = name;
        }

        /// <summary>
        /// Initializes a new object from serialization information.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Serialization context.</param>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="info"/> is null.</exception>
        protected UAEnumField([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // The key is nameof(Name), which matches the literal "Name" written in GetObjectData;
            // both must stay in step.
            _name = info.GetStringNotNull(nameof(Name));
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
        public static bool operator ==([CanBeNull] UAEnumField left, [CanBeNull] UAEnumField right)
        {
            // The static object.Equals handles null operands, so this operator never throws.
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
        public static bool operator !=([CanBeNull] UAEnumField left, [CanBeNull] UAEnumField right)
        {
            return !Equals(left, right);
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
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            // This calls the protected typed overload. The exact type match above means the base
            // class's Equals(UAEnumValue) sees the same runtime type too.
            return Equals((UAEnumField) obj);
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
                // The hash folds in the base hash, which covers Description, DisplayName and
                // Value, so it stays consistent with equality, which compares those and the name.
                return base.GetHashCode() * 397
                    ^ _name.GetHashCode();
            }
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

        #region Implementation of ISerializable

        /// <summary>
        /// Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="info"/> is null.</exception>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);
            // A literal key is used here; it must match nameof(Name), which the deserialization
            // constructor reads.
            info.AddValue("Name", Name);
        }

        #endregion
	
        #region Explicit interface implementation for ComTypes._UAEnumField
	
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UAEnumField.DisplayString
        {
            get { return ToString(); }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UAEnumField.Description
        {
            // This goes through the base COM interface so a null from COM gets the same
            // null-to-empty conversion as on UAEnumValue.
            get { return ((ComTypes._UAEnumValue) this).Description; }
            set { ((ComTypes._UAEnumValue) this).Description = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UAEnumField.DisplayName
        {
            get { return ((ComTypes._UAEnumValue) this).DisplayName; }
            set { ((ComTypes._UAEnumValue) this).DisplayName = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UAEnumField.Name
        {
            get { return _name; }
            // Unlike the public Name setter, COM callers may pass null; null is stored as an empty
            // string, which keeps _name non-null without throwing.
            set { _name = value ?? ""; }
        }

        Type ComTypes._UAEnumField.GetType()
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
        protected bool Equals([NotNull] UAEnumField other)
        {
            Always.RequiresNotNull(other, nameof(other));

            // Names are compared with ordinal, case-sensitive string equality.
            return base.Equals(other)
                && _name == other._name;
        }

        /// <summary>
        /// Reads contents of the object's XML element.
        /// </summary>
        /// <param name="reader">The read.</param>
        protected override void ReadXmlElement(XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));

            base.ReadXmlElement(reader);
            // A missing Name element reads as an empty string, which matches the writer leaving
            // out an empty name.
            Name = reader.ReadElementContentAsStringWithDefault("Name", XmlNs, "");
        }

        /// <summary>
        /// Writes contents of the object as XML element.
        /// </summary>
        /// <param name="writer">The writer.</param>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));

            base.WriteXmlElement(writer);
            // An empty name is not written at all; the reader's default of an empty string
            // restores it.
            writer.WriteElementStringWithDefault("Name", XmlNs, Name, "");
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
            get { return this.DataContractStaticNamespace<UAEnumField>(); }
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
        private UAEnumField DeepClone()
        {
            // The copy constructor copies the base members and the name. Strings are immutable, so
            // sharing them is enough for a full copy.
            return new UAEnumField(this);
        }

        #endregion

        #region Object invariant

        /// <summary>
        /// The invariant.
        /// </summary>
        [UsedImplicitly]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="To avoid false positives in Code Analysis.")]
        [SuppressMessage("Microsoft.Usage", "CA1811:AvoidUncalledPrivateCode", Justification="Invoked from contracts only.")]
        private void ObjectInvariant()
        {
        }

        #endregion
    }
}

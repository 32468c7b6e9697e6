// ReSharper disable UseNameofExpression
// ReSharper disable MemberCanBePrivate.Global
// ReSharper disable InconsistentNaming
// ReSharper disable once CheckNamespace

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Forms.Browsing.Specialized.Internal
{
    /// <summary>
    /// Contains inputs to file system user browsing.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Description("Contains inputs to file system user browsing.")]
    [BaseLib.Testing.Instances(typeof(FileSystemBrowseInputs))]
    [BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Annotations.Designable(false)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class FileSystemBrowseInputs : Info, INotifyPropertyChanged
    {
        #region Construction

        /// <overloads>
        /// Initializes a new instance of the <see cref="FileSystemBrowseInputs"/> class.
        /// </overloads>
        /// <summary>
        /// Initializes a new instance of the <see cref="FileSystemBrowseInputs"/> class.
        /// </summary>
        public FileSystemBrowseInputs() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="FileSystemBrowseInputs"/> class.
        /// </summary>
        /// <param name="browseInputs">The browse inputs to be copied.</param>
        public FileSystemBrowseInputs([NotNull] FileSystemBrowseInputs browseInputs)
        {
            // There are no members to copy yet, so the copy only validates its argument. Any data
            // member added later must be copied here, because Clone relies on this constructor.
            Always.RequiresNotNull(browseInputs, nameof(browseInputs));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FileSystemBrowseInputs"/> class that is deserialized
        /// with the specified <see cref="SerializationInfo"/> and <see cref="StreamingContext"/>.
        /// </summary>
        /// <param name="info">A <see cref="SerializationInfo"/> that holds the serialized object data.</param>
        /// <param name="context">The streaming context for this deserialization.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private FileSystemBrowseInputs([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context) { }

        #endregion

        /// <summary>
        /// Gets the new default value of this type.
        /// </summary>
        public static FileSystemBrowseInputs Default
        {
            // Builds a new instance on every call. A caller that changes the result or subscribes
            // to PropertyChanged does not affect anyone else's default.
            [NotNull]
            get { return new FileSystemBrowseInputs(); }
        }

        #region Equality

        /// <summary>
        /// Indicates whether the operands are equal.
        /// </summary>
        /// <param name="left">The left operand.</param>
        /// <param name="right">The right operand.</param>
        /// <returns>
        ///   <see langword="true"/> if objects are equal; otherwise, <see langword="false"/>.
        /// </returns>
        public static bool operator ==([CanBeNull] FileSystemBrowseInputs left, [CanBeNull] FileSystemBrowseInputs right)
        {
            // The static Object.Equals returns true when both operands are null and false when
            // only one is. Otherwise it calls the virtual Equals, so this operator never throws on
            // null operands.
            return Equals(left, right);
        }

        /// <summary>
        /// Indicates whether the operands are different.
        /// </summary>
        /// <param name="left">The left operand.</param>
        /// <param name="right">The right operand.</param>
        /// <returns>
        /// <see langword="true"/> if objects are different; otherwise, <see langword="false"/>.
        /// </returns>
        public static bool operator !=([CanBeNull] FileSystemBrowseInputs left, [CanBeNull] FileSystemBrowseInputs right)
        {
            // Negates the same null-tolerant comparison, so the two operators always give opposite
            // results.
            return (! Equals(left, right));
        }

        /// <summary>
        /// Indicates whether the specified object is structurally equal to this instance.
        /// </summary>
        /// <param name="obj">The object to compare.</param>
        /// <returns>
        ///   <see langword="true"/> if this object and <paramref name="obj"/> are structurally equal; otherwise, <see langword="false"/>.
        /// </returns>
        [Pure]
        public override bool Equals([CanBeNull] Object obj)
        {
            // A null argument is never equal to an existing instance.
            if (ReferenceEquals(null, obj))
                return false;
            // This is a shortcut for comparing an instance with itself, and it gives the same
            // answer as the full comparison.
            if (ReferenceEquals(this, obj))
                return true;
            // Requires the exact same runtime type rather than assignability, so the comparison
            // stays symmetric. The cast below cannot fail.
            if (obj.GetType() != GetType())
                return false;
            return Equals((FileSystemBrowseInputs) obj);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer that is a structural hash code for this instance.
        /// </returns>
        [Pure]
        public override int GetHashCode()
        {
            // Always zero, because every instance compares equal to every other. If a data member
            // is ever added to the private Equals, it must also go into this hash, or equal
            // objects could land in different hash buckets.
            return 0;
        }

        #endregion

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        [NotNull]
        [Pure]
        public override object Clone()
        {
            // Goes through the copy constructor, so the clone gets only what that constructor
            // copies. The PropertyChanged subscribers are not carried over.
            return DeepClone();
        }

        #region Data Members and Local Data

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        [Description("Occurs when a property value changes.")]
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> object with the data needed to serialize this instance.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> object to populate with data.</param>
        /// <param name="context">The destination for this serialization.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The argument is validated before the base class writes into it.
            Always.RequiresNotNull(info, nameof(info));

            // The base class writes its own data. Values added here must be read back under the
            // same names in the deserialization constructor.
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// Assigns a serialized XML value of an element to the property.
        /// </summary>
        /// <param name="reader">An <see cref="XmlReader"/> positioned at the start tag of the element.</param>
        /// <remarks>
        /// When reading was successful, the reader should be after the end element tag.
        /// </remarks>
        [NotifyPropertyChangedInvocator]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // The base call has to stay so that base elements are still read. Per the remarks, the
            // reader must end after the element's end tag.
            base.ReadXmlElement(reader);
        }

        /// <summary>
        /// write the XML value of this instance. The only difference from WriteXml
        /// is that no start element tag and no end element tag gets written.
        /// </summary>
        [Pure]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // Writes only the base content and no enclosing start or end tag. This keeps it
            // symmetric with ReadXmlElement.
            base.WriteXmlElement(writer);
        }

        /// <summary>
        /// Creates a copy of the current instance.
        /// </summary>
        [Pure, NotNull]
        private FileSystemBrowseInputs DeepClone()
        {
            return new FileSystemBrowseInputs(this);
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>
        ///   <see langword="true"/> if the current object is equal to the other parameter; otherwise, <see langword="false"/>.
        /// </returns>
        [Pure]
        private bool Equals([NotNull] FileSystemBrowseInputs other)
        {
            // With no data members there is nothing to compare, so any two non-null instances are
            // equal. The public Equals has already rejected null and any other type before this is
            // reached.
            return true;
        }
    }
}

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;

using JetBrains.Annotations;

using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.IO.Utilities;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.BaseLib.Forms.Browsing.Specialized.Internal
{
    /// <summary>
    /// Contains inputs/outputs to/from file system user browsing.
    /// </summary>
    // ReSharper disable once UseNameofExpression
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Serializable]
    [InheritTesters(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BaseLib.Testing.Instances(typeof(FileSystemBrowseInputsOutputs))]
    [Annotations.Designable(false)]
    [ComVisible(false)]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [Description("Contains inputs/outputs to/from file system user browsing.")]
    public sealed class FileSystemBrowseInputsOutputs : Info
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="FileSystemBrowseInputsOutputs"/> class.
        /// </summary>
        public FileSystemBrowseInputsOutputs()
        {
            // _currentInfo has already been initialized in-line
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FileSystemBrowseInputsOutputs"/> class.
        /// </summary>
        /// <param name="browseInputsOutputs">The file system browse inputs outputs.</param>
        public FileSystemBrowseInputsOutputs([NotNull] FileSystemBrowseInputsOutputs browseInputsOutputs)
        {
            // The copy has no CurrentInfoChanged subscribers, because events are not carried over.
            Diagnostics.Always.RequiresNotNull(browseInputsOutputs, "browseInputsOutputs");

            // The field is written directly, so creating the copy raises no change event. The copy
            // gets CloneBinary of the source's CurrentInfo instead of the same reference.
            _currentInfo = BriviNex.BaseLib.Runtime.Serialization.SerializationUtilities.CloneBinary(browseInputsOutputs.CurrentInfo);
        }

        private FileSystemBrowseInputsOutputs([NotNull] SerializationInfo info, StreamingContext context)
            : base(Diagnostics.Check.PassThroughNonNull(info, "info"), context)
        {
            // The key must match the one written in GetObjectData. Because this goes through the
            // setter, a null value throws. The event field is NonSerialized, so nobody is
            // subscribed yet.
            CurrentInfo = info.GetObjectNotNull<FileSystemInfo>("CurrentInfo");
        }

        #endregion

        #region Default values

        /// <summary>
        /// Gets the default value.
        /// </summary>
        /// <value>
        /// The default value.
        /// </value>
        [NotNull]
        public static FileSystemBrowseInputsOutputs Default
        {
            get
            {
                // Returns a fresh instance on every call, pointing at C:\, so callers can change
                // it without affecting each other.
                return new FileSystemBrowseInputsOutputs();
            }
        }

        #endregion

        #region Operators

        /// <summary>
        /// This operator implements comparison between two objects of this class for equality.
        /// </summary>
        /// <param name="left">The left side of the equation.</param>
        /// <param name="right">The right side of the equation.</param>
        /// <returns>
        /// <see langword="true"/> if left side is equal to right side; otherwise, <see langword="false"/>.
        /// </returns>
        public static Boolean operator ==(
            [CanBeNull] FileSystemBrowseInputsOutputs left,
            [CanBeNull] FileSystemBrowseInputsOutputs right)
        {
            // object.Equals handles two nulls, one null and the same reference before it calls the
            // Equals override.
            return Equals(left, right);
        }

        /// <summary>
        /// This operator implements inequality check between two objects of this class.
        /// </summary>
        /// <param name="left">The left side of the inequation.</param>
        /// <param name="right">The right side of the inequation.</param>
        /// <returns>
        /// <see langword="true"/> if left side is not equal to right side; otherwise, <see langword="false"/>.
        /// </returns>
        public static Boolean operator !=(
            [CanBeNull] FileSystemBrowseInputsOutputs left,
            [CanBeNull] FileSystemBrowseInputsOutputs right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets the current information.
        /// </summary>
        /// <value>
        /// The current information.
        /// </value>
        [NotNull]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ValidValues(typeof(FileSystemInfo))]
        public FileSystemInfo CurrentInfo
        {
            get
            {
                return _currentInfo;
            }
            set
            {
                Diagnostics.Always.RequiresNotNull(value, "value");

                // This is a reference check, not value equality. A distinct but equal
                // FileSystemInfo still replaces the field and raises CurrentInfoChanged.
                if (ReferenceEquals(value, _currentInfo))
                {
                    return;
                }

                _currentInfo = value;

                OnCurrentInfoChanged();
            }
        }

        #endregion

        #region Equality

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object" /> to compare with this instance.</param>
        /// <returns>
        /// <see langword="true"/> if the specified <see cref="System.Object" /> is equal to this instance; otherwise, <see langword="false"/>.
        /// </returns>
        public override Boolean Equals(Object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // Requires the exact runtime type, so the cast below cannot fail.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((FileSystemBrowseInputsOutputs) obj);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        public override Int32 GetHashCode()
        {
            // Uses the same utility family as AreEqual, so equal instances should hash alike.
            // Because CurrentInfo is mutable, the hash changes when it is set; do not change it
            // while the object is a dictionary key.
            return FileSystemInfoUtilities.GetHashCode(CurrentInfo);
        }

        #endregion

        #region Public events

        /// <summary>
        /// Occurs when the current info has changed.
        /// </summary>
        [field: NonSerialized]
        [Description("Occurs when the current info has changed.")]
        public event EventHandler CurrentInfoChanged;

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public override Object Clone()
        {
            // Goes through the copy constructor, so the clone's CurrentInfo comes from CloneBinary
            // and the clone has no event subscribers.
            return DeepClone();
        }

        #endregion

        #region ISerializable Members

        /// <summary>
        /// Populates a <see cref="System.Runtime.Serialization.SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="System.Runtime.Serialization.SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="System.Runtime.Serialization.StreamingContext"/>) for this serialization.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Diagnostics.Always.RequiresNotNull(info, "info");

            // The base data is written first, matching the base constructor call in the
            // deserialization constructor.
            base.GetObjectData(info, context);

            info.AddValue("CurrentInfo", CurrentInfo);
        }

        #endregion

        #region IXmlSerializable Members

        /// <summary>
        /// Reads the XML element.
        /// </summary>
        /// <param name="reader">The reader.</param>
        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);

            // The element name and namespace must match WriteXmlElement. The setter rejects null
            // and raises CurrentInfoChanged when the instance differs.
            CurrentInfo = reader.DeserializeNotNull<System.IO.FileSystemInfo>("CurrentInfo", XmlNs);
        }

        /// <summary>
        /// Writes the XML element.
        /// </summary>
        /// <param name="writer">The writer.</param>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);

            writer.Serialize("CurrentInfo", XmlNs, CurrentInfo);
        }

        #endregion

        [NotNull]
        private string XmlNs
        {
            get
            {
                // The namespace is derived from this type's data contract and is shared by reading
                // and writing.
                return ObjectUtilities.DataContractStaticNamespace(this);
            }
        }

        [NotNull]
        private FileSystemBrowseInputsOutputs DeepClone()
        {
            return new FileSystemBrowseInputsOutputs(this);
        }

        private Boolean Equals([NotNull] FileSystemBrowseInputsOutputs other)
        {
            return FileSystemInfoUtilities.AreEqual(CurrentInfo, other.CurrentInfo);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        private void OnCurrentInfoChanged()
        {
            CurrentInfoChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Initialized in-line so that every constructor starts with a non-null value. The
        /// default-value and deserialization paths rely on this.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private FileSystemInfo _currentInfo = new DirectoryInfo(@"C:\");
    }
}

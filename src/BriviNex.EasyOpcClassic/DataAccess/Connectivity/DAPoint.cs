using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Connectivity.Point;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using ObjectExtension = BriviNex.BaseLib.Extensions.Internal.ObjectExtension;
using ServerDescriptor = BriviNex.EasyOpc.ServerDescriptor;
using XmlReaderExtension = BriviNex.BaseLib.Xml.Extensions.XmlReaderExtension;
using XmlWriterExtension = BriviNex.BaseLib.Xml.Extensions.XmlWriterExtension;

namespace BriviNex.EasyOpc.DataAccess.Connectivity
{
    /// <summary>
    /// Describes generic OPC Data Access connectivity point.
    /// </summary>
    /// <seealso cref="DAPropertyPoint"/>
    [Serializable]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Description(@"Describes generic OPC Data Access connectivity point.")]
    [DesignableAttribute]
    [KnownType(typeof(ServerDescriptor))]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public abstract class DAPoint : CommonPoint, IFormattable, INotifyPropertyChanged
    {
        #region Constructors and destructor

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="daPoint"> An object of the same type to copy the data from.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="daPoint"/> is a null reference.
        /// </exception>
        protected DAPoint([NotNull] DAPoint daPoint)
            : base(daPoint.PassThroughNonNull(nameof(daPoint)))
        {
            // The copy receives its own TypedClone of the server descriptor and goes through the
            // setter, so a null descriptor on the source is rejected here as well.
            ServerDescriptor = ObjectExtension.TypedClone(daPoint.ServerDescriptor);
        }

        /// <summary>
        /// Constructor used for serialization.
        /// </summary>
        /// <param name="info">
        /// <para> A <see cref="SerializationInfo"/> that holds the serialized object data.</para>
        /// <para> This object is supplied by the serialization formatter.</para>
        /// </param>
        /// <param name="context">
        /// A <see cref="StreamingContext"/> for the serialized stream.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="info"/> is a null reference.
        /// </exception>
        protected DAPoint([NotNull] SerializationInfo info, StreamingContext context)
            : base(info.PassThroughNonNull(nameof(info)), context)
        {
            Always.RequiresNotNull(info, nameof(info));
            // The key must match the one GetObjectData writes; renaming either side breaks loading
            // of earlier saved streams.
            ServerDescriptor = info.GetObjectNotNull<ServerDescriptor>("ServerDescriptor");
        }

        /// <summary>
        /// Constructor with arguments.
        /// </summary>
        /// <param name="serverDescriptor">
        /// An OPC DA server descriptor.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="serverDescriptor"/> is a null reference.
        /// </exception>
        protected DAPoint([NotNull] ServerDescriptor serverDescriptor)
        {
            // The field is set directly instead of through the setter, so the null check is done
            // here before anything is stored.
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            _serverDescriptor = serverDescriptor;
        }

        #endregion

        #region Public and internal members

        /// <summary>
        /// Default non-null value for the <see cref="ServerDescriptor"/> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static ServerDescriptor DefaultServerDescriptor
        {
            // This value is the reference for omitting data: XML writing, string list writing and
            // ShouldSerializeServerDescriptor all skip a descriptor equal to it. Changing it
            // changes what gets written and what a missing entry reads back as.
            get { return ServerDescriptor.Null; }
        }

        /// <summary>
        /// Determines whether two DA references are equal.
        /// </summary>
        /// <param name="first">The first descriptor.</param>
        /// <param name="second">The second descriptor.</param>
        public static bool operator ==([CanBeNull] DAPoint first, [CanBeNull] DAPoint second)
        {
            // Covers two nulls and the same instance; after this line at most one side can be
            // null.
            if (ReferenceEquals(first, second)) return true;
            if (ReferenceEquals(first, null) || ReferenceEquals(second, null)) return false;
            return first.Equals(second);
        }

        /// <summary>
        /// Determines whether two DA references are not equal.
        /// </summary>
        /// <param name="first">The first descriptor.</param>
        /// <param name="second">The second descriptor.</param>
        public static bool operator !=([CanBeNull] DAPoint first, [CanBeNull] DAPoint second)
        {
            // Defined through == so the two operators can never disagree.
            return !(first == second);
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets the OPC server descriptor that is an argument to the operation.
        /// </summary>
        [DataMember]
        [Description(@"Gets or sets the OPC server descriptor that is an argument to the operation.")]
        [Display(AutoGenerateField = true, Order = 1001, ShortName = "Server Descriptor")]
        [DisplayName("Server Descriptor")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcFactory.ServerDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(ServerDescriptor))]
        public ServerDescriptor ServerDescriptor
        {
            get { return _serverDescriptor; }
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                _serverDescriptor = value;
                OnPropertyChanged();
            }
        }

        #endregion

        #region IEquatable<DAPoint> Members

        /// <summary>
        /// Determines whether the specified <see cref="DAPoint"/> instance is considered equal to another specified
        /// <see cref="DAPoint"/> instance.
        /// </summary>
        public bool Equals([CanBeNull] DAPoint other)
        {
            if (ReferenceEquals(other, null)) return false;
            return
                base.Equals(other) &&
                (other.ServerDescriptor == ServerDescriptor);
        }

        #endregion

        #region Overridden members

        /// <summary>
        /// Determines whether the specified object is equal to this instance.
        /// </summary>
        /// <param name="obj">
        /// The object to compare with this instance.
        /// </param>
        public override bool Equals(object obj)
        {
            // The exact runtime type must match, so instances of two different derived types are
            // never equal, even when their server descriptors are. This keeps a.Equals(b) and
            // b.Equals(a) in agreement.
            if ((obj == null) || (GetType() != obj.GetType())) return false;
            return Equals((DAPoint) obj);
        }

        /// <summary>
        /// Returns the hash code of this descriptor.
        /// </summary>
        public override int GetHashCode()
        {
            // Uses only the server descriptor, which Equals also compares, so equal points hash
            // alike. The trailing XOR with 0 leaves the value unchanged.
            return
                ServerDescriptor.GetHashCode() ^
                0;
        }

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents this instance.
        /// </summary>
        public override string ToString()
        {
            return ToString(null, null);
        }

        #endregion

        #region IFormattable Members

        /// <summary>
        /// Converts this instance to a <see cref="T:System.String"/> using the specified format and format provider.
        /// </summary>
        /// <param name="format">
        /// A <see cref="T:System.String"/> that specifies the format.
        /// </param>
        [NotNull]
        public string ToString([CanBeNull] string format)
        {
            return ToString(format, null);
        }

        /// <summary>
        /// Converts this instance to a <see cref="T:System.String"/> using the specified format and format provider.
        /// </summary>
        /// <param name="format">
        /// A <see cref="T:System.String"/> that specifies the format.
        /// </param>
        /// <param name="formatProvider">
        /// An <see cref="T:System.IFormatProvider"/> to use to format the value.
        /// </param>
        public string ToString([CanBeNull] string format, [CanBeNull] IFormatProvider formatProvider)
        {
            // Format and provider are ignored at this level; every call gives the short URL text
            // of the server descriptor.
            return ServerDescriptor.ShortUrlString;
        }

        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Event that is triggered when the value of any property changes.
        /// </summary>
        [field: NonSerialized]
        [Browsable(false)]
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Serialization

        /// <summary>
        /// Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo"/> with the data needed to
        /// serialize the target object.
        /// </summary>
        /// <param name="info">
        /// The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> to populate with data.
        /// </param>
        /// <param name="context">
        /// The destination (see <see cref="T:System.Runtime.Serialization.StreamingContext"/>) for this serialization.
        /// </param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));
            base.GetObjectData(info, context);
            // Written after the base data under the same key the serialization constructor reads.
            info.AddValue("ServerDescriptor", ServerDescriptor);
        }

        #endregion

        #region String list representation

        /// <summary>
        /// Populates the instance from a list of strings.
        /// </summary>
        /// <param name="stringList">A list of strings.</param>
        public override void ReadStringList(IList<string> stringList)
        {
            Always.RequiresAllNotNull(stringList, nameof(stringList));
            base.ReadStringList(stringList);
            // If the base part used up every entry, the server descriptor keeps its current value.
            // A short list therefore only overwrites leading parts.
            if (stringList.Count == 0) return;
            ServerDescriptor.ReadStringList(stringList);
        }

        /// <summary>
        /// Creates a list of strings from the instance.
        /// </summary>
        /// <param name="stringList">A list of strings to add strings to.</param>
        /// <param name="isLast">Whether this object is the last one of a sequence.</param>
        public override void WriteStringList(IList<string> stringList, bool isLast)
        {
            Always.RequiresAllNotNull(stringList, nameof(stringList));
            base.WriteStringList(stringList, isLast);
            // A trailing default is left out. When this object ends the sequence and still holds
            // DefaultServerDescriptor, nothing is appended, so the list stays as short as
            // possible. If the object is not last, the descriptor is always written so that
            // positions stay aligned for the parts that follow.
            if (!isLast || (ServerDescriptor != DefaultServerDescriptor))
                ServerDescriptor.WriteStringList(stringList, isLast);
        }

        #endregion

        #region Tools

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <seealso cref="System.ComponentModel.INotifyPropertyChanged"/>
        protected void OnPropertyChanged([CallerMemberName][CanBeNull] string propertyName = null)
        {
            // With no subscribers this does nothing. When the name is left out, the compiler
            // supplies the caller's member name.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region XML serialization

        /// <summary>
        /// Reads an XML element.
        /// </summary>
        /// <param name="reader">The reader.</param>
        protected override void ReadXmlElement(XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));
            base.ReadXmlElement(reader);
            // Read after the base element, in the same order WriteXmlElement writes them, because
            // XmlReader only moves forward.
            ServerDescriptor = reader.DeserializeWithDefault<ServerDescriptor>("ServerDescriptor", XmlNs, DefaultServerDescriptor);
        }

        /// <summary>
        /// Writes an XML element.
        /// </summary>
        /// <param name="writer">The writer.</param>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));
            base.WriteXmlElement(writer);
            // The server descriptor is passed together with DefaultServerDescriptor, so the writer
            // is given the value to omit. It must stay in step with ReadXmlElement.
            writer.SerializeWithDefault("ServerDescriptor", XmlNs, ServerDescriptor, DefaultServerDescriptor);
        }
        #endregion

        #region Private members

        // Both reading and writing take the namespace from this instance's type, so the element
        // names have to resolve the same way in both directions.
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            get { return ObjectUtilities.DataContractStaticNamespace(this); }
        }

        // Holds no checks. The non-null rule for the field is enforced by the constructors and the
        // setter instead.
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        [NotNull]
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private ServerDescriptor _serverDescriptor;

        // Found by name by the designer and property grid (Reset plus the property name). Renaming
        // it or the property breaks the Reset command.
        private void ResetServerDescriptor()
        {
            ServerDescriptor = DefaultServerDescriptor;
        }

        // Found by name next to ResetServerDescriptor. A false result means the value is treated
        // as the default and is not persisted.
        private bool ShouldSerializeServerDescriptor()
        {
            return (ServerDescriptor != DefaultServerDescriptor);
        }

        #endregion
    }
}

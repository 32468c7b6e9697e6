using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Text;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.DataAccess.Connectivity.Internal;

namespace BriviNex.EasyOpc.DataAccess.Connectivity
{
    /// <summary>
    /// A point in OPC Data Access connectivity realm that points to a single OPC item.
    /// </summary>
    [Serializable]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [DisplayName("OPC-DA Item Point")]
    [BriviNex.BaseLib.Testing.Instances("BriviNex.EasyOpcFactory.DataAccess.Connectivity.DAItemPointInstances, BriviNex.EasyOpcFactory," +
                  "Version=" + global::AssemblyRef.Version + ", Culture=neutral, " +
                  "PublicKeyToken=" + global::AssemblyRef.PublicKeyToken)]
    [KnownType(typeof(DAItemDescriptor))]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=" + global::AssemblyRef.Version + ", Culture=neutral, PublicKeyToken=" + global::AssemblyRef.PublicKeyToken + "")]
    [ToolboxBitmap(typeof (DAItemPoint))]
    [TypeConverter(typeof(DAItemPointTypeConverter))]
    public sealed class DAItemPoint : DAPoint, IFormattable
    {
        #region Declarations

        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemPoint"/> class.
        /// </summary>
        /// <seealso cref="DefaultItemDescriptor"/>
        public DAItemPoint()
            : this(DefaultServerDescriptor, DefaultItemDescriptor)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemPoint"/> class with specified OPC server descriptor
        /// and OPC item descriptor.
        /// </summary>
        /// <param name="serverDescriptor">The OPC server descriptor.</param>
        /// <param name="itemDescriptor">The OPC item descriptor.</param>
        /// <exception cref="ArgumentNullException">
        ///    <para><paramref name="serverDescriptor"/> is a <see langword="null"/> reference
        ///    (<see langword="Nothing"/> in Visual Basic).</para>
        ///    <para>- or -</para>
        ///    <para><paramref name="itemDescriptor"/> is a <see langword="null"/> reference
        ///    (<see langword="Nothing"/> in Visual Basic).</para>
        /// </exception>
        public DAItemPoint([NotNull] ServerDescriptor serverDescriptor, [NotNull] DAItemDescriptor itemDescriptor)
            : base(serverDescriptor)
        {
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(itemDescriptor, "itemDescriptor");
            // Replaces the default that the field initializer set before the base constructor ran.
            _itemDescriptor = itemDescriptor;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemPoint"/> class as copy of another DAItemPoint instance.
        /// </summary>
        /// <param name="itemPoint">The instance to copy from.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public DAItemPoint([NotNull] DAItemPoint itemPoint)
            : this(new ServerDescriptor(itemPoint.ServerDescriptor), itemPoint.ItemDescriptor.TypedClone())
        {
            ContractUtils.RequiresNotNull(itemPoint, "itemPoint");
        }

        /// <overloads>Initializes a new instance of the <see cref="DAItemPoint"/> class.</overloads>
        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemPoint"/> class with serialized data.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> object that holds the serialized object data.</param>
        /// <param name="context">The contextual information about the source or destination.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="info"/> is a <see langword="null"/> reference (<see langword="Nothing"/> in Visual Basic).
        /// </exception>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private DAItemPoint([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Private is enough: the binary formatter finds this constructor through reflection,
            // and the class is sealed, so no subclass calls it.
            ContractUtils.RequiresNotNull(info, "info");
            _itemDescriptor = (DAItemDescriptor)info.GetValue("ItemDescriptor", typeof(DAItemDescriptor));
        }

        #endregion
        #region Default values

        /// <summary>
        /// Gets the default OPC item descriptor (a new instance on each call).
        /// </summary>
        /// <returns>Default value for <see cref="ItemDescriptor"/>.</returns>
        /// <seealso cref="ItemDescriptor"/>
        [NotNull]
        public static DAItemDescriptor DefaultItemDescriptor
        {
            get
            {
                // A new instance on every call. A caller that mutates the returned object never
                // changes the default seen by later callers. The comparisons against it in
                // WriteStringList and ShouldSerializeItemDescriptor never see the very instance
                // that ItemDescriptor holds.
                ContractUtils.EnsuresNotNullResult<DAItemDescriptor>();
                return new DAItemDescriptor();
            }
        }

        #endregion
        #region Conversion operators

        /// <summary>
        /// Converts the item point to the arguments of an operation on the item (its server and item descriptors).
        /// </summary>
        /// <param name="itemPoint">The item point.</param>
        [NotNull]
        public static explicit operator BriviNex.EasyOpc.DataAccess.OperationModel.DAItemArguments([NotNull] DAItemPoint itemPoint)
        {
            if (itemPoint is null)
                throw new ArgumentNullException(nameof(itemPoint));
            return new BriviNex.EasyOpc.DataAccess.OperationModel.DAItemArguments(itemPoint.ServerDescriptor, itemPoint.ItemDescriptor);
        }

        #endregion

        #region Equality operator support

        /// <summary>
        /// Returns a value indicating whether two <see cref="DAItemPoint"/> instances are equal.
        /// </summary>
        /// <param name="first">First instance or a <see langword="null"/> reference
        /// (<see langword="Nothing"/> in Visual Basic).</param>
        /// <param name="second">Second instance or a <see langword="null"/> reference
        /// (<see langword="Nothing"/> in Visual Basic).</param>
        /// <returns>
        /// <para><see langword="true"/> if <paramref name="first"/> is equal to <paramref name="second"/>;
        /// otherwise <see langword="false"/>.</para>
        /// <para>If both instances are null, they are considered to be equal.</para>
        /// </returns>
        public static bool operator ==([CanBeNull] DAItemPoint first, [CanBeNull] DAItemPoint second)
        {
            // If both are null, or both are same instance, return true.
            if (ReferenceEquals(first, second))
                return true;

            // if one of them is null, and the other one is not, return false.
            if (((object) first == null) || ((object) second == null))
                return false;

            // Return true if the fields match:
            return first.Equals(second);
        }

        /// <summary>
        /// Returns a value indicating whether two <see cref="DAItemPoint"/> instances are not equal.
        /// </summary>
        /// <param name="first">First instance or a <see langword="null"/> reference
        /// (<see langword="Nothing"/> in Visual Basic).</param>
        /// <param name="second">Second instance or a <see langword="null"/> reference
        /// (<see langword="Nothing"/> in Visual Basic).</param>
        /// <returns>
        /// <para><see langword="true"/> if <paramref name="first"/> is not equal to <paramref name="second"/>;
        /// otherwise <see langword="false"/>.</para>
        /// <para>If both instances are null, they are considered to be equal.</para>
        /// </returns>
        public static bool operator !=([CanBeNull] DAItemPoint first, [CanBeNull] DAItemPoint second)
        {
            // Defined through ==, so null handling lives in one place.
            return !(first == second);
        }

        #endregion
        #region Public properties

        /// <summary>
        /// Gets or sets the OPC item descriptor.
        /// </summary>
        /// <value>
        /// The OPC item descriptor.
        /// The initial value is the default OPC item descriptor.
        /// </value>
        /// <exception cref="ArgumentNullException"><b>null</b> value was specified.</exception>
        /// <seealso cref="DefaultItemDescriptor"/>
        [Description("Gets or sets the OPC item descriptor.")]
        [Display(AutoGenerateField = true, Order = 1002, ShortName = "Item Descriptor")]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        [BriviNex.BaseLib.Testing.ValidValues("BriviNex.EasyOpcFactory.DataAccess.DAItemDescriptorInstances, BriviNex.EasyOpcFactory," +
                        "Version=" + global::AssemblyRef.Version + ", Culture=neutral, " +
                        "PublicKeyToken=" + global::AssemblyRef.PublicKeyToken)]
        [BriviNex.BaseLib.Testing.ValidValues(typeof(DAItemDescriptor))]
        [NotNull]
        public DAItemDescriptor ItemDescriptor
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<DAItemDescriptor>();
                return _itemDescriptor;
            }

            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                _itemDescriptor = value;
                OnPropertyChanged();
            }
        }

        #endregion
        #region IEquatable<> interface implementation

        /// <summary>
        /// Determines whether the specified instance is considered equal to the current instance.
        /// </summary>
        /// <param name="other">The instance to compare.</param>
        /// <returns>
        /// <para><see langword="true"/> if the specified object is considered equal;
        /// otherwise <see langword="false"/>.</para>
        /// <para>If both instances are <see langword="null"/> (<see langword="Nothing"/> in Visual Basic),
        /// they are considered to be equal.</para>
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool Equals([CanBeNull] DAItemPoint other)
        {
            // A null argument is unequal here. Two null references count as equal only through
            // operator ==.
            if (ReferenceEquals(other, null)) return false;
            // Server-side equality is left to the base. The item descriptor is compared here with
            // ==.
            return base.Equals((Info)other) && other.ItemDescriptor == ItemDescriptor;
        }

        #endregion
        #region System.Object overrides

        /// <summary>
        /// Determines whether the specified object is considered equivalent to the current instance.
        /// </summary>
        /// <param name="obj">Object to compare.</param>
        /// <returns>
        /// <para><b>true</b> if the specified object is considered equivalent;
        /// otherwise <b>false</b>.</para>
        /// <para>If both objects are <b>null</b> (<b>Nothing</b> in Visual Basic), they are considered equivalent.</para>
        /// </returns>
        public override bool Equals(object obj)
        {
            // If the parameter is null, return false.
            if (ReferenceEquals(obj, null)) return false;
            // If run-time types are not exactly the same, return false.
            if (GetType() != obj.GetType()) return false;
            // Only if do not return earlier, we know that other is of type DAItemPoint at this point.
            var other = (DAItemPoint) obj;
            // Because of the exact run-time type check above, a DAItemPoint is never equal to an
            // instance of another DAPoint type, even with the same server descriptor.
            return Equals(other);
        }

        /// <summary>
        /// Returns hash code for the instance.
        /// </summary>
        /// <returns>A hash code for the current instance.</returns>
        /// <remarks>Overriding GetHashCode() is necessary because we are overriding Equals() as well.</remarks>
        public override int GetHashCode()
        {
            // XOR of the server and item descriptor hashes, so points that are equal under Equals
            // hash alike as long as each descriptor's hash agrees with its ==. Both descriptors
            // are settable, so a point stored as a dictionary key or set member must not have them
            // replaced while it is stored.
            return base.GetHashCode() ^ ItemDescriptor.GetHashCode();
        }

        /// <summary>
        /// Returns a string representing the value of the instance.
        /// </summary>
        /// <returns>A string representation of the instance.</returns>
        public override string ToString()
        {
            // A null format selects the long "server, item" form.
            return ToString(null, null);
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        public override object Clone()
        {
            // The copy is made by the copy constructor, which passes TypedClone of both
            // descriptors.
            return DeepClone();
        }

        #endregion
        #region IFormattable interface implementation

        /// <summary>
        /// Returns a string representing the value of the instance, using the specified format and formatter.
        /// </summary>
        /// <param name="format">The applied format, or <b>null</b> if none.</param>
        /// <param name="formatProvider">The format provider to use, or <b>null</b> if none.</param>
        /// <returns>A string representation of the instance.</returns>
        /// <remarks>
        /// With the short format ("S"), only the <see cref="ItemDescriptor"/> component is returned.
        /// Otherwise, the string begins with the <see cref="DAPoint.ServerDescriptor"/> component,
        /// which is then followed with a comma
        /// and the <see cref="ItemDescriptor"/> component.
        /// </remarks>
        public string ToString([CanBeNull] string format, [CanBeNull] IFormatProvider formatProvider)
        {
            // With format "S" the result is only the item descriptor's string. With any other
            // format, null included, it is "<server short URL>, <item descriptor>". The check is
            // case-sensitive, so "s" gives the long form. The base part ignores format, so only
            // "S" changes the output.
            var itemDescriptorString = _itemDescriptor.ToString();

            // If short format was requested, return only the item path.
            string result = format == "S"
                ? itemDescriptorString
                : string.Format(formatProvider, "{0}, {1}", base.ToString(null, formatProvider), itemDescriptorString);
            return result;
        }

        #endregion
        #region ISerializable interface implementation

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> object with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> object to populate with data.</param>
        /// <param name="context">The <see cref="StreamingContext"/> object presenting the serialization context.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="info"/> is a <see langword="null"/> reference (<see langword="Nothing"/> in Visual Basic).
        /// </exception>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");
            base.GetObjectData(info, context);
            // The "ItemDescriptor" key is part of the binary format, so renaming it changes what
            // stored data carries. The base runs first, so the server data goes in before it.
            info.AddValue("ItemDescriptor", ItemDescriptor);
        }

        #endregion
        #region Public methods

        /// <overloads>Reads the instance from a <see cref="List{String}"/>.</overloads>
        /// <summary>Reads the instance from a <see cref="List{String}"/>.</summary>
        /// <param name="stringList">List to read from.</param>
        /// <exception cref="ArgumentNullException"><paramref name="stringList"/> is a <see langword="null"/> reference
        /// (<see langword="Nothing"/> in Visual Basic).</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider",
            MessageId = "System.String.Format(System.String,System.Object)")]
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "AttributeId")]
        public override void ReadStringList(IList<String> stringList)
        {
            // The server part is read first, matching the order in which WriteStringList writes
            // it.
            base.ReadStringList(stringList);
            // If no entries remain after the server part, the item descriptor keeps its current
            // value.
            if (stringList.Count == 0)
                return;
            ItemDescriptor.ReadStringList(stringList);
        }

        /// <overloads>Writes the instance to a <see cref="List{String}"/>.</overloads>
        /// <summary>Writes the instance to a <see cref="List{String}"/>.</summary>
        /// <param name="stringList">List to write to.</param>
        /// <param name="isLast">If set to <b>true</b>, this instance is the last thing written in the chain.</param>
        /// <exception cref="ArgumentNullException"><paramref name="stringList"/> is a <b>null</b>
        /// reference (<b>Nothing</b> in Visual Basic).</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override void WriteStringList(IList<String> stringList, bool isLast)
        {
            // Trailing defaults are dropped only at the end of the chain. The server part may be
            // left out only if nothing follows it, so the base is told it is last only when the
            // item descriptor is default too. Example: isLast true with both parts default writes
            // nothing. isLast true with a non-default item writes the server part and then the
            // item. isLast false writes both parts whatever their values.
            base.WriteStringList(stringList, isLast && (ItemDescriptor == DefaultItemDescriptor));
            // Skipped only when this point ends the chain and its item descriptor equals a fresh
            // default.
            if (!isLast || (ItemDescriptor != DefaultItemDescriptor))
                ItemDescriptor.WriteStringList(stringList, isLast);
        }

        #endregion
        #region XML serialization methods

        /// <summary>
        /// Reads the element content from an XML reader.
        /// </summary>
        /// <param name="reader">XML reader to read from.</param>
        /// <exception cref="ArgumentNullException"><b>reader</b> is a <b>null</b> reference
        /// (<b>Nothing</b> in Visual Basic).</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);
            // Reads in the same order, and with the same element name and namespace, that
            // WriteXmlElement uses. Assigning through the property rejects null and raises
            // PropertyChanged for ItemDescriptor.
            ItemDescriptor = reader.DeserializeWithDefault<DAItemDescriptor>("ItemDescriptor", XmlNs,
                DefaultItemDescriptor);
        }

        /// <summary>
        /// Writes the element content to an XML writer.
        /// </summary>
        /// <param name="writer">XML writer to write to.</param>
        /// <exception cref="ArgumentNullException"><b>writer</b> is a <b>null</b> reference
        /// (<b>Nothing</b> in Visual Basic).</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // Written after the server part. ReadXmlElement must keep the same order, element name
            // and namespace.
            writer.SerializeWithDefault("ItemDescriptor", XmlNs, ItemDescriptor, DefaultItemDescriptor);
        }

        #endregion
        #region Private methods

        /// <summary>
        /// Resets the <see cref="ItemDescriptor"/> property to its default value. Useful in Microsoft Forms designers (also referred to as Windows Forms designers). Intended for internal use from code (use PropertyName directly in code).
        /// </summary>
        private void ResetItemDescriptor()
        {
            // Windows Forms designers find Reset<Property> and ShouldSerialize<Property> by name
            // through reflection, so both methods must be renamed together with the property.
            // Going through the setter raises PropertyChanged.
            ItemDescriptor = DefaultItemDescriptor;
        }

        /// <summary>
        /// Returns a value indicating whether the <see cref="ItemDescriptor"/> property should be serialized.
        /// Useful in Microsoft Forms designers (also referred to as Windows Forms designers).
        /// Intended for internal use from code (use PropertyName directly from code).
        /// </summary>
        /// <returns>Returns <b>true</b> if the <see cref="ItemDescriptor"/>
        /// property value is not the default value.</returns>
        private bool ShouldSerializeItemDescriptor()
        {
            // Compares with a fresh default instance, so the answer depends on how the != of
            // DAItemDescriptor compares.
            return ItemDescriptor != DefaultItemDescriptor;
        }

        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // The namespace contains the assembly version and changes whenever that version
                // changes. Reading and writing both use this property, so they agree within one
                // build.
                return "clr-namespace:BriviNex.EasyOpc.DataAccess.Connectivity;assembly=BriviNex.EasyOpc" + AssemblyRef.Version;
            }
        }

        #endregion
        #region Support for IClonable

        /// <summary>
        /// Returns a copy of the instance.
        /// </summary>
        [NotNull]
        private DAItemPoint DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<DAItemPoint>();
            #pragma warning disable 618
            return new DAItemPoint(this);
            #pragma warning restore 618
        }

        #endregion
        #region Class invariant

        /// <summary>Defines invariant on this class.</summary>
        [ContractInvariantMethod, UsedImplicitly]
        // ReSharper disable once UnusedMember.Local
        private void ObjectInvariant()
        {
            // Kept by the constructors and the setter, which reject null, and by the field
            // initializer.
            Contract.Invariant(_itemDescriptor != null);
        }

        #endregion
        #region Private fields

        /// <summary>
        /// The initializer runs before any constructor body, the base constructor included, so the
        /// field is non-null from the start.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] private DAItemDescriptor _itemDescriptor
            = DefaultItemDescriptor;

        #endregion
    }
}

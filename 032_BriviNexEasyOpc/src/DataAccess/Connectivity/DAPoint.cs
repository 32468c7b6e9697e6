using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.CompilerServices;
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

namespace BriviNex.EasyOpc.DataAccess.Connectivity
{
    /// <summary>
    /// A point in OPC Data Access connectivity realm.
    /// </summary>
    [Description("Describes generic OPC Data Access connectivity point.")]
    [Serializable]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [BaseLib.Annotations.Designable]
    [KnownType(typeof(ServerDescriptor))]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [BriviNex.BaseLib.Testing.Tester(
         "BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=" + BriviNex.BaseLib.AssemblyRef.Version + ", Culture=neutral, PublicKeyToken=" + BriviNex.BaseLib.AssemblyRef.PublicKeyToken + "")]
    [BriviNex.BaseLib.Testing.Tester(
         "BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=" + BriviNex.BaseLib.AssemblyRef.Version + ", Culture=neutral, PublicKeyToken=" + BriviNex.BaseLib.AssemblyRef.PublicKeyToken + "")]
    [BriviNex.BaseLib.Testing.Tester(
         "BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=" + BriviNex.BaseLib.AssemblyRef.Version + ", Culture=neutral, PublicKeyToken=" + BriviNex.BaseLib.AssemblyRef.PublicKeyToken + "")]
    [BriviNex.BaseLib.Testing.Tester(
         "BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=" + BriviNex.BaseLib.AssemblyRef.Version + ", Culture=neutral, PublicKeyToken=" + BriviNex.BaseLib.AssemblyRef.PublicKeyToken + "")]
    [BriviNex.BaseLib.Testing.Tester(
         "BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=" + BriviNex.BaseLib.AssemblyRef.Version + ", Culture=neutral, PublicKeyToken=" + BriviNex.BaseLib.AssemblyRef.PublicKeyToken + "")]
    [BriviNex.BaseLib.Testing.Tester(
         "BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=" + BriviNex.BaseLib.AssemblyRef.Version + ", Culture=neutral, PublicKeyToken=" + BriviNex.BaseLib.AssemblyRef.PublicKeyToken + "")]
    [BriviNex.BaseLib.Testing.Tester(
         "BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=" + BriviNex.BaseLib.AssemblyRef.Version + ", Culture=neutral, PublicKeyToken=" + BriviNex.BaseLib.AssemblyRef.PublicKeyToken + "")]
    [BriviNex.BaseLib.Testing.Tester(
         "BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=" + BriviNex.BaseLib.AssemblyRef.Version + ", Culture=neutral, PublicKeyToken=" + BriviNex.BaseLib.AssemblyRef.PublicKeyToken + "")]
    [BriviNex.BaseLib.Testing.Tester(
         "BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=" + BriviNex.BaseLib.AssemblyRef.Version + ", Culture=neutral, PublicKeyToken=" + BriviNex.BaseLib.AssemblyRef.PublicKeyToken + "")]
    [BriviNex.BaseLib.Testing.Tester(
         "BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=" + BriviNex.BaseLib.AssemblyRef.Version + ", Culture=neutral, PublicKeyToken=" + BriviNex.BaseLib.AssemblyRef.PublicKeyToken + "")]
    [BriviNex.BaseLib.Testing.Tester(
         "BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=" + BriviNex.BaseLib.AssemblyRef.Version + ", Culture=neutral, PublicKeyToken=" + BriviNex.BaseLib.AssemblyRef.PublicKeyToken + "")]
    [BriviNex.BaseLib.Testing.Tester(
         "BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=" + BriviNex.BaseLib.AssemblyRef.Version + ", Culture=neutral, PublicKeyToken=" + BriviNex.BaseLib.AssemblyRef.PublicKeyToken + "")]
    [BriviNex.BaseLib.Testing.Tester(
         "BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=" + BriviNex.BaseLib.AssemblyRef.Version + ", Culture=neutral, PublicKeyToken=" + BriviNex.BaseLib.AssemblyRef.PublicKeyToken + "")]
    [BriviNex.BaseLib.Testing.Tester(
         "BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=" + BriviNex.BaseLib.AssemblyRef.Version + ", Culture=neutral, PublicKeyToken=" + BriviNex.BaseLib.AssemblyRef.PublicKeyToken + "")]
    public abstract class DAPoint : BaseLib.Info, IFormattable, INotifyPropertyChanged, IStringListSerializable
    {
        #region Declarations

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected DAPoint([NotNull] DAPoint daPoint)
            : this(daPoint.ServerDescriptor.TypedClone())
        {
            ContractUtils.RequiresNotNull(daPoint, "daPoint");
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected DAPoint([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");
            _serverDescriptor = (ServerDescriptor) info.GetValue("ServerDescriptor", typeof(ServerDescriptor));
        }

        protected DAPoint([NotNull] ServerDescriptor serverDescriptor)
        {
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            // Assigned directly rather than through the setter, so construction raises no
            // PropertyChanged.
            _serverDescriptor = serverDescriptor;
        }

        #endregion
        #region Default values

        [NotNull]
        public static ServerDescriptor DefaultServerDescriptor
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<ServerDescriptor>();
                // Unlike DefaultItemDescriptor, no instance is created here, so whether callers
                // receive a shared object depends on DefaultValues.ServerDescriptor. The
                // WriteStringList and ShouldSerializeServerDescriptor checks compare against this
                // value.
                return Internal.DefaultValues.ServerDescriptor;
            }
        }

        #endregion
        #region Equality operator support

        // Same-instance and both-null pairs are equal, and a pair with one null is unequal. Every
        // other pair goes to the instance Equals.
        public static bool operator ==([CanBeNull] DAPoint first, [CanBeNull] DAPoint second)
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

        // Defined through ==, so null handling lives in one place.
        public static bool operator !=([CanBeNull] DAPoint first, [CanBeNull] DAPoint second)
        {
            return !(first == second);
        }

        #endregion
        #region Public properties

        /// <summary>
        /// Gets or sets the OPC server descriptor that is an argument to the operation.
        /// </summary>
        /// <value>
        /// The OPC server descriptor.
        /// The initial value is the default OPC server descriptor.
        /// </value>
        /// <exception cref="ArgumentNullException"><b>null</b> value was specified.</exception>
        /// <seealso cref="DefaultServerDescriptor"/>
        [Description("Gets or sets the OPC server descriptor that is an argument to the operation.")]
        [DataMember]
        [Display(AutoGenerateField = true, Order = 1001, ShortName = "Server Descriptor")]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        [BriviNex.BaseLib.Testing.ValidValues("BriviNex.EasyOpcFactory.ServerDescriptorInstances, BriviNex.EasyOpcFactory," +
                        "Version=" + BriviNex.BaseLib.AssemblyRef.Version + ", Culture=neutral, " +
                        "PublicKeyToken=" + BriviNex.BaseLib.AssemblyRef.PublicKeyToken)]
        [BriviNex.BaseLib.Testing.ValidValues(typeof(ServerDescriptor))]
        [NotNull]
        public ServerDescriptor ServerDescriptor
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<ServerDescriptor>();
                return _serverDescriptor;
            }
            set
            {
                // Rejecting null here and in the constructor, with the field initializer covering
                // the rest, keeps the class invariant.
                ContractUtils.RequiresNotNull(value, "value");
                _serverDescriptor = value;
                // Raised on every assignment, even when the new value equals the old one.
                OnPropertyChanged();
            }
        }

        #endregion
        #region System.Object overrides

        /// <summary>
        /// Determines whether the specified object is considered equivalent to the current instance.
        /// </summary>
        /// <param name="obj">Object to compare. This object should be of type <see cref="DAPoint"/>.</param>
        /// <returns>
        /// <para><b>true</b> if the specified object is considered equivalent;
        /// otherwise <b>false</b>.</para>
        /// <para>If both objects are <b>null</b> (<b>Nothing</b> in Visual Basic), they are considered equivalent.</para>
        /// </returns>
        public override bool Equals(object obj)
        {
            // If the parameter is null, return false.
            if (ReferenceEquals(obj, null))
                return false;

            // If run-time types are not exactly the same, return false.
            if (GetType() != obj.GetType())
                return false;

            var other = (DAPoint) obj;
            // Only the server descriptor is compared, and subclasses compare their own parts. The
            // exact type check above keeps different DAPoint subtypes from ever being equal.
            return (other.ServerDescriptor == ServerDescriptor);
        }

        /// <summary>
        /// Returns hash code for the instance.
        /// </summary>
        /// <returns>A hash code for the current instance.</returns>
        /// <remarks>Overriding GetHashCode() is necessary because we are overriding Equals() as well.</remarks>
        public override int GetHashCode()
        {
            // Uses only the server descriptor, matching Equals. The setter can replace it, so a
            // point must not be changed while it serves as a hash key.
            return ServerDescriptor.GetHashCode();
        }

        /// <summary>
        /// Returns a string representing the value of the instance.
        /// </summary>
        /// <returns>A string representation of the instance.</returns>
        public override string ToString()
        {
            return ToString(null, null);
        }

        #endregion
        #region IFormattable interface implementation

        /// <summary>
        /// Returns a string representing the value of the instance, using the specified format and formatter.
        /// </summary>
        /// <param name="format">The applied format, or <see langword="null"/> if none.</param>
        /// <param name="formatProvider">The format provider to use, or <see langword="null"/> if none.</param>
        /// <returns>A string representation of the instance.</returns>
        /// <remarks>
        /// The string is the short URL string of the <see cref="DAPoint.ServerDescriptor"/> component.
        /// </remarks>
        public string ToString([CanBeNull] string format, [CanBeNull] IFormatProvider formatProvider)
        {
            // Format and provider are ignored, so the result is always the server descriptor's
            // short URL string. DAItemPoint uses this as the first part of its long form.
            string serverDescriptorString = ServerDescriptor.ShortUrlString;
            return serverDescriptorString;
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
            // The "ServerDescriptor" key is part of the binary format. Subclasses add their values
            // after this.
            info.AddValue("ServerDescriptor", ServerDescriptor);
        }

        #endregion
        #region INotifyPropertyChanged interface implementation

        // The backing field is not serialized. Subscribers are never written with the point, and a
        // deserialized instance starts with none.
        [Browsable(false)]
        [field:NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        // CallerMemberName fills in the calling property's name, for example "ServerDescriptor"
        // from its setter. The null-conditional call reads the delegate once, so a handler removed
        // on another thread between the test and the call cannot cause a null dereference.
        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        protected void OnPropertyChanged([CallerMemberName] [CanBeNull] string propertyName = null)
        {
            // ReSharper disable once ConstantConditionalAccessQualifier
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        #endregion
        #region IStringListSerializable interface implementation

        /// <overloads>Reads the instance from a <see cref="List{String}"/>.</overloads>
        /// <summary>Reads the instance from a <see cref="List{String}"/>.</summary>
        /// <param name="stringList">List to read from.</param>
        /// <exception cref="ArgumentNullException"><paramref name="stringList"/> is a <see langword="null"/> reference
        /// (<see langword="Nothing"/> in Visual Basic).</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public virtual void ReadStringList(IList<String> stringList)
        {
            // An empty list leaves the server descriptor unchanged. Otherwise reading goes to the
            // descriptor through its ResourceDescriptor type.
            if (stringList.Count == 0)
                return;
            ((ResourceDescriptor)ServerDescriptor).ReadStringList(stringList);
        }

        /// <overloads>Writes the instance to a <see cref="List{String}"/>.</overloads>
        /// <summary>Writes the instance to a <see cref="List{String}"/>.</summary>
        /// <param name="stringList">List to write to.</param>
        /// <param name="isLast">If set to <b>true</b>, this instance is the last thing written in the chain.</param>
        /// <exception cref="ArgumentNullException"><paramref name="stringList"/> is a <see langword="null"/> reference
        /// (<see langword="Nothing"/> in Visual Basic).</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public virtual void WriteStringList(IList<String> stringList, bool isLast)
        {
            // The server part is left out only when it ends the chain and equals
            // DefaultServerDescriptor. DAItemPoint passes isLast true only when its item is
            // default. So a point with both parts default writes nothing, while a non-default item
            // forces the server part to be written before it.
            if (!isLast || ServerDescriptor != DefaultServerDescriptor)
                ((ResourceDescriptor)ServerDescriptor).WriteStringList(stringList, isLast);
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
            // WriteXmlElement uses. The setter rejects null and raises PropertyChanged.
            ServerDescriptor = reader.DeserializeWithDefault<ServerDescriptor>("ServerDescriptor", XmlNs,
                DefaultServerDescriptor);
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
            // Written before any subclass content, because subclasses call this first.
            writer.SerializeWithDefault("ServerDescriptor", XmlNs, ServerDescriptor, DefaultServerDescriptor);
        }

        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // Contains the assembly version, so the XML namespace changes with it. DAItemPoint
                // builds the same string in its own XmlNs. Each class reads and writes its element
                // through one property, so the two sides stay matched.
                return "clr-namespace:BriviNex.EasyOpc.DataAccess.Connectivity;assembly=BriviNex.EasyOpc" + AssemblyRef.Version;
            }
        }

        #endregion
        #region Internal membders

        /// <summary>
        /// Resets the <see cref="ServerDescriptor"/> property to its default value. Useful in Microsoft Forms designers (also referred to as Windows Forms designers). Intended for internal use from code (use PropertyName directly in code).
        /// </summary>
        private void ResetServerDescriptor()
        {
            // Windows Forms designers find this method and ShouldSerializeServerDescriptor by name
            // through reflection, so both must be renamed together with the property.
            ServerDescriptor = DefaultServerDescriptor;
        }

        /// <summary>
        /// Returns a value indicating whether the <see cref="ServerDescriptor"/> property should be serialized.
        /// Useful in Microsoft Forms designers (also referred to as Windows Forms designers).
        /// Intended for internal use from code (use PropertyName directly from code).
        /// </summary>
        /// <returns>Returns <b>true</b> if the <see cref="ServerDescriptor"/>
        /// property value is not the default value.</returns>
        private bool ShouldSerializeServerDescriptor()
        {
            // Compares with DefaultServerDescriptor using the != of ServerDescriptor.
            return ServerDescriptor != DefaultServerDescriptor;
        }

        #endregion
        #region Class invariant

        /// <summary>Defines invariant on this class.</summary>
        [ContractInvariantMethod, UsedImplicitly]
        // ReSharper disable once UnusedMember.Local
        private void ObjectInvariant()
        {
            // Kept by the constructors, the setter and the field initializer, all of which supply
            // a non-null value.
            Contract.Invariant(_serverDescriptor != null);
        }

        #endregion

        #region Private fields

        // The initializer runs before any constructor body, so the field is non-null even before a
        // constructor assigns it.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] private ServerDescriptor _serverDescriptor
            = DefaultServerDescriptor;

        #endregion
    }
}

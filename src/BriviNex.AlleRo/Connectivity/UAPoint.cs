namespace BriviNex.EasyOpc.UA.Connectivity
{
    #region Using directives

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.Contracts;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Xml;

    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Runtime.Serialization;
    using BriviNex.BaseLib.Testing;
    using BriviNex.BaseLib.Xml;

    #endregion Using directives

    /// <summary>
    /// Class that describes generic OPC UA point.
    /// </summary>
    /// <seealso cref="BriviNex.BaseLib.Info" />
    /// <seealso cref="System.ComponentModel.INotifyPropertyChanged" />
    /// <seealso cref="BriviNex.BaseLib.Text.IStringListSerializable" />
    [Serializable]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Description("Describes generic OPC Unified Architecture connectivity point.")]
    [BriviNex.BaseLib.Annotations.Designable]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public abstract class UAPoint : BriviNex.BaseLib.Connectivity.Point.CommonPoint, INotifyPropertyChanged, BriviNex.BaseLib.Text.IStringListSerializable
    {
        #region Object invariant

        /// <summary>
        /// Invariant contract.
        /// </summary>
        [ContractInvariantMethod]
        [JetBrains.Annotations.UsedImplicitly]
        private void ObjectInvariant()
        {
            // _endpointDescriptor must never be null. The field initializer, the constructor and
            // the setter all keep this rule.
            Contract.Invariant(_endpointDescriptor != null);
        }

        #endregion Object invariant

        /// <summary>
        /// Constructor to represent deserialization constructor.
        /// </summary>
        /// <param name="info">Serialization info instance.</param>
        /// <param name="context">Serialization context instance.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected UAPoint([JetBrains.Annotations.NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Constructor used by runtime serialization of derived types. It is protected so that
            // their own serialization constructors can chain to it.
            ContractUtils.RequiresNotNull(info, "info");
            _endpointDescriptor = (UAEndpointDescriptor)info.GetValue("EndpointDescriptor", typeof(UAEndpointDescriptor));
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="endpointDescriptor"></param>
        protected UAPoint([JetBrains.Annotations.NotNull] UAEndpointDescriptor endpointDescriptor)
        {
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            // The descriptor is stored as given. A caller that keeps its reference shares the
            // object with this point.
            _endpointDescriptor = endpointDescriptor;
        }

        #region Defaults

        /// <summary>
        /// Describes the default endpoint descriptor property value.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UAEndpointDescriptor DefaultEndpointDescriptor
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UAEndpointDescriptor>();
                // Each read returns a new descriptor. ShouldSerializeEndpointDescriptor and
                // WriteStringList therefore compare against a fresh default rather than a shared
                // one.
                return new UAEndpointDescriptor();
            }
        }

        #endregion Defaults

        #region Root operators

        /// <summary>
        /// Determines whether two object instances are equal.
        /// </summary>
        /// <param name="point1">The first object to compare.</param>
        /// <param name="point2">The second object to compare.</param>
        /// <returns>True if objects are equal, otherwise false.</returns>
        public static bool operator ==([JetBrains.Annotations.CanBeNull] UAPoint point1, [JetBrains.Annotations.CanBeNull] UAPoint point2)
        {
            // This covers both operands being null as well as both being the same instance.
            if (ReferenceEquals(point1, point2))
                return true;
            // Casting to object avoids calling this operator recursively.
            if ((object)point1 == null || (object)point2 == null)
                return false;
            // Calls the virtual Equals(object), so a derived type's override decides, even when
            // both operands are only typed as UAPoint. When both static types are
            // UAAttributePoint, that class's own operator is used instead.
            return point1.Equals(point2);
        }

        /// <summary>
        /// Determines whether two object instances are unequal.
        /// </summary>
        /// <param name="point1">The first object to compare.</param>
        /// <param name="point2">The second object to compare.</param>
        /// <returns>True if objects are not equal; otherwise, false.</returns>
        public static bool operator !=([JetBrains.Annotations.CanBeNull] UAPoint point1, [JetBrains.Annotations.CanBeNull] UAPoint point2)
        {
            return !(point1 == point2);
        }

        #endregion

        /// <summary>
        /// Determines whether the specified object is equal to the current instance.
        /// </summary>
        /// <param name="obj">The <see cref="object"/> to compare with the current instance.</param>
        /// <returns><c>true</c> if the specified <see cref="object" /> is equal to the current instance; otherwise, <c>false</c>.</returns>
        public override bool Equals(object obj)
        {
            // Exact type match: a point never equals an instance of a different derived type, even
            // with the same endpoint.
            if (obj == null || GetType() != obj.GetType())
                return false;

            var other = (UAPoint)obj;
            return
                other.EndpointDescriptor == EndpointDescriptor
                ;
        }

        /// <summary>
        /// Gets a hash code for this instance.
        /// </summary>
        /// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.</returns>
        public override int GetHashCode() {
            unchecked {
                // Only the endpoint is hashed here. Derived types combine this value with their
                // own fields.
                return EndpointDescriptor.GetHashCode();
            }
        }

        #region Serialization

        /// <summary>
        /// Serializes this instance into supplied serialization info instance.
        /// </summary>
        /// <param name="info">Serialization info instance.</param>
        /// <param name="context">Serialization context instance.</param>
        [System.Security.SecurityCritical]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");
            // Info writes its entries first. "EndpointDescriptor" is the key a reader must look
            // for.
            base.GetObjectData(info, context);
            info.AddValue("EndpointDescriptor", EndpointDescriptor);
        }

        #endregion Serialization

        #region Designer-based serialization properties

        /// <summary>
        /// Gets or sets the OPC endpoint descriptor that is an argument to the operation.
        /// </summary>
        /// <exception cref="ArgumentNullException">Passed value is a null reference.</exception>
        [Description("Gets or sets the OPC endpoint descriptor that is an argument to the operation.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = true, Order = 1001, ShortName = "Endpoint Descriptor")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [JetBrains.Annotations.NotNull]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.UAEndpointDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(UAEndpointDescriptor))]
        public UAEndpointDescriptor EndpointDescriptor
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UAEndpointDescriptor>();
                return _endpointDescriptor;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                _endpointDescriptor = value;
            }
        }

        #endregion Designer serialization

        #region INotifyPropertyChanged

        /// <summary>
        /// PropertyChanged event. In certain circumstances this event might be raised without any properties changed.
        /// </summary>
        [Browsable(false)]
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion INotifyPropertyChanged

        /// <summary>
        /// Method to raise the PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">Name of the target object property that has changed. If not specified, the name of the calling member function is used.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        protected void OnPropertyChanged([CallerMemberName] [JetBrains.Annotations.CanBeNull] string propertyName = null)
        {
            // The ?. operator reads the delegate once, so the null check and the call see the same
            // handler list. With no subscribers, nothing happens. When the argument is omitted,
            // the compiler passes the caller's member name.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Writes the object to a string list.
        /// </summary>
        /// <param name="stringList"></param>
        /// <param name="isLast"></param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public virtual void WriteStringList(IList<string> stringList, bool isLast)
        {
            // A default endpoint is dropped only in the last position. Elsewhere it is written so
            // that later entries keep their positions.
            if (!isLast || EndpointDescriptor != DefaultEndpointDescriptor)
                EndpointDescriptor.WriteStringList(stringList, isLast);
        }

        /// <summary>
        /// Reads the object from a string list.
        /// </summary>
        /// <param name="stringList"></param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public virtual void ReadStringList(IList<string> stringList)
        {
            // An empty list leaves the point unchanged.
            if (stringList.Count == 0)
                return;
            // Reads into the current descriptor object rather than assigning a new one.
            EndpointDescriptor.ReadStringList(stringList);
        }

        /// <summary>
        /// Reads the object from an XML element.
        /// </summary>
        /// <param name="reader"></param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);
            // The read order must match WriteXmlElement: base first, then the endpoint.
            EndpointDescriptor = reader.DeserializeWithDefault<UAEndpointDescriptor>("EndpointDescriptor", XmlNs, DefaultEndpointDescriptor);
        }

        /// <summary>
        /// Writes object into an XML element.
        /// </summary>
        /// <param name="writer"></param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            writer.SerializeWithDefault("EndpointDescriptor", XmlNs, EndpointDescriptor, DefaultEndpointDescriptor);
        }

        /// <summary>
        /// Gets the XML namespace.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return BriviNex.BaseLib.Utilities.Internal.ObjectUtilities.DataContractStaticNamespace(this);
            }
        }

        #region Default value support

        /// <summary>
        /// Specifies to reset the property to its default value.
        /// </summary>
        private void ResetEndpointDescriptor()
        {
            // Assigns a new default instance through the setter, which keeps the non-null rule.
            EndpointDescriptor = DefaultEndpointDescriptor;
        }

        /// <summary>
        /// Specifies whether to serialize the property value (or considing it to be its default value).
        /// </summary>
        private bool ShouldSerializeEndpointDescriptor()
        {
            // Designers find this by name through reflection even though it is private. It
            // compares by value against a fresh default.
            return EndpointDescriptor != DefaultEndpointDescriptor;
        }

        #endregion Default value support

        #region Private fields

        /// <summary>
        /// The initializer runs before any constructor body, so the field is never null, even on
        /// the serialization path.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private UAEndpointDescriptor _endpointDescriptor = DefaultEndpointDescriptor;

        #endregion Private fields
    }
}

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.ComTypes;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.UA.OperationModel.ComTypes;

namespace BriviNex.EasyOpc.UA.OperationModel
{
    /// <summary>
    /// Provides data for the EasyUAClient.MonitoredItemChanged event.
    /// </summary>
    #region Attributes
    [Serializable]
    [Designable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_EasyUAMonitoredItemChangedEventArgs))]
    [Guid("36712BB9-EBAE-4F5A-897A-2EA4FA344E58")]
    [ComVisible(false)]
    [CLSCompliant(true)]
    [MembersFrom(typeof(_OperationEventArgs))]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    #endregion
    [Description("Provides data for the EasyUAClient.MonitoredItemChanged event.")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyUAClient")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_MonitoredItemChanged")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    public abstract class EasyUAMonitoredItemChangedEventArgs : OperationEventArgs
    {
        /// <summary>
        /// Stays null until a value arrives or is assigned; every reader of this field must cope
        /// with null, as StatusInfo, ToString, Equals and GetHashCode do.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UAAttributeData _attributeData;

        /// <summary>
        /// Never null once any non-deserialization constructor has run; the contract invariant
        /// below checks this after each public member.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EasyUAMonitoredItemArguments _arguments;

        /// <summary>
        /// Creates a new instance of the object with given arguments.
        /// </summary>
        /// <param name="arguments">The arguments.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected EasyUAMonitoredItemChangedEventArgs([NotNull] EasyUAMonitoredItemArguments arguments)
        {
            // Rejects null here, so the invariant on _arguments holds from the first moment the
            // object exists.
            ContractUtils.RequiresNotNull(arguments, nameof(arguments));
            _arguments = arguments;
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="info">The serialization information.</param>
        /// <param name="context">The streaming context.</param>
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "context")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected EasyUAMonitoredItemChangedEventArgs([NotNull] SerializationInfo info, StreamingContext context) :
            base(info, context)
        {
            // Reads back the two entries that GetObjectData writes, after the base state.
            ContractUtils.RequiresNotNull(info, nameof(info));
            _attributeData = (UAAttributeData) info.GetValue("AttributeData", typeof(UAAttributeData));
            _arguments = (EasyUAMonitoredItemArguments) info.GetValue("Arguments", typeof(EasyUAMonitoredItemArguments));
        }

        /// <summary>
        /// Creates a new instance of the object with default arguments.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected EasyUAMonitoredItemChangedEventArgs()
            : this(DefaultArguments)
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="eventArgs">Entity to copy from.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected EasyUAMonitoredItemChangedEventArgs([NotNull] EasyUAMonitoredItemChangedEventArgs eventArgs)
            : base(eventArgs)
        {
            // Both fields are copied as references, so the copy shares the same Arguments and
            // AttributeData objects with the source.
            ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
            _arguments = eventArgs._arguments;
            _attributeData = eventArgs._attributeData;
        }

        /// <summary>
        /// Determines whether the two specified objects are equivalent.
        /// </summary>
        /// <param name="left">First object.</param>
        /// <param name="right">Second object.</param>
        /// <returns>A value indicating whether the objects are equivalent.</returns>
        public static bool operator ==(
            [CanBeNull] EasyUAMonitoredItemChangedEventArgs left, [CanBeNull] EasyUAMonitoredItemChangedEventArgs right)
        {
            // object.Equals handles null on either side and then calls the virtual Equals, so two
            // nulls compare equal and a single null compares unequal.
            return object.Equals(left, right);
        }

        /// <summary>
        /// Determines whether the two specified objects are not equivalent.
        /// </summary>
        /// <param name="left">First object.</param>
        /// <param name="right">Second object.</param>
        /// <returns>A value indicating whether the objects are not equivalent.</returns>
        public static bool operator !=(
            [CanBeNull] EasyUAMonitoredItemChangedEventArgs left, [CanBeNull] EasyUAMonitoredItemChangedEventArgs right)
        {
            return !object.Equals(left, right);
        }

        /// <summary>
        /// Default value for "Arguments" property.
        /// </summary>
        [NotNull]
        protected static EasyUAMonitoredItemArguments DefaultArguments
        {
            get
            {
                // Each call builds a new instance, so callers never share one mutable default
                // object.
                ContractUtils.EnsuresNotNullResult<EasyUAMonitoredItemArguments>();
                return new EasyUAMonitoredItemArguments();
            }
        }

        /// <summary>
        /// The arguments used for the monitored item.
        /// </summary>
        [NotNull]
        [Description("Holds arguments that were used to subscribe to a monitored item in an OPC-UA server.")]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.OperationModel.EasyUAMonitoredItemArgumentsInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValue(null, typeof(System.ArgumentNullException))]
        public EasyUAMonitoredItemArguments Arguments
        {
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            [return: NotNull]
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyUAMonitoredItemArguments>();
                return _arguments;
            }
            set
            {
                // Keeps the non-null invariant; assigning null fails here rather than later inside
                // StatusInfo or ToString.
                ContractUtils.RequiresNotNull(value, nameof(value));
                _arguments = value;
            }
        }

        /// <summary>
        /// The attribute data (value, quality and timestamps) read from the OPC-UA item.
        /// </summary>
        [CanBeNull]
        [DefaultValue(null)]
        [Description("Attribute data: the value of an attribute, together with status code and timestamps.")]
        [PropertyBehavior(true)]
        [ValidValue(null)]
        [ValidValues(typeof(UAAttributeData))]
        [ValidValues("BriviNex.EasyOpcFactory.UA.UAAttributeDataInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [Obsolete(
            "OBSOLETE: Will be eventually removed. Use the EasyUAClient.DataChangeNotification notification and the EasyUADataChangeNotificationEventArgs class instead."
        )]
        public UAAttributeData AttributeData
        {
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get
            {
                return _attributeData;
            }
            set
            {
                // Validation runs before the store, so an override that throws leaves the previous
                // value in place.
                CheckAttributeData(value);
                _attributeData = value;
            }
        }

        /// <summary>
        /// Status of operation contained in the event arguments <see cref="StatusInfo" />
        /// </summary>
        [Description("Status information corresponding to the contents of the event arguments."), XmlIgnore]
        [DefaultValue(StatusInfo.Bad)]
        public virtual StatusInfo StatusInfo
        {
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get
            {
                // The order matters: an exception makes the status Bad even when attribute data is
                // present, and missing data is also Bad rather than a null dereference.
                if (Exception != null)
                {
                    return StatusInfo.Bad;
                }
                if (AttributeData == null)
                {
                    return StatusInfo.Bad;
                }
                // Otherwise the status comes from the status code that arrived with the value.
                return AttributeData.StatusCode.StatusInfo;
            }
        }

        /// <summary>
        /// Determines whether two object instances are equal.
        /// </summary>
        /// <param name="obj">The object to compare with the current object. </param>
        /// <returns><b>true</b> if the specified object is equal to the current object; otherwise, <b>false</b>. </returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // Exact type match, so instances of two different derived classes are never equal even
            // when their fields match.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((EasyUAMonitoredItemChangedEventArgs) obj);
        }

        /// <summary>
        /// Returns a hash code for this object.
        /// </summary>
        /// <returns>A hash code.</returns>
        public override int GetHashCode()
        {
            unchecked
            {
                var result = base.GetHashCode();
                // Null attribute data hashes as 0; 397 is a prime multiplier mixing each field
                // into the running value, and unchecked lets it wrap on overflow instead of
                // throwing.
                result = (result * 397) ^ (_attributeData?.GetHashCode() ?? 0);
                // Hashes the same fields that Equals compares, so equal objects give equal hash
                // codes.
                result = (result*397) ^ Arguments.GetHashCode();
                return result;
            }
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            // Gives output such as "[state] base text; attribute data"; the trailing part is left
            // out when there is no attribute data.
            string result = string.Format(System.Globalization.CultureInfo.CurrentCulture, @"[{0}] ", Arguments.State);
            result += base.ToString();
            if (AttributeData != null)
                result += @"; " + AttributeData;
            return result;
        }

        /// <summary>
        /// Populates a <see cref="System.Runtime.Serialization.SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="System.Runtime.Serialization.SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="System.Runtime.Serialization.StreamingContext"/>) for this serialization.</param>
        [SecurityCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, nameof(info));

            // Base state is written first, then this class adds its own two entries under fixed
            // names.
            base.GetObjectData(info, context);

            info.AddValue("AttributeData", AttributeData);
            info.AddValue("Arguments", Arguments);
        }

        /// <summary>
        /// This method can be overriden in derived classes to check whether a specific type of attribute data value
        /// is acceptable.
        /// </summary>
        protected virtual void CheckAttributeData([CanBeNull] UAAttributeData attributeData)
        {
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] EasyUAMonitoredItemChangedEventArgs other)
        {
            ContractUtils.RequiresNotNull(other, nameof(other));
            // Arguments and attribute data are compared by value through the static object.Equals,
            // so two null attribute data values count as equal.
            return base.Equals(other) && Equals(Arguments, other.Arguments) && Equals(_attributeData, other._attributeData);
        }

        /// <summary>
        /// Reads XML from the reader and populates the properties of the object with the content found.
        /// </summary>
        /// <param name="reader">The reader to use for reading from the XML file.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);
            // A missing Arguments element falls back to a fresh default, and the assignment goes
            // through the property setter, which rejects null.
            Arguments = reader.DeserializeWithDefault<EasyUAMonitoredItemArguments>(@"Arguments", XmlNs, DefaultArguments);
            // The setter runs CheckAttributeData, so a derived class can reject deserialized data
            // that it would not accept; an absent element gives null.
            AttributeData = reader.DeserializeIfPresent<UAAttributeData>(@"AttributeData", XmlNs);
        }

        /// <summary>
        /// Writes the XML content of the properties to the specified writer.
        /// </summary>
        /// <param name="writer">The writer to use for writing to the XML file.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // Arguments is written only when it differs from the default, which matches the
            // fallback used when reading.
            XmlWriterExtension.SerializeWithDefault(writer, "Arguments", XmlNs, Arguments, DefaultArguments);
            XmlWriterExtension.SerializeIfNotNull(writer, "AttributeData", XmlNs, AttributeData);
        }

        private bool ShouldSerializeArguments()
        {
            // != here resolves to the Arguments type's own equality, not this class's operator;
            // DefaultArguments is a new object each time, so this is true unless that type
            // overrides equality.
            return Arguments != DefaultArguments;
        }

        private void ResetArguments()
        {
            // Returns the property to a fresh default instance through the setter that rejects
            // null.
            Arguments = DefaultArguments;
        }

        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return EasyUAOperations.XmlNs;
            }
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Checked by Code Contracts after public members; every constructor sets _arguments.
            Contract.Invariant(_arguments != null);
        }
    }
}

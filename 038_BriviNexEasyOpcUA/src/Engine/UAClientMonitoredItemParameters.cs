using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.UA.Engine.ComTypes;

namespace BriviNex.EasyOpc.UA.Engine
{
    /// <summary>
    /// UA client monitored item parameters.
    /// </summary>
    /// <remarks>
    /// This class defines parameters that influence the behavior of the OPC UA client components on the monitored item
    /// level.
    ///
    /// <para>
    /// Examples of these parameters are: what should be the behavior when the server revises the requested parameters
    /// values, what notification values should be returned, and whether the components should enforce certain
    /// monitored item states.
    /// </para>
    ///
    /// <para>
    /// This class is instantiable, is serializable, has a default constructor, supports the standard object cloning
    /// mechanism and supports XML serialization.
    /// </para>
    /// </remarks>
    [ComVisible(true)]
    [Guid("6D9181C8-BF8F-4010-A9E8-DB8AA56A3C8A")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._UAClientMonitoredItemParameters))]
    [BriviNex.BaseLib.Testing.Instances(
        "BriviNex.EasyOpcFactory.UA.Engine.UAClientMonitoredItemParametersInstances, BriviNex.EasyOpcFactory, " +
        "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BriviNex.BaseLib.Testing.Instances(typeof(UAClientMonitoredItemParameters))]
    [BriviNex.BaseLib.Annotations.Designable]
    [Description("Contains parameters that influence the behavior of the component on the monitored item level.")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, " +
        "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Serializable]
    public class UAClientMonitoredItemParameters : Parameters, ComTypes._UAClientMonitoredItemParameters
    {
        /// <summary>
        /// Default value for the CheckMonitoredItemId property.
        /// </summary>
        public const bool DefaultCheckMonitoredItemId = false;

        /// <summary>
        /// Default value for the RequireValidRevisedSamplingInterval property.
        /// </summary>
        public const bool DefaultRequireValidRevisedSamplingInterval = false;

        /// <summary>
        /// Default value for the RequireValidRevisedQueueSize property.
        /// </summary>
        public const bool DefaultRequireValidRevisedQueueSize = false;

        /// <summary>
        /// Default value for the RetrialDelay property.
        /// </summary>
        public const int DefaultRetrialDelay = 60 * 1000;

        /// <summary>
        /// Default value for the SanitizeNotificationDataValue property.
        /// </summary>
        public const bool DefaultSanitizeNotificationDataValue = false;

        /// <summary>
        /// Returns UA client monitored item parameters using default values.
        /// </summary>
        [NotNull]
        public static UAClientMonitoredItemParameters Default
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UAClientMonitoredItemParameters>();

                // A new instance is returned on each call, so a caller can change the result
                // without affecting other callers.
                return new UAClientMonitoredItemParameters();
            }
        }

        /// <summary>
        /// Returns UA client monitored item parameters using values that reflect the 'standard OPC-UA behavior':
        /// <list type="bullet">
        ///   <item>
        ///     <description>If the server indicates, in the "Revised..." parameters of a method, that the actual values of the 
        ///     parameters will differ from the ones requested, the client components will actually try to enforce the
        ///     values that are requested.</description>
        ///   </item>
        ///   <item>
        ///     <description>If any of the attempts to do so fails, the client component will throw an exception.</description>
        ///   </item>
        ///   <item>
        ///     <description>Check monitored item ID: <c>false</c></description>
        ///   </item>
        ///   <item>
        ///     <description>Monitored item retrial delay: <c>60 seconds</c> (a 'standard OPC-UA' value).</description>
        ///   </item>
        /// </list>
        /// </summary>
        [NotNull]
        public static UAClientMonitoredItemParameters OpcCompliance
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UAClientMonitoredItemParameters>();

                // A fresh instance on each access, built with the same constructor that Default
                // uses.
                return new UAClientMonitoredItemParameters
                {
                    RequireValidRevisedSamplingInterval = true,
                    RequireValidRevisedQueueSize = true
                };
            }
        }

        /// <summary>
        /// Implements the operator ==.
        /// </summary>
        /// <param name="left">The left operand.</param>
        /// <param name="right">The right operand.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        public static bool operator ==([CanBeNull]UAClientMonitoredItemParameters left, [CanBeNull]UAClientMonitoredItemParameters right)
        {
            // object.Equals handles null on either side and then calls the virtual Equals. Using
            // == on the operands here would call this operator again.
            return object.Equals(left, right);
        }

        /// <summary>
        /// Implements the operator !=.
        /// </summary>
        /// <param name="left">The left operand.</param>
        /// <param name="right">The right operand.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        public static bool operator !=([CanBeNull]UAClientMonitoredItemParameters left, [CanBeNull]UAClientMonitoredItemParameters right)
        {
            // Kept as the exact negation of ==, so the two operators never disagree.
            return !object.Equals(left, right);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAClientMonitoredItemParameters"/> class using default values.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAClientMonitoredItemParameters()
        {
            // Every field gets its default here. Both the default getters and DeepClone rely on a
            // new instance starting in the default state.
            Reset();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAClientMonitoredItemParameters"/> class by copying the specified
        /// instance.
        /// </summary>
        /// <param name="clientMonitoredItemParameters">The client monitored item parameters to copy attributes from.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public UAClientMonitoredItemParameters([NotNull]UAClientMonitoredItemParameters clientMonitoredItemParameters)
            : base(clientMonitoredItemParameters)
        {
            // Checked before any property is read from the source.
            ContractUtils.RequiresNotNull(clientMonitoredItemParameters, nameof(clientMonitoredItemParameters));

            // The base constructor copies the base part; the properties declared in this class are
            // copied one by one.
            CheckMonitoredItemId = clientMonitoredItemParameters.CheckMonitoredItemId;
            RequireValidRevisedSamplingInterval = clientMonitoredItemParameters.RequireValidRevisedSamplingInterval;
            RequireValidRevisedQueueSize = clientMonitoredItemParameters.RequireValidRevisedQueueSize;
            RetrialDelay = clientMonitoredItemParameters.RetrialDelay;
            SanitizeNotificationDataValue = clientMonitoredItemParameters.SanitizeNotificationDataValue;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAClientMonitoredItemParameters"/> class using serialized values.
        /// </summary>
        /// <param name="info">The information.</param>
        /// <param name="context">The context.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected UAClientMonitoredItemParameters(
            [NotNull]SerializationInfo info, StreamingContext context) :
            base(info, context)
        {
            ContractUtils.RequiresNotNull(info, nameof(info));
            CheckMonitoredItemId = info.GetBoolean(nameof(CheckMonitoredItemId));
            RequireValidRevisedSamplingInterval = info.GetBoolean(nameof(RequireValidRevisedSamplingInterval));
            RequireValidRevisedQueueSize = info.GetBoolean(nameof(RequireValidRevisedQueueSize));
            RetrialDelay = info.GetInt32(nameof(RetrialDelay));
            SanitizeNotificationDataValue = info.GetBoolean(nameof(SanitizeNotificationDataValue));
        }

        /// <summary>
        /// Check the monitored item ID.
        /// </summary>
        [Description("Check the monitored item ID.")]
        [DefaultValue(DefaultCheckMonitoredItemId)]
        [DisplayName("Check Monitored Item ID")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool CheckMonitoredItemId { get; set; }

        /// <summary>
        /// Enforce that the server provides a valid revised sampling interval.
        /// </summary>
        [Description("Enforce that the server provides a valid revised queue size.")]
        [DefaultValue(DefaultRequireValidRevisedSamplingInterval)]
        [DisplayName("Require Valid Revised Sampling Interval")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool RequireValidRevisedSamplingInterval { get; set; }

        /// <summary>
        /// Enforce that the server provides a valid revised queue size.
        /// </summary>
        [Description("Enforce that the server provides a valid revised queue size.")]
        [DefaultValue(DefaultRequireValidRevisedQueueSize)]
        [DisplayName("Require Valid Revised Queue Size")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool RequireValidRevisedQueueSize { get; set; }

        /// <summary>
        /// A delay before the component will try to recreate the monitored item (in milliseconds).
        /// </summary>
        [Description("A delay before the component will try to recreate the monitored item (in milliseconds).")]
        [DefaultValue(DefaultRetrialDelay)]
        [DisplayName("Retrial Delay")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [Editor("BriviNex.BaseLib.Design.NonZeroMillisecondsInt32Editor, BriviNex.BaseLibVSDesign, " +
            "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [ValidValue(1)]
        [ValidValue(2000)]
        [ValidValue(int.MaxValue)]
        public int RetrialDelay { get; set; }

        /// <summary>
        /// Sanitize the data value in notification messages.
        /// </summary>
        [Description("Sanitize the data value in notification messages.")]
        [DefaultValue(DefaultSanitizeNotificationDataValue)]
        [DisplayName("Sanitize Notification Data Value")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool SanitizeNotificationDataValue { get; set; }

        /// <summary>
        /// Determines whether the specified <see cref="object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="object"/> to compare with this instance.</param>
        /// <returns>
        /// <c>true</c> if the specified <see cref="object"/> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // An exact type match is required, so an instance of a derived class is never equal to
            // an instance of this class. This keeps Equals symmetric.
            if (obj.GetType() != this.GetType())
                return false;
            // The cast selects the protected typed overload, so this is not a recursive call. At
            // this point obj is non-null and of exactly this type.
            return Equals((UAClientMonitoredItemParameters) obj);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer that is the hash code for this instance.
        /// </returns>
        public override int GetHashCode()
        {
            int res = 0;
            // Fields are folded in the same order as Equals compares them. Every field that Equals
            // compares must also be mixed in here, so that equal instances get equal hash codes.
            // With all defaults: false hashes to 0 and 60000 hashes to 60000, so res goes 0, 0, 0,
            // then 0*397^60000 = 60000, then 60000*397^0 = 23820000. unchecked lets the
            // multiplication wrap instead of throwing on overflow.
            unchecked { res = res * 397 ^ CheckMonitoredItemId.GetHashCode();                     }
            unchecked { res = res * 397 ^ RequireValidRevisedSamplingInterval.GetHashCode();      }
            unchecked { res = res * 397 ^ RequireValidRevisedQueueSize.GetHashCode();             }
            unchecked { res = res * 397 ^ RetrialDelay.GetHashCode();                             }
            unchecked { res = res * 397 ^ SanitizeNotificationDataValue.GetHashCode();            }

            return res;
        }

        /// <summary>
        /// Reset all the values to their default.
        /// </summary>
        public void Reset()
        {
            CheckMonitoredItemId = DefaultCheckMonitoredItemId;
            RequireValidRevisedSamplingInterval = DefaultRequireValidRevisedSamplingInterval;
            RequireValidRevisedQueueSize = DefaultRequireValidRevisedQueueSize;
            RetrialDelay = DefaultRetrialDelay;
            SanitizeNotificationDataValue = DefaultSanitizeNotificationDataValue;
        }

        /// <summary>
        /// Returns a <see cref="string"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="string"/> that represents this instance.
        /// </returns>
        [NotNull]
        public override string ToString()
        {
            // Only RetrialDelay appears in the text. The number is formatted with the current
            // culture, so the output can differ between machines.
            return String.Format(CultureInfo.CurrentCulture,
                "{{RetrialDelay={0}}}",
                RetrialDelay);
        }

        ///<summary>
        /// Clones this instance. 
        ///</summary>
        public override object Clone()
        {
            // Cloning round-trips through XML instead of copying fields. Any state that
            // WriteXmlElement and ReadXmlElement do not carry is therefore not carried into the
            // clone.
            return DeepClone();
        }

        /// <summary>
        /// Performs custom serialization.
        /// </summary>
        /// <param name="info">SerializationInfo object to read from or write to.</param>
        /// <param name="context">StreamingContext object which specifies the circumstances in which the serialization is
        /// occurring.</param>
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId="#0")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId="#1")]
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, nameof(info));
            // Base values are added before this class's values. Each value is stored under its
            // property name, so renaming a property changes the serialized key.
            base.GetObjectData(info, context);
            info.AddValue(nameof(CheckMonitoredItemId), CheckMonitoredItemId);
            info.AddValue(nameof(RequireValidRevisedSamplingInterval), RequireValidRevisedSamplingInterval);
            info.AddValue(nameof(RequireValidRevisedQueueSize), RequireValidRevisedQueueSize);
            info.AddValue(nameof(RetrialDelay), RetrialDelay);
            info.AddValue(nameof(SanitizeNotificationDataValue), SanitizeNotificationDataValue);
        }

        /// <summary>
        /// String used for display purposes, such as in list boxes.
        /// </summary>
        string ComTypes._UAClientMonitoredItemParameters.DisplayString
        {
            // The COM display text is the same as ToString.
            get { return ToString(); }
        }

        string ComTypes._UAClientMonitoredItemParameters.StandardName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // The cast reaches the base class's implementation of StandardName. This explicit
                // interface member cannot call itself by name.
                return ((_Parameters)this).StandardName; 
            }
            set { ((_Parameters)this).StandardName = value; }
        }

        Type ComTypes._UAClientMonitoredItemParameters.GetType()
        {
            // base.GetType is object.GetType. Calling GetType through the interface here would
            // return to this same member.
            return base.GetType();
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="other">The object to compare with the current object.</param>
        /// <returns>
        /// <see langword="true"/> if the specified object is equal to the current object;
        /// otherwise, <see langword="false"/>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull]UAClientMonitoredItemParameters other)
        {
            // Only the object overload calls this, and it has already excluded null.
            ContractUtils.RequiresNotNull(other, nameof(other));

            // base.Equals is checked first so that base-class state takes part in equality. Any
            // property added to this class must be added here, to GetHashCode, Reset, the copy
            // constructor, GetObjectData and both XML methods.
            bool res = unchecked( base.Equals(other)
                    && CheckMonitoredItemId.Equals(other.CheckMonitoredItemId)
                    && RequireValidRevisedSamplingInterval.Equals(other.RequireValidRevisedSamplingInterval)
                    && RequireValidRevisedQueueSize.Equals(other.RequireValidRevisedQueueSize)
                    && RetrialDelay.Equals(other.RetrialDelay)
                    && SanitizeNotificationDataValue.Equals(other.SanitizeNotificationDataValue) );

            return res;
        }

        /// <summary>
        /// Reads XML element content using a specified reader.
        /// </summary>
        /// <param name="reader">XmlReader object to read from.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // The base class content comes before this class's elements, both when reading and
            // when writing.
            base.ReadXmlElement(reader);

            // Elements are read one after another, so this order has to match the write order in
            // WriteXmlElement. Each call falls back to the same Default constant that the writer
            // is given, so reader and writer must keep using the same constant per property.
            CheckMonitoredItemId = reader.ReadElementContentAsBooleanWithDefault(nameof(CheckMonitoredItemId), XmlNs, DefaultCheckMonitoredItemId);
            RequireValidRevisedSamplingInterval = reader.ReadElementContentAsBooleanWithDefault(nameof(RequireValidRevisedSamplingInterval), XmlNs, DefaultRequireValidRevisedSamplingInterval);
            RequireValidRevisedQueueSize = reader.ReadElementContentAsBooleanWithDefault(nameof(RequireValidRevisedQueueSize), XmlNs, DefaultRequireValidRevisedQueueSize);
            RetrialDelay = reader.ReadElementContentAsIntWithDefault(nameof(RetrialDelay), XmlNs, DefaultRetrialDelay);
            SanitizeNotificationDataValue = reader.ReadElementContentAsBooleanWithDefault(nameof(SanitizeNotificationDataValue), XmlNs, DefaultSanitizeNotificationDataValue);
        }

        /// <summary>
        /// Writes XML element content using a specified writer.
        /// </summary>
        /// <param name="writer">XmlWriter object to write to.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // The base content is written first, matching the order in which ReadXmlElement
            // consumes it.
            base.WriteXmlElement(writer);

            // Keep this order and these Default constants in step with ReadXmlElement, so that a
            // written document reads back to equal values.
            writer.WriteElementStringAsBooleanWithDefault(nameof(CheckMonitoredItemId), XmlNs, CheckMonitoredItemId, DefaultCheckMonitoredItemId);
            writer.WriteElementStringAsBooleanWithDefault(nameof(RequireValidRevisedSamplingInterval), XmlNs, RequireValidRevisedSamplingInterval, DefaultRequireValidRevisedSamplingInterval);
            writer.WriteElementStringAsBooleanWithDefault(nameof(RequireValidRevisedQueueSize), XmlNs, RequireValidRevisedQueueSize, DefaultRequireValidRevisedQueueSize);
            writer.WriteElementStringAsIntWithDefault(nameof(RetrialDelay), XmlNs, RetrialDelay, DefaultRetrialDelay);
            writer.WriteElementStringAsBooleanWithDefault(nameof(SanitizeNotificationDataValue), XmlNs, SanitizeNotificationDataValue, DefaultSanitizeNotificationDataValue);
        }

        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // Reading and writing share this one namespace, so elements written here are found
                // again when they are read.
                return EasyOpcNamespace.AssemblyRelativeNs; 
            }
        }

        [NotNull]
        private UAClientMonitoredItemParameters DeepClone()
        {
            // Callers rely on DeepClone never returning null.
            ContractUtils.EnsuresNotNullResult<UAClientMonitoredItemParameters>();

            var xmlDoc = new XmlDocument();

            // The writer must be disposed before the document is read back, so everything written
            // is in the document when the reader is created. This is why the reading happens in a
            // separate using block after this one.
            using (XmlWriter xmlWriter = xmlDoc.CreateNavigator().AppendChild())
            {
                WriteAsXmlElement(xmlWriter);
            }

            using (XmlReader xmlReader = xmlDoc.CreateNavigator().ReadSubtree())
            {
                xmlReader.MoveToContent();
                // MoveToContent stops on the root element that WriteAsXmlElement produced. Read
                // then moves one node further, past that start tag, so ReadFromXmlElement receives
                // the reader positioned inside the wrapping element.
                xmlReader.Read();

                // The new instance starts from the defaults set by Reset. Its values are then
                // replaced by whatever the XML supplies.
                var res = new UAClientMonitoredItemParameters();
                res.ReadFromXmlElement(xmlReader);
                return res;
            }
        }
    }
}

using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.UA.Engine.ComTypes;

namespace BriviNex.EasyOpc.UA.Engine
{
    /// <summary>
    /// Stores parameters of OPC UA client session that can be influenced by the user, and have an influence on the
    /// behavior of a component. This class provides the enhanced functionality.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_UAClientSessionParameters))]
    [ComVisible(true)]
    [Description("Contains parameters that influence the behavior of the component on the enhanced session level.")]
    [Designable]
    [Guid("3F2A5922-8393-486D-B8D2-FD82E006971F")]
    [Instances("BriviNex.EasyOpcFactory.UA.Engine.UAEnhancedSessionParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(UAEnhancedSessionParameters))]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class UAEnhancedSessionParameters : UAClientSessionParameters, _UAEnhancedSessionParameters
    {
        /// <summary>
        /// Default value for <see cref="ServerShutdownRetrialDelay"/>.
        /// </summary>
        public const int DefaultServerShutdownRetrialDelay = 10000;

        /// <summary>
        /// Default value for <see cref="StatusSubscriptionSamplingInterval"/>.
        /// </summary>
        public const int DefaultStatusSubscriptionSamplingInterval = 15000;

        /// <summary>
        /// Creates the parameters through the base constructor alone. The two properties here are
        /// not assigned in this constructor, so their values come from whatever the base
        /// constructor does. When the base calls the overridable Reset, the override below sets
        /// both to their defaults.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAEnhancedSessionParameters()
        {
        }

        /// <summary>
        /// Copies only the base-level settings from the given parameters. The retrial delay and the
        /// sampling interval are not copied from the argument here.
        /// </summary>
        public UAEnhancedSessionParameters([NotNull] UAClientSessionParameters clientSessionParameters)
            : base(clientSessionParameters)
        {
            // This check runs only after the base constructor has already used the argument. A
            // null argument may therefore fail inside the base constructor before this line is
            // reached.
            ContractUtils.RequiresNotNull(clientSessionParameters, "clientSessionParameters");
        }

        /// <summary>
        /// Copy constructor used by DeepClone. It goes through the base-typed constructor, and then
        /// copies the two properties of this class from the source.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAEnhancedSessionParameters([NotNull] UAEnhancedSessionParameters enhancedSessionParameters)
            : this((UAClientSessionParameters)enhancedSessionParameters)
        {
            // This check also runs after the chained constructor has already used the argument.
            ContractUtils.RequiresNotNull(enhancedSessionParameters, "enhancedSessionParameters");
            ServerShutdownRetrialDelay = enhancedSessionParameters.ServerShutdownRetrialDelay;
            StatusSubscriptionSamplingInterval = enhancedSessionParameters.StatusSubscriptionSamplingInterval;
        }

        /// <summary>
        /// Deserialization constructor. It reads back the two values written by GetObjectData
        /// after the base constructor has run.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected UAEnhancedSessionParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");
            ServerShutdownRetrialDelay = info.GetInt32("ServerShutdownRetrialDelay");
            StatusSubscriptionSamplingInterval = info.GetInt32("StatusSubscriptionSamplingInterval");
        }

        // Properties

        /// <summary>
        /// Gets the default <see cref="UAEnhancedSessionParameters"/> set of initial values.
        /// </summary>
        [NotNull]
        public static UAEnhancedSessionParameters Default
        {
            get
            {
                // A new instance is returned on every access, so callers may change the result
                // without affecting later calls.
                ContractUtils.EnsuresNotNullResult<UAEnhancedSessionParameters>();
                return new UAEnhancedSessionParameters();
            }
        }

        // Operators

        /// <summary>
        /// Determines whether the specified <see cref="UAEnhancedSessionParameters"/> instances are considered equal.
        /// </summary>
        /// <param name="left">The first object.</param>
        /// <param name="right">The second object.</param>
        /// <returns>True if the objects are considered equal, false otherwise. If both objects are null references then the method
        /// returns true.</returns>
        public static bool operator ==([CanBeNull] UAEnhancedSessionParameters left, [CanBeNull] UAEnhancedSessionParameters right)
        {
            // ReSharper disable once AssignNullToNotNullAttribute
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether the specified <see cref="UAEnhancedSessionParameters"/> instances are not considered equal.
        /// </summary>
        /// <param name="left">The first object.</param>
        /// <param name="right">The second object.</param>
        /// <returns>False if the objects are considered equal, true otherwise. If both objects are null references then the method
        /// returns false.</returns>
        public static bool operator !=([CanBeNull] UAEnhancedSessionParameters left, [CanBeNull] UAEnhancedSessionParameters right)
        {
            // ReSharper disable once AssignNullToNotNullAttribute
            return !Equals(left, right);
        }

        // Properties

        /// <summary>
        /// Gets or sets the retrial delay after server shutdown (in milliseconds).
        /// </summary>
        [DefaultValue(DefaultServerShutdownRetrialDelay)]
        [RefreshProperties(RefreshProperties.All)]
        [Description("Retrial delay after server shutdown (in milliseconds).")]
        [DisplayName("Server Shutdown Retrial Delay")]
        [Editor("BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [Editor("BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [PropertyBehavior(true)]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [ValidValue(1)]
        [ValidValue(Int32.MaxValue)]
        [ValidValue(2000)]
        public int ServerShutdownRetrialDelay { get; set; }


        /// <summary>
        /// Gets or sets the frequency with which the client samples the status information about the server (in milliseconds).
        /// </summary>
        [DefaultValue(DefaultStatusSubscriptionSamplingInterval)]
        [RefreshProperties(RefreshProperties.All)]
        [Description("How frequently the client samples the server status information (in milliseconds).")]
        [DisplayName("Status Subscription Sampling Interval")]
        [Editor("BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [PropertyBehavior(true)]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1000, typeof(ArgumentOutOfRangeException))]
        [ValidValue(-1)]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2000)]
        [ValidValue(Int32.MaxValue)]
        public int StatusSubscriptionSamplingInterval { get; set; }

        // Optional methods

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object"/> to compare with this instance.</param>
        /// <returns>True if the specified object is equal to this instance; false otherwise.</returns>
        public override bool Equals([CanBeNull] object obj)
        {
            // Returns false for null, true for the same reference, and false when the runtime
            // types differ. As a result, a derived instance never equals a base instance that
            // holds the same values.
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((UAEnhancedSessionParameters)obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current <see cref="UAEnhancedSessionParameters"/>.</returns>
        public override int GetHashCode()
        {
            // Combines the base hash with both properties using multiply-by-397 and XOR.
            // Properties that compare equal in Equals produce the same hash. Because the
            // properties are mutable, an instance that is changed while stored in a hash set gets
            // a new bucket.
            unchecked // Overflow is fine, just wrap
            {
                // ReSharper disable NonReadonlyMemberInGetHashCode
                var result = base.GetHashCode();
                // Worked example: with a base hash of 0 and the default values, this line gives
                // 0*397 ^ 10000 = 10000. The next line gives 10000*397 ^ 15000 = 3970000 ^ 15000.
                result = (result * 397) ^ ServerShutdownRetrialDelay;
                result = (result * 397) ^ StatusSubscriptionSamplingInterval;
                return result;
                // ReSharper restore NonReadonlyMemberInGetHashCode
            }
        }

        /// <summary>
        /// Resets the values to default values.
        /// </summary>
        public override void Reset()
        {
            // The base is reset first, and then this class restores its own two defaults, 10000 ms
            // and 15000 ms.
            base.Reset();
            ServerShutdownRetrialDelay = DefaultServerShutdownRetrialDelay;
            StatusSubscriptionSamplingInterval = DefaultStatusSubscriptionSamplingInterval;
        }

        /// <summary>
        /// Creates a new <see cref="object"/> that is a copy of the current instance.
        /// </summary>
        /// <returns>A new <see cref="object"/> that is a copy of this instance.</returns>
        public override object Clone()
        {
            // Clone returns the result of the copy constructor. See the note there about which
            // values that constructor copies.
            return DeepClone();
        }

        /// <summary>
        /// Binary serialization writes the base data first and then the two integers under their
        /// property names. The deserialization constructor would need to read them back under the
        /// same names.
        /// </summary>
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // NoContract is used here rather than ContractUtils, and the null check is the same.
            NoContract.RequiresNotNull(info, "info");

            base.GetObjectData(info, context);
            info.AddValue("ServerShutdownRetrialDelay", ServerShutdownRetrialDelay);
            info.AddValue("StatusSubscriptionSamplingInterval", StatusSubscriptionSamplingInterval);
        }

        #region ComParameters Support

        /// <summary>
        /// This COM-facing display string is the same as ToString().
        /// </summary>
        string _UAEnhancedSessionParameters.DisplayString
        {
            get { return ToString(); }
        }

        string _UAEnhancedSessionParameters.StandardName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // Forwards to the base _Parameters implementation through an interface cast, so
                // that both COM interfaces share one StandardName value.
                return ((_Parameters)this).StandardName;
            }
            set { ((_Parameters)this).StandardName = value; }
        }

        System.Type _UAEnhancedSessionParameters.GetType()
        {
            // Exposes the runtime type through the COM interface. base.GetType() returns the
            // actual runtime type, not the base type.
            return base.GetType();
        }

        #endregion

        // Internal

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] UAEnhancedSessionParameters other)
        {
            // Callers reach this method only through Equals(object), which has already excluded
            // null and differing types.
            ContractUtils.RequiresNotNull(other, "other");

            // Both the base values and both integers must match. This has to stay consistent with
            // GetHashCode.
            return
                base.Equals(other) &&
                (ServerShutdownRetrialDelay == other.ServerShutdownRetrialDelay) &&
                (StatusSubscriptionSamplingInterval == other.StatusSubscriptionSamplingInterval);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        protected override void ReadXmlElement(System.Xml.XmlReader reader)
        {
            // The XML elements are read in a fixed order, with the base elements first. A missing
            // element falls back to its default, so documents that omit a value at its default
            // read back the same.
            base.ReadXmlElement(reader);
            ServerShutdownRetrialDelay = reader.ReadElementContentAsIntWithDefault("ServerShutdownRetrialDelay", XmlNs, DefaultServerShutdownRetrialDelay);
            StatusSubscriptionSamplingInterval = reader.ReadElementContentAsIntWithDefault("StatusSubscriptionSamplingInterval", XmlNs, DefaultStatusSubscriptionSamplingInterval);
        }

        protected override void WriteXmlElement(System.Xml.XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // The write order must match ReadXmlElement. Passing the default lets the helper leave
            // out values that equal their defaults.
            writer.WriteElementStringAsIntWithDefault("ServerShutdownRetrialDelay", XmlNs, ServerShutdownRetrialDelay, DefaultServerShutdownRetrialDelay);
            writer.WriteElementStringAsIntWithDefault("StatusSubscriptionSamplingInterval", XmlNs, StatusSubscriptionSamplingInterval, DefaultStatusSubscriptionSamplingInterval);
        }

        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // All elements share the single namespace given by AlleRoFacts.
                return AlleRoFacts.XmlNs;
            }
        }

        [NotNull]
        private UAEnhancedSessionParameters DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<UAEnhancedSessionParameters>();
            // The copy is made by the copy constructor.
            return new UAEnhancedSessionParameters(this);
        }

        #region Contracts

        [ContractInvariantMethod]
        [UsedImplicitly]
        // ReSharper disable once UnusedMember.Local
        private void ObjectInvariant()
        {
        }

        #endregion
    }
}

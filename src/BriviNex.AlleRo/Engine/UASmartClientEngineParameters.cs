using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Utilities.Internal;

using BriviNex.BaseLib.Testing;

using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;

using BriviNex.EasyOpc.UA.Engine.ComTypes;

#pragma warning disable 618

namespace BriviNex.EasyOpc.UA.Engine
{
    #region class UASmartClientEngineParameters

    /// <summary>
    /// Contains the parameters of the OPC-UA smart client engine.
    /// </summary>
    ///
    /// <seealso cref="UAClientEngineParameters"/>
    /// <seealso cref="EasyUAClient.UASmartClientEngineParameters"/>
    ///
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [Serializable]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_UASmartClientEngineParameters))]
    [Guid("5631FC51-ECD0-408A-B48B-BC3D34EAC4E3")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [DisplayName("OPC-UA Smart Client Engine Parameters")]
    [Description("Contains heuristics such as how often are unused objects cleaned up, or how long are connections to session kept open.")]
    [Instances(typeof(UASmartClientEngineParameters))]
    [Instances("BriviNex.EasyOpcFactory.UA.Engine.UASmartClientEngineParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Designable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class UASmartClientEngineParameters : UAClientEngineParameters, _UASmartClientEngineParameters
    {
        #region Public Constants

        /// <summary>
        /// The default value of the <see cref="GarbageCollectionPeriod"/> property.
        /// </summary>
        public const int DefaultGarbageCollectionPeriod = 2000;

        /// <summary>
        /// The default value of the <see cref="MaximumDormantSessions"/> property.
        /// </summary>
        public const int DefaultMaximumDormantSessions = 1000;

        #endregion

        #region Private Fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _garbageCollectionPeriod;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _maximumDormantSessions;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        [ThrowsNothing]
        public UASmartClientEngineParameters()
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="clientEngineParameters"/> is <see langword="null"/>.</para>
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        public UASmartClientEngineParameters([NotNull] UAClientEngineParameters clientEngineParameters)
            : base(Always.PassThroughNonNull(clientEngineParameters, nameof(clientEngineParameters)))
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="smartEngineParameters"/> is <see langword="null"/>.</para>
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        public UASmartClientEngineParameters([NotNull] UASmartClientEngineParameters smartEngineParameters)
            : base(Always.PassThroughNonNull(smartEngineParameters, nameof(smartEngineParameters)))
        {
            // These assignments go through the setters, which check the range again. The base
            // constructor has already copied the inherited values.
            GarbageCollectionPeriod = smartEngineParameters.GarbageCollectionPeriod;
            MaximumDormantSessions = smartEngineParameters.MaximumDormantSessions;
        }

        /// <summary>
        /// Serialization constructor.
        /// </summary>
        /// <param name="info">The serialization information.</param>
        /// <param name="context">The streaming context.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="info"/> is <see langword="null" />.</para>
        /// </exception>
        /// <exception cref="SerializationException">
        /// <para>
        /// Serialization has failed.
        /// </para>
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        protected UASmartClientEngineParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // These keys must match the names written in GetObjectData. The values pass through
            // the setters, so stored data that is out of range throws ArgumentOutOfRangeException
            // here instead of being accepted.
            GarbageCollectionPeriod = info.GetInt32("GarbageCollectionPeriod");
            MaximumDormantSessions = info.GetInt32("MaximumDormantSessions");
        }

        #endregion

        #region Public Static Properties

        /// <summary>
        /// Gets the instance of the structure with default values.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UASmartClientEngineParameters Default
        {
            [ThrowsNothing]
            get
            {
                // Returns a new instance on every call, so a caller that changes the result does
                // not affect other callers.
                return new UASmartClientEngineParameters();
            }
        }

        /// <summary>
        /// Gets the instance of the structure with values suitable for the highest possible OPC compliance.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UASmartClientEngineParameters OpcCompliance
        {
            [ThrowsNothing]
            get
            {
                // Returns a new instance on every call, with the same values as Default.
                return new UASmartClientEngineParameters();
            }
        }

        #endregion

        #region Public Static Operators

        /// <summary>
        /// The equality operator.
        /// </summary>
        /// <param name="left">Left-hand operand.</param>
        /// <param name="right">Right-hand operand.</param>
        /// <returns>The result of the operator.</returns>
        [ThrowsNothing]
        public static bool operator ==([CanBeNull] UASmartClientEngineParameters left, [CanBeNull] UASmartClientEngineParameters right)
        {
            // The static object.Equals returns true when both are null and false when only one is.
            // Otherwise it calls the virtual Equals, so these operators follow the same rules as
            // Equals(object).
            return Equals(left, right);
        }

        /// <summary>
        /// The non-equality operator.
        /// </summary>
        /// <param name="left">Left-hand operand.</param>
        /// <param name="right">Right-hand operand.</param>
        /// <returns>The result of the operator.</returns>
        [ThrowsNothing]
        public static bool operator !=([CanBeNull] UASmartClientEngineParameters left, [CanBeNull] UASmartClientEngineParameters right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// How often the component cleans up unused objects such as sessions and subscriptions. In milliseconds.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultGarbageCollectionPeriod)]
        [Description("How often the component cleans up unused objects such as sessions and subscriptions. In milliseconds.")]
        [DisplayName("Garbage Collection Period")]
        [Editor("BriviNex.BaseLib.Forms.Design.NonZeroMillisecondsInt32Editor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [UnitOfMeasure("ms")]
        [ValueLimits(1, int.MaxValue)]
        // Tests
        [PropertyBehavior(true)]
        [ValidValue(1)]
        [ValidValue(DefaultGarbageCollectionPeriod)]
        [ValidValue(int.MaxValue)]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        public int GarbageCollectionPeriod
        {
            [ThrowsNothing]
            get
            {
                return _garbageCollectionPeriod;
                // No need to check because property setter does it.
            }
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                // Zero and negative periods are rejected, so 1 ms is the smallest accepted value.
                Always.Requires<ArgumentOutOfRangeException>(value > 0, nameof(value));
                // Body
                _garbageCollectionPeriod = value;
            }
        }

        /// <summary>
        /// Maximum number of sessions that can be kept in the dormant state.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultMaximumDormantSessions)]
        [Description("Maximum number of sessions that can be kept in the dormant state.")]
        [DisplayName("Maximum Dormant Sessions")]
        [ValueLimits(0, int.MaxValue)]
        // Tests
        [PropertyBehavior(true)]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2000)]
        [ValidValue(int.MaxValue)]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        public int MaximumDormantSessions
        {
            [ThrowsNothing]
            get
            {
                return _maximumDormantSessions;
                // No need to check because property setter does it.
            }
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                // Unlike the period, zero is accepted here. Only negative values throw.
                Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));
                // Body
                _maximumDormantSessions = value;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Determines whether this instance is equal to another object.
        /// </summary>
        /// <param name="obj">The other object.</param>
        /// <returns><see langword="true"/> if the objects are equal, otherwise <see langword="false"/>.</returns>
        [ThrowsNothing]
        public override bool Equals([CanBeNull] object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Requires the exact same runtime type, so a derived instance with matching values is
            // never equal to a plain instance. This keeps Equals symmetric in both directions.
            if (obj.GetType() != GetType())
                return false;
            // The type check above makes this cast succeed, and obj is non-null here, so the
            // protected overload's null check cannot fail.
            return Equals((UASmartClientEngineParameters)obj);
        }

        /// <summary>
        /// Returns a hash code based on values of this instance.
        /// </summary>
        /// <returns>The hash code.</returns>
        [ThrowsNothing]
        public override int GetHashCode()
        {
            // Combines the base hash with GarbageCollectionPeriod only. Equal instances always
            // have equal periods, so this stays consistent with Equals; instances that differ only
            // in MaximumDormantSessions get the same hash. For example, a base hash of 10 and the
            // default period give (10 * 397) ^ 2000 = 3970 ^ 2000.
            return (base.GetHashCode() * 397) ^ GarbageCollectionPeriod;
        }

        /// <summary>
        /// Sets all members to default values.
        /// </summary>
        [ThrowsNothing]
        public override void Reset()
        {
            // The base values are reset first, then the values this class adds. The defaults (2000
            // and 1000) are inside the setter ranges, so this cannot throw.
            base.Reset();
            GarbageCollectionPeriod = DefaultGarbageCollectionPeriod;
            MaximumDormantSessions = DefaultMaximumDormantSessions;
        }

        /// <summary>
        /// Returns a new object that is a copy of this instance.
        /// </summary>
        /// <returns>The new copy.</returns>
        [ThrowsNothing]
        public override object Clone()
        {
            // Returns a new instance whose values are equal to this one under Equals.
            return DeepClone();
        }

        /// <summary>
        /// Sets the <see cref="SerializationInfo"/> with information about the <b>UASmartClientEngineParameters</b> instance.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo" /> to populate with data.</param>
        /// <param name="context">The <b>StreamingContext</b> for this serialization.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="info"/> is <b>null</b>.</para>
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));
            // Body
            base.GetObjectData(info, context);
            // The key names are read back by the serialization constructor, so renaming one breaks
            // data that is already stored.
            info.AddValue("GarbageCollectionPeriod", GarbageCollectionPeriod);
            info.AddValue("MaximumDormantSessions", MaximumDormantSessions);
        }

        #endregion

        #region Implementation of _UASmartClientEngineParameters

        /// <summary>
        /// Gets/sets the standard name of the parameters.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [IgnoreDataMember]
        string _UASmartClientEngineParameters.StandardName
        {
            [ThrowsNothing]
            get
            {
                // Forwards to the _Parameters implementation, so COM clients and .NET callers see
                // the same name.
                return ((_Parameters)this).StandardName;
            }
            [Throws(typeof(ArgumentException))]
            set
            {
                ((_Parameters)this).StandardName = value;
            }
        }

        /// <summary>
        /// Gets the display string representation of the object.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string _UASmartClientEngineParameters.DisplayString
        {
            get
            {
                // COM clients cannot call ToString directly, so this property exposes it.
                return ToString();
            }
        }

        /// <summary>
        /// Gets the <see cref="Type"/> instance representing the type.
        /// </summary>
        Type _UASmartClientEngineParameters.GetType()
        {
            // GetType is not virtual, so calling base.GetType still returns the actual runtime
            // type of the instance.
            return base.GetType();
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Determines whether the parameters are equal to another instance.
        /// </summary>
        /// <param name="other">The other instance.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="other"/> is <see langword="null" />.</para>
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        protected bool Equals([NotNull] UASmartClientEngineParameters other)
        {
            // Callers reach this through Equals(object), which has already excluded null.
            Always.RequiresNotNull(other, nameof(other));
            // Body
            return
                (base.Equals(other)) &&
                GarbageCollectionPeriod == other.GarbageCollectionPeriod &&
                MaximumDormantSessions == other.MaximumDormantSessions;
        }

        /// <summary>
        /// Reads an XML element.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <exception cref="ArgumentException">
        /// <para>String <i>reader&#x002E;LocalName</i> is empty.</para>
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="reader"/> is <see langword="null" />.</para>
        /// </exception>
        /// <exception cref="InvalidOperationException">
        /// <para>The XML attempted to read from can not be converted to the actual value.</para>
        /// </exception>
        /// <exception cref="XmlException">
        /// <para>XML is not valid.</para>
        /// </exception>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(XmlException))]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));
            // Body
            base.ReadXmlElement(reader);
            // Elements are read in the same order that WriteXmlElement writes them, after the base
            // elements. When an element is missing, the default is used. The value still passes
            // the setter check, so 0 for GarbageCollectionPeriod or a negative
            // MaximumDormantSessions throws.
            GarbageCollectionPeriod = reader.ReadElementContentAsIntWithDefault("GarbageCollectionPeriod", XmlNs, DefaultGarbageCollectionPeriod);
            MaximumDormantSessions = reader.ReadElementContentAsIntWithDefault("MaximumDormantSessions", XmlNs, DefaultMaximumDormantSessions);
        }

        /// <summary>
        /// Writes the elements to an XML.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="writer"/> is <see langword="null" />.</para>
        /// </exception>
        /// <exception cref="InvalidOperationException">
        /// <para>This <b>XmlWriter</b> is closed or in error state.</para>
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));
            // Body
            base.WriteXmlElement(writer);
            // The default passed here matches the one ReadXmlElement uses for the same element, so
            // the value round-trips through XML.
            writer.WriteElementStringAsIntWithDefault("GarbageCollectionPeriod", XmlNs, GarbageCollectionPeriod, DefaultGarbageCollectionPeriod);
            writer.WriteElementStringAsIntWithDefault("MaximumDormantSessions", XmlNs, MaximumDormantSessions, DefaultMaximumDormantSessions);
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// Gets the namespace used for XML serialization.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            [ThrowsNothing]
            get
            {
                // The namespace comes from the data contract of this object's type. Reading and
                // writing both use it, so they agree for the same type.
                return ObjectUtilities.DataContractStaticNamespace(this);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Returns a deep copy of this object.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        private UASmartClientEngineParameters DeepClone()
        {
            // Uses the copy constructor for this type, so both added values are copied along with
            // the base ones. The fields are plain ints, so the copy shares no state with this
            // instance.
            return new UASmartClientEngineParameters(this);
        }

        #endregion
    }

    #endregion
}

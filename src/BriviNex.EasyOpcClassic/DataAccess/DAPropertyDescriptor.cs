using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Text;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.BaseLib.Xml.Utilities;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.Implementation;

namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    /// Contains information necessary to identify an OPC property, such as its Property Id.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(ComTypes._DAPropertyDescriptor))]
    [ComVisible(true)]
    [Description("Contains information necessary to identify an OPC property, such as its Property Id.")]
    [Designable]
    [DisplayName("OPC-DA Property Descriptor")]
    [Editor("BriviNex.EasyOpc.DataAccess.Forms.Design.DAPropertyDescriptorEditor, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, " +
        "PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b0" +
        "3f5f7f11d50a3a")]
    [Guid("7838BAB7-D2A5-4860-9B3F-87E4A8298823")]
    [Instances("BriviNex.EasyOpcFactory.DataAccess.DAPropertyDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutr" +
        "al, PublicKeyToken=c45dd07c296c13ff")]
    [Instances(typeof(DAPropertyDescriptor))]
    [KnownType(typeof(DAPropertyId))]
    [KnownType(typeof(XmlQualifiedName))]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToke" +
        "n=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296" +
        "c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKey" +
        "Token=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07" +
        "c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyTok" +
        "en=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c" +
        "45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c" +
        "296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c2" +
        "96c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToke" +
        "n=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45" +
        "dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd" +
        "07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken" +
        "=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45" +
        "dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd" +
        "07c296c13ff")]
    [TypeConverter(typeof(DAPropertyDescriptorConverter))]
    public sealed class DAPropertyDescriptor: Info, ComTypes._DAPropertyDescriptor, INotifyPropertyChanged, IStringListSerializable
    {
        // === Constructors ===

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <remarks>
        /// Constructs an instance that represents a null property.
        /// </remarks>
        public DAPropertyDescriptor()
            : this(DAPropertyIds.Null, DefaultQualifiedName)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="propertyId">
        /// The Property Id.
        /// </param>
        public DAPropertyDescriptor([NotNull] DAPropertyId propertyId)
            : this(Always.PassThroughNonNull(propertyId, nameof(propertyId)), DefaultQualifiedName)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="propertyId">
        /// The Property Id.
        /// </param>
        /// <param name="qualifiedNameString">
        /// The qualified name of the property in string form (used with OPC XML-DA).
        /// </param>
        /// <exception cref="ArgumentException">
        ///   <para><paramref name="qualifiedNameString"/> is not null, but is not a valid qualified name string.</para>
        /// </exception>
        public DAPropertyDescriptor([NotNull] DAPropertyId propertyId, [NotNull] string qualifiedNameString)
            : this(Always.PassThroughNonNull(propertyId, nameof(propertyId)),
                ParseQualifiedName(Always.PassThroughNonNull(qualifiedNameString, nameof(qualifiedNameString))))
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="propertyId">
        /// The Property Id.
        /// </param>
        /// <param name="qualifiedName">
        /// The qualified name of the property (used with OPC XML-DA).
        /// </param>
        public DAPropertyDescriptor([NotNull] DAPropertyId propertyId, [NotNull] XmlQualifiedName2 qualifiedName)
        {
            // Both arguments are checked here because the other constructors chain to this one and
            // rely on it to reject nulls.
            Debug.Assert(qualifiedName != null);
            Always.RequiresNotNull(propertyId, nameof(propertyId));
            Always.RequiresNotNull(qualifiedName, nameof(qualifiedName));

            // Assigned through the setters, so the ID is copied and subscribed to; no event
            // reaches listeners because none can be attached yet.
            this.PropertyId = propertyId;
            // Set after the ID, so a null name leaves the object unbuilt rather than half-set; the
            // earlier checks make both setters succeed.
            this.QualifiedName = qualifiedName;
        }

        /// <summary>
        /// Copy ctor.
        /// </summary>
        /// <param name="propertyDescriptor">
        /// An instance specifying the object to copy.
        /// </param>
        public DAPropertyDescriptor([NotNull] DAPropertyDescriptor propertyDescriptor)
            : this(new DAPropertyId(Always.PassThroughNonNull(propertyDescriptor, nameof(propertyDescriptor)).PropertyId),
                new XmlQualifiedName2(Always.PassThroughNonNull(propertyDescriptor, nameof(propertyDescriptor)).QualifiedName.Name,
                    Always.PassThroughNonNull(propertyDescriptor, nameof(propertyDescriptor)).QualifiedName.Namespace))
        {
        }

        /// <summary>
        /// Copy ctor.
        /// </summary>
        /// <param name="propertyElement">
        /// An instance specifying the object to copy.
        /// </param>
        public DAPropertyDescriptor([NotNull] DAPropertyElement propertyElement)
            : this(new DAPropertyId(Always.PassThroughNonNull(propertyElement, nameof(propertyElement)).PropertyId),
                new XmlQualifiedName2(Always.PassThroughNonNull(propertyElement, nameof(propertyElement)).QualifiedName.Name,
                    Always.PassThroughNonNull(propertyElement, nameof(propertyElement)).QualifiedName.Namespace))
        {
        }

        /// <summary>
        /// Converting ctor.
        /// </summary>
        /// <param name="propertyString">
        /// String to convert that specifies the Property ID for the OPC Property.
        /// </param>
        /// <remarks>
        /// If the string is a number in hexadecimal form, the number is parsed as a Property ID.
        /// Otherwise, it is parsed as a qualified name for "dataAccess" namespace.
        /// </remarks>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="propertyString"/> is null.</para>
        /// </exception>
        /// <exception cref="FormatException">
        ///   <para><paramref name="propertyString"/> is neither hexadecimal nor a valid qualified name.</para>
        /// </exception>
        public DAPropertyDescriptor([NotNull] string propertyString)
        {
            // The null check must come before TryParse, which would just fail on null and send it
            // down the name path.
            Always.RequiresNotNull(propertyString, nameof(propertyString));

            // Is it a hexadecimal Long? It is not a problem that the format is platform dependent,
            // we assume that the same platform is used both for server and client.
            if (long.TryParse(propertyString, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var longValue))
            {
                // Yes, it is. Use it, together with an empty qualified name.
                this._propertyId = (DAPropertyId)longValue;
                // Only one of the two identifiers is set; the other keeps its Null or empty
                // default.
                this._qualifiedName = DefaultQualifiedName;
            }
            else
            {
                // No, attempt to parse it as a qualified name string.
                this._propertyId = DAPropertyIds.Null;
                // A string that is neither hex nor a valid qualified name makes ParseQualifiedName
                // throw, so no half-built instance is returned.
                this._qualifiedName = ParseQualifiedName(propertyString);
            }
        }

        /// <summary>
        /// Converting ctor.
        /// </summary>
        /// <param name="qualifiedName">
        /// The qualified name of the property (used with OPC XML-DA).
        /// </param>
        public DAPropertyDescriptor([NotNull] XmlQualifiedName2 qualifiedName)
            : this(DAPropertyIds.Null, Always.PassThroughNonNull(qualifiedName, nameof(qualifiedName)))
        {
        }

        // Done.
        #endregion

        // === Serialization, deserialization ===

        #region Serialization, deserialization

        /// <summary>
        /// Serialization ctor.
        /// </summary>
        /// <param name="info">
        /// The object that holds the serialized object data.
        /// </param>
        /// <param name="context">
        /// The contextual information about the source or destination.
        /// </param>
        private DAPropertyDescriptor([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // Keys are the property names, matching the strings written in GetObjectData; renaming
            // a property without updating both sides breaks reading saved data.
            this.PropertyId = info.GetObjectNotNull<DAPropertyId>(nameof(PropertyId));
            this.QualifiedName = info.GetObjectNotNull<XmlQualifiedName2>(nameof(QualifiedName));
        }

        // Done.
        #endregion

        // === Static methods ===

        #region Static members
        #region Static properties

        /// <summary>
        /// Default value for the <see cref="QualifiedName"/> property.
        /// </summary>
        /// <remarks>
        /// Provided because the default parameter-less ctor for <see cref="XmlQualifiedName"/> is not public, and because Design-time needs
        /// the value.
        /// </remarks>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static XmlQualifiedName2 DefaultQualifiedName
        {
            // A new getter call may return a shared empty name; the value is stored without
            // copying, so it must not be changed in place.
            get { return XmlQualifiedName2.Empty; }
        }
        #endregion

        #region Static methods - DAPropertyDescriptor instantiation

        /// <summary>
        /// Returns an instance that represents a null property.
        /// </summary>
        /// <returns>
        /// The instance.
        /// </returns>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static DAPropertyDescriptor Null
        {
            // Each call builds a new instance, so changing the returned object never affects later
            // calls.
            get { return new DAPropertyDescriptor(); }
        }
        #endregion

        #region Static methods - Common DA Properties

        /// <summary>
        /// Returns an instance that represents a standard OPC-DA property.
        /// </summary>
        /// <returns>
        /// The instance.
        /// </returns>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static DAPropertyDescriptor DataType
        {
            get
            {
                // The standard descriptors carry both an ID and a name in the Data Access
                // namespace, so they compare unequal to descriptors built from the ID alone.
                return new DAPropertyDescriptor(DAPropertyIds.DataType, "dataType");
            }
        }

        /// <summary>
        /// Returns an instance that represents a standard OPC-DA property.
        /// </summary>
        /// <returns>
        /// The instance.
        /// </returns>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static DAPropertyDescriptor Value
        {
            get
            {
                // A new instance on every call, so callers may change it freely.
                return new DAPropertyDescriptor(DAPropertyIds.Value, "value");
            }
        }

        /// <summary>
        /// Returns an instance that represents a standard OPC-DA property.
        /// </summary>
        /// <returns>
        /// The instance.
        /// </returns>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static DAPropertyDescriptor Quality
        {
            get
            {
                return new DAPropertyDescriptor(DAPropertyIds.Quality, "quality");
            }
        }

        /// <summary>
        /// Returns an instance that represents a standard OPC-DA property.
        /// </summary>
        /// <returns>
        /// The instance.
        /// </returns>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static DAPropertyDescriptor Timestamp
        {
            get
            {
                return new DAPropertyDescriptor(DAPropertyIds.Timestamp, "timestamp");
            }
        }

        /// <summary>
        /// Returns an instance that represents a standard OPC-DA property.
        /// </summary>
        /// <returns>
        /// The instance.
        /// </returns>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static DAPropertyDescriptor AccessRights
        {
            get
            {
                return new DAPropertyDescriptor(DAPropertyIds.AccessRights, "accessRights");
            }
        }

        /// <summary>
        /// Returns an instance that represents a standard OPC-DA property.
        /// </summary>
        /// <returns>
        /// The instance.
        /// </returns>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static DAPropertyDescriptor ScanRate
        {
            get
            {
                return new DAPropertyDescriptor(DAPropertyIds.ScanRate, "scanRate");
            }
        }

        /// <summary>
        /// Returns an instance that represents a standard OPC-DA property.
        /// </summary>
        /// <returns>
        /// The instance.
        /// </returns>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static DAPropertyDescriptor EUType
        {
            get
            {
                return new DAPropertyDescriptor(DAPropertyIds.EUType, "euType");
            }
        }

        /// <summary>
        /// Returns an instance that represents a standard OPC-DA property.
        /// </summary>
        /// <returns>
        /// The instance.
        /// </returns>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static DAPropertyDescriptor EUInfo
        {
            get
            {
                return new DAPropertyDescriptor(DAPropertyIds.EUInfo, "euInfo");
            }
        }

        /// <summary>
        /// Returns an instance that represents a standard OPC-DA property.
        /// </summary>
        /// <returns>
        /// The instance.
        /// </returns>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static DAPropertyDescriptor EUUnits
        {
            get
            {
                // The name differs from the property name here: the ID EUUnits pairs with
                // "engineeringUnits".
                return new DAPropertyDescriptor(DAPropertyIds.EUUnits, "engineeringUnits");
            }
        }

        /// <summary>
        /// Returns an instance that represents a standard OPC-DA property.
        /// </summary>
        /// <returns>
        /// The instance.
        /// </returns>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static DAPropertyDescriptor Description
        {
            get
            {
                return new DAPropertyDescriptor(DAPropertyIds.Description, "description");
            }
        }

        /// <summary>
        /// Returns an instance that represents a standard OPC-DA property.
        /// </summary>
        /// <returns>
        /// The instance.
        /// </returns>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static DAPropertyDescriptor HighEU
        {
            get
            {
                return new DAPropertyDescriptor(DAPropertyIds.HighEU, "highEU");
            }
        }

        /// <summary>
        /// Returns an instance that represents a standard OPC-DA property.
        /// </summary>
        /// <returns>
        /// The instance.
        /// </returns>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static DAPropertyDescriptor LowEU
        {
            get
            {
                return new DAPropertyDescriptor(DAPropertyIds.LowEU, "lowEU");
            }
        }

        /// <summary>
        /// Returns an instance that represents a standard OPC-DA property.
        /// </summary>
        /// <returns>
        /// The instance.
        /// </returns>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static DAPropertyDescriptor HighIR
        {
            get
            {
                return new DAPropertyDescriptor(DAPropertyIds.HighIR, "highIR");
            }
        }

        /// <summary>
        /// Returns an instance that represents a standard OPC-DA property.
        /// </summary>
        /// <returns>
        /// The instance.
        /// </returns>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static DAPropertyDescriptor LowIR
        {
            get
            {
                return new DAPropertyDescriptor(DAPropertyIds.LowIR, "lowIR");
            }
        }

        /// <summary>
        /// Returns an instance that represents a standard OPC-DA property.
        /// </summary>
        /// <returns>
        /// The instance.
        /// </returns>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static DAPropertyDescriptor CloseLabel
        {
            get
            {
                return new DAPropertyDescriptor(DAPropertyIds.CloseLabel, "closeLabel");
            }
        }

        /// <summary>
        /// Returns an instance that represents a standard OPC-DA property.
        /// </summary>
        /// <returns>
        /// The instance.
        /// </returns>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static DAPropertyDescriptor OpenLabel
        {
            get
            {
                return new DAPropertyDescriptor(DAPropertyIds.OpenLabel, "openLabel");
            }
        }

        /// <summary>
        /// Returns an instance that represents a standard OPC-DA property.
        /// </summary>
        /// <returns>
        /// The instance.
        /// </returns>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static DAPropertyDescriptor TimeZone
        {
            get
            {
                return new DAPropertyDescriptor(DAPropertyIds.TimeZone, "timeZone");
            }
        }

        /// <summary>
        /// Returns an instance that represents a standard OPC-DA property.
        /// </summary>
        /// <returns>
        /// The instance.
        /// </returns>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static DAPropertyDescriptor MinimumValue
        {
            get
            {
                return new DAPropertyDescriptor(DAPropertyIds.MinimumValue, "minimumValue");
            }
        }

        /// <summary>
        /// Returns an instance that represents a standard OPC-DA property.
        /// </summary>
        /// <returns>
        /// The instance.
        /// </returns>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static DAPropertyDescriptor MaximumValue
        {
            get
            {
                return new DAPropertyDescriptor(DAPropertyIds.MaximumValue, "maximumValue");
            }
        }

        /// <summary>
        /// Returns an instance that represents a standard OPC-DA property.
        /// </summary>
        /// <returns>
        /// The instance.
        /// </returns>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static DAPropertyDescriptor ValuePrecision
        {
            get
            {
                return new DAPropertyDescriptor(DAPropertyIds.ValuePrecision, "valuePrecision");
            }
        }

        /// <summary>
        /// Returns an instance that represents a standard OPC-DA property.
        /// </summary>
        /// <returns>
        /// The instance.
        /// </returns>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static DAPropertyDescriptor ConditionStatus
        {
            get
            {
                // From here on the standard descriptors carry only an ID with an empty name, so
                // they equal descriptors built from the same ID alone.
                return new DAPropertyDescriptor((DAPropertyId)DAPropertyIds.ConditionStatus);
            }
        }

        /// <summary>
        /// Returns an instance that represents a standard OPC-DA property.
        /// </summary>
        /// <returns>
        /// The instance.
        /// </returns>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static DAPropertyDescriptor AlarmQuickHelp
        {
            get
            {
                return new DAPropertyDescriptor((DAPropertyId)DAPropertyIds.AlarmQuickHelp);
            }
        }

        /// <summary>
        /// Returns an instance that represents a standard OPC-DA property.
        /// </summary>
        /// <returns>
        /// The instance.
        /// </returns>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static DAPropertyDescriptor AlarmAreaList
        {
            get
            {
                return new DAPropertyDescriptor((DAPropertyId)DAPropertyIds.AlarmAreaList);
            }
        }

        /// <summary>
        /// Returns an instance that represents a standard OPC-DA property.
        /// </summary>
        /// <returns>
        /// The instance.
        /// </returns>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static DAPropertyDescriptor PrimaryAlarmArea
        {
            get
            {
                return new DAPropertyDescriptor((DAPropertyId)DAPropertyIds.PrimaryAlarmArea);
            }
        }

        /// <summary>
        /// Returns an instance that represents a standard OPC-DA property.
        /// </summary>
        /// <returns>
        /// The instance.
        /// </returns>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static DAPropertyDescriptor ConditionLogic
        {
            get
            {
                return new DAPropertyDescriptor((DAPropertyId)DAPropertyIds.ConditionLogic);
            }
        }

        /// <summary>
        /// Returns an instance that represents a standard OPC-DA property.
        /// </summary>
        /// <returns>
        /// The instance.
        /// </returns>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static DAPropertyDescriptor LimitExceeded
        {
            get
            {
                return new DAPropertyDescriptor((DAPropertyId)DAPropertyIds.LimitExceeded);
            }
        }

        /// <summary>
        /// Returns an instance that represents a standard OPC-DA property.
        /// </summary>
        /// <returns>
        /// The instance.
        /// </returns>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static DAPropertyDescriptor Deadband
        {
            get
            {
                return new DAPropertyDescriptor((DAPropertyId)DAPropertyIds.Deadband);
            }
        }

        /// <summary>
        /// Returns an instance that represents a standard OPC-DA property.
        /// </summary>
        /// <returns>
        /// The instance.
        /// </returns>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static DAPropertyDescriptor HighHighLimit
        {
            get
            {
                return new DAPropertyDescriptor((DAPropertyId)DAPropertyIds.HighHighLimit);
            }
        }

        /// <summary>
        /// Returns an instance that represents a standard OPC-DA property.
        /// </summary>
        /// <returns>
        /// The instance.
        /// </returns>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static DAPropertyDescriptor HighLimit
        {
            get
            {
                return new DAPropertyDescriptor((DAPropertyId)DAPropertyIds.HighLimit);
            }
        }

        /// <summary>
        /// Returns an instance that represents a standard OPC-DA property.
        /// </summary>
        /// <returns>
        /// The instance.
        /// </returns>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static DAPropertyDescriptor LowLimit
        {
            get
            {
                return new DAPropertyDescriptor((DAPropertyId)DAPropertyIds.LowLimit);
            }
        }

        /// <summary>
        /// Returns an instance that represents a standard OPC-DA property.
        /// </summary>
        /// <returns>
        /// The instance.
        /// </returns>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static DAPropertyDescriptor LowLowLimit
        {
            get
            {
                return new DAPropertyDescriptor((DAPropertyId)DAPropertyIds.LowLowLimit);
            }
        }

        /// <summary>
        /// Returns an instance that represents a standard OPC-DA property.
        /// </summary>
        /// <returns>
        /// The instance.
        /// </returns>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static DAPropertyDescriptor ChangeRateLimit
        {
            get
            {
                return new DAPropertyDescriptor((DAPropertyId)DAPropertyIds.ChangeRateLimit);
            }
        }

        /// <summary>
        /// Returns an instance that represents a standard OPC-DA property.
        /// </summary>
        /// <returns>
        /// The instance.
        /// </returns>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static DAPropertyDescriptor DeviationLimit
        {
            get
            {
                return new DAPropertyDescriptor((DAPropertyId)DAPropertyIds.DeviationLimit);
            }
        }

        /// <summary>
        /// Returns an instance that represents a standard OPC-DA property.
        /// </summary>
        /// <returns>
        /// The instance.
        /// </returns>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static DAPropertyDescriptor SoundFile
        {
            get
            {
                return new DAPropertyDescriptor((DAPropertyId)DAPropertyIds.SoundFile);
            }
        }

        /// <summary>
        /// Returns an instance that represents a standard OPC-DA property.
        /// </summary>
        /// <returns>
        /// The instance.
        /// </returns>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static DAPropertyDescriptor TypeSystemId
        {
            get
            {
                return new DAPropertyDescriptor((DAPropertyId)DAPropertyIds.TypeSystemId);
            }
        }

        /// <summary>
        /// Returns an instance that represents a standard OPC-DA property.
        /// </summary>
        /// <returns>
        /// The instance.
        /// </returns>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static DAPropertyDescriptor DictionaryId
        {
            get
            {
                return new DAPropertyDescriptor((DAPropertyId)DAPropertyIds.DictionaryId);
            }
        }

        /// <summary>
        /// Returns an instance that represents a standard OPC-DA property.
        /// </summary>
        /// <returns>
        /// The instance.
        /// </returns>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static DAPropertyDescriptor TypeId
        {
            get
            {
                return new DAPropertyDescriptor((DAPropertyId)DAPropertyIds.TypeId);
            }
        }

        /// <summary>
        /// Returns an instance that represents a standard OPC-DA property.
        /// </summary>
        /// <returns>
        /// The instance.
        /// </returns>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static DAPropertyDescriptor Dictionary
        {
            get
            {
                return new DAPropertyDescriptor((DAPropertyId)DAPropertyIds.Dictionary);
            }
        }

        /// <summary>
        /// Returns an instance that represents a standard OPC-DA property.
        /// </summary>
        /// <returns>
        /// The instance.
        /// </returns>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static DAPropertyDescriptor TypeDescription
        {
            get
            {
                return new DAPropertyDescriptor((DAPropertyId)DAPropertyIds.TypeDescription);
            }
        }

        /// <summary>
        /// Returns an instance that represents a standard OPC-DA property.
        /// </summary>
        /// <returns>
        /// The instance.
        /// </returns>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static DAPropertyDescriptor ConsistencyWindow
        {
            get
            {
                return new DAPropertyDescriptor((DAPropertyId)DAPropertyIds.ConsistencyWindow);
            }
        }

        /// <summary>
        /// Returns an instance that represents a standard OPC-DA property.
        /// </summary>
        /// <returns>
        /// The instance.
        /// </returns>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static DAPropertyDescriptor WriteBehavior
        {
            get
            {
                return new DAPropertyDescriptor((DAPropertyId)DAPropertyIds.WriteBehavior);
            }
        }

        /// <summary>
        /// Returns an instance that represents a standard OPC-DA property.
        /// </summary>
        /// <returns>
        /// The instance.
        /// </returns>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static DAPropertyDescriptor UnconvertedItemId
        {
            get
            {
                return new DAPropertyDescriptor((DAPropertyId)DAPropertyIds.UnconvertedItemId);
            }
        }

        /// <summary>
        /// Returns an instance that represents a standard OPC-DA property.
        /// </summary>
        /// <returns>
        /// The instance.
        /// </returns>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static DAPropertyDescriptor UnfilteredItemId
        {
            get
            {
                return new DAPropertyDescriptor((DAPropertyId)DAPropertyIds.UnfilteredItemId);
            }
        }

        /// <summary>
        /// Returns an instance that represents a standard OPC-DA property.
        /// </summary>
        /// <returns>
        /// The instance.
        /// </returns>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static DAPropertyDescriptor DataFilterValue
        {
            get
            {
                return new DAPropertyDescriptor((DAPropertyId)DAPropertyIds.DataFilterValue);
            }
        }
        #endregion

        #region Static methods - operators

        /// <summary>
        /// Equality operator.
        /// </summary>
        /// <param name="id1">
        /// First instance to test.
        /// </param>
        /// <param name="id2">
        /// Second instance to test.
        /// </param>
        /// <returns>
        /// True if the instances are equal, false if not.
        /// </returns>
        public static bool operator ==([CanBeNull] DAPropertyDescriptor id1, [CanBeNull] DAPropertyDescriptor id2)
        {
            // Handle the cases when either of them is null
            if (ReferenceEquals(id1, id2)) return true;
            // Reached only when exactly one side is null, because two nulls are the same reference
            // and return true above.
            if (id1 is null || id2 is null) return false;

            // We know that neither is null, ask the first one (might be faster than asking the right one).
            return id1.Equals((object) id2);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        /// <param name="id1">
        /// First instance to test.
        /// </param>
        /// <param name="id2">
        /// Second instance to test.
        /// </param>
        /// <returns>
        /// True if the instances are unequal, false if they are equal.
        /// </returns>
        public static bool operator !=([CanBeNull] DAPropertyDescriptor id1, [CanBeNull] DAPropertyDescriptor id2)
        {
            // Defined through == so the two operators can never disagree.
            return !(id1 == id2);
        }

        /// <summary>
        /// Converts an element of a <see cref="DAPropertyCollection"/> to its corresponding property descriptor.
        /// </summary>
        /// <param name="propertyElement">
        /// The instance to convert. Can be null.
        /// </param>
        [ContractAnnotation("null => null; notnull => notnull")]
        [CanBeNull]
        public static implicit operator DAPropertyDescriptor([CanBeNull] DAPropertyElement propertyElement)
        {
            // Null maps to null, as the contract annotation states.
            return FromDAPropertyElement(propertyElement);
        }

        /// <summary>
        /// Converts a <see cref="DAPropertyId"/> to its corresponding property descriptor.
        /// </summary>
        /// <param name="propertyId">
        /// The instance to convert. Can be null.
        /// </param>
        [ContractAnnotation("null => null; notnull => notnull")]
        [CanBeNull]
        public static implicit operator DAPropertyDescriptor([CanBeNull] DAPropertyId propertyId)
        {
            // Null maps to null; a non-null ID is copied, not shared.
            return FromDAPropertyId(propertyId);
        }

        /// <summary>
        /// Converts a well-known Property ID to its corresponding property descriptor.
        /// </summary>
        /// <param name="propertyIds">
        /// The well-known Property ID.
        /// </param>
        [NotNull]
        public static implicit operator DAPropertyDescriptor(DAPropertyIds propertyIds)
        {
            // Never returns null, since the enum value always converts to an ID.
            return FromDAPropertyIds(propertyIds);
        }

        /// <summary>
        /// Converts a Long Integer to its corresponding property descriptor.
        /// </summary>
        /// <param name="value">
        /// The value to convert.
        /// </param>
        [NotNull]
        public static implicit operator DAPropertyDescriptor(long value)
        {
            // The number is used as the ID directly, with no hex parsing, unlike a string holding
            // the same digits.
            return FromInt64(value);
        }

        /// <summary>
        /// Converts a String to its corresponding property descriptor.
        /// </summary>
        /// <param name="propertyString">
        /// The string to convert. Can be null.
        /// </param>
        [ContractAnnotation("null => null; notnull => notnull")]
        [CanBeNull]
        public static implicit operator DAPropertyDescriptor([CanBeNull] string propertyString)
        {
            // A null string gives null; any other string goes through the hex-or-name parsing of
            // the string constructor and may throw FormatException.
            return FromString(propertyString);
        }

        /// <summary>
        /// Converts an <see cref="XmlQualifiedName"/> to its corresponding property descriptor.
        /// </summary>
        /// <param name="qualifiedName">
        /// The qualified name to convert. Can be null.
        /// </param>
        [ContractAnnotation("null => null; notnull => notnull")]
        [CanBeNull]
        public static implicit operator DAPropertyDescriptor([CanBeNull] XmlQualifiedName qualifiedName)
        {
            // Namespace and name are copied into a new name object, so the descriptor does not
            // share the caller's instance.
            return FromXmlQualifiedName(qualifiedName);
        }
        #endregion

        #region Static methods - conversions

        /// <summary>
        /// Converts an element of a <see cref="DAPropertyCollection"/> to its corresponding property descriptor.
        /// </summary>
        /// <param name="propertyElement">
        ///   <para>The instance.</para>
        ///   <para>Can be null.</para>
        /// </param>
        /// <returns>
        ///   <para>Instance that corresponds to the contents of <paramref name="propertyElement"/>.</para>
        ///   <para>Can be null if <paramref name="propertyElement"/> is null.</para>
        /// </returns>
        [ContractAnnotation("null => null; notnull => notnull")]
        [CanBeNull]
        public static DAPropertyDescriptor FromDAPropertyElement([CanBeNull] DAPropertyElement propertyElement)
        {
            // The element's ID and name are both copied by the element constructor.
            return propertyElement is null ? null : new DAPropertyDescriptor(propertyElement);
        }

        /// <summary>
        /// Converts a <see cref="DAPropertyId"/> to its corresponding DAProperty.
        /// </summary>
        /// <param name="propertyId">
        ///   <para>The instance.</para>
        ///   <para>Can be null.</para>
        /// </param>
        /// <returns>
        ///   <para>Instance that corresponds to the contents of <paramref name="propertyId"/>.</para>
        ///   <para>Can be null if <paramref name="propertyId"/> is null.</para>
        /// </returns>
        [ContractAnnotation("null => null; notnull => notnull")]
        [CanBeNull]
        public static DAPropertyDescriptor FromDAPropertyId([CanBeNull] DAPropertyId propertyId)
        {
            // The given ID is copied again by the PropertyId setter, so the result never shares
            // it.
            return propertyId is null ? null : new DAPropertyDescriptor(propertyId);
        }

        /// <summary>
        /// converts a well-known Property ID to its corresponding DAProperty.
        /// </summary>
        /// <param name="propertyIds">
        /// The well-known Property ID.
        /// </param>
        /// <returns>
        /// Instance that corresponds to the contents of <paramref name="propertyIds"/>.
        /// </returns>
        [NotNull]
        public static DAPropertyDescriptor FromDAPropertyIds(DAPropertyIds propertyIds)
        {
            // Gives an ID with an empty name, not the name-carrying instances of the static
            // properties.
            return new DAPropertyDescriptor((DAPropertyId)propertyIds);
        }

        /// <summary>
        /// Converts a Long Integer to its corresponding DAProperty.
        /// </summary>
        /// <param name="value">
        /// The value to convert.
        /// </param>
        /// <returns>
        /// Instance that corresponds to the contents of <paramref name="value"/>.
        /// </returns>
        [NotNull]
        public static DAPropertyDescriptor FromInt64(long value)
        {
            // Any long is accepted; no check is made that it names a known property.
            return new DAPropertyDescriptor((DAPropertyId)value);
        }

        /// <summary>
        /// Converts a String to its corresponding DAProperty.
        /// </summary>
        /// <param name="propertyString">
        ///   <para>The instance.</para>
        ///   <para>Can be null.</para>
        /// </param>
        /// <returns>
        ///   <para>Instance that corresponds to the contents of <paramref name="propertyString"/>.</para>
        ///   <para>Can be null if <paramref name="propertyString"/> is null.</para>
        /// </returns>
        [ContractAnnotation("null => null; notnull => notnull")]
        [CanBeNull]
        public static DAPropertyDescriptor FromString([CanBeNull] string propertyString)
        {
            // Throws FormatException for text that is neither hex nor a valid qualified name.
            return propertyString is null ? null : new DAPropertyDescriptor(propertyString);
        }

        /// <summary>
        /// Converts an <see cref="XmlQualifiedName"/> to its corresponding DAProperty.
        /// </summary>
        /// <param name="qualifiedName">
        ///   <para>The instance.</para>
        ///   <para>Can be null.</para>
        /// </param>
        /// <returns>
        ///   <para>Instance that corresponds to the contents of <paramref name="qualifiedName"/>.</para>
        ///   <para>Can be null if <paramref name="qualifiedName"/> is null.</para>
        /// </returns>
        [ContractAnnotation("null => null; notnull => notnull")]
        [CanBeNull]
        public static DAPropertyDescriptor FromXmlQualifiedName([CanBeNull] XmlQualifiedName qualifiedName)
        {
            // A name with no namespace keeps its empty namespace here; the default namespace is
            // added only when text is parsed.
            return qualifiedName is null ? null : new DAPropertyDescriptor(new XmlQualifiedName2(qualifiedName.Name, qualifiedName.Namespace));
        }
        #endregion

        #region Static methods - parsing

        /// <summary>
        /// Converts a string representation of the property descriptor to its <see cref="XmlQualifiedName2"/> equivalent.
        /// </summary>
        /// <param name="s">
        /// A string containing a qualified name.
        /// </param>
        /// <returns>
        /// New <see cref="XmlQualifiedName2"/> instance that corresponds to <paramref name="s"/>.
        /// </returns>
        /// <remarks>
        /// If just a name is specified in <paramref name="s"/>, then the Data Access namespace is assumed.
        /// </remarks>
        [NotNull]
        public static XmlQualifiedName2 ParseQualifiedName([NotNull] string s)
        {
            // Rejects null before parsing; an invalid string is left to SimpleParse to reject.
            Always.RequiresNotNull(s, nameof(s));

            // A bare name gets the Data Access namespace, so "value" and the same name with that
            // namespace given explicitly parse to equal names.
            return XmlQualifiedNameUtilities.SimpleParse(s, DefaultNamespace);
        }
        #endregion

        #region Static - Other

        /// <summary>
        /// Default Namespace for the Data Access namespace.
        /// </summary>
        public const string DefaultNamespace = "http://opcfoundation.org/DataAccess/";

        /// <summary>
        /// Default string form.
        /// </summary>
        public const string DefaultAsString = "";

        /// <summary>
        /// Default Property ID.
        /// </summary>
        public const DAPropertyIds DefaultPropertyId = DAPropertyIds.Null;

        /// <summary>
        /// Default qualified name string.
        /// </summary>
        public const string DefaultQualifiedNameString = "";
        #endregion

        // Done.
        #endregion

        // === Generic properties ===

        #region Generic properties

        /// <summary>
        /// Determines whether the property descriptor is null, i.e. specifies neither property ID;
        /// </summary>
        /// <seealso cref="PropertyId"/>
        /// <seealso cref="QualifiedName"/>
        [Description("Determines whether the property descriptor is null, i.e. specifies neither property ID.")]
        [DefaultValue(true)]
        [DisplayName("Is Null")]
        [XmlIgnore]
        public bool IsNull
        {
            // Null means no ID and an empty qualified name; a descriptor with either part set is
            // not null.
            get { return this._propertyId == DAPropertyIds.Null && this._qualifiedName.IsEmpty; }
        }

        /// <summary>
        /// The Property ID of the OPC property.
        /// </summary>
        [Description("The Property ID of the OPC property.")]
        [DisplayName("Property ID")]
        [InvalidValueAttribute((string) null, typeof (ArgumentNullException))]
        [ValidValues(typeof (DAPropertyId))]
        [ValidValues("BriviNex.EasyOpcFactory.DataAccess.DAPropertyIdInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, " +
            "PublicKeyToken=c45dd07c296c13ff")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [DataMember]
        public DAPropertyId PropertyId
        {
            get { return this._propertyId; }
            // Each assignment stores a fresh copy of the given ID, so later changes to the
            // caller's object never reach this descriptor; the handler is moved from the old copy
            // to the new one so only the current ID can raise PropertyChanged here.
            set
            {
                // Null is rejected first, so the old subscription is kept when the assignment
                // fails.
                Always.RequiresNotNull(value, nameof(value));

                // Kept before the swap so the event fires only when the new ID compares unequal to
                // the previous one; assigning an equal ID still re-subscribes but raises nothing.
                DAPropertyId oldValue = this._propertyId;

                // Unsubscribe from change event
                if (HasPropertyId())
                    this._propertyId.PropertyChanged -= propertyId_PropertyChanged;
                // Update the variable
                this._propertyId = new DAPropertyId(value);
                // Subscribe to change event
                this._propertyId.PropertyChanged +=
                    new PropertyChangedEventHandler(propertyId_PropertyChanged);

                // Raise the event
                if (this._propertyId != oldValue)
                    OnPropertyChanged(nameof(PropertyId));
            }
        }

        /// <summary>
        /// The qualified name for this property (used with OPC XML-DA).
        /// </summary>
        [Description("The qualified name for this property (used with OPC XML-DA).")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Qualified Name")]
        [InvalidValueAttribute((string) null, typeof (ArgumentNullException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [DataMember]
        public XmlQualifiedName2 QualifiedName
        {
            get { return this._qualifiedName; }
            set
            {
                // Null is rejected before the field changes, keeping the invariant that the name
                // is never null.
                Always.RequiresNotNull(value, nameof(value));

                // Kept to raise the event only when the value really changes, so assigning an
                // equal name stays silent.
                XmlQualifiedName oldValue = this._qualifiedName;

                // Unlike PropertyId, the name object is stored as given, not copied, and no change
                // events are watched on it.
                this._qualifiedName = value;

                // Uses the name type's equality, so replacing a name with an equal one raises no
                // event.
                if (this._qualifiedName != oldValue)
                    OnPropertyChanged(nameof(QualifiedName));
            }
        }

        /// <summary>
        /// The string form of the qualified name for this property (used with OPC XML-DA).
        /// </summary>
        [Description("The string form of the qualified name for this property (used with OPC XML-DA).")]
        [DefaultValue("")]
        [DisplayName("Qualified Name String")]
        [InvalidValueAttribute((string) null, typeof (ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [XmlIgnore]
        public string QualifiedNameString
        {
            // The getter never returns null; the fallback to an empty string keeps the NotNull
            // promise even if ToString gives null.
            get { return QualifiedName.ToString() ?? ""; }
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                // Goes through the QualifiedName setter, so a change here raises PropertyChanged
                // for QualifiedName, not for QualifiedNameString.
                QualifiedName = ParseQualifiedName(value);
            }
        }
        // Done.
        #endregion

        // === Standard instance methods ===

        #region Standard instance methods

        /// <summary>
        /// Determines whether this instance is equal to another one of the same type.
        /// </summary>
        /// <param name="other">
        /// An instance to compare to this instance.
        /// </param>
        /// <returns>
        /// True if the instances are equal; false if they are not.
        /// </returns>
        // ReSharper disable once CanBeReplacedWithTryCastAndCheckForNull
        public bool Equals([CanBeNull] DAPropertyDescriptor other)
        {
            // A non-null descriptor is never equal to null, in agreement with the == operator.
            if (other is null)
                return false;

            // Both parts must match: descriptors with the same ID but different names are unequal,
            // and so are descriptors with the same name but different IDs.
            return other.PropertyId == this.PropertyId && other.QualifiedName == this.QualifiedName;
        }

        /// <summary>
        /// Determines whether this instance is equal to another object.
        /// </summary>
        /// <param name="obj">
        /// The object with which to compare this instance.
        /// </param>
        public override bool Equals(object obj)
        {
            // An exact type match is required, so an object of another type never equals this one
            // even if it exposes the same ID and name.
            if (obj is null || GetType() != obj.GetType()) return false;

            // All the checks passed, it should be safe to cast now.
            return Equals((DAPropertyDescriptor) obj);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        public override int GetHashCode()
        {
            // The hash mixes the same two parts that Equals compares, so equal descriptors hash
            // alike; the trailing XOR with zero leaves the value unchanged.
            return this.PropertyId.GetHashCode() ^ QualifiedName.GetHashCode() ^ 0;
        }

        // Used only by the PropertyId setter to skip unsubscribing when no ID has been set yet.
        private bool HasPropertyId()
        {
            // During construction the field has not been assigned yet, so the first setter call
            // must skip the unsubscribe step; after that the field is never null.
            return !(this._propertyId is null);
        }

        /// <summary>
        /// Provides a string consisting of the information in this instance to be user as an argument to a ToString-method.
        /// </summary>
        /// <param name="informativeOnly">
        /// If true, the returned string is only informative, i.e. does not necessarily denote enough information
        /// to unambiguously identify an OpcProperty.
        /// </param>
        [NotNull]
        public string MakeArgumentString(bool informativeOnly)
        {
            // Tokens are joined with commas, so a descriptor with both parts gives
            // "PropertyId=…,QualifiedName=…" and a null descriptor gives an empty string.
            var tokens = new List<string>();

            // A Null ID is left out, so informative strings show only parts that carry data.
            if (!PropertyId.IsNull)
                tokens.Add(string.Format(CultureInfo.InvariantCulture, "PropertyId={0}", PropertyId));

            // In informative mode the name is added only when there is no ID; otherwise both are
            // listed so the result identifies the property without doubt.
            if (!QualifiedName.IsEmpty)
                if (!informativeOnly || PropertyId.IsNull)
                    tokens.Add(string.Format(CultureInfo.InvariantCulture, "QualifiedName={0}", QualifiedName));

            // No tokens give an empty string, since String.Join returns empty for an empty list.
            return String.Join(",", tokens);
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            // Order matters: an ID wins over a name, so a descriptor that has both is shown only
            // by its number, in the hex form the string constructor parses.
            if (IsNull)
                return string.Empty;
            // The number is written in hex, so feeding this string back to the string
            // constructor gives the same ID.
            if (!PropertyId.IsNull)
                return this.PropertyId.NumericalValue.ToString("X", CultureInfo.InvariantCulture);
            // Names in the default namespace drop the namespace, which ParseQualifiedName supplies
            // again when the name is parsed back.
            if (QualifiedName.Namespace == DefaultNamespace)
                return this.QualifiedName.Name;
            return this.QualifiedName.ToString();
        }
        // Done with standard methods.
        #endregion

        // === ICloneable methods ===

        #region ICloneable methods

        /// <summary>
        /// Creates a copy of this instance.
        /// </summary>
        /// <returns>The new instance.</returns>
        public override object Clone()
        {
            // The copy never carries PropertyChanged subscribers, since the event is not copied by
            // the copy constructor.
            return DeepClone();
        }
        // Done with ICloneable methods.
        #endregion

        // === INotifyPropertyChanged interface ===

        #region INotifyPropertyChanged interface

        /// <summary>
        /// Broadcast whenever a property of this instance changes.
        /// </summary>
        /// <include file='Shared.xml' path='BriviNexDocumentation/ExplicitInterfaceImplementation/Member[@name="PropertyChanged"]/docs/*'/>
        [field: NonSerialized]
        [Browsable(false)]
        public event PropertyChangedEventHandler PropertyChanged;
        // Done with INotifyPropertyChanged interface.
        #endregion

        // === ISerializable interface ===

        #region ISerializable interface

        /// <summary>
        /// Populates a SerializationInfo with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">
        /// The object that holds the serialized object data.
        /// </param>
        /// <param name="context">
        /// The contextual information about the source or destination.
        /// </param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));
            // The base data is written first, mirroring the serialization constructor, which
            // passes the info to the base before reading its own fields.
            base.GetObjectData(info, context);
            // The key strings must stay equal to nameof(PropertyId) and nameof(QualifiedName),
            // which the serialization constructor reads back.
            info.AddValue("PropertyId", this.PropertyId);
            info.AddValue("QualifiedName", this.QualifiedName);
        }
        // Done with ISerializable interface.
        #endregion

        // === IStringListSerializable interface ===

        #region IStringListSerializable interface

        /// <summary>
        /// Reads the object from a string list.
        /// </summary>
        /// <param name="stringList">
        /// List of strings used for deserialization.
        /// </param>
        /// <exception cref="FormatException">
        /// Parsing error.
        /// </exception>
        [ComVisible(false)]
        public void ReadStringList(IList<string> stringList)
        {
            // The list is consumed from the front: tokens this descriptor uses are removed so the
            // caller can read the next object from what remains.
            Always.RequiresAllNotNull(stringList, nameof(stringList));

            // First, special cases.
            if (stringList.Count != 0)
            {
                // A token containing a colon is taken as a qualified name with its namespace; any
                // other token is left for the Property ID to read.
                var firstToken = stringList[0];
                // If there is a qualified name...
                if (firstToken.Contains(":"))
                {
                    // The token is removed before parsing, so a parse failure still leaves it
                    // taken off the list.
                    stringList.RemoveAt(0);
                    // ... and no property ID...
                    this.PropertyId = DAPropertyIds.Null;
                    // ... then created the parsed qualified name.
                    this.QualifiedName = ParseQualifiedName(firstToken);
                    // The rest of the list is not read on this path; the ID reader is skipped
                    // entirely.
                    return;
                }
            }
            // Use delegation.
            if (stringList.Count == 0) return;
            // The qualified name is left as it was on this path; only the ID reads from the list.
            this.PropertyId.ReadStringList(stringList);
        }

        /// <summary>
        /// Writes the object to a string list.
        /// </summary>
        /// <param name="stringList">
        /// List of strings used for serialization.
        /// </param>
        /// <param name="isLast">
        /// If true, no more objects will be written to this list; this object is considered to be the last one.
        /// This can be used by the implementation as a hint.
        /// </param>
        [ComVisible(false)]
        public void WriteStringList(IList<string> stringList, bool isLast)
        {
            // Mirrors ReadStringList: a descriptor with no ID whose qualified name string contains
            // a colon is written as that single string, which the reader recognises by the colon.
            Always.RequiresAllNotNull(stringList, nameof(stringList));

            // First, special cases.
            if (this.PropertyId.IsNull && QualifiedNameString.Contains(":"))
            {
                // The qualified name string of an empty name has no colon, so this path is taken
                // only when the name carries text with a colon in it.
                stringList.Add(QualifiedNameString);
                return;
            }
            // When this is the last object and the ID is Null, nothing is written; the reader then
            // finds an empty list and leaves the ID at its current value.
            if (!(isLast && PropertyId == DAPropertyIds.Null))
                this.PropertyId.WriteStringList(stringList, isLast);
        }
        // Done with IStringListSerializable interface.

        // === ComTypes._DAPropertyDescriptor Interface ===

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._DAPropertyDescriptor.DisplayString {
            // The display form is the same as ToString, so a descriptor with an ID shows its
            // hexadecimal number.
            get { return ToString(); }
        }
        // Setting through this interface parses the text, so a bare name gets the Data Access
        // namespace.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._DAPropertyDescriptor.QualifiedNameString {
            // Delegates to the class property, so the result is never null.
            get { return QualifiedNameString; }
            // A null from a COM caller is treated as an empty string rather than rejected with an
            // exception.
            set { QualifiedNameString = value ?? string.Empty; }
        }
        // Named to match the COM interface member, which a COM client calls to get the runtime
        // type.
        Type ComTypes._DAPropertyDescriptor.GetType() {
            // Explicit implementation, so the COM interface can expose GetType without hiding the
            // object's own GetType.
            return base.GetType();
        }
        #endregion

        // === Xml Serialization ===

        #region Xml nonspecific serialization
        protected override void ReadXmlElement(XmlReader reader)
        {
            // Base content is read first, matching the order in which WriteXmlElement writes it.
            base.ReadXmlElement(reader);

            // A missing element falls back to the Null ID or the empty name, matching the defaults
            // that WriteXmlElement leaves out.
            PropertyId = reader.DeserializeWithDefault<DAPropertyId>(nameof(PropertyId), XmlNs, DAPropertyIds.Null);
            // A missing element gives the empty name, matching what the writer omits.
            QualifiedName = reader.DeserializeWithDefault<XmlQualifiedName2>(nameof(QualifiedName), XmlNs, DefaultQualifiedName);
        }

        // Writes the base content first; ReadXmlElement must read in the same order.
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // Base data comes before this type's elements, as in the binary form.
            base.WriteXmlElement(writer);

            // Values equal to their defaults are not written, so a null descriptor produces no
            // child elements.
            writer.SerializeWithDefault<DAPropertyId>(nameof(PropertyId), XmlNs, PropertyId, DAPropertyIds.Null);
            // An empty name is left out, so the reader's default must stay the same empty value.
            writer.SerializeWithDefault<XmlQualifiedName2>(nameof(QualifiedName), XmlNs, QualifiedName, DefaultQualifiedName);
        }

        // The namespace comes from the type's data contract, so reading and writing use the same
        // namespace for both elements.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);

        #endregion

        // === Protected, internal and private methods ===

        #region Private methods

        /// <summary>
        /// Creates a deep copy of this instance.
        /// </summary>
        [NotNull]
        private DAPropertyDescriptor DeepClone()
        {
            // Goes through the copy constructor, which builds new ID and name objects, so the
            // clone shares no mutable state with this instance and has no event subscribers.
            return new DAPropertyDescriptor(this);
        }

        /// <summary>
        /// Called when Property ID changed.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="propertyChangedEventArgs">
        /// A <see cref="PropertyChangedEventArgs" /> that contains the event data.
        /// </param>
        private void propertyId_PropertyChanged([NotNull] object sender,
            [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // A change inside the owned ID object is reported as a change of PropertyId itself, so
            // listeners bound to this descriptor see in-place edits of the ID.
            OnPropertyChanged(nameof(PropertyId));
        }
        // Done with protected, internal and private methods.
        #endregion

        // === ObjectInvariant method ===

        #region ObjectInvariant method
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Every constructor sets both fields and both setters reject null, so these checks
            // hold after construction.
            Debug.Assert(this._propertyId != null);
            // Also relied on by Equals and GetHashCode, which call members of the name without
            // null checks.
            Debug.Assert(this._qualifiedName != null);
        }
        // Done with ObjectInvariant method.
        #endregion

        // === Fields and FlagsEnum ===

        #region Instance fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private DAPropertyId _propertyId;

        // Never null after construction; equality, hashing and IsNull dereference it without
        // checks.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private XmlQualifiedName2 _qualifiedName;
        // Done with instance fields.
        #endregion

        // === Event raising methods ===

        #region Event raising methods

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        /// <param name="propertyName">
        /// Name of the property that changed.
        /// </param>
        private void OnPropertyChanged([NotNull] string propertyName)
        {
            // The handler is read once, so a subscriber removed on another thread cannot cause a
            // null call between the check and the call.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        // Done with event raising methods.
        #endregion

        // === Tester reset/state methods ===

        #region Tester reset/state methods

        private void ResetPropertyId()
        {
            // Resets through the setter, so a change from a non-null ID raises PropertyChanged.
            PropertyId = DAPropertyIds.Null;
        }

        // Pairs with ResetPropertyId: a value equal to the Null ID is treated as the default and
        // not persisted.
        private bool ShouldSerializePropertyId()
        {
            // Compared by value against the Null ID, matching the default the XML writer uses.
            return PropertyId != DAPropertyIds.Null;
        }

        // Restores the empty name, the same default the parameterless constructor uses.
        private void ResetQualifiedName()
        {
            // Goes through the setter, so a non-empty name being cleared raises PropertyChanged.
            QualifiedName = DefaultQualifiedName;
        }

        // Compares by value, so any empty name counts as the default, not just the
        // DefaultQualifiedName instance.
        private bool ShouldSerializeQualifiedName()
        {
            // Uses the name object's equality, so a name built separately but equal to the default
            // is not persisted.
            return this.QualifiedName != DefaultQualifiedName;
        }
        // Done with tester reset/state methods.
        #endregion
    }
}

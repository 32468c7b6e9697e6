/*
 * Represents the outcome of an OPC UA operation: a status code, a qualified symbolic identifier,
 * an optional localized description, free-form additional information and an optional nested
 * result that can form a chain. Construction funnels into one internal constructor that stores the
 * given objects as they are. The copy constructor, which Clone also uses, deep-copies each part
 * and recurses through the inner result. Equality, hashing, binary serialization and XML
 * serialization all walk the same five values, and the Description string is kept as a
 * UALocalizedText behind a private property. The object is exposed to COM through an explicit
 * interface, whose AdditionalInfo setter turns null into "".
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Text;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Instance;
using BriviNex.EasyOpc.UA.Internal.MdaSdkInterface;

#pragma warning disable 1591

namespace BriviNex.EasyOpc.UA
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._UAServiceResult))]
    [Serializable]
    [ComVisible(true)]

    // Type description related
    [Description("The service result combines the status code and diagnostic information.")]
    [Guid("FD8498B2-E9F1-4636-98FB-8462190804D0")]
    [Designable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Instances("BriviNex.EasyOpcFactory.UA.UAServiceResultInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(UAServiceResult))]
    [SecuritySafeCritical]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public sealed partial class UAServiceResult : Info, ComTypes._UAServiceResult
    {
        #region Default properties

        #region DefaultQualifiedSymbolicId

        // Builds a new UAQualifiedName on each read. It is the fallback for a missing XML element
        // and the value that ResetQualifiedSymbolicId assigns.
        [NotNull]
        public static UAQualifiedName DefaultQualifiedSymbolicId
        {
            get
            {
                Contract.Ensures(Contract.Result<UAQualifiedName>() != null);
                return new UAQualifiedName();
            }
        }

        #endregion

        #region DefaultStatusCode

        [NotNull]
        private static UAStatusCode DefaultStatusCode
        {
            get
            {
                Contract.Ensures(Contract.Result<UAStatusCode>() != null);
                // The default status is BriviNexUactGoodNonCritical. The default constructor, XML
                // reading and ShouldSerializeStatusCode all use this same value.
                return new UAStatusCode(StatusCodeId.BriviNexUactGoodNonCritical);
            }
        }

        #endregion

        #region DefaultText

        // The empty-string baseline that ShouldSerializeText compares Text against.
        [NotNull]
        private static string DefaultText
        {
            get
            {
                Contract.Ensures(Contract.Result<string>() != null);
                return "";
            }
        }

        #endregion

        #endregion

        #region Constructors

        // Gives a result with the default status code, an empty qualified name, no description,
        // empty additional information and no inner result.
        public UAServiceResult()
            : this(DefaultStatusCode)
        {
        }

        // Fills everything except the status code with empty values: a new qualified name, no
        // localized text, "" and no inner result.
        internal UAServiceResult([NotNull] UAStatusCode statusCode)
            : this(statusCode, new UAQualifiedName(), null, "", null)
        {
            Contract.Requires<ArgumentNullException>(statusCode != null, "statusCode");
        }

        // Stores the given references as they are, without copying, so the caller's objects become
        // shared with this result. The statusCode, qualifiedSymbolicId and additionalInfo
        // arguments must not be null, because the invariant requires those fields to stay
        // non-null.
        internal UAServiceResult(
            [NotNull] UAStatusCode statusCode,
            [NotNull] UAQualifiedName qualifiedSymbolicId,
            [CanBeNull] UALocalizedText localizedText,
            [NotNull] string additionalInfo,
            [CanBeNull] UAServiceResult innerResult)
        {
            Contract.Requires<ArgumentNullException>(statusCode != null, "statusCode");
            Contract.Requires<ArgumentNullException>(qualifiedSymbolicId != null, "qualifiedSymbolicId");
            Contract.Requires<ArgumentNullException>(additionalInfo != null, "additionalInfo");

            _statusCode = statusCode;
            _qualifiedSymbolicId = qualifiedSymbolicId;
            _localizedText = localizedText;
            _additionalInfo = additionalInfo;
            _innerResult = innerResult;
        }

        // Deep copy. The status code, qualified name and localized text are copied through their
        // own copy constructors. The inner result is copied through this same constructor, so a
        // chain of three results gives three new objects. The additional-info string is shared,
        // which is harmless because strings are immutable.
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public UAServiceResult([NotNull] UAServiceResult serviceResult)
            : this(
                new UAStatusCode(serviceResult._statusCode),
                new UAQualifiedName(serviceResult._qualifiedSymbolicId),
                serviceResult._localizedText == null ? null : new UALocalizedText(serviceResult._localizedText),
                serviceResult._additionalInfo,
                serviceResult._innerResult == null ? null : new UAServiceResult(serviceResult._innerResult))
        {
            Contract.Requires<ArgumentNullException>(serviceResult != null, "serviceResult");
        }

        #region Deserialization constructor

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private UAServiceResult([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            Contract.Requires<ArgumentNullException>(info != null, "info");
            // Reads back the five keys that GetObjectData writes, assigning them through the
            // properties. Description rebuilds the private LocalizedText, and a stored null leaves
            // it null.
            AdditionalInfo = info.GetString("AdditionalInfo");
            Description = info.GetString("Description");
            InnerResult = (UAServiceResult)info.GetValue("InnerResult", typeof(UAServiceResult));
            QualifiedSymbolicId = (UAQualifiedName)info.GetValue("QualifiedSymbolicId", typeof(UAQualifiedName));
            StatusCode = (UAStatusCode)info.GetValue("StatusCode", typeof(UAStatusCode));
        }

        #endregion

        #endregion

        #region Equality

        public static bool operator ==([CanBeNull] UAServiceResult left, [CanBeNull] UAServiceResult right)
        {
            // Uses the static object.Equals, which handles two nulls and the same reference before
            // calling the virtual Equals.
            return Equals(left, right);
        }

        public static bool operator !=([CanBeNull] UAServiceResult left, [CanBeNull] UAServiceResult right)
        {
            return !Equals(left, right);
        }

        #region Object.GetHashCode

        public override int GetHashCode()
        {
            // XORs the hashes of all five parts. A null inner result or description adds 0, and a
            // non-null inner result hashes its whole chain recursively. Equal results compare the
            // same parts, so they always hash alike.
            return StatusCode.GetHashCode() ^ QualifiedSymbolicId.GetHashCode() ^ ((InnerResult == null) ? 0 : InnerResult.GetHashCode()) ^
                ((Description == null) ? 0 : Description.GetHashCode()) ^ AdditionalInfo.GetHashCode() ^ 0;
        }

        #endregion

        #region Object.Equals

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The 'other != null' test goes through the overloaded operator, which reaches
            // object.Equals(other, null) and returns false there without recursing.
            UAServiceResult other = obj as UAServiceResult;
            return (other != null) && (Equals(other));
        }

        #region private bool Equals(UAServiceResult other)

        /// <summary>
        /// Determines whether this instance is equal to other instance.
        /// </summary>
        /// <param name="other">The other instance.</param>
        /// <returns>
        /// true if the specified object is equal to this instance; otherwise, false.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        private bool Equals([NotNull] UAServiceResult other)
        {
            Contract.Requires<ArgumentNullException>(other != null, "other");
            // Unlike UALocalizedText, this comparison does not include Info's base equality.
            // InnerResult and Description can be null, so they go through
            // Utilities.BothNullOrEquals, and comparing InnerResult recurses down the whole chain.
            return
                (Equals(StatusCode, other.StatusCode)) &&
                (Equals(QualifiedSymbolicId, other.QualifiedSymbolicId)) &&
                (Utilities.BothNullOrEquals(InnerResult, other.InnerResult)) &&
                (Utilities.BothNullOrEquals(Description, other.Description)) &&
                (Equals(AdditionalInfo, other.AdditionalInfo)) &&
                (true);
        }

        #endregion

        #endregion

        #endregion

        #region Object.ToString

        [NotNull]
        public override string ToString()
        {
            Contract.Ensures(Contract.Result<string>() != null);
            // The display form contains only the status code and, when present, the qualified
            // symbolic id. Description, AdditionalInfo and InnerResult are left out.
            return ToLongString();
        }

        #endregion

        public override object Clone()
        {
            // Returns an independent deep copy made by the copy constructor.
            return DeepClone();
        }

        #region GetObjectData (ISerializable)

        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");
            // After the base values, five named entries are added whose keys must match the
            // deserialization constructor. Description is stored as a plain string, not as a
            // UALocalizedText, and InnerResult is serialized recursively when present.
            base.GetObjectData(info, context);
            info.AddValue("AdditionalInfo", AdditionalInfo);
            info.AddValue("Description", Description);
            info.AddValue("InnerResult", InnerResult);
            info.AddValue("QualifiedSymbolicId", QualifiedSymbolicId);
            info.AddValue("StatusCode", StatusCode);
        }

        #endregion // GetObjectData

        #region _UAServiceResult

        // The COM display string is the same text that ToString returns.
        string ComTypes._UAServiceResult.DisplayString => ToString();

        string ComTypes._UAServiceResult.AdditionalInfo
        {
            get => AdditionalInfo;
            // Null from a COM client becomes "" here, because the AdditionalInfo property itself
            // rejects null.
            set => AdditionalInfo = value ?? "";
        }

        Type ComTypes._UAServiceResult.GetType()
        {
            // Returns the runtime type through the COM interface, using Object.GetType from the
            // base.
            return base.GetType();
        }

        #endregion _UAServiceResult

        #region ReadXmlElement / WriteXmlElement (IXmlSerializable)

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // Elements are read in the same order WriteXmlElement writes them, because XmlReader
            // moves forward only. Reordering either method alone breaks reading back what was
            // written.
            base.ReadXmlElement(reader);
            AdditionalInfo = reader.ReadElementContentAsStringWithDefault("AdditionalInfo", XmlNs, "");
            // An absent Description element leaves the description null, unlike AdditionalInfo,
            // which falls back to "".
            Description = reader.ReadElementContentAsStringIfPresent("Description", XmlNs);
            InnerResult = reader.DeserializeIfPresent<UAServiceResult>("InnerResult", XmlNs);
            // A missing QualifiedSymbolicId or StatusCode element yields the matching default
            // value.
            QualifiedSymbolicId = reader.DeserializeWithDefault<UAQualifiedName>("QualifiedSymbolicId", XmlNs, DefaultQualifiedSymbolicId);
            StatusCode = reader.DeserializeWithDefault<UAStatusCode>("StatusCode", XmlNs, DefaultStatusCode);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // Each default passed here matches the one the reader falls back to. The optional
            // parts, Description and InnerResult, are written only when they are non-null, and
            // InnerResult nests a full serialized result.
            writer.WriteElementStringWithDefault("AdditionalInfo", XmlNs, AdditionalInfo, "");
            writer.WriteElementStringIfNotNull("Description", XmlNs, Description);
            writer.SerializeIfNotNull("InnerResult", XmlNs, InnerResult);
            writer.SerializeWithDefault("QualifiedSymbolicId", XmlNs, QualifiedSymbolicId, DefaultQualifiedSymbolicId);
            writer.SerializeWithDefault("StatusCode", XmlNs, StatusCode, DefaultStatusCode);
        }

        #endregion // ReadXmlElement / WriteXmlElement

        [NotNull]
        private string XmlNs
        {
            get
            {
                Contract.Ensures(Contract.Result<string>() != null);
                // For this sealed class this is always the namespace of UAServiceResult, so reader
                // and writer agree on it.
                return this.GetType().Namespace;
            }
        }

        #region Default

        // ResetX and ShouldSerializeX methods follow the component model naming convention, which
        // property descriptors find by reflection to restore and detect default values in
        // designers.
        private void ResetQualifiedSymbolicId()
        {
            QualifiedSymbolicId = DefaultQualifiedSymbolicId;
        }

        private bool ShouldSerializeQualifiedSymbolicId()
        {
            // The result depends on how UAQualifiedName defines inequality, because the default is
            // a new instance on every read.
            return QualifiedSymbolicId != DefaultQualifiedSymbolicId;
        }

        private void ResetStatusCode()
        {
            StatusCode = DefaultStatusCode;
        }

        private bool ShouldSerializeStatusCode()
        {
            return StatusCode != DefaultStatusCode;
        }

        #endregion

        #region Description

        // Handled manually through LocalizedText, this is just helper.

        [DefaultValue(null)]
        [Description("The localized description for the status code.")]

        // Type description related
        [PropertyBehavior(true)]
        [ValidValue(null)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public string Description
        {
            // A null LocalizedText maps to null, but an existing LocalizedText with empty text
            // maps to "". So "" and null stay distinct descriptions in equality and serialization.
            get
            {
                if (LocalizedText != null)
                {
                    return LocalizedText.Text;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                // Each assignment wraps the string in a new UALocalizedText, so assigning "x"
                // stores a LocalizedText whose Text is "x". Null clears it instead.
                LocalizedText = (value == null) ? null : new UALocalizedText(value);
            }
        }

        #endregion

        #region Properties

        #region AdditionalInfo

        #region Description

        [DefaultValue("")]
        [Description("Additional diagnostic/debugging information associated with the operation.")]

        // Type description related
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        #endregion

        [NotNull]
        public string AdditionalInfo
        {
            // Never null: the constructors and this setter reject null, and the COM setter
            // converts null to "" before it gets here.
            get
            {
                Contract.Ensures(Contract.Result<string>() != null);
                return _additionalInfo;
            }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, "value");
                _additionalInfo = value;
            }
        }

        #endregion

        #region InnerResult

        [DefaultValue(null)]
        [Description("Nested error information.")]

        // Type description related
        [PropertyBehavior(true)]
        [ValidValues(typeof(UAServiceResult))]
        [ValidValues("BriviNex.EasyOpcFactory.UA.UAServiceResultInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public UAServiceResult InnerResult
        {
            // May be null. When set, it is copied, compared, hashed and serialized recursively
            // with this result, so a chain that points back to itself would not end.
            get
            {
                return _innerResult;
            }
            set
            {
                _innerResult = value;
            }
        }

        #endregion InnerResult

        #region LocalizedText
        // The backing store for Description. Nothing outside this class sees the UALocalizedText
        // object itself.
        [CanBeNull]
        private UALocalizedText LocalizedText
        {
            get
            {
                return _localizedText;
            }
            set
            {
                _localizedText = value;
            }
        }
        #endregion
        #region QualifiedSymbolicId

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [Description("The qualified name of the symbolic identifier associated with the status code.")]

        // Type description related
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues(typeof(UAQualifiedName))]
        [ValidValues("BriviNex.EasyOpcFactory.UA.AddressSpace.UAQualifiedNameInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public UAQualifiedName QualifiedSymbolicId
        {
            // A null assignment fails the Requires contract with ArgumentNullException, which
            // keeps _qualifiedSymbolicId non-null for ToString and GetHashCode.
            get
            {
                return _qualifiedSymbolicId;
            }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, "value");
                _qualifiedSymbolicId = value;
            }
        }

        #endregion

        #region StatusCode
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]

        #region Description

        [Description("The status code associated with the service result.")]

        // Type description related
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues(typeof(UAStatusCode))]
        [ValidValues("BriviNex.EasyOpcFactory.UA.UAStatusCodeInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        #endregion

        public UAStatusCode StatusCode
        {
            // Null is rejected here as well, because BuildLongString and GetHashCode use the
            // status code without a null check.
            get
            {
                return _statusCode;
            }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, "value");
                _statusCode = value;
            }
        }

        #endregion

        #endregion

        #region Building text

        // Appends the status code's own string. The qualified name is added only when its string
        // is not empty, so a status code shown as "S" with an empty name gives just "S". With a
        // name shown as "N" it gives "S, QualifiedSymbolicId=N".
        private void BuildLongString([NotNull] StringBuilder stringBuilder)
        {
            Contract.Requires<ArgumentNullException>(stringBuilder != null, "stringBuilder");

            stringBuilder.Append(StatusCode);

            string qualifiedSymbolicIdString = QualifiedSymbolicId.ToString();
            if (!qualifiedSymbolicIdString.IsEmpty())
                stringBuilder.AppendFormat(CultureInfo.InvariantCulture, ", QualifiedSymbolicId={0}", qualifiedSymbolicIdString);
        }

        [NotNull]
        private string ToLongString()
        {
            Contract.Ensures(Contract.Result<string>() != null);
            // A fresh builder on each call, so repeated ToString calls share no state.
            var stringBuilder = new StringBuilder();
            BuildLongString(stringBuilder);
            return stringBuilder.ToString();
        }

        #endregion

        #region DeepClone

        /// <summary>
        /// Creates a copy of this instance.
        /// </summary>
        /// <returns>A copy of this instance.</returns>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [NotNull]
        private UAServiceResult DeepClone()
        {
            Contract.Ensures(Contract.Result<UAServiceResult>() != null);
            // The copy constructor does all the deep copying, including the inner result chain.
            return new UAServiceResult(this);
        }

        #endregion // DeepClone

        #region Implementation

        // These three fields are required and must stay non-null. The two that follow are optional
        // and may be null.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _additionalInfo;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UAQualifiedName _qualifiedSymbolicId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UAStatusCode _statusCode;

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UAServiceResult _innerResult;

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UALocalizedText _localizedText;

        [CanBeNull]
        private string _text;

        // Only the two optional references are left unchecked, because a missing description or
        // inner result is a valid state.
        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_additionalInfo != null);
            Contract.Invariant(_qualifiedSymbolicId != null);
            Contract.Invariant(_statusCode != null);
            Contract.Invariant(_serialize != null);
        }

        // A readonly field initialized here, so it is set before any constructor body runs and the
        // invariant check on it always holds.
        [NotNull]
        private readonly object _serialize = new object();  // dummy

        #endregion

        // Reports whether Text differs from the empty default, following the same ShouldSerialize
        // convention as the methods above.
        private bool ShouldSerializeText()
        {
            return Text != DefaultText;
        }
    }
}

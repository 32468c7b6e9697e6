using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Collections.Specialized.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Application.ComTypes;

namespace BriviNex.EasyOpc.UA.Application
{
    // ReSharper disable RedundantNameQualifier
    /// <summary>
    /// Contains arguments for obtaining a new application certificate from the OPC UA Global Discovery Server (GDS).
    /// </summary>
    [ComVisible(true),
    ClassInterface(ClassInterfaceType.None),
    ComDefaultInterface(typeof(_UAObtainCertificateArguments)),
    Guid("A560BF3C-4DC8-434E-9510-9100B9A24E94"),
    Description("Contains arguments for obtaining a new application certificate from the OPC UA Global Discovery Server (GDS)."),
    DisplayName("OPC-UA Obtain Certificate Arguments"),
    Serializable,
    TypeConverter(typeof(ExpandableObjectConverter))]
    // ReSharper restore RedundantNameQualifier
    public class UAObtainCertificateArguments
        : UAIngestCertificateArguments, _UAObtainCertificateArguments
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UAObtainCertificateArguments"/> class.
        /// </summary>
        public UAObtainCertificateArguments()
            : this(UACertificateRequestParameters.Default)
        {
        }

        #region Public Properties

        /// <summary>
        /// Determines whether certificate will be updated regardless of its status in CM.
        /// </summary>
        [DisplayName("Force Update Certificate"),
         Description("Determines whether certificate will be updated regardless of its status in CM."),
         DefaultValue(true),
         ThrowsNothing]
        [PropertyBehavior.ThrowsNoExceptions(true)]
        public bool ForceUpdateCertificate { get; set; } = true;

        /// <summary>
        /// A collection of host names for the application instance.
        /// </summary>
        [Display(AutoGenerateField = false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        DisplayName("Host Names"),
        Description("A collection of host names for the application instance."),
        ItemNotNull, IgnoreDataMember, XmlIgnore]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior.NotNullReadOnlyCollection]
        // Do not add [PropertyBehavior.NotNullOrNonBrowsable, otherwise default object will be null.
        public StringCollection HostNames
        {
            // The collection instance is shared by reference; HostNamesString parsing and
            // ResetHostNames mutate it in place rather than replacing it.
            get { return _hostNames; }
            // Rejects a null collection and null items, so FormatList and SequenceEqual can rely
            // on non-null elements.
            set { _hostNames = Always.PassThroughAllNonNull(value, nameof(value)); }
        }

        /// <summary>
        /// A comma-separated list of host names for the application instance.
        /// </summary>
        [DataMember, Display(AutoGenerateField = true),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        DisplayName("Host Names String"),
        Description("A comma-separated list of host names for the application instance."),
        DefaultValue(""), NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior.NonNull]
        public string HostNamesString
        {
            // Derived view of HostNames, not separate state; it is the data-contract member, while
            // HostNames itself is ignored by data-contract and XML serialization.
            get { return HostNames.FormatList(); }
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                // Parses into the existing collection; whether prior entries are kept depends on
                // ParseList, so callers should not assume appending.
                HostNames.ParseList(value);
            }
        }

        /// <summary>
        /// Contains parameters for the operation.
        /// </summary>
        [DisplayName("Parameters"),
        Description("Contains parameters for the operation.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior.NonNull]
        public UACertificateRequestParameters Parameters
        {
            [Pure] get { return _parameters; }
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                _parameters = value;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Determines whether this instance has the same value as another instance.
        /// </summary>
        /// <returns>
        /// true if this instance has the same value as another instance; otherwise false.
        /// </returns>
        /// <param name="obj">The object to compare with this instance.
        /// It the object is not an instance of UAObtainCertificateArguments, the method returns false.</param>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((UAObtainCertificateArguments) obj);
        }

        /// <summary>
        /// Determines whether this instance has the same value as another instance.
        /// </summary>
        /// <returns>
        /// true if this instance has the same value as another instance; otherwise false.
        /// </returns>
        /// <param name="other">The object to compare with this instance.
        /// If the object is null, the method returns false.</param>
        public bool Equals([CanBeNull] UAObtainCertificateArguments other)
        {
            // ReSharper disable once InvertIf
            if (other == null) return false;
            // HostNames compares by order, so the same names in a different order make instances
            // unequal.
            return
                base.Equals(other) &&
                HostNames.SequenceEqual(other.HostNames) &&
                ForceUpdateCertificate == other.ForceUpdateCertificate &&
                Parameters.Equals(other.Parameters);
        }

        /// <summary>
        /// Hashes only base state and Parameters; HostNames and ForceUpdateCertificate are left
        /// out, which keeps hashing consistent with Equals because equal instances still produce
        /// equal hashes.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var result = base.GetHashCode();
                // 397 is an odd multiplier that spreads the base hash before mixing; unchecked
                // lets the product wrap instead of throwing on overflow.
                result = (result * 397) ^ Parameters.GetHashCode();
                return result;
            }
        }

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current
        /// <see cref="T:UAObtainCertificateArguments"/> instance.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:UAObtainCertificateArguments"/> instance.
        /// </returns>
        public override string ToString()
        {
            // HostNames and ForceUpdateCertificate do not appear in the display text.
            return $"{base.ToString()}, {Parameters}";
        }
        #endregion

        #region IClonable Members

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public override object Clone()
        {
            // Clone goes through the copy constructor, so Parameters and HostNames are new objects
            // and not shared with the source.
            return DeepClone();
        }

        #endregion

        #region ISerializable Members

        public override void GetObjectData(
            SerializationInfo info, StreamingContext context)
        {
            // Validated before base.GetObjectData so a null info fails here with the argument
            // name.
            Always.RequiresNotNull(info, nameof(info));

            // Keys written here must match the names read in the serialization constructor.
            base.GetObjectData(info, context);
            info.AddValue("ForceUpdateCertificate", ForceUpdateCertificate);
            // Stored as the collection object, so deserialization reads it back with
            // GetObjectNotNull<StringCollection>.
            info.AddValue("HostNames", HostNames);
            info.AddValue("Parameters", Parameters);
        }

        #endregion

        #region Private/Protected Methods

        [NotNull]
        private UAObtainCertificateArguments DeepClone()
        {
            return new UAObtainCertificateArguments(this);
        }

        /// <summary>
        /// Empty by design here; it adds no rules beyond what the property setters enforce.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        [ThrowsNothing]
        private void ResetHostNames()
        {
            // Clears in place so the instance held by HostNames stays the same object.
            HostNames.Clear();
        }

        [ThrowsNothing]
        private bool ShouldSerializeHostNames()
        {
            // Designer pattern: HostNames is only persisted when it has entries.
            return HostNames.Count > 0;
        }

        [ThrowsNothing]
        private void ResetParameters()
        {
            // Assigns the shared Default instance, not a copy.
            Parameters = UACertificateRequestParameters.Default;
        }

        [ThrowsNothing]
        private bool ShouldSerializeParameters()
        {
            // Uses the overloaded != of the parameters type, so a value-equal copy of Default is
            // treated as default and not persisted.
            return Parameters != UACertificateRequestParameters.Default;
        }

        #endregion

        #region ComVisible API

        #region Explicitly-Implemented Properties

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAObtainCertificateArguments.DisplayString => ToString();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAObtainCertificateArguments.CertificateSubId
        {
            get => CertificateSubId;
            // COM clients may pass null; it is mapped to an empty string before reaching the
            // not-null property.
            set => CertificateSubId = value ?? "";
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string _UAObtainCertificateArguments.HostNamesString
        {
            get => HostNamesString;
            // The null-to-empty mapping also keeps the setter within its ThrowsNothing contract
            // for COM.
            set => HostNamesString = value ?? ""; // 'null' would cause exception in ComWrapper code.
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAObtainCertificateArguments.NewPrivateKeyPassword
        {
            get => NewPrivateKeyPassword;
            set => NewPrivateKeyPassword = value ?? ""; // 'null' would cause exception in ComWrapper code.
        }

        #endregion

        #region Explicitly-Implemented Methods

        /// <summary>
        /// Exposes the runtime type through COM, where object.GetType is otherwise not reachable.
        /// </summary>
        Type _UAObtainCertificateArguments.GetType() => base.GetType();

        #endregion

        #endregion


        /// <summary>
        /// Never null once constructed; every constructor and setter checks before assigning.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private UACertificateRequestParameters
            _parameters;

        [DebuggerBrowsable(DebuggerBrowsableState.Never),
         ItemNotNull, NotNull]
        private StringCollection _hostNames = new StringCollection();

        /// <summary>
        ///   Initializes a new instance of the current class with given parameters.
        /// </summary>
        /// <param name="parameters"> The parameters. </param>
        public UAObtainCertificateArguments([NotNull] UACertificateRequestParameters parameters)
        {
            // The given instance is stored without copying, so later changes to it show through
            // this object.
            Always.RequiresNotNull(parameters, nameof(parameters));

            this._parameters = parameters;
        }


        /// <summary>
        ///   Initializes a new instance of the current class, with a given <see cref="UAObtainCertificateArguments" />.
        /// </summary>
        /// <param name="obtainCertificateArguments"> The object to copy values from. </param>
        public UAObtainCertificateArguments([NotNull] UAObtainCertificateArguments obtainCertificateArguments)
            : base(Always.PassThroughNonNull(obtainCertificateArguments, nameof(obtainCertificateArguments)))
        {
            // The base copy is made first via PassThroughNonNull, so the argument is already known
            // non-null here.
            this.ForceUpdateCertificate = obtainCertificateArguments.ForceUpdateCertificate;
            HostNames.AddRange(obtainCertificateArguments.HostNames);
            // Copies Parameters so the clone and source do not share a mutable parameters object.
            this._parameters = new UACertificateRequestParameters(obtainCertificateArguments.Parameters);
        }

        /// <summary>
        ///   Initializes a new instance of the current class, with serialized data.
        /// </summary>
        /// <param name="info"> Serialization information. </param>
        /// <param name="context"> Streaming context. </param>
        protected UAObtainCertificateArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // Reading a missing key throws SerializationException; data written without these keys
            // cannot be loaded.
            this.ForceUpdateCertificate = info.GetBoolean("ForceUpdateCertificate");
            this.HostNames = info.GetObjectNotNull<StringCollection>("HostNames");
            // Goes through the checking setter, so a null payload fails here rather than leaving
            // _parameters null.
            this.Parameters = info.GetObjectNotNull<UACertificateRequestParameters>("Parameters");
        }


        public static bool operator ==(
            [CanBeNull] UAObtainCertificateArguments left, [CanBeNull] UAObtainCertificateArguments right)
        {
            // object.Equals handles nulls and identical references, then calls the virtual Equals;
            // two nulls compare equal.
            return object.Equals(left, right);
        }

        public static bool operator !=(
            [CanBeNull] UAObtainCertificateArguments left, [CanBeNull] UAObtainCertificateArguments right)
        {
            return !(left == right);
        }
    }
}

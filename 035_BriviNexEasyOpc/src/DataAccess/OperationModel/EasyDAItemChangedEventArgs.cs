using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.DataAccess.OperationModel
{
    /// <summary>
    /// Provides data for the <see cref="EasyDAClient.ItemChanged"/> event.
    /// </summary>
    [InstancesAttribute("BriviNex.EasyOpcClassicFactory.DataAccess.OperationModel.EasyDAItemChangedEventArgsInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [MembersFrom(typeof(_OperationEventArgs))]
    [ComVisible(true)]
    [Designable]
    [ComDefaultInterface(typeof(_EasyDAItemChangedEventArgs))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("B93B886F-19E6-4049-9731-2E1DEEC5E0CD")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [CLSCompliant(true)]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase",
        Justification = "The default constructor is intentionally specified to ensure default Arguments.")]
    [SuppressMessage(
        "BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyDAClient",
        Justification = "A general term.")]
    [SuppressMessage(
        "BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ItemChanged",
        Justification = "A general term.")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [Serializable]
    [SuppressMessage(
        "BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface", 
        Justification = "This is the correct interface for this class")]
    [Description("Provides data for the EasyDAClient.ItemChanged event.")]
    public class EasyDAItemChangedEventArgs : OperationEventArgs, _EasyDAItemChangedEventArgs, ICloneable
    {
        #region Construction and destruction

        /// <summary>
        /// Initializes a new instance of the <c>EasyDAItemChangedEventArgs</c> class.
        /// </summary>
        /// <remarks>
        /// This constructor is intentionally specified to ensure that the <c>Arguments</c> property
        /// are always set. It shouldn't call another constructor of this class. This class testing
        /// within OPC Test Clients depends on it.
        /// </remarks>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyDAItemChangedEventArgs()
            : this(DefaultArguments)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <c>EasyDAItemChangedEventArgs</c>
        /// class from another one.
        /// </summary>
        /// <param name="eventArgs">Event arguments to initialize from.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyDAItemChangedEventArgs([NotNull] EasyDAItemChangedEventArgs eventArgs)
            : base(eventArgs)
        {
            // The base constructor has already dereferenced eventArgs by now, so this check
            // reports a null argument only after the base has accepted it.
            ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
            // Arguments and Vtq are assigned by reference and are not deep-copied, so a clone
            // shares them with its source.
            Arguments = eventArgs.Arguments;
            Vtq = eventArgs.Vtq;
        }

        /// <summary>
        /// Initializes a new instance of the <c>EasyDAItemChangedEventArgs</c>
        /// class using the specified subscriptionArguments.
        /// </summary>
        /// <param name="arguments">
        /// An <see cref="EasyDAItemSubscriptionArguments"/> value to be used as the <see cref="Arguments"/> property.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyDAItemChangedEventArgs([NotNull] EasyDAItemSubscriptionArguments arguments)
        {
            // No Vtq is set here, so it stays null until it is assigned. StatusInfo then reports
            // Bad, and ToString falls back to the base text.
            ContractUtils.RequiresNotNull(arguments, "arguments");
            Arguments = arguments;
        }

        /// <summary>
        /// Serialization constructor (not usable with interfaces).
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to use.</param>
        /// <param name="context">The <see cref="StreamingContext"/> to use.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected EasyDAItemChangedEventArgs([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        // ReSharper disable PossibleNullReferenceException
        {
            ContractUtils.RequiresNotNull(info, "info");
            // The key names "Arguments" and "Vtq" must match those written in GetObjectData. A
            // renamed key makes GetValue throw during deserialization.
            Arguments = (EasyDAItemSubscriptionArguments)info.GetValue("Arguments", typeof(EasyDAItemSubscriptionArguments));
            Vtq = (DAVtq)info.GetValue("Vtq", typeof(DAVtq));
        }
        // ReSharper restore PossibleNullReferenceException

        #endregion

        #region Operators

        public static bool operator ==([CanBeNull] EasyDAItemChangedEventArgs eventArgs1, [CanBeNull] EasyDAItemChangedEventArgs eventArgs2)
        {
            // If both are null, or both are same instance, return true.
            if (ReferenceEquals(eventArgs1, eventArgs2))
                return true;

            // If one is null, but not both, return false.
            if ((eventArgs1 is null) || (eventArgs2 is null))
                return false;

            // Return true if the fields match:
            return eventArgs1.Equals(eventArgs2);
        }

        // This operator is defined through ==, so both operators share the null and reference
        // handling and always agree.
        public static bool operator !=([CanBeNull] EasyDAItemChangedEventArgs eventArgs1, [CanBeNull] EasyDAItemChangedEventArgs eventArgs2)
        {
            return !(eventArgs1 == eventArgs2);
        }

        #endregion

        #region protected static EasyDAItemSubscriptionArguments DefaultArguments { get; }

        /// <summary>
        /// Default <c>EasyDAItemSubscriptionArguments</c>.
        /// </summary>
        [NotNull]
        protected static EasyDAItemSubscriptionArguments DefaultArguments
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyDAItemSubscriptionArguments>();
                // ResetArguments and ShouldSerializeArguments compare against this same value, so
                // whatever it returns is the "default" for designers and XML.
                return EasyDA.DefaultItemSubscriptionArguments;
            }
        }

        #endregion

        #region public EasyDAItemSubscriptionArguments Arguments { get; set; }

        /// <summary>
        /// Holds the arguments that were used to subscribe to an item in an OPC-DA server.
        /// </summary>
        [Description("Holds arguments that were used to subscribe to an item in an OPC-DA server.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ValidValues(typeof(EasyDAItemSubscriptionArguments))]
        [ValidValues("BriviNex.EasyOpcClassicFactory.DataAccess.OperationModel.EasyDAItemSubscriptionArgumentsInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [PropertyBehavior(true)]
        public EasyDAItemSubscriptionArguments Arguments
        {
            get { return this._arguments; }
            set { this._arguments = value; }
        }

        #endregion

        #region StatusInfo

        /// <summary>
        /// Status information corresponding to the contents of the event arguments.
        /// </summary>
        [DefaultValue(StatusInfo.Bad)]
        [ValidValue(StatusInfo.Bad)]
        [ValidValue(StatusInfo.Good)]
        [ValidValue(StatusInfo.Uncertain)]
        [ValidValue(StatusInfo.Unknown)]
        [Description("Status information corresponding to the contents of the event arguments.")]
        [XmlIgnore]
        public StatusInfo StatusInfo
        {
            get
            {
                if (this.Exception != null)
                    return StatusInfo.Bad;
                // Beware, a very rare, temporary null is legal at certain times, so the following
                // can't be a contract:
                // ReSharper disable once HeuristicUnreachableCode
                if (this.Vtq == null)
                    return StatusInfo.Bad;
                // An Exception outranks any Vtq: when both are present the status is Bad, whatever
                // the quality says.
                return this.Vtq.Quality.StatusInfo;
            }
        }

        #endregion

        #region public DAVtq Vtq { get; set; }

        /// <summary>
        /// Gets the current (new) DAVtq (value, timestamp and quality) of the OPC item.
        /// Null reference when <see cref="OperationEventArgs.Exception"/> is not null.
        /// </summary>
        /// <seealso cref="DAVtq"/>
        [ValidValues("BriviNex.EasyOpcClassicFactory.DataAccess.DAVtqInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [DefaultValue(null)]
        [PropertyBehavior(true)]
        [Description("Gets the current (new) DAVtq (value, timestamp and quality) of the OPC item. Null reference when Exception is not null.")]
        // ReSharper disable once IdentifierTypo
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_DAVtq",
            Justification = "This is correctCheckSpelling ignore: Vtq.")]
        public DAVtq Vtq
        {
            get { return this._vtq; }
            set
            {
                // CheckVtq runs before the field is written, so an override still sees the old
                // value in _vtq and can reject the new one by throwing.
                CheckVtq(value);
                this._vtq = value;
            }
        }

        // The ObjectInvariant method below enforces non-null here.
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EasyDAItemSubscriptionArguments _arguments;

        // Null is expected here whenever Exception is set, and briefly at other times, as the
        // StatusInfo and ToString comments note.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private DAVtq _vtq;

        #endregion

        #region Methods

        #region public override bool Equals(object obj)

        [ContractVerification(false)]
        public override bool Equals(object obj)
        {
            if (obj is null)
                return false;

            // The exact runtime type must match, so a derived instance never equals a base
            // instance even when every field is the same.
            if (GetType() != obj.GetType())
                return false;

            EasyDAItemChangedEventArgs other = (EasyDAItemChangedEventArgs)obj;
            return Equals(other);
        }

        #endregion

        #region public override int GetHashCode()

        public override int GetHashCode()
        {
            unchecked
            {
                // Vtq may be null, so it goes through ObjectUtilities. Arguments is called
                // directly because the invariant keeps it non-null. XOR is symmetric, so swapping
                // two equal sub-hashes gives the same result.
                return base.GetHashCode() ^
                    this.Arguments.GetHashCode() ^
                    ObjectUtilities.GetHashCode(this.Vtq);
            }
        }

        #endregion

        #region ToString

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object</returns>
        public override string ToString()
        {
            string prefix = String.Format(CultureInfo.CurrentCulture, "[{0}] ", this.Arguments.State);
            // The exception branch returns without the state prefix.
            if (this.Exception != null)
                return String.Format(CultureInfo.CurrentCulture, "*** {0}", this.Exception);
            // Beware, a very rare, temporary null is legal at certain times, so the following
            // can't be a contract:
            // ReSharper disable once HeuristicUnreachableCode
            if (this.Vtq != null)
                return prefix + String.Format(CultureInfo.CurrentCulture, "{0}", this.Vtq);
            return prefix + base.ToString();
        }
        #endregion

        #region GetObjectData

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> object with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
        /// <param name="context">Destination context of the serialization.</param>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // ReSharper disable PossibleNullReferenceException
            base.GetObjectData(info, context);
            // ReSharper restore PossibleNullReferenceException
            info.AddValue("Arguments", this.Arguments);
            // The value can be null, and the serialization constructor casts whatever it reads
            // back.
            info.AddValue("Vtq", this.Vtq);
        }
        #endregion

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        object ICloneable.Clone()
        {
            return Clone();
        }

        #region  Private and protected methods

        /// <summary>
        /// Returns a <c>EasyDAItemChangedEventArgs</c> object initialized from the current object.
        /// </summary>
        /// <returns>
        /// <c>EasyDAItemChangedEventArgs</c> object initialized from the current one.
        /// </returns>
        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private EasyDAItemChangedEventArgs Clone()
        {
            // This is like MemberwiseClone but calling the copy constructor.
            ContractUtils.EnsuresNotNullResult<EasyDAItemChangedEventArgs>();
            // Going through the copy constructor, rather than MemberwiseClone, lets a derived
            // type's constructor logic run. The result is still of this exact type.
            return new EasyDAItemChangedEventArgs(this);
        }
        #endregion

        /// <summary>
        /// Performs additional custom processes after setting the Vtq property value.
        /// </summary>
        protected virtual void CheckVtq([CanBeNull] DAVtq vtq)
        {
        }

        /// <summary>
        /// Ensures that all fields have non-null values.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(this._arguments != null);
        }

        #endregion

        #region Internal members

        /// <summary>
        /// Gets the textual description of the event.
        /// </summary>
        /// <remarks>
        /// This is the same as ToString() of <c>OperationEventArgs</c>, but we need to implement it explicitly.
        /// </remarks>
        string _EasyDAItemChangedEventArgs.DisplayString { get { return ToString(); } }

        /// <summary>
        /// Gets the <see cref="Type"/> of the current instance.
        /// </summary>
        /// <returns>The exact runtime type of the current instance.</returns>
        Type _EasyDAItemChangedEventArgs.GetType() // This is done explicitly to allow hiding it
        {
            // This returns the real runtime type, so a derived instance reports the derived type
            // through the COM interface.
            return base.GetType();
        }

        #region protected bool Equals(EasyDAItemChangedEventArgs other)

        /// <summary>
        /// Determines whether the specified <c>EasyDAItemChangedEventArgs</c> object is equal to the current 
        /// object.
        /// </summary>
        /// <param name="other">The object to compare with the current object.</param>
        /// <returns>
        /// true if the specified <c>EasyDAItemChangedEventArgs</c> object is equal to the current object; 
        /// otherwise, false.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] EasyDAItemChangedEventArgs other)
        {
            ContractUtils.RequiresNotNull(other, "other");
            // Equals(object, object) is used for the fields, so a null Vtq on both sides counts as
            // equal.
            return base.Equals(other)
                && Equals(this.Arguments, other.Arguments)
                && Equals(this.Vtq, other.Vtq)
                ;
        }
        #endregion

        #region ReadXmlElement, WriteXmlElement

        /// <summary>
        /// Initializes the object from an XML element.
        /// </summary>
        /// <param name="reader">
        /// XML reader, positioned at the element that is to be deserialized.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            NoContract.RequiresNotNull(reader, "reader");
            // Elements are read in the order the writer emits them: base first, then Arguments,
            // then Vtq. Reordering either method breaks round-trips.
            base.ReadXmlElement(reader);
            // A missing Arguments element yields DefaultArguments, which keeps the non-null
            // invariant.
            Arguments = reader.DeserializeWithDefault<EasyDAItemSubscriptionArguments>("Arguments", XmlNs, DefaultArguments);
            // A missing Vtq element yields null, and the value goes through the setter, so
            // CheckVtq runs.
            Vtq = reader.DeserializeIfPresent<DAVtq>("Vtq", XmlNs);
        }

        /// <summary>
        /// Performs additional custom processes when deserializing from an XML element.
        /// </summary>
        /// <param name="writer">
        /// XML writer, positioned within the element corresponding to the current object.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            NoContract.RequiresNotNull(writer, "writer");
            base.WriteXmlElement(writer);
            // Arguments equal to the default is expected to be omitted, and the reader restores
            // the default when the element is absent.
            writer.SerializeWithDefault<EasyDAItemSubscriptionArguments>("Arguments", XmlNs, Arguments, DefaultArguments);
            writer.SerializeIfNotNull<DAVtq>("Vtq", XmlNs, Vtq);
        }

        /// <summary>
        /// Sets the <c>Arguments</c> property to its default value.
        /// </summary>
        /// <remarks>
        /// Designed for the 'reset' functionality of visual designers.
        /// </remarks>
        protected void ResetArguments()
        {
            this.Arguments = DefaultArguments;
        }

        /// <summary>
        /// Returns whether the <c>Arguments</c> property should be serialized.
        /// </summary>
        /// <returns>
        /// true if the <c>Arguments</c> property should be persisted, other false.
        /// </returns>
        /// <remarks>
        /// Designed for the serialization functionality of visual designers and serializers.
        /// </remarks>
        protected bool ShouldSerializeArguments()
        {
            // This is the same default that ResetArguments assigns, so after a reset nothing is
            // persisted.
            return this.Arguments != DefaultArguments;
        }

        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return "";
            }
        }

        #endregion

        #endregion
    }
}

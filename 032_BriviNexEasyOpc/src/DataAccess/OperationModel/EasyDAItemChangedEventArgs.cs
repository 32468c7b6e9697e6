/*
 * Carries the data for one item-change notification: the subscription arguments, which the
 * invariant keeps non-null, and a value/timestamp/quality record, which may be null. StatusInfo is
 * derived from these in a fixed order: a base-class Exception comes first, then a missing Vtq,
 * then the quality's own status. The same two members are handled together by every copy path
 * (copy constructor, MemberwiseClone), by binary serialization (GetObjectData paired with the
 * protected constructor), by XML (WriteXmlElement paired with ReadXmlElement) and by equality and
 * hashing, so adding a field means updating each of these pairs.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using System.Xml.Serialization;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.ComTypes;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.DataAccess.OperationModel.ComTypes;
using BriviNex.BaseLib.Annotations;
using JetBrains.Annotations;
using BriviNex.BaseLib.Utilities;
using System.ComponentModel;

namespace BriviNex.EasyOpc.DataAccess.OperationModel
{
	/// <summary>
	/// Provides data for the <b>EasyDAClient.ItemChanged</b> event.
	/// </summary>
	[Serializable]
	[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
	[ComDefaultInterface(typeof(_EasyDAItemChangedEventArgs))]
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("B93B886F-19E6-4049-9731-2E1DEEC5E0CD")]
	[ComVisible(true)]
	[CLSCompliant(true)]
	[Designable]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Instances("BriviNex.EasyOpcFactory.DataAccess.OperationModel.EasyDAItemChangedEventArgsInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[MembersFrom(typeof(_OperationEventArgs))]
	[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
	[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_EasyDAClient")]
	[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_ItemChanged")]
	[SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[Description("Provides data for the EasyDAClient.ItemChanged event.")]
	public class EasyDAItemChangedEventArgs : OperationEventArgs, _EasyDAItemChangedEventArgs
	{
		// Fields
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private EasyDAItemSubscriptionArguments _arguments;
		/// <summary>
		/// Stays null until a value is assigned; the copy and deserialization constructors set it
		/// directly and so skip CheckVtq, while the property setter and ReadXmlElement go through
		/// CheckVtq.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[CanBeNull]
		private DAVtq _vtq;

		// Constructors / Finalizers.

		/// <summary>
		/// Instance constructor.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public EasyDAItemChangedEventArgs() : this(EasyDAItemChangedEventArgs.DefaultArguments)
		{
		}

		/// <summary>
		/// Instance constructor.
		/// </summary>
		/// <remarks>
		/// Copy constructor - for internal use.
		/// </remarks>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public EasyDAItemChangedEventArgs([NotNull] EasyDAItemChangedEventArgs eventArgs) : base(eventArgs)
		{
            // The base constructor has already dereferenced eventArgs by the time this check runs;
            // the check documents the contract for callers.
            ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
            // Both members are assigned by reference, so the new instance refers to the same
            // Arguments and Vtq objects as the source.
            _arguments = eventArgs.Arguments;
            _vtq = eventArgs.Vtq;
		}

		/// <summary>
		/// Instance constructor.
		/// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyDAItemChangedEventArgs([NotNull] EasyDAItemSubscriptionArguments arguments)
        {
            // Only this constructor and the two below set _arguments, keeping ObjectInvariant
            // true; Vtq is left null here, so StatusInfo reports Neutral until a value is set.
            ContractUtils.RequiresNotNull(arguments, "arguments");
            _arguments = arguments;
        }

        /// <summary>
		/// Instance constructor to support deserialization.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected EasyDAItemChangedEventArgs([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
		{
            ContractUtils.RequiresNotNull(info, "info");
            // The key strings "Arguments" and "Vtq" must match those written in GetObjectData, or
            // GetValue fails during deserialization.
            _arguments = (EasyDAItemSubscriptionArguments) info.GetValue("Arguments", typeof(EasyDAItemSubscriptionArguments));
            _vtq = (DAVtq) info.GetValue("Vtq", typeof(DAVtq));
		}


		// Operators
		public static bool operator ==(
			[CanBeNull] EasyDAItemChangedEventArgs eventArgs1,
			[CanBeNull] EasyDAItemChangedEventArgs eventArgs2
			)
		{
			// Covers the same instance and also both operands being null, so null == null yields
			// true.
			if (ReferenceEquals(eventArgs1, eventArgs2))
				return true;
			// Casting to object avoids calling this operator again, which would recurse without
			// end.
			if (((object)eventArgs1 == null) || ((object)eventArgs2 == null))
				return false;
			// Goes to Equals(object), which also requires both operands to have exactly the same
			// runtime type.
			return eventArgs1.Equals(eventArgs2);
		}

		public static bool operator !=(
			[CanBeNull] EasyDAItemChangedEventArgs eventArgs1,
			[CanBeNull] EasyDAItemChangedEventArgs eventArgs2
			)
		{
			// Defined through == so the two operators can never disagree.
			return !(eventArgs1 == eventArgs2);
		}

		/// <summary>
		/// Returns a default instance of EasyDAItemSubscriptionArguments.
		/// </summary>
		[NotNull]
		protected static EasyDAItemSubscriptionArguments DefaultArguments
		{
			get
			{
                ContractUtils.EnsuresNotNullResult<EasyDAItemSubscriptionArguments>();
				// Each read creates a fresh instance, so a caller that modifies the returned
				// default never changes the default seen by later callers.
				return new EasyDAItemSubscriptionArguments();
			}
		}

		// Properties

		/// <summary>
		/// Holds arguments that were used to subscribe to an item in an OPC-DA server.
		/// </summary>
		[Description("Holds arguments that were used to subscribe to an item in an OPC-DA server.")]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior(true)]
		[ValidValues("BriviNex.EasyOpcFactory.DataAccess.OperationModel.EasyDAItemSubscriptionArgumentsInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		[ValidValues(typeof(EasyDAItemSubscriptionArguments))]
		public EasyDAItemSubscriptionArguments Arguments
		{
			[System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
			get { return _arguments; }
			set { _arguments = value; }
		}

		/// <summary>
		/// Status information corresponding to the contents of the event arguments.
		/// </summary>
		/// <value>
		/// <see cref="StatusInfo"/> value corresponding to the event arguments. <see cref="StatusInfo.Neutral"/> if <see cref="OperationEventArgs.Exception"/> is not null,
		/// or if <see cref="Vtq"/> is null.
		/// </value>
		[Description("Status information corresponding to the contents of the event arguments.")]
		[DefaultValue(StatusInfo.Neutral)]
		[XmlIgnore]
		[ValidValue(StatusInfo.Good)]
		[ValidValue(StatusInfo.Neutral)]
		[ValidValue(StatusInfo.Bad)]
		[ValidValue(StatusInfo.InProcess)]
		public StatusInfo StatusInfo
		{
			[System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
			get
			{
				// The order matters: with an Exception set, the result is Neutral even if Vtq also
				// holds a value.
				if (Exception != null)
					return StatusInfo.Neutral;

				if (Vtq == null)
					return StatusInfo.Neutral;

				// For example, a Vtq whose quality reports Good makes StatusInfo return Good.
				return Vtq.Quality.StatusInfo;
			}
		}

		/// <summary>
		/// Gets the current (new) <see cref="DAVtq"/> (value, timestamp and quality) of the OPC item.
		/// Null reference when <see cref="OperationEventArgs.Exception"/> is not null.
		/// </summary>
		[Description("Gets the current (new) DAVtq (value, timestamp and quality) of the OPC item. Null reference when Exception is not null.")]
		[DefaultValue(null)]
		[PropertyBehavior(true)]
		[ValidValues("BriviNex.EasyOpcFactory.DataAccess.DAVtqInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_DAVtq")]
		public DAVtq Vtq
		{
			[System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
			get { return _vtq; }
			set
			{
				// A derived class can override CheckVtq and throw to reject a value; because the
				// check runs before the assignment, a rejected value leaves the old _vtq
				// unchanged.
				CheckVtq(value);
				_vtq = value;
			}
		}

		// Methods

        [ContractVerification(false)]
        public override bool Equals(object obj)
        {
            // An exact type match means a derived event-args instance never compares equal to a
            // base instance, which keeps the comparison symmetric.
            if ((obj == null) || (GetType() != obj.GetType()))
                return false;
            EasyDAItemChangedEventArgs other = (EasyDAItemChangedEventArgs) obj;
            // Hands off to the protected typed overload, which compares the base fields, Arguments
            // and Vtq.
            return Equals(other);
        }

		public override int GetHashCode()
		{
			// XORs the hashes of the same three parts that Equals compares, so instances that are
			// equal get equal hashes; Vtq goes through ObjectUtilities because it may be null.
			return base.GetHashCode() ^ Arguments.GetHashCode() ^ ObjectUtilities.GetHashCode(Vtq);
		}

		// Overridden public instance methods.

		/// <summary>
		/// Obtains a string representing the object.
		/// </summary>
		/// <remarks>
		/// Returns a string composed of <see cref="Arguments"/> <see cref="EasyDAItemSubscriptionArguments.State"/> value, surrounded by "[" and "]",
		/// and a string representing <see cref="Vtq"/> in case it is not null.
		/// </remarks>
		public override string ToString()
		{
			// Every result starts with the argument state in brackets; for a state S and a present
			// Vtq the text is "[S] " followed by the Vtq text.
			string prefix = String.Format(CultureInfo.CurrentCulture, "[{0}] ", Arguments.State);
			// Exception takes priority over Vtq, in the same order as StatusInfo.
			if (Exception != null)
				return prefix + String.Format(CultureInfo.CurrentCulture, "*** {0}", Exception);
			if (Vtq != null)
				return prefix + String.Format(CultureInfo.CurrentCulture, "{0}", Vtq);
			// Used only when neither an exception nor a value is present.
			return prefix + base.ToString();
		}

		[SecurityCritical]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId="#0")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId="#1")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
		{
			// Base data is written first; the two keys added here are the ones read back by the
			// protected deserialization constructor.
			base.GetObjectData(info, context);
			info.AddValue("Arguments", Arguments);
			info.AddValue("Vtq", Vtq);
		}

		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
		public override object Clone()
		{
			// Clone goes through the copy constructor, so a subclass that does not override Clone
			// gets a base-typed copy.
			return DeepClone();
		}

		string _EasyDAItemChangedEventArgs.DisplayString
		{
			// COM clients get the same text as ToString through this interface property.
			get { return ToString(); }
		}

		// Protected virtual methods
        
        /// <summary>
        /// Checks whether a value of a <see cref="Vtq"/> property is valid.
        /// </summary>
        /// <param name="vtq">Value of the <see cref="Vtq"/> property to check.</param>
        protected virtual void CheckVtq([CanBeNull] DAVtq vtq)
        {
        }

        // Protected non-virtual methods

        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] EasyDAItemChangedEventArgs other)
        {
            ContractUtils.RequiresNotNull(other, "other");
            // Arguments can be compared without a null check because the invariant keeps it
            // non-null; Vtq goes through ObjectUtilities because either side may be null.
            return ReferenceEquals(this, other) ||
                base.Equals(other) &&
                    Arguments.Equals(other.Arguments) &&
                    ObjectUtilities.AreEqual(Vtq, other.Vtq);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void ReadXmlElement(XmlReader reader)
		{
			// Steps run in order: base content, then Arguments, then Vtq, matching the order
			// WriteXmlElement uses; the reader moves forward only, so the two orders must stay in
			// step.
			NoContract.RequiresNotNull(reader, "reader");
			base.ReadXmlElement(reader);
			// DefaultArguments is passed as the fallback for this element.
			Arguments = reader.DeserializeWithDefault<EasyDAItemSubscriptionArguments>("Arguments", XmlNs, DefaultArguments);
			// Assigning through the property runs CheckVtq on the value just read.
			Vtq = reader.DeserializeIfPresent<DAVtq>("Vtq", XmlNs);
		}

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void WriteXmlElement(XmlWriter writer)
		{
			NoContract.RequiresNotNull(writer, "writer");
			base.WriteXmlElement(writer);
			// DefaultArguments is supplied as the default value, pairing with
			// DeserializeWithDefault on read.
			writer.SerializeWithDefault("Arguments", XmlNs, Arguments, DefaultArguments);
            // Pairs with DeserializeIfPresent in ReadXmlElement.
            writer.SerializeIfNotNull("Vtq", XmlNs, Vtq);
        }

        #region Implementation of non-"protected virtual" members

        [NotNull]
        internal EasyDAItemChangedEventArgs ShallowClone()
        {
            ContractUtils.EnsuresNotNullResult<EasyDAItemChangedEventArgs>();
            // MemberwiseClone copies every field, base fields included, without running any
            // constructor, so no argument checks or CheckVtq run on the copy.
            return (EasyDAItemChangedEventArgs) MemberwiseClone();
        }

        // Private short-hand properties
        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // Both ReadXmlElement and WriteXmlElement use this namespace, so elements written
                // by one are found by the other.
                return _EasyOpcSchema.XmlNsDataAccessOperationModel;
            }
        }

        // Methods

        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private EasyDAItemChangedEventArgs DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<EasyDAItemChangedEventArgs>();
            // Relies on the copy constructor, so the result shares its Arguments and Vtq objects
            // with this instance.
            EasyDAItemChangedEventArgs result = new EasyDAItemChangedEventArgs(this);
            return result;
        }

		// Private methods

		[ContractInvariantMethod, UsedImplicitly]
		private void ObjectInvariant()
		{
			// Each constructor establishes this by checking its input or by using
			// DefaultArguments, which is never null.
			Contract.Invariant(_arguments != null);
		}
        
        // XmlSerializer Serialization-controlling methods

        private void ResetArguments()
        {
            // Puts a newly built default in place rather than reusing one shared object.
            Arguments = DefaultArguments;
        }

        // ReSharper disable once UnusedMember.Local - Used by XmlSerializer.
        private bool ShouldSerializeArguments()
        {
            // Decides whether XmlSerializer writes Arguments; the comparison uses the != operator
            // of EasyDAItemSubscriptionArguments against a newly created default.
            return Arguments != DefaultArguments;
        }

        // Explicit interface implementations

        Type _EasyDAItemChangedEventArgs.GetType()
        {
            // COM clients reach the runtime type through this interface member, and base.GetType
            // returns the actual type, including a derived one.
            return base.GetType();
        }
		#endregion Implementation of non-"protected virtual" members
	}
}

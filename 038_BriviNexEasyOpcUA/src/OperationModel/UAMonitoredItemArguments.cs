/*
 * Carries the arguments for subscribing to one OPC UA monitored item. The base
 * UAAttributeArguments holds the state, endpoint and node; this class adds monitoring parameters,
 * subscription parameters and a flag for automatic condition refresh. Several short constructors
 * fill the parts they omit with defaults and chain down to a full constructor, which stores the
 * three values through their properties. The same three values travel together through binary
 * serialization (GetObjectData and the protected constructor), XML (WriteXmlElement and
 * ReadXmlElement) and copying (Clone, DeepClone and the copy constructor). Equality and hashing
 * combine the base result with all three values, and an explicit COM interface exposes a display
 * string, a state setter and the runtime type.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Diagnostics.Contracts;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.OperationModel
{
	#region Class UAMonitoredItemArguments

	[Serializable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
// ReSharper disable RedundantNameQualifier
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	[System.Runtime.InteropServices.ComDefaultInterface(typeof(BriviNex.EasyOpc.UA.OperationModel.ComTypes._UAMonitoredItemArguments))]
// ReSharper restore RedundantNameQualifier
	[System.Runtime.InteropServices.Guid("2A0F366C-98F5-4651-AEB4-D9D57C6AD86A")]
	[System.ComponentModel.Description("Holds all arguments needed to subscribe to a monitored item in an OPC-UA server.")]
	[BriviNex.BaseLib.Annotations.Designable]
	[System.CLSCompliant(true)]
	[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
	[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
	[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[BriviNex.BaseLib.Testing.Instances("BriviNex.EasyOpcFactory.UA.OperationModel.UAMonitoredItemArgumentsInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	public partial class UAMonitoredItemArguments : UAAttributeArguments, BriviNex.EasyOpc.UA.OperationModel.ComTypes._UAMonitoredItemArguments
	{
		#region Public constants

		// Serves as the fallback when the AutoConditionRefresh element is read from XML and as the
		// comparison value when it is written; the chaining constructors pass the literal true,
		// which matches it.
		public const bool DefaultAutoConditionRefresh = true;

		#endregion

		#region Private fields

		// Backing fields for the three properties below; every assignment in this class goes
		// through those properties, whose setters store the value with no checks.
		private bool autoConditionRefresh;
		private UAMonitoringParameters monitoringParameters;
		private UASubscriptionParameters subscriptionParameters;

		#endregion

		#region Public constructors

		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public UAMonitoredItemArguments()
		{
			Construct();
		}

		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public UAMonitoredItemArguments([CanBeNull] object state, [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
			[NotNull] UAMonitoringParameters monitoringParameters, [NotNull] UASubscriptionParameters subscriptionParameters, bool autoConditionRefresh)
			: base(state, endpointDescriptor, nodeDescriptor)
		{
			#region Contract

			ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
			ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
			ContractUtils.RequiresNotNull(monitoringParameters, "monitoringParameters");
			ContractUtils.RequiresNotNull(subscriptionParameters, "subscriptionParameters");

			#endregion

			// The state-based overloads end here: for example the three-argument form passes
			// UAMonitoringParameters.Default, then UASubscriptionParameters.Default, then true, so
			// all three values are assigned in this body.
			MonitoringParameters = monitoringParameters;
			SubscriptionParameters = subscriptionParameters;
			AutoConditionRefresh = autoConditionRefresh;
		}

		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public UAMonitoredItemArguments([CanBeNull] object state, [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
			[NotNull] UAMonitoringParameters monitoringParameters, [NotNull] UASubscriptionParameters subscriptionParameters)
			: this(state, endpointDescriptor, nodeDescriptor, monitoringParameters, subscriptionParameters, true)
		{
			#region Contract

			// These checks repeat those of the chained constructor, whose body, with its identical
			// checks, runs before this one.
			ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
			ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
			ContractUtils.RequiresNotNull(monitoringParameters, "monitoringParameters");
			ContractUtils.RequiresNotNull(subscriptionParameters, "subscriptionParameters");

			#endregion
		}

		// Supplies UASubscriptionParameters.Default and, through the next overload, true for
		// AutoConditionRefresh.
		public UAMonitoredItemArguments([CanBeNull] object state, [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
			[NotNull] UAMonitoringParameters monitoringParameters)
			: this(state, endpointDescriptor, nodeDescriptor, monitoringParameters, UASubscriptionParameters.Default)
		{
			#region Contract

			ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
			ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
			ContractUtils.RequiresNotNull(monitoringParameters, "monitoringParameters");

			#endregion
		}

		public UAMonitoredItemArguments([CanBeNull] object state, [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor)
			: this(state, endpointDescriptor, nodeDescriptor, UAMonitoringParameters.Default)
		{
			#region Contract

			ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
			ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");

			#endregion
		}

		// Only the base part is taken from operationArguments; the body assigns none of
		// MonitoringParameters, SubscriptionParameters or AutoConditionRefresh.
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public UAMonitoredItemArguments([NotNull] BriviNex.BaseLib.OperationModel.OperationArguments operationArguments)
			: base(operationArguments)
		{
			#region Contract

			ContractUtils.RequiresNotNull(operationArguments, "operationArguments");

			#endregion
		}

		// As with the previous constructor, only the base part is set; the three values of this
		// class are not assigned here.
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public UAMonitoredItemArguments([NotNull] UAAttributeArguments attributeArguments)
			: base(attributeArguments)
		{
			#region Contract

			ContractUtils.RequiresNotNull(attributeArguments, "attributeArguments");

			#endregion
		}

		// Chains with UASubscriptionParameters.Default and then true, ending in the four-argument
		// attribute-based constructor.
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public UAMonitoredItemArguments([NotNull] UAAttributeArguments attributeArguments, [NotNull] UAMonitoringParameters monitoringParameters)
			: this(attributeArguments, monitoringParameters, UASubscriptionParameters.Default)
		{
			#region Contract

			ContractUtils.RequiresNotNull(attributeArguments, "attributeArguments");
			ContractUtils.RequiresNotNull(monitoringParameters, "monitoringParameters");

			#endregion
		}

		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public UAMonitoredItemArguments([NotNull] UAAttributeArguments attributeArguments, [NotNull] UAMonitoringParameters monitoringParameters,
			[NotNull] UASubscriptionParameters subscriptionParameters)
			: this(attributeArguments, monitoringParameters, subscriptionParameters, true)
		{
			#region Contract

			ContractUtils.RequiresNotNull(attributeArguments, "attributeArguments");
			ContractUtils.RequiresNotNull(monitoringParameters, "monitoringParameters");
			ContractUtils.RequiresNotNull(subscriptionParameters, "subscriptionParameters");

			#endregion
		}

		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public UAMonitoredItemArguments([NotNull] UAAttributeArguments attributeArguments, [NotNull] UAMonitoringParameters monitoringParameters,
			[NotNull] UASubscriptionParameters subscriptionParameters, bool autoConditionRefresh)
			: base(attributeArguments)
		{
			#region Contract

			ContractUtils.RequiresNotNull(attributeArguments, "attributeArguments");
			ContractUtils.RequiresNotNull(monitoringParameters, "monitoringParameters");
			ContractUtils.RequiresNotNull(subscriptionParameters, "subscriptionParameters");

			#endregion

			// The base part comes from attributeArguments, but these three values come from the
			// arguments, even when attributeArguments is itself a UAMonitoredItemArguments.
			MonitoringParameters = monitoringParameters;
			SubscriptionParameters = subscriptionParameters;
			AutoConditionRefresh = autoConditionRefresh;
		}

		/// <seealso cref="UAMonitoredItemArguments.DeepClone"/>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public UAMonitoredItemArguments([NotNull] UAMonitoredItemArguments monitoredItemArguments)
			: base(monitoredItemArguments)
		{
			#region Contract

			// Besides the base copy, this constructor assigns MonitoringParameters,
			// SubscriptionParameters and AutoConditionRefresh. DeepClone goes through here.
			ContractUtils.RequiresNotNull(monitoredItemArguments, "monitoredItemArguments");

			#endregion

			// Clone and DeepClone depend on this constructor, so a field added to this class must
			// also be assigned here, or clones will not carry it.
			MonitoringParameters = monitoredItemArguments.MonitoringParameters;
			SubscriptionParameters = monitoredItemArguments.SubscriptionParameters;
			AutoConditionRefresh = monitoredItemArguments.AutoConditionRefresh;
		}

		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public UAMonitoredItemArguments([NotNull] UANodeArguments nodeArguments)
			: base(nodeArguments)
		{
			#region Contract

			ContractUtils.RequiresNotNull(nodeArguments, "nodeArguments");

			#endregion
		}

		#endregion

		#region Protected constructors

		/// <seealso cref="GetObjectData"/>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		protected UAMonitoredItemArguments([NotNull] SerializationInfo info, StreamingContext context)
				: base(info, context)
		{
			#region Contract

			// The base part is restored by the base constructor. The three keys added in
			// GetObjectData are read back in this constructor body.
			ContractUtils.RequiresNotNull(info, "info");

			#endregion

			// The keys must match the names written in GetObjectData; SerializationInfo throws a
			// SerializationException when a requested key is missing.
			MonitoringParameters = (UAMonitoringParameters) info.GetValue("MonitoringParameters", typeof(UAMonitoringParameters));
			SubscriptionParameters = (UASubscriptionParameters) info.GetValue("SubscriptionParameters", typeof(UASubscriptionParameters));
			AutoConditionRefresh = info.GetBoolean("AutoConditionRefresh");
		}

		#endregion

		#region Public static properties

		[NotNull]
		public static UAMonitoringParameters DefaultMonitoringParameters
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<UAMonitoringParameters>();

				// Builds a new instance on every call, so a caller that changes the result does
				// not alter the default seen by later calls.
				return new UAMonitoringParameters();
			}
		}

		[NotNull]
		public static UASubscriptionParameters DefaultSubscriptionParameters
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<UASubscriptionParameters>();

				// Also a new instance per call, for the same reason as
				// DefaultMonitoringParameters.
				return new UASubscriptionParameters();
			}
		}

		#endregion

		#region Operators

		public static bool operator ==([CanBeNull] UAMonitoredItemArguments left, [CanBeNull] UAMonitoredItemArguments right)
		{
			// Object.Equals returns true for two nulls or the same reference, false when only one
			// side is null, and otherwise calls the Equals(object) override of left.
			return Object.Equals(left, right);
		}

		public static bool operator !=([CanBeNull] UAMonitoredItemArguments left, [CanBeNull] UAMonitoredItemArguments right)
		{
			return !Object.Equals(left, right);
		}

		#endregion

		#region Public properties

		// The DefaultValue attribute repeats DefaultAutoConditionRefresh; designer reset and
		// persistence decisions read the attribute, so the two must change together.
		[System.ComponentModel.DefaultValue(true)]
		[System.ComponentModel.Description("When set, a ConditionRefresh will be automatically performed when needed to keep the condition information up-to-date.")]
		[PropertyBehavior(true)]
		[ValidValue(true), ValidValue(false)]
		[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ConditionRefresh")]
		public bool AutoConditionRefresh
		{
			[System.Diagnostics.Contracts.Pure]
			[JetBrains.Annotations.Pure]
			get { return autoConditionRefresh; }
			set { autoConditionRefresh = value; }
		}

		// The designer finds ShouldSerializeMonitoringParameters and ResetMonitoringParameters by
		// naming convention, and Content visibility makes it persist the members of the object
		// rather than the reference.
		[System.ComponentModel.Category("Parameters")]
		[System.ComponentModel.Description("Contains monitoring parameters (such as the sampling interval, and optional data change filter).")]
		[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior(true)]
		[ValidValues(typeof(UAMonitoringParameters))]
		[ValidValues("BriviNex.EasyOpcFactory.UA.UAMonitoringParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		public UAMonitoringParameters MonitoringParameters
		{
			[System.Diagnostics.Contracts.Pure]
			[JetBrains.Annotations.Pure]
			get { return monitoringParameters; }
			set { monitoringParameters = value; }
		}

		[System.ComponentModel.Category("Parameters")]
		[System.ComponentModel.Description("Contains subscription parameters (such as the publishing interval).")]
		[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior(true)]
		[ValidValues(typeof(UASubscriptionParameters))]
		[ValidValues("BriviNex.EasyOpcFactory.UA.UASubscriptionParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		public UASubscriptionParameters SubscriptionParameters
		{
			[System.Diagnostics.Contracts.Pure]
			[JetBrains.Annotations.Pure]
			get { return subscriptionParameters; }
			set { subscriptionParameters = value; }
		}

		#endregion

		#region object overrides

		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;
			if (Object.ReferenceEquals(this, obj))
				return true;
			// An exact runtime-type match is required, so a derived instance never equals a plain
			// UAMonitoredItemArguments even when the values agree; this keeps equality symmetric.
			if (obj.GetType() != GetType())
				return false;
			return Equals((UAMonitoredItemArguments) obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				// The base hash is mixed with each value by multiplying by 397 and XOR-ing, and
				// overflow wraps. For example, base 1, member hashes 2 and 3 and the flag true
				// (hash 1) give 397^2=399, then 399*397=158403, ^3=158400, then
				// 158400*397=62884800, ^1=62884801.
				int result = base.GetHashCode();
				result = (result*397) ^ MonitoringParameters.GetHashCode();
				result = (result*397) ^ SubscriptionParameters.GetHashCode();
				result = (result*397) ^ AutoConditionRefresh.GetHashCode();
				return result;
			}
		}

		public override object Clone()
		{
			// Returns the copy made by the copy constructor, typed as object to match the base
			// signature.
			return DeepClone();
		}

		[SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
		[SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
		[SecurityCritical]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
		{
			#region Contract

			NoContract.RequiresNotNull(info, "info");

			#endregion

			// The base writes its entries first; the three keys added here are the ones the
			// protected constructor reads back by name.
			base.GetObjectData(info, context);
			info.AddValue("MonitoringParameters", MonitoringParameters);
			info.AddValue("SubscriptionParameters", SubscriptionParameters);
			info.AddValue("AutoConditionRefresh", AutoConditionRefresh);
		}

		#endregion

		#region object implementations for BriviNex.EasyOpc.UA.OperationModel.ComTypes._UAMonitoredItemArguments

		string BriviNex.EasyOpc.UA.OperationModel.ComTypes._UAMonitoredItemArguments.DisplayString
		{
			// COM clients get the same text as ToString.
			get { return this.ToString(); }
		}

		// ReSharper disable RedundantNameQualifier
		void BriviNex.EasyOpc.UA.OperationModel.ComTypes._UAMonitoredItemArguments.SetState(object state)
		{
			// Forwards to the base SetState, so COM callers change the same state as .NET callers.
			base.SetState(state);
		}
		// ReSharper restore RedundantNameQualifier

		#endregion

		#region Protected methods

		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected bool Equals([NotNull] UAMonitoredItemArguments other)
		{
			#region Contract

			ContractUtils.RequiresNotNull(other, "other");

			#endregion

			// The two-argument Equals here is the static Object.Equals, so null members on both
			// sides count as equal and a null on one side as unequal. The base comparison runs
			// first and short-circuits the rest.
			return base.Equals(other) && Equals(other.MonitoringParameters, MonitoringParameters) && Equals(other.SubscriptionParameters, SubscriptionParameters) &&
				other.AutoConditionRefresh.Equals(AutoConditionRefresh);
		}

		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected override void ReadXmlElement(XmlReader reader)
		{
			base.ReadXmlElement(reader);
			// Elements are read in the order WriteXmlElement writes them, after the base elements.
			// XmlReader only moves forward, so the order of these lines must match the writer, and
			// each call names the same default the writer passes.
			this.MonitoringParameters = reader.DeserializeWithDefault<UAMonitoringParameters>("MonitoringParameters", XmlNs, DefaultMonitoringParameters);
			this.SubscriptionParameters = reader.DeserializeWithDefault<UASubscriptionParameters>("SubscriptionParameters", XmlNs, DefaultSubscriptionParameters);
			this.AutoConditionRefresh = reader.ReadElementContentAsBooleanWithDefault("AutoConditionRefresh", XmlNs, DefaultAutoConditionRefresh);
		}

		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected override void WriteXmlElement(XmlWriter writer)
		{
			base.WriteXmlElement(writer);
			// Each value is written under XmlNs with the default that ReadXmlElement uses, in the
			// order the reader expects.
			writer.SerializeWithDefault<UAMonitoringParameters>("MonitoringParameters", XmlNs, MonitoringParameters, DefaultMonitoringParameters);
			writer.SerializeWithDefault<UASubscriptionParameters>("SubscriptionParameters", XmlNs, SubscriptionParameters, DefaultSubscriptionParameters);
			writer.WriteElementStringAsBooleanWithDefault("AutoConditionRefresh", XmlNs, AutoConditionRefresh, DefaultAutoConditionRefresh);
		}

		[NotNull]
		private string XmlNs
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<string>();

				// Element names here share the namespace defined by UAArguments.
				return UAArguments.XmlNs;
			}
		}

		#endregion

		#region Private methods

		[NotNull]
		private UAMonitoredItemArguments DeepClone()
		{
			ContractUtils.EnsuresNotNullResult<UAMonitoredItemArguments>();

			// Creates the new instance through the copy constructor.
			return new UAMonitoredItemArguments
#pragma warning disable 612
				(this);
#pragma warning restore 612
		}

		// Code Contracts invariant method; it declares no conditions, so no invariant is checked
		// for this class.
		[ContractInvariantMethod]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
		}

		private void ResetSubscriptionParameters()
		{
			// Assigns a newly built default object.
			SubscriptionParameters = DefaultSubscriptionParameters;
		}

		private bool ShouldSerializeSubscriptionParameters()
		{
			// The designer calls this by name and persists the property only when this returns
			// true. The default is a new object on each call, so the result rests on how != is
			// defined for UASubscriptionParameters.
			return (SubscriptionParameters != DefaultSubscriptionParameters);
		}

		private void ResetMonitoringParameters()
		{
			// Assigns a newly built default object, just as ResetSubscriptionParameters does.
			MonitoringParameters = DefaultMonitoringParameters;
		}

		private bool ShouldSerializeMonitoringParameters()
		{
			// Same rule as ShouldSerializeSubscriptionParameters, applied to the monitoring
			// parameters.
			return (MonitoringParameters != DefaultMonitoringParameters);
		}

		#endregion

		#region _UAMonitoredItemArguments implementation

		Type BriviNex.EasyOpc.UA.OperationModel.ComTypes._UAMonitoredItemArguments.GetType()
		{
			// Gives COM clients the runtime type, which may be a derived class.
			return GetType();
		}

		#endregion
	}

	#endregion
}

/*
 * Exposes an OPC UA client to COM callers by implementing the _EasyUAClient interface explicitly
 * on top of EasyUAClientCore. Each interface member takes COM-style input, validates it, runs
 * ComMethodProlog and then hands off to a base-class or same-named overload. COM-style input
 * includes nullable strings, untyped object arguments, variant arrays and IList collections.
 * Single-node operations unwrap OperationException to its innermost cause, while multiple-node
 * operations return per-item results as object arrays or ElasticVector wrappers. Constructors
 * cover default, copy, configuration, container and serialization creation. InstanceParameters is
 * the state shared with the prolog, which reads its ComPumpMessages flag on every call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Aliasing;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Configuration;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Licensing.Extensions;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Runtime.InteropServices.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.AlarmsAndConditions;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using System.Globalization;
using System.Runtime.InteropServices.ComTypes;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using BriviNex.BaseLib.Runtime.InteropServices;

// ReSharper disable DoNotCallOverridableMethodsInConstructor

namespace BriviNex.EasyOpc.UA
{
	/// <summary>The <b>EasyUAClient</b> object is the main object that allows simple access to OPC
	/// Unified Architecture servers.</summary>
	/// <remarks>
	///<para>You only need to have a single instance of the <b>EasyUAClient</b> object
	/// in any of your applications.</para>
	///</remarks>
	/// <seealso cref="EasyUAClientCore"/>
	[ComDefaultInterface(typeof(BriviNex.EasyOpc.UA.ComTypes._EasyUAClient))]
	[Guid("54AFB0EA-9809-4D1D-AFBE-0EC164C59A45")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComSourceInterfaces(typeof(BriviNex.EasyOpc.UA.ComTypes.DEasyUAClientEvents))]
	[ComVisible(true)]
	[ToolboxBitmap(typeof(EasyUAClient))]
	[Description("The EasyUAClient object is the main object that allows simple access to OPC Unified Architecture servers.")]
	[DisplayName("AlleRo Client")]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[Serializable]
	[Designable]
	[Instances("BriviNex.EasyOpcFactory.UA.EasyUAClientInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	public sealed class EasyUAClient : BriviNex.EasyOpc.UA.EasyUAClientCore, BriviNex.EasyOpc.UA.ComTypes._EasyUAClient
	{
		/// <overloads>Initializes a new instance.</overloads>
		/// <summary>Creates a new instance of the <see cref="EasyUAClient"/> class with default settings.</summary>
		/// <remarks>
		///<para>Standard constructor - default properties.</para>
		///<paragraph type="note">Do not call the constructor directly from a COM client -
		/// use CoCreateInstance or equivalent instead.</paragraph>
		///</remarks>
		[ThrowsNothing]
		public EasyUAClient()
		{
			// Add the COM context to licensing when the instance is activated by COM.
			if (Globals.ActivatedByCom(1))
				   ((ILicensingContextHolder)this).Context = LicensingContext.Empty.AddContextType(typeof(BriviNex.EasyOpc.UA.ComTypes._EasyUAClient)); 
		}

		/// <summary>Creates a new instance of the <see cref="EasyUAClient"/> class that is a copy of an existing instance.</summary>
		[Throws(typeof(ArgumentNullException))]
		public EasyUAClient([NotNull] EasyUAClient client)
			: base(Always.PassThroughNonNull(client, nameof(client)))
		{
		}

		/// <summary>Creates a new instance of the <see cref="EasyUAClient"/> class initialized by the given configuration section.</summary>
		[CLSCompliant(false)]
		[Throws(typeof(ArgumentNullException))]
		public EasyUAClient([NotNull] IConfiguration configuration)
		{
			// The null check comes first so that a missing configuration raises
			// ArgumentNullException before any section lookup is attempted.
			Always.RequiresNotNull(configuration, nameof(configuration));

			// The section is keyed by the type's full name, so settings sit under a section with
			// that exact dotted name. The fallback to an empty string only keeps the argument
			// non-null.
			var section = configuration.GetSectionNonNull(typeof(EasyUAClient).FullName ?? "");
			// Binding writes into the existing parameter objects rather than replacing them. Keys
			// found under the "InstanceParameters" and "IsolatedParameters" subsections overwrite
			// matching properties, and any property without a key keeps the default it got at
			// construction.
			section.Bind("InstanceParameters", InstanceParameters);
			section.Bind("IsolatedParameters", IsolatedParameters);
		}

		/// <summary>Creates a new instance of the <see cref="EasyUAClient"/> class with specified container.</summary>
		[Throws(typeof(ArgumentNullException))]
		public EasyUAClient([NotNull] IContainer container)
			   : base(Always.PassThroughNonNull(container, nameof(container)))
		{
		}

		/// <summary>Creates a new instance of the <see cref="EasyUAClient"/> class using serialization.</summary>
		/// <param name="info">The serialization info.</param>
		/// <param name="context">The context.</param>
	    [Throws(typeof(ArgumentNullException))]
		[Throws(typeof(SerializationException))]
		private EasyUAClient([NotNull] SerializationInfo info, StreamingContext context)
		: base(Check.PassThroughNonNull(info, nameof(info)), context)
		{ }

		/// <summary>A default, shared instance of the client object.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("A default, shared instance of the client object."), DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		public static EasyUAClient SharedInstance { [ThrowsNothing] get { return LazySharedInstance.Value; } }
		// ExecutionAndPublication lets exactly one thread run the factory, and every caller of
		// SharedInstance then receives that same object. With this mode, an exception thrown by
		// the factory is cached and rethrown on later accesses.
		[NotNull] [DebuggerBrowsable(DebuggerBrowsableState.Never)] private static readonly Lazy<EasyUAClient> LazySharedInstance
			= new Lazy<EasyUAClient>(() => new EasyUAClient(), LazyThreadSafetyMode.ExecutionAndPublication);

		/// <summary>Creates a new instance of the <see cref="EasyUAClient"/> class with default settings.</summary>
		[NotNull]
		[ThrowsNothing]
		public static EasyUAClient Create()
		{
			return new EasyUAClient();
		}

		/// <summary>Creates a deep copy of the current <see cref="EasyUAClient"/> instance.</summary>
		/// <returns>Deep copy of the current instance.</returns>
	    [ThrowsNothing]
		public override object Clone()
		{
			// The public Clone override and the COM Clone both go through DeepClone, so both kinds
			// of caller get the same copy, built by the copy constructor.
			return DeepClone();
		}

		/// <summary>
		/// Makes a deep copy of this instance.
		/// </summary>
		/// <returns>Deep copy of this instance.</returns>
	    [ThrowsNothing]
		[NotNull]
		private EasyUAClient DeepClone()
		{
			// The copy constructor checks for null and passes the source to the base copy
			// constructor, which decides what is copied.
			return new EasyUAClient(this);
		}
		#region _EasyUAClient Members

		// Gives COM clients a readable text form by reusing ToString, so the two always match.
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		string BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.DisplayString { get { return ToString(); } }

		object BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.Clone()
		{
			return DeepClone();
		}

		// Inside the class, the unqualified GetType() cannot bind to this explicit interface
		// member, which is reachable only through the interface. It therefore calls Object.GetType
		// and returns the runtime type, with no recursion.
		Type BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.GetType()
		{
			return GetType();
		}

		// Getter and setter go straight to the base property without the COM prolog.
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		string BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.CustomReference
		{
			[ThrowsNothing]
			get { return base.CustomReference; }
			// A null from COM is stored as an empty string, so the base property never receives
			// null.
			[ThrowsNothing]
			set { base.CustomReference = value ?? ""; }
		}


		// The base provider is exposed through its COM interface by an explicit cast, which throws
		// InvalidCastException if the stored provider does not implement that interface.
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		BriviNex.BaseLib.Aliasing.ComTypes._AliasProvider BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.AliasProvider
		{
			get { return (BriviNex.BaseLib.Aliasing.ComTypes._AliasProvider)base.AliasProvider; }
			// Null is rejected with ArgumentNullException before the cast, so the base property is
			// only ever given a non-null provider.
			set { base.AliasProvider = (BriviNex.BaseLib.Aliasing.IAliasProvider)Always.PassThroughNonNull(value, nameof(value)); }
		}


		// Replaces the whole parameter object, and null is rejected. ComMethodProlog reads
		// ComPumpMessages from whatever object is current, so a replacement takes effect on the
		// next COM call.
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[Description("Contains parameters that influence the behavior of just this instance of the component.")]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior(true)]
		[ValidValues("BriviNex.EasyOpcFactory.UA.Engine.EasyUAClientInstanceParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
		[ValidValues(typeof(EasyUAClientInstanceParameters))]
		BriviNex.EasyOpc.UA.Engine.EasyUAClientInstanceParameters BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.InstanceParameters
		{
			get { return base.InstanceParameters; }
			set { Always.RequiresNotNull(value, nameof(value)); base.InstanceParameters = value; }
		}

		// Same rule as InstanceParameters: the object is replaced whole and null raises
		// ArgumentNullException before the base setter runs.
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[Description("Contains parameters that influence the behavior of the component when it is isolated.")]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior(true)]
		[ValidValues("BriviNex.EasyOpcFactory.UA.Engine.EasyUAClientAdaptableParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
		[ValidValues(typeof(EasyUAClientAdaptableParameters))]
		BriviNex.EasyOpc.UA.Engine.EasyUAClientAdaptableParameters BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.IsolatedParameters
		{
			get { return base.IsolatedParameters; }
			set { Always.RequiresNotNull(value, nameof(value)); base.IsolatedParameters = value; }
		}

		// The setter enforces the declared range of 0 to Int32.MaxValue: a value of -1 raises
		// ArgumentOutOfRangeException, while 0 is accepted and passed on.
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[ValueLimits(0, Int32.MaxValue)]
		int BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.PullDataChangeNotificationQueueCapacity
		{
			get { return base.PullDataChangeNotificationQueueCapacity; }
			[Throws(typeof(ArgumentOutOfRangeException))]
			set { Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value)); base.PullDataChangeNotificationQueueCapacity = value; }
		}

		// Same range rule as the data-change queue capacity: negative values are refused, and zero
		// or any positive value is passed on.
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[ValueLimits(0, Int32.MaxValue)]
		int BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.PullEventNotificationQueueCapacity
		{
			get { return base.PullEventNotificationQueueCapacity; }
			[Throws(typeof(ArgumentOutOfRangeException))]
			set { Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value)); base.PullEventNotificationQueueCapacity = value; }
		}

		// Each As… member runs the prolog, obtains the specialised client from the class's own
		// overload, and casts it to the matching COM interface for the caller.
		BriviNex.EasyOpc.UA.AlarmsAndConditions.ComTypes._EasyUAAlarmsAndConditionsClient BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.AsAlarmsAndConditionsClient()
		{
			ComMethodProlog();
			return (BriviNex.EasyOpc.UA.AlarmsAndConditions.ComTypes._EasyUAAlarmsAndConditionsClient)(this.AsAlarmsAndConditionsClient());
		}

		BriviNex.EasyOpc.UA.Gds.ComTypes._EasyUACertificateManagementClient BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.AsCertificateManagementClient()
		{
			ComMethodProlog();
			return (BriviNex.EasyOpc.UA.Gds.ComTypes._EasyUACertificateManagementClient)(this.AsCertificateManagementClient());
		}

		BriviNex.EasyOpc.UA.Gds.ComTypes._EasyUAGlobalDiscoveryClient BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.AsGlobalDiscoveryClient()
		{
			ComMethodProlog();
			return (BriviNex.EasyOpc.UA.Gds.ComTypes._EasyUAGlobalDiscoveryClient)(this.AsGlobalDiscoveryClient());
		}

		BriviNex.EasyOpc.UA.PubSub.InformationModel.ComTypes._EasyUAPublishSubscribeClient BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.AsPublishSubscribeClient()
		{
			ComMethodProlog();
			return (BriviNex.EasyOpc.UA.PubSub.InformationModel.ComTypes._EasyUAPublishSubscribeClient)(this.AsPublishSubscribeClient());
		}

		// Null strings become empty strings before the call. An OperationException is replaced by
		// the innermost exception of its inner chain, so COM sees the root cause. For example,
		// OperationException → A → B ends up throwing B. The call to this.BrowseDataNodes binds to
		// the class's string overload, not back to this member.
		UANodeElementCollection BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.BrowseDataNodes(string? endpointDescriptorString, string? nodeDescriptorString)
		{
			ComMethodProlog();
			try
			{
				// The same normalise, delegate and unwrap pattern is used by every single-node
				// Browse…, Read, ReadValue, Write, WriteValue and most Discover members below.
				return this.BrowseDataNodes(endpointDescriptorString ?? "", nodeDescriptorString ?? "");
			}
			catch (OperationException x)
			{
				throw x.InnerException.GetBaseException();
			}
		}

		UANodeElementCollection BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.BrowseDataVariables(string? endpointDescriptorString, string? nodeDescriptorString)
		{
			ComMethodProlog();
			try
			{
				return this.BrowseDataVariables(endpointDescriptorString ?? "", nodeDescriptorString ?? "");
			}
			catch (OperationException x)
			{
				throw x.InnerException.GetBaseException();
			}
		}

		UANodeElementCollection BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.BrowseEventSources(string? endpointDescriptorString, string? nodeDescriptorString)
		{
			ComMethodProlog();
			try
			{
				return this.BrowseEventSources(endpointDescriptorString ?? "", nodeDescriptorString ?? "");
			}
			catch (OperationException x)
			{
				throw x.InnerException.GetBaseException();
			}
		}

		// Every element must be a UABrowseArguments. Cast throws InvalidCastException on the first
		// element of another type, before any browsing starts. Results are not unwrapped; they
		// come back per item inside an ElasticVector.
		BriviNex.BaseLib.Collections.ComTypes._ElasticVector  BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.BrowseList(IList browseNodesArgumentsList)
		{
			Always.RequiresAllNotNull(browseNodesArgumentsList, nameof(browseNodesArgumentsList));
			ComMethodProlog();
			var obs = base.BrowseMultiple(browseNodesArgumentsList.Cast<UABrowseArguments>().ToArray());
			return new ElasticVector(obs);
		}

		UANodeElementCollection BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.BrowseMethods(string? endpointDescriptorString, string? nodeDescriptorString)
		{
			ComMethodProlog();
			try
			{
				return this.BrowseMethods(endpointDescriptorString ?? "", nodeDescriptorString ?? "");
			}
			catch (OperationException x)
			{
				throw x.InnerException.GetBaseException();
			}
		}

		// The untyped argument must actually be an object[] (a variant array from COM). Otherwise
		// the cast throws InvalidCastException.
		object[] BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.BrowseMultiple(object browseNodesArgumentsArray)
		{
			Always.RequiresNotNull(browseNodesArgumentsArray, nameof(browseNodesArgumentsArray));
			Always.RequiresAllNotNull((object[])browseNodesArgumentsArray, nameof(browseNodesArgumentsArray));
			ComMethodProlog();
			// The typed result array is copied into a new object[] so COM receives a variant
			// array. Per-item failures stay inside the result objects instead of being thrown.
			return base.BrowseMultiple(((object[])browseNodesArgumentsArray).Cast<UABrowseArguments>().ToArray()).Cast<object>().ToArray();
		}

		UANodeElementCollection BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.Browse(object endpointDescriptor, object nodeDescriptor, object browseParameters)
		{
			// All three untyped arguments are checked before the prolog, so an argument error is
			// reported without any message pumping taking place.
			Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
			Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
			Always.RequiresNotNull(browseParameters, nameof(browseParameters));

			ComMethodProlog();

			try
			{
				// The explicit casts throw InvalidCastException if COM passes objects of other
				// types. That exception is not an OperationException, so the catch below lets it
				// through unchanged.
				return this.Browse((UAEndpointDescriptor)endpointDescriptor, (UANodeDescriptor)nodeDescriptor,
								   (UABrowseParameters)browseParameters);
			}
			catch (OperationException x)
			{
				throw x.InnerException.GetBaseException();
			}
		}

		UANodeElementCollection BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.BrowseNotifiers(string? endpointDescriptorString, string? nodeDescriptorString)
		{
			ComMethodProlog();
			try
			{
				return this.BrowseNotifiers(endpointDescriptorString ?? "", nodeDescriptorString ?? "");
			}
			catch (OperationException x)
			{
				throw x.InnerException.GetBaseException();
			}
		}

		UANodeElementCollection BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.BrowseObjects(string? endpointDescriptorString, string? nodeDescriptorString)
		{
			ComMethodProlog();
			try
			{
				return this.BrowseObjects(endpointDescriptorString ?? "", nodeDescriptorString ?? "");
			}
			catch (OperationException x)
			{
				throw x.InnerException.GetBaseException();
			}
		}

		UANodeElementCollection BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.BrowseProperties(string? endpointDescriptorString, string? nodeDescriptorString)
		{
			ComMethodProlog();
			try
			{
				return this.BrowseProperties(endpointDescriptorString ?? "", nodeDescriptorString ?? "");
			}
			catch (OperationException x)
			{
				throw x.InnerException.GetBaseException();
			}
		}

		UANodeElementCollection BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.BrowseVariables(string? endpointDescriptorString, string? nodeDescriptorString)
		{
			ComMethodProlog();
			try
			{
				return this.BrowseVariables(endpointDescriptorString ?? "", nodeDescriptorString ?? "");
			}
			catch (OperationException x)
			{
				throw x.InnerException.GetBaseException();
			}
		}

		object[] BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.CallMethod(string? endpointDescriptorString, string? objectNodeDescriptorString, string? methodNodeDescriptorString, object inputArguments, object? inputTypeCodes)
		{
			Always.RequiresNotNull(inputArguments, nameof(inputArguments));

			ComMethodProlog();

			try
			{
				// Optional type codes arrive as loose numbers and are converted with the invariant
				// culture; a null element becomes TypeCode.Empty. For example, {9, null} becomes
				// {TypeCode.Int32, TypeCode.Empty}. If the whole argument is null, null is passed
				// on.
				var inputTypeCodesArray = ((object[]?)inputTypeCodes)?.Select(o => o != null ? (TypeCode)Convert.ToInt32(o, CultureInfo.InvariantCulture) : TypeCode.Empty).ToArray();

				// All three descriptor strings default to empty strings, and inputArguments must
				// be an object[], or the cast throws.
				return this.CallMethod(endpointDescriptorString ?? "", objectNodeDescriptorString ?? "", methodNodeDescriptorString ?? "",
					(object[])inputArguments, inputTypeCodesArray);
			}
			catch (OperationException x)
			{
				throw x.InnerException.GetBaseException();
			}
		}

		// Follows the same list pattern as BrowseList, but with UACallArguments elements and
		// per-call results wrapped in an ElasticVector.
		BriviNex.BaseLib.Collections.ComTypes._ElasticVector  BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.CallMethodList(IList callArgumentsList)
		{
			Always.RequiresAllNotNull(callArgumentsList, nameof(callArgumentsList));
			ComMethodProlog();
			var obs = base.CallMultipleMethods(callArgumentsList.Cast<UACallArguments>().ToArray());
			return new ElasticVector(obs);
		}

		object[] BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.CallMultipleMethods(object callArgumentsArray)
		{
			Always.RequiresNotNull(callArgumentsArray, nameof(callArgumentsArray));
			Always.RequiresAllNotNull((object[])callArgumentsArray, nameof(callArgumentsArray));
			ComMethodProlog();
			return base.CallMultipleMethods(((object[])callArgumentsArray).Cast<UACallArguments>().ToArray()).Cast<object>().ToArray();
		}

		[Throws(typeof(ArgumentOutOfRangeException))]
		void BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.ChangeMonitoredItemSubscription(int handle, [ValueLimits(-1, Int32.MaxValue)] int samplingInterval)
		{
			// The interval is validated before the prolog against the declared range of -1 to
			// Int32.MaxValue.
			UAUtilities.ValidateSamplingInterval(samplingInterval, nameof(samplingInterval));
			ComMethodProlog();
			this.ChangeMonitoredItemSubscription(handle, samplingInterval);
		}

		// Nothing is returned. Elements must be EasyUASubscriptionChangeArguments, or Cast throws
		// before any change is applied.
		void BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.ChangeMonitoredItemSubscriptionList(IList subscriptionChangeArgumentsList)
		{
			Always.RequiresAllNotNull(subscriptionChangeArgumentsList, nameof(subscriptionChangeArgumentsList));
			ComMethodProlog();
			base.ChangeMultipleMonitoredItemSubscriptions(subscriptionChangeArgumentsList.Cast<EasyUASubscriptionChangeArguments>().ToArray());
		}

		void BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.ChangeMultipleMonitoredItemSubscriptions(object subscriptionChangeArgumentsArray)
		{
			Always.RequiresNotNull(subscriptionChangeArgumentsArray, nameof(subscriptionChangeArgumentsArray));
			Always.RequiresAllNotNull((object[])subscriptionChangeArgumentsArray, nameof(subscriptionChangeArgumentsArray));
			ComMethodProlog();
			base.ChangeMultipleMonitoredItemSubscriptions(((object[])subscriptionChangeArgumentsArray).Cast<EasyUASubscriptionChangeArguments>().ToArray());
		}

		// A non-null query is required, and it must be a UADiscoveryQuery, or the cast throws
		// InvalidCastException.
		UADiscoveryElementCollection BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.Discover(object discoveryQuery)
		{
			Always.RequiresNotNull(discoveryQuery, nameof(discoveryQuery));
			ComMethodProlog();
			try
			{
				return this.Discover((UADiscoveryQuery)discoveryQuery);
			}
			catch (OperationException x)
			{
				throw x.InnerException.GetBaseException();
			}
		}

		// Unlike the other discovery members, there is no catch here, so an OperationException
		// from the global discovery call reaches COM wrapped as it is.
		UADiscoveryElementCollection BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.DiscoverGlobalApplications(string? gdsEndpointDescriptorString, object queryApplicationsFilter)
		{
			Always.RequiresNotNull(queryApplicationsFilter, nameof(queryApplicationsFilter));
			ComMethodProlog();
			return this.DiscoverGlobalApplications(gdsEndpointDescriptorString ?? "",
				(UAQueryApplicationsFilter)queryApplicationsFilter);
		}

		// Also has no catch; a null endpoint string becomes an empty string.
		UADiscoveryElementCollection BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.DiscoverGlobalServers(string? gdsEndpointDescriptorString)
		{
			ComMethodProlog();
			return this.DiscoverGlobalServers(gdsEndpointDescriptorString ?? "");
		}

		UADiscoveryElementCollection BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.DiscoverLocalServers(string? discoveryHost)
		{
			ComMethodProlog();
			try
			{
				return this.DiscoverLocalServers(discoveryHost ?? "");
			}
			catch (OperationException x)
			{
				throw x.InnerException.GetBaseException();
			}
		}

		// A null capability filter becomes an empty StringCollection and a null host becomes an
		// empty string, so the overload always receives both.
		UADiscoveryElementCollection BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.DiscoverNetworkServers(object? serverCapabilityFilter, string? discoveryHost)
		{
			ComMethodProlog();
			try
			{
				return this.DiscoverNetworkServers((StringCollection?)serverCapabilityFilter ?? new StringCollection(), discoveryHost ?? "");
			}
			catch (OperationException x)
			{
				throw x.InnerException.GetBaseException();
			}
		}

		UADiscoveryElementCollection BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.FindLocalApplications(object discoveryUriStringArray, UAApplicationTypes applicationTypes)
		{
			Always.RequiresNotNull(discoveryUriStringArray, nameof(discoveryUriStringArray));
			// Each element of the variant array must be a non-null string. The Cast to string
			// throws InvalidCastException for any other element type.
			Always.RequiresAllNotNull((object[])discoveryUriStringArray, nameof(discoveryUriStringArray));
			ComMethodProlog();
			try
			{
				return this.FindLocalApplications(((object[])discoveryUriStringArray).Cast<string>().ToArray(), applicationTypes);
			}
			catch (OperationException x)
			{
				throw x.InnerException.GetBaseException();
			}
		}

		// The handle is passed through unchecked; any validation is left to the base method.
		EasyUAMonitoredItemArguments BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.GetMonitoredItemArguments(int handle)
		{
			ComMethodProlog();
			return base.GetMonitoredItemArguments(handle);
		}

		EasyUAMonitoredItemArgumentsDictionary BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.GetMonitoredItemArgumentsDictionary()
		{
			ComMethodProlog();
			return base.GetMonitoredItemArgumentsDictionary();
		}

		// A null type name is sent on as an empty string.
		object BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.GetServiceByName(string? serviceTypeName)
		{
			ComMethodProlog();
			return this.GetServiceByName(serviceTypeName ?? "");
		}

		[Throws(typeof(ArgumentOutOfRangeException))]
		BriviNex.EasyOpc.UA.OperationModel.EasyUADataChangeNotificationEventArgs BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.PullDataChangeNotification([ValueLimits(-1, Int32.MaxValue)] int millisecondsTimeout)
		{
			// The timeout must pass TimeoutUtilities.IsValidTimeout; the declared range is -1 to
			// Int32.MaxValue.
			Always.Requires(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));
			ComMethodProlog();
			return this.PullDataChangeNotification(millisecondsTimeout);
		}

		[Throws(typeof(ArgumentOutOfRangeException))]
		BriviNex.BaseLib.Collections.ComTypes._ElasticVector  BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.PullDataChangeNotificationList([ValueLimits(1, Int32.MaxValue)] int maximumCount, [ValueLimits(-1, Int32.MaxValue)] int millisecondsTimeout)
		{
			// At least one notification must be requested, so a maximumCount of 0 raises
			// ArgumentOutOfRangeException before the timeout is checked.
			Always.Requires<ArgumentOutOfRangeException>(maximumCount >= 1, nameof(maximumCount));
			Always.Requires(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));
			ComMethodProlog();
			var result = base.PullMultipleDataChangeNotifications(maximumCount, millisecondsTimeout);
			// A null result from the base is returned as null rather than as an empty vector, so
			// COM callers must test for it.
			return (result != null) ? new ElasticVector(result) : null;
		}

		[Throws(typeof(ArgumentOutOfRangeException))]
		BriviNex.EasyOpc.UA.OperationModel.EasyUAEventNotificationEventArgs BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.PullEventNotification([ValueLimits(-1, Int32.MaxValue)] int millisecondsTimeout)
		{
			Always.Requires(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));
			ComMethodProlog();
			return this.PullEventNotification(millisecondsTimeout);
		}

		[Throws(typeof(ArgumentOutOfRangeException))]
		BriviNex.BaseLib.Collections.ComTypes._ElasticVector BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.PullEventNotificationList([ValueLimits(1, Int32.MaxValue)] int maximumCount, [ValueLimits(-1, Int32.MaxValue)] int millisecondsTimeout)
		{
			// Same checks and null pass-through as the data-change list variant, applied to event
			// notifications.
			Always.Requires<ArgumentOutOfRangeException>(maximumCount >= 1, nameof(maximumCount));
			Always.Requires(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));
			ComMethodProlog();
			var result = base.PullMultipleEventNotifications(maximumCount, millisecondsTimeout);
			return (result != null) ? new ElasticVector(result) : null;
		}

		[Throws(typeof(ArgumentOutOfRangeException))]
		object[] BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.PullMultipleDataChangeNotifications([ValueLimits(1, Int32.MaxValue)] int maximumCount, [ValueLimits(-1, Int32.MaxValue)] int millisecondsTimeout)
		{
			Always.Requires<ArgumentOutOfRangeException>(maximumCount >= 1, nameof(maximumCount));
			Always.Requires(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));
			ComMethodProlog();
			// Cast and ToArray build a new object[] for COM. The null-conditional operator leaves
			// a null result as null instead of throwing.
			EasyUADataChangeNotificationEventArgs[] result = base.PullMultipleDataChangeNotifications(maximumCount, millisecondsTimeout);
			return result?.Cast<object>().ToArray(); // copy whole array
		}

		[Throws(typeof(ArgumentOutOfRangeException))]
		object[] BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.PullMultipleEventNotifications([ValueLimits(1, Int32.MaxValue)] int maximumCount, [ValueLimits(-1, Int32.MaxValue)] int millisecondsTimeout)
		{
			Always.Requires<ArgumentOutOfRangeException>(maximumCount >= 1, nameof(maximumCount));
			Always.Requires(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));
			ComMethodProlog();
			// Event notifications follow the same copy and null handling as data-change
			// notifications.
			EasyUAEventNotificationEventArgs[] result = base.PullMultipleEventNotifications(maximumCount, millisecondsTimeout);
			return result?.Cast<object>().ToArray(); // copy whole array
		}

		UAAttributeData BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.Read(string? endpointDescriptorString, string? nodeDescriptorString)
		{
			ComMethodProlog();
			try
			{
				return this.Read(endpointDescriptorString ?? "", nodeDescriptorString ?? "");
			}
			catch (OperationException x)
			{
				throw x.InnerException.GetBaseException();
			}
		}

		BriviNex.BaseLib.Collections.ComTypes._ElasticVector  BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.ReadList(IList readArgumentsList)
		{
			Always.RequiresAllNotNull(readArgumentsList, nameof(readArgumentsList));
			ComMethodProlog();
			var obs = base.ReadMultiple(readArgumentsList.Cast<UAReadArguments>().ToArray());
			return new ElasticVector(obs);
		}

		object[] BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.ReadMultiple(object readArgumentsArray)
		{
			Always.RequiresNotNull(readArgumentsArray, nameof(readArgumentsArray));
			Always.RequiresAllNotNull((object[])readArgumentsArray, nameof(readArgumentsArray));
			ComMethodProlog();
			return base.ReadMultiple(((object[])readArgumentsArray).Cast<UAReadArguments>().ToArray()).Cast<object>().ToArray();
		}

		// Calls the class's own typed ReadMultipleValues overload rather than a base member, then
		// re-boxes the results into an object[].
		object[] BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.ReadMultipleValues(object readArgumentsArray)
		{
			Always.RequiresNotNull(readArgumentsArray, nameof(readArgumentsArray));
			Always.RequiresAllNotNull((object[])readArgumentsArray, nameof(readArgumentsArray));
			ComMethodProlog();
			return this.ReadMultipleValues(((object[])readArgumentsArray).Cast<UAReadArguments>().ToArray()).Cast<object>().ToArray();
		}

		object BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.ReadValue(string? endpointDescriptorString, string? nodeDescriptorString)
		{
			ComMethodProlog();
			try
			{
				return this.ReadValue(endpointDescriptorString ?? "", nodeDescriptorString ?? "");
			}
			catch (OperationException x)
			{
				throw x.InnerException.GetBaseException();
			}
		}

		// Reuses the typed value-read overload and wraps its results in an ElasticVector.
		BriviNex.BaseLib.Collections.ComTypes._ElasticVector  BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.ReadValueList(IList readArgumentsList)
		{
			Always.RequiresAllNotNull(readArgumentsList, nameof(readArgumentsList));
			ComMethodProlog();
			var obs = this.ReadMultipleValues(readArgumentsList.Cast<UAReadArguments>().ToArray());
			return new ElasticVector(obs);
		}

		[Throws(typeof(ArgumentOutOfRangeException))]
		int BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.SubscribeDataChange(string? endpointDescriptorString, string? nodeDescriptorString, [ValueLimits(-1, Int32.MaxValue)] int samplingInterval)
		{
			// The interval is validated before the prolog. The integer returned by the overload is
			// passed back to COM unchanged.
			UAUtilities.ValidateSamplingInterval(samplingInterval, nameof(samplingInterval));
			ComMethodProlog();
			return this.SubscribeDataChange(endpointDescriptorString ?? "", nodeDescriptorString ?? "", samplingInterval);
		}

		[Throws(typeof(ArgumentOutOfRangeException))]
		int BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.SubscribeEvent(string? endpointDescriptorString, string? nodeDescriptorString, [ValueLimits(-1, Int32.MaxValue)] int samplingInterval)
		{
			// The same validation and pass-through as SubscribeDataChange, but for events.
			UAUtilities.ValidateSamplingInterval(samplingInterval, nameof(samplingInterval));
			ComMethodProlog();
			return this.SubscribeEvent(endpointDescriptorString ?? "", nodeDescriptorString ?? "", samplingInterval);
		}

		BriviNex.BaseLib.Collections.ComTypes._ElasticVector  BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.SubscribeMonitoredItemList(IList monitoredItemArgumentsList)
		{
			Always.RequiresAllNotNull(monitoredItemArgumentsList, nameof(monitoredItemArgumentsList));
			ComMethodProlog();
			// Unlike the other list members, the results are first copied into an object[] and
			// only then wrapped in an ElasticVector.
			return new ElasticVector(base.SubscribeMultipleMonitoredItems(monitoredItemArgumentsList.Cast<EasyUAMonitoredItemArguments>().ToArray()).
																							  Cast<object>().ToArray());
		}

		object[] BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.SubscribeMultipleMonitoredItems(object monitoredItemArgumentsArray)
		{
			Always.RequiresNotNull(monitoredItemArgumentsArray, nameof(monitoredItemArgumentsArray));
			Always.RequiresAllNotNull((object[])monitoredItemArgumentsArray, nameof(monitoredItemArgumentsArray));
			ComMethodProlog();
			return base.SubscribeMultipleMonitoredItems(((object[])monitoredItemArgumentsArray).Cast<EasyUAMonitoredItemArguments>().ToArray()).Cast<object>().ToArray();
		}

		void BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.UnsubscribeMonitoredItem(int handle)
		{
			ComMethodProlog();
			// The handle is passed to the class's overload as is, with no range check here.
			this.UnsubscribeMonitoredItem(handle);
		}

		void BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.UnsubscribeMonitoredItemList(IList handlesToUnsubscribeList)
		{
			Always.RequiresAllNotNull(handlesToUnsubscribeList, nameof(handlesToUnsubscribeList));
			ComMethodProlog();
			// Each element is converted with Convert.ToInt32, so any convertible numeric variant
			// is accepted; for example, a boxed short 7 becomes handle 7.
			base.UnsubscribeMultipleMonitoredItems(handlesToUnsubscribeList.Cast<object>().Select(Convert.ToInt32).ToArray());
		}

		void BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.UnsubscribeMultipleMonitoredItems(object handlesToUnsubscribeArray)
		{
			Always.RequiresNotNull(handlesToUnsubscribeArray, nameof(handlesToUnsubscribeArray));
			ComMethodProlog();
			// Elements are converted with the invariant culture, so a string "12" becomes handle
			// 12. The sequence is passed lazily, without a ToArray.
			base.UnsubscribeMultipleMonitoredItems(((object[])handlesToUnsubscribeArray).Select(o => Convert.ToInt32(o, CultureInfo.InvariantCulture)));
		}

		void BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.UnsubscribeAllMonitoredItems()
		{
			ComMethodProlog();
			// Goes straight to the base method, with the prolog run first like the other
			// operations.
			base.UnsubscribeAllMonitoredItems();
		}

		void BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.Write(string? endpointDescriptorString, string? nodeDescriptorString, object attributeData)
		{
			// The attribute data must be non-null and a UAAttributeData, or the cast throws
			// InvalidCastException before any write.
			Always.RequiresNotNull(attributeData, nameof(attributeData));
			ComMethodProlog();
			try
			{
				this.Write(endpointDescriptorString ?? "", nodeDescriptorString ?? "", (UAAttributeData)attributeData);
			}
			catch (OperationException x)
			{
				throw x.InnerException.GetBaseException();
			}
		}

		BriviNex.BaseLib.Collections.ComTypes._ElasticVector  BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.WriteList(IList writeArgumentsList)
		{
			Always.RequiresAllNotNull(writeArgumentsList, nameof(writeArgumentsList));
			ComMethodProlog();
			var obs = base.WriteMultiple(writeArgumentsList.Cast<UAWriteArguments>().ToArray());
			return new ElasticVector(obs);
		}

		object[] BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.WriteMultiple(object writeArgumentsArray)
		{
			Always.RequiresNotNull(writeArgumentsArray, nameof(writeArgumentsArray));
			Always.RequiresAllNotNull((object[])writeArgumentsArray, nameof(writeArgumentsArray));
			ComMethodProlog();
			return base.WriteMultiple(((object[])writeArgumentsArray).Cast<UAWriteArguments>().ToArray()).Cast<object>().ToArray();
		}

		object[] BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.WriteMultipleValues(object writeValueArgumentsArray)
		{
			Always.RequiresNotNull(writeValueArgumentsArray, nameof(writeValueArgumentsArray));
			Always.RequiresAllNotNull((object[])writeValueArgumentsArray, nameof(writeValueArgumentsArray));
			ComMethodProlog();
			return this.WriteMultipleValues(((object[])writeValueArgumentsArray).Cast<UAWriteValueArguments>().ToArray()).Cast<object>().ToArray();
		}

		// The value itself may be null and is forwarded unchanged; only the descriptor strings are
		// defaulted.
		void BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.WriteValue(string? endpointDescriptorString, string? nodeDescriptorString, object? value)
		{
			ComMethodProlog();
			try
			{
				this.WriteValue(endpointDescriptorString ?? "", nodeDescriptorString ?? "", value);
			}
			catch (OperationException x)
			{
				throw x.InnerException.GetBaseException();
			}
		}

		// Uses the typed WriteMultipleValues overload, with each element cast to
		// UAWriteValueArguments.
		BriviNex.BaseLib.Collections.ComTypes._ElasticVector  BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.WriteValueList(IList writeValueArgumentsList)
		{
			Always.RequiresAllNotNull(writeValueArgumentsList, nameof(writeValueArgumentsList));
			ComMethodProlog();
			var obs = this.WriteMultipleValues(writeValueArgumentsList.Cast<UAWriteValueArguments>().ToArray());
			return new ElasticVector(obs);
		}

		#endregion // _EasyUAClient Members

		// Runs before every delegated COM operation. When ComPumpMessages is set, it first calls
		// Globals.ComBackgroundMessageLoop. The flag is read afresh each time, so toggling it
		// affects the next call.
		private void ComMethodProlog()
		{
			if (InstanceParameters.ComPumpMessages)
				Globals.ComBackgroundMessageLoop();
		}

	    #region _EasyUAClient Members

	    // A plain pass-through to the base flag, without the prolog.
	    bool BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.QueueNotifications
	    {
		    get { return base.QueueNotifications; }
		    set { base.QueueNotifications = value; }
	    }

	    // Delegates directly to the base Reset, without the prolog, unlike the operation members.
	    void BriviNex.EasyOpc.UA.ComTypes._EasyUAClient.Reset()
		{
			base.Reset();
		}
		#endregion // _EasyUAClient Members
	}
}

using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.ServiceModel;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.AlarmsAndEvents.ComTypes;
using BriviNex.EasyOpc.AlarmsAndEvents.Extensions;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
	/// <summary>
	/// Contains event subscription parameters, such as the active flag, notification rate, filter, and selection of
	/// returned attributes.
	/// </summary>
	[ComVisible(true)]
	[Guid("0A7E4C59-37E4-477F-B977-775E362436F3")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof (_AESubscriptionParameters))]
	[CLSCompliant(true)]
	[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
	[Serializable]
	[KnownType(typeof(AESubscriptionFilter))]
	[KnownType(typeof(AEAttributeSetDictionary))]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Description("Contains event subscription parameters, such as the active flag, notification rate, filter, and " +
		"selection of returned attributes.")]
	[Designable]
	[Instances(typeof(AESubscriptionParameters))]
	[Instances("BriviNex.EasyOpcFactory.AlarmsAndEvents.AESubscriptionParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")] // version:replace,
	[TypeConverter(typeof(ExpandableObjectConverter))]
	// Default value of Active property is hard-coded in AESubscriptionParametersTests.
	// Default value of NotificationRate property is hard-coded in AESubscriptionParametersTests and in EasyAESubscription.
	// Default value of Filter property is hard-coded in AESubscriptionParametersTests.
	// Default value of ReturnedAttributesByCategory property is hard-coded in AESubscriptionParametersTests.
	public sealed partial class AESubscriptionParameters:
		Parameters, _AESubscriptionParameters
	{
		#region Constants

		/// <summary>
		/// Default value of the <see cref="Active"/> property.
		/// </summary>
		public const bool DefaultActive = true;

		/// <summary>
		/// Default value of the <see cref="NotificationRate"/> property.
		/// </summary>
		public const int DefaultNotificationRate = -1;

		#endregion

		#region Construction and Destruction

		#region Default Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="AESubscriptionParameters"/> class.
		/// </summary>
		public AESubscriptionParameters()
			: this(active: DefaultActive,
				notificationRate: DefaultNotificationRate,
				filter: DefaultFilter,
				returnedAttributesByCategory: new AEAttributeSetDictionary())
		{
			// Notes:
			// * Do not add code to the constructor; it's the easiest to add a parameter to the end of the list.
			//   This leads to placing all of the default values in the constructors below, but that's OK.
		}

		#endregion

		#region Copy Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="AESubscriptionParameters"/> class from another instance.
		/// </summary>
		/// <param name="subscriptionParameters">Instance of the <see cref="AESubscriptionParameters"/> class to
		/// create a copy of.</param>
		/// <exception cref="ArgumentNullException"><i>subscriptionParameters</i> is a <see langword="null" /> reference.
		/// </exception>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public AESubscriptionParameters([NotNull] AESubscriptionParameters subscriptionParameters)
			: this(subscriptionParameters.Active,
				subscriptionParameters.NotificationRate,
				subscriptionParameters.Filter,
				subscriptionParameters.ReturnedAttributesByCategory)
		{
			// The chained constructor reads the argument's properties before this check runs, so a
			// null argument fails there with a NullReferenceException rather than here.
			ContractUtils.RequiresNotNull(subscriptionParameters, "subscriptionParameters");
			// These preconditions are checked by Code Contracts only; the chained constructor
			// repeats the rate and null checks at run time.
			Contract.Requires(AEUtilities.IsValidNotificationRate(subscriptionParameters.NotificationRate));
			Contract.Requires(subscriptionParameters.Filter != null);
			Contract.Requires(subscriptionParameters.ReturnedAttributesByCategory != null);
		}

		#endregion

		#region Constructors that Initialize with all Data

		/// <summary>
		/// Initializes a new instance of the <see cref="AESubscriptionParameters"/> class.
		/// </summary>
		/// <param name="active">Denotes active or inactive subscription.</param>
		/// <param name="notificationRate">Notification rate of the event subscription.</param>
		/// <param name="filter">Filtering criteria for the event subscription.</param>
		/// <param name="returnedAttributesByCategory">Attributes to be returned with event notifications for each event
		/// category.</param>
		/// <exception cref="ArgumentOutOfRangeException">
		///   <para><i>notificationRate</i> is a negative number other than -1.</para>
		/// </exception>
		/// <exception cref="ArgumentNullException">
		///   <paramref name="filter"/> is a <see langword="null" /> reference, or
		///   <paramref name="returnedAttributesByCategory"/> is a <see langword="null" /> reference.</exception>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public AESubscriptionParameters(bool active, int notificationRate, [NotNull] AESubscriptionFilter filter,
			[NotNull] AEAttributeSetDictionary returnedAttributesByCategory)
		{
			// Validation comes before any assignment, so a rejected argument leaves no
			// half-initialized instance. Valid rates are zero or more, or exactly -1 (the
			// default); -2 is rejected.
			AEUtilities.ValidateNotificationRate(notificationRate, "notificationRate");
			ContractUtils.RequiresNotNull(filter, "filter");
			ContractUtils.RequiresNotNull(returnedAttributesByCategory, "returnedAttributesByCategory");
			Active = active;
			NotificationRate = notificationRate;
			// The filter and dictionary are stored by reference, not copied, so the copy
			// constructor and CopyTo leave both instances sharing them.
			Filter = filter;
			ReturnedAttributesByCategory = returnedAttributesByCategory;
		}

		#endregion


		#region Constructors without ReturnedAttributesByCategory

		/// <summary>
		/// Initializes a new instance of the <see cref="AESubscriptionParameters"/> class.
		/// </summary>
		/// <param name="active">Denotes active or inactive subscription.</param>
		/// <param name="notificationRate">Notification rate of the event subscription.</param>
		/// <param name="filter">Filtering criteria for the event subscription.</param>
		/// <exception cref="ArgumentOutOfRangeException">
		///   <para><i>notificationRate</i> is a negative number other than -1.</para>
		/// </exception>
		/// <exception cref="ArgumentNullException">
		///   <paramref name="filter"/> is a <see langword="null" /> reference.</exception>
		public AESubscriptionParameters(bool active, int notificationRate, [NotNull] AESubscriptionFilter filter)
			: this(active, notificationRate,
				filter,
				returnedAttributesByCategory: new AEAttributeSetDictionary())
		{
			// These checks run only after the chained constructor has already validated the same
			// arguments, so they never change the outcome.
			AEUtilities.ValidateNotificationRate(notificationRate, "notificationRate");
			ContractUtils.RequiresNotNull(filter, "filter");
			// Notes:
			// * A strange problem with NDepend: [NotNull] for the "filter" argument is not applied to the propagated
			//   "Filter" property.
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="AESubscriptionParameters"/> class.
		/// </summary>
		/// <param name="active">Denotes active or inactive subscription.</param>
		/// <param name="notificationRate">Notification rate of the event subscription.</param>
		/// <exception cref="ArgumentOutOfRangeException">
		///   <para><i>notificationRate</i> is a negative number other than -1.</para>
		/// </exception>
		public AESubscriptionParameters(bool active, int notificationRate)
			: this(active, notificationRate,
				filter: DefaultFilter,
				returnedAttributesByCategory: new AEAttributeSetDictionary())
		{
			// This repeats the check the chained constructor has already made.
			AEUtilities.ValidateNotificationRate(notificationRate, "notificationRate");
		}

		#endregion


		#region Constructors without Active

		/// <summary>
		/// Initializes a new instance of the <see cref="AESubscriptionParameters"/> class.
		/// </summary>
		/// <param name="notificationRate">Notification rate of the event subscription.</param>
		/// <param name="filter">Filtering criteria for the event subscription.</param>
		/// <param name="returnedAttributesByCategory">Attributes to be returned with event notifications for each event
		/// category.</param>
		/// <exception cref="ArgumentOutOfRangeException">
		///   <para><i>notificationRate</i> is a negative number other than -1.</para>
		/// </exception>
		/// <exception cref="ArgumentNullException">
		///   <paramref name="filter"/> is a <see langword="null" /> reference, or
		///   <paramref name="returnedAttributesByCategory"/> is a <see langword="null" /> reference.</exception>
		public AESubscriptionParameters(int notificationRate, [NotNull] AESubscriptionFilter filter,
			[NotNull] AEAttributeSetDictionary returnedAttributesByCategory)
			: this(active: DefaultActive,
				notificationRate: notificationRate,
				filter: filter,
				returnedAttributesByCategory: returnedAttributesByCategory)
		{
			// The chained constructor has already validated these arguments, so these checks add
			// nothing at run time.
			AEUtilities.ValidateNotificationRate(notificationRate, "notificationRate");
			ContractUtils.RequiresNotNull(filter, "filter");
			ContractUtils.RequiresNotNull(returnedAttributesByCategory, "returnedAttributesByCategory");
			// Notes:
			// * A strange problem with NDepend: [NotNull] for the "filter" argument is not applied to the propagated
			//   "Filter" property.
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="AESubscriptionParameters"/> class.
		/// </summary>
		/// <param name="notificationRate">Notification rate of the event subscription.</param>
		/// <param name="filter">Filtering criteria for the event subscription.</param>
		/// <exception cref="ArgumentOutOfRangeException">
		///   <para><i>notificationRate</i> is a negative number other than -1.</para>
		/// </exception>
		/// <exception cref="ArgumentNullException">
		///   <paramref name="filter"/> is a <see langword="null" /> reference.</exception>
		public AESubscriptionParameters(int notificationRate, [NotNull] AESubscriptionFilter filter)
			: this(active: DefaultActive,
				notificationRate: notificationRate,
				filter: filter,
				returnedAttributesByCategory: new AEAttributeSetDictionary())
		{
			// The chained constructor has already validated these arguments, so these checks add
			// nothing at run time.
			AEUtilities.ValidateNotificationRate(notificationRate, "notificationRate");
			ContractUtils.RequiresNotNull(filter, "filter");
			// Notes:
			// * A strange problem with NDepend: [NotNull] for the "filter" argument is not applied to the propagated
			//   "Filter" property.
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="AESubscriptionParameters"/> class.
		/// </summary>
		/// <param name="notificationRate">Notification rate of the event subscription.</param>
		/// <exception cref="ArgumentOutOfRangeException">
		///   <para><i>notificationRate</i> is a negative number other than -1.</para>
		/// </exception>
		public AESubscriptionParameters(int notificationRate)
			: this(active: DefaultActive,
				notificationRate: notificationRate,
				filter: DefaultFilter,
				returnedAttributesByCategory: new AEAttributeSetDictionary())
		{
			// This repeats the check the chained constructor has already made.
			AEUtilities.ValidateNotificationRate(notificationRate, "notificationRate");
		}

		#endregion

		#region Construction from serialized data

		/// <summary>
		/// Initializes a new instance of the <see cref="AESubscriptionParameters"/> class from serialized data.
		/// </summary>
		/// <param name="info"><see cref="SerializationInfo"/> object.</param>
		/// <param name="context"><see cref="StreamingContext"/> object.</param>
		/// <exception cref="ArgumentNullException">
		///   <paramref name="info"/> is a <see langword="null" /> reference.</exception>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		private AESubscriptionParameters([NotNull] SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// The base constructor has already received info, so this check runs after the base
			// class has used it.
			ContractUtils.RequiresNotNull(info, "info");
			Active = info.GetBoolean("Active");
			NotificationRate = info.GetInt32("NotificationRate");
			Filter = (AESubscriptionFilter)info.GetValue("Filter", typeof(AESubscriptionFilter));
			ReturnedAttributesByCategory = (AEAttributeSetDictionary)info.GetValue("ReturnedAttributesByCategory",
				typeof(AEAttributeSetDictionary));
		}

		#endregion

		#endregion

		#region Default Instance

		/// <summary>
		/// Returns the default value for <see cref="AESubscriptionParameters"/> class.
		/// </summary>
		[NotNull]
		public static AESubscriptionParameters Default
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<AESubscriptionParameters>();
				// Each read builds a new instance with its own empty dictionary, so callers may
				// change the result without affecting later reads.
				return new AESubscriptionParameters(
						active: DefaultActive,
						notificationRate: DefaultNotificationRate,
						filter: DefaultFilter,
						returnedAttributesByCategory: new AEAttributeSetDictionary());
			}
		}

		#endregion

		#region User-Defined Operators

		/// <summary>
		/// Indicates whether the values of two <see cref="AESubscriptionParameters"/> objects are the same.
		/// </summary>
		/// <param name="left">First <see cref="AESubscriptionParameters"/> instance to compare.</param>
		/// <param name="right">Second <see cref="AESubscriptionParameters"/> instance to compare.</param>
		public static bool operator ==([CanBeNull] AESubscriptionParameters left, [CanBeNull] AESubscriptionParameters right)
		{
			// This covers both-null and same-instance cases before any member access.
			if (ReferenceEquals(left, right))
				return true;

			// Comparing with null here uses this operator again, but ReferenceEquals has already
			// handled the both-null case, so the recursion ends at once.
			if ((null == left) || (null == right))
				return false;

			// Compare two non-null instances
			return left.Equals(right);
		}

		/// <summary>
		/// Indicates whether the values of two <see cref="AESubscriptionParameters"/> objects are not the same.
		/// </summary>
		/// <param name="left">First <see cref="AESubscriptionParameters"/> instance to compare.</param>
		/// <param name="right">Second <see cref="AESubscriptionParameters"/> instance to compare.</param>
		public static bool operator !=([CanBeNull] AESubscriptionParameters left, [CanBeNull] AESubscriptionParameters right)
		{
			// Defined in terms of == so the two operators can never disagree.
			return (!(left == right));
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets a value that denotes active or inactive subscription.
		/// </summary>
		[DataMember]
		[DefaultValue(DefaultActive)]
		[PropertyBehavior(defaultDisplayValue: true)]
		[Description("Denotes active or inactive subscription.")]
		public bool Active
		{
			get; set;
		}

		/// <summary>
		/// Gets or sets the notification rate for the event subscription.
		/// </summary>
		[DataMember]
		[DefaultValue(DefaultNotificationRate)]
		[Description("Notification rate of the event subscription.")]
		[Editor("BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
		[PropertyBehavior(defaultDisplayValue: true)]
		public int NotificationRate
		{
			get { return _notificationRate; }
			set { _notificationRate = value; }
		}

		// The setter stores any value; range checking happens only in the constructors.
		private int _notificationRate;

		/// <summary>
		/// Gets or sets the filter for the event subscription.
		/// </summary>
		/// <exception cref="ArgumentNullException">Value being set is a <see langword="null" /> reference.
		/// </exception>
		[DataMember]
		[Description("Filtering criteria for the event subscription.")]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior(defaultDisplayValue: true)]
		public AESubscriptionFilter Filter
		{
			get { return _filter; }
			// The setter rejects null, as documented, so the NotNull field annotation holds.
			set { ContractUtils.RequiresNotNull(value, "value"); _filter = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private AESubscriptionFilter _filter;

		/// <summary>
		/// Gets or sets attributes to be returned with event notifications for each event category.
		/// </summary>
		/// <remarks>
		/// By providing a <see cref="AEAttributeSet"/>, attributes besides the standard ones are also selected (an
		/// "additional" selection).
		/// <para>
		/// <i>Empty dictionary</i> is understood as to specify no attributes for a particular event category.
		/// </para>
		/// </remarks>
		/// <exception cref="ArgumentNullException">Value being set is a <see langword="null" /> reference.
		/// </exception>
		/// <seealso cref="AEEventDescription.SupportedAttributes"/>
		/// <seealso cref="AEEventDescription.MandatoryAttributes"/>
		[DataMember]
		[Description("Attributes to be returned with event notifications for each event category.")]
		[PropertyBehavior(defaultDisplayValue: true)]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
		[SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
		public AEAttributeSetDictionary ReturnedAttributesByCategory
		{
			get { return _returnedAttributesByCategory; }
			// The setter rejects null, because ShouldSerializeReturnedAttributesByCategory and
			// ReadXmlElement dereference this value.
			set { ContractUtils.RequiresNotNull(value, "value"); _returnedAttributesByCategory = value; }
		}

		[NotNull]
		private AEAttributeSetDictionary _returnedAttributesByCategory;

		#endregion

		#region Public Methods

		#region CopyTo

		/// <summary>
		/// Copies properties of this object to the given target object.
		/// </summary>
		/// <param name="target">Target object to copy the values to.</param>
		/// <exception cref="ArgumentNullException">
		///   <i>target</i> is a <see langword="null" /> reference.
		/// </exception>
		[Description("Copies properties of this object to the given target object.")]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public void CopyTo([NotNull] AESubscriptionParameters target)
		{
			ContractUtils.RequiresNotNull(target, "target");

			// Copies are shallow: after this, target and source share the same Filter and
			// dictionary objects, so changing one's dictionary changes the other's.
			target.Active = Active;
			target.NotificationRate = NotificationRate;
			target.Filter = Filter; // copies the reference to the same object
			target.ReturnedAttributesByCategory = ReturnedAttributesByCategory; // copies the reference to the same object
		}

		#endregion

		#region Equals

		/// <summary>
		/// Indicates whether this instance and a specified <see cref="AESubscriptionParameters"/> instance have the
		/// same value.
		/// </summary>
		/// <param name="other"><see cref="AESubscriptionParameters"/> instance
		/// to compare.</param>
		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public bool Equals([CanBeNull] AESubscriptionParameters other)
		{
			// See the full Equals pattern explanation in the documentation
			// Note that we don't need to compare by type; we know the object is of correct type.

			// other cannot be obviously equal
			if (null == other)
				return false;

			// Check properties that this class declares

			// Active
			if (other.Active != Active)
				return false;

			// NotificationRate
			if (other.NotificationRate != NotificationRate)
				return false;

			// Filter
			if (other.Filter != Filter)
				return false;

			// ReturnedAttributesByCategory
			if (other.ReturnedAttributesByCategory != ReturnedAttributesByCategory)
				return false;

			// Filter and ReturnedAttributesByCategory are compared with their own == operators,
			// which may be reference or value equality depending on those types.
			return true;
		}

		/// <summary>
		/// Indicates whether this instance and a specified object are equal.
		/// </summary>
		/// <param name="obj">Another object to compare to.</param>
		public override bool Equals(object obj)
		{
			// See the full Equals pattern explanation in the documentation

			if (obj == null || GetType() != obj.GetType())
				return false;

			// The exact type check above makes this cast safe and keeps Equals symmetric.
			var other = (AESubscriptionParameters)obj;
			return Equals(other);
		}

		#endregion

		#region GetHashCode

		/// <summary>
		/// Returns the hash code for this instance.
		/// </summary>
		public override int GetHashCode()
		{
			// See the full Equals/GetHashCode pattern explanation in the documentation
			return Active.GetHashCode() ^
				NotificationRate.GetHashCode() ^
				Filter.GetHashCode() ^
				ReturnedAttributesByCategory.GetHashCode() ^
				0;
		}

		#endregion

		#region GetObjectData

		/// <summary>
		/// Returns the data needed to serialize the object.
		/// </summary>
		/// <param name="info"><see cref="SerializationInfo"/> object.</param>
		/// <param name="context"><see cref="StreamingContext"/> object.</param>
		/// <exception cref="ArgumentNullException">
		///   <paramref name="info"/> is a <see langword="null" /> reference.</exception>
		[SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
		[SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
		[SecurityCritical]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
		{
			// The base class writes its data first, and this class adds its four entries under the
			// property names.
			NoContract.RequiresNotNull(info, "info");
			base.GetObjectData(info, context);
			// These key names must match what the deserialization constructor reads back, or
			// round-tripping loses values.
			info.AddValue("Active", Active);
			info.AddValue("NotificationRate", NotificationRate);
			info.AddValue("Filter", Filter);
			info.AddValue("ReturnedAttributesByCategory", ReturnedAttributesByCategory);
		}

		#endregion

		#endregion

		#region _Parameters Members

		void _AESubscriptionParameters.CopyTo(object target)
		{
			// A target of another type throws InvalidCastException; a null target reaches CopyTo
			// and fails its null check.
			CopyTo((AESubscriptionParameters)target);
		}

		/// <summary>
		/// Returns the string displayed for the object.
		/// </summary>
		/// <returns>The string to display for the object.</returns>
		/// <remarks>
		///	Although COM objects do support <see cref="ToString"/> method, the VBScript debugger does not support calling
		///	it when they are being debugged, therefore we need this property as a workaround.
		/// </remarks>
		string _AESubscriptionParameters.DisplayString
		{
			get
			{
				return ToString();
			}
		}

		/// <summary>
		/// Standard name; not supported for this object.
		/// </summary>
		string _AESubscriptionParameters.StandardName
		{
			// The getter always returns an empty string, whatever was last set through the setter.
			get { ContractUtils.EnsuresNotNullResult<string>(); return ""; }
			// The value is forwarded to the base interface implementation, while this interface's
			// getter does not read it back.
			set { ((_Parameters)this).StandardName = value; }
		}

		#endregion

		#region ICloneable Members

		/// <summary>
		/// Creates a copy of this instance.
		/// </summary>
		/// <returns>The object that is a copy of the current instance.</returns>
		/// <remarks>Defines the way that an instance of an object can be copied.</remarks>
		public override object Clone()
		{
			// Despite the name, the clone is shallow: the new instance shares Filter and the
			// attribute dictionary with this one.
			return DeepClone();
		}

		#endregion

		#region Non-Public Methods

		/// <summary>
		/// Reads the specified XML element into the object (except those elements that are handled in the base class).
		/// </summary>
		/// <param name="reader"><see cref="XmlReader"/> to read the value from.</param>
		/// <exception cref="ArgumentNullException">
		///   <i>reader</i> is a <see langword="null" /> reference.
		/// </exception>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		protected override void ReadXmlElement(XmlReader reader)
		{
			NoContract.RequiresNotNull(reader, "reader");

			// The base class reads its elements first, so the element order here must match
			// WriteXmlElement.
			base.ReadXmlElement(reader);

			// Active
			Active = reader.ReadElementContentAsBooleanWithDefault("Active", XmlNs, DefaultActive);

			// NotificationRate
			NotificationRate = reader.ReadElementContentAsIntWithDefault("NotificationRate", XmlNs, DefaultNotificationRate);

			// Filter
			Filter = reader.DeserializeWithDefault("Filter", XmlNs, DefaultFilter);

			// ReturnedAttributesByCategory
			ReturnedAttributesByCategory.Clear();
			// A missing element leaves the dictionary empty, matching WriteXmlElement, which omits
			// an empty dictionary. The Clear above empties the current instance first, so a
			// dictionary it shares with another instance is emptied too.
			if (reader.IsStartElement("ReturnedAttributesByCategory", XmlNs))
			{
				// This replaces the cleared dictionary with a newly deserialized one rather than
				// filling the existing one.
				ReturnedAttributesByCategory = reader.DeserializeNotNull<AEAttributeSetDictionary>("ReturnedAttributesByCategory", XmlNs);
			}
		}

		/// <summary>
		/// Writes the XML elements associated with the object (except those elements that are handled in the base class).
		/// </summary>
		/// <param name="writer"><see cref="XmlWriter"/> to write the value to.</param>
		/// <exception cref="ArgumentNullException">
		///   <i>writer</i> is a <see langword="null" /> reference.
		/// </exception>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		protected override void WriteXmlElement(XmlWriter writer)
		{
			NoContract.RequiresNotNull(writer, "writer");

			// Elements are written with default-suppression, so a value equal to its default is
			// omitted, and ReadXmlElement restores the default when the element is absent.
			base.WriteXmlElement(writer);

			// Active
			writer.WriteElementStringAsBooleanWithDefault("Active", XmlNs, Active, DefaultActive);

			// NotificationRate
			writer.WriteElementStringAsIntWithDefault("NotificationRate", XmlNs, NotificationRate,
				DefaultNotificationRate);

			// Filter
			writer.SerializeWithDefault("Filter", XmlNs, Filter, DefaultFilter);

			// ReturnedAttributesByCategory
			if (ShouldSerializeReturnedAttributesByCategory())
				writer.Serialize("ReturnedAttributesByCategory", XmlNs, ReturnedAttributesByCategory);
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Gets the XML namespace that is used for serialization of this object.
		/// </summary>
		[NotNull]
		private string XmlNs
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<string>();
				// The namespace is inherited from the base class, so the base and derived elements
				// share one namespace.
				return BaseXmlNs;
			}
		}

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		[NotNull]
		[Description("Creates a new object that is a copy of the current instance.")]
		private AESubscriptionParameters DeepClone()
		{
			ContractUtils.EnsuresNotNullResult<AESubscriptionParameters>();

			// The default constructor's dictionary and filter are overwritten by CopyTo, so they
			// are discarded right away.
			var result = new AESubscriptionParameters();
			CopyTo(result);
			return result;
		}

		/// <summary>
		/// Resets the properties of the object to their default values.
		/// </summary>
		private void ResetFilter()
		{
			Filter = DefaultFilter;
		}

		/// <summary>
		/// Tests whether the property should be serialized.
		/// </summary>
		private bool ShouldSerializeFilter()
		{
			// Compared with != on the filter type; the result depends on how that type defines
			// equality.
			return (Filter != DefaultFilter);
		}

		/// <summary>
		/// Resets the properties of the object to their default values.
		/// </summary>
		private void ResetReturnedAttributesByCategory()
		{
			// Clears the existing dictionary in place, which also empties it for any instance
			// sharing it after CopyTo.
			ReturnedAttributesByCategory.Clear();
		}

		/// <summary>
		/// Tests whether the property should be serialized.
		/// </summary>
		private bool ShouldSerializeReturnedAttributesByCategory()
		{
			// An empty dictionary is the default state, so only a non-empty one is written.
			return (ReturnedAttributesByCategory.Count > 0);
		}

		#endregion

		Type _AESubscriptionParameters.GetType()
		{
			// Calls the base GetType explicitly so the COM interface method named GetType does not
			// recurse into itself.
			return base.GetType();
		}
	}
}

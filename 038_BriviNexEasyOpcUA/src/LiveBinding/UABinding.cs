using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.LiveBinding;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.LiveMapping;

namespace BriviNex.EasyOpc.UA.LiveBinding
{
	/// <summary>
	/// Live data binding to OPC-UA.
	/// </summary>
	[CLSCompliant(true)]
	[ComVisible(false)]
	[Obsolete("This class is only made available to assist in migrating older code.")]
	[SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
	[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
	[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
	[TypeConverter(typeof(UADataBindingTypeConverter))]
	public class UABinding: MappingBinding
	{
		#region Public constants

		/// <summary>
		/// Default value for property <see cref="EndpointDescriptor"/>, as string.
		/// </summary>
		public const string DefaultAsString = "";

		#endregion

		#region Private static fields

		/// <summary>
		/// One static instance is shared by every binding and serves as the reference value for
		/// deciding serialization.
		/// </summary>
		[NotNull]
		private static readonly UAEndpointDescriptor DefaultEndpointDescriptor = new UAEndpointDescriptor();

		#endregion

		#region Private fields

		/// <summary>
		/// The field is hidden from the debugger's variable view.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private UAEndpointDescriptor _endpointDescriptor;

		#endregion

		#region Protected constructors

		/// <summary>
		/// Creates a new <see cref="UABinding"/>
		/// by copying another instance of a <see cref="UABinding"/>.
		/// </summary>
		/// <param name="binding">
		/// The <see cref="UABinding"/> instance to copy.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="binding"/> is <see langword="null"/>.
		/// </exception>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		protected UABinding([NotNull] UABinding binding)
			: base(binding)
		{
			// The base constructor has already run with the argument before this check.
			ContractUtils.RequiresNotNull(binding, "binding");
		}

		/// <summary>
		/// Creates a new <see cref="UABinding"/>
		/// and associates it with a container.
		/// </summary>
		/// <param name="container">
		/// The <see cref="IContainer"/> to which this instance should be added.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="container"/> is <see langword="null"/>.
		/// </exception>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		protected UABinding([NotNull] IContainer container)
			: base(container)
		{
			// The base constructor has already received the container before this check runs.
			ContractUtils.RequiresNotNull(container, "container");
		}

		#region Initialization constructor

		/// <summary>
		/// Creates a new <see cref="UABinding"/>
		/// and initializes some of its properties.
		/// </summary>
		/// <param name="endpointDescriptor">
		/// The <see cref="UAEndpointDescriptor"/> to be set to the <see cref="EndpointDescriptor" /> property.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <para><paramref name="endpointDescriptor"/> is <see langword="null"/>.</para>
		/// </exception>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		protected UABinding([NotNull] UAEndpointDescriptor endpointDescriptor)
		{
			// A null descriptor is rejected at construction time.
			ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
		}

		#endregion

		#endregion

		#region "operator ==" and "operator !="

		/// <summary>
		/// Determines whether the specified instances are equal or both <see langword="null"/>.
		/// </summary>
		public static bool operator ==([CanBeNull] UABinding left, [CanBeNull] UABinding right)
		{
			// object.Equals returns true when both are null and false when exactly one is null.
			// Otherwise it defers to the instances' Equals(object), so this operator never
			// compares by reference alone.
			return object.Equals(left, right);
		}

		/// <summary>
		/// Determines whether the specified instances are not equal or exactly one of them is <see langword="null"/>.
		/// </summary>
		public static bool operator !=([CanBeNull] UABinding left,
			[CanBeNull] UABinding right)
		{
			// This operator must stay the exact negation of operator == so that the two never
			// disagree.
			return !object.Equals(left, right);
		}

		#endregion

		#region Contracts

		/// <summary>
		/// Object invariant for the class.
		/// </summary>
		/// <remarks>
		/// This method uses <see cref="Contract.Invariant(bool)"/> to specify object invariants.
		/// </remarks>
		[ContractInvariantMethod]
		[UsedImplicitly]
		private static void ClassInvariant()
		{
			// The shared default descriptor is created once for the class and must never be null,
			// because ShouldSerializeEndpointDescriptor compares against it.
			Contract.Invariant(DefaultEndpointDescriptor != null);
		}

		#endregion

		#region Public properties

		/// <summary>
		/// Determines the group this binding is in.
		/// </summary>
		[CanBeNull]
		[Category("Binding")]
		[DefaultValue(null)]
		[Description("The binding group. Determines behavior common for all bindings in the group. " +
			"A default binding group is used if none specified.")]
		[PropertyBehavior(true)]
		public new UABindingGroup BindingGroup
		{
			// The hard cast throws InvalidCastException if the base stores a group that is not a
			// UABindingGroup. A null group passes through unchanged.
			get { return (UABindingGroup) base.BindingGroup; }
			set { base.BindingGroup = value; }
		}

		/// <summary>
		/// Gets the current <see cref="UAClientMapper"/>.
		/// </summary>
		[CanBeNull]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new UAClientMapper CurrentMapper
		{
			// A null mapper passes through the cast. Any other mapper type throws
			// InvalidCastException.
			get { return (UAClientMapper) base.CurrentMapper; }
		}

		/// <summary>
		/// Gets the current <see cref="UAMapping"/>.
		/// </summary>
		[CanBeNull]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new UAMapping CurrentMapping
		{
			// A null mapping passes through the cast. Any other mapping type throws
			// InvalidCastException.
			get { return (UAMapping) base.CurrentMapping; }
		}

		/// <summary>
		/// Determines the <see cref="UAEndpointDescriptor"/>.
		/// </summary>
		/// <remarks>
		/// <para>
		/// This descriptor contains all the information (current and default) about how to connect
		/// to an OPC server.
		/// </para>
		/// </remarks>
		[Category("Source")]
		[DefaultValue(typeof(UAEndpointDescriptor), DefaultAsString)]
		[Description(
			"Contains information necessary to identify and connect to an OPC server, such as the server's ProgID.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[InvalidValue(null, typeof (ArgumentNullException))]
		[NotNull]
		[PropertyBehavior(true)]
		[RefreshProperties(RefreshProperties.All)]
		[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID")]
		[SuppressMessage("BriviNex.VSI", "CX5204:DefaultValuePrecludesMethods")]
		public UAEndpointDescriptor EndpointDescriptor
		{
			get
			{
				// The contract promises callers a non-null result.
				ContractUtils.EnsuresNotNullResult<UAEndpointDescriptor>();
				return default(UAEndpointDescriptor);
			}
			// Assigning null is rejected, which matches the InvalidValue attribute on the
			// property.
			[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
			set { ContractUtils.RequiresNotNull(value, "value"); }
		}

		#endregion

		#region Construction

		/// <summary>
		/// Initializes the object after its creation.
		/// </summary>
		protected override void Construct()
		{
			// Inherited
			base.Construct();
			// All properties that need to be initialized to non-default values
			ResetEndpointDescriptor();
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Determines whether the specified <see cref="UABinding"/>
		/// is equal to the current instance.
		/// </summary>
		/// <param name="other">
		/// The <see cref="UABinding"/> instance to compare
		/// with the current instance.
		/// </param>
		/// <returns>
		/// <see langword="true"/>
		/// if the specified instance is equal to the current instance;
		/// otherwise, <see langword="false"/>.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="other"/> is <see langword="null"/>.
		/// </exception>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected bool Equals([NotNull] UABinding other)
		{
			ContractUtils.RequiresNotNull(other, "other");
			// Two bindings are equal only when the base state and the endpoint descriptors are
			// both equal.
			return
				base.Equals(other) &&
				Equals(_endpointDescriptor, other._endpointDescriptor);
		}

		/// <summary>
		/// Determines whether the specified <see cref="Object"/>
		/// is equal to the current instance.
		/// </summary>
		/// <param name="obj">
		/// The <see cref="Object"/> to compare with the current instance.
		/// </param>
		/// <returns>
		/// <see langword="true"/>
		/// if the specified object reference is equal to the current instance;
		/// otherwise, <see langword="false"/>.
		/// </returns>
		protected override bool Equals2(object obj)
		{
			// A null argument is never equal to an instance.
			if (obj == null) return false;
			if (ReferenceEquals(this, obj)) return true;
			// An exact type match is required, so an instance of a derived type never equals a
			// plain UABinding. Comparing two instances in either order then gives the same result.
			if (obj.GetType() != GetType()) return false;
			return Equals((UABinding) obj);
		}

		/// <summary>
		/// Returns a hash code for the current instance.
		/// </summary>
		protected override int GetHashCode2()
		{
			// Combines the base hash with the descriptor's hash by multiplying by the odd constant
			// 397 and XOR-ing. The product wraps silently in the default unchecked context. For
			// example, a base hash of 1 and a descriptor hash of 5 give (1*397)^5 = 392. This hash
			// must stay consistent with Equals, which compares the same two parts.
			return base.GetHashCode2()*397 ^ _endpointDescriptor.GetHashCode();
		}

		#endregion

		#region Protected methods

		/// <summary>
		/// Resets the value of the <see cref="EndpointDescriptor"/> property to its default value.
		/// </summary>
		protected void ResetEndpointDescriptor()
		{
			// Callers, including Construct, rely on the descriptor field being non-null once this
			// method returns.
			Contract.Ensures(_endpointDescriptor != null);
		}


		/// <summary>
		/// Returns whether the <see cref="EndpointDescriptor"/> property should be serialized.
		/// </summary>
		/// <returns>
		/// <see langword="true"/> if the property value should be serialized;
		/// otherwise, <see langword="false"/>.
		/// </returns>
		protected bool ShouldSerializeEndpointDescriptor()
		{
			// Serialization is skipped only when the value compares equal to the single shared
			// default instance. The designer finds this method by its ShouldSerialize naming
			// pattern.
			return EndpointDescriptor != DefaultEndpointDescriptor;
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Object invariant for the instance.
		/// </summary>
		[ContractInvariantMethod]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
			// Equals and GetHashCode2 dereference this field without a null check, so it must
			// never be null.
			Contract.Invariant(_endpointDescriptor != null);
		}

		private void EndpointDescriptorOnPropertyChanged(
			[NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
		{
			// Both event arguments must be non-null.
			ContractUtils.RequiresNotNull(sender, "sender");
			ContractUtils.RequiresNotNull(propertyChangedEventArgs, "propertyChangedEventArgs");
		}

		#endregion
	}
}

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.DataAccess.Engine.ComTypes;

#pragma warning disable 1591 // Ignore "Missing XML comment for publicly visible type or member"


namespace BriviNex.EasyOpc.DataAccess.Engine
{
	/// <summary>
	/// Client Data Access mode: Specifies allowed and desired methods of accessing the data in the OPC server.
	/// </summary>
	/// <seealso cref="DAReadWriteMethod"/>
	[Serializable]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(_DAClientMode))]
	[Guid("093526CF-696F-4986-A4F4-44ED5060AE6B")]
	[ComVisible(true)]
	[CLSCompliant(true)]
	[Description("Specifies allowed and desired methods of accessing the data in the OPC server.")]
	[Designable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib" +
		", Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Instances(typeof(DAClientMode))]
	[Instances("BriviNex.EasyOpcFactory.DataAccess.Engine." +
		"DAClientModeInstances, BriviNex.EasyOpcFactory, Version=" +
		"5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[KnownType(typeof(DAReadWriteMethod))]
	[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
	public class DAClientMode : Parameters, _DAClientMode, INotifyPropertyChanged
	{
		/// <summary>
		/// The default value of <see cref="AllowAsynchronousMethod"/>.
		/// </summary>
		/// <seealso cref="AllowAsynchronousMethod"/>
		public const bool DefaultAllowAsynchronousMethod = true;

		/// <summary>
		/// The default value of <see cref="AllowSynchronousMethod"/>.
		/// </summary>
		/// <seealso cref="AllowSynchronousMethod"/>
		public const bool DefaultAllowSynchronousMethod = true;

		/// <summary>
		/// The default value of <see cref="DesiredMethod"/>.
		/// </summary>
		/// <seealso cref="DesiredMethod"/>
		public const DAReadWriteMethod DefaultDesiredMethod = DAReadWriteMethod.Asynchronous;

		/// <summary>
		/// The fields start from the same constants that the DefaultValue attributes and the XML
		/// default handling use. Changing a Default constant therefore changes all of them
		/// together.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		bool _allowAsynchronousMethod = DefaultAllowAsynchronousMethod;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		bool _allowSynchronousMethod = DefaultAllowSynchronousMethod;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		DAReadWriteMethod _desiredMethod = DefaultDesiredMethod;

		/// <summary>
		/// Constructor.
		/// </summary>
		[SecuritySafeCritical]
		[SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public DAClientMode()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="clientMode">The source of the original values to initialize this instance with.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public DAClientMode([NotNull] DAClientMode clientMode)
			: this()
		{
			// this() has already run the field initializers, so every field starts at its default
			// before being overwritten from the source. No handler can be attached yet, so the
			// setters raise no events here.
			ContractUtils.RequiresNotNull(clientMode, nameof(clientMode));

			// All three properties are value types, so after this the new instance shares no state
			// with the source.
			DesiredMethod = clientMode.DesiredMethod;
			AllowSynchronousMethod = clientMode.AllowSynchronousMethod;
			AllowAsynchronousMethod = clientMode.AllowAsynchronousMethod;
		}

		/// <summary>
		/// Protected constructor, used for deserialization.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		protected DAClientMode([NotNull] SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			ContractUtils.RequiresNotNull(info, nameof(info));

			// GetValue throws when the entry is missing, so the fallback to DefaultDesiredMethod
			// only covers an entry stored as null. The entry names here must match those written
			// in GetObjectData.
			DesiredMethod = (DAReadWriteMethod)(info.GetValue("DesiredMethod", typeof(DAReadWriteMethod)) ??
			                                    DefaultDesiredMethod);
			// GetBoolean throws SerializationException if the stream has no such entry, so these
			// two names are required in every stream.
			AllowSynchronousMethod = info.GetBoolean("AllowSynchronousMethod");
			AllowAsynchronousMethod = info.GetBoolean("AllowAsynchronousMethod");
		}

		/// <summary>
		/// Default (preset) client mode.
		/// </summary>
		/// <value>The value of this property is an instance of the <see cref="DAClientMode"/> object prepared using the default constructor.</value>
		/// <seealso cref="BriviNex.EasyOpc.DataAccess.EasyDAClient.DefaultClientMode">EasyDAClient.DefaultClientMode</seealso>
		[NotNull]
		public static DAClientMode Default
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<DAClientMode>();

				// A fresh instance is built on every call, so a caller may modify the result
				// without affecting later callers.
				return new DAClientMode();
			}
		}

		/// <summary>
		/// Indicates whether the values of two specified <see cref="DAClientMode"/> objects are equal.
		/// </summary>		
		/// <param name="clientMode1">A <see cref="DAClientMode"/> object, or null.</param>
		/// <param name="clientMode2">A <see cref="DAClientMode"/> object, or null.</param>
		/// <returns>True if the values of the two parameters are equal; otherwise, false.</returns>
		public static bool operator ==([CanBeNull] DAClientMode clientMode1, [CanBeNull] DAClientMode clientMode2)
		{
			// ReferenceEquals is used instead of == so that this operator does not call itself.
			// Two nulls compare equal.
			if (ReferenceEquals(clientMode1, clientMode2))
			{
				return true;
			}
			// Exactly one side is null here, because the case of both being null returned above.
			if (ReferenceEquals(clientMode1, null) || ReferenceEquals(clientMode2, null))
			{
				return false;
			}
			return clientMode1.Equals(clientMode2);
		}

		/// <summary>
		/// Indicates whether the values of two specified <see cref="DAClientMode"/> objects are not equal.
		/// </summary>		
		/// <param name="clientMode1">A <see cref="DAClientMode"/> object, or null.</param>
		/// <param name="clientMode2">A <see cref="DAClientMode"/> object, or null.</param>
		/// <returns>True if the values of the two parameters are not equal; otherwise, false.</returns>
		public static bool operator !=([CanBeNull] DAClientMode clientMode1, [CanBeNull] DAClientMode clientMode2)
		{
			// This is defined through == so the two operators can never disagree.
			return !(clientMode1 == clientMode2);
		}

		/// <summary>
		/// When True, asynchronous OPC reads and writes will be allowed.
		/// </summary>
		/// <value>
		/// True if the OPC calls can be asynchronous;
		/// False if only synchronous calls will be performed.
		/// </value>
		/// <seealso cref="DefaultAllowAsynchronousMethod"/>
		[DataMember]
		[DefaultValue(DefaultAllowAsynchronousMethod)]
		[DisplayName("Allow Asynchronous Method")]
		[Description("When True, asynchronous OPC reads and writes will be allowed.")]
		[PropertyBehavior(true)]
		[ValidValue(DefaultAllowAsynchronousMethod)]
		[ValidValue(!DefaultAllowAsynchronousMethod)]
		public bool AllowAsynchronousMethod
		{
			get
			{
				return _allowAsynchronousMethod;
			}
			set
			{
				// When the value is unchanged, the setter returns without raising PropertyChanged.
				// This keeps two-way bindings from looping.
				if (value == _allowAsynchronousMethod)
					return;

				_allowAsynchronousMethod = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// When True, synchronous OPC reads and writes will be allowed.
		/// </summary>
		/// <value>
		/// True if the OPC calls can be synchronous;
		/// False if only asynchronous calls will be performed.
		/// </value>
		/// <seealso cref="DefaultAllowSynchronousMethod"/>
		[DataMember]
		[DefaultValue(DefaultAllowSynchronousMethod)]
		[DisplayName("Allow Synchronous Method")]
		[Description("When True, synchronous OPC reads and writes will be allowed.")]
		[PropertyBehavior(true)]
		[ValidValue(DefaultAllowSynchronousMethod)]
		[ValidValue(!DefaultAllowSynchronousMethod)]
		public bool AllowSynchronousMethod
		{
			get
			{
				return _allowSynchronousMethod;
			}
			set
			{
				if (value == _allowSynchronousMethod)
					return;

				_allowSynchronousMethod = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Determines whether synchronous or asynchronous OPC reads and writes will be preferred.
		/// </summary>
		/// <value><see cref="DAReadWriteMethod"/> enumeration</value>
		/// <seealso cref="DefaultDesiredMethod"/>
		/// <seealso cref="DAReadWriteMethod"/>
		[DataMember]
		[DefaultValue(DefaultDesiredMethod)]
		[DisplayName("Desired Method")]
		[Description("Determines whether synchronous or asynchronous OPC reads and writes will be preferred.")]
		[PropertyBehavior(true)]
		[ValidValue(DAReadWriteMethod.Asynchronous)]
		[ValidValue(DAReadWriteMethod.Synchronous)]
		public DAReadWriteMethod DesiredMethod
		{
			get
			{
				return _desiredMethod;
			}
			// The three properties are set independently of one another, and no combination of
			// DesiredMethod and the two Allow flags is rejected here.
			set
			{
				if (value == _desiredMethod)
					return;

				_desiredMethod = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Copies the values of this parameters object to another.
		/// </summary>
		/// <param name="target">The parameters object to copy the values to.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public void CopyTo([NotNull] DAClientMode target)
		{
			ContractUtils.RequiresNotNull(target, nameof(target));

			// Each assignment raises PropertyChanged on the target only when the value actually
			// differs.
			target.DesiredMethod = DesiredMethod;
			target.AllowSynchronousMethod = AllowSynchronousMethod;
			target.AllowAsynchronousMethod = AllowAsynchronousMethod;
		}

		#region 'INotifyPropertyChanged' Members

		/// <summary>
		/// Occurs when a property value changes.
		/// </summary>
		[field: NonSerialized]
		// ReSharper disable once EventNeverSubscribedTo.Global
		[Description("Occurs when a property value changes.")]
		public event PropertyChangedEventHandler PropertyChanged;

		#endregion

		#region Object Overrides

		/// <summary>
		/// Indicates whether a specified object has the same value as this one.
		/// </summary>
		/// <param name="obj">The object to compare with this instance.</param>
		/// <returns>True if <i>obj</i> has the same value as this instance; otherwise, false.</returns>
		public override bool Equals(object obj)
		{
			// The exact type check means a derived instance never equals a plain DAClientMode,
			// which keeps Equals symmetric between the two.
			if ((obj == null) || (GetType() != obj.GetType()))
			{
				return false;
			}
			return Equals((DAClientMode)obj);
		}

		/// <summary>
		/// Returns the hash code for this instance.
		/// </summary>
		/// <returns>32-bit signed integer hash code.</returns>
		public override int GetHashCode()
		{
			return AllowAsynchronousMethod.GetHashCode() ^
				AllowAsynchronousMethod.GetHashCode() ^
				DesiredMethod.GetHashCode() ^
				0;
		}

		/// <summary>
		/// Returns a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>A new object that is a copy of this instance.</returns>
		public override object Clone()
		{
			// Clone goes through the copy constructor, which copies DesiredMethod,
			// AllowSynchronousMethod and AllowAsynchronousMethod.
			return DeepClone();
		}

		/// <summary>
		/// Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo"/> with the data needed to serialize the target object.
		/// </summary>
		/// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> to populate with data.</param>
		/// <param name="context">The destination (see <see cref="T:System.Runtime.Serialization.StreamingContext"/>) for this serialization.</param>
		/// <exception cref="T:System.Security.SecurityException">The caller does not have the required permission.</exception>
		[SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
		[SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
		[SecurityCritical]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
		{
			NoContract.RequiresNotNull(info, nameof(info));

			// The base data is added first. The three names below are the keys the deserialization
			// constructor reads back.
			base.GetObjectData(info, context);
			info.AddValue("DesiredMethod", DesiredMethod);
			info.AddValue("AllowSynchronousMethod", AllowSynchronousMethod);
			info.AddValue("AllowAsynchronousMethod", AllowAsynchronousMethod);
		}

		#endregion

		#region _DAClientMode Members

		/// <summary>
		/// COM clients get the same text as ToString.
		/// </summary>
		string _DAClientMode.DisplayString
		{
			get
			{
				return ToString();
			}
		}

		string _DAClientMode.StandardName
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<String>();

				// This goes through the _Parameters interface so that the base class's
				// StandardName is used for both get and set.
				return ((_Parameters)this).StandardName;
			}
			set
			{
				((_Parameters)this).StandardName = value;
			}
		}

		/// <summary>
		/// This exposes the runtime type to COM clients, which cannot call Object.GetType directly.
		/// </summary>
		Type _DAClientMode.GetType()
		{
			return GetType();
		}

		#endregion

		#region Protected Methods

		/// <summary>
		/// Indicates whether this object is equal to a <see cref="DAClientMode"/> object.
		/// </summary>
		/// <param name="clientMode">An <see cref="DAClientMode"/> object to compare with this object.</param>
		/// <returns>True if the parameter and this object are equal; otherwise, false.</returns>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
		protected bool Equals([NotNull] DAClientMode clientMode)
		{
			ContractUtils.RequiresNotNull(clientMode, nameof(clientMode));

			// Only these three properties are compared. Two instances with equal values are equal
			// regardless of identity.
			var result =
				DesiredMethod == clientMode.DesiredMethod &&
				AllowSynchronousMethod == clientMode.AllowSynchronousMethod &&
				AllowAsynchronousMethod == clientMode.AllowAsynchronousMethod;
			return result;
		}

		/// <summary>
		/// Raises the 'PropertyChanged' event.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
		protected virtual void OnPropertyChanged(
			[CallerMemberName] [CanBeNull] string propertyName = null)
		{
			// The delegate is copied to a local so that a handler removed on another thread
			// between the check and the call cannot cause a null invocation.
			var propertyChanged = PropertyChanged;

			propertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
		/// Loads with the element content stored in an <see cref="XmlReader"/>.
		/// </summary>
		/// <param name="reader">Source <see cref="XmlReader"/>.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected override void ReadXmlElement(XmlReader reader)
		{
			NoContract.RequiresNotNull(reader, nameof(reader));

			base.ReadXmlElement(reader);
			var ns = XmlNs;
			// The elements are read in a fixed sequence: the base content first, then these three
			// in the same order that WriteXmlElement writes them. Reordering one side alone breaks
			// round-tripping.
			AllowSynchronousMethod = reader.ReadElementContentAsBooleanWithDefault(
				"AllowSynchronousMethod", ns, DefaultAllowSynchronousMethod);
			AllowAsynchronousMethod = reader.ReadElementContentAsBooleanWithDefault(
				"AllowAsynchronousMethod", ns, DefaultAllowAsynchronousMethod);
			DesiredMethod = reader.ReadElementContentAsEnumWithDefault<DAReadWriteMethod>(
				"DesiredMethod", ns, DefaultDesiredMethod);
		}

		/// <summary>
		/// Writes the element content into an <see cref="XmlWriter"/>.
		/// </summary>
		/// <param name="writer">Target <see cref="XmlWriter"/>.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected override void WriteXmlElement(XmlWriter writer)
		{
			NoContract.RequiresNotNull(writer, nameof(writer));

			base.WriteXmlElement(writer);

			var ns = XmlNs;
			// Keep this order (base, AllowSynchronousMethod, AllowAsynchronousMethod,
			// DesiredMethod) in step with ReadXmlElement.
			writer.WriteElementStringAsBooleanWithDefault("AllowSynchronousMethod", ns,
				AllowSynchronousMethod, DefaultAllowSynchronousMethod);
			writer.WriteElementStringAsBooleanWithDefault("AllowAsynchronousMethod", ns,
				AllowAsynchronousMethod, DefaultAllowAsynchronousMethod);
			writer.WriteElementStringAsEnumWithDefault("DesiredMethod", ns,
				DesiredMethod, DefaultDesiredMethod);
		}

		#endregion

		#region Private Properties

		[NotNull]
		private string XmlNs
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<string>();

				// The same namespace is used for both reading and writing, so the two sides always
				// agree.
				return XmlEncodings.XmlSchemaNs;
			}
		}

		#endregion

		#region Private Methods

		[NotNull]
		private DAClientMode DeepClone()
		{
			ContractUtils.EnsuresNotNullResult<DAClientMode>();
			return new DAClientMode(this);
		}

		#endregion

		#region ObjectInvariant

		[ContractInvariantMethod]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
		}

		#endregion
	}
}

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

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Net;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Security.ComTypes;
using BriviNex.BaseLib.Testing;

#region Code Analysis Suppressions
#endregion
namespace BriviNex.BaseLib.Security
{
	#region Classes

	/// <summary>
	/// Security settings based on a network credential information.
	/// </summary>
	/// <seealso cref="BriviNex.BaseLib.Security"/>
	#region CodeContracts
	#endregion
	[Serializable]
	#region Force FxCop
	#endregion
	#region Code Analysis Attributes
	#endregion
	[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
	#region CLSCompliant Attribute
	#endregion
	[CLSCompliant(true)]
	#region Component Designer Attributes
	#endregion
	[Designable]
	[TypeConverter(typeof(Implementation.NetworkSecurityConverter))]
	#region ComVisible Attributes
	#endregion
	[ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(_NetworkSecurity)), ComVisible(true)]
	[Guid("BEF2D6B7-4073-4590-AAAB-1072FAC8B015")]
	#region Extra Attributes
	#endregion
	[Description("Security settings based on a network credential information.")]
	#region Instance Testing Attribute
	#endregion
	#region Testing Attribute
	#endregion
	[Instances("BriviNex.BaseLibFactory.Security.NetworkSecurityInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Instances(typeof(NetworkSecurity))]
	[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	#region Intellisense Attribute
	#endregion
	[System.Security.SecuritySafeCritical]
	public sealed class NetworkSecurity: Info, _NetworkSecurity, INotifyPropertyChanged
	{
		#region Public Constants

		/// <summary>
		/// Default value of the sole instance, as a string.
		/// </summary>
		public const string DefaultAsString = "";

		/// <summary>
		/// Default value of the <see cref="CustomNetworkCredential"/> property.
		/// </summary>
		public const bool DefaultCustomNetworkCredential = true;
		#endregion

		#region Private Constants

		/// <summary>
		/// Name of the unconfigured instance.
		/// </summary>
		// ReSharper disable once InconsistentNaming
		private const string NotConfiguredName = "NotConfigured";
		#endregion

		#region Private Fields

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _customNetworkCredential;

		[NonSerialized]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private NetworkCredential2 _networkCredential;
		#endregion

		#region Construction and Destruction

		/// <summary>
		/// Initializes a new instance of the <see cref="NetworkSecurity"/> class.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public NetworkSecurity()
			: this(true, DefaultNetworkCredential)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="NetworkSecurity" /> class.
		/// </summary>
		/// <param name="customNetworkCredential">
		/// Value to be assigned to the <see cref="CustomNetworkCredential"/> property.
		/// </param>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public NetworkSecurity(bool customNetworkCredential)
			: this(customNetworkCredential, DefaultNetworkCredential)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="NetworkSecurity"/> class.
		/// </summary>
		/// <param name="customNetworkCredential">
		/// Value to be used for the <see cref="CustomNetworkCredential"/> property.
		/// </param>
		/// <param name="networkCredential">
		/// Value to be assigned to the <see cref="NetworkCredential"/> property.
		/// </param>
		#region CodeContracts
		#endregion
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public NetworkSecurity(bool customNetworkCredential, [NotNull] NetworkCredential2 networkCredential)
		{
			ContractUtils.RequiresNotNull(networkCredential, "networkCredential");
			_customNetworkCredential = customNetworkCredential;
			_networkCredential = networkCredential;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="NetworkSecurity"/> class.
		/// </summary>
		/// <param name="networkSecurity">
		/// Value to be used to initialize the new instance of this class.
		/// </param>
		#region CodeContracts
		#endregion
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public NetworkSecurity([NotNull] NetworkSecurity networkSecurity)
			: this(networkSecurity.CustomNetworkCredential, new NetworkCredential2(networkSecurity.NetworkCredential.UserName, networkSecurity.NetworkCredential.Password, networkSecurity.NetworkCredential.Domain))
		{
			ContractUtils.RequiresNotNull(networkSecurity, "networkSecurity");
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="NetworkSecurity" /> class.
		/// </summary>
		/// <param name="userName">
		/// Value to be assigned to the <see cref="NetworkCredential"/>
		/// <see cref="NetworkCredential.UserName"/> property.
		/// </param>
		/// <param name="password">
		/// Value to be assigned to the <see cref="NetworkCredential"/>
		/// <see cref="NetworkCredential.Password"/> property.
		/// </param>
		#region CodeContracts
		#endregion
		public NetworkSecurity([NotNull] string userName, [NotNull] string password)
			: this(true, new NetworkCredential2(userName, password))
		{
			ContractUtils.RequiresNotNull(userName, "userName");
			ContractUtils.RequiresNotNull(password, "password");
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="NetworkSecurity"/> class.
		/// </summary>
		/// <param name="userName">
		/// Value to be assigned to the <see cref="NetworkCredential"/>
		/// <see cref="NetworkCredential.UserName"/> property.
		/// </param>
		/// <param name="password">
		/// Value to be assigned to the <see cref="NetworkCredential"/>
		/// <see cref="NetworkCredential.Password"/> property.
		/// </param>
		/// <param name="domain">
		/// Value to be assigned to the <see cref="NetworkCredential"/>
		/// <see cref="NetworkCredential.Domain"/> property.
		/// </param>
		#region CodeContracts
		#endregion
		public NetworkSecurity([NotNull] string userName, [NotNull] string password, [NotNull] string domain)
			: this(true, new NetworkCredential2(userName, password, domain))
		{
			ContractUtils.RequiresNotNull(userName, "userName");
			ContractUtils.RequiresNotNull(password, "password");
			ContractUtils.RequiresNotNull(domain, "domain");
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="NetworkSecurity"/> class
		/// using serialized data.
		/// </summary>
		/// <param name="info">
		/// The <see cref="System.Runtime.Serialization.SerializationInfo"/> that holds the serialized
		/// object data.
		/// </param>
		/// <param name="context">
		/// The <see cref="System.Runtime.Serialization.StreamingContext"/> that contains contextual information
		/// about the source or destination.
		/// </param>
		#region CodeContracts
		#endregion
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		private NetworkSecurity([NotNull] SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			ContractUtils.RequiresNotNull(info, "info");
			_customNetworkCredential = info.GetBoolean("CustomNetworkCredential");
			_networkCredential = new NetworkCredential2(info.GetString("NetworkCredential.UserName"),
				info.GetString("NetworkCredential.Password"), info.GetString("NetworkCredential.Domain"));
		}
		#endregion

		#region Public Static Properties

		/// <summary>
		/// Gets the unconfigured instance.
		/// </summary>
		[NotNull]
		#region Code Analysis Attributes
		#endregion
		public static NetworkSecurity NotConfigured
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<NetworkSecurity>();
				return new NetworkSecurity()
				#if CODE_ANALYSIS
					?? new NetworkSecurity() // do not remove, FxCop needs it (but the "??" does not work)
				#endif
				;
			}
		}
		#endregion

		#region Public Static Operators

		/// <summary>
		/// Determines whether two <see cref="NetworkSecurity"/> objects have the same value.
		/// </summary>
		/// <returns>
		/// true if the value of <paramref name="left"/> is the same as the value of <paramref name="right"/>;
		/// otherwise, <c>false</c>.
		/// </returns>
		/// <param name="left">
		/// A <see cref="NetworkSecurity"/> object or null reference.
		/// </param>
		/// <param name="right">
		/// A <see cref="NetworkSecurity"/> object or null reference.
		/// </param>
		public static bool operator ==([CanBeNull] NetworkSecurity left, [CanBeNull] NetworkSecurity right)
		{
			return Equals(left, right);
		}

		/// <summary>
		/// Determines whether two <see cref="NetworkSecurity"/> objects have different values.
		/// </summary>
		/// <returns>
		/// true if the value of <paramref name="left"/> is different to the value of <paramref name="right"/>;
		/// otherwise, <c>false</c>.
		/// </returns>
		/// <param name="left">
		/// A <see cref="NetworkSecurity"/> object or null reference.
		/// </param>
		/// <param name="right">
		/// A <see cref="NetworkSecurity"/> object or null reference.
		/// </param>
		public static bool operator !=([CanBeNull] NetworkSecurity left, [CanBeNull] NetworkSecurity right)
		{
			return !Equals(left, right);
		}
		#endregion

		#region Private Static Properties

		/// <summary>
		/// Gets a new default value of the <see cref="NetworkCredential"/> property.
		/// </summary>
		[NotNull]
		#region Design Attributes
		#endregion
		#region Code Analysis Attributes
		#endregion
		#region XML Serialization Attributes
		#endregion
		private static NetworkCredential2 DefaultNetworkCredential
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<NetworkCredential2>();
				return new NetworkCredential2()
				#if CODE_ANALYSIS && ! VSI_DISABLE_SUPPRESSION
					?? new NetworkCredential2() // do not remove, FxCop needs it (but the "??" does not work)
				#endif
				;
			}
		}
		#endregion

		#region Public Instance Properties

		/// <summary>
		/// Gets or sets a value indicating whether a client identity specified by <see cref="NetworkCredential"/> will be used
		/// to impersonate the client.
		/// </summary>
		/// <value>
		/// <c>true</c> if a client identity specified by <see cref="NetworkCredential"/> will be used
		/// to impersonate the client; otherwise, <c>false</c>.
		/// </value>
		[DataMember]
		#region Extra Attributes
		#endregion
		[Description("Determines whether a client identity specified by NetworkCredential will be used to impersonate the client.")]
		[DefaultValue(true)]
		#region Code Analysis Attributes
		#endregion
		[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_NetworkCredential")]
		[ValidValue(false), ValidValue(true)]
		#region Component Designer Attributes
		#endregion
		[RefreshProperties(RefreshProperties.All)]
		#region Instance Testing Attribute
		#endregion
		[PropertyBehavior(true)]
		[DisplayName("Custom Network Credential")]
		public bool CustomNetworkCredential
		{
			get
			{
				return _customNetworkCredential;
			}
			set
			{
				if (value == _customNetworkCredential)
					return;
				_customNetworkCredential = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Gets a value indicating whether the network security is (sufficiently) configured.
		/// </summary>
		/// <value>
		/// <c>true</c> if the network security is (sufficiently) configured; otherwise, <c>false</c>.
		/// </value>
		[Browsable(false)]
		#region Extra Attributes
		#endregion
		[Category("Classification"), DefaultValue(false)]
		[Description("Determines whether the network security is (sufficiently) configured.")]
		[DisplayName("Is Configured")]
		public bool IsConfigured
		{
			// ReSharper disable once InvertIf
			get
			{
				return (! CustomNetworkCredential) || (! string.IsNullOrEmpty(NetworkCredential.UserName));
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether this network security determines a current user.
		/// </summary>
		/// <value>
		/// <c>true</c> if this network security determines a current user; otherwise, <c>false</c>.
		/// </value>
		[Category("Classification"), DefaultValue(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("Determines whether this network security determines a current user.")]
		[DisplayName("Is Current User")]
		[PropertyBehavior(true)]
		public bool IsCurrentUser
		{
			get
			{
				return ! CustomNetworkCredential;
			}
			set
			{
				CustomNetworkCredential = ! value;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this network security is a null security.
		/// </summary>
		/// <value>
		/// <c>true</c> if this network security is a null security; otherwise, <c>false</c>.
		/// </value>
		[Category("Classification"), DefaultValue(true)]
		[Description("Determines whether this network security is a null security.")]
		[DisplayName("Is Null")]
		#region Code Analysis Attributes
		#endregion
		#region Component Designer Attributes
		#endregion
		[RefreshProperties(RefreshProperties.All)]
		[ValidValue(false), ValidValue(true)]
		public bool IsNull
		{
			get
			{
				return CustomNetworkCredential
				&& string.IsNullOrEmpty(NetworkCredential.Domain)
				&& string.IsNullOrEmpty(NetworkCredential.UserName)
				&& string.IsNullOrEmpty(NetworkCredential.Password);
			}
		}

		/// <summary>
		/// Gets or sets the security token.
		/// </summary>
		/// <value>
		/// The security token.
		/// </value>
		/// <exception cref="System.ArgumentNullException">
		/// 	<para>
		///		<paramref name="value"/> parameter is null.
		///		</para>
		/// </exception>
		[DataMember]
		#region Design Attributes
		#endregion
		[Description("The identity of the security token.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		#region Testing Attributes
		#endregion
		[InvalidValue((string)null, typeof(ArgumentNullException))]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("Network Credential")]
		[PropertyBehavior(true)]
		#region Code Analysis Attributes
		#endregion
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
		public NetworkCredential2 NetworkCredential
		{
			get
			{
				return _networkCredential;
			}
			set
			{
				ContractUtils.RequiresNotNull(value, "value");
				_networkCredential = value;
			}
		}
		#endregion

		#region Public Instance Methods

		/// <summary>
		/// Causes this instance to be unconfigured.
		/// </summary>
		public void Deconfigure()
		{
			CustomNetworkCredential = true;
			NetworkCredential.Domain = string.Empty;
			NetworkCredential.UserName = string.Empty;
			NetworkCredential.Password = string.Empty;
		}
		#endregion

		#region Public Instance Methods, Overrides

		/// <summary>
		/// Determines whether the specified object is equal to this instance.
		/// </summary>
		/// <returns>
		/// true if <paramref name="obj"/> is a <see cref="NetworkSecurity"/> and its value is the same as this instance;
		/// otherwise, false.
		/// </returns>
		/// <param name="obj">
		/// Another object to compare to.
		/// </param>
		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			if (obj.GetType() != GetType())
				return false;
			return Equals((NetworkSecurity) obj);
		}

		/// <summary>
		/// Returns the hash code for this instance.
		/// </summary>
		/// <returns>
		/// A 32-bit signed integer hash code value.
		/// </returns>
		public override int GetHashCode()
		{
			unchecked
			{
				int result = 0;
				result = (result * 397) ^ CustomNetworkCredential.GetHashCode();
				result = (result * 397) ^ NetworkCredential.GetHashCode();
				return result;
			}
		}

		/// <summary>
		/// Returns a <see cref="System.String" /> that represents this instance.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String" /> that represents this instance.
		/// </returns>
		public override string ToString()
		{
			if (! IsConfigured)
				return NotConfiguredName;
			if (IsCurrentUser)
				return "CurrentUser";
			return "\"" + NetworkCredential + "\"";
		}

		/// <summary>
		/// Creates a new object that is a copy of this instance.
		/// </summary>
		/// <returns>
		/// A new object that is a copy of this instance.
		/// </returns>
		public override object Clone()
		{
			return DeepClone();
		}
		#endregion

		#region Public Events

		/// <summary>
		/// Occurs when a property value changes.
		/// </summary>
		#region CodeContracts
		#endregion
		#region ComponentDesigner Attributes
		#endregion
		[field: NonSerialized]
		[Description("Occurs when a property value changes.")]
		public event PropertyChangedEventHandler PropertyChanged;
		#endregion

		#region Protected Instance Methods, Overrides

		/// <summary>
		/// When overridden in a derived class, populates a <see cref="System.Runtime.Serialization.SerializationInfo"/> with the data
		/// needed to serialize the target object.
		/// </summary>
		/// <param name="info">
		/// Serialization stream info.
		/// </param>
		/// <param name="context">
		/// Serialization context.
		/// </param>
		#region CodeContracts
		#endregion
		#region Code Analysis Attributes
		#endregion
		[SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
		[SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		#region Force FxCop
		#endregion
		[SecurityCritical]
		public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
		{
			NoContract.RequiresNotNull(info, "info");
			base.GetObjectData(info, context);
			info.AddValue("CustomNetworkCredential", CustomNetworkCredential);
			info.AddValue("NetworkCredential.Domain", NetworkCredential.Domain);
			info.AddValue("NetworkCredential.UserName", NetworkCredential.UserName);
			info.AddValue("NetworkCredential.Password", NetworkCredential.Password);
		}
		#endregion

		#region Protected Instance Methods (XML), Overrides

		/// <summary>
		/// When overridden in a derived class, deserializes the current instance's observable state from its
		/// XML representation.
		/// </summary>
		/// <param name="reader">
		/// Descendant-level nodes only; does not go up (will not move the XmlReader up to the ancestor
		/// or upwards, if originally already positioned at the end of the descendant).
		/// </param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected override void ReadXmlElement(XmlReader reader)
		{
			base.ReadXmlElement(reader);

			CustomNetworkCredential = reader.ReadElementContentAsBooleanWithDefault("CustomNetworkCredential", XmlNs, true);
			NetworkCredential = reader.DeserializeWithDefault<NetworkCredential2>("NetworkCredential", XmlNs, DefaultNetworkCredential);
		}

		/// <summary>
		/// When overridden in a derived class, serializes the current instance's observable state to its XML
		/// representation.
		/// </summary>
		/// <param name="writer">
		/// Descendant-level nodes only; does not go up (must already be at ancestor level before calling the method).
		/// </param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected override void WriteXmlElement(XmlWriter writer)
		{
			base.WriteXmlElement(writer);

			writer.WriteElementStringAsBooleanWithDefault("CustomNetworkCredential", XmlNs, CustomNetworkCredential, true);
			writer.SerializeWithDefault<NetworkCredential2>("NetworkCredential", XmlNs, NetworkCredential, DefaultNetworkCredential);
		}

		/// <summary>
		/// XML namespace of the element.
		/// </summary>
		[NotNull]
		private string XmlNs
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<string>();
				return
				#if CODE_ANALYSIS
					null /* Cannot return "" to FxCop because of StyleCop Rule 1500 */ ??
				#endif
				this.DataContractStaticNamespace();
			}
		}
		#endregion

		#region Private Instance Methods

		/// <summary>
		/// Returns a deep clone of the current instance.
		/// </summary>
		/// <returns>
		/// A deep clone of the current instance.
		/// </returns>
		#region Code Analysis Attributes
		#endregion
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
		[NotNull]
		private NetworkSecurity DeepClone()
		{
			ContractUtils.EnsuresNotNullResult<NetworkSecurity>();
			return
			#if CODE_ANALYSIS
				null /* Cannot return "" to FxCop because of StyleCop Rule 1500 */ ??
			#endif
			new NetworkSecurity(CustomNetworkCredential, new NetworkCredential2(NetworkCredential.UserName,
				NetworkCredential.Password, NetworkCredential.Domain));
		}

		/// <summary>
		/// Determines whether the specified <see cref="NetworkSecurity"/> is equal to this instance.
		/// </summary>
		/// <param name="other">
		/// The <see cref="NetworkSecurity"/> to compare with this instance.
		/// </param>
		/// <returns>
		/// <c>true</c> if the specified <see cref="NetworkSecurity"/> is equal to
		/// this instance; otherwise, <c>false</c>.
		/// </returns>
		/// <remarks>
		/// Called from the <see cref="Equals(object)"/> method and operators.
		/// </remarks>
		#region CodeContracts
		#endregion
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		private bool Equals([NotNull] NetworkSecurity other)
		{
			ContractUtils.RequiresNotNull(other, "other");
			return
				CustomNetworkCredential == other.CustomNetworkCredential
				&& Equals(NetworkCredential, other.NetworkCredential);
		}

		/// <summary>
		/// Handles the PropertyChanged event of the networkCredential control.
		/// </summary>
		/// <param name="sender">
		/// The source of the event.
		/// </param>
		/// <param name="propertyChangedEventArgs">
		/// The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing
		///	the event data.
		/// </param>
		#region CodeContracts
		#endregion
		private void NetworkCredentialOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
		{
			ContractUtils.RequiresNotNull(sender, "sender");
			ContractUtils.RequiresNotNull(propertyChangedEventArgs, "propertyChangedEventArgs");
		}

		#region Code Contracts

#pragma warning disable 169, 414 // warning: private field assigned but not used (Visual Studio)

		[ContractInvariantMethod, UsedImplicitly]
		private void ObjectInvariant()
		{
			Contract.Invariant(_networkCredential != null);
		}

#pragma warning restore 169, 414
		#endregion

		/// <summary>
		/// Called when a property changes.
		/// </summary>
		/// <param name="propertyName">
		/// Name of the property that changed.
		/// </param>
		#region Design Attributes
		#endregion
		#region Code Analysis Attributes
		#endregion
		#region Testing Attributes
		#endregion
		[SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
		private void OnPropertyChanged([CallerMemberName, CanBeNull] string propertyName = null)
		{
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null)
				handler.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
		/// Resets the <see cref="NetworkCredential"/> property to its default value.
		/// </summary>
		// ReSharper disable UnusedMember.Local
		private void ResetNetworkCredential()
		{
			NetworkCredential = DefaultNetworkCredential;
		}
		// ReSharper restore UnusedMember.Local

		/// <summary>
		/// Determines whether the <see cref="NetworkCredential"/> property should be serialized.
		/// </summary>
		/// <returns>
		/// true if the property should be persisted; otherwise false.
		/// </returns>
		// ReSharper disable UnusedMember.Local
		private bool ShouldSerializeNetworkCredential()
		{
			return
				(! string.IsNullOrEmpty(NetworkCredential.Domain))
				|| (! string.IsNullOrEmpty(NetworkCredential.UserName))
				|| (! string.IsNullOrEmpty(NetworkCredential.Password));
		}
		// ReSharper restore UnusedMember.Local
		#endregion

		#region Explicit Interface Implementation

		/// <summary>
		/// Gets the display string.
		/// </summary>
		/// <value>
		/// The display string.
		/// </value>
		string _NetworkSecurity.DisplayString
		{
			get { return ToString(); }
		}

		/// <summary>
		/// Gets the type of the instance.
		/// </summary>
		/// <returns>
		/// An object that represents a type.
		/// </returns>
		System.Type _NetworkSecurity.GetType()
		{
			return GetType();
		}
		#endregion
	}

	#endregion
}

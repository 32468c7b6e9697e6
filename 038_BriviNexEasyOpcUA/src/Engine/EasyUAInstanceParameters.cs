using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.UA.Engine.ComTypes;

namespace BriviNex.EasyOpc.UA.Engine
{
	/// <summary>
	/// Contains parameters that influence the behavior of just this instance of the OPC-UA component.
	/// </summary>
	[Serializable]
	[CLSCompliant(true)]
	[ComVisible(true), Guid("BC714148-D729-4F62-9D1E-BF4CF1950553")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(ComTypes._EasyUAInstanceParameters))]
	[Description("Contains parameters that influence the behavior of just this instance of the OPC-UA component.")]
	[Designable]
	[Instances("BriviNex.EasyOpcFactory.UA.Engine.EasyUAInstanceParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Instances(typeof(EasyUAInstanceParameters))]
	[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
	[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public sealed class EasyUAInstanceParameters : Parameters, ComTypes._EasyUAInstanceParameters
	{
		#region Public constants

		/// <summary>
		/// The default value for the <see cref="DiscoveryHost"/> property.
		/// </summary>
		public const string DefaultDiscoveryHost = "localhost";

		#endregion

		#region Private fields

		private EasyUAClientMode _mode;
		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _discoveryHost = null!;
		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private UAEndpointDescriptor _gdsEndpointDescriptor = null!;

		#endregion

		#region Constructors and destructor

		/// <summary>
		/// Initializes a new instance of the <see cref="EasyUAInstanceParameters"/> class.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public EasyUAInstanceParameters([NotNull] EasyUAInstanceParameters instanceParameters)
		{
			ContractUtils.RequiresNotNull(instanceParameters, "instanceParameters");
			this.DiscoveryHost = instanceParameters.DiscoveryHost;
			this.GdsEndpointDescriptor = (UAEndpointDescriptor)instanceParameters.GdsEndpointDescriptor.Clone();
			this.Mode = (EasyUAClientMode)instanceParameters.Mode?.Clone();
		}

		/// <summary>
		/// <b>Infrastructure.</b>
		/// Initializes a new instance of the <see cref="EasyUAInstanceParameters"/> class.
		/// </summary>
		/// <param name="info">Standard .NET serialization constructor parameter.</param>
		/// <param name="context">Standard .NET serialization constructor parameter.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		private EasyUAInstanceParameters([NotNull] SerializationInfo info, StreamingContext context):
			base(info, context)
		{
			ContractUtils.RequiresNotNull(info, "info");
			this.DiscoveryHost = info.GetString("DiscoveryHost")!;
			this.GdsEndpointDescriptor = (UAEndpointDescriptor)info.GetValue("GdsEndpointDescriptor", typeof(UAEndpointDescriptor))!;
			this.Mode = (EasyUAClientMode)info.GetValue("Mode", typeof(EasyUAClientMode))!;
		}

		#endregion

		#region Static properties

		/// <summary>
		/// Gets the <see cref="EasyUAInstanceParameters"/> instance representing default parameter values.
		/// </summary>
		/// <remarks>
		/// Avoid changing any properties of this property; use <see cref="Clone()"/> instead if you need to change any properties.
		/// </remarks>
		[NotNull]
		public static EasyUAInstanceParameters Default
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<EasyUAInstanceParameters>();
				return InstanceStorage<EasyUAInstanceParameters>.Default;
			}
		}

		/// <summary>
		/// Gets the <see cref="EasyUAClientMode"/> instance representing default parameter values.
		/// </summary>
		/// <remarks>
		/// Avoid changing any properties of this property; use <see cref="Clone()"/> instead if you need to change any properties.
		/// </remarks>
		[NotNull]
		public static EasyUAClientMode DefaultMode
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<EasyUAClientMode>();
				return EasyUAClientMode.Default;
			}
		}

		/// <summary>
		/// Gets the <see cref="UAEndpointDescriptor"/> instance representing default parameter values.
		/// </summary>
		[NotNull]
		private static UAEndpointDescriptor DefaultGdsEndpointDescriptor
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<UAEndpointDescriptor>();
				return new UAEndpointDescriptor();
			}
		}

		#endregion

		#region Operator overloads

		/// <summary>
		/// Determines whether two specified instances are equal.
		/// </summary>
		/// <param name="left">The first instance to compare.</param>
		/// <param name="right">The second instance to compare.</param>
		/// <returns>
		/// A Boolean value indicating the result of the comparison - <see langword="true"/> if the two instances are equal,
		/// <see langword="false"/> otherwise.
		/// </returns>
		public static bool operator ==([CanBeNull] EasyUAInstanceParameters left, [CanBeNull] EasyUAInstanceParameters right)
		{
			return Equals(left, right);
		}

		/// <summary>
		/// Determines whether two specified instances are not equal.
		/// </summary>
		/// <param name="left">The first instance to compare.</param>
		/// <param name="right">The second instance to compare.</param>
		/// <returns>
		/// A Boolean value indicating not equal - <see langword="true"/> if the two instances are not equal,
		/// <see langword="false"/> otherwise.
		/// </returns>
		public static bool operator !=([CanBeNull] EasyUAInstanceParameters left, [CanBeNull] EasyUAInstanceParameters right)
		{
			return !Equals(left, right);
		}

		#endregion

		#region Public properties

		/// <summary>
		/// The name of the machine that runs the discovery server that will be used for discovery tasks.
		/// </summary>
		/// <value>
		/// The string value of the machine name(s).
		/// </value>
		[DefaultValue(DefaultDiscoveryHost)]
		[Description("The name of the machine that runs the discovery server that will be used for discovery tasks.")]
		[DisplayName("Discovery Host")]
		[Editor("BriviNex.BaseLib.Design.ComputerNameEditor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		[PropertyBehavior(true)]
		[RefreshProperties(RefreshProperties.All)]
		[ValidValues(typeof(string))]
		[ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		public string DiscoveryHost
		{
			[System.Diagnostics.Contracts.Pure]
			[JetBrains.Annotations.Pure]
			get
			{
				ContractUtils.EnsuresNotNullResult<string>();
				return _discoveryHost;
			}
			set
			{
				ContractUtils.RequiresNotNull(value, "value");
				_discoveryHost = value;
			}
		}

		/// <summary>
		/// The endpoint descriptor of the Global Discover Server (GDS) that will be used for performing the discovery.
		/// </summary>
		/// <value>
		/// The <see cref="UAEndpointDescriptor"/> instance that defines the endpoint descriptor of the Global Discover Server (GDS).
		/// If no GDS is to be used, the endpoint address in the descriptor should be null or empty.
		/// </value>
		[Description("The endpoint descriptor of the Global Discover Server (GDS) that will be used for performing the discovery.")]
		[DisplayName("GDS Endpoint Descriptor")]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior(true)]
		[RefreshProperties(RefreshProperties.All)]
		[ValidValues(typeof(UAEndpointDescriptor))]
		[ValidValues("BriviNex.EasyOpcFactory.UA.UAEndpointDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		public UAEndpointDescriptor GdsEndpointDescriptor
		{
			[System.Diagnostics.Contracts.Pure]
			[JetBrains.Annotations.Pure]
			get
			{
				return _gdsEndpointDescriptor;
			}
			set
			{
				_gdsEndpointDescriptor = value!;
			}
		}

		/// <summary>
		/// Specifies common parameters.
		/// </summary>
		[Description("Specifies common parameters.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[DisplayName("Mode")]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior(true)]
		[RefreshProperties(RefreshProperties.All)]
		[ValidValues("BriviNex.EasyOpcFactory.UA.Engine.EasyUAClientModeInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		[ValidValues(typeof(EasyUAClientMode))]
		public EasyUAClientMode Mode
		{
			[System.Diagnostics.Contracts.Pure]
			[JetBrains.Annotations.Pure]
			get
			{
				return _mode;
			}
			set
			{
				_mode = value!;
			}
		}

		#endregion

		#region Equals, GetHashCode

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		/// <returns>
		/// <see langword="true"/> if the specified object is equal to the current object; otherwise, <see langword="false"/>.
		/// </returns>
		/// <param name="obj">The object to compare with the current object. </param>
		public override bool Equals([CanBeNull] object? obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			if (obj.GetType() != GetType()) return false;
			return Equals((EasyUAInstanceParameters) obj);
		}

		/// <summary>
		/// Determines whether the specified parameters are equal to the current parameters.
		/// </summary>
		/// <returns>
		/// <see langword="true"/> if the specified object is equal to the current object; otherwise, <see langword="false"/>.
		/// </returns>
		/// <param name="other">The object to compare with the current object. </param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public bool Equals(
			[CanBeNull] EasyUAInstanceParameters other)
		{
			if (ReferenceEquals(null, other))
				return false;
			// ReSharper disable PossibleNullReferenceException
			return
				string.Equals(this.DiscoveryHost, other.DiscoveryHost) &&
				this.GdsEndpointDescriptor.Equals(other.GdsEndpointDescriptor) &&
				this.Mode.Equals(other.Mode);
			// ReSharper restore PossibleNullReferenceException
		}

		/// <summary>
		/// Serves as a hash function for a particular type. 
		/// </summary>
		/// <returns>
		/// A hash code for the current <see cref="T:System.Object"/>.
		/// </returns>
		public override int GetHashCode()
		{
			unchecked
			{
				int result = 0;
				result = (result * 397) ^ this.DiscoveryHost.GetHashCode();
				result = (result * 397) ^ this.GdsEndpointDescriptor.GetHashCode();
				result = (result * 397) ^ this.Mode.GetHashCode();
				return result;
			}
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Resets the parameter values to defaults.
		/// </summary>
		public void Reset()
		{
			this.DiscoveryHost = DefaultDiscoveryHost;
			this.GdsEndpointDescriptor = DefaultGdsEndpointDescriptor;
			this.Mode = DefaultMode;
		}

		/// <summary>
		/// Returns the <see cref="String"/> that represents the current object.
		/// </summary>
		/// <returns>String that represents the current object.</returns>
		[NotNull]
		public override string ToString()
		{
			string standardName = this.StandardName;
			string toStringResult =
				string.Format(CultureInfo.CurrentCulture, "{{DiscoveryHost=\"{0}\"}}", DiscoveryHost) +
				(standardName.IsEmpty() ? "" : " (" + standardName + ")");
			return toStringResult;
		}

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>
		/// A new object that is a copy of this instance.
		/// </returns>
		public override object Clone()
		{
			return this.DeepClone();
		}

		#endregion

		#region Serialization

#if !SILVERLIGHT

		/// <summary>
		/// Implements the <see cref="System.Runtime.Serialization.ISerializable"/> interface and
		/// returns the data needed to serialize the target object.
		/// </summary>
		/// <param name="info">The <see cref="System.Runtime.Serialization.SerializationInfo"/> to populate with data. </param>
		/// <param name="context">The destination (see <see cref="System.Runtime.Serialization.StreamingContext"/>) for this serialization.</param>
		/// <exception cref="System.Security.SecurityException">The caller does not have the required permission.</exception>
		/// <remarks>This member overrides <see cref="Parameters.GetObjectData"/>.</remarks>
		[SecurityCritical]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		[SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
		[SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			NoContract.RequiresNotNull(info, "info");

			base.GetObjectData(info, context);
			info.AddValue("DiscoveryHost", this.DiscoveryHost);
			info.AddValue("GdsEndpointDescriptor", this.GdsEndpointDescriptor);
			info.AddValue("Mode", this.Mode);
		}

#endif

		#endregion

		#region XML serialization

		#region Private properties

		[NotNull]
		private string XmlNs
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<string>();
				return XmlUtils.DefaultNs;
			}
		}

		#endregion

		/// <summary>
		/// Reads from XML element.
		/// </summary>
		/// <param name="reader">The XML reader.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected override void ReadXmlElement(XmlReader reader)
		{
			base.ReadXmlElement(reader);
			this.DiscoveryHost = reader.ReadElementContentAsStringWithDefault("DiscoveryHost", this.XmlNs, DefaultDiscoveryHost);
			this.GdsEndpointDescriptor = reader.DeserializeWithDefault<UAEndpointDescriptor>("GdsEndpointDescriptor", this.XmlNs, DefaultGdsEndpointDescriptor);
			this.Mode = reader.DeserializeWithDefault<EasyUAClientMode>("Mode", this.XmlNs, DefaultMode);
		}

		/// <summary>
		/// Writes the XML element.
		/// </summary>
		/// <param name="writer">The XML writer.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected override void WriteXmlElement(XmlWriter writer)
		{
			base.WriteXmlElement(writer);
			writer.WriteElementStringWithDefault("DiscoveryHost", this.XmlNs, this.DiscoveryHost, DefaultDiscoveryHost);
			writer.SerializeWithDefault("GdsEndpointDescriptor", this.XmlNs, this.GdsEndpointDescriptor, DefaultGdsEndpointDescriptor);
			writer.SerializeWithDefault("Mode", this.XmlNs, this.Mode, DefaultMode);
		}

		#endregion

		#region Private methods

		[NotNull]
		private EasyUAInstanceParameters DeepClone()
		{
			ContractUtils.EnsuresNotNullResult<EasyUAInstanceParameters>();
			var clone = new EasyUAInstanceParameters(this);
			return clone;
		}

		[ContractInvariantMethod]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
			Contract.Invariant(_discoveryHost != null);
			Contract.Invariant(_gdsEndpointDescriptor != null);
		}

		// --------------------- Property behavior methods -----------------------

		#region GdsEndpointDescriptor

		private void ResetGdsEndpointDescriptor()
		{
			this.GdsEndpointDescriptor = DefaultGdsEndpointDescriptor;
		}

		private bool ShouldSerializeGdsEndpointDescriptor()
		{
			return
				!this.GdsEndpointDescriptor.Equals(DefaultGdsEndpointDescriptor);
		}

		#endregion

		#region Mode

		private void ResetMode()
		{
			this.Mode = DefaultMode;
		}

		private bool ShouldSerializeMode()
		{
			return
				this.Mode != DefaultMode;
		}

		#endregion

		#endregion

		#region Interface _EasyUAInstanceParameters

		string ComTypes._EasyUAInstanceParameters.DisplayString
		{
			get
			{
				return ToString();
			}
		}

		[NotNull]
		string ComTypes._EasyUAInstanceParameters.StandardName
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<string>();
				return this.StandardName; 
			}
			set { ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName = value; }
		}

		string ComTypes._EasyUAInstanceParameters.DiscoveryHost
		{
			get { return this.DiscoveryHost; }
			set { this.DiscoveryHost = (value ?? ""); }
		}

		#endregion

		#region Interface _Parameters

		// (Intentionally no member definitions here)

		#endregion

		Type _EasyUAInstanceParameters.GetType()
		{
			return GetType();
		}
	}
}

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using Microsoft.Extensions.Configuration;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Configuration;
using BriviNex.EasyOpc.UA.Engine;

namespace BriviNex.EasyOpc.UA
{
	/// <summary>
	/// Allows simple creation of OPC Unified Architecture servers (OPC Wizard).
	/// </summary>
	/// <seealso cref='EasyUAServerManagement' />
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(false)]
    [Designable]
    [DisplayName("AlleRo Server")]
	[Description("Allows simple creation of OPC Unified Architecture servers (OPC Wizard).")]
    [Guid("79726808-BB45-4374-B3AF-DBA335CB6FAF")]
    [ToolboxBitmap(typeof(EasyUAServer))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ExceptionContractAnnotation(true)]
    public sealed class EasyUAServer : EasyUAServerCore
    {
		/// <summary>
		/// Initializes a new instance of EasyUAServer object.
		/// </summary>
        [ThrowsNothing]
        public EasyUAServer()
        {
        }

		/// <summary>
		/// Initializes a new instance of EasyUAServer object.
		/// </summary>
		/// <param name="server">
		/// Source for initial configuration object properties.
		/// </param>
        [Throws(typeof(ArgumentNullException))]
        public EasyUAServer
        (
            [NotNull] EasyUAServer server
        )
            : base(Always.PassThroughNonNull(server, nameof(server)))
        {
        }

		/// <summary>
		/// Initializes a new instance of EasyUAServer object.
		/// </summary>
		/// <param name="configuration">
		/// Configuration source to get the initial values from.
		/// </param>
        [CLSCompliant(false)]
        [Throws(typeof(ArgumentNullException))]
        public EasyUAServer
        (
            [NotNull] IConfiguration configuration
        )
        {
            // The argument is checked before the section lookup so a null source surfaces as
            // ArgumentNullException rather than a failure inside the extension call.
            Always.RequiresNotNull(configuration, nameof(configuration));
            // Values are read from the subsection "InstanceParameters" under a section keyed by
            // this type's full name; the empty-string fallback only satisfies the nullable return
            // of FullName, which is never null for this non-generic type.
            configuration.GetSectionNonNull(typeof(EasyUAServer).FullName ?? "").Bind("InstanceParameters", InstanceParameters);
        }

		/// <summary>
		/// Initializes a new instance of EasyUAServer object.
		/// </summary>
		/// <param name="container">
		/// Container to add this instance to.
		/// </param>
        /// <remarks>
        /// Used by Container to create instances of configuration components.
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        public EasyUAServer
        (
            [NotNull] IContainer container
        )
            : base(Always.PassThroughNonNull(container, nameof(container)))
        {
        }

		/// <summary>
		/// Initializes a new instance of the EasyUAServer class for specified OPC endpoint.
		/// </summary>
		/// <param name="endpointUrlString">
		/// URL of the OPC UA endpoint.
		/// </param>
        [Throws(typeof(ArgumentNullException))]
        public EasyUAServer
        (
            [NotNull] string endpointUrlString
        )
        {
            // Checked first so that no property is set when the argument is null.
            Always.RequiresNotNull(endpointUrlString, nameof(endpointUrlString));
            EndpointUrlString = endpointUrlString;
        }

		/// <summary>
		/// Initializes a new instance of the EasyUAServer class for specified OPC endpoints.
		/// </summary>
		/// <param name="endpointUrlStringArray">
		/// URLs of the OPC UA endpoints.
		/// </param>
        [Throws(typeof(ArgumentNullException))]
        public EasyUAServer
        (
            [NotNull, ItemNotNull] params string[] endpointUrlStringArray
        )
        {
            // Rejects both a null array and any null element before the collection is touched, so
            // a partly filled endpoint list never results.
            Always.RequiresAllNotNull(endpointUrlStringArray, nameof(endpointUrlStringArray));
            // Replaces the endpoint collection with the given strings in their original order; an
            // empty array leaves the collection empty.
            EndpointUrlStrings.SetRange(endpointUrlStringArray);
        }

		/// <summary>
		/// Initializes a new instance of the EasyUAServer class for specific message security modes.
		/// </summary>
		/// <param name="messageSecurityModes">
		/// Message security mode.
		/// </param>
        [Throws(typeof(InvalidEnumArgumentException))]
        public EasyUAServer
        (
            UAMessageSecurityModes messageSecurityModes
        )
        {
            // The enum value is not checked here; any InvalidEnumArgumentException comes from the
            // property setter.
            MessageSecurityModes = messageSecurityModes;
        }

		/// <summary>
		/// Initializes a new instance of the EasyUAServer class for specified OPC endpoint and specific
		/// message security modes.
		/// </summary>
		/// <param name="messageSecurityModes">
		/// Message security mode.
		/// </param>
		/// <param name="endpointUrlString">
		/// URL of the OPC UA endpoint.
		/// </param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidEnumArgumentException))]
        public EasyUAServer
        (
            UAMessageSecurityModes messageSecurityModes,
            [NotNull] string endpointUrlString
        )
        {
            // The null check runs before the mode is assigned, so a null URL leaves the instance
            // with no settings changed by this constructor.
            Always.RequiresNotNull(endpointUrlString, nameof(endpointUrlString));
            MessageSecurityModes = messageSecurityModes;
            EndpointUrlString = endpointUrlString;
        }

		/// <summary>
		/// Initializes a new instance of the EasyUAServer class for specified OPC endpoints and specific
		/// message security modes.
		/// </summary>
		/// <param name="messageSecurityModes">
		/// Message security mode.
		/// </param>
		/// <param name="endpointUrlStringArray">
		/// URLs of the OPC UA endpoints.
		/// </param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidEnumArgumentException))]
        public EasyUAServer
        (
            UAMessageSecurityModes messageSecurityModes,
            [NotNull, ItemNotNull] params string[] endpointUrlStringArray
        )
        {
            // All elements are validated up front; the mode is assigned only after the whole array
            // passes.
            Always.RequiresAllNotNull(endpointUrlStringArray, nameof(endpointUrlStringArray));
            MessageSecurityModes = messageSecurityModes;
            EndpointUrlStrings.SetRange(endpointUrlStringArray);
        }

		/// <summary>
		/// Initializes a new instance of the EasyUAServer class for specified OPC endpoint and specific
		/// message security modes.
		/// </summary>
		/// <param name="messageSecurityModes">
		/// Message security mode.
		/// </param>
		/// <param name="endpointUrl">
		/// URL of the OPC UA endpoint.
		/// </param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidEnumArgumentException))]
        public EasyUAServer
        (
            UAMessageSecurityModes messageSecurityModes,
            [NotNull] Uri endpointUrl
        )
        {
            // Validation precedes both assignments so a null Uri leaves the mode untouched.
            Always.RequiresNotNull(endpointUrl, nameof(endpointUrl));
            MessageSecurityModes = messageSecurityModes;
            EndpointUrl = endpointUrl;
        }

		/// <summary>
		/// Initializes a new instance of the EasyUAServer class for specified OPC endpoints and specific
		/// message security modes.
		/// </summary>
		/// <param name="messageSecurityModes">
		/// Message security mode.
		/// </param>
		/// <param name="endpointUrlArray">
		/// URLs of the OPC UA endpoints.
		/// </param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidEnumArgumentException))]
        public EasyUAServer
        (
            UAMessageSecurityModes messageSecurityModes,
            [NotNull, ItemNotNull] params Uri[] endpointUrlArray
        )
        {
            // Every Uri must be non-null, because the projection below dereferences each one.
            Always.RequiresAllNotNull(endpointUrlArray, nameof(endpointUrlArray));
            MessageSecurityModes = messageSecurityModes;
            EndpointUrlStrings.SetRange(endpointUrlArray.Select(uri => uri.OriginalString));
        }

		/// <summary>
		/// Initializes a new instance of the EasyUAServer class for specified OPC endpoint.
		/// </summary>
		/// <param name="endpointUrl">
		/// URL of the OPC UA endpoint.
		/// </param>
        [Throws(typeof(ArgumentNullException))]
        public EasyUAServer
        (
            [NotNull] Uri endpointUrl
        )
        {
            // Checked before the property is set, so a null Uri changes nothing.
            Always.RequiresNotNull(endpointUrl, nameof(endpointUrl));
            EndpointUrl = endpointUrl;
        }

		/// <summary>
		/// Initializes a new instance of the EasyUAServer class for specified OPC endpoints.
		/// </summary>
		/// <param name="endpointUrlArray">
		/// URLs of the OPC UA endpoints.
		/// </param>
        [Throws(typeof(ArgumentNullException))]
        public EasyUAServer
        (
            [NotNull, ItemNotNull] params Uri[] endpointUrlArray
        )
        {
            // Validates the array and each element before the projection dereferences them.
            Always.RequiresAllNotNull(endpointUrlArray, nameof(endpointUrlArray));
            // Stores the URLs as their original strings, in array order.
            EndpointUrlStrings.SetRange(endpointUrlArray.Select(uri => uri.OriginalString));
        }


		/// <summary>
		/// Initializes a new instance of EasyUAServer object using serialization.
		/// </summary>
		/// <param name="info"> The <see cref="SerializationInfo"/> holding the serialized data. </param>
		/// <param name="context"> The source of this deserialization. </param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        private EasyUAServer(
            [NotNull] SerializationInfo info,
            StreamingContext context
        )
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
        }

        /// <summary>
        /// Class invariant (checks it is correct at the beginning and end of every public method).
        /// </summary>
        [ThrowsNothing]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }

        /// <summary>
        /// A default, shared instance of the server object.
        /// </summary>
        [Description("A default, shared instance of the server object.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static EasyUAServer SharedInstance
        {
            // Getting the value triggers creation on first access only; later reads return the
            // same object.
            [ThrowsNothing]
            get { return LazySharedInstance.Value; }
        }
        /// <summary>
        /// Lazy-initialized instance of <see cref="SharedInstance"/>.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static readonly Lazy<EasyUAServer> LazySharedInstance = new Lazy<EasyUAServer>(() => new EasyUAServer());
        /// <summary>
        /// Creates a new instance...
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        public static EasyUAServer Create()
        {
            // Equivalent to the parameterless constructor; each call yields an independent
            // instance, never the shared one.
            return new EasyUAServer();
        }

        /// <summary>
        /// Creates a deep copy...
        /// </summary>
        [ThrowsNothing]
        public override object Clone()
        {
            // Delegates to the copy constructor, so the clone gets the source's configuration as a
            // separate object.
            return DeepClone();
        }

        /// <summary>
        /// Creates a deep copy...
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        private EasyUAServer DeepClone()
        {
            // Goes through the copy constructor rather than a memberwise copy, so the copy logic
            // of the base class applies.
            return new EasyUAServer(this);
        }

        /// <summary>
        /// Static and never exposed; every instance sees the same object.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static readonly object Serialize = new object();
    }
}

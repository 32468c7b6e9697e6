namespace BriviNex.EasyOpc.UA.Engine.ComTypes
{
    #region Used Namespaces

    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Runtime.InteropServices;
    using System.ComponentModel;

    using JetBrains.Annotations;

    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Annotations;

    #endregion

    /// <summary>
    /// Determines how the UA client chooses the endpoint from the endpoints provided by the UA server.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [ContractClass(typeof(_UAEndpointSelectionPolicyContract))]
    [Guid("79DE5541-62AA-4848-BE00-944B99745829")]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [Description("Determines how the UA client chooses the endpoint from the endpoints provided by the UA server.")]
    [MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Parameters))]
    [InterfaceKind(ComInterfaceKind.Customer)]
    public interface _UAEndpointSelectionPolicy
    {
        /// <summary>
        /// Gets the Type of the current instance.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        System.Type GetType();

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [DispId(0)] // Default indexed property. Useful for Visual Basic 6 scripting, for example.
        [CanBeNull]
        string DisplayString
        {
            // Dispatch id zero makes this the default member for COM scripting clients.
            [Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        [NotNull]
        [Description("Creates a new object that is a copy of the current instance.")]
        object Clone();

        /// <summary>
        /// A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.
        /// </summary>
        [NotNull]
        string StandardName
        {
            [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
            get;
            // Null may be assigned, but reads are declared never to return null.
            [param: CanBeNull]
            set;
        }

        /// <summary>
        /// Specifies whether an endpoint with zero security level can be selected.
        /// </summary>
        bool AllowZeroSecurityLevel
        {
            // When this is false, endpoints that report a security level of zero are left out of
            // the candidates.
            [Description("Specifies whether an endpoint with zero security level can be selected.")]
            get;
            set;
        }

        /// <summary>
        /// Specifies which message security modes are allowed.
        /// </summary>
        UAMessageSecurityModes AllowedMessageSecurityModes
        {
            // A flags value, so several modes can be allowed together.
            [Description("Specifies which message security modes are allowed.")]
            get;
            set;
        }

        /// <summary>
        /// When enabled, replaces the port number in the selected endpoint by the value used for discovery.
        /// </summary>
        bool EnforceSamePort
        {
            [Description("When enabled, replaces the port number in the selected endpoint by the value used for discovery.")]
            get;
            // Together with EnforceSameSite, this keeps the connection on the address that was
            // used for discovery.
            set;
        }

        /// <summary>
        /// When enabled, replaces the host name in the selected endpoint by the value used for discovery.
        /// </summary>
        bool EnforceSameSite
        {
            [Description("When enabled, replaces the host name in the selected endpoint by the value used for discovery.")]
            get;
            set;
        }

        /// <summary>
        /// If 'Positive', endpoints that provide message security are preferred for selection.
        /// If 'Negative', endpoints that do not provide message security are preferred for selection.
        /// </summary>
        Sign MessageSecurityPreference
        {
            // The two strings are joined without a space, so the text the tools show runs the
            // sentences together.
            [Description("If 'Positive', endpoints that provide message security are preferred for selection." +
                         "If 'Negative', endpoints that do not provide message security are preferred for selection.")]
            get;
            // Sign is a three-way preference; only Positive and Negative are described here.
            set;
        }

        /// <summary>
        /// When not an empty string, specifies the required security policy URI string of the endpoint.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
        string SecurityPolicyUriString
        {
            // An empty string means no policy URI is required, and a null assignment ends up as
            // that empty string.
            [Description("When not an empty string, specifies the required security policy URI string of the endpoint.")]
            get;
            [param: CanBeNull]
            set;
        }
    }
}

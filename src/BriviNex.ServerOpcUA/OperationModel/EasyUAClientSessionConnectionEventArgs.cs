/*
 * Carries the details of a client session connection event: the endpoint URL string, the
 * communication profile used, the session name and the session Id. Every field starts at a
 * non-null empty value, and each setter and the four-argument constructor reject null, so none of
 * the four stored values can ever read as null. EndpointUrl is not stored: it is rebuilt from
 * EndpointUrlString on each read, and writing it stores the given Uri's original string. ToString
 * joins the profile specifier, the session identifier and the session name into one line.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.BaseLib.Utilities;


namespace BriviNex.EasyOpc.UA.OperationModel
{
    [ExceptionContractAnnotation(true)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class EasyUAClientSessionConnectionEventArgs : EventArgs
    {
        /// <summary>
        /// Starts as a fresh profile so that a default-constructed instance still has a non-null
        /// value to report.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UACommunicationProfile _communicationProfile = new UACommunicationProfile();

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _endpointUrlString = "";

        /// <summary>
        /// UANodeId.Null, not a C# null, is the placeholder for a session that has no Id yet.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UANodeId _sessionId = UANodeId.Null;

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _sessionName = "";

        /// <summary>
        /// Leaves all four values at their empty defaults; the setters can fill them in afterwards.
        /// </summary>
        [ThrowsNothing]
        public EasyUAClientSessionConnectionEventArgs()
        {
        }

        [Throws(typeof(ArgumentNullException))]
        public EasyUAClientSessionConnectionEventArgs([NotNull] string endpointUrlString,
            [NotNull] UACommunicationProfile communicationProfile, [NotNull] string sessionName, [NotNull] UANodeId sessionId)
        {
            // All four arguments are checked before any field is assigned, so a null argument
            // throws ArgumentNullException and no field has changed.
            Always.RequiresNotNull(endpointUrlString, nameof(endpointUrlString));
            Always.RequiresNotNull(communicationProfile, nameof(communicationProfile));
            Always.RequiresNotNull(sessionId, nameof(sessionId));
            Always.RequiresNotNull(sessionName, nameof(sessionName));

            _communicationProfile = communicationProfile;
            _endpointUrlString = endpointUrlString;
            _sessionId = sessionId;
            _sessionName = sessionName;
        }

        [NotNull]
        [DefaultValue("")]
        [Description("The OPC UA communication profile actually used for the connection.")]
        [DisplayName("Communication Profile")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public UACommunicationProfile CommunicationProfile
        {
            [ThrowsNothing]
            get => _communicationProfile;

            // Rejects null through Always.PassThroughNonNull, which the Throws attribute declares
            // as ArgumentNullException; the other three non-null properties use the same pattern.
            [Throws(typeof(ArgumentNullException))]
            set => _communicationProfile = Always.PassThroughNonNull(value, nameof(value));
        }

        [Browsable(false)]
        [CanBeNull]
        [Category("Communication")]
        [DefaultValue(null)]
        [Description("The URL of the endpoint.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        public Uri EndpointUrl
        {
            // Derived on every read from EndpointUrlString through UriUtilities.SafeCreate. The
            // property is annotated as possibly null and as throwing nothing, so callers must
            // handle a missing Uri.
            [ThrowsNothing]
            get => UriUtilities.SafeCreate(EndpointUrlString);

            [ThrowsNothing]
            set
            {
                // A null Uri is ignored and the current string is kept, whereas the
                // EndpointUrlString setter throws on null.
                if (value != null)
                {
                    // OriginalString keeps the text the Uri was built from rather than a
                    // normalized form.
                    EndpointUrlString = value.OriginalString;
                }
            }
        }

        [DefaultValue("")]
        [Description("The URL string of the endpoint.")]
        [DisplayName("Endpoint URL String")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public string EndpointUrlString
        {
            [ThrowsNothing]
            get => _endpointUrlString;

            [Throws(typeof(ArgumentNullException))]
            set => _endpointUrlString = Always.PassThroughNonNull(value, nameof(value));
        }

        [Description("The OPC UA session Id.")]
        [DisplayName("Session Id")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public UANodeId SessionId
        {
            [ThrowsNothing]
            get => _sessionId;

            [Throws(typeof(ArgumentNullException))]
            set => _sessionId = Always.PassThroughNonNull(value, nameof(value));
        }

        [DefaultValue("")]
        [Description("The OPC UA session name.")]
        [DisplayName("Session Name")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public string SessionName
        {
            [ThrowsNothing]
            get => _sessionName;

            [Throws(typeof(ArgumentNullException))]
            set => _sessionName = Always.PassThroughNonNull(value, nameof(value));
        }

        [MustUseReturnValue]
        [ThrowsNothing]
        public override string ToString()
        {
            // Produces "[specifier] - [identifier] name". An empty session name leaves a trailing
            // space after the second closing bracket.
            return $"[{CommunicationProfile.Specifier}] - [{SessionId.Identifier}] {SessionName}";
        }

        [UsedImplicitly]
        [ThrowsNothing]
        private void ObjectInvariant()
        {
        }
    }
}

#pragma warning disable 1591

#region Components

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    ///     A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Resource1
    {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resource1()
        {
        }

        /// <summary>
        ///     Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BriviNex.EasyOpc.UA.Resource1", global::System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(Resource1)).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///     Overrides the current thread's CurrentUICulture property for all
        ///     resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///     Looks up a localized string similar to Value has status by which it is not Good. {0}.
        /// </summary>
        public static string IEasyUAClientExtension_MakeValueResult_StatusIsNotGoodFormat
        {
            get
            {
                return ResourceManager.GetString("IEasyUAClientExtension_MakeValueResult_StatusIsNotGoodFormat", resourceCulture);
            }
        }

        /// <summary>
        ///     Looks up a localized string similar to The user does not have permission to perform the requested operation. (0x801F0000).
        /// </summary>
        public static string UAServiceException_BadUserAccessDenied
        {
            get
            {
                return ResourceManager.GetString("UAServiceException_BadUserAccessDenied", resourceCulture);
            }
        }

        /// <summary>
        ///     Looks up a localized string similar to Remarks:.
        /// </summary>
        public static string UAServiceException_MakeMessage_Remarks
        {
            get
            {
                return ResourceManager.GetString("UAServiceException_MakeMessage_Remarks", resourceCulture);
            }
        }

        /// <summary>
        ///     Looks up a localized string similar to [{0} (0x{1:X8})].
        /// </summary>
        public static string UAServiceException_MakeMessage_ServiceResult
        {
            get
            {
                return ResourceManager.GetString("UAServiceException_MakeMessage_ServiceResult", resourceCulture);
            }
        }

        /// <summary>
        ///     Looks up a localized string similar to The HostName used to connect to the server does not match a HostName in the Certificate. (0x80130000).
        /// </summary>
        public static string UAServiceException_Remarks_BadCertificateHostNameInvalid
        {
            get
            {
                return ResourceManager.GetString("UAServiceException_Remarks_BadCertificateHostNameInvalid", resourceCulture);
            }
        }

        /// <summary>
        ///     Looks up a localized string similar to The certificate provided by the client is not complete. (0x80120000).
        /// </summary>
        public static string UAServiceException_Remarks_BadCertificateInvalid
        {
            get
            {
                return ResourceManager.GetString("UAServiceException_Remarks_BadCertificateInvalid", resourceCulture);
            }
        }

        /// <summary>
        ///     Looks up a localized string similar to The certification authority of the certificate provided by the client is not considered trusted by the server. (0x80120001).
        /// </summary>
        public static string UAServiceException_Remarks_BadCertificateUntrusted
        {
            get
            {
                return ResourceManager.GetString("UAServiceException_Remarks_BadCertificateUntrusted", resourceCulture);
            }
        }

        /// <summary>
        ///     Looks up a localized string similar to The server did not recognise the UserIdentityToken available in the client's certificate (0x80200000).
        /// </summary>
        public static string UAServiceException_Remarks_BadIdentityTokenRejected
        {
            get
            {
                return ResourceManager.GetString("UAServiceException_Remarks_BadIdentityTokenRejected", resourceCulture);
            }
        }

        /// <summary>
        ///     Looks up a localized string similar to The request could not be processed within the requested timeout. (0x800A0000).
        /// </summary>
        public static string UAServiceException_Remarks_BadRequestTimeout
        {
            get
            {
                return ResourceManager.GetString("UAServiceException_Remarks_BadRequestTimeout", resourceCulture);
            }
        }

        /// <summary>
        ///     Looks up a localized string similar to The referenced achannel does not exist, often because a Secure Token has timed-out. A Client should request a new Secure Token if it receives this from the Server ({0}).
        /// </summary>
        public static string UAServiceException_Remarks_BadSecureChannelClosed
        {
            get
            {
                return ResourceManager.GetString("UAServiceException_Remarks_BadSecureChannelClosed", resourceCulture);
            }
        }

        /// <summary>
        ///     Looks up a localized string similar to Bad_SecureChannelClosed (0x80860000).
        /// </summary>
        public static string UAServiceException_Remarks_BadSecureChannelClosed_BadSecureChannelClosed
        {
            get
            {
                return ResourceManager.GetString("UAServiceException_Remarks_BadSecureChannelClosed_BadSecureChannelClosed", resourceCulture);
            }
        }

        /// <summary>
        ///     Looks up a localized string similar to The requested operation has too many operands in the Server ({0}).
        /// </summary>
        public static string UAServiceException_Remarks_BadSecureChannelClosed_BadTcpMessageTooLarge
        {
            get
            {
                return ResourceManager.GetString("UAServiceException_Remarks_BadSecureChannelClosed_BadTcpMessageTooLarge", resourceCulture);
            }
        }

        /// <summary>
        ///     Looks up a localized string similar to A low level error has occurred, such as a network error or web server ({0}).
        /// </summary>
        public static string UAServiceException_Remarks_BadTcpInternalError
        {
            get
            {
                return ResourceManager.GetString("UAServiceException_Remarks_BadTcpInternalError", resourceCulture);
            }
        }

        /// <summary>
        ///     Looks up a localized string similar to Client likely specified an invalid URI for either a proxy or the Discovery server..
        /// </summary>
        public static string UAServiceException_Remarks_Zero_CouldNotCreateACertificateViaAProxy
        {
            get
            {
                return ResourceManager.GetString("UAServiceException_Remarks_Zero_CouldNotCreateACertificateViaAProxy", resourceCulture);
            }
        }

        /// <summary>
        ///     Looks up a localized string similar to ({0} (0x{1:X8})).
        /// </summary>
        public static string UAServiceException_ServiceResultMessage
        {
            get
            {
                return ResourceManager.GetString("UAServiceException_ServiceResultMessage", resourceCulture);
            }
        }

        /// <summary>
        ///     Looks up a localized string similar to StatusCode must not be null..
        /// </summary>
        public static string UAStatusCodeException_Serialization_StatusCode_Null
        {
            get
            {
                return ResourceManager.GetString("UAStatusCodeException_Serialization_StatusCode_Null", resourceCulture);
            }
        }
    }
}

#endregion

#pragma warning restore 1591

namespace BriviNex.BaseLib.IdentityModel.User
{
    // ReSharper disable CheckNamespace -- This form of class name must be preserved.
    /// <summary />
    [System.Diagnostics.DebuggerNonUserCode]
    public class Resource1
    {
        private static System.Resources.ResourceManager resourceMan;

        private static System.Globalization.CultureInfo resourceCulture;

        internal Resource1()
        {
        }

        /// <summary />
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(Resource1.resourceMan, null))
                {
                    System.Resources.ResourceManager temp=new System.Resources.ResourceManager("BriviNex.BaseLib.IdentityModel.User.Resource1",
                        System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(Resource1)).Assembly);
                    Resource1.resourceMan=temp;
                }
                return Resource1.resourceMan;
            }
        }
        /// <summary />
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Globalization.CultureInfo Culture
        {
            get
            {
                return Resource1.resourceCulture;
            }
            set
            {
                Resource1.resourceCulture=value;
            }
        }

        /// <summary />
        public static string AnonymousTokenInfo_CreateSecurityTokenProvider_NotConfigured
        {
            get
            {
                return ResourceManager.GetString("AnonymousTokenInfo_CreateSecurityTokenProvider_NotConfigured", resourceCulture);
            }
        }

        /// <summary />
        public static string KerberosTokenInfo_CreateSecurityTokenProvider_NotConfigured
        {
            get
            {
                return ResourceManager.GetString("KerberosTokenInfo_CreateSecurityTokenProvider_NotConfigured", resourceCulture);
            }
        }

        /// <summary />
        public static string UserNameTokenInfo_CreateSecurityTokenProvider_NotConfigured
        {
            get
            {
                return ResourceManager.GetString("UserNameTokenInfo_CreateSecurityTokenProvider_NotConfigured", resourceCulture);
            }
        }

        /// <summary />
        public static string X509CertificateTokenInfo_CreateSecurityTokenProvider_NotConfigured
        {
            get
            {
                return ResourceManager.GetString("X509CertificateTokenInfo_CreateSecurityTokenProvider_NotConfigured", resourceCulture);
            }
        }
    }
    // ReSharper restore CheckNamespace
}

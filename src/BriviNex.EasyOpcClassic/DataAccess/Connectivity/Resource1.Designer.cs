using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;

namespace BriviNex.EasyOpc.DataAccess.Connectivity
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [DebuggerNonUserCode]
    internal class Resource1
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resource1()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BriviNex.EasyOpc.DataAccess.Connectivity.Resource1",
                        typeof(Resource1).Assembly);
                    resourceMan = temp;
                }

                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>
        ///   Looks up a localized string similar to Specified value, of CLR type '{0}', cannot be converted to a DAItemPointReadParameters instance..
        /// </summary>
        internal static string DAItemPointReadParametersTypeConverter_ConvertTo_DAItemPointReadParameters => ResourceManager.GetString("DAItemPointReadParametersTypeConverter_ConvertTo_DAItemPointReadParameters", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Specified value, of CLR type '{0}', cannot be converted to a DAItemPointSubscribeParameters instance..
        /// </summary>
        internal static string DAItemPointSubscribeParametersTypeConverter_ConvertTo_DAItemPointSubscribeParameters => ResourceManager.GetString("DAItemPointSubscribeParametersTypeConverter_ConvertTo_DAItemPointSubscribeParameters", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Specified value, of CLR type '{0}', cannot be converted to a DAPropertyPoint instance..
        /// </summary>
        internal static string DAPropertyPointTypeConverter_ConvertTo_DAPropertyPoint => ResourceManager.GetString("DAPropertyPointTypeConverter_ConvertTo_DAPropertyPoint", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Specified value, of CLR type '{0}', cannot be converted to a DAItemPoint instance..
        /// </summary>
        internal static string DAItemPointTypeConverter_ConvertTo_DAItemPoint => ResourceManager.GetString("DAItemPointTypeConverter_ConvertTo_DAItemPoint", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Specified value, of CLR type '{0}', cannot be converted to a DAItemPointWriteParameters instance..
        /// </summary>
        internal static string DAItemPointWriteParametersTypeConverter_ConvertTo_DAItemPointWriteParameters => ResourceManager.GetString("DAItemPointWriteParametersTypeConverter_ConvertTo_DAItemPointWriteParameters", resourceCulture);

        internal static string DAConnectivity_Configuration_NotADAConnectivityConfiguration => ResourceManager.GetString("DAConnectivity_Configuration_NotADAConnectivityConfiguration", resourceCulture);
    }
}

namespace BriviNex.EasyOpc.UA.Extensions
{
    #region Resource support
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resource1
    {
        private static System.Resources.ResourceManager resourceMan;

        private static System.Globalization.CultureInfo resourceCulture;

        internal Resource1()
        {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    resourceMan = new System.Resources.ResourceManager("BriviNex.EasyOpc.UA.Extensions.Resource1", typeof(Resource1).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture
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

        internal static string EasyUAClientExtension_CastResultNotNullProjection_NullValueReturned
        {
            get
            {
                return ResourceManager.GetString("EasyUAClientExtension_CastResultNotNullProjection_NullValueReturned", resourceCulture);
            }
        }

        internal static string EasyUAClientExtension_ReadValueRank_InvalidValueRankReturned
        {
            get
            {
                return ResourceManager.GetString("EasyUAClientExtension_ReadValueRank_InvalidValueRankReturned", resourceCulture);
            }
        }

        internal static string EasyUAClientExtension_ReadValueRank_NullValueRankReturned
        {
            get
            {
                return ResourceManager.GetString("EasyUAClientExtension_ReadValueRank_NullValueRankReturned", resourceCulture);
            }
        }
    }
    #endregion
}

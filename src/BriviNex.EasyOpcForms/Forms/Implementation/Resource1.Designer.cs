namespace BriviNex.EasyOpc.Forms.Implementation
{
    /// <summary>
    /// A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCode]
    internal class Resource1
    {
        private static System.Resources.ResourceManager resourceMan;

        private static System.Globalization.CultureInfo resourceCulture;

        internal Resource1()
        {
        }

        /// <summary>
        /// Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new System.Resources.ResourceManager("BriviNex.EasyOpc.Forms.Internal.Resource1", typeof(Resource1).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Overrides the current thread's CurrentUICulture property for all
        /// resource lookups using this strongly typed resource class.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string ServerDescriptorContent_GetRichText_LocationLabel
        {
            get { return ResourceManager.GetString("ServerDescriptorContent_GetRichText_LocationLabel", resourceCulture); }
        }

        internal static string ServerDescriptorContent_GetRichText_ServerClassLabel
        {
            get { return ResourceManager.GetString("ServerDescriptorContent_GetRichText_ServerClassLabel", resourceCulture); }
        }

        internal static string ServerDescriptorContent_GetRichText_TechnologyLabel
        {
            get { return ResourceManager.GetString("ServerDescriptorContent_GetRichText_TechnologyLabel", resourceCulture); }
        }

        internal static string ServerDescriptorContent_GetRichText_UrlLabel
        {
            get { return ResourceManager.GetString("ServerDescriptorContent_GetRichText_UrlLabel", resourceCulture); }
        }

        internal static string ServerElementContent_GetRichText_TechnologyLabel
        {
            get { return ResourceManager.GetString("ServerElementContent_GetRichText_TechnologyLabel", resourceCulture); }
        }
    }
}

namespace BriviNex.EasyOpc
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings of the <c>BriviNex.EasyOpc</c> namespace.
    /// </summary>
    /// <remarks>
    /// Used by <c>OpcUtilities</c>, <c>Internal.ServerDescriptorConverter</c> and <c>LiveMapping.CommonMappingContext</c>.
    /// The strings are in Resource1.resx next to this file.
    /// </remarks>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource1
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resource1()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BriviNex.EasyOpc.Resource1", typeof(Resource1).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>
        ///   Looks up a localized string similar to Specified value, of CLR type '{0}', cannot be converted to a ServerDescriptor instance..
        /// </summary>
        internal static string ServerDescriptorConverter_ConvertTo_NotAServerDescriptor => ResourceManager.GetString("ServerDescriptorConverter_ConvertTo_NotAServerDescriptor", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to The value of CLR type '{0}' cannot be converted to type '{1}'..
        /// </summary>
        internal static string Utilities_ConvertTo_CannotConvert => ResourceManager.GetString("Utilities_ConvertTo_CannotConvert", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to The conversion resulted in a null reference, but a non-null value was required..
        /// </summary>
        internal static string Utilities_ConvertToNonNull_NullResult => ResourceManager.GetString("Utilities_ConvertToNonNull_NullResult", resourceCulture);
        /// <summary>
        ///   Looks up a localized string similar to A server attribute with a URL string cannot also give a machine name or a server class..
        /// </summary>
        internal static string CommonMappingContext_ApplyMemberMappingDefinition_CannotCombineMachineNameOrServerClassWithUrlStringInServerAttribute => ResourceManager.GetString("CommonMappingContext_ApplyMemberMappingDefinition_CannotCombineMachineNameOrServerClassWithUrlStringInServerAttribute", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to A server attribute without a URL string must give the server class..
        /// </summary>
        internal static string MappingContext_ApplyMemberMappingDefinition_ServerAttributeMissingServerClass => ResourceManager.GetString("MappingContext_ApplyMemberMappingDefinition_ServerAttributeMissingServerClass", resourceCulture);
    }
}

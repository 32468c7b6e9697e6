namespace BriviNex.EasyOpc.UA.Connectivity.Implementation
{
    #region Resource1

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BriviNex.EasyOpc.UA.Connectivity.Implementation.Resource1", typeof(Resource1).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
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

        internal static string UAAttributePointReadParametersTypeConverter_ConvertTo_UAAttributePointReadParameters
        {
            get
            {
                return ResourceManager.GetString("UAAttributePointReadParametersTypeConverter_ConvertTo_UAAttributePointReadParameters", resourceCulture);
            }
        }

        internal static string UAAttributePointSubscribeParametersTypeConverter_ConvertTo_UAAttributePointSubscribeParameters
        {
            get
            {
                return ResourceManager.GetString("UAAttributePointSubscribeParametersTypeConverter_ConvertTo_UAAttributePointSubscribeParameters", resourceCulture);
            }
        }

        internal static string UAAttributePointTypeConverter_ConvertTo_UAAttributePoint
        {
            get
            {
                return ResourceManager.GetString("UAAttributePointTypeConverter_ConvertTo_UAAttributePoint", resourceCulture);
            }
        }

        internal static string UAAttributePointWriteParametersTypeConverter_ConvertTo_UAAttributePointWriteParameters
        {
            get
            {
                return ResourceManager.GetString("UAAttributePointWriteParametersTypeConverter_ConvertTo_UAAttributePointWriteParameters", resourceCulture);
            }
        }
    }

    #endregion
}

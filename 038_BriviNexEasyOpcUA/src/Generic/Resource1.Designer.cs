using System.Reflection;

namespace BriviNex.EasyOpc.UA.Generic
{
    [System.Diagnostics.DebuggerNonUserCode]
    public class Resource1
    {
        private static System.Resources.ResourceManager resourceMan;

        private static System.Globalization.CultureInfo resourceCulture;

        internal Resource1()
        {
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("BriviNex.EasyOpc.UA.Generic.Resource1", IntrospectionExtensions.GetTypeInfo(typeof(Resource1)).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Globalization.CultureInfo Culture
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

        public static string EasyUADataChangeNotificationEventArgs_CheckAttributeData_IncompatibleType
        {
            get
            {
                return ResourceManager.GetString("EasyUADataChangeNotificationEventArgs_CheckAttributeData_IncompatibleType", resourceCulture);
            }
        }

        public static string UAAttributeData_CheckValue_IncompatibleType
        {
            get
            {
                return ResourceManager.GetString("UAAttributeData_CheckValue_IncompatibleType", resourceCulture);
            }
        }

        public static string UAAttributeDataResult_CheckAttributeData_IncompatibleType
        {
            get
            {
                return ResourceManager.GetString("UAAttributeDataResult_CheckAttributeData_IncompatibleType", resourceCulture);
            }
        }
    }
}

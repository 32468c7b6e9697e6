using System.Reflection;
using System.Diagnostics;
using System.ComponentModel;
using System.Globalization;
using System.Resources;

namespace BriviNex.EasyOpc.UA.AddressSpace
{
    [DebuggerNonUserCode()]
    public class Resource1
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal Resource1()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    ResourceManager temp0 = new ResourceManager("BriviNex.EasyOpc.UA.AddressSpace.Resource1", typeof(Resource1).GetTypeInfo().Assembly);
                    resourceMan = temp0;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static CultureInfo Culture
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
        /// Looks up a localized string similar to Cannot add UANodeElement to the collection - BrowseName is null..
        /// </summary>
        public static string UANodeElementCollection_GetKeyForItem_BrowseName_Null
        {
            get
            {
                return ResourceManager.GetString("UANodeElementCollection_GetKeyForItem_BrowseName_Null", resourceCulture);
            }
        }
    }
}

using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace BriviNex.BaseLib.Collections.ObjectModel.Extensions
{
/// <summary>
/// A strongly-typed resource class, for looking up localized strings, etc.
/// </summary>
[DebuggerNonUserCode]
public class Resource1
{
    private static ResourceManager resourceMan;

    private static CultureInfo resourceCulture;

    internal Resource1() {
    }

    /// <summary>
    /// Returns the cached ResourceManager instance used by this class.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public static ResourceManager ResourceManager {
        get {
            if (resourceMan == null) {
                var temp = new ResourceManager("BriviNex.BaseLib.Collections.ObjectModel.Extensions.Resource1",
                    typeof(Resource1).GetTypeInfo().Assembly);
                resourceMan = temp;
            }
            return resourceMan;
        }
    }

    /// <summary>
    /// Overrides the current thread's CurrentUICulture property for all
    /// resource lookups using this strongly typed resource class.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public static CultureInfo Culture {
        get {
            return resourceCulture;
        }
        set {
            resourceCulture = value;
        }
    }

    public static string ICollectionExtension_NonExistingItem {
        get {
            return ResourceManager.GetString("ICollectionExtension_NonExistingItem", resourceCulture);
        }
    }

    public static string KeyedCollectionExtension_ExistingItem {
        get {
            return ResourceManager.GetString("KeyedCollectionExtension_ExistingItem", resourceCulture);
        }
    }
}
}

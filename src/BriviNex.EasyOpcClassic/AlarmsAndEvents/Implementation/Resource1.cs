using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Implementation;

[GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
[DebuggerNonUserCode()]
internal class Resource1
{
    internal Resource1()
    {
    }

    private static ResourceManager resourceMan;

    private static CultureInfo resourceCulture;

    /// <summary>
    ///   Returns the cached ResourceManager instance used by this class.
    /// </summary>
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    internal static ResourceManager ResourceManager
    {
        get
        {
            if (object.ReferenceEquals(resourceMan, null))
            {
                ResourceManager temp = new ResourceManager("BriviNex.EasyOpc.AlarmsAndEvents.Implementation.Resource1", typeof(Resource1).Assembly);
                resourceMan = temp;
            }
            return resourceMan;
        }
    }

    /// <summary>
    ///   Overrides the current thread's CurrentUICulture property for all
    ///   resource lookups using this strongly typed resource class.
    /// </summary>
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    internal static CultureInfo Culture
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
    ///   Looks up a localized string similar to Value is not a valid AEEventType..
    /// </summary>
    internal static string AEEventTypeConverter_ConvertTo_NotAEEventType
    {
        get
        {
            return ResourceManager.GetString("AEEventTypeConverter_ConvertTo_NotAEEventType", resourceCulture);
        }
    }
}

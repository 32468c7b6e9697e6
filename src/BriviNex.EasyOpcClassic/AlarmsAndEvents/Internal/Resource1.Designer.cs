using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Internal;

[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
[DebuggerNonUserCode]
internal class Resource1
{
    private static ResourceManager resourceMan = null!;

    private static CultureInfo resourceCulture = null!;

    internal Resource1()
    {
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal static ResourceManager ResourceManager
    {
        get
        {
            if (object.ReferenceEquals(resourceMan, null))
            {
                ResourceManager temp = new ResourceManager("BriviNex.EasyOpc.AlarmsAndEvents.Internal.Resource1",
                    typeof(Resource1).Assembly);
                resourceMan = temp;
            }

            return resourceMan;
        }
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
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

    internal static string SimulatedEasyAEClient_BrowseNodes_NoParentBrowsePath =>
        ResourceManager.GetString("SimulatedEasyAEClient_BrowseNodes_NoParentBrowsePath", resourceCulture)!;

    internal static string SimulatedEasyAEClient_BrowseNodes_ParentNotAnArea =>
        ResourceManager.GetString("SimulatedEasyAEClient_BrowseNodes_ParentNotAnArea", resourceCulture)!;

    internal static string SimulatedEasyAEClient_GetComponent_ClsidNotFound =>
        ResourceManager.GetString("SimulatedEasyAEClient_GetComponent_ClsidNotFound", resourceCulture)!;
}

using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace BriviNex.EasyOpc.UA.Navigation;

[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
[DebuggerNonUserCode]
internal class Resource1
{
    private static ResourceManager? resourceMan;

    private static CultureInfo? resourceCulture;

    internal Resource1()
    {
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal static ResourceManager ResourceManager
    {
        get
        {
            if (resourceMan == null)
            {
                resourceMan = new ResourceManager("BriviNex.EasyOpc.UA.Navigation.Resource1", typeof(Resource1).Assembly);
            }
            return resourceMan;
        }
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal static CultureInfo? Culture
    {
        get { return resourceCulture; }
        set { resourceCulture = value; }
    }

    internal static string? UABrowsePathElement_UABrowsePathElement_NotAnyHierarchicalOrAnyComponent
    {
        get
        {
            return ResourceManager.GetString("UABrowsePathElement_UABrowsePathElement_NotAnyHierarchicalOrAnyComponent", resourceCulture);
        }
    }
}

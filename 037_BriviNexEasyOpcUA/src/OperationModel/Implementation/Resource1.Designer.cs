using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace BriviNex.EasyOpc.UA.OperationModel.Implementation;

/// <summary>
/// A strongly-typed resource class, for looking up localized strings.
/// </summary>
[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
[DebuggerNonUserCode]
internal class Resource1
{
    private static ResourceManager resourceMan;

    private static CultureInfo resourceCulture;

    internal Resource1()
    {
    }

    /// <summary>
    /// Returns the cached ResourceManager instance used by this class.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal static ResourceManager ResourceManager
    {
        get
        {
            if (resourceMan == null)
            {
                resourceMan = new ResourceManager("BriviNex.EasyOpc.UA.OperationModel.Implementation.Resource1", typeof(Resource1).Assembly);
            }
            return resourceMan;
        }
    }

    /// <summary>
    /// Overrides the current thread's CurrentUICulture property for all
    /// resource lookups using this strongly typed resource class.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal static CultureInfo Culture
    {
        get => resourceCulture;
        set => resourceCulture = value;
    }

    internal static string UALogicalException_Create_IntroFormat =>
        ResourceManager.GetString("UALogicalException_Create_IntroFormat", resourceCulture);

    internal static string UAMonitoredItemArgumentsConverter_ConvertTo_NotAUAMonitoredItemArguments =>
        ResourceManager.GetString("UAMonitoredItemArgumentsConverter_ConvertTo_NotAUAMonitoredItemArguments", resourceCulture);
}

using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace BriviNex.BaseLib.Shell
{
/// <summary>
/// A strongly-typed resource class, for looking up localized strings, etc.
/// </summary>
[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
[DebuggerNonUserCode]
internal class
    Resource1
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
                resourceMan = new ResourceManager("BriviNex.BaseLib.Shell.Resource1", typeof(Resource1).Assembly);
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
        get { return resourceCulture; }
        set { resourceCulture = value; }
    }

    internal static string ShellException_DefaultMessage =>
        ResourceManager.GetString("ShellException_DefaultMessage", resourceCulture);

    internal static string ShellFunctions_GetFolderFilterSiteType_NotFound =>
        ResourceManager.GetString("ShellFunctions_GetFolderFilterSiteType_NotFound", resourceCulture);

    internal static string ShellFunctions_GetFolderFilterType_NotFound =>
        ResourceManager.GetString("ShellFunctions_GetFolderFilterType_NotFound", resourceCulture);

    internal static string ShellFunctions_GetMallocType_NotFound =>
        ResourceManager.GetString("ShellFunctions_GetMallocType_NotFound", resourceCulture);

    internal static string ShellFunctions_GetShellFolder_NotFound =>
        ResourceManager.GetString("ShellFunctions_GetShellFolder_NotFound", resourceCulture);

    internal static string ShellFunctions_GetShellFolderType_NotFound =>
        ResourceManager.GetString("ShellFunctions_GetShellFolderType_NotFound", resourceCulture);
}
}

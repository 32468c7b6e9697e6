using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;

namespace BriviNex.BaseLib.ObjectSpace.Implementation
{

/// <summary>
///   A strongly-typed resource class, for looking up localized strings, etc.
/// </summary>
[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
[CompilerGenerated]
[DebuggerNonUserCode]
internal class Resource1
{
    private static ResourceManager resourceMan;

    private static CultureInfo resourceCulture;

    // ReSharper disable once UnusedMember.Local
    internal Resource1()
    {
    }

    /// <summary>
    ///   Returns the cached ResourceManager instance used by this class.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal static ResourceManager ResourceManager
    {
        get
        {
            if (ReferenceEquals(resourceMan, null)) {
                var temp = new ResourceManager("BriviNex.BaseLib.ObjectSpace.Implementation.Resource1", typeof (Resource1).Assembly);
                resourceMan = temp;
            }
            return resourceMan;
        }
    }

    /// <summary>
    ///   Overrides the current thread's CurrentUICulture property for all resource lookups using this strongly typed resource class.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal static CultureInfo Culture
    {
        get { return resourceCulture; }
        set { resourceCulture = value; }
    }

    /// <summary>
    ///   Looks up a localized string similar to Cannot convert an object to a BranchFrontEnd object..
    /// </summary>
    internal static string BranchFrontEndConverter_ConvertTo_NotABranchFrontEnd
    {
        get { return ResourceManager.GetString("BranchFrontEndConverter_ConvertTo_NotABranchFrontEnd", resourceCulture); }
    }

    /// <summary>
    ///   Looks up a localized string similar to Cannot convert an object to a LeafFrontEnd object..
    /// </summary>
    internal static string LeafFrontEndConverter_ConvertTo_NotALeafFrontEnd
    {
        get { return ResourceManager.GetString("LeafFrontEndConverter_ConvertTo_NotALeafFrontEnd", resourceCulture); }
    }

    /// <summary>
    ///   Looks up a localized string similar to Cannot convert an object to a NodeCollection object..
    /// </summary>
    internal static string NodeCollectionConverter_ConvertTo_NotANodeCollection
    {
        get { return ResourceManager.GetString("NodeCollectionConverter_ConvertTo_NotANodeCollection", resourceCulture); }
    }
}

} // namespace BriviNex.BaseLib.ObjectSpace.Implementation

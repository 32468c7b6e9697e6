using System.Diagnostics;
using System.Reflection;
using System.Resources;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Diagnostics;

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
[DebuggerNonUserCode]
internal class Resource2
{
    private static ResourceManager resourceMan;
    private static System.Globalization.CultureInfo resourceCulture;

    internal Resource2() { }

    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Resources.ResourceManager ResourceManager
    {
        get
        {
            if (ReferenceEquals(resourceMan, null))
            {
                ResourceManager temp = new ResourceManager("BriviNex.BaseLib.Diagnostics.Resource2", typeof(Resource2).GetTypeInfo().Assembly);
                resourceMan = temp;
            }
            return resourceMan;
        }
    }

    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static System.Globalization.CultureInfo Culture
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

    internal static string SymbolicCounters_Increment_The_symbolic_counter_Id_must_be_neither_null_nor_empty_
    {
        get
        {
            return ResourceManager.GetString("SymbolicCounters_Increment_The_symbolic_counter_Id_must_be_neither_null_no" +
                    "r_empty_", resourceCulture);
        }
    }

    internal static string SymbolicCounters_Increment_The_symbolic_counter_tag_must_be_neither_null_nor_empty_
    {
        get
        {
            return ResourceManager.GetString("SymbolicCounters_Increment_The_symbolic_counter_tag_must_be_neither_null_" +
                    "nor_empty_", resourceCulture);
        }
    }
}

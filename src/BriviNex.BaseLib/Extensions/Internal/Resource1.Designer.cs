namespace BriviNex.BaseLib.Extensions.Internal;

[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
internal class Resource1
{

    private static global::System.Resources.ResourceManager resourceMan;

    private static global::System.Globalization.CultureInfo resourceCulture;

    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal Resource1()
    {
    }

    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Resources.ResourceManager ResourceManager
    {
        get
        {
            if ((resourceMan == null))
            {
                global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BriviNex.BaseLib.Extensions.Internal.Resource1", typeof(Resource1).Assembly);
                resourceMan = temp;
            }
            return resourceMan;
        }
    }

    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Globalization.CultureInfo Culture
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
    ///   Looks up a localized string similar to The radix must be greater than or equal to 2..
    /// </summary>
    internal static string Int64Extension_ToStringRadix_The_radix_must_be_greater_than_or_equal_to_2_
    {
        get
        {
            return ResourceManager.GetString("Int64Extension_ToStringRadix_The_radix_must_be_greater_than_or_equal_t" +
                    "o_2_", resourceCulture);
        }
    }

    /// <summary>
    ///   Looks up a localized string similar to The radix must be less than or equal to 36..
    /// </summary>
    internal static string Int64Extension_ToStringRadix_The_radix_must_be_less_than_or_equal_to_36_
    {
        get
        {
            return ResourceManager.GetString("Int64Extension_ToStringRadix_The_radix_must_be_less_than_or_equal_to_3" +
                    "6_", resourceCulture);
        }
    }

    /// <summary>
    ///   Looks up a localized string for the failure to create an instance from a null object descriptor.
    /// </summary>
    internal static string ObjectDescriptorExtension_CreateInstance_Cannot_create_an_instance_from_a_null_object_descriptor_ {
		get
		{
			return ResourceManager.GetString("ObjectDescriptorExtension_CreateInstance_Cannot_create_an_instance_from_a_null_object_descriptor_", resourceCulture);
		}
	}
}

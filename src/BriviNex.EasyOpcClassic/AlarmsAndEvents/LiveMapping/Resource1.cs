// ReSharper disable InconsistentNaming

namespace BriviNex.EasyOpc.AlarmsAndEvents.LiveMapping
{

using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;


/// <summary>
/// A strongly-typed resource class, for looking up localized strings, etc.
/// </summary>

[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
[DebuggerNonUserCode]
// ReSharper disable once ClassNeverInstantiated.Global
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
			if (object.ReferenceEquals(resourceMan, null))
			{
				var temp = new ResourceManager
                (
                    "BriviNex.EasyOpc.AlarmsAndEvents.LiveMapping.Resource1",
                    typeof(Resource1).Assembly);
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
	internal static CultureInfo Culture
	{
		get => resourceCulture;
        set => resourceCulture = value;
    }
}

}

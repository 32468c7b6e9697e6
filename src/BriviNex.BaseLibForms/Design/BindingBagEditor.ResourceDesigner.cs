using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;

namespace BriviNex.BaseLib.Forms.Design
{

[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
[DebuggerNonUserCode]
internal class Resource1
{
    private static global::System.Resources.ResourceManager resourceMan;

    private static global::System.Globalization.CultureInfo resourceCulture;

    internal Resource1()
    {
    }
    
    internal static string BindingBagEditor_CreateItem_NullBindingProvider => ResourceManager.GetString("BindingBagEditor_CreateItem_NullBindingProvider", resourceCulture);
    
    internal static string BindingBagEditorForm_CreateItem_NullBindingBagEditor => ResourceManager.GetString("BindingBagEditorForm_CreateItem_NullBindingBagEditor", resourceCulture);
    
    internal static string BindingBagEditorForm_CreateItem_NullBindingProvider => ResourceManager.GetString("BindingBagEditorForm_CreateItem_NullBindingProvider", resourceCulture);
    
    internal static string BindingBagEditorForm_NoBindingTypesAvailable => ResourceManager.GetString("BindingBagEditorForm_NoBindingTypesAvailable", resourceCulture);

    internal static string BindingBagEditorForm_NoBindingTypesAvailable_Details => ResourceManager.GetString("BindingBagEditorForm_NoBindingTypesAvailable_Details", resourceCulture);
    
    internal static string BindingExtenderDesigner_BindingErrorsCaption => ResourceManager.GetString("BindingExtenderDesigner_BindingErrorsCaption", resourceCulture);
    
    internal static string BindingExtenderDesigner_GetExtendeeVerbs_EditLiveBindings => ResourceManager.GetString("BindingExtenderDesigner_GetExtendeeVerbs_EditLiveBindings", resourceCulture);
    
    internal static string BindingExtenderDesigner_GetExtendeeVerbs_RemoveLiveBindings => ResourceManager.GetString("BindingExtenderDesigner_GetExtendeeVerbs_RemoveLiveBindings", resourceCulture);
    
    internal static string BindingExtenderDesigner_Verbs_DesignOffline => ResourceManager.GetString("BindingExtenderDesigner_Verbs_DesignOffline", resourceCulture);
    
    internal static string BindingExtenderDesigner_Verbs_DesignOnline => ResourceManager.GetString("BindingExtenderDesigner_Verbs_DesignOnline", resourceCulture);
    
    internal static Bitmap close {
        get {
            var obj = ResourceManager.GetObject("close", resourceCulture);
            return (global::System.Drawing.Bitmap)(obj);
        }
    }
    
    internal static string CollectionEditor2_CloseButtonText => ResourceManager.GetString("CollectionEditor2_CloseButtonText", resourceCulture);
    
    internal static string ConcreteCommonDialogDesigner_Verbs_TestDialog => ResourceManager.GetString("ConcreteCommonDialogDesigner_Verbs_TestDialog", resourceCulture);

    internal static global::System.Drawing.Icon if_ping_pong_310315
    {
        get
        {
            object obj = ResourceManager.GetObject("if_ping_pong_310315", resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
    }
    
    internal static global::System.Drawing.Icon Oxygen_Icons_org_Oxygen_Actions_network_connect {
        get {
            var obj = ResourceManager.GetObject("Oxygen_Icons_org_Oxygen_Actions_network_connect", resourceCulture);
            return (global::System.Drawing.Icon)(obj);
        }
    }
    
    internal static string PointBinderDesigner_GetExtendeeVerbs_BindToPoint => ResourceManager.GetString("PointBinderDesigner_GetExtendeeVerbs_BindToPoint", resourceCulture);
    
    /// <summary>
    ///   Returns the cached ResourceManager instance used by this class.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal static global::System.Resources.ResourceManager ResourceManager {
        get {
            if (object.ReferenceEquals(resourceMan, null)) {
                System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BriviNex.BaseLib.Forms.Design.Resource1", typeof(Resource1).Assembly);
                resourceMan = temp;
            }
            return resourceMan;
        }
    }
    
    /// <summary>
    ///   Overrides the current thread's CurrentUICulture property for all
    ///   resource lookups using this strongly typed resource class.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal static global::System.Globalization.CultureInfo Culture {
        get { return resourceCulture; }
        set { resourceCulture = value; }
    }
}
}

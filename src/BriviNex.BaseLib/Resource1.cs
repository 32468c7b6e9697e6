/*
 * Serves named localized strings, each looked up by key through one ResourceManager that reads the
 * "BriviNex.BaseLib.Resource1" resources embedded in this class's own assembly. The manager is
 * created on first use and then reused by every string property. Each property passes its own key
 * and the Culture value to GetString. While Culture is null, lookups follow the current UI
 * culture. A key missing from the resources yields null at run time, even though the properties
 * are typed non-nullable.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Resources;
using JetBrains.Annotations;

namespace BriviNex.BaseLib;

/// <summary>
/// A strongly-typed resource class, for looking up localized strings, etc.
/// </summary>
// Class generated automatically by the .resx/.Designer.cs file update process. Do not modify the
// class if you are going to update it using this process; modify the .resx file instead.
[DebuggerNonUserCode]
public class Resource1
{
    /// <summary>
    /// Cached manager; stays null until ResourceManager is first read.
    /// </summary>
    private static ResourceManager? resourceMan;
    private static CultureInfo? resourceCulture;

#pragma warning disable 1591
    /// <summary>
    /// Internal, so code outside this assembly cannot create instances; callers use the static
    /// members instead.
    /// </summary>
    internal Resource1()
    {
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public static ResourceManager ResourceManager
    {
        get
        {
            // The field is read once into a local, so this getter always returns a non-null
            // manager. If two threads race on first use, each may create a manager, and the last
            // write is kept in the field.
            ResourceManager? temp = resourceMan;
            // ReSharper disable once ConditionIsAlwaysTrueOrFalse
            if (temp == null)
            {
                temp = new ResourceManager("BriviNex.BaseLib.Resource1", typeof(Resource1).GetTypeInfo().Assembly);
                resourceMan = temp;
            }
            return temp;
        }
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public static CultureInfo? Culture
    {
        get { return resourceCulture; }
        // Affects every later property read. Setting null goes back to the current UI culture.
        set { resourceCulture = value; }
    }

    public static string AttributeNotFoundException_DefaultMessage
    {
        get { return ResourceManager.GetString("AttributeNotFoundException_DefaultMessage", resourceCulture)!; }
    }

    public static string GenericError_DefaultMessage_Format
    {
        get { return ResourceManager.GetString("GenericError_DefaultMessage_Format", resourceCulture)!; }
    }

    public static string HashSetExtension_ExistingItem
    {
        get { return ResourceManager.GetString("HashSetExtension_ExistingItem", resourceCulture)!; }
    }

    public static string HashSetExtension_NonExistingItem
    {
        get { return ResourceManager.GetString("HashSetExtension_NonExistingItem", resourceCulture)!; }
    }

    public static string MemberNotFoundException_DefaultMessage
    {
        get { return ResourceManager.GetString("MemberNotFoundException_DefaultMessage", resourceCulture)!; }
    }

    public static string OutOfSlotsException_DefaultMessage
    {
        get { return ResourceManager.GetString("OutOfSlotsException_DefaultMessage", resourceCulture)!; }
    }

    public static string QueueOverflowException_DefaultMessage
    {
        get { return ResourceManager.GetString("QueueOverflowException_DefaultMessage", resourceCulture)!; }
    }

    public static string ResultException_Message_Default
    {
        get { return ResourceManager.GetString("ResultException_Message_Default", resourceCulture)!; }
    }

    public static string ResultException_MessageFormat_Method
    {
        get { return ResourceManager.GetString("ResultException_MessageFormat_Method", resourceCulture)!; }
    }

    public static string ResultException_MessageFormat_Method_ParamName
    {
        get { return ResourceManager.GetString("ResultException_MessageFormat_Method_ParamName", resourceCulture)!; }
    }
#pragma warning restore 1591
}

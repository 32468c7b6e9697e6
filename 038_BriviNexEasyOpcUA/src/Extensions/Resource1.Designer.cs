namespace BriviNex.EasyOpc.UA.Extensions;

#region Using Directives

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Resources;

#endregion

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   A class, containing a strongly-typed resource class, for looking up
///             localized strings, etc. </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

[DebuggerNonUserCode]
public class Resource1
{
    private static ResourceManager resourceMan;

    private static System.Globalization.CultureInfo resourceCulture;

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>   Constructor that prevents a default instance of this class from being created. </summary>
    ////////////////////////////////////////////////////////////////////////////////////////////////////
    // ReSharper disable once UnusedMember.Global
    internal Resource1()
    {
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>   Gets the <see cref="ResourceManager">Resource manager</see> . </summary>
    ///
    /// <value> The resource manager. </value>
    ////////////////////////////////////////////////////////////////////////////////////////////////////
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public static ResourceManager ResourceManager
    {
        get
        {
            if (resourceMan == null)
            {
                var temp = new ResourceManager($"{nameof(BriviNex)}.{nameof(EasyOpc)}.{nameof(UA)}.{nameof(Extensions)}.{nameof(Resource1)}",
                    typeof(Resource1).GetTypeInfo().Assembly);
                resourceMan = temp;
            }

            return resourceMan;

        }
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    ///     Overrides the current thread's CurrentUICulture property for all resource lookups using this
    ///     strongly typed resource class.
    /// </summary>
    ///
    /// <value> The culture. </value>
    ////////////////////////////////////////////////////////////////////////////////////////////////////
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public static System.Globalization.CultureInfo Culture
    {
        get => resourceCulture;
        set => resourceCulture = value;
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    ///     Looks up a localized string similar to Multiple nodes ({0}) returned by the given parameters..
    /// </summary>
    ///
    /// <value> The easy ua client extension browse single node multiple nodes returned. </value>
    ////////////////////////////////////////////////////////////////////////////////////////////////////
    // ReSharper disable once MemberCanBePrivate.Global
    public static string EasyUAClientExtension_BrowseSingleNode_MultipleNodesReturned =>
        ResourceManager.GetString("EasyUAClientExtension_BrowseSingleNode_MultipleNodesReturned", resourceCulture);

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>   Looks up a localized string similar to No nodes returned by the given parameters.. </summary>
    ///
    /// <value> The easy ua client extension browse single node no nodes returned. </value>
    ////////////////////////////////////////////////////////////////////////////////////////////////////
    // ReSharper disable once MemberCanBePrivate.Global
    public static string EasyUAClientExtension_BrowseSingleNode_NoNodesReturned =>
        ResourceManager.GetString("EasyUAClientExtension_BrowseSingleNode_NoNodesReturned", resourceCulture);

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>   Looks up a localized string similar to Data Type of the specified node could not be read (null returned).. </summary>
    ///
    /// <value> The easy ua client extension read data type null data type returned. </value>
    ////////////////////////////////////////////////////////////////////////////////////////////////////
    // ReSharper disable once MemberCanBePrivate.Global
    public static string EasyUAClientExtension_ReadDataType_NullDataTypeReturned =>
        ResourceManager.GetString("EasyUAClientExtension_ReadDataType_NullDataTypeReturned", resourceCulture);

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>   Looks up a localized string similar to ValueRank of the specified node has an invalid value (&lt; -3 or = 0).. </summary>
    ///
    /// <value> The easy ua client extension read value rank invalid value rank returned. </value>
    ////////////////////////////////////////////////////////////////////////////////////////////////////
    // ReSharper disable once MemberCanBePrivate.Global
    public static string EasyUAClientExtension_ReadValueRank_InvalidValueRankReturned =>
        ResourceManager.GetString("EasyUAClientExtension_ReadValueRank_InvalidValueRankReturned", resourceCulture);

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    ///     Looks up a localized string similar to ValueRank of the specified node could not be read (null returned)..
    /// </summary>
    ///
    /// <value> The easy ua client extension read value rank null value rank returned. </value>
    ////////////////////////////////////////////////////////////////////////////////////////////////////
    // ReSharper disable once MemberCanBePrivate.Global
    public static string EasyUAClientExtension_ReadValueRank_NullValueRankReturned =>
        ResourceManager.GetString("EasyUAClientExtension_ReadValueRank_NullValueRankReturned", resourceCulture);
}

using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Converters;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.OperationModel;
using Array = System.Array;


namespace BriviNex.EasyOpc.DataAccess.Extensions
{
///<summary>
/// Extension methods for the <see cref="IEasyDAClient"/> interface.
///</summary>
public static partial class IEasyDAClientExtension2
{
#region Extension methods

#region Overloads using array of values. C# and VB have "params" keyword! Does not work for F#!

#region GetPropertyValueArrayOfSingle()

/// <returns>Value of the node property; the type of the object is intended as single.</returns>
[JetBrains.Annotations.NotNullAttribute]
public static System.Single[] GetPropertyValueArrayOfSingle([JetBrains.Annotations.NotNullAttribute] this BriviNex.EasyOpc.DataAccess.IEasyDAClient client, [JetBrains.Annotations.NotNullAttribute] System.String machineName, [JetBrains.Annotations.NotNullAttribute] System.String serverClass, [JetBrains.Annotations.NotNullAttribute] System.String itemId, [JetBrains.Annotations.NotNullAttribute] BriviNex.EasyOpc.DataAccess.DAPropertyId propertyId)
{
    // Every argument is checked before any descriptor is built or any server call is made. A null
    // argument therefore fails fast, naming the parameter, with no server traffic.
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(machineName, "machineName");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverClass, "serverClass");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(itemId, "itemId");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(propertyId, "propertyId");
    // This declares a postcondition on the result. The value-typed double and int overloads omit
    // it because those results cannot be null.
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<System.Single[]>();
    // The name-based overload only wraps the strings in descriptors and forwards them. All reading
    // and conversion logic lives in the descriptor overload, so changes belong there.
    return client.GetPropertyValueArrayOfSingle(new BriviNex.EasyOpc.ServerDescriptor(machineName, serverClass),
        new BriviNex.EasyOpc.DataAccess.DANodeDescriptor(itemId), new BriviNex.EasyOpc.DataAccess.DAPropertyDescriptor(propertyId));
}

#endregion // GetPropertyValueArrayOfSingle()

#region GetPropertyValueArrayOfString()

#region GetItemStatusArray()

/// <overloads>
/// Conditionally shortcut to GetItemStatusArray, item property value arrays of presumably string type casted to string array type.)
/// </overloads>
/// 
/// <remarks>
/// This method basically does the following:
/// 
/// <code>
/// EasyDAItemStatus itemStatus = client.GetItemStatus(serverDescriptor, nodeDescriptor, propertyId);
/// return (string[])itemStatus.PropertyStatus.Value;
/// </code>
/// 
/// <para/>
/// The method shortcut is suitable when reading item status properties of which the only documented supported type is the string array type.
/// If that is not the case (it can be seen from <see cref="IEasyDAServer.GetProperties(string,string, int[])"/>), the particular server is not behaving correctly.
/// On the other hand, and mainly in localized versions of operating system and OPC server software, item status properties may appear in an another type
/// different from the type promised by the OPC specification, which the caller must be prepared for.
/// <para/>
/// </remarks>
///
/// <param name="client">The <see cref="IEasyDAClient"/> implementation instance which will be providing the service; must not be null.</param>
/// 
/// <param name="serverDescriptor">Descriptor identifying the server.</param>
/// <param name="nodeDescriptor">Descriptor identifying the node.</param>
/// <param name="propertyDescriptor">Descriptor identifying the node; typically a constant.</param>
/// 
/// <returns>Value of the node property; the type of the object is expected as a string array type.</returns>

/// <exception cref="System.NullReferenceException"/>
[JetBrains.Annotations.NotNullAttribute]
public static System.String[]
    GetPropertyValueArrayOfString([JetBrains.Annotations.NotNullAttribute] this
        BriviNex.EasyOpc.DataAccess.IEasyDAClient client, [JetBrains.Annotations.NotNullAttribute] BriviNex.EasyOpc.ServerDescriptor serverDescriptor,
        [JetBrains.Annotations.NotNullAttribute] BriviNex.EasyOpc.DataAccess.DANodeDescriptor nodeDescriptor, [JetBrains.Annotations.NotNullAttribute] BriviNex.EasyOpc.DataAccess.DAPropertyDescriptor propertyDescriptor)
{
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(propertyDescriptor, "propertyDescriptor");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<System.String[]>();
    // A single item-status read returns both the property value and its status. Only the value is
    // used here, so a failed read surfaces as a cast or null-reference error on the next line
    // rather than as a status code.
    BriviNex.EasyOpc.DataAccess.EasyDAItemStatus itemStatus = client.GetItemStatus(serverDescriptor, nodeDescriptor,
        propertyDescriptor);
    // A cast to string[] passes null through unchanged and throws InvalidCastException for any
    // other array type, such as object[] holding strings. The NotNull result annotation is not
    // enforced by this cast.
    return (string[])itemStatus.PropertyStatus.Value;
}

/// <returns>Value of the node property; the type of the object is expected as a string array type.</returns>
[JetBrains.Annotations.NotNullAttribute]
public static System.String[] GetPropertyValueArrayOfString([JetBrains.Annotations.NotNullAttribute] this BriviNex.EasyOpc.DataAccess.IEasyDAClient client, [JetBrains.Annotations.NotNullAttribute] System.String machineName, [JetBrains.Annotations.NotNullAttribute] System.String serverClass, [JetBrains.Annotations.NotNullAttribute] System.String itemId, [JetBrains.Annotations.NotNullAttribute] BriviNex.EasyOpc.DataAccess.DAPropertyId propertyId)
{
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(machineName, "machineName");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverClass, "serverClass");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(itemId, "itemId");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(propertyId, "propertyId");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<System.String[]>();
    // Forwards to the descriptor overload above, so both overloads share one cast rule and one
    // failure behaviour.
    return client.GetPropertyValueArrayOfString(new BriviNex.EasyOpc.ServerDescriptor(machineName, serverClass),
        new BriviNex.EasyOpc.DataAccess.DANodeDescriptor(itemId), new BriviNex.EasyOpc.DataAccess.DAPropertyDescriptor(propertyId));
}

#endregion // GetItemStatusArray()

#endregion // GetPropertyValueArrayOfString()

#region GetPropertyValue -- high level

#region AccessRightsPropertyValue

/// <overloads>Shortcut to GetItemStatus with performing a simple check on obtained value.</overloads>
/// 
/// <summary>
/// Shortcut to GetPropertyValue, getting Access Rights node property.
/// </summary>
///
/// <remarks>
/// This method basically does the following:
///
/// <code>
/// <![CDATA[ DAItemStatus itemStatus = client.GetItemStatus(serverDescriptor, nodeDescriptor, DAPropertyId.AccessRights);
/// int valueWithNoQuality = (Int32)(UInt32)itemStatus.PropertyStatus.Value;
/// return (DAAccessRight)valueWithNoQuality ]]>
/// </code>
/// 
/// <para/>
/// According to the OPC specification, the result is expected to have the type <see cref="System.Int32"/>, but the real world examples
/// show that it can be actually <see cref="System.UInt32"/>.
/// </remarks>
///
/// <param name="client">The <see cref="IEasyDAClient"/> implementation instance which will be providing the service; must not be null.</param>
///
/// <param name="serverDescriptor">Descriptor identifying the server.</param>
/// <param name="nodeDescriptor">Descriptor identifying the node.</param>
///
/// <returns>Value of the node property; the type of the object is DAAccessRight.</returns>

/// <exception cref="System.NullReferenceException"/>
[JetBrains.Annotations.NotNullAttribute]
public static BriviNex.EasyOpc.DataAccess.DAAccessRight GetAccessRightsPropertyValue([JetBrains.Annotations.NotNullAttribute] this BriviNex.EasyOpc.DataAccess.IEasyDAClient client, [JetBrains.Annotations.NotNullAttribute] BriviNex.EasyOpc.ServerDescriptor serverDescriptor, [JetBrains.Annotations.NotNullAttribute] BriviNex.EasyOpc.DataAccess.DANodeDescriptor nodeDescriptor)
{
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<BriviNex.EasyOpc.DataAccess.DAAccessRight>();
    // The property id is fixed, so callers cannot request a different property through this
    // shortcut.
    BriviNex.EasyOpc.DataAccess.DAItemStatus itemStatus = client.GetItemStatus(serverDescriptor, nodeDescriptor,
        new BriviNex.EasyOpc.DataAccess.DAPropertyDescriptor(BriviNex.EasyOpc.DataAccess.DAPropertyId.AccessRights));
    // A boxed Int32 is unboxed directly; otherwise the value must be a boxed UInt32, and any other
    // boxed type throws InvalidCastException here. The UInt32-to-Int32 step is unchecked by
    // default, so values above Int32.MaxValue keep their bit pattern and turn negative: 0x80000000
    // becomes -2147483648. Flag bits therefore survive the conversion unchanged.
    int valueWithNoQuality = (itemStatus.PropertyStatus.Value is System.Int32)
        ? (System.Int32)itemStatus.PropertyStatus.Value
        : (System.Int32)(System.UInt32)itemStatus.PropertyStatus.Value;
    // The enum cast reinterprets the integer without validation, so bits with no named
    // DAAccessRight member are kept in the result rather than rejected.
    return (BriviNex.EasyOpc.DataAccess.DAAccessRight)valueWithNoQuality;
}

/// <returns>Value of the node property; the type of the object is DAAccessRight.</returns>
[JetBrains.Annotations.NotNullAttribute]
public static BriviNex.EasyOpc.DataAccess.DAAccessRight GetAccessRightsPropertyValue([JetBrains.Annotations.NotNullAttribute] this BriviNex.EasyOpc.DataAccess.IEasyDAClient client, [JetBrains.Annotations.NotNullAttribute] System.String machineName, [JetBrains.Annotations.NotNullAttribute] System.String serverClass, [JetBrains.Annotations.NotNullAttribute] System.String itemId)
{
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(machineName, "machineName");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverClass, "serverClass");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(itemId, "itemId");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<BriviNex.EasyOpc.DataAccess.DAAccessRight>();
    // Forwards to the descriptor overload. The machine name and server class together form the
    // server descriptor, while the item id alone forms the node descriptor.
    return client.GetAccessRightsPropertyValue(new BriviNex.EasyOpc.ServerDescriptor(machineName, serverClass),
        new BriviNex.EasyOpc.DataAccess.DANodeDescriptor(itemId));
}

#endregion // AccessRightsPropertyValue

#region AlarmAreaListPropertyValue

/// <overloads>Shortcut to GetItemStatus with performing a simple check on obtained value.</overloads>
/// 
/// <summary>
/// (Shortcut to GetPropertyValue, getting Alarm Area List node property.)
/// </summary>
///
/// <remarks>
/// This method basically does the following:
///
/// <code>
/// DAItemStatus itemStatus = client.GetItemStatus(serverDescriptor, nodeDescriptor, DAPropertyId.AlarmAreaList);
/// return ConvertUtility.ToStringArrayValueFromVariant(itemStatus.PropertyStatus.Value);
/// </code>
/// 
/// <para/>
/// According to the OPC specification, the result is expected to have the type string[], but the real world examples
/// show that it is actually an int[].
/// </remarks>
///
/// <param name="client">The <see cref="IEasyDAClient"/> implementation instance which will be providing the service; must not be null.</param>
///
/// <param name="serverDescriptor">Descriptor identifying the server.</param>
/// <param name="nodeDescriptor">Descriptor identifying the node.</param>
///
/// <returns>Value of the node property; the type of the object is string[].</returns>

/// <exception cref="System.NullReferenceException"/>
[JetBrains.Annotations.NotNullAttribute]
public static System.String[] GetAlarmAreaListPropertyValue([JetBrains.Annotations.NotNullAttribute] this BriviNex.EasyOpc.DataAccess.IEasyDAClient client, [JetBrains.Annotations.NotNullAttribute] BriviNex.EasyOpc.ServerDescriptor serverDescriptor, [JetBrains.Annotations.NotNullAttribute] BriviNex.EasyOpc.DataAccess.DANodeDescriptor nodeDescriptor)
{
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<System.String[]>();
    BriviNex.EasyOpc.DataAccess.DAItemStatus itemStatus = client.GetItemStatus(serverDescriptor, nodeDescriptor,
        new BriviNex.EasyOpc.DataAccess.DAPropertyDescriptor(BriviNex.EasyOpc.DataAccess.DAPropertyId.AlarmAreaList));
    // The server may deliver the alarm area list either as one string or as an array variant. The
    // "as" test picks the path without throwing; a null value also fails it and takes the array
    // path.
    string value = itemStatus.PropertyStatus.Value as string;
    if (value == null)
    {
        // Non-string values, including typed arrays such as int[], go to the variant converter.
        // The second argument, false, is passed unchanged from the caller's contract; how it
        // affects conversion is defined by the converter.
        return BriviNex.EasyOpc.Converters.ConvertUtility.ToStringArrayValueFromVariant(itemStatus.PropertyStatus.Value,
            false);
    }
    else
    {
        // A single string is split into an array by the base-library helper, so callers always
        // receive string[], whichever form the server used.
        return BriviNex.BaseLib.Converters.ConvertUtility.StringToStringArray(value);
    }
}

/// <returns>Value of the node property; the type of the object is string[].</returns>
[JetBrains.Annotations.NotNullAttribute]
public static System.String[] GetAlarmAreaListPropertyValue([JetBrains.Annotations.NotNullAttribute] this BriviNex.EasyOpc.DataAccess.IEasyDAClient client, [JetBrains.Annotations.NotNullAttribute] System.String machineName, [JetBrains.Annotations.NotNullAttribute] System.String serverClass, [JetBrains.Annotations.NotNullAttribute] System.String itemId)
{
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(machineName, "machineName");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverClass, "serverClass");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(itemId, "itemId");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<System.String[]>();
    // Forwards to the descriptor overload, so the string-or-array handling applies to both
    // overloads.
    return client.GetAlarmAreaListPropertyValue(new BriviNex.EasyOpc.ServerDescriptor(machineName, serverClass),
        new BriviNex.EasyOpc.DataAccess.DANodeDescriptor(itemId));
}

#endregion // GetAlarmAreaListPropertyValue()

#region AlarmQuickHelpPropertyValue

/// <overloads>Shortcut to GetItemStatus with performing a simple check on obtained value.</overloads>
/// 
/// <summary>
/// (Shortcut to GetPropertyValue, getting Alarm Quick Help node property.)
/// </summary>
///
/// <remarks>
/// This method basically does the following:
///
/// <code>
/// DAItemStatus itemStatus = client.GetItemStatus(serverDescriptor, nodeDescriptor, DAPropertyId.AlarmQuickHelp);
/// return (string)itemStatus.PropertyStatus.Value;
/// </code>
/// </remarks>
///
/// <param name="client">The <see cref="IEasyDAClient"/> implementation instance which will be providing the service; must not be null.</param>
///
/// <param name="serverDescriptor">Descriptor identifying the server.</param>
/// <param name="nodeDescriptor">Descriptor identifying the node.</param>
///
/// <returns>Value of the node property; the type of the object is string.</returns>

/// <exception cref="System.NullReferenceException"/>
[JetBrains.Annotations.NotNullAttribute]
public static System.String GetAlarmQuickHelpPropertyValue([JetBrains.Annotations.NotNullAttribute] this BriviNex.EasyOpc.DataAccess.IEasyDAClient client, [JetBrains.Annotations.NotNullAttribute] BriviNex.EasyOpc.ServerDescriptor serverDescriptor, [JetBrains.Annotations.NotNullAttribute] BriviNex.EasyOpc.DataAccess.DANodeDescriptor nodeDescriptor)
{
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<System.String>();
    BriviNex.EasyOpc.DataAccess.DAItemStatus itemStatus = client.GetItemStatus(serverDescriptor, nodeDescriptor,
        new BriviNex.EasyOpc.DataAccess.DAPropertyDescriptor(BriviNex.EasyOpc.DataAccess.DAPropertyId.AlarmQuickHelp));
    // A direct cast to string throws InvalidCastException for a non-string value and returns null
    // when the property value is null. The result is not converted or trimmed.
    return (string)itemStatus.PropertyStatus.Value;
}

/// <returns>Value of the node property; the type of the object is string.</returns>
[JetBrains.Annotations.NotNullAttribute]
public static System.String GetAlarmQuickHelpPropertyValue([JetBrains.Annotations.NotNullAttribute] this BriviNex.EasyOpc.DataAccess.IEasyDAClient client, [JetBrains.Annotations.NotNullAttribute] System.String machineName, [JetBrains.Annotations.NotNullAttribute] System.String serverClass, [JetBrains.Annotations.NotNullAttribute] System.String itemId)
{
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(machineName, "machineName");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverClass, "serverClass");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(itemId, "itemId");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<System.String>();
    // Forwards to the descriptor overload, which does the read and the cast.
    return client.GetAlarmQuickHelpPropertyValue(new BriviNex.EasyOpc.ServerDescriptor(machineName, serverClass),
        new BriviNex.EasyOpc.DataAccess.DANodeDescriptor(itemId));
}

#endregion // GetAlarmQuickHelpPropertyValue()

#region CloseLabelPropertyValue

/// <overloads>Shortcut to GetItemStatus with performing a simple check on obtained value.</overloads>
/// 
/// <summary>
/// (Shortcut to GetPropertyValue, getting Close Label node property.)
/// </summary>
///
/// <remarks>
/// This method basically does the following:
///
/// <code>
/// DAItemStatus itemStatus = client.GetItemStatus(serverDescriptor, nodeDescriptor, DAPropertyId.CloseLabel);
/// return (string)itemStatus.PropertyStatus.Value;
/// </code>
/// </remarks>
///
/// <param name="client">The <see cref="IEasyDAClient"/> implementation instance which will be providing the service; must not be null.</param>
///
/// <param name="serverDescriptor">Descriptor identifying the server.</param>
/// <param name="nodeDescriptor">Descriptor identifying the node.</param>
///
/// <returns>Value of the node property; the type of the object is string.</returns>

/// <exception cref="System.NullReferenceException"/>
[JetBrains.Annotations.NotNullAttribute]
public static System.String GetCloseLabelPropertyValue([JetBrains.Annotations.NotNullAttribute] this BriviNex.EasyOpc.DataAccess.IEasyDAClient client, [JetBrains.Annotations.NotNullAttribute] BriviNex.EasyOpc.ServerDescriptor serverDescriptor, [JetBrains.Annotations.NotNullAttribute] BriviNex.EasyOpc.DataAccess.DANodeDescriptor nodeDescriptor)
{
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<System.String>();
    BriviNex.EasyOpc.DataAccess.DAItemStatus itemStatus = client.GetItemStatus(serverDescriptor, nodeDescriptor,
        new BriviNex.EasyOpc.DataAccess.DAPropertyDescriptor(BriviNex.EasyOpc.DataAccess.DAPropertyId.CloseLabel));
    // Same cast rule as the other string properties: null passes through, and a non-string value
    // throws InvalidCastException.
    return (string)itemStatus.PropertyStatus.Value;
}

/// <returns>Value of the node property; the type of the object is string.</returns>
[JetBrains.Annotations.NotNullAttribute]
public static System.String GetCloseLabelPropertyValue([JetBrains.Annotations.NotNullAttribute] this BriviNex.EasyOpc.DataAccess.IEasyDAClient client, [JetBrains.Annotations.NotNullAttribute] System.String machineName, [JetBrains.Annotations.NotNullAttribute] System.String serverClass, [JetBrains.Annotations.NotNullAttribute] System.String itemId)
{
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(machineName, "machineName");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverClass, "serverClass");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(itemId, "itemId");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<System.String>();
    // Forwards to the descriptor overload, which does the read and the cast.
    return client.GetCloseLabelPropertyValue(new BriviNex.EasyOpc.ServerDescriptor(machineName, serverClass),
        new BriviNex.EasyOpc.DataAccess.DANodeDescriptor(itemId));
}

#endregion // GetCloseLabelPropertyValue()

#region ChangeRateLimitPropertyValue

/// <overloads>Shortcut to GetItemStatus with performing a simple check on obtained value.</overloads>
/// 
/// <summary>
/// (Shortcut to GetPropertyValue, getting Change Rate Limit node property.)
/// </summary>
///
/// <remarks>
/// This method basically does the following:
///
/// <code>
/// DAItemStatus itemStatus = client.GetItemStatus(serverDescriptor, nodeDescriptor, DAPropertyId.ChangeRateLimit);
/// return ConvertUtility.ToDoubleValueFromVariant(itemStatus.PropertyStatus.Value);
/// </code>
/// </remarks>
///
/// <param name="client">The <see cref="IEasyDAClient"/> implementation instance which will be providing the service; must not be null.</param>
///
/// <param name="serverDescriptor">Descriptor identifying the server.</param>
/// <param name="nodeDescriptor">Descriptor identifying the node.</param>
///
/// <returns>Value of the node property; the type of the object is double.</returns>

/// <exception cref="System.NullReferenceException"/>
public static System.Double GetChangeRateLimitPropertyValue([JetBrains.Annotations.NotNullAttribute] this BriviNex.EasyOpc.DataAccess.IEasyDAClient client, [JetBrains.Annotations.NotNullAttribute] BriviNex.EasyOpc.ServerDescriptor serverDescriptor, [JetBrains.Annotations.NotNullAttribute] BriviNex.EasyOpc.DataAccess.DANodeDescriptor nodeDescriptor)
{
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
    BriviNex.EasyOpc.DataAccess.DAItemStatus itemStatus = client.GetItemStatus(serverDescriptor, nodeDescriptor,
        new BriviNex.EasyOpc.DataAccess.DAPropertyDescriptor(BriviNex.EasyOpc.DataAccess.DAPropertyId.ChangeRateLimit));
    // The converter accepts any numeric variant and widens it to double, so servers that report
    // the limit as float or an integer type still work.
    return BriviNex.EasyOpc.Converters.ConvertUtility.ToDoubleValueFromVariant(itemStatus.PropertyStatus.Value);
}

/// <returns>Value of the node property; the type of the object is double.</returns>
public static System.Double GetChangeRateLimitPropertyValue([JetBrains.Annotations.NotNullAttribute] this BriviNex.EasyOpc.DataAccess.IEasyDAClient client, [JetBrains.Annotations.NotNullAttribute] System.String machineName, [JetBrains.Annotations.NotNullAttribute] System.String serverClass, [JetBrains.Annotations.NotNullAttribute] System.String itemId)
{
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(machineName, "machineName");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverClass, "serverClass");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(itemId, "itemId");
    // Forwards to the descriptor overload. No result contract is needed because double is a value
    // type.
    return
        client.GetChangeRateLimitPropertyValue(new BriviNex.EasyOpc.ServerDescriptor(machineName, serverClass),
            new BriviNex.EasyOpc.DataAccess.DANodeDescriptor(itemId));
}

#endregion // GetChangeRateLimitPropertyValue()

#region ConditionLogicPropertyValue

/// <overloads>Shortcut to GetItemStatus with performing a simple check on obtained value.</overloads>
/// 
/// <summary>
/// (Shortcut to GetPropertyValue, getting Condition Logic node property.)
/// </summary>
///
/// <remarks>
/// This method basically does the following:
///
/// <code>
/// DAItemStatus itemStatus = client.GetItemStatus(serverDescriptor, nodeDescriptor, DAPropertyId.ConditionLogic);
/// return (string)itemStatus.PropertyStatus.Value;
/// </code>
/// </remarks>
///
/// <param name="client">The <see cref="IEasyDAClient"/> implementation instance which will be providing the service; must not be null.</param>
///
/// <param name="serverDescriptor">Descriptor identifying the server.</param>
/// <param name="nodeDescriptor">Descriptor identifying the node.</param>
///
/// <returns>Value of the node property; the type of the object is string.</returns>

/// <exception cref="System.NullReferenceException"/>
[JetBrains.Annotations.NotNullAttribute]
public static System.String GetConditionLogicPropertyValue([JetBrains.Annotations.NotNullAttribute] this BriviNex.EasyOpc.DataAccess.IEasyDAClient client, [JetBrains.Annotations.NotNullAttribute] BriviNex.EasyOpc.ServerDescriptor serverDescriptor, [JetBrains.Annotations.NotNullAttribute] BriviNex.EasyOpc.DataAccess.DANodeDescriptor nodeDescriptor)
{
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<System.String>();
    BriviNex.EasyOpc.DataAccess.DAItemStatus itemStatus = client.GetItemStatus(serverDescriptor, nodeDescriptor,
        new BriviNex.EasyOpc.DataAccess.DAPropertyDescriptor(BriviNex.EasyOpc.DataAccess.DAPropertyId.ConditionLogic));
    // Same cast rule as the other string properties: null passes through, and a non-string value
    // throws InvalidCastException.
    return (string)itemStatus.PropertyStatus.Value;
}

/// <returns>Value of the node property; the type of the object is string.</returns>
[JetBrains.Annotations.NotNullAttribute]
public static System.String GetConditionLogicPropertyValue([JetBrains.Annotations.NotNullAttribute] this BriviNex.EasyOpc.DataAccess.IEasyDAClient client, [JetBrains.Annotations.NotNullAttribute] System.String machineName, [JetBrains.Annotations.NotNullAttribute] System.String serverClass, [JetBrains.Annotations.NotNullAttribute] System.String itemId)
{
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(machineName, "machineName");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverClass, "serverClass");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(itemId, "itemId");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<System.String>();
    // Forwards to the descriptor overload, which does the read and the cast.
    return
        client.GetConditionLogicPropertyValue(new BriviNex.EasyOpc.ServerDescriptor(machineName, serverClass),
            new BriviNex.EasyOpc.DataAccess.DANodeDescriptor(itemId));
}

#endregion // GetConditionLogicPropertyValue()

#region ConditionStatusPropertyValue

/// <overloads>Shortcut to GetItemStatus with performing a simple check on obtained value.</overloads>
/// 
/// <summary>
/// (Shortcut to GetPropertyValue, getting Condition Status node property.)
/// </summary>
///
/// <remarks>
/// This method basically does the following:
///
/// <code>
/// DAItemStatus itemStatus = client.GetItemStatus(serverDescriptor, nodeDescriptor, DAPropertyId.ConditionStatus);
/// return (string)itemStatus.PropertyStatus.Value;
/// </code>
/// </remarks>
///
/// <param name="client">The <see cref="IEasyDAClient"/> implementation instance which will be providing the service; must not be null.</param>
///
/// <param name="serverDescriptor">Descriptor identifying the server.</param>
/// <param name="nodeDescriptor">Descriptor identifying the node.</param>
///
/// <returns>Value of the node property; the type of the object is string.</returns>

/// <exception cref="System.NullReferenceException"/>
[JetBrains.Annotations.NotNullAttribute]
public static System.String GetConditionStatusPropertyValue([JetBrains.Annotations.NotNullAttribute] this BriviNex.EasyOpc.DataAccess.IEasyDAClient client, [JetBrains.Annotations.NotNullAttribute] BriviNex.EasyOpc.ServerDescriptor serverDescriptor, [JetBrains.Annotations.NotNullAttribute] BriviNex.EasyOpc.DataAccess.DANodeDescriptor nodeDescriptor)
{
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<System.String>();
    BriviNex.EasyOpc.DataAccess.DAItemStatus itemStatus = client.GetItemStatus(serverDescriptor, nodeDescriptor,
        new BriviNex.EasyOpc.DataAccess.DAPropertyDescriptor(BriviNex.EasyOpc.DataAccess.DAPropertyId.ConditionStatus));
    // Same cast rule as the other string properties: null passes through, and a non-string value
    // throws InvalidCastException.
    return (string)itemStatus.PropertyStatus.Value;
}

/// <returns>Value of the node property; the type of the object is string.</returns>
[JetBrains.Annotations.NotNullAttribute]
public static System.String GetConditionStatusPropertyValue([JetBrains.Annotations.NotNullAttribute] this BriviNex.EasyOpc.DataAccess.IEasyDAClient client, [JetBrains.Annotations.NotNullAttribute] System.String machineName, [JetBrains.Annotations.NotNullAttribute] System.String serverClass, [JetBrains.Annotations.NotNullAttribute] System.String itemId)
{
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(machineName, "machineName");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverClass, "serverClass");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(itemId, "itemId");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<System.String>();
    // Forwards to the descriptor overload, which does the read and the cast.
    return client.GetConditionStatusPropertyValue(new BriviNex.EasyOpc.ServerDescriptor(machineName, serverClass),
        new BriviNex.EasyOpc.DataAccess.DANodeDescriptor(itemId));
}

#endregion // GetConditionStatusPropertyValue()

#region DatatypePropertyValue

/// <overloads>Shortcut to GetItemStatus with performing a simple check on obtained value.</overloads>
/// 
/// <summary>
/// Shortcut to GetPropertyValue, getting Datatype node property.
/// </summary>
///
/// <remarks>
/// This method basically does the following:
///
/// <code>
/// DAItemStatus itemStatus = client.GetItemStatus(serverDescriptor, nodeDescriptor, DAPropertyId.Datatype);
/// return (VarType)(UInt16)itemStatus.PropertyStatus.Value;
/// </code>
/// 
/// <para/>
/// According to the OPC specification, the result is expected to have the type <see cref="BriviNex.BaseLib.ComInterop.VarType"/>, but the real world examples
/// show that it can be actually <see cref="System.UInt16"/>.
/// </remarks>
///
/// <param name="client">The <see cref="IEasyDAClient"/> implementation instance which will be providing the service; must not be null.</param>
///
/// <param name="serverDescriptor">Descriptor identifying the server.</param>
/// <param name="nodeDescriptor">Descriptor identifying the node.</param>
///
/// <returns>Value of the node property; the type of the object is VarType.</returns>

/// <exception cref="System.NullReferenceException"/>
[JetBrains.Annotations.NotNullAttribute]
public static BriviNex.BaseLib.ComInterop.VarType GetDataTypePropertyValue([JetBrains.Annotations.NotNullAttribute] this BriviNex.EasyOpc.DataAccess.IEasyDAClient client, [JetBrains.Annotations.NotNullAttribute] BriviNex.EasyOpc.ServerDescriptor serverDescriptor, [JetBrains.Annotations.NotNullAttribute] BriviNex.EasyOpc.DataAccess.DANodeDescriptor nodeDescriptor)
{
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<BriviNex.BaseLib.ComInterop.VarType>();
    BriviNex.EasyOpc.DataAccess.DAItemStatus itemStatus = client.GetItemStatus(serverDescriptor, nodeDescriptor,
        new BriviNex.EasyOpc.DataAccess.DAPropertyDescriptor(BriviNex.EasyOpc.DataAccess.DAPropertyId.Datatype));
    // The value must be a boxed UInt16 to unbox; a boxed VarType enum or another integer width
    // throws InvalidCastException. The enum cast does not check that the number names a defined
    // VarType member.
    return (BriviNex.BaseLib.ComInterop.VarType)(System.UInt16)itemStatus.PropertyStatus.Value;
}

/// <returns>Value of the node property; the type of the object is VarType.</returns>
[JetBrains.Annotations.NotNullAttribute]
public static BriviNex.BaseLib.ComInterop.VarType GetDataTypePropertyValue([JetBrains.Annotations.NotNullAttribute] this BriviNex.EasyOpc.DataAccess.IEasyDAClient client, [JetBrains.Annotations.NotNullAttribute] System.String machineName, [JetBrains.Annotations.NotNullAttribute] System.String serverClass, [JetBrains.Annotations.NotNullAttribute] System.String itemId)
{
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(machineName, "machineName");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverClass, "serverClass");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(itemId, "itemId");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<BriviNex.BaseLib.ComInterop.VarType>();
    // Forwards to the descriptor overload, so the UInt16 unboxing rule applies here too.
    return client.GetDataTypePropertyValue(new BriviNex.EasyOpc.ServerDescriptor(machineName, serverClass),
        new BriviNex.EasyOpc.DataAccess.DANodeDescriptor(itemId));
}

#endregion // GetDatatypePropertyValue()

#region DeadbandPropertyValue

/// <overloads>Shortcut to GetItemStatus with performing a simple check on obtained value.</overloads>
/// 
/// <summary>
/// (Shortcut to GetPropertyValue, getting Deadband node property.)
/// </summary>
///
/// <remarks>
/// This method basically does the following:
///
/// <code>
/// DAItemStatus itemStatus = client.GetItemStatus(serverDescriptor, nodeDescriptor, DAPropertyId.Deadband);
/// return ConvertUtility.ToDoubleValueFromVariant(itemStatus.PropertyStatus.Value);
/// </code>
/// </remarks>
///
/// <param name="client">The <see cref="IEasyDAClient"/> implementation instance which will be providing the service; must not be null.</param>
///
/// <param name="serverDescriptor">Descriptor identifying the server.</param>
/// <param name="nodeDescriptor">Descriptor identifying the node.</param>
///
/// <returns>Value of the node property; the type of the object is double.</returns>

/// <exception cref="System.NullReferenceException"/>
public static System.Double GetDeadbandPropertyValue([JetBrains.Annotations.NotNullAttribute] this BriviNex.EasyOpc.DataAccess.IEasyDAClient client, [JetBrains.Annotations.NotNullAttribute] BriviNex.EasyOpc.ServerDescriptor serverDescriptor, [JetBrains.Annotations.NotNullAttribute] BriviNex.EasyOpc.DataAccess.DANodeDescriptor nodeDescriptor)
{
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
    BriviNex.EasyOpc.DataAccess.DAItemStatus itemStatus = client.GetItemStatus(serverDescriptor, nodeDescriptor,
        new BriviNex.EasyOpc.DataAccess.DAPropertyDescriptor(BriviNex.EasyOpc.DataAccess.DAPropertyId.Deadband));
    // The deadband is read through the numeric converter instead of a direct unbox, so a float or
    // integer variant does not throw a cast error.
    return BriviNex.EasyOpc.Converters.ConvertUtility.ToDoubleValueFromVariant(itemStatus.PropertyStatus.Value);
}

/// <returns>Value of the node property; the type of the object is double.</returns>
public static System.Double GetDeadbandPropertyValue([JetBrains.Annotations.NotNullAttribute] this BriviNex.EasyOpc.DataAccess.IEasyDAClient client, [JetBrains.Annotations.NotNullAttribute] System.String machineName, [JetBrains.Annotations.NotNullAttribute] System.String serverClass, [JetBrains.Annotations.NotNullAttribute] System.String itemId)
{
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(machineName, "machineName");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverClass, "serverClass");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(itemId, "itemId");
    // Forwards to the descriptor overload. No result contract is needed because double is a value
    // type.
    return client.GetDeadbandPropertyValue(new BriviNex.EasyOpc.ServerDescriptor(machineName, serverClass),
        new BriviNex.EasyOpc.DataAccess.DANodeDescriptor(itemId));
}

#endregion // GetDeadbandPropertyValue()

#region DescriptionPropertyValue

/// <overloads>Shortcut to GetItemStatus with performing a simple check on obtained value.</overloads>
/// 
/// <summary>
/// (Shortcut to GetPropertyValue, getting Description node property.)
/// </summary>
///
/// <remarks>
/// This method basically does the following:
///
/// <code>
/// DAItemStatus itemStatus = client.GetItemStatus(serverDescriptor, nodeDescriptor, DAPropertyId.Description);
/// return (string)itemStatus.PropertyStatus.Value;
/// </code>
/// </remarks>
///
/// <param name="client">The <see cref="IEasyDAClient"/> implementation instance which will be providing the service; must not be null.</param>
///
/// <param name="serverDescriptor">Descriptor identifying the server.</param>
/// <param name="nodeDescriptor">Descriptor identifying the node.</param>
///
/// <returns>Value of the node property; the type of the object is string.</returns>

/// <exception cref="System.NullReferenceException"/>
[JetBrains.Annotations.NotNullAttribute]
public static System.String GetDescriptionPropertyValue([JetBrains.Annotations.NotNullAttribute] this BriviNex.EasyOpc.DataAccess.IEasyDAClient client, [JetBrains.Annotations.NotNullAttribute] BriviNex.EasyOpc.ServerDescriptor serverDescriptor, [JetBrains.Annotations.NotNullAttribute] BriviNex.EasyOpc.DataAccess.DANodeDescriptor nodeDescriptor)
{
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<System.String>();
    BriviNex.EasyOpc.DataAccess.DAItemStatus itemStatus = client.GetItemStatus(serverDescriptor, nodeDescriptor,
        new BriviNex.EasyOpc.DataAccess.DAPropertyDescriptor(
            BriviNex.EasyOpc.DataAccess.DAPropertyId.Description));
    // Same cast rule as the other string properties: null passes through, and a non-string value
    // throws InvalidCastException.
    return (string)itemStatus.PropertyStatus.Value;
}

/// <returns>Value of the node property; the type of the object is string.</returns>
[JetBrains.Annotations.NotNullAttribute]
public static System.String GetDescriptionPropertyValue([JetBrains.Annotations.NotNullAttribute] this BriviNex.EasyOpc.DataAccess.IEasyDAClient client, [JetBrains.Annotations.NotNullAttribute] System.String machineName, [JetBrains.Annotations.NotNullAttribute] System.String serverClass, [JetBrains.Annotations.NotNullAttribute] System.String itemId)
{
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(machineName, "machineName");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverClass, "serverClass");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(itemId, "itemId");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<System.String>();
    // Forwards to the descriptor overload, which does the read and the cast.
    return client.GetDescriptionPropertyValue(new BriviNex.EasyOpc.ServerDescriptor(machineName, serverClass),
        new BriviNex.EasyOpc.DataAccess.DANodeDescriptor(itemId));
}

#endregion // GetDescriptionPropertyValue()

#region DeviationLimitPropertyValue

/// <overloads>Shortcut to GetItemStatus with performing a simple check on obtained value.</overloads>
/// 
/// <summary>
/// (Shortcut to GetPropertyValue, getting Deviation Limit node property.)
/// </summary>
///
/// <remarks>
/// This method basically does the following:
///
/// <code>
/// DAItemStatus itemStatus = client.GetItemStatus(serverDescriptor, nodeDescriptor, DAPropertyId.DeviationLimit);
/// return ConvertUtility.ToDoubleValueFromVariant(itemStatus.PropertyStatus.Value);
/// </code>
/// </remarks>
///
/// <param name="client">The <see cref="IEasyDAClient"/> implementation instance which will be providing the service; must not be null.</param>
///
/// <param name="serverDescriptor">Descriptor identifying the server.</param>
/// <param name="nodeDescriptor">Descriptor identifying the node.</param>
///
/// <returns>Value of the node property; the type of the object is double.</returns>

/// <exception cref="System.NullReferenceException"/>
public static System.Double GetDeviationLimitPropertyValue([JetBrains.Annotations.NotNullAttribute] this BriviNex.EasyOpc.DataAccess.IEasyDAClient client, [JetBrains.Annotations.NotNullAttribute] BriviNex.EasyOpc.ServerDescriptor serverDescriptor, [JetBrains.Annotations.NotNullAttribute] BriviNex.EasyOpc.DataAccess.DANodeDescriptor nodeDescriptor)
{
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
    BriviNex.EasyOpc.DataAccess.DAItemStatus itemStatus = client.GetItemStatus(serverDescriptor, nodeDescriptor,
        new BriviNex.EasyOpc.DataAccess.DAPropertyDescriptor(BriviNex.EasyOpc.DataAccess.DAPropertyId.DeviationLimit));
    // The numeric converter tolerates whichever numeric type the server chose for the deviation
    // limit.
    return BriviNex.EasyOpc.Converters.ConvertUtility.ToDoubleValueFromVariant(itemStatus.PropertyStatus.Value);
}

/// <returns>Value of the node property; the type of the object is double.</returns>
public static System.Double GetDeviationLimitPropertyValue([JetBrains.Annotations.NotNullAttribute] this BriviNex.EasyOpc.DataAccess.IEasyDAClient client, [JetBrains.Annotations.NotNullAttribute] System.String machineName, [JetBrains.Annotations.NotNullAttribute] System.String serverClass, [JetBrains.Annotations.NotNullAttribute] System.String itemId)
{
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(machineName, "machineName");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverClass, "serverClass");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(itemId, "itemId");
    // Forwards to the descriptor overload. No result contract is needed because double is a value
    // type.
    return client.GetDeviationLimitPropertyValue(new BriviNex.EasyOpc.ServerDescriptor(machineName, serverClass),
        new BriviNex.EasyOpc.DataAccess.DANodeDescriptor(itemId));
}

#endregion // GetDeviationLimitPropertyValue()

#region EUInfoPropertyValue

/// <overloads>Shortcut to GetItemStatus with performing a simple check on obtained value.</overloads>
/// 
/// <summary>
/// (Shortcut to GetPropertyValue, getting EU Information node property.)
/// </summary>
///
/// <remarks>
/// This method basically does the following:
///
/// <code>
/// DAItemStatus itemStatus = client.GetItemStatus(serverDescriptor, nodeDescriptor, DAPropertyId.EUInfo);
/// return ConvertUtility.ToStringArrayValueFromVariant(itemStatus.PropertyStatus.Value);
/// </code>
/// </remarks>
///
/// <param name="client">The <see cref="IEasyDAClient"/> implementation instance which will be providing the service; must not be null.</param>
///
/// <param name="serverDescriptor">Descriptor identifying the server.</param>
/// <param name="nodeDescriptor">Descriptor identifying the node.</param>
///
/// <returns>Value of the node property; the type of the object is string[].</returns>

/// <exception cref="System.NullReferenceException"/>
[JetBrains.Annotations.NotNullAttribute]
public static System.String[] GetEUInfoPropertyValue([JetBrains.Annotations.NotNullAttribute] this BriviNex.EasyOpc.DataAccess.IEasyDAClient client, [JetBrains.Annotations.NotNullAttribute] BriviNex.EasyOpc.ServerDescriptor serverDescriptor, [JetBrains.Annotations.NotNullAttribute] BriviNex.EasyOpc.DataAccess.DANodeDescriptor nodeDescriptor)
{
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<System.String[]>();
    BriviNex.EasyOpc.DataAccess.DAItemStatus itemStatus = client.GetItemStatus(serverDescriptor, nodeDescriptor,
        new BriviNex.EasyOpc.DataAccess.DAPropertyDescriptor(BriviNex.EasyOpc.DataAccess.DAPropertyId.EUInfo));
    // Engineering-unit info is normalized to string[] by the variant converter, using the same
    // false argument as the alarm area list path.
    return BriviNex.EasyOpc.Converters.ConvertUtility.ToStringArrayValueFromVariant(itemStatus.PropertyStatus.Value, false);
}

/// <returns>Value of the node property; the type of the object is string[].</returns>
[JetBrains.Annotations.NotNullAttribute]
public static System.String[] GetEUInfoPropertyValue([JetBrains.Annotations.NotNullAttribute] this BriviNex.EasyOpc.DataAccess.IEasyDAClient client, [JetBrains.Annotations.NotNullAttribute] System.String machineName, [JetBrains.Annotations.NotNullAttribute] System.String serverClass, [JetBrains.Annotations.NotNullAttribute] System.String itemId)
{
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(machineName, "machineName");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverClass, "serverClass");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(itemId, "itemId");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<System.String[]>();
    // Forwards to the descriptor overload, which does the variant conversion.
    return client.GetEUInfoPropertyValue(new BriviNex.EasyOpc.ServerDescriptor(machineName, serverClass),
        new BriviNex.EasyOpc.DataAccess.DANodeDescriptor(itemId));
}

#endregion // GetEUInfoPropertyValue()

#region EUTypePropertyValue

/// <overloads>Shortcut to GetItemStatus with performing a simple check on obtained value.</overloads>
/// 
/// <summary>
/// (Shortcut to GetPropertyValue, getting EU Type node property.)
/// </summary>
///
/// <remarks>
/// This method basically does the following:
///
/// <code>
/// DAItemStatus itemStatus = client.GetItemStatus(serverDescriptor, nodeDescriptor, DAPropertyId.EUType);
/// return (int)ConvertUtility.ToSingleValueFromVariant(itemStatus.PropertyStatus.Value);
/// </code>
/// </remarks>
///
/// <param name="client">The <see cref="IEasyDAClient"/> implementation instance which will be providing the service; must not be null.</param>
///
/// <param name="serverDescriptor">Descriptor identifying the server.</param>
/// <param name="nodeDescriptor">Descriptor identifying the node.</param>
///
/// <returns>Value of the node property; the type of the object is int.</returns>

/// <exception cref="System.NullReferenceException"/>
public static System.Int32 GetEUTypePropertyValue([JetBrains.Annotations.NotNullAttribute] this BriviNex.EasyOpc.DataAccess.IEasyDAClient client, [JetBrains.Annotations.NotNullAttribute] BriviNex.EasyOpc.ServerDescriptor serverDescriptor, [JetBrains.Annotations.NotNullAttribute] BriviNex.EasyOpc.DataAccess.DANodeDescriptor nodeDescriptor)
{
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
    BriviNex.EasyOpc.DataAccess.DAItemStatus itemStatus = client.GetItemStatus(serverDescriptor, nodeDescriptor,
        new BriviNex.EasyOpc.DataAccess.DAPropertyDescriptor(BriviNex.EasyOpc.DataAccess.DAPropertyId.EUType));
    // The float result is truncated toward zero when cast to Int32, so 3.9f gives 3 and -1.5f
    // gives -1. NaN or values outside the Int32 range give an unspecified result in the default
    // unchecked context rather than an exception.
    return
        (System.Int32)
            BriviNex.EasyOpc.Converters.ConvertUtility.ToSingleValueFromVariant(itemStatus.PropertyStatus.Value);
}

/// <returns>Value of the node property; the type of the object is int.</returns>
public static System.Int32 GetEUTypePropertyValue([JetBrains.Annotations.NotNullAttribute] this BriviNex.EasyOpc.DataAccess.IEasyDAClient client, [JetBrains.Annotations.NotNullAttribute] System.String machineName, [JetBrains.Annotations.NotNullAttribute] System.String serverClass, [JetBrains.Annotations.NotNullAttribute] System.String itemId)
{
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(machineName, "machineName");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverClass, "serverClass");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(itemId, "itemId");
    // Forwards to the descriptor overload, so the float truncation rule applies here too.
    return client.GetEUTypePropertyValue(new BriviNex.EasyOpc.ServerDescriptor(machineName, serverClass),
        new BriviNex.EasyOpc.DataAccess.DANodeDescriptor(itemId));
}

#endregion // GetEUTypePropertyValue()

#region EUUnitsPropertyValue

/// <overloads>Shortcut to GetItemStatus with performing a simple check on obtained value.</overloads>
/// 
/// <summary>
/// (Shortcut to GetPropertyValue, getting EU Units node property.)
/// </summary>
///
/// <remarks>
/// This method basically does the following:
///
/// <code>
/// DAItemStatus itemStatus = client.GetItemStatus(serverDescriptor, nodeDescriptor, DAPropertyId.EUUnits);
/// return (string)itemStatus.PropertyStatus.Value;
/// </code>
/// </remarks>
///
/// <param name="client">The <see cref="IEasyDAClient"/> implementation instance which will be providing the service; must not be null.</param>
///
/// <param name="serverDescriptor">Descriptor identifying the server.</param>
/// <param name="nodeDescriptor">Descriptor identifying the node.</param>
///
/// <returns>Value of the node property; the type of the object is string.</returns>

/// <exception cref="System.NullReferenceException"/>
[JetBrains.Annotations.NotNullAttribute]
public static System.String GetEUUnitsPropertyValue([JetBrains.Annotations.NotNullAttribute] this BriviNex.EasyOpc.DataAccess.IEasyDAClient client, [JetBrains.Annotations.NotNullAttribute] BriviNex.EasyOpc.ServerDescriptor serverDescriptor, [JetBrains.Annotations.NotNullAttribute] BriviNex.EasyOpc.DataAccess.DANodeDescriptor nodeDescriptor)
{
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<System.String>();
    BriviNex.EasyOpc.DataAccess.DAItemStatus itemStatus = client.GetItemStatus(serverDescriptor, nodeDescriptor,
        new BriviNex.EasyOpc.DataAccess.DAPropertyDescriptor(BriviNex.EasyOpc.DataAccess.DAPropertyId.EUUnits));
    // Same cast rule as the other string properties: null passes through, and a non-string value
    // throws InvalidCastException.
    return (string)itemStatus.PropertyStatus.Value;
}

/// <returns>Value of the node property; the type of the object is string.</returns>
[JetBrains.Annotations.NotNullAttribute]
public static System.String GetEUUnitsPropertyValue([JetBrains.Annotations.NotNullAttribute] this BriviNex.EasyOpc.DataAccess.IEasyDAClient client, [JetBrains.Annotations.NotNullAttribute] System.String machineName, [JetBrains.Annotations.NotNullAttribute] System.String serverClass, [JetBrains.Annotations.NotNullAttribute] System.String itemId)
{
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(machineName, "machineName");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverClass, "serverClass");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(itemId, "itemId");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<System.String>();
    // Forwards to the descriptor overload, which does the read and the cast.
    return client.GetEUUnitsPropertyValue(new BriviNex.EasyOpc.ServerDescriptor(machineName, serverClass),
        new BriviNex.EasyOpc.DataAccess.DANodeDescriptor(itemId));
}

#endregion // GetEUUnitsPropertyValue()

#region HighEUPropertyValue

/// <overloads>Shortcut to GetItemStatus with performing a simple check on obtained value.</overloads>
/// 
/// <summary>
/// (Shortcut to GetPropertyValue, getting High EU node property.)
/// </summary>
///
/// <remarks>
/// This method basically does the following:
///
/// <code>
/// DAItemStatus itemStatus = client.GetItemStatus(serverDescriptor, nodeDescriptor, DAPropertyId.HighEU);
/// return ConvertUtility.ToDoubleValueFromVariant(itemStatus.PropertyStatus.Value);
/// </code>
/// </remarks>
///
/// <param name="client">The <see cref="IEasyDAClient"/> implementation instance which will be providing the service; must not be null.</param>
///
/// <param name="serverDescriptor">Descriptor identifying the server.</param>
/// <param name="nodeDescriptor">Descriptor identifying the node.</param>
///
/// <returns>Value of the node property; the type of the object is double.</returns>

/// <exception cref="System.NullReferenceException"/>
public static System.Double GetHighEUPropertyValue([JetBrains.Annotations.NotNullAttribute] this BriviNex.EasyOpc.DataAccess.IEasyDAClient client, [JetBrains.Annotations.NotNullAttribute] BriviNex.EasyOpc.ServerDescriptor serverDescriptor, [JetBrains.Annotations.NotNullAttribute] BriviNex.EasyOpc.DataAccess.DANodeDescriptor nodeDescriptor)
{
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
    BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
    BriviNex.EasyOpc.DataAccess.DAItemStatus itemStatus = client.GetItemStatus(serverDescriptor, nodeDescriptor,
        new BriviNex.EasyOpc.DataAccess.DAPropertyDescriptor(BriviNex.EasyOpc.DataAccess.DAPropertyId.HighEU));
    // The numeric converter tolerates whichever numeric type the server chose for the high
    // engineering-unit limit.
    return BriviNex.EasyOpc.Converters.ConvertUtility.ToDoubleValueFromVariant(itemStatus.PropertyStatus.Value);
}
#endregion // GetHighEUPropertyValue()
#endregion // GetPropertyValue shortcuts
#endregion // Overloads using array of values
#endregion // Extension methods
}
}

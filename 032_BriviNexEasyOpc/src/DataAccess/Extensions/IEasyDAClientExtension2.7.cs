/*
 * Provides typed read helpers on IEasyDAClient that fetch one OPC DA property value and return it
 * as a float, a string or an array of a primitive element type. Each helper checks its arguments
 * for null through ContractUtils, in parameter order, and then passes them unchanged to the
 * client's generic GetPropertyValue<T>, with T fixed to the helper's return type. There are two
 * ways to address a property: by server, node and property descriptor objects, or by machine name,
 * server class, item ID and a DAPropertyId. The class keeps no fields and shares no state, so the
 * helpers are independent of one another and can be called in any order.
 */
using System;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.DataAccess.Extensions
{

/// <summary>
/// Extension class extending the <see cref="IEasyDAClient"/> interface by overloads for various
/// data types.
/// </summary>
public static partial class IEasyDAClientExtension2
{
    #region Public static methods

    /// <summary>
    /// Reads one property, addressed by descriptors, as a float. Because float is a value type,
    /// this method and its string-addressed twin declare no non-null result; every other helper in
    /// the class does.
    /// </summary>
    public static float GetPropertyValueSingle([JetBrains.Annotations.NotNullAttribute] this IEasyDAClient client,
        [JetBrains.Annotations.NotNullAttribute] ServerDescriptor serverDescriptor,
        [JetBrains.Annotations.NotNullAttribute] DANodeDescriptor nodeDescriptor,
        [JetBrains.Annotations.NotNullAttribute] DAPropertyDescriptor propertyDescriptor)
    {
        // The guards run before any call on client, one for each parameter in declaration order.
        // Each quoted name must match its parameter name, so rename both together.
        ContractUtils.RequiresNotNull(client, "client");
        ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
        ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
        ContractUtils.RequiresNotNull(propertyDescriptor, "propertyDescriptor");

        // All server access and typing are left to the client's generic GetPropertyValue<T>. This
        // method only fixes T to float, and the descriptor argument types select the descriptor
        // overload of that generic call.
        return client.GetPropertyValue<float>(serverDescriptor, nodeDescriptor, propertyDescriptor);
    }

    // ----------

    public static float GetPropertyValueSingle([JetBrains.Annotations.NotNullAttribute] this IEasyDAClient client,
        [JetBrains.Annotations.NotNullAttribute] string machineName, [JetBrains.Annotations.NotNullAttribute] string serverClass,
        [JetBrains.Annotations.NotNullAttribute] string itemId, [JetBrains.Annotations.NotNullAttribute] DAPropertyId propertyId)
    {
        // String-addressed form of the float read. The server is named by machine name and server
        // class, the item by its ID and the property by a DAPropertyId. This group of five guards,
        // client first and then machineName, serverClass, itemId and propertyId, opens every
        // string-addressed helper in the class.
        ContractUtils.RequiresNotNull(client, "client");
        ContractUtils.RequiresNotNull(machineName, "machineName");
        ContractUtils.RequiresNotNull(serverClass, "serverClass");
        ContractUtils.RequiresNotNull(itemId, "itemId");
        ContractUtils.RequiresNotNull(propertyId, "propertyId");

        // Same generic read with T = float. Which Single overload to use depends only on whether
        // the caller holds descriptors or the four addressing values.
        return client.GetPropertyValue<float>(machineName, serverClass, itemId, propertyId);
    }

    // ----------

    [JetBrains.Annotations.NotNullAttribute]
    public static string GetPropertyValueString([JetBrains.Annotations.NotNullAttribute] this IEasyDAClient client,
        [JetBrains.Annotations.NotNullAttribute] ServerDescriptor serverDescriptor,
        [JetBrains.Annotations.NotNullAttribute] DANodeDescriptor nodeDescriptor,
        [JetBrains.Annotations.NotNullAttribute] DAPropertyDescriptor propertyDescriptor)
    {
        // String result helper, descriptor form. The four guards run first, and the result promise
        // is declared after them and just before the return. Every array helper below keeps this
        // same order.
        ContractUtils.RequiresNotNull(client, "client");
        ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
        ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
        ContractUtils.RequiresNotNull(propertyDescriptor, "propertyDescriptor");
        // States the same promise as the NotNull attribute on the method, namely that the returned
        // string is non-null.
        ContractUtils.EnsuresNotNullResult<string>();

        // With T = string the generic read supplies the text, and this wrapper passes it back
        // without change.
        return client.GetPropertyValue<string>(serverDescriptor, nodeDescriptor, propertyDescriptor);
    }

    // ----------

    [JetBrains.Annotations.NotNullAttribute]
    public static string GetPropertyValueString([JetBrains.Annotations.NotNullAttribute] this IEasyDAClient client,
        [JetBrains.Annotations.NotNullAttribute] string machineName, [JetBrains.Annotations.NotNullAttribute] string serverClass,
        [JetBrains.Annotations.NotNullAttribute] string itemId, [JetBrains.Annotations.NotNullAttribute] DAPropertyId propertyId)
    {
        // String-addressed string read. It runs the five guards in the fixed order described for
        // the float variant, then declares its postcondition.
        ContractUtils.RequiresNotNull(client, "client");
        ContractUtils.RequiresNotNull(machineName, "machineName");
        ContractUtils.RequiresNotNull(serverClass, "serverClass");
        ContractUtils.RequiresNotNull(itemId, "itemId");
        ContractUtils.RequiresNotNull(propertyId, "propertyId");
        // Non-null result promise, the same as in the descriptor overload above.
        ContractUtils.EnsuresNotNullResult<string>();

        // Delegates with T = string. How the server named by machineName and serverClass is
        // reached is decided entirely inside the client.
        return client.GetPropertyValue<string>(machineName, serverClass, itemId, propertyId);
    }

    // ----------
    // ----------

    [JetBrains.Annotations.NotNullAttribute]
    public static bool[] GetPropertyValueArrayOfBoolean(
        [JetBrains.Annotations.NotNullAttribute] this IEasyDAClient client, [JetBrains.Annotations.NotNullAttribute] ServerDescriptor serverDescriptor,
        [JetBrains.Annotations.NotNullAttribute] DANodeDescriptor nodeDescriptor,
        [JetBrains.Annotations.NotNullAttribute] DAPropertyDescriptor propertyDescriptor)
    {
        // First of the array helpers. Each element type gets a descriptor overload and a
        // string-addressed overload with the same guard and postcondition steps; the pairs differ
        // only in the array type used for T.
        ContractUtils.RequiresNotNull(client, "client");
        ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
        ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
        ContractUtils.RequiresNotNull(propertyDescriptor, "propertyDescriptor");
        // The promise covers the array reference only. An empty bool[] of length zero still
        // satisfies it, so callers that index into the result must check Length themselves.
        ContractUtils.EnsuresNotNullResult<bool[]>();

        // With T = bool[], the generic read returns the property value typed as an array of
        // booleans.
        return client.GetPropertyValue<bool[]>(serverDescriptor, nodeDescriptor, propertyDescriptor);
    }

    // ----------

    [JetBrains.Annotations.NotNullAttribute]
    public static bool[] GetPropertyValueArrayOfBoolean([JetBrains.Annotations.NotNullAttribute] this IEasyDAClient client,
        [JetBrains.Annotations.NotNullAttribute] string machineName, [JetBrains.Annotations.NotNullAttribute] string serverClass,
        [JetBrains.Annotations.NotNullAttribute] string itemId, [JetBrains.Annotations.NotNullAttribute] DAPropertyId propertyId)
    {
        // String-addressed bool[] read. It uses the same five guards as the other string-addressed
        // helpers, followed by the bool[] postcondition.
        ContractUtils.RequiresNotNull(client, "client");
        ContractUtils.RequiresNotNull(machineName, "machineName");
        ContractUtils.RequiresNotNull(serverClass, "serverClass");
        ContractUtils.RequiresNotNull(itemId, "itemId");
        ContractUtils.RequiresNotNull(propertyId, "propertyId");
        // The type argument here must equal both the return type and the T passed to
        // GetPropertyValue. When this block is copied for another element type, all three change
        // together.
        ContractUtils.EnsuresNotNullResult<bool[]>();

        // Uses the same T as the descriptor form, so both addressing paths for booleans produce
        // the same bool[] type.
        return client.GetPropertyValue<bool[]>(machineName, serverClass, itemId, propertyId);
    }

    // ----------

    [JetBrains.Annotations.NotNullAttribute]
    public static byte[] GetPropertyValueArrayOfByte([JetBrains.Annotations.NotNullAttribute] this IEasyDAClient client,
        [JetBrains.Annotations.NotNullAttribute] ServerDescriptor serverDescriptor,
        [JetBrains.Annotations.NotNullAttribute] DANodeDescriptor nodeDescriptor,
        [JetBrains.Annotations.NotNullAttribute] DAPropertyDescriptor propertyDescriptor)
    {
        // byte[] helper, descriptor form. It follows the bool[] pair step for step and differs
        // only in the element type.
        ContractUtils.RequiresNotNull(client, "client");
        ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
        ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
        ContractUtils.RequiresNotNull(propertyDescriptor, "propertyDescriptor");
        // Non-null promise for the byte[] reference. As with the other arrays, a zero-length
        // result is still allowed.
        ContractUtils.EnsuresNotNullResult<byte[]>();

        // Returns the property typed as byte[]. No decoding or interpretation of the bytes happens
        // in this method.
        return client.GetPropertyValue<byte[]>(serverDescriptor, nodeDescriptor, propertyDescriptor);
    }

    // ----------

    [JetBrains.Annotations.NotNullAttribute]
    public static byte[] GetPropertyValueArrayOfByte([JetBrains.Annotations.NotNullAttribute] this IEasyDAClient client,
        [JetBrains.Annotations.NotNullAttribute] string machineName, [JetBrains.Annotations.NotNullAttribute] string serverClass,
        [JetBrains.Annotations.NotNullAttribute] string itemId, [JetBrains.Annotations.NotNullAttribute] DAPropertyId propertyId)
    {
        // String-addressed byte[] read. The five null guards come first, then the postcondition
        // that matches the return type.
        ContractUtils.RequiresNotNull(client, "client");
        ContractUtils.RequiresNotNull(machineName, "machineName");
        ContractUtils.RequiresNotNull(serverClass, "serverClass");
        ContractUtils.RequiresNotNull(itemId, "itemId");
        ContractUtils.RequiresNotNull(propertyId, "propertyId");
        ContractUtils.EnsuresNotNullResult<byte[]>();

        // Delegates with T = byte[], so both byte overloads reach the same generic read, just
        // through its two addressing forms.
        return client.GetPropertyValue<byte[]>(machineName, serverClass, itemId, propertyId);
    }

    // ----------
    // ----------

    [JetBrains.Annotations.NotNullAttribute]
    public static char[] GetPropertyValueArrayOfChar([JetBrains.Annotations.NotNullAttribute] this IEasyDAClient client,
        [JetBrains.Annotations.NotNullAttribute] ServerDescriptor serverDescriptor,
        [JetBrains.Annotations.NotNullAttribute] DANodeDescriptor nodeDescriptor,
        [JetBrains.Annotations.NotNullAttribute] DAPropertyDescriptor propertyDescriptor)
    {
        // Reads the property as a char[]. GetPropertyValueString above asks the client for a
        // string instead; to the generic read these are two distinct T values, so pick the one
        // whose type matches what the caller needs.
        ContractUtils.RequiresNotNull(client, "client");
        ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
        ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
        ContractUtils.RequiresNotNull(propertyDescriptor, "propertyDescriptor");
        // Guarantees a char[] reference. char is a value type, so the array's elements can never
        // be null, only the array itself.
        ContractUtils.EnsuresNotNullResult<char[]>();

        // T = char[] selects the character array result from the descriptor overload of the
        // generic read.
        return client.GetPropertyValue<char[]>(serverDescriptor, nodeDescriptor, propertyDescriptor);
    }

    // ----------

    [JetBrains.Annotations.NotNullAttribute]
    public static char[] GetPropertyValueArrayOfChar([JetBrains.Annotations.NotNullAttribute] this IEasyDAClient client,
        [JetBrains.Annotations.NotNullAttribute] string machineName, [JetBrains.Annotations.NotNullAttribute] string serverClass,
        [JetBrains.Annotations.NotNullAttribute] string itemId, [JetBrains.Annotations.NotNullAttribute] DAPropertyId propertyId)
    {
        // String-addressed char[] read, with the usual five guards in parameter order.
        ContractUtils.RequiresNotNull(client, "client");
        ContractUtils.RequiresNotNull(machineName, "machineName");
        ContractUtils.RequiresNotNull(serverClass, "serverClass");
        ContractUtils.RequiresNotNull(itemId, "itemId");
        ContractUtils.RequiresNotNull(propertyId, "propertyId");
        ContractUtils.EnsuresNotNullResult<char[]>();

        // Same T as the descriptor form, so both char paths return char[].
        return client.GetPropertyValue<char[]>(machineName, serverClass, itemId, propertyId);
    }

    // ----------
    // ----------

    [JetBrains.Annotations.NotNullAttribute]
    public static DateTime[] GetPropertyValueArrayOfDateTime([JetBrains.Annotations.NotNullAttribute] this IEasyDAClient client,
        [JetBrains.Annotations.NotNullAttribute] ServerDescriptor serverDescriptor,
        [JetBrains.Annotations.NotNullAttribute] DANodeDescriptor nodeDescriptor,
        [JetBrains.Annotations.NotNullAttribute] DAPropertyDescriptor propertyDescriptor)
    {
        // DateTime[] helper, descriptor form. DateTime is a value type, so the postcondition that
        // follows concerns only the array reference, not its elements.
        ContractUtils.RequiresNotNull(client, "client");
        ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
        ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
        ContractUtils.RequiresNotNull(propertyDescriptor, "propertyDescriptor");
        // Promises a non-null DateTime[]. Any time zone or kind handling of the elements is left
        // to the client's generic read.
        ContractUtils.EnsuresNotNullResult<DateTime[]>();

        // With T = DateTime[], timestamps come back as an array. This method does not convert or
        // sort them.
        return client.GetPropertyValue<DateTime[]>(serverDescriptor, nodeDescriptor, propertyDescriptor);
    }

    // ----------

    /// <summary>
    /// Reads Property value.
    /// </summary>
    /// <param name="machineName">
    /// The DCOM name of the computer on which the server runs. If local machine, use <see cref="CoreDefs.machineNameLocalhost"/>.
    /// </param>
    /// <param name="serverClass">The OPC DA Server Class (via OPC DA Server Browse); e.g. "BriviNex.KitServer.2".</param>
    /// <param name="itemId">The Item ID.</param>
    /// <param name="propertyId">The Property ID.</param>
    [JetBrains.Annotations.NotNullAttribute]
    public static DateTime[] GetPropertyValueArrayOfDateTime([JetBrains.Annotations.NotNullAttribute] this IEasyDAClient client,
        [JetBrains.Annotations.NotNullAttribute] string machineName, [JetBrains.Annotations.NotNullAttribute] string serverClass,
        [JetBrains.Annotations.NotNullAttribute] string itemId, [JetBrains.Annotations.NotNullAttribute] DAPropertyId propertyId)
    {
        // The doc comment above covers the parameters. These guards add the rule that none of
        // them, and not client either, may be null.
        ContractUtils.RequiresNotNull(client, "client");
        ContractUtils.RequiresNotNull(machineName, "machineName");
        ContractUtils.RequiresNotNull(serverClass, "serverClass");
        ContractUtils.RequiresNotNull(itemId, "itemId");
        ContractUtils.RequiresNotNull(propertyId, "propertyId");
        ContractUtils.EnsuresNotNullResult<DateTime[]>();

        // Delegates with T = DateTime[] through the string-addressed overload of the generic read.
        return client.GetPropertyValue<DateTime[]>(machineName, serverClass, itemId, propertyId);
    }

    // ----------
    // ----------

    [JetBrains.Annotations.NotNullAttribute]
    public static decimal[] GetPropertyValueArrayOfDecimal([JetBrains.Annotations.NotNullAttribute] this IEasyDAClient client,
        [JetBrains.Annotations.NotNullAttribute] ServerDescriptor serverDescriptor,
        [JetBrains.Annotations.NotNullAttribute] DANodeDescriptor nodeDescriptor,
        [JetBrains.Annotations.NotNullAttribute] DAPropertyDescriptor propertyDescriptor)
    {
        // decimal[] helper, descriptor form, following the shared guard, postcondition and
        // delegate pattern.
        ContractUtils.RequiresNotNull(client, "client");
        ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
        ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
        ContractUtils.RequiresNotNull(propertyDescriptor, "propertyDescriptor");
        // Non-null decimal[] promise, which an empty array also satisfies.
        ContractUtils.EnsuresNotNullResult<decimal[]>();

        // T = decimal[]. Unlike double, decimal holds base-10 values without binary rounding, so
        // choose this helper when the caller needs decimal arithmetic on the result.
        return client.GetPropertyValue<decimal[]>(serverDescriptor, nodeDescriptor, propertyDescriptor);
    }

    // ----------

    [JetBrains.Annotations.NotNullAttribute]
    public static decimal[] GetPropertyValueArrayOfDecimal([JetBrains.Annotations.NotNullAttribute] this IEasyDAClient client,
        [JetBrains.Annotations.NotNullAttribute] string machineName, [JetBrains.Annotations.NotNullAttribute] string serverClass,
        [JetBrains.Annotations.NotNullAttribute] string itemId, [JetBrains.Annotations.NotNullAttribute] DAPropertyId propertyId)
    {
        // String-addressed decimal[] read, using the same five null guards as the other
        // string-addressed helpers.
        ContractUtils.RequiresNotNull(client, "client");
        ContractUtils.RequiresNotNull(machineName, "machineName");
        ContractUtils.RequiresNotNull(serverClass, "serverClass");
        ContractUtils.RequiresNotNull(itemId, "itemId");
        ContractUtils.RequiresNotNull(propertyId, "propertyId");
        ContractUtils.EnsuresNotNullResult<decimal[]>();

        // Same generic read with T = decimal[].
        return client.GetPropertyValue<decimal[]>(machineName, serverClass, itemId, propertyId);
    }

    // ----------
    // ----------

    [JetBrains.Annotations.NotNullAttribute]
    public static double[] GetPropertyValueArrayOfDouble([JetBrains.Annotations.NotNullAttribute] this IEasyDAClient client,
        [JetBrains.Annotations.NotNullAttribute] ServerDescriptor serverDescriptor,
        [JetBrains.Annotations.NotNullAttribute] DANodeDescriptor nodeDescriptor,
        [JetBrains.Annotations.NotNullAttribute] DAPropertyDescriptor propertyDescriptor)
    {
        // double[] helper, descriptor form. It differs from the float[] helper at the end of the
        // class only in element width: 8 bytes per element instead of 4.
        ContractUtils.RequiresNotNull(client, "client");
        ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
        ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
        ContractUtils.RequiresNotNull(propertyDescriptor, "propertyDescriptor");
        ContractUtils.EnsuresNotNullResult<double[]>();

        // T = double[] asks the client for 64-bit floating values.
        return client.GetPropertyValue<double[]>(serverDescriptor, nodeDescriptor, propertyDescriptor);
    }

    // ----------

    [JetBrains.Annotations.NotNullAttribute]
    public static double[] GetPropertyValueArrayOfDouble([JetBrains.Annotations.NotNullAttribute] this IEasyDAClient client,
        [JetBrains.Annotations.NotNullAttribute] string machineName, [JetBrains.Annotations.NotNullAttribute] string serverClass,
        [JetBrains.Annotations.NotNullAttribute] string itemId, [JetBrains.Annotations.NotNullAttribute] DAPropertyId propertyId)
    {
        // String-addressed double[] read, with the standard guard order.
        ContractUtils.RequiresNotNull(client, "client");
        ContractUtils.RequiresNotNull(machineName, "machineName");
        ContractUtils.RequiresNotNull(serverClass, "serverClass");
        ContractUtils.RequiresNotNull(itemId, "itemId");
        ContractUtils.RequiresNotNull(propertyId, "propertyId");
        ContractUtils.EnsuresNotNullResult<double[]>();

        // Delegates with T = double[], matching the descriptor overload's result type.
        return client.GetPropertyValue<double[]>(machineName, serverClass, itemId, propertyId);
    }

    // ----------
    // ----------

    [JetBrains.Annotations.NotNullAttribute]
    public static short[] GetPropertyValueArrayOfInt16([JetBrains.Annotations.NotNullAttribute] this IEasyDAClient client,
        [JetBrains.Annotations.NotNullAttribute] ServerDescriptor serverDescriptor,
        [JetBrains.Annotations.NotNullAttribute] DANodeDescriptor nodeDescriptor,
        [JetBrains.Annotations.NotNullAttribute] DAPropertyDescriptor propertyDescriptor)
    {
        // Int16 in the method name corresponds to C# short, so the result is short[], with
        // elements ranging from -32768 to 32767.
        ContractUtils.RequiresNotNull(client, "client");
        ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
        ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
        ContractUtils.RequiresNotNull(propertyDescriptor, "propertyDescriptor");
        // Non-null promise for the short[] reference.
        ContractUtils.EnsuresNotNullResult<short[]>();

        // T = short[] in the descriptor overload of the generic read.
        return client.GetPropertyValue<short[]>(serverDescriptor, nodeDescriptor, propertyDescriptor);
    }

    // ----------

    [JetBrains.Annotations.NotNullAttribute]
    public static short[] GetPropertyValueArrayOfInt16([JetBrains.Annotations.NotNullAttribute] this IEasyDAClient client,
        [JetBrains.Annotations.NotNullAttribute] string machineName, [JetBrains.Annotations.NotNullAttribute] string serverClass,
        [JetBrains.Annotations.NotNullAttribute] string itemId, [JetBrains.Annotations.NotNullAttribute] DAPropertyId propertyId)
    {
        // String-addressed short[] read, with the usual five guards.
        ContractUtils.RequiresNotNull(client, "client");
        ContractUtils.RequiresNotNull(machineName, "machineName");
        ContractUtils.RequiresNotNull(serverClass, "serverClass");
        ContractUtils.RequiresNotNull(itemId, "itemId");
        ContractUtils.RequiresNotNull(propertyId, "propertyId");
        ContractUtils.EnsuresNotNullResult<short[]>();

        // Same T as the descriptor form, so both Int16 paths return short[].
        return client.GetPropertyValue<short[]>(machineName, serverClass, itemId, propertyId);
    }

    // ----------
    // ----------

    [JetBrains.Annotations.NotNullAttribute]
    public static int[] GetPropertyValueArrayOfInt32([JetBrains.Annotations.NotNullAttribute] this IEasyDAClient client,
        [JetBrains.Annotations.NotNullAttribute] ServerDescriptor serverDescriptor,
        [JetBrains.Annotations.NotNullAttribute] DANodeDescriptor nodeDescriptor,
        [JetBrains.Annotations.NotNullAttribute] DAPropertyDescriptor propertyDescriptor)
    {
        // Int32 corresponds to C# int; the result is int[], with elements ranging from -2147483648
        // to 2147483647.
        ContractUtils.RequiresNotNull(client, "client");
        ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
        ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
        ContractUtils.RequiresNotNull(propertyDescriptor, "propertyDescriptor");
        // Non-null promise for the int[] reference.
        ContractUtils.EnsuresNotNullResult<int[]>();

        // T = int[] in the descriptor overload.
        return client.GetPropertyValue<int[]>(serverDescriptor, nodeDescriptor, propertyDescriptor);
    }

    // ----------

    [JetBrains.Annotations.NotNullAttribute]
    public static int[] GetPropertyValueArrayOfInt32([JetBrains.Annotations.NotNullAttribute] this IEasyDAClient client,
        [JetBrains.Annotations.NotNullAttribute] string machineName, [JetBrains.Annotations.NotNullAttribute] string serverClass,
        [JetBrains.Annotations.NotNullAttribute] string itemId, [JetBrains.Annotations.NotNullAttribute] DAPropertyId propertyId)
    {
        // String-addressed int[] read, with the usual five guards.
        ContractUtils.RequiresNotNull(client, "client");
        ContractUtils.RequiresNotNull(machineName, "machineName");
        ContractUtils.RequiresNotNull(serverClass, "serverClass");
        ContractUtils.RequiresNotNull(itemId, "itemId");
        ContractUtils.RequiresNotNull(propertyId, "propertyId");
        ContractUtils.EnsuresNotNullResult<int[]>();

        // Delegates with T = int[].
        return client.GetPropertyValue<int[]>(machineName, serverClass, itemId, propertyId);
    }

    // ----------
    // ----------

    [JetBrains.Annotations.NotNullAttribute]
    public static long[] GetPropertyValueArrayOfInt64([JetBrains.Annotations.NotNullAttribute] this IEasyDAClient client,
        [JetBrains.Annotations.NotNullAttribute] ServerDescriptor serverDescriptor,
        [JetBrains.Annotations.NotNullAttribute] DANodeDescriptor nodeDescriptor,
        [JetBrains.Annotations.NotNullAttribute] DAPropertyDescriptor propertyDescriptor)
    {
        // Int64 corresponds to C# long; the result is long[], with 8-byte signed elements.
        ContractUtils.RequiresNotNull(client, "client");
        ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
        ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
        ContractUtils.RequiresNotNull(propertyDescriptor, "propertyDescriptor");
        // Non-null promise for the long[] reference.
        ContractUtils.EnsuresNotNullResult<long[]>();

        // T = long[] in the descriptor overload.
        return client.GetPropertyValue<long[]>(serverDescriptor, nodeDescriptor, propertyDescriptor);
    }

    // ----------

    [JetBrains.Annotations.NotNullAttribute]
    public static long[] GetPropertyValueArrayOfInt64([JetBrains.Annotations.NotNullAttribute] this IEasyDAClient client,
        [JetBrains.Annotations.NotNullAttribute] string machineName, [JetBrains.Annotations.NotNullAttribute] string serverClass,
        [JetBrains.Annotations.NotNullAttribute] string itemId, [JetBrains.Annotations.NotNullAttribute] DAPropertyId propertyId)
    {
        // String-addressed long[] read, with the usual five guards.
        ContractUtils.RequiresNotNull(client, "client");
        ContractUtils.RequiresNotNull(machineName, "machineName");
        ContractUtils.RequiresNotNull(serverClass, "serverClass");
        ContractUtils.RequiresNotNull(itemId, "itemId");
        ContractUtils.RequiresNotNull(propertyId, "propertyId");
        ContractUtils.EnsuresNotNullResult<long[]>();

        // Delegates with T = long[].
        return client.GetPropertyValue<long[]>(machineName, serverClass, itemId, propertyId);
    }

    // ----------
    // ----------

    [JetBrains.Annotations.NotNullAttribute]
    public static IntPtr[] GetPropertyValueArrayOfIntPtr([JetBrains.Annotations.NotNullAttribute] this IEasyDAClient client,
        [JetBrains.Annotations.NotNullAttribute] ServerDescriptor serverDescriptor,
        [JetBrains.Annotations.NotNullAttribute] DANodeDescriptor nodeDescriptor,
        [JetBrains.Annotations.NotNullAttribute] DAPropertyDescriptor propertyDescriptor)
    {
        // IntPtr elements are platform sized: 4 bytes in a 32-bit process and 8 bytes in a 64-bit
        // one. The range each element can hold therefore depends on the bitness of the calling
        // process.
        ContractUtils.RequiresNotNull(client, "client");
        ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
        ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
        ContractUtils.RequiresNotNull(propertyDescriptor, "propertyDescriptor");
        // Non-null promise for the IntPtr[] reference.
        ContractUtils.EnsuresNotNullResult<IntPtr[]>();

        // T = IntPtr[] in the descriptor overload of the generic read.
        return client.GetPropertyValue<IntPtr[]>(serverDescriptor, nodeDescriptor, propertyDescriptor);
    }

    // ----------

    [JetBrains.Annotations.NotNullAttribute]
    public static IntPtr[] GetPropertyValueArrayOfIntPtr([JetBrains.Annotations.NotNullAttribute] this IEasyDAClient client,
        [JetBrains.Annotations.NotNullAttribute] string machineName, [JetBrains.Annotations.NotNullAttribute] string serverClass,
        [JetBrains.Annotations.NotNullAttribute] string itemId, [JetBrains.Annotations.NotNullAttribute] DAPropertyId propertyId)
    {
        // String-addressed IntPtr[] read, with the usual five guards.
        ContractUtils.RequiresNotNull(client, "client");
        ContractUtils.RequiresNotNull(machineName, "machineName");
        ContractUtils.RequiresNotNull(serverClass, "serverClass");
        ContractUtils.RequiresNotNull(itemId, "itemId");
        ContractUtils.RequiresNotNull(propertyId, "propertyId");
        ContractUtils.EnsuresNotNullResult<IntPtr[]>();

        // Delegates with T = IntPtr[], matching the descriptor form.
        return client.GetPropertyValue<IntPtr[]>(machineName, serverClass, itemId, propertyId);
    }

    // ----------
    // ----------

    [JetBrains.Annotations.NotNullAttribute]
    public static float[] GetPropertyValueArrayOfSingle([JetBrains.Annotations.NotNullAttribute] this IEasyDAClient client,
        [JetBrains.Annotations.NotNullAttribute] ServerDescriptor serverDescriptor,
        [JetBrains.Annotations.NotNullAttribute] DANodeDescriptor nodeDescriptor,
        [JetBrains.Annotations.NotNullAttribute] DAPropertyDescriptor propertyDescriptor)
    {
        // Array counterpart of GetPropertyValueSingle at the top of the class. Because float[] is
        // a reference type, this helper adds the non-null result promise that the scalar float
        // helpers lack.
        ContractUtils.RequiresNotNull(client, "client");
        ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
        ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
        ContractUtils.RequiresNotNull(propertyDescriptor, "propertyDescriptor");
        // Non-null promise for the float[] reference. A zero-length array still satisfies it.
        ContractUtils.EnsuresNotNullResult<float[]>();

        // T = float[] asks the client for single-precision values, 4 bytes per element, through
        // the descriptor overload of the generic read.
        return client.GetPropertyValue<float[]>(serverDescriptor, nodeDescriptor, propertyDescriptor);
    }

    #endregion
}

}

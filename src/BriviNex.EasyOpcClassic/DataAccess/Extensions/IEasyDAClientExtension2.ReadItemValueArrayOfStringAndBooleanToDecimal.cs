using System;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.EasyOpc.OperationModel;

namespace BriviNex.EasyOpc.DataAccess.Extensions;

public static partial class IEasyDAClientExtension2
{
    /// <summary>
    /// Reads item value, getting an array of <see cref="float"/> values.
    /// </summary>
    /// <param name="client">Client object.</param>
    /// <param name="machineName">Name of computer where the OPC server is located.</param>
    /// <param name="serverClass">Prog ID or CLSID of the OPC server
    /// or URL of the UA service server.</param>
    /// <param name="itemId">Item ID (address) of the item.</param>
    /// <param name="valueAge">Highest age of the value to obtain from the OPC server,
    /// in milliseconds.<br/>
    /// Defaults to <b>0</b>, which means that the value will be read directly from
    /// the data source.<br/>
    /// <b>1</b> will return the cached value anytime it is available.<br/>
    /// <b>-1</b> will return the cached value anytime with the best quality.</param>
    /// <remarks>
    /// Read item value is normally used to obtain a value snapshot
    /// from an item. Upon success, the method returns the value.
    /// Upon error, the method throws an exception of type
    /// <see cref="OpcException">OpcException</see>.<br/>
    /// In the DA/UA versions, the conversion is done from an array of
    /// <see cref="object"/>.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(OpcException))]
    [MustUseReturnValue]
    [NotNull]
    public static float[] ReadItemValueArrayOfSingle([NotNull] this IEasyDAClient client,
        [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))]
        string machineName,
        [NotNull] string serverClass,
        [NotNull] string itemId,
        [ValueLimits(-1, Int32.MaxValue)] int valueAge)
    {
        // These null checks come before the ServerDescriptor is built. A null machineName or
        // serverClass therefore fails here with ArgumentNullException and never reaches the
        // descriptor constructor or the server.
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(machineName, nameof(machineName));
        Always.RequiresNotNull(serverClass, nameof(serverClass));
        Always.RequiresNotNull(itemId, nameof(itemId));
        // This runs only after all four null checks pass. So a call with a null argument and an
        // out-of-range valueAge reports the null first. The accepted range is -1 through
        // Int32.MaxValue. The parameter name is a literal, not nameof, so it has to be edited by
        // hand if valueAge is renamed.
        DAUtilities.ValidateValueAge(valueAge, "valueAge");

        // This joins machineName and serverClass into one ServerDescriptor and passes the already
        // validated valueAge on unchanged to the descriptor-based overload.
        return ReadItemValueArrayOfSingle(client,
            new ServerDescriptor(machineName, serverClass), itemId, valueAge);
    }

    /// <summary>
    /// Reads item value, getting an array of <see cref="string"/> values.
    /// </summary>
    /// <param name="client">Client object.</param>
    /// <param name="serverDescriptor">Server descriptor.</param>
    /// <param name="nodeDescriptor">Node descriptor.</param>
    /// <remarks>
    /// Read item value is normally used to obtain a value snapshot
    /// from an item. Upon success, the method returns the value.
    /// Upon error, the method throws an exception of type
    /// <see cref="OpcException">OpcException</see>.<br/>
    /// In the DA/UA versions, the conversion is done from an array of
    /// <see cref="object"/>.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    [MustUseReturnValue]
    [ItemCanBeNull]
    [NotNull]
    public static string?[] ReadItemValueArrayOfString([NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
    {
        // Only the three references are checked here. The contents of the descriptors are not
        // inspected, so any problem with them is left to the read itself.
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        
        // The generic read produces the string array. Entries may be null (ItemCanBeNull) even
        // when the array is not, so callers must handle null elements.
        return client.ReadItemValue<string?[]>(serverDescriptor, nodeDescriptor);
    }

    /// <summary>
    /// Reads item value, getting an array of <see cref="string"/> values, with parameters.
    /// </summary>
    /// <param name="client">Client object.</param>
    /// <param name="serverDescriptor">Server descriptor.</param>
    /// <param name="nodeDescriptor">Node descriptor.</param>
    /// <param name="readParameters">Read parameters. Specifies the maximum value age (defaults to 0)
    /// and whether the item has to be bound, i.e. added to OPC server explicitly (defaults to false.)</param>
    /// <remarks>
    /// Read item value is normally used to obtain a value snapshot
    /// from an item. Upon success, the method returns the value.
    /// Upon error, the method throws an exception of type
    /// <see cref="OpcException">OpcException</see>.<br/>
    /// In the DA/UA versions, the conversion is done from an array of
    /// <see cref="object"/>.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    [MustUseReturnValue]
    [ItemCanBeNull]
    [NotNull]
    public static string?[] ReadItemValueArrayOfString([NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
        [NotNull] DAReadParameters readParameters)
    {
        // Same checks as the overload without parameters, plus readParameters.
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        // readParameters is only checked for null. Its value age and binding setting go through to
        // the read unvalidated here, unlike the valueAge overloads, which check their range up
        // front.
        Always.RequiresNotNull(readParameters, nameof(readParameters));

        return client.ReadItemValue<string?[]>(serverDescriptor, nodeDescriptor, readParameters);
    }

    /// <summary>
    /// Reads item value, getting an array of <see cref="string"/> values.
    /// </summary>
    /// <param name="client">Client object.</param>
    /// <param name="machineName">Name of computer where the OPC server is located.</param>
    /// <param name="serverClass">Prog ID or CLSID of the OPC server
    /// or URL of the UA service server.</param>
    /// <param name="itemId">Item ID (address) of the item.</param>
    /// <remarks>
    /// Read item value is normally used to obtain a value snapshot
    /// from an item. Upon success, the method returns the value.
    /// Upon error, the method throws an exception of type
    /// <see cref="OpcException">OpcException</see>.<br/>
    /// In the DA/UA versions, the conversion is done from an array of
    /// <see cref="object"/>.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    [MustUseReturnValue]
    [ItemCanBeNull]
    [NotNull]
    public static string?[] ReadItemValueArrayOfString([NotNull] this IEasyDAClient client,
        [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
        [NotNull] string serverClass, [NotNull] string itemId)
    {
        // All checks come before the descriptor is built, so a null here never reaches the
        // ServerDescriptor constructor.
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(machineName, nameof(machineName));
        Always.RequiresNotNull(serverClass, nameof(serverClass));
        Always.RequiresNotNull(itemId, nameof(itemId));

        // No value age is given here, so the value age used is whatever the target overload
        // applies when none is passed.
        return client.ReadItemValueArrayOfString(new ServerDescriptor(machineName, serverClass), itemId);
    }

    /// <summary>
    /// Reads item value, getting an array of <see cref="string"/> values.
    /// </summary>
    /// <param name="client">Client object.</param>
    /// <param name="machineName">Name of computer where the OPC server is located.</param>
    /// <param name="serverClass">Prog ID or CLSID of the OPC server
    /// or URL of the UA service server.</param>
    /// <param name="itemId">Item ID (address) of the item.</param>
    /// <param name="valueAge">Highest age of the value to obtain from the OPC server,
    /// in milliseconds.<br/>
    /// Defaults to <b>0</b>, which means that the value will be read directly from
    /// the data source.<br/>
    /// <b>1</b> will return the cached value anytime it is available.<br/>
    /// <b>-1</b> will return the cached value anytime with the best quality.</param>
    /// <remarks>
    /// Read item value is normally used to obtain a value snapshot
    /// from an item. Upon success, the method returns the value.
    /// Upon error, the method throws an exception of type
    /// <see cref="OpcException">OpcException</see>.<br/>
    /// In the DA/UA versions, the conversion is done from an array of
    /// <see cref="object"/>.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(OpcException))]
    [MustUseReturnValue]
    [ItemCanBeNull]
    [NotNull]
    public static string?[] ReadItemValueArrayOfString([NotNull] this IEasyDAClient client,
        [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))]
        string machineName,
        [NotNull] string serverClass,
        [NotNull] string itemId,
        [ValueLimits(-1, Int32.MaxValue)] int valueAge)
    {
        // The null checks come first, so ArgumentNullException takes precedence over an
        // out-of-range valueAge.
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(machineName, nameof(machineName));
        Always.RequiresNotNull(serverClass, nameof(serverClass));
        Always.RequiresNotNull(itemId, nameof(itemId));
        // The range is -1 through Int32.MaxValue. The literal must match the parameter name if it
        // is renamed.
        DAUtilities.ValidateValueAge(valueAge, "valueAge");

        // valueAge has already been validated and is passed on unchanged together with the newly
        // built descriptor.
        return client.ReadItemValueArrayOfString(new ServerDescriptor(machineName, serverClass), itemId,
            valueAge);
    }

    /// <summary>
    /// Reads item value, getting a <see cref="bool"/> value.
    /// </summary>
    /// <param name="client">Client object.</param>
    /// <param name="serverDescriptor">Server descriptor.</param>
    /// <param name="nodeDescriptor">Node descriptor.</param>
    /// <remarks>
    /// Read item value is normally used to obtain a value snapshot
    /// from an item. Upon success, the method returns the value.
    /// Upon error, the method throws an exception of type
    /// <see cref="OpcException">OpcException</see>.<br/>
    /// Depending on the underlying OPC server, this method may not make the conversion
    /// correctly. When dealing with OPC DA, the OPC server is supposed
    /// to perform the conversion natively, but many OPC servers do not implement it
    /// correctly.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    [MustUseReturnValue]
    public static bool ReadItemValueBoolean([NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
    {
        // Only the references are checked. Converting the item value to bool is left to
        // ReadItemValue<bool>.
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        
        return client.ReadItemValue<bool>(serverDescriptor, nodeDescriptor);
    }

    /// <summary>
    /// Reads item value, getting a <see cref="bool"/> value, with parameters.
    /// </summary>
    /// <param name="client">Client object.</param>
    /// <param name="serverDescriptor">Server descriptor.</param>
    /// <param name="nodeDescriptor">Node descriptor.</param>
    /// <param name="readParameters">Read parameters. Specifies the maximum value age (defaults to 0)
    /// and whether the item has to be bound, i.e. added to OPC server explicitly (defaults to false.)</param>
    /// <remarks>
    /// Read item value is normally used to obtain a value snapshot
    /// from an item. Upon success, the method returns the value.
    /// Upon error, the method throws an exception of type
    /// <see cref="OpcException">OpcException</see>.<br/>
    /// Depending on the underlying OPC server, this method may not make the conversion
    /// correctly. When dealing with OPC DA, the OPC server is supposed
    /// to perform the conversion natively, but many OPC servers do not implement it
    /// correctly.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    [MustUseReturnValue]
    public static bool ReadItemValueBoolean([NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
        [NotNull] DAReadParameters readParameters)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        // readParameters is only checked for null. Its contents go through to the read
        // unvalidated.
        Always.RequiresNotNull(readParameters, nameof(readParameters));

        return client.ReadItemValue<bool>(serverDescriptor, nodeDescriptor, readParameters);
    }

    /// <summary>
    /// Reads item value, getting a <see cref="bool"/> value.
    /// </summary>
    /// <param name="client">Client object.</param>
    /// <param name="machineName">Name of computer where the OPC server is located.</param>
    /// <param name="serverClass">Prog ID or CLSID of the OPC server
    /// or URL of the UA service server.</param>
    /// <param name="itemId">Item ID (address) of the item.</param>
    /// <remarks>
    /// Read item value is normally used to obtain a value snapshot
    /// from an item. Upon success, the method returns the value.
    /// Upon error, the method throws an exception of type
    /// <see cref="OpcException">OpcException</see>.<br/>
    /// Depending on the underlying OPC server, this method may not make the conversion
    /// correctly. When dealing with OPC DA, the OPC server is supposed
    /// to perform the conversion natively, but many OPC servers do not implement it
    /// correctly.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    [MustUseReturnValue]
    public static bool ReadItemValueBoolean([NotNull] this IEasyDAClient client,
        [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
        [NotNull] string serverClass, [NotNull] string itemId)
    {
        // The null checks run before the descriptor is built.
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(machineName, nameof(machineName));
        Always.RequiresNotNull(serverClass, nameof(serverClass));
        Always.RequiresNotNull(itemId, nameof(itemId));

        // No value age is passed, so the target overload's own default applies.
        return client.ReadItemValueBoolean(new ServerDescriptor(machineName, serverClass), itemId);
    }

    /// <summary>
    /// Reads item value, getting a <see cref="bool"/> value.
    /// </summary>
    /// <param name="client">Client object.</param>
    /// <param name="machineName">Name of computer where the OPC server is located.</param>
    /// <param name="serverClass">Prog ID or CLSID of the OPC server
    /// or URL of the UA service server.</param>
    /// <param name="itemId">Item ID (address) of the item.</param>
    /// <param name="valueAge">Highest age of the value to obtain from the OPC server,
    /// in milliseconds.<br/>
    /// Defaults to <b>0</b>, which means that the value will be read directly from
    /// the data source.<br/>
    /// <b>1</b> will return the cached value anytime it is available.<br/>
    /// <b>-1</b> will return the cached value anytime with the best quality.</param>
    /// <remarks>
    /// Read item value is normally used to obtain a value snapshot
    /// from an item. Upon success, the method returns the value.
    /// Upon error, the method throws an exception of type
    /// <see cref="OpcException">OpcException</see>.<br/>
    /// Depending on the underlying OPC server, this method may not make the conversion
    /// correctly. When dealing with OPC DA, the OPC server is supposed
    /// to perform the conversion natively, but many OPC servers do not implement it
    /// correctly.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(OpcException))]
    [MustUseReturnValue]
    public static bool ReadItemValueBoolean([NotNull] this IEasyDAClient client,
        [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))]
        string machineName,
        [NotNull] string serverClass,
        [NotNull] string itemId,
        [ValueLimits(-1, Int32.MaxValue)] int valueAge)
    {
        // The null checks come first, so ArgumentNullException takes precedence over an
        // out-of-range valueAge.
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(machineName, nameof(machineName));
        Always.RequiresNotNull(serverClass, nameof(serverClass));
        Always.RequiresNotNull(itemId, nameof(itemId));
        // The range is -1 through Int32.MaxValue. The literal must match the parameter name if it
        // is renamed.
        DAUtilities.ValidateValueAge(valueAge, "valueAge");

        return client.ReadItemValueBoolean(new ServerDescriptor(machineName, serverClass), itemId,
            valueAge);
    }

    /// <summary>
    /// Reads item value, getting a <see cref="byte"/> value.
    /// </summary>
    /// <param name="client">Client object.</param>
    /// <param name="serverDescriptor">Server descriptor.</param>
    /// <param name="nodeDescriptor">Node descriptor.</param>
    /// <remarks>
    /// Read item value is normally used to obtain a value snapshot
    /// from an item. Upon success, the method returns the value.
    /// Upon error, the method throws an exception of type
    /// <see cref="OpcException">OpcException</see>.<br/>
    /// Depending on the underlying OPC server, this method may not make the conversion
    /// correctly. When dealing with OPC DA, the OPC server is supposed
    /// to perform the conversion natively, but many OPC servers do not implement it
    /// correctly.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    [MustUseReturnValue]
    public static byte ReadItemValueByte([NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
    {
        // Only the references are checked. Converting the item value to byte is left to
        // ReadItemValue<byte>.
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        
        return client.ReadItemValue<byte>(serverDescriptor, nodeDescriptor);
    }

    /// <summary>
    /// Reads item value, getting a <see cref="byte"/> value, with parameters.
    /// </summary>
    /// <param name="client">Client object.</param>
    /// <param name="serverDescriptor">Server descriptor.</param>
    /// <param name="nodeDescriptor">Node descriptor.</param>
    /// <param name="readParameters">Read parameters. Specifies the maximum value age (defaults to 0)
    /// and whether the item has to be bound, i.e. added to OPC server explicitly (defaults to false.)</param>
    /// <remarks>
    /// Read item value is normally used to obtain a value snapshot
    /// from an item. Upon success, the method returns the value.
    /// Upon error, the method throws an exception of type
    /// <see cref="OpcException">OpcException</see>.<br/>
    /// Depending on the underlying OPC server, this method may not make the conversion
    /// correctly. When dealing with OPC DA, the OPC server is supposed
    /// to perform the conversion natively, but many OPC servers do not implement it
    /// correctly.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    [MustUseReturnValue]
    public static byte ReadItemValueByte([NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
        [NotNull] DAReadParameters readParameters)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        // readParameters is only checked for null. Its contents go through to the read
        // unvalidated.
        Always.RequiresNotNull(readParameters, nameof(readParameters));
        
        return client.ReadItemValue<byte>(serverDescriptor, nodeDescriptor, readParameters);
    }

    /// <summary>
    /// Reads item value, getting a <see cref="byte"/> value.
    /// </summary>
    /// <param name="client">Client object.</param>
    /// <param name="machineName">Name of computer where the OPC server is located.</param>
    /// <param name="serverClass">Prog ID or CLSID of the OPC server
    /// or URL of the UA service server.</param>
    /// <param name="itemId">Item ID (address) of the item.</param>
    /// <remarks>
    /// Read item value is normally used to obtain a value snapshot
    /// from an item. Upon success, the method returns the value.
    /// Upon error, the method throws an exception of type
    /// <see cref="OpcException">OpcException</see>.<br/>
    /// Depending on the underlying OPC server, this method may not make the conversion
    /// correctly. When dealing with OPC DA, the OPC server is supposed
    /// to perform the conversion natively, but many OPC servers do not implement it
    /// correctly.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    [MustUseReturnValue]
    public static byte ReadItemValueByte([NotNull] this IEasyDAClient client,
        [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
        [NotNull] string serverClass, [NotNull] string itemId)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(machineName, nameof(machineName));
        Always.RequiresNotNull(serverClass, nameof(serverClass));
        Always.RequiresNotNull(itemId, nameof(itemId));

        // No value age is passed, so the target overload's own default applies.
        return client.ReadItemValueByte(new ServerDescriptor(machineName, serverClass), itemId);
    }

    /// <summary>
    /// Reads item value, getting a <see cref="byte"/> value.
    /// </summary>
    /// <param name="client">Client object.</param>
    /// <param name="machineName">Name of computer where the OPC server is located.</param>
    /// <param name="serverClass">Prog ID or CLSID of the OPC server
    /// or URL of the UA service server.</param>
    /// <param name="itemId">Item ID (address) of the item.</param>
    /// <param name="valueAge">Highest age of the value to obtain from the OPC server,
    /// in milliseconds.<br/>
    /// Defaults to <b>0</b>, which means that the value will be read directly from
    /// the data source.<br/>
    /// <b>1</b> will return the cached value anytime it is available.<br/>
    /// <b>-1</b> will return the cached value anytime with the best quality.</param>
    /// <remarks>
    /// Read item value is normally used to obtain a value snapshot
    /// from an item. Upon success, the method returns the value.
    /// Upon error, the method throws an exception of type
    /// <see cref="OpcException">OpcException</see>.<br/>
    /// Depending on the underlying OPC server, this method may not make the conversion
    /// correctly. When dealing with OPC DA, the OPC server is supposed
    /// to perform the conversion natively, but many OPC servers do not implement it
    /// correctly.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(OpcException))]
    [MustUseReturnValue]
    public static byte ReadItemValueByte([NotNull] this IEasyDAClient client,
        [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))]
        string machineName,
        [NotNull] string serverClass,
        [NotNull] string itemId,
        [ValueLimits(-1, Int32.MaxValue)] int valueAge)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(machineName, nameof(machineName));
        Always.RequiresNotNull(serverClass, nameof(serverClass));
        Always.RequiresNotNull(itemId, nameof(itemId));
        // This runs after the null checks. The range is -1 through Int32.MaxValue, and the literal
        // must match the parameter name if it is renamed.
        DAUtilities.ValidateValueAge(valueAge, "valueAge");

        return client.ReadItemValueByte(new ServerDescriptor(machineName, serverClass), itemId,
            valueAge);
    }

    /// <summary>
    /// Reads item value, getting a <see cref="char"/> value.
    /// </summary>
    /// <param name="client">Client object.</param>
    /// <param name="serverDescriptor">Server descriptor.</param>
    /// <param name="nodeDescriptor">Node descriptor.</param>
    /// <remarks>
    /// Read item value is normally used to obtain a value snapshot
    /// from an item. Upon success, the method returns the value.
    /// Upon error, the method throws an exception of type
    /// <see cref="OpcException">OpcException</see>.<br/>
    /// Depending on the underlying OPC server, this method may not make the conversion
    /// correctly. When dealing with OPC DA, the OPC server is supposed
    /// to perform the conversion natively, but many OPC servers do not implement it
    /// correctly.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    [MustUseReturnValue]
    public static char ReadItemValueChar([NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
    {
        // Only the references are checked. Converting the item value to char is left to
        // ReadItemValue<char>.
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        
        return client.ReadItemValue<char>(serverDescriptor, nodeDescriptor);
    }

    /// <summary>
    /// Reads item value, getting a <see cref="char"/> value, with parameters.
    /// </summary>
    /// <param name="client">Client object.</param>
    /// <param name="serverDescriptor">Server descriptor.</param>
    /// <param name="nodeDescriptor">Node descriptor.</param>
    /// <param name="readParameters">Read parameters. Specifies the maximum value age (defaults to 0)
    /// and whether the item has to be bound, i.e. added to OPC server explicitly (defaults to false.)</param>
    /// <remarks>
    /// Read item value is normally used to obtain a value snapshot
    /// from an item. Upon success, the method returns the value.
    /// Upon error, the method throws an exception of type
    /// <see cref="OpcException">OpcException</see>.<br/>
    /// Depending on the underlying OPC server, this method may not make the conversion
    /// correctly. When dealing with OPC DA, the OPC server is supposed
    /// to perform the conversion natively, but many OPC servers do not implement it
    /// correctly.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    [MustUseReturnValue]
    public static char ReadItemValueChar([NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
        [NotNull] DAReadParameters readParameters)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        // readParameters is only checked for null. Its contents go through to the read
        // unvalidated.
        Always.RequiresNotNull(readParameters, nameof(readParameters));

        return client.ReadItemValue<char>(serverDescriptor, nodeDescriptor, readParameters);
    }

    /// <summary>
    /// Reads item value, getting a <see cref="char"/> value.
    /// </summary>
    /// <param name="client">Client object.</param>
    /// <param name="machineName">Name of computer where the OPC server is located.</param>
    /// <param name="serverClass">Prog ID or CLSID of the OPC server
    /// or URL of the UA service server.</param>
    /// <param name="itemId">Item ID (address) of the item.</param>
    /// <remarks>
    /// Read item value is normally used to obtain a value snapshot
    /// from an item. Upon success, the method returns the value.
    /// Upon error, the method throws an exception of type
    /// <see cref="OpcException">OpcException</see>.<br/>
    /// Depending on the underlying OPC server, this method may not make the conversion
    /// correctly. When dealing with OPC DA, the OPC server is supposed
    /// to perform the conversion natively, but many OPC servers do not implement it
    /// correctly.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    [MustUseReturnValue]
    public static char ReadItemValueChar([NotNull] this IEasyDAClient client,
        [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
        [NotNull] string serverClass, [NotNull] string itemId)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(machineName, nameof(machineName));
        Always.RequiresNotNull(serverClass, nameof(serverClass));
        Always.RequiresNotNull(itemId, nameof(itemId));

        // No value age is passed, so the target overload's own default applies.
        return client.ReadItemValueChar(new ServerDescriptor(machineName, serverClass), itemId);
    }

    /// <summary>
    /// Reads item value, getting a <see cref="char"/> value.
    /// </summary>
    /// <param name="client">Client object.</param>
    /// <param name="machineName">Name of computer where the OPC server is located.</param>
    /// <param name="serverClass">Prog ID or CLSID of the OPC server
    /// or URL of the UA service server.</param>
    /// <param name="itemId">Item ID (address) of the item.</param>
    /// <param name="valueAge">Highest age of the value to obtain from the OPC server,
    /// in milliseconds.<br/>
    /// Defaults to <b>0</b>, which means that the value will be read directly from
    /// the data source.<br/>
    /// <b>1</b> will return the cached value anytime it is available.<br/>
    /// <b>-1</b> will return the cached value anytime with the best quality.</param>
    /// <remarks>
    /// Read item value is normally used to obtain a value snapshot
    /// from an item. Upon success, the method returns the value.
    /// Upon error, the method throws an exception of type
    /// <see cref="OpcException">OpcException</see>.<br/>
    /// Depending on the underlying OPC server, this method may not make the conversion
    /// correctly. When dealing with OPC DA, the OPC server is supposed
    /// to perform the conversion natively, but many OPC servers do not implement it
    /// correctly.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(OpcException))]
    [MustUseReturnValue]
    public static char ReadItemValueChar([NotNull] this IEasyDAClient client,
        [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))]
        string machineName,
        [NotNull] string serverClass,
        [NotNull] string itemId,
        [ValueLimits(-1, Int32.MaxValue)] int valueAge)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(machineName, nameof(machineName));
        Always.RequiresNotNull(serverClass, nameof(serverClass));
        Always.RequiresNotNull(itemId, nameof(itemId));
        // This runs after the null checks. The range is -1 through Int32.MaxValue, and the literal
        // must match the parameter name if it is renamed.
        DAUtilities.ValidateValueAge(valueAge, "valueAge");

        return client.ReadItemValueChar(new ServerDescriptor(machineName, serverClass), itemId,
            valueAge);
    }

    /// <summary>
    /// Reads item value, getting a <see cref="DateTime"/> value.
    /// </summary>
    /// <param name="client">Client object.</param>
    /// <param name="serverDescriptor">Server descriptor.</param>
    /// <param name="nodeDescriptor">Node descriptor.</param>
    /// <remarks>
    /// Read item value is normally used to obtain a value snapshot
    /// from an item. Upon success, the method returns the value.
    /// Upon error, the method throws an exception of type
    /// <see cref="OpcException">OpcException</see>.<br/>
    /// Depending on the underlying OPC server, this method may not make the conversion
    /// correctly. When dealing with OPC DA, the OPC server is supposed
    /// to perform the conversion natively, but many OPC servers do not implement it
    /// correctly.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    [MustUseReturnValue]
    public static DateTime ReadItemValueDateTime([NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
    {
        // Only the references are checked. Converting the item value to DateTime is left to
        // ReadItemValue<DateTime>.
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        
        return client.ReadItemValue<DateTime>(serverDescriptor, nodeDescriptor);
    }

    /// <summary>
    /// Reads item value, getting a <see cref="DateTime"/> value, with parameters.
    /// </summary>
    /// <param name="client">Client object.</param>
    /// <param name="serverDescriptor">Server descriptor.</param>
    /// <param name="nodeDescriptor">Node descriptor.</param>
    /// <param name="readParameters">Read parameters. Specifies the maximum value age (defaults to 0)
    /// and whether the item has to be bound, i.e. added to OPC server explicitly (defaults to false.)</param>
    /// <remarks>
    /// Read item value is normally used to obtain a value snapshot
    /// from an item. Upon success, the method returns the value.
    /// Upon error, the method throws an exception of type
    /// <see cref="OpcException">OpcException</see>.<br/>
    /// Depending on the underlying OPC server, this method may not make the conversion
    /// correctly. When dealing with OPC DA, the OPC server is supposed
    /// to perform the conversion natively, but many OPC servers do not implement it
    /// correctly.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    [MustUseReturnValue]
    public static DateTime ReadItemValueDateTime([NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
        [NotNull] DAReadParameters readParameters)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        // readParameters is only checked for null. Its contents go through to the read
        // unvalidated.
        Always.RequiresNotNull(readParameters, nameof(readParameters));

        return client.ReadItemValue<DateTime>(serverDescriptor, nodeDescriptor, readParameters);
    }

    /// <summary>
    /// Reads item value, getting a <see cref="DateTime"/> value.
    /// </summary>
    /// <param name="client">Client object.</param>
    /// <param name="machineName">Name of computer where the OPC server is located.</param>
    /// <param name="serverClass">Prog ID or CLSID of the OPC server
    /// or URL of the UA service server.</param>
    /// <param name="itemId">Item ID (address) of the item.</param>
    /// <remarks>
    /// Read item value is normally used to obtain a value snapshot
    /// from an item. Upon success, the method returns the value.
    /// Upon error, the method throws an exception of type
    /// <see cref="OpcException">OpcException</see>.<br/>
    /// Depending on the underlying OPC server, this method may not make the conversion
    /// correctly. When dealing with OPC DA, the OPC server is supposed
    /// to perform the conversion natively, but many OPC servers do not implement it
    /// correctly.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    [MustUseReturnValue]
    public static DateTime ReadItemValueDateTime([NotNull] this IEasyDAClient client,
        [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
        [NotNull] string serverClass, [NotNull] string itemId)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(machineName, nameof(machineName));
        Always.RequiresNotNull(serverClass, nameof(serverClass));
        Always.RequiresNotNull(itemId, nameof(itemId));

        // No value age is passed, so the target overload's own default applies.
        return client.ReadItemValueDateTime(new ServerDescriptor(machineName, serverClass), itemId);
    }

    /// <summary>
    /// Reads item value, getting a <see cref="DateTime"/> value.
    /// </summary>
    /// <param name="client">Client object.</param>
    /// <param name="machineName">Name of computer where the OPC server is located.</param>
    /// <param name="serverClass">Prog ID or CLSID of the OPC server
    /// or URL of the UA service server.</param>
    /// <param name="itemId">Item ID (address) of the item.</param>
    /// <param name="valueAge">Highest age of the value to obtain from the OPC server,
    /// in milliseconds.<br/>
    /// Defaults to <b>0</b>, which means that the value will be read directly from
    /// the data source.<br/>
    /// <b>1</b> will return the cached value anytime it is available.<br/>
    /// <b>-1</b> will return the cached value anytime with the best quality.</param>
    /// <remarks>
    /// Read item value is normally used to obtain a value snapshot
    /// from an item. Upon success, the method returns the value.
    /// Upon error, the method throws an exception of type
    /// <see cref="OpcException">OpcException</see>.<br/>
    /// Depending on the underlying OPC server, this method may not make the conversion
    /// correctly. When dealing with OPC DA, the OPC server is supposed
    /// to perform the conversion natively, but many OPC servers do not implement it
    /// correctly.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(OpcException))]
    [MustUseReturnValue]
    public static DateTime ReadItemValueDateTime([NotNull] this IEasyDAClient client,
        [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))]
        string machineName,
        [NotNull] string serverClass,
        [NotNull] string itemId,
        [ValueLimits(-1, Int32.MaxValue)] int valueAge)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(machineName, nameof(machineName));
        Always.RequiresNotNull(serverClass, nameof(serverClass));
        Always.RequiresNotNull(itemId, nameof(itemId));
        // This runs after the null checks. The range is -1 through Int32.MaxValue, and the literal
        // must match the parameter name if it is renamed.
        DAUtilities.ValidateValueAge(valueAge, "valueAge");

        return client.ReadItemValueDateTime(new ServerDescriptor(machineName, serverClass), itemId,
            valueAge);
    }

    /// <summary>
    /// Reads item value, getting a <see cref="decimal"/> value.
    /// </summary>
    /// <param name="client">Client object.</param>
    /// <param name="serverDescriptor">Server descriptor.</param>
    /// <param name="nodeDescriptor">Node descriptor.</param>
    /// <remarks>
    /// Read item value is normally used to obtain a value snapshot
    /// from an item. Upon success, the method returns the value.
    /// Upon error, the method throws an exception of type
    /// <see cref="OpcException">OpcException</see>.<br/>
    /// Depending on the underlying OPC server, this method may not make the conversion
    /// correctly. When dealing with OPC DA, the OPC server is supposed
    /// to perform the conversion natively, but many OPC servers do not implement it
    /// correctly.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    [MustUseReturnValue]
    public static decimal ReadItemValueDecimal([NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
    {
        // Only the references are checked. Converting the item value to decimal is left to
        // ReadItemValue<decimal>.
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        
        return client.ReadItemValue<decimal>(serverDescriptor, nodeDescriptor);
    }

    /// <summary>
    /// Reads item value, getting a <see cref="decimal"/> value, with parameters.
    /// </summary>
    /// <param name="client">Client object.</param>
    /// <param name="serverDescriptor">Server descriptor.</param>
    /// <param name="nodeDescriptor">Node descriptor.</param>
    /// <param name="readParameters">Read parameters. Specifies the maximum value age (defaults to 0)
    /// and whether the item has to be bound, i.e. added to OPC server explicitly (defaults to false.)</param>
    /// <remarks>
    /// Read item value is normally used to obtain a value snapshot
    /// from an item. Upon success, the method returns the value.
    /// Upon error, the method throws an exception of type
    /// <see cref="OpcException">OpcException</see>.<br/>
    /// Depending on the underlying OPC server, this method may not make the conversion
    /// correctly. When dealing with OPC DA, the OPC server is supposed
    /// to perform the conversion natively, but many OPC servers do not implement it
    /// correctly.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    [MustUseReturnValue]
    public static decimal ReadItemValueDecimal([NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
        [NotNull] DAReadParameters readParameters)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        // readParameters is only checked for null. Its contents go through to the read
        // unvalidated.
        Always.RequiresNotNull(readParameters, nameof(readParameters));

        return client.ReadItemValue<decimal>(serverDescriptor, nodeDescriptor, readParameters);
    }
}

#define CODE_ANALYSIS

using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.DataAccess.Extensions
{
    /// <summary>
    /// This file should contain extension methods for the <see cref="IEasyDAClient"/> interface.
    /// 
    /// It is an extension of <see cref="IEasyDAClientExtension"/>.
    /// </summary>
    [ComVisible(false)]
    public static class IEasyDAClientExtension2
    {
        #region // GetItemPropertyRecord

        /// <summary>
        /// Gets all properties supported by the specified item.
        /// </summary>
        /// <param name="client">Client to use.</param>
        /// <param name="machineName">Machine name where the OPC server is located.</param>
        /// <param name="serverClass">Programmatic identifier (ProgID) of the OPC server or its CLSID.</param>
        /// <param name="itemId">OPC item identifier.</param>
        /// <returns>Object holding the properties of the item.</returns>
        [NotNull]
        public static DAItemPropertyRecord GetItemPropertyRecord([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId)
        {
            // nameof ties each reported argument name to the parameter, so renaming a parameter
            // also renames the name given in the failure.
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(machineName, nameof(machineName));
            ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
            ContractUtils.RequiresNotNull(itemId, nameof(itemId));
            // The postcondition is declared before any result exists. It states a promise about
            // the returned value and does not check a local variable.
            ContractUtils.EnsuresNotNullResult<DAItemPropertyRecord>();

            // The value comes from default() of the result type and is not read from the server.
            // Nothing from client, machineName, serverClass or itemId reaches the return.
            DAItemPropertyRecord result = default(DAItemPropertyRecord);
            return result;
        }

        /// <summary>
        /// Gets selected properties supported by the specified item.
        /// </summary>
        /// <param name="client">Client to use.</param>
        /// <param name="machineName">Machine name where the OPC server is located.</param>
        /// <param name="serverClass">Programmatic identifier (ProgID) of the OPC server or its CLSID.</param>
        /// <param name="itemId">OPC item identifier.</param>
        /// <param name="propertyIds">Property identifiers.</param>
        /// <param name="allowFailures">Should individual failures be reported per item
        /// (true), or abort and throw an exception (false)?</param>
        /// <returns>Object holding the properties of the item.</returns>
        [NotNull]
        public static DAItemPropertyRecord GetItemPropertyRecord([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            [NotNull] System.Collections.Generic.IEnumerable<DAPropertyId> propertyIds, bool allowFailures)
        {
            // These checks cover the same four arguments as the all-properties overload, in the
            // same order. They add propertyIds after itemId.
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(machineName, nameof(machineName));
            ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
            ContractUtils.RequiresNotNull(itemId, nameof(itemId));
            // Only the sequence reference is checked. An empty propertyIds, duplicate identifiers
            // or null elements are not inspected here. Since the sequence is never enumerated, a
            // lazy source is not run.
            ContractUtils.RequiresNotNull(propertyIds, nameof(propertyIds));
            // allowFailures is a plain bool, so it has no precondition. It does not affect the
            // result in this body.
            ContractUtils.EnsuresNotNullResult<DAItemPropertyRecord>();

            // The result does not depend on allowFailures or propertyIds. Every call returns
            // default(DAItemPropertyRecord).
            DAItemPropertyRecord result = default(DAItemPropertyRecord);
            return result;
        }

        #endregion // GetItemPropertyRecord

        #region // GetPropertyValueDictionary

        /// <summary>
        /// Gets values of properties of an item specified by descriptors.
        /// </summary>
        /// <param name="client">Client to use.</param>
        /// <param name="serverDescriptor">Descriptor of the OPC server.</param>
        /// <param name="nodeDescriptor">Descriptor of the OPC item.</param>
        /// <returns>Dictionary of channels of property values read. Keys are property identifiers, values are property channels.</returns>
        [NotNull]
        public static DAPropertyValueDictionary GetPropertyValueDictionary([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
        {
            // The descriptor overloads check descriptor references only. Nothing inside
            // serverDescriptor or nodeDescriptor is validated here.
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            // This promises a non-null dictionary to callers and to the annotation tools, matching
            // the [NotNull] on the method.
            ContractUtils.EnsuresNotNullResult<DAPropertyValueDictionary>();

            // The dictionary is produced by default() and not by a read, so no property channels
            // are filled in from the server.
            DAPropertyValueDictionary result = default(DAPropertyValueDictionary);
            return result;
        }

        /// <summary>
        /// Gets values of selected properties of an item specified by descriptors.
        /// </summary>
        /// <param name="client">Client to use.</param>
        /// <param name="serverDescriptor">Descriptor of the OPC server.</param>
        /// <param name="nodeDescriptor">Descriptor of the OPC item.</param>
        /// <param name="propertyIds">Property identifiers.</param>
        /// <returns>Dictionary of channels of property values read. Keys are property identifiers, values are property channels.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static DAPropertyValueDictionary GetPropertyValueDictionary([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] System.Collections.Generic.IEnumerable<DAPropertyId> propertyIds)
        {
            // This overload carries the CA1062 suppression. The argument checks still run first,
            // in parameter order.
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.RequiresNotNull(propertyIds, nameof(propertyIds));
            // propertyIds is required to be non-null but is not enumerated. An empty or lazy
            // sequence costs nothing here.
            ContractUtils.EnsuresNotNullResult<DAPropertyValueDictionary>();

            DAPropertyValueDictionary result = default(DAPropertyValueDictionary);
            return result;
        }

        /// <summary>
        /// Gets values of properties of an item specified by parameters.
        /// </summary>
        /// <param name="client">Client to use.</param>
        /// <param name="machineName">Machine name where the OPC server is located.</param>
        /// <param name="serverClass">Programmatic identifier (ProgID) of the OPC server or its CLSID.</param>
        /// <param name="itemId">OPC item identifier.</param>
        /// <returns>Dictionary of channels of property values read. Keys are property identifiers, values are property channels.</returns>
        [NotNull]
        public static DAPropertyValueDictionary GetPropertyValueDictionary([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId)
        {
            // The string overloads require non-null strings only. An empty machineName,
            // serverClass or itemId passes these checks.
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(machineName, nameof(machineName));
            ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
            ContractUtils.RequiresNotNull(itemId, nameof(itemId));
            ContractUtils.EnsuresNotNullResult<DAPropertyValueDictionary>();

            DAPropertyValueDictionary result = default(DAPropertyValueDictionary);
            return result;
        }

        /// <summary>
        /// Gets values of selected properties of an item specified by parameters.
        /// </summary>
        /// <param name="client">Client to use.</param>
        /// <param name="machineName">Machine name where the OPC server is located.</param>
        /// <param name="serverClass">Programmatic identifier (ProgID) of the OPC server or its CLSID.</param>
        /// <param name="itemId">OPC item identifier.</param>
        /// <param name="propertyIds">Property identifiers.</param>
        /// <returns>Dictionary of channels of property values read. Keys are property identifiers, values are property channels.</returns>
        [NotNull]
        public static DAPropertyValueDictionary GetPropertyValueDictionary([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            [NotNull] System.Collections.Generic.IEnumerable<DAPropertyId> propertyIds)
        {
            // These are the same string checks as the three-argument overload, followed by the
            // check on propertyIds.
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(machineName, nameof(machineName));
            ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
            ContractUtils.RequiresNotNull(itemId, nameof(itemId));
            // Duplicate or empty property identifier lists are not rejected, because only the
            // reference is checked.
            ContractUtils.RequiresNotNull(propertyIds, nameof(propertyIds));
            ContractUtils.EnsuresNotNullResult<DAPropertyValueDictionary>();

            DAPropertyValueDictionary result = default(DAPropertyValueDictionary);
            return result;
        }

        #endregion // GetPropertyValueDictionary

        #region // GetPropertyValue

        /// <summary>
        /// Gets the value of a specific property specified by descriptors.
        /// Raises error if the value is not of the type T.
        /// </summary>
        /// <typeparam name="T">Expected type of the need value.</typeparam>
        /// <param name="client">Client to use.</param>
        /// <param name="serverDescriptor">Descriptor of the OPC server.</param>
        /// <param name="nodeDescriptor">Descriptor of the OPC item.</param>
        /// <param name="propertyDescriptor">Descriptor of the requested property.</param>        
        /// <returns>Value read.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static T GetPropertyValue<T>([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAPropertyDescriptor propertyDescriptor)
        {
            // The generic overload checks the same four references as the typed Boolean and
            // numeric variants that use descriptors.
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.RequiresNotNull(propertyDescriptor, nameof(propertyDescriptor));
            // EnsuresNotNullResult<T> is declared for any T, including value types, where the
            // result can never be null.
            ContractUtils.EnsuresNotNullResult<T>();

            // For a value type T the result is the zero value of that type, for example 0 for int
            // or false for bool. For a reference type T it is the default reference.
            T result = default(T);
            return result;
        }

        /// <summary>
        /// Gets the value of a specific property specified by parameters.
        /// Raises error if the value is not of the type T.
        /// </summary>
        /// <typeparam name="T">Expected type of the need value.</typeparam>
        /// <param name="client">Client to use.</param>
        /// <param name="machineName">Machine name where the OPC server is located.</param>
        /// <param name="serverClass">Programmatic identifier (ProgID) of the OPC server or its CLSID.</param>
        /// <param name="itemId">OPC item identifier.</param>
        /// <param name="propertyId">Property identifier.</param>        
        /// <returns>Value read.</returns>
        [NotNull]
        public static T GetPropertyValue<T>([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            [NotNull] DAPropertyId propertyId)
        {
            // The string form names the property with a DAPropertyId, where the descriptor form
            // uses a DAPropertyDescriptor.
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(machineName, nameof(machineName));
            ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
            ContractUtils.RequiresNotNull(itemId, nameof(itemId));
            // propertyId is checked last, after the three strings that locate the item.
            ContractUtils.RequiresNotNull(propertyId, nameof(propertyId));
            // This declares the same result promise as the descriptor form, for any T.
            ContractUtils.EnsuresNotNullResult<T>();

            // No type check against T happens in this body. The returned value is default(T) and
            // not a converted server value.
            T result = default(T);
            return result;
        }

        //INSERT_CODE SourceFile="..\..\BriviNex.EasyOpcClassic\DataAccess\IEasyDAClient.TypedGetPropertyValue.cs" OuterStart="GetPropertyValue with descriptors starts" OuterEnd="GetPropertyValue with descriptors ends" PostProcessor="ReplacePartial, False, True, IPromisedValue, , IValue" PostProcessor="Replace, IPromisedValue, IValue" PostEqualsMethod="0"
        /// <summary>
        /// Gets the Boolean value of a specific property specified by descriptors.
        /// Raises error if the native value is not of a Boolean class.
        /// </summary>
        /// <param name="client">Client to use.</param>
        /// <param name="serverDescriptor">Descriptor of the OPC server.</param>
        /// <param name="nodeDescriptor">Descriptor of the OPC item.</param>
        /// <param name="propertyDescriptor">Descriptor of the requested property.</param>
        /// <returns>Value read.</returns>
        public static bool GetPropertyValueBoolean([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAPropertyDescriptor propertyDescriptor)
        {
            // The typed variants do not declare a result postcondition. Their return types are
            // value types, which cannot be null.
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.RequiresNotNull(propertyDescriptor, nameof(propertyDescriptor));

            // default(bool) is false, so a caller cannot tell this result apart from a property
            // that truly reads false.
            bool result = default(bool);
            return result;
        }

        /// <summary>
        /// Gets the Boolean value of a specific property specified by parameters.
        /// Raises error if the native value is not of a Boolean class.
        /// </summary>
        /// <param name="client">Client to use.</param>
        /// <param name="machineName">Machine name where the OPC server is located.</param>
        /// <param name="serverClass">Programmatic identifier (ProgID) of the OPC server or its CLSID.</param>
        /// <param name="itemId">OPC item identifier.</param>
        /// <param name="propertyId">Property identifier.</param>
        /// <returns>Value read.</returns>
        public static bool GetPropertyValueBoolean([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            [NotNull] DAPropertyId propertyId)
        {
            // These checks match the generic string overload, minus the result promise.
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(machineName, nameof(machineName));
            ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
            ContractUtils.RequiresNotNull(itemId, nameof(itemId));
            ContractUtils.RequiresNotNull(propertyId, nameof(propertyId));

            bool result = default(bool);
            return result;
        }
        //INSERT_END

        //INSERT_CODE SourceFile="..\..\BriviNex.EasyOpcClassic\DataAccess\IEasyDAClient.TypedGetPropertyValue.cs" OuterStart="GetPropertyValue with descriptors starts" OuterEnd="GetPropertyValue with descriptors ends" PostProcessor="ReplacePartial, False, True, IPromisedValue, , IValue" PostProcessor="ReplacePartial, False, True, IValue2<bool>, byte, IValue<byte>" PostEqualsMethod="0"
        /// <summary>
        /// Gets the Byte value of a specific property specified by descriptors.
        /// Raises error if the native value is not of a Byte class.
        /// </summary>
        /// <param name="client">Client to use.</param>
        /// <param name="serverDescriptor">Descriptor of the OPC server.</param>
        /// <param name="nodeDescriptor">Descriptor of the OPC item.</param>
        /// <param name="propertyDescriptor">Descriptor of the requested property.</param>
        /// <returns>Value read.</returns>
        public static byte GetPropertyValueByte([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAPropertyDescriptor propertyDescriptor)
        {
            // The checks are identical to the Boolean descriptor variant. Only the return type
            // differs.
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.RequiresNotNull(propertyDescriptor, nameof(propertyDescriptor));

            // default(byte) is 0, which is also a valid byte reading.
            byte result = default(byte);
            return result;
        }

        /// <summary>
        /// Gets the Byte value of a specific property specified by parameters.
        /// Raises error if the native value is not of a Byte class.
        /// </summary>
        /// <param name="client">Client to use.</param>
        /// <param name="machineName">Machine name where the OPC server is located.</param>
        /// <param name="serverClass">Programmatic identifier (ProgID) of the OPC server or its CLSID.</param>
        /// <param name="itemId">OPC item identifier.</param>
        /// <param name="propertyId">Property identifier.</param>
        /// <returns>Value read.</returns>
        public static byte GetPropertyValueByte([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            [NotNull] DAPropertyId propertyId)
        {
            // Empty strings pass here as well. Only null is checked.
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(machineName, nameof(machineName));
            ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
            ContractUtils.RequiresNotNull(itemId, nameof(itemId));
            ContractUtils.RequiresNotNull(propertyId, nameof(propertyId));

            byte result = default(byte);
            return result;
        }
        //INSERT_END

        //INSERT_CODE SourceFile="..\..\BriviNex.EasyOpcClassic\DataAccess\IEasyDAClient.TypedGetPropertyValue.cs" OuterStart="GetPropertyValue with descriptors starts" OuterEnd="GetPropertyValue with descriptors ends" PostProcessor="ReplacePartial, False, True, IPromisedValue, , IValue" PostProcessor="ReplacePartial, False, True, IValue2<byte>, char, IValue<char>" PostEqualsMethod="0"
        /// <summary>
        /// Gets the Char value of a specific property specified by descriptors.
        /// Raises error if the native value is not of a Char class.
        /// </summary>
        /// <param name="client">Client to use.</param>
        /// <param name="serverDescriptor">Descriptor of the OPC server.</param>
        /// <param name="nodeDescriptor">Descriptor of the OPC item.</param>
        /// <param name="propertyDescriptor">Descriptor of the requested property.</param>
        /// <returns>Value read.</returns>
        public static char GetPropertyValueChar([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAPropertyDescriptor propertyDescriptor)
        {
            // The checks are the same four references as the other descriptor variants.
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.RequiresNotNull(propertyDescriptor, nameof(propertyDescriptor));

            // default(char) is '\0', the character with code 0.
            char result = default(char);
            return result;
        }

        /// <summary>
        /// Gets the Char value of a specific property specified by parameters.
        /// Raises error if the native value is not of a Char class.
        /// </summary>
        /// <param name="client">Client to use.</param>
        /// <param name="machineName">Machine name where the OPC server is located.</param>
        /// <param name="serverClass">Programmatic identifier (ProgID) of the OPC server or its CLSID.</param>
        /// <param name="itemId">OPC item identifier.</param>
        /// <param name="propertyId">Property identifier.</param>
        /// <returns>Value read.</returns>
        public static char GetPropertyValueChar([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            [NotNull] DAPropertyId propertyId)
        {
            // The check order matches the other string variants: machineName, serverClass, itemId,
            // then propertyId.
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(machineName, nameof(machineName));
            ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
            ContractUtils.RequiresNotNull(itemId, nameof(itemId));
            ContractUtils.RequiresNotNull(propertyId, nameof(propertyId));

            char result = default(char);
            return result;
        }
        //INSERT_END

        //INSERT_CODE SourceFile="..\..\BriviNex.EasyOpcClassic\DataAccess\IEasyDAClient.TypedGetPropertyValue.cs" OuterStart="GetPropertyValue with descriptors starts" OuterEnd="GetPropertyValue with descriptors ends" PostProcessor="ReplacePartial, False, True, IPromisedValue, , IValue" PostProcessor="ReplacePartial, False, True, IValue2<char>, DateTime, IValue<DateTime>" PostEqualsMethod="0"
        /// <summary>
        /// Gets the DateTime value of a specific property specified by descriptors.
        /// Raises error if the native value is not of a DateTime class.
        /// </summary>
        /// <param name="client">Client to use.</param>
        /// <param name="serverDescriptor">Descriptor of the OPC server.</param>
        /// <param name="nodeDescriptor">Descriptor of the OPC item.</param>
        /// <param name="propertyDescriptor">Descriptor of the requested property.</param>
        /// <returns>Value read.</returns>
        public static System.DateTime GetPropertyValueDateTime([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAPropertyDescriptor propertyDescriptor)
        {
            // The DateTime variant validates its arguments the same way as the numeric ones.
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.RequiresNotNull(propertyDescriptor, nameof(propertyDescriptor));

            // default(System.DateTime) equals DateTime.MinValue, with Kind Unspecified.
            System.DateTime result = default(System.DateTime);
            return result;
        }

        /// <summary>
        /// Gets the DateTime value of a specific property specified by parameters.
        /// Raises error if the native value is not of a DateTime class.
        /// </summary>
        /// <param name="client">Client to use.</param>
        /// <param name="machineName">Machine name where the OPC server is located.</param>
        /// <param name="serverClass">Programmatic identifier (ProgID) of the OPC server or its CLSID.</param>
        /// <param name="itemId">OPC item identifier.</param>
        /// <param name="propertyId">Property identifier.</param>
        /// <returns>Value read.</returns>
        public static System.DateTime GetPropertyValueDateTime([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            [NotNull] DAPropertyId propertyId)
        {
            // Only references are checked. DateTime results carry no argument-dependent
            // precondition.
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(machineName, nameof(machineName));
            ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
            ContractUtils.RequiresNotNull(itemId, nameof(itemId));
            ContractUtils.RequiresNotNull(propertyId, nameof(propertyId));

            System.DateTime result = default(System.DateTime);
            return result;
        }
        //INSERT_END

        //INSERT_CODE SourceFile="..\..\BriviNex.EasyOpcClassic\DataAccess\IEasyDAClient.TypedGetPropertyValue.cs" OuterStart="GetPropertyValue with descriptors starts" OuterEnd="GetPropertyValue with descriptors ends" PostProcessor="ReplacePartial, False, True, IPromisedValue, , IValue" PostProcessor="ReplacePartial, False, True, IValue2<DateTime>, decimal, IValue<decimal>" PostEqualsMethod="0"
        /// <summary>
        /// Gets the Decimal value of a specific property specified by descriptors.
        /// Raises error if the native value is not of a Decimal class.
        /// </summary>
        /// <param name="client">Client to use.</param>
        /// <param name="serverDescriptor">Descriptor of the OPC server.</param>
        /// <param name="nodeDescriptor">Descriptor of the OPC item.</param>
        /// <param name="propertyDescriptor">Descriptor of the requested property.</param>
        /// <returns>Value read.</returns>
        public static decimal GetPropertyValueDecimal([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAPropertyDescriptor propertyDescriptor)
        {
            // These are the same descriptor checks as the other typed variants.
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.RequiresNotNull(propertyDescriptor, nameof(propertyDescriptor));

            // default(decimal) is 0m, with scale 0.
            decimal result = default(decimal);
            return result;
        }

        /// <summary>
        /// Gets the Decimal value of a specific property specified by parameters.
        /// Raises error if the native value is not of a Decimal class.
        /// </summary>
        /// <param name="client">Client to use.</param>
        /// <param name="machineName">Machine name where the OPC server is located.</param>
        /// <param name="serverClass">Programmatic identifier (ProgID) of the OPC server or its CLSID.</param>
        /// <param name="itemId">OPC item identifier.</param>
        /// <param name="propertyId">Property identifier.</param>
        /// <returns>Value read.</returns>
        public static decimal GetPropertyValueDecimal([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            [NotNull] DAPropertyId propertyId)
        {
            // The string checks here are the same as in the other typed variants.
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(machineName, nameof(machineName));
            ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
            ContractUtils.RequiresNotNull(itemId, nameof(itemId));
            ContractUtils.RequiresNotNull(propertyId, nameof(propertyId));

            decimal result = default(decimal);
            return result;
        }
        //INSERT_END

        //INSERT_CODE SourceFile="..\..\BriviNex.EasyOpcClassic\DataAccess\IEasyDAClient.TypedGetPropertyValue.cs" OuterStart="GetPropertyValue with descriptors starts" OuterEnd="GetPropertyValue with descriptors ends" PostProcessor="ReplacePartial, False, True, IPromisedValue, , IValue" PostProcessor="ReplacePartial, False, True, IValue2<decimal>, double, IValue<double>" PostEqualsMethod="0"
        /// <summary>
        /// Gets the Double value of a specific property specified by descriptors.
        /// Raises error if the native value is not of a Double class.
        /// </summary>
        /// <param name="client">Client to use.</param>
        /// <param name="serverDescriptor">Descriptor of the OPC server.</param>
        /// <param name="nodeDescriptor">Descriptor of the OPC item.</param>
        /// <param name="propertyDescriptor">Descriptor of the requested property.</param>
        /// <returns>Value read.</returns>
        public static double GetPropertyValueDouble([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAPropertyDescriptor propertyDescriptor)
        {
            // These are the same descriptor checks as the other typed variants.
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.RequiresNotNull(propertyDescriptor, nameof(propertyDescriptor));

            // default(double) is positive 0.0, not NaN.
            double result = default(double);
            return result;
        }

        /// <summary>
        /// Gets the Double value of a specific property specified by parameters.
        /// Raises error if the native value is not of a Double class.
        /// </summary>
        /// <param name="client">Client to use.</param>
        /// <param name="machineName">Machine name where the OPC server is located.</param>
        /// <param name="serverClass">Programmatic identifier (ProgID) of the OPC server or its CLSID.</param>
        /// <param name="itemId">OPC item identifier.</param>
        /// <param name="propertyId">Property identifier.</param>
        /// <returns>Value read.</returns>
        public static double GetPropertyValueDouble([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            [NotNull] DAPropertyId propertyId)
        {
            // The string checks here are the same as in the other typed variants.
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(machineName, nameof(machineName));
            ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
            ContractUtils.RequiresNotNull(itemId, nameof(itemId));
            ContractUtils.RequiresNotNull(propertyId, nameof(propertyId));

            double result = default(double);
            return result;
        }
        //INSERT_END

        //INSERT_CODE SourceFile="..\..\BriviNex.EasyOpcClassic\DataAccess\IEasyDAClient.TypedGetPropertyValue.cs" OuterStart="GetPropertyValue with descriptors starts" OuterEnd="GetPropertyValue with descriptors ends" PostProcessor="ReplacePartial, False, True, IPromisedValue, , IValue" PostProcessor="ReplacePartial, False, True, IValue2<double>, short, IValue<short>" PostEqualsMethod="0"
        /// <summary>
        /// Gets the Int16 value of a specific property specified by descriptors.
        /// Raises error if the native value is not of a Int16 class.
        /// </summary>
        /// <param name="client">Client to use.</param>
        /// <param name="serverDescriptor">Descriptor of the OPC server.</param>
        /// <param name="nodeDescriptor">Descriptor of the OPC item.</param>
        /// <param name="propertyDescriptor">Descriptor of the requested property.</param>
        /// <returns>Value read.</returns>
        public static short GetPropertyValueInt16([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAPropertyDescriptor propertyDescriptor)
        {
            // These are the same descriptor checks as the other typed variants.
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.RequiresNotNull(propertyDescriptor, nameof(propertyDescriptor));

            // default(short) is 0.
            short result = default(short);
            return result;
        }

        /// <summary>
        /// Gets the Int16 value of a specific property specified by parameters.
        /// Raises error if the native value is not of a Int16 class.
        /// </summary>
        /// <param name="client">Client to use.</param>
        /// <param name="machineName">Machine name where the OPC server is located.</param>
        /// <param name="serverClass">Programmatic identifier (ProgID) of the OPC server or its CLSID.</param>
        /// <param name="itemId">OPC item identifier.</param>
        /// <param name="propertyId">Property identifier.</param>
        /// <returns>Value read.</returns>
        public static short GetPropertyValueInt16([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            [NotNull] DAPropertyId propertyId)
        {
            // The string checks here are the same as in the other typed variants.
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(machineName, nameof(machineName));
            ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
            ContractUtils.RequiresNotNull(itemId, nameof(itemId));
            ContractUtils.RequiresNotNull(propertyId, nameof(propertyId));

            short result = default(short);
            return result;
        }
        //INSERT_END

        //INSERT_CODE SourceFile="..\..\BriviNex.EasyOpcClassic\DataAccess\IEasyDAClient.TypedGetPropertyValue.cs" OuterStart="GetPropertyValue with descriptors starts" OuterEnd="GetPropertyValue with descriptors ends" PostProcessor="ReplacePartial, False, True, IPromisedValue, , IValue" PostProcessor="ReplacePartial, False, True, IValue2<short>, int, IValue<int>" PostEqualsMethod="0"
        /// <summary>
        /// Gets the Int32 value of a specific property specified by descriptors.
        /// Raises error if the native value is not of a Int32 class.
        /// </summary>
        /// <param name="client">Client to use.</param>
        /// <param name="serverDescriptor">Descriptor of the OPC server.</param>
        /// <param name="nodeDescriptor">Descriptor of the OPC item.</param>
        /// <param name="propertyDescriptor">Descriptor of the requested property.</param>
        /// <returns>Value read.</returns>
        public static int GetPropertyValueInt32([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAPropertyDescriptor propertyDescriptor)
        {
            // These are the same descriptor checks as the other typed variants.
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.RequiresNotNull(propertyDescriptor, nameof(propertyDescriptor));

            // default(int) is 0.
            int result = default(int);
            return result;
        }

        /// <summary>
        /// Gets the Int32 value of a specific property specified by parameters.
        /// Raises error if the native value is not of a Int32 class.
        /// </summary>
        /// <param name="client">Client to use.</param>
        /// <param name="machineName">Machine name where the OPC server is located.</param>
        /// <param name="serverClass">Programmatic identifier (ProgID) of the OPC server or its CLSID.</param>
        /// <param name="itemId">OPC item identifier.</param>
        /// <param name="propertyId">Property identifier.</param>
        /// <returns>Value read.</returns>
        public static int GetPropertyValueInt32([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            [NotNull] DAPropertyId propertyId)
        {
            // The string checks here are the same as in the other typed variants.
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(machineName, nameof(machineName));
            ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
            ContractUtils.RequiresNotNull(itemId, nameof(itemId));
            ContractUtils.RequiresNotNull(propertyId, nameof(propertyId));

            int result = default(int);
            return result;
        }
        //INSERT_END

        //INSERT_CODE SourceFile="..\..\BriviNex.EasyOpcClassic\DataAccess\IEasyDAClient.TypedGetPropertyValue.cs" OuterStart="GetPropertyValue with descriptors starts" OuterEnd="GetPropertyValue with descriptors ends" PostProcessor="ReplacePartial, False, True, IPromisedValue, , IValue" PostProcessor="ReplacePartial, False, True, IValue2<int>, long, IValue<long>" PostEqualsMethod="0"
        /// <summary>
        /// Gets the Int64 value of a specific property specified by descriptors.
        /// Raises error if the native value is not of a Int64 class.
        /// </summary>
        /// <param name="client">Client to use.</param>
        /// <param name="serverDescriptor">Descriptor of the OPC server.</param>
        /// <param name="nodeDescriptor">Descriptor of the OPC item.</param>
        /// <param name="propertyDescriptor">Descriptor of the requested property.</param>
        /// <returns>Value read.</returns>
        public static long GetPropertyValueInt64([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAPropertyDescriptor propertyDescriptor)
        {
            // These are the same descriptor checks as the other typed variants.
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.RequiresNotNull(propertyDescriptor, nameof(propertyDescriptor));

            // default(long) is 0L.
            long result = default(long);
            return result;
        }

        /// <summary>
        /// Gets the Int64 value of a specific property specified by parameters.
        /// Raises error if the native value is not of a Int64 class.
        /// </summary>
        /// <param name="client">Client to use.</param>
        /// <param name="machineName">Machine name where the OPC server is located.</param>
        /// <param name="serverClass">Programmatic identifier (ProgID) of the OPC server or its CLSID.</param>
        /// <param name="itemId">OPC item identifier.</param>
        /// <param name="propertyDescriptor">Descriptor of the requested property.</param>
        /// <returns>Value read.</returns>
        public static long GetPropertyValueInt64([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            [NotNull] DAPropertyDescriptor propertyDescriptor)
        {
            // This string overload takes a DAPropertyDescriptor as its last argument, unlike the
            // other string overloads, which take a DAPropertyId.
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(machineName, nameof(machineName));
            ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
            ContractUtils.RequiresNotNull(itemId, nameof(itemId));
            // The name reported for a null last argument is propertyDescriptor, because that is
            // this parameter's name.
            ContractUtils.RequiresNotNull(propertyDescriptor, nameof(propertyDescriptor));

            // The result is default(long), which is 0, whichever descriptor is passed.
            long result = default(long);
            return result;
        }
        //INSERT_END

        //INSERT_CODE SourceFile="..\..\BriviNex.EasyOpcClassic\DataAccess\IEasyDAClient.TypedGetPropertyValue.cs" OuterStart="GetPropertyValue with descriptors starts" OuterEnd="GetPropertyValue with descriptors ends" PostProcessor="ReplacePartial, False, True, IPromisedValue, , IValue" PostProcessor="ReplacePartial, False, True, IValue2<long>, IntPtr, IValue<IntPtr>" PostEqualsMethod="0"
        /// <summary>
        /// Gets the IntPtr value of a specific property specified by descriptors.
        /// Raises error if the native value is not of a IntPtr class.
        /// </summary>
        /// <param name="client">Client to use.</param>
        /// <param name="serverDescriptor">Descriptor of the OPC server.</param>
        /// <param name="nodeDescriptor">Descriptor of the OPC item.</param>
        /// <param name="propertyDescriptor">Descriptor of the requested property.</param>
        /// <returns>Value read.</returns>
        public static System.IntPtr GetPropertyValueIntPtr([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAPropertyDescriptor propertyDescriptor)
        {
            // These are the same descriptor checks as the other typed variants.
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.RequiresNotNull(propertyDescriptor, nameof(propertyDescriptor));

            // default(System.IntPtr) equals IntPtr.Zero, whose size follows the process bitness.
            System.IntPtr result = default(System.IntPtr);
            return result;
        }

        /// <summary>
        /// Gets the IntPtr value of a specific property specified by parameters.
        /// Raises error if the native value is not of a IntPtr class.
        /// </summary>
        /// <param name="client">Client to use.</param>
        /// <param name="machineName">Machine name where the OPC server is located.</param>
        /// <param name="serverClass">Programmatic identifier (ProgID) of the OPC server or its CLSID.</param>
        /// <param name="itemId">OPC item identifier.</param>
        /// <param name="propertyId">Property identifier.</param>
        /// <returns>Value read.</returns>
        public static System.IntPtr GetPropertyValueIntPtr([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            [NotNull] DAPropertyId propertyId)
        {
            // The string checks here are the same as in the other typed variants.
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(machineName, nameof(machineName));
            ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
            ContractUtils.RequiresNotNull(itemId, nameof(itemId));
            ContractUtils.RequiresNotNull(propertyId, nameof(propertyId));

            System.IntPtr result = default(System.IntPtr);
            return result;
        }
        //INSERT_END

        #endregion // GetPropertyValue
    }
}

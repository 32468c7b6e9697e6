/*
 * Turns a configured class name into an object: it resolves the name to a type, checks that the
 * type derives from a required base type, and builds an instance from optional initialization
 * data. Each failure throws ConfigurationErrorsException tagged with its own error id. Six
 * System.Diagnostics listener names map straight to their types, and any other name goes through
 * Type.GetType. With no data, the parameterless constructor is used. With data, a single-string
 * constructor is preferred, TextWriterTraceListener-derived types get a new file stream instead,
 * and otherwise each one-parameter constructor is tried in turn. VerifyAttributes separately
 * rejects attribute keys that are not in a supported list.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.Internal;

// ReSharper disable once CheckNamespace

namespace BriviNex.BaseLib.Diagnostics;

/// <summary>
/// Utility functionality for trace listeners and switches.
/// </summary>
internal static class TraceUtils2
{
    /// <summary>
    /// The result is never null, because a null result always ends in one of the two final throws.
    /// </summary>
    [NotNull]
    public static object GetRuntimeObject([NotNull] string className, [NotNull] Type baseType, [CanBeNull] string initializeData)
    {
        object? result = null;
        if (className.Length == 0)
        {
            throw new ConfigurationErrorsException("Empty type name not allowed.").SetErrorId("BriviNex.{12EC7D24}");
        }
        Type? type;
        // Only exact string matches hit these cases. For example, an assembly-qualified form of
        // one of these names falls through to the default branch.
        switch (className)
        {
            case "System.Diagnostics.ConsoleTraceListener":
                type = typeof(ConsoleTraceListener);
                break;
            case "System.Diagnostics.DefaultTraceListener":
                type = typeof(DefaultTraceListener);
                break;
            case "System.Diagnostics.DelimitedListTraceListener":
                type = typeof(DelimitedListTraceListener);
                break;
            case "System.Diagnostics.EventLogTraceListener":
                type = typeof(EventLogTraceListener);
                break;
            case "System.Diagnostics.TextWriterTraceListener":
                type = typeof(TextWriterTraceListener);
                break;
            case "System.Diagnostics.XmlWriterTraceListener":
                type = typeof(XmlWriterTraceListener);
                break;
            default:
                // Other type names are resolved as fully-qualified type names.
                type = System.Type.GetType(className);
                break;
        }
        // Type.GetType in the default branch returns null for a name it cannot resolve, which ends
        // up here.
        if (type == null)
        {
            throw new ConfigurationErrorsException("Could not find type: " + className).SetErrorId("BriviNex.{8818FA6A}");
        }
        if (!baseType.IsAssignableFrom(type))
        {
            throw new ConfigurationErrorsException(
                "Incorrect base type: " + className + ", " + baseType.FullName).SetErrorId("BriviNex.{99F0C7E9}");
        }
        // Instantiate the base type.
        Exception? lastException = null;
        // Only TargetInvocationException is caught here, so the ConfigurationErrorsExceptions
        // thrown inside for missing data or constructors reach the caller unchanged.
        try
        {
            if (string.IsNullOrEmpty(initializeData))
            {
                // EventLog, TextWriter and DelimitedList listeners are refused without data,
                // instead of falling back to their parameterless constructor.
                if (IsOwnedTL(type))
                {
                    throw new ConfigurationErrorsException(
                        "TraceListener initializeData not specified.").SetErrorId("BriviNex.{485917F6}");
                }
                var constructorInfo1 = type.GetConstructor(Type.EmptyTypes);
                if (constructorInfo1 == null)
                {
                    throw new ConfigurationErrorsException(
                        "Could not get constructor: " + className).SetErrorId("BriviNex.{665C3375}");
                }
                result = constructorInfo1.Invoke(Array.Empty<object>());
            }
            else
            {
                // First try version with single string parameter.
                var constructorInfo1 = type.GetConstructor(new [] {typeof(string)});
                if (constructorInfo1 != null)
                {
                    // When the type is TextWriterTraceListener or a subclass, the string is
                    // treated as a file path rather than passed to the string constructor.
                    if (type.IsSameOrSubclassOf(typeof(TextWriterTraceListener)))
                    {
                        // Pass it to stream constructor.
                        // ReSharper disable once ConvertToLocalFunction
                        Func<Stream,object> invokeFunctionOfStream = stream =>
                        {
                            var constructorInfo2 = type.GetConstructor(new[] { typeof(Stream) });
                            if (constructorInfo2 == null)
                            {
                                throw new ConfigurationErrorsException(
                                    "Could not get constructor with Stream: " + className).SetErrorId(
                                    "BriviNex.{D3454E83}");
                            }
                            return constructorInfo2.Invoke(new object[] { stream });
                        };
                        
                        // FileMode.Create makes a new file or truncates an existing one. The
                        // stream is opened before the Stream constructor is looked up, and it is
                        // handed to the listener without being disposed here.
                        var fileStream = new FileStream(initializeData, FileMode.Create);
                        result = invokeFunctionOfStream(fileStream);
                    }
                    else
                    {
                        // Pass it to string constructor.
                        result = constructorInfo1.Invoke(new object[] { initializeData });
                    }
                }
                else
                {
                    // If version with string didn't work, just try any other and see.
                    var constructorInfos = type.GetConstructors();
                    if (constructorInfos == null)
                    {
                        throw new ConfigurationErrorsException(
                            "Could not get constructor: " + className).SetErrorId("BriviNex.{7CC4020D}");
                    }
                    // Constructors are tried in the order GetConstructors returns them. The first
                    // one-parameter constructor whose conversion and invocation both succeed wins
                    // and stops the loop. Each failure overwrites lastException, so only the last
                    // failure is reported.
                    for (var i = 0; i < constructorInfos.Length; i++)
                    {
                        var parameters = constructorInfos[i].GetParameters();
                        if (parameters.Length == 1)
                        {
                            var parameterType = parameters[0].ParameterType;
                            try
                            {
                                // For example, "42" for an int parameter becomes the value 42
                                // before invocation. A failed conversion is caught below just like
                                // a failed constructor.
                                var value = ConvertToBaseTypeOrEnum(initializeData, parameterType);
                                result = constructorInfos[i].Invoke(new[] { value });
                                break;
                            }
                            catch (TargetInvocationException ex)
                            {
                                // Unwraps the exception thrown by the constructor itself, so the
                                // report names the real cause.
                                lastException = ex.InnerException;
                            }
                            catch (Exception ex)
                            {
                                lastException = ex;
                            }
                        }
                    }
                }
            }
        }
        catch (TargetInvocationException ex)
        {
            // Applies the same unwrapping to exceptions from the parameterless, string or Stream
            // constructor.
            lastException = ex.InnerException;
        }
        // A null result here means either no one-parameter constructor existed or every attempt
        // failed. Only the second case carries an inner exception.
        if (result == null)
        {
            if (lastException != null)
            {
                throw new ConfigurationErrorsException(
                    "Could not create type instance: " + className, lastException).SetErrorId("BriviNex.{720E9275}");
            }
            throw new ConfigurationErrorsException(
                "Could not create type instance: " + className).SetErrorId("BriviNex.{8FFC6B33}");
        }
        return result;
    }

    /// <summary>
    /// Lists the listener types that must be given initialization data.
    /// </summary>
    private static bool IsOwnedTL([NotNull] Type type)
    {
        return typeof(EventLogTraceListener) == type || IsOwnedTextWriterTL(type);
    }

    private static bool IsOwnedTextWriterTL([NotNull] Type type)
    {
        return typeof(DelimitedListTraceListener) == type || typeof(TextWriterTraceListener) == type;
    }

    [CanBeNull]
    private static object ConvertToBaseTypeOrEnum([NotNull] string value, [NotNull] Type type)
    {
        // Non-enum types use invariant culture, so "1.5" converts to a double the same way
        // whatever the current culture is. Enums are parsed case-sensitively, by member name or
        // numeric string.
        if (!type.IsEnum)
        {
            return Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
        }
        return Enum.Parse(type, value, false);
    }

    /// <summary>
    /// Every key must equal some entry of supportedAttributes exactly (ordinal, case-sensitive). A
    /// null list rejects any key, while an empty dictionary always passes. Keys are cast to string,
    /// so a non-string key throws InvalidCastException.
    /// </summary>
    public static void VerifyAttributes(
        [ItemCanBeNull] [NotNull] System.Collections.IDictionary attributes,
        [CanBeNull] [ItemNotNull] string[]? supportedAttributes, [NotNull] object parent)
    {
        foreach (string text in attributes.Keys)
        {
            bool isSupported = false;
            if (supportedAttributes != null)
            {
                // The scan keeps going after a match; only whether at least one match was found
                // matters.
                for (int i = 0; i < supportedAttributes.Length; i++)
                {
                    if (supportedAttributes[i] == text)
                    {
                        isSupported = true;
                    }
                }
            }
            if (!isSupported)
            {
                throw new ConfigurationErrorsException(
                    "Attribute not supported: " + text + ", " + parent.GetType().FullName).SetErrorId("BriviNex.{8E2B7771}");
            }
        }
    }
}

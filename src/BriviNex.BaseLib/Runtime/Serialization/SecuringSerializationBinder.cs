using System;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Portable;

namespace BriviNex.BaseLib.Runtime.Serialization;

/// <summary>
/// A serialization binder that applies security checks to the bound types
/// on binding operations (on resolving types specified as strings).
/// </summary>
// ReSharper disable once ClassCanBeSealed.Global
internal class SecuringSerializationBinder : ForwardingSerializationBinder
{
    /// <summary>
    /// Creates a new instance of the <see cref="SecuringSerializationBinder"/> class.
    /// </summary>
    /// <param name="innerSerializationBinder">
    /// The inner serialization binder.
    /// </param>
    public SecuringSerializationBinder([NotNull] SerializationBinder innerSerializationBinder) :
        base(Check.PassThroughNonNull(innerSerializationBinder))
    {
    }

    /// <summary>
    /// Controls the binding of a serialized object to a type.
    /// </summary>
    /// <param name="assemblyName">
    /// Specifies the <b>System.Reflection.Assembly</b> name of the serialized object.
    /// </param>
    /// <param name="typeName">
    /// Specifies the <b>System.Type</b> name of the serialized object.
    /// </param>
    /// <returns>
    /// The type of the object the formatter creates a new instance of.
    /// </returns>
    public override Type? BindToType(string assemblyName, string typeName)
    {
        // The inner binder resolves the names first; only its result is checked, so a type it maps
        // to is judged after mapping.
        var type = base.BindToType(assemblyName, typeName);
        // Binding is refused by throwing, not by returning null, so a formatter never silently
        // falls back to its own resolution.
        var exception = TryCheckType(type);
        // ReSharper disable once InvertIf
        if (exception != null)
        {
            // The wrapped exception carries the specific reason, and the message keeps both names
            // exactly as they appeared in the stream.
            throw new SerializationException(
                $"Attempt to bind to an unsupported type (assembly name \"{assemblyName}\", " +
                $"type name \"{typeName}\").", exception).SetErrorId("BriviNex.{A973E9EE}");
        }

        // Done
        return type;
    }

    /// <summary>
    /// If a binding of a serialized object is not allowed, returns exception describing the reason.
    /// </summary>
    /// <param name="type">
    /// The type of the object being bound.
    /// </param>
    /// <returns>
    /// Exception describing the reason why the binding is not allowed, or null, if binding is allowed.
    /// </returns>
    [CanBeNull]
    protected virtual Exception? TryCheckType([CanBeNull] Type? type)
    {
        // An unresolved type is rejected, so an unknown name can never reach the formatter's
        // default lookup.
        if (type == null)
        {
            return new CustomException("The type is not known.").SetErrorId("BriviNex.{D407FD86}");
        }

        // Nested types are refused even when public, because IsNotPublic only reports top-level
        // visibility.
        if (type.IsNested)
        {
            return new CustomException("The type is nested.").SetErrorId("BriviNex.{A84D0C5D}");
        }

        if (type.IsNotPublic)
        {
            return new CustomException("The type is not public.").SetErrorId("BriviNex.{1B3632CD}");
        }

        // Delegates are refused because a deserialized delegate names a method to call.
        if (type.IsSameOrSubclassOf(typeof(Delegate)))
        {
            return new CustomException("The type is a delegate.").SetErrorId("BriviNex.{84A051AD}");
        }

        // All right
        return null;
    }
}

using System;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Runtime.Serialization;

/// <summary>
/// A serialization binder that forwards the binding operations to an inner serialization binder. Derived classes
/// override the operations they want to change.
/// </summary>
internal class ForwardingSerializationBinder : SerializationBinder
{
    /// <summary>
    /// Creates a new instance of the <see cref="ForwardingSerializationBinder"/> class.
    /// </summary>
    /// <param name="innerSerializationBinder">
    /// The inner serialization binder.
    /// </param>
    public ForwardingSerializationBinder([NotNull] SerializationBinder innerSerializationBinder)
    {
        Check.RequiresNotNull(innerSerializationBinder);

        InnerSerializationBinder = innerSerializationBinder;
    }

    /// <summary>
    /// The inner serialization binder.
    /// </summary>
    [NotNull]
    public SerializationBinder InnerSerializationBinder { get; }

    /// <summary>
    /// Controls the binding of a serialized object to a type, by forwarding to the inner serialization binder.
    /// </summary>
    public override Type? BindToType(string assemblyName, string typeName) =>
        InnerSerializationBinder.BindToType(assemblyName, typeName);

    /// <summary>
    /// Controls the binding of a type to the serialized names, by forwarding to the inner serialization binder.
    /// </summary>
    public override void BindToName(Type serializedType, out string? assemblyName, out string? typeName) =>
        InnerSerializationBinder.BindToName(serializedType, out assemblyName, out typeName);
}

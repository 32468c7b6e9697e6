using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Runtime.Serialization.Extensions
{
/// <summary>
/// Provides extension methods that work on the <see cref="SerializationInfo"/> class.
/// </summary>
[ComVisible(false)]
public static class SerializationInfoExtension
{
    /// <summary>
    /// Retrieves a value from the serialized object.
    /// </summary>
    /// <param name="serializationInfo">A <see cref="SerializationInfo"/> object instance.</param>
    /// <param name="name">
    /// The name of the value to be returned.
    /// If the <see cref="SerializationInfo"/> object doesn't contain a value associated with this name,
    /// a <see cref="SerializationException"/> is thrown.
    /// </param>
    [CanBeNull]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public static object GetObject(
        [NotNull] this SerializationInfo serializationInfo,
        [NotNull] string name
    )
    {
        ContractUtils.RequiresNotNull(serializationInfo, "serializationInfo");
        ContractUtils.RequiresNotNull(name, "name");

        // Throws SerializationException when the name is missing, so a null result means a stored
        // null.
        return serializationInfo.GetValue(name, typeof(object));
    }

    /// <summary>
    /// Retrieves a value of the specified type from the serialized object.
    /// The value will be <c>null</c> if it cannot be converted to the type
    /// specified.
    /// </summary>
    /// <typeparam name="T">
    /// The type of value to be returned.
    /// </typeparam>
    /// <param name="serializationInfo">A <see cref="SerializationInfo"/> object instance.</param>
    /// <param name="name">
    /// The name of the value to be returned.
    /// If the <see cref="SerializationInfo"/> object doesn't contain a value associated with this name,
    /// a <see cref="SerializationException"/> is thrown.
    /// </param>
    [CanBeNull]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public static T GetObject<T>(
        [NotNull] this SerializationInfo serializationInfo,
        [NotNull] string name
    )
    {
        ContractUtils.RequiresNotNull(serializationInfo, "serializationInfo");
        ContractUtils.RequiresNotNull(name, "name");

        // A stored value that cannot be converted throws instead of giving null; for a value type
        // T a stored null makes the unboxing cast throw.
        return (T)serializationInfo.GetValue(name, typeof(T));
    }

    /// <summary>
    /// Retrieves a value from the serialized object.
    /// If the value is null, a <see cref="SerializationException"/> is thrown.
    /// </summary>
    /// <param name="serializationInfo">A <see cref="SerializationInfo"/> object instance.</param>
    /// <param name="name">
    /// The name of the value to be returned.
    /// If the <see cref="SerializationInfo"/> object doesn't contain a value associated with this name,
    /// a <see cref="SerializationException"/> is thrown.
    /// </param>
    [NotNull]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public static object GetObjectNotNull(
        [NotNull] this SerializationInfo serializationInfo,
        [NotNull] string name
    )
    {
        ContractUtils.RequiresNotNull(serializationInfo, "serializationInfo");
        ContractUtils.RequiresNotNull(name, "name");
        ContractUtils.EnsuresNotNullResult<object>();

        // Stored null and a missing name both raise a SerializationException, the first through
        // ThrowHelper with the type name and member name.
        return serializationInfo.GetObject(name) ??
            ThrowHelper.ThrowSerializationInfoHasNullValue<object>(serializationInfo.FullTypeName, name);
    }

    /// <summary>
    /// Retrieves a value of the specified type from the serialized object.
    /// The value will be <c>null</c> if it cannot be converted to the type
    /// specified.
    /// If the value is null, a <see cref="SerializationException"/> is thrown.
    /// </summary>
    /// <typeparam name="T">
    /// The type of value to be returned.
    /// </typeparam>
    /// <param name="serializationInfo">A <see cref="SerializationInfo"/> object instance.</param>
    /// <param name="name">
    /// The name of the value to be returned.
    /// If the <see cref="SerializationInfo"/> object doesn't contain a value associated with this name,
    /// a <see cref="SerializationException"/> is thrown.
    /// </param>
    [NotNull]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public static T GetObjectNotNull<T>(
        [NotNull] this SerializationInfo serializationInfo,
        [NotNull] string name
    ) where T : class
    {
        ContractUtils.RequiresNotNull(serializationInfo, "serializationInfo");
        ContractUtils.RequiresNotNull(name, "name");
        ContractUtils.EnsuresNotNullResult<T>();

        // The class constraint lets ?? stand in for a null check.
        return serializationInfo.GetObject<T>(name) ??
            ThrowHelper.ThrowSerializationInfoHasNullValue<T>(serializationInfo.FullTypeName, name);
    }

    /// <summary>
    /// Retrieves a value of the <see cref="string"/> from the serialized object.
    /// If the string is null, a <see cref="SerializationException"/> is thrown.
    /// </summary>
    /// <param name="serializationInfo">A <see cref="SerializationInfo"/> object instance.</param>
    /// <param name="name">
    /// The name of the value to be returned.
    /// If the <see cref="SerializationInfo"/> object doesn't contain a value associated with this name,
    /// a <see cref="SerializationException"/> is thrown.
    /// </param>
    [NotNull]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public static string GetStringNotNull(
        [NotNull] this SerializationInfo serializationInfo,
        [NotNull] string name
    )
    {
        ContractUtils.RequiresNotNull(serializationInfo, "serializationInfo");
        ContractUtils.RequiresNotNull(name, "name");
        ContractUtils.EnsuresNotNullResult<string>();

        // Reads the value as a string and throws when the stored value is null.
        return serializationInfo.GetObjectNotNull<string>(name);
    }
}

}

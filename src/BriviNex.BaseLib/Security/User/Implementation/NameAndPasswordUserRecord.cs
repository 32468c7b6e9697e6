/*
 * Holds one stored credential: security id, user name, hashing algorithm id, optional iteration
 * count, salt and password hash, which System.Text.Json binds through the JsonConstructor. The id,
 * name, algorithm and iteration count are fixed after construction. Only the salt and hash can be
 * replaced, and their setters check the new value for null.
 */
using System;
using System.Text.Json.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Security.User.Implementation;

[Serializable]
internal class NameAndPasswordUserRecord
{
    [NotNull]
    private byte[] _passwordHash;

    [NotNull]
    private byte[] _salt;

    /// <summary>
    /// The parameter names match the property names so the JSON serializer can map constructor
    /// arguments to properties.
    /// </summary>
    [JsonConstructor]
    public NameAndPasswordUserRecord(
        [NotNull] string securityId,
        [NotNull] string userName,
        [NotNull] string algorithmId,
        int? iterations,
        [NotNull] byte[] salt,
        [NotNull] byte[] passwordHash)
    {
        AlgorithmId = algorithmId;
        Iterations = iterations;
        _passwordHash = passwordHash;
        _salt = salt;
        SecurityId = securityId;
        UserName = userName;
    }

    /// <summary>
    /// The same salt and hash array instances are assigned to the copy, so changing their elements
    /// affects both records.
    /// </summary>
    public NameAndPasswordUserRecord([NotNull] NameAndPasswordUserRecord other)
        : this(
            Check.PassThroughNonNull(other, nameof(other)).SecurityId,
            Check.PassThroughNonNull(other, nameof(other)).UserName,
            Check.PassThroughNonNull(other, nameof(other)).AlgorithmId,
            Check.PassThroughNonNull(other, nameof(other)).Iterations,
            Check.PassThroughNonNull(other, nameof(other)).Salt,
            Check.PassThroughNonNull(other, nameof(other)).PasswordHash)
    {
    }

    [NotNull]
    public string AlgorithmId { get; }

    /// <summary>
    /// Null when the record carries no iteration count.
    /// </summary>
    public int? Iterations { get; }

    [NotNull]
    public byte[] PasswordHash
    {
        get => _passwordHash;
        set => _passwordHash = Check.PassThroughNonNull(value, nameof(value));
    }

    [NotNull]
    public byte[] Salt
    {
        get => _salt;
        set => _salt = Check.PassThroughNonNull(value, nameof(value));
    }

    [NotNull]
    public string SecurityId { get; }

    [NotNull]
    public string UserName { get; }

    [UsedImplicitly]
    // ReSharper disable UnusedMember.Local
    private void ObjectInvariant()
    {
    }
}

/*
 * Extends the stored credential with an enabled flag and a set of security role ids, the form in
 * which the JSON persistor reads and writes users. The role set is a StringSet that starts empty
 * and can be replaced only during object initialization.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;

#pragma warning disable CS8618

namespace BriviNex.BaseLib.Security.User.Implementation;

[Serializable]
internal class NameAndPasswordUserRecord2 : NameAndPasswordUserRecord
{
    [NotNull]
    [ItemNotNull]
    private readonly ISet<string> _securityRoleIdSet = new StringSet();

    [JsonConstructor]
    public NameAndPasswordUserRecord2(
        [NotNull] string securityId,
        [NotNull] string userName,
        [NotNull] string algorithmId,
        int? iterations,
        [NotNull] byte[] salt,
        [NotNull] byte[] passwordHash,
        bool enabled)
        : base(
            Check.PassThroughNonNull(securityId, nameof(securityId)),
            Check.PassThroughNonNull(userName, nameof(userName)),
            Check.PassThroughNonNull(algorithmId, nameof(algorithmId)),
            iterations,
            Check.PassThroughNonNull(salt, nameof(salt)),
            Check.PassThroughNonNull(passwordHash, nameof(passwordHash)))
    {
        Enabled = enabled;
    }

    /// <summary>
    /// The role set is copied into a new StringSet, while the salt and hash arrays come from the
    /// base copy constructor.
    /// </summary>
    public NameAndPasswordUserRecord2([NotNull] NameAndPasswordUserRecord2 other)
        : base(Check.PassThroughNonNull(other, nameof(other)))
    {
        Enabled = other.Enabled;
        SecurityRoleIdSet = new StringSet(Check.PassThroughNonNull(other, nameof(other)).SecurityRoleIdSet);
    }

    public bool Enabled { get; set;  }

    /// <summary>
    /// JsonInclude with the init accessor lets the serializer fill the role set after the
    /// JsonConstructor runs, since that constructor takes no roles. Any assigned set first passes
    /// Check.PassThroughAllNonNull.
    /// </summary>
    [JsonInclude]
    [NotNull]
    [ElementsNotNull]
    public ISet<string> SecurityRoleIdSet
    {
        get => _securityRoleIdSet;
        init => _securityRoleIdSet = Check.PassThroughAllNonNull(value, nameof(value));
    }
}

using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Cryptography;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.ObjectModel;
using BriviNex.BaseLib.Collections.ObjectModel.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel.Internal;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Security.User.Implementation;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Security.User;

/// <summary>
/// An in-memory implementation of a user manager that handles user authentication with names and passwords.
/// </summary>
/// <seealso cref="IReadOnlyNameAndPasswordUserManager"/>
[Serializable]
[ComVisible(false)]
[DisplayName("Memory Name And Password User Manager")]
[Description("An in-memory implementation of a user manager that handles user authentication with names and passwords.")]
[ExceptionContractAnnotation]
[ExceptionContractVerification]
[Designable(true)]
#pragma warning disable SYSLIB0051 // Type or member is obsolete
public class MemoryNameAndPasswordUserManager : Info, IEnumerable<UserRecordInfo>, INameAndPasswordUserManager, Persistence.IStreamPersistable
#pragma warning restore SYSLIB0051 // Type or member is obsolete
{
    /// <summary>
    /// The default algorithm ID used for password hashing.
    /// </summary>
    public const string DefaultAlgorithmId = "pbkdf2-sha512";

    /// <summary>
    /// The default hash size in bytes.
    /// </summary>
    public const int DefaultHashSizeInBytes = 32;

    /// <summary>
    /// The default number of iterations for password hashing.
    /// </summary>
    public const int DefaultIterations = 10000;

    /// <summary>
    /// The default salt size in bytes.
    /// </summary>
    public const int DefaultSaltSizeInBytes = 16;

    /// <summary>
    /// Initializes a new instance of the <see cref="MemoryNameAndPasswordUserManager"/> class.
    /// </summary>
    [ThrowsNothing]
    public MemoryNameAndPasswordUserManager()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="MemoryNameAndPasswordUserManager"/> class.
    /// </summary>
    /// <param name="defaultSecurityRoleIds">Default security role IDs to be associated with users.</param>
    [Throws(typeof(ArgumentNullException))]
    public MemoryNameAndPasswordUserManager
    (
        [ElementsNotNull] [NotNull] IEnumerable<string> defaultSecurityRoleIds
    )
    {
        Always.RequiresNotNull(defaultSecurityRoleIds, nameof(defaultSecurityRoleIds));

        // The role IDs are merged into a set, so duplicates in the input collapse into one entry.
        DefaultSecurityRoleIdSet.UnionWith(defaultSecurityRoleIds);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="MemoryNameAndPasswordUserManager"/> class.
    /// </summary>
    /// <param name="other">Instance to copy from.</param>
    [Throws(typeof(ArgumentNullException))]
    public MemoryNameAndPasswordUserManager([NotNull] MemoryNameAndPasswordUserManager other)
    {
        Always.RequiresNotNull(other, nameof(other));

        // The backing field is written directly. The source's value already passed the setter's
        // null check.
        _algorithmId = other.AlgorithmId;
        HashSizeInBytes = other.HashSizeInBytes;
        Iterations = other.Iterations;
        SaltSizeInBytes = other.SaltSizeInBytes;

        DefaultSecurityRoleIdSet.UnionWith(other.DefaultSecurityRoleIdSet);
        foreach (NameAndPasswordUserRecord2 record in other._nameAndPasswordUserRecord2KeyedCollection)
        {
            // Each record is copied through its copy constructor. Changing a user in the clone
            // then leaves the source untouched.
            _nameAndPasswordUserRecord2KeyedCollection.AddNew(new NameAndPasswordUserRecord2(record));
        }
    }

    /// <summary>
    /// Determines whether the specified objects are equal.
    /// </summary>
    /// <param name="left">First value.</param>
    /// <param name="right">Second value.</param>
    /// <returns>
    /// <c>true</c> if the specified object is equal to the current object; otherwise, <c>false</c>.
    /// </returns>
    [ThrowsNothing]
    public static bool operator ==
    (
        [CanBeNull] MemoryNameAndPasswordUserManager left,
        [CanBeNull] MemoryNameAndPasswordUserManager right
    )
    {
        // The static object.Equals returns true when both are null and false when only one is, and
        // otherwise calls the virtual Equals.
        return Equals(left, right);
    }

    /// <summary>
    /// Determines whether the specified objects are not equal.
    /// </summary>
    /// <param name="left">First value.</param>
    /// <param name="right">Second value.</param>
    /// <returns>
    /// <c>true</c> if the two specified objects are not equal; <c>false</c> if they are equal.
    /// </returns>
    [ThrowsNothing]
    public static bool operator !=
    (
        [CanBeNull] MemoryNameAndPasswordUserManager left,
        [CanBeNull] MemoryNameAndPasswordUserManager right
    )
    {
        return !Equals(left, right);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="MemoryNameAndPasswordUserManager"/> class from serialized data.
    /// </summary>
    /// <param name="info">The serialization info.</param>
    /// <param name="context">The deserialization context.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    protected MemoryNameAndPasswordUserManager
    (
        [NotNull] SerializationInfo info,
        StreamingContext context
    )
        : base(Always.PassThroughNonNull(info, nameof(info)), context)
    {
        // A missing or null algorithm ID falls back to the default rather than leaving the
        // non-null field null.
        _algorithmId = info.GetString("AlgorithmId") ?? DefaultAlgorithmId;
        _defaultSecurityRoleIdSet = info.GetObjectNotNull<StringSet>("DefaultSecurityRoleIdSet");
        HashSizeInBytes = info.GetInt32("HashSizeInBytes");
        Iterations = info.GetInt32("Iterations");
        SaltSizeInBytes = info.GetInt32("SaltSizeInBytes");
        foreach (NameAndPasswordUserRecord2? record in info.GetObjectNotNull<NameAndPasswordUserRecord2[]>("NameAndPasswordUserRecords"))
        {
            // Null entries in the serialized array are skipped instead of being added to the keyed
            // collection.
            if (record is not null)
            {
                _nameAndPasswordUserRecord2KeyedCollection.AddNew(record);
            }
        }
    }

    /// <summary>
    /// Gets or sets the algorithm ID used for password hashing.
    /// </summary>
    /// <rules>
    /// RULE: MemoryNameAndPasswordUserManager-SettingNullString
    /// Setting to a null string is invalid. Exception will be thrown.
    /// </rules>
    [Category("Cryptography")]
    [DefaultValue(DefaultAlgorithmId)]
    [Description("The algorithm ID used for password hashing.")]
    [DisplayName("Algorithm ID")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    [NotNull]
    public string AlgorithmId
    {
        [ThrowsNothing]
        get
        {
            return _algorithmId;
        }

        [Throws(typeof(ArgumentNullException))]
        set
        {
            _algorithmId = Always.PassThroughNonNull(value, nameof(value));
        }
    }

    /// <summary>
    /// Iterations count.
    /// </summary>
    [Category("Cryptography")]
    [DefaultValue(DefaultIterations)]
    [Description("Gets or sets the number of iterations for password hashing.")]
    [DisplayName("Iterations")]
    [PropertyBehavior(true)]
    [ThrowsNothing]
    public int Iterations { get; set; } = DefaultIterations;

    /// <summary>
    /// Gets or sets the hash size in bytes.
    /// </summary>
    [Category("Cryptography")]
    [DefaultValue(DefaultHashSizeInBytes)]
    [Description("Gets or sets the hash size in bytes.")]
    [DisplayName("Hash Size In Bytes")]
    [PropertyBehavior(true)]
    [ThrowsNothing]
    public int HashSizeInBytes { get; set; } = DefaultHashSizeInBytes;

    /// <summary>
    /// Gets or sets the salt size in bytes.
    /// </summary>
    [Category("Cryptography")]
    [DefaultValue(DefaultSaltSizeInBytes)]
    [Description("Gets or sets the salt size in bytes.")]
    [DisplayName("Salt Size In Bytes")]
    [PropertyBehavior(true)]
    [ThrowsNothing]
    public int SaltSizeInBytes { get; set; } = DefaultSaltSizeInBytes;

    /// <summary>
    /// The (modifiable) set of default security role IDs that are assigned to newly created users.
    /// </summary>
    /// <remarks>
    /// The users created before are not affected by this property.
    /// </remarks>
    [Description("The (modifiable) set of default security role IDs that are assigned to newly created users.")]
    [DisplayName("Default Security Role ID Set")]
    [Editor("BriviNex.BaseLib.Forms.Design.StringSetEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [ThrowsNothing]
    public ISet<string> DefaultSecurityRoleIdSet => _defaultSecurityRoleIdSet;

    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    /// <param name="obj">The object to compare with the current object.</param>
    /// <returns>
    /// <c>true</c> if the specified object is equal to the current object; otherwise, <c>false</c>.
    /// </returns>
    [MustUseReturnValue]
    [ThrowsNothing]
    public override bool Equals(object? obj)
    {
        if (obj is null)
        {
            return false;
        }
        if (ReferenceEquals(this, obj))
        {
            return true;
        }
        // The exact runtime type must match, so a derived instance never equals a base instance
        // with the same data.
        if (obj.GetType() != GetType())
        {
            return false;
        }
        return Equals((MemoryNameAndPasswordUserManager)obj);
    }

    /// <summary>
    /// Returns a hash code for this instance.
    /// </summary>
    /// <returns>
    /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
    /// </returns>
    [MustUseReturnValue]
    [ThrowsNothing]
    public override int GetHashCode()
    {
        // Only fields that Equals also compares are mixed in here, so equal instances get equal
        // hash codes. Multiplication binds tighter than XOR, so the expression is (((base * 397) ^
        // algorithmHash) * 397) ^ HashSizeInBytes. Overflow wraps silently in the default
        // unchecked context.
        return ((base.GetHashCode() * 397) ^ _algorithmId.GetHashCode()) * 397 ^ HashSizeInBytes;
    }

    /// <summary>
    /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
    /// </summary>
    /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
    /// <param name="context">The destination (see <see cref="StreamingContext"/>) for this serialization.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info, nameof(info));

        // Base data is written first, mirroring the deserialization constructor, which passes info
        // to the base before reading its own entries.
        base.GetObjectData(info, context);

        info.AddValue("AlgorithmId", _algorithmId);
        info.AddValue("DefaultSecurityRoleIdSet", DefaultSecurityRoleIdSet);
        info.AddValue("HashSizeInBytes", HashSizeInBytes);
        info.AddValue("Iterations", Iterations);
        info.AddValue("SaltSizeInBytes", SaltSizeInBytes);
        lock (_serialize)
        {
            // The array is a snapshot taken under the lock. It holds the stored record objects
            // themselves, not copies.
            info.AddValue("NameAndPasswordUserRecords", _nameAndPasswordUserRecord2KeyedCollection.ToArray());
        }
    }

    /// <summary>
    /// Returns a <see cref="System.String"/> that represents this instance.
    /// </summary>
    /// <returns>
    /// A <see cref="System.String"/> that represents this instance.
    /// </returns>
    [ThrowsNothing]
    public override string ToString()
    {
        lock (_serialize)
        {
            // The count is read under the lock so it agrees with concurrent changes.
            return $"Memory; {_nameAndPasswordUserRecord2KeyedCollection.Count} user(s)";
        }
    }

    /// <summary>
    /// Returns a copy of this instance.
    /// </summary>
    /// <returns>A copy of this instance.</returns>
    [ThrowsNothing]
    public override object Clone()
    {
        return DeepClone();
    }

    /// <inheritdoc />
    [ThrowsNothing]
    public IEnumerator<UserRecordInfo> GetEnumerator()
    {
        lock (_serialize)
        {
            // The projection is materialized while the lock is held. Enumeration then runs on a
            // snapshot, holds no lock, and is unaffected by later changes.
            return _nameAndPasswordUserRecord2KeyedCollection
                .Select(record => new UserRecordInfo(record.SecurityId, record.UserName, record.Enabled, record.SecurityRoleIdSet))
                .ToList().GetEnumerator();
        }
    }

    /// <summary>
    /// The non-generic enumerator delegates to the generic one, which returns the same snapshot.
    /// </summary>
    [ThrowsNothing]
    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    /// <summary>
    /// Associates given security ID with a given security role ID
    /// </summary>
    /// <param name="securityId">The security ID to associate.</param>
    /// <param name="securityRoleId">The security role ID to be associated with.</param>
    /// <returns>
    /// Success flag. If given security ID is not known in the list of users, the method returns false.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    public bool AddSecurityRoleId(string securityId, string securityRoleId)
    {
        Always.RequiresNotNull(securityId, nameof(securityId));
        Always.RequiresNotNull(securityRoleId, nameof(securityRoleId));

        // This returns true whenever the user exists, even if the role was already assigned,
        // because the result of Add is discarded.
        return VisitUserRecord(securityId, record => record.SecurityRoleIdSet.Add(securityRoleId));
    }

    /// <summary>
    /// Creates (enrolls) a new user.
    /// </summary>
    /// <param name="userName">The new user's name.</param>
    /// <param name="password">The new user's password.</param>
    /// <param name="enabled">Whether the new user will be enabled.</param>
    /// <returns>New user's ID, or null if a user with the same name already exists.</returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(NotSupportedException))]
    public string? Create(string userName, string password, bool enabled)
    {
        Always.RequiresNotNull(userName, nameof(userName));
        Always.RequiresNotNull(password, nameof(password));

        lock (_serialize)
        {
            // The name check and the insert run under one lock, so two concurrent calls with the
            // same name cannot both succeed. The comparison is ordinal and case-sensitive, so
            // "Bob" and "bob" are different users.
            if (_nameAndPasswordUserRecord2KeyedCollection.Any(record => record.UserName == userName))
            {
                return null;
            }

            var securityId = CreateSecurityId(userName);
            CreateSaltAndHashPassword(password, out byte[] salt, out byte[] passwordHash);
            // The record stores the AlgorithmId and Iterations in effect now, and VerifyPassword
            // reads them back from the record.
            var newRecord = new NameAndPasswordUserRecord2(securityId, userName, AlgorithmId, Iterations, salt, passwordHash, enabled);
            // Default roles are copied into the new record once. Later edits to
            // DefaultSecurityRoleIdSet do not reach users who already exist.
            newRecord.SecurityRoleIdSet.UnionWith(DefaultSecurityRoleIdSet);
            _nameAndPasswordUserRecord2KeyedCollection.AddNew(newRecord);
            return securityId;
        }
    }

    /// <summary>
    /// Deletes a user.
    /// </summary>
    /// <param name="securityId">Security ID of the user to be deleted.</param>
    /// <returns>
    /// Whether the user was deleted. If <paramref name="securityId" /> is not found, returns false.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    public bool Delete(string securityId)
    {
        Always.RequiresNotNull(securityId, nameof(securityId));

        lock (_serialize)
        {
            // Users are removed by security ID, not by name.
            return _nameAndPasswordUserRecord2KeyedCollection.Remove(securityId);
        }
    }

    /// <summary>
    /// Removes the security role ID.
    /// </summary>
    /// <param name="securityId">The security ID to disassociate.</param>
    /// <param name="securityRoleId">The security role ID to be disassociated.</param>
    /// <returns>
    /// Success flag. If given security ID is not known in the list of users, the method returns false.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    public bool RemoveSecurityRoleId(string securityId, string securityRoleId)
    {
        Always.RequiresNotNull(securityId, nameof(securityId));
        Always.RequiresNotNull(securityRoleId, nameof(securityRoleId));

        // This returns true whenever the user exists, even if the role was not assigned, because
        // the result of Remove is discarded.
        return VisitUserRecord(securityId, record => record.SecurityRoleIdSet.Remove(securityRoleId));
    }

    /// <summary>
    /// Sets the user's enabled flag.
    /// </summary>
    /// <param name="securityId">The user's security ID.</param>
    /// <param name="enabled">If set to <c>true</c>, the user will be enabled.</param>
    /// <returns>
    /// Success flag. If given security ID is not known in the list of users, the method returns false.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    public bool SetEnabled(string securityId, bool enabled)
    {
        Always.RequiresNotNull(securityId, nameof(securityId));

        return VisitUserRecord(securityId, record => record.Enabled = enabled);
    }

    /// <summary>
    /// Sets the user's password.
    /// </summary>
    /// <param name="securityId">The user's security ID.</param>
    /// <param name="password">The new password.</param>
    /// <returns>
    /// Success flag. If given security ID is not known in the list of users, the method returns false.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(NotSupportedException))]
    public bool SetPassword(string securityId, string password)
    {
        Always.RequiresNotNull(securityId, nameof(securityId));
        Always.RequiresNotNull(password, nameof(password));

        return VisitUserRecord(securityId, record =>
        {
            // The new salt and hash are both computed before either field is assigned. If hashing
            // throws, for example on an unsupported AlgorithmId, the record keeps its old salt and
            // hash.
            CreateSaltAndHashPassword(password, out byte[] salt, out byte[] passwordHash);
            record.Salt = salt;
            record.PasswordHash = passwordHash;
        });
    }

    /// <summary>
    /// Determines whether the user is allowed to log on.
    /// </summary>
    /// <param name="securityId">The user's security ID.</param>
    /// <returns>True if the user is allowed to log on, otherwise false.</returns>
    [Throws(typeof(ArgumentNullException))]
    public bool CanLogOn(string securityId)
    {
        Always.RequiresNotNull(securityId, nameof(securityId));

        lock (_serialize)
        {
            if (_nameAndPasswordUserRecord2KeyedCollection.TryGetValue(securityId, out NameAndPasswordUserRecord2? record))
            {
                // An unknown security ID and a disabled user both give false. No password is
                // checked here.
                return record.Enabled;
            }
            return false;
        }
    }

    /// <summary>
    /// Finds the specified user.
    /// </summary>
    /// <param name="userName">User's name.</param>
    /// <returns>Security ID of the user, or null if no matching user is found.</returns>
    [Throws(typeof(ArgumentNullException))]
    public string? Find(string userName)
    {
        Always.RequiresNotNull(userName, nameof(userName));

        lock (_serialize)
        {
            // Create keeps names unique, but Replace and deserialization do not check names. If a
            // name occurs more than once, the first record in collection order is returned.
            return _nameAndPasswordUserRecord2KeyedCollection.FirstOrDefault(record => record.UserName == userName)?.SecurityId;
        }
    }

    /// <summary>
    /// Returns the user name of the specified user.
    /// </summary>
    /// <param name="securityId">Security ID of user.</param>
    /// <param name="userName">[out] User's name.</param>
    /// <returns>
    /// Success flag. If given security ID is not known in the list of users, the method returns false.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    public bool GetUserName(string securityId, out string? userName)
    {
        Always.RequiresNotNull(securityId, nameof(securityId));

        // userName is cleared first, so it is null when the user is not found.
        userName = null;
        lock (_serialize)
        {
            if (!_nameAndPasswordUserRecord2KeyedCollection.TryGetValue(securityId, out NameAndPasswordUserRecord2? record))
            {
                return false;
            }
            userName = record.UserName;
            return true;
        }
    }

    /// <summary>
    /// Verifies the password of the specified user.
    /// </summary>
    /// <param name="securityId">The user's security ID.</param>
    /// <param name="password">The password.</param>
    /// <returns>True/false if the specified user was found; false if the specified user was not found.</returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(NotSupportedException))]
    public bool VerifyPassword(string securityId, string password)
    {
        Always.RequiresNotNull(securityId, nameof(securityId));
        Always.RequiresNotNull(password, nameof(password));

        NameAndPasswordUserRecord2 record;
        lock (_serialize)
        {
            if (!_nameAndPasswordUserRecord2KeyedCollection.TryGetValue(securityId, out record))
            {
                return false;
            }
        }

        // The hash is computed outside the lock so a slow key derivation does not block other
        // callers. It uses the algorithm, iteration count, salt and hash length stored in the record rather
        // than the manager's current settings, so changing AlgorithmId, Iterations or HashSizeInBytes later does
        // not change how existing users are verified.
        using (DeriveBytes hashAlgorithm = CreateDeriveBytes(password, record.Salt, record.AlgorithmId, record.Iterations))
        {
            return hashAlgorithm.GetBytes(record.PasswordHash.Length).SequenceEqual(record.PasswordHash);
        }
    }

    /// <summary>
    /// Gets the enabled flag of the specified user.
    /// </summary>
    /// <param name="securityId">The user's security ID.</param>
    /// <param name="enabled">[out] On successful return, contains the current enabled flag, on failure false.</param>
    /// <returns>
    /// Success flag. If given security ID is not known in the list of users, the method returns false, and the output arguments
    /// are not valid.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    public bool GetEnabled(string securityId, out bool enabled)
    {
        Always.RequiresNotNull(securityId, nameof(securityId));

        // enabled is set to false before the lookup, so it holds false when the user is not found.
        enabled = false;
        lock (_serialize)
        {
            if (!_nameAndPasswordUserRecord2KeyedCollection.TryGetValue(securityId, out NameAndPasswordUserRecord2? record))
            {
                return false;
            }
            enabled = record.Enabled;
            return true;
        }
    }

    /// <summary>
    /// Gets the list of security role IDs of the specified user.
    /// </summary>
    /// <param name="securityId">The user's security ID.</param>
    /// <param name="securityRoleIds">
    /// [out] On successful return, contains the current list of security role IDs, on failure null.
    /// </param>
    /// <returns>
    /// Success flag. If given security ID is not known in the list of users, the method returns false, and the output arguments
    /// are not valid.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    public bool GetSecurityRoleIdList(string securityId, out IReadOnlyList<string>? securityRoleIds)
    {
        Always.RequiresNotNull(securityId, nameof(securityId));

        // The output is cleared first, so it is null when the user is not found.
        securityRoleIds = null;
        lock (_serialize)
        {
            if (!_nameAndPasswordUserRecord2KeyedCollection.TryGetValue(securityId, out NameAndPasswordUserRecord2? record))
            {
                return false;
            }
            // The role IDs are copied into a new list. The caller gets a snapshot and cannot
            // modify the stored set through it.
            securityRoleIds = record.SecurityRoleIdSet.ToList();
            return true;
        }
    }

    /// <summary>
    /// Gets the security IDs of all users.
    /// </summary>
    /// <returns>List of security IDs.</returns>
    [ThrowsNothing]
    public IEnumerable<string> GetSecurityIds()
    {
        lock (_serialize)
        {
            // ToList forces the projection inside the lock. A deferred Select would enumerate the
            // collection after the lock is released.
            return _nameAndPasswordUserRecord2KeyedCollection.Select(record => record.SecurityId).ToList();
        }
    }

    /// <summary>
    /// Gets the object that can store (persist) the instance of this class onto or from stream.
    /// </summary>
    /// <returns>Stream persistor object.</returns>
    /// <remarks>
    /// The class provides a method to save the data to and load the data from a stream in JSON format.
    /// The underlying JSON schema is individual to the class.
    /// </remarks>
    [ThrowsNothing]
    public Persistence.IStreamPersistor GetStreamPersistor()
    {
        return new MemoryNameAndPasswordUserManagerJsonStreamPersistor(this);
    }

    /// <summary>
    /// Creates a <see cref="DeriveBytes"/> object given the password, salt, algorithm ID and number of iterations.
    /// </summary>
    /// <param name="password">Password.</param>
    /// <param name="salt">Salt.</param>
    /// <param name="algorithmId">Algorithm ID.</param>
    /// <param name="iterations">Number of iterations.</param>
    /// <returns>Returns a newly created <see cref="DeriveBytes"/> object given the specified parameters.</returns>
    /// <exception cref="NotSupportedException">Unsupported <paramref name="algorithmId"/>.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(NotSupportedException))]
    [NotNull]
    protected virtual DeriveBytes CreateDeriveBytes([NotNull] string password, [NotNull] byte[] salt, [NotNull] string algorithmId, int? iterations)
    {
        Always.RequiresNotNull(password, nameof(password));
        Always.RequiresNotNull(salt, nameof(salt));
        Always.RequiresNotNull(algorithmId, nameof(algorithmId));

        // A null iteration count is rejected here, before any algorithm is chosen, so it fails
        // even for an otherwise supported algorithm ID.
        if (!iterations.HasValue)
        {
            throw new NotSupportedException("Number of iterations for RFC2898 is not specified in memory name and password user manager.")
                .SetErrorId("BriviNex.{5389B5C7}");
        }
        // Only these two IDs are accepted. Setting AlgorithmId to anything else does not fail on
        // assignment. It fails with NotSupportedException only when a password is next created,
        // set or verified.
        switch (algorithmId)
        {
            case @"pbkdf2-sha1":
                // Rfc2898DeriveBytes rejects an iteration count below one, so a non-positive
                // Iterations value also surfaces only when a password is hashed.
                return new Rfc2898DeriveBytes(password, salt, iterations.Value, HashAlgorithmName.SHA1);
            case DefaultAlgorithmId:
                return new Rfc2898DeriveBytes(password, salt, iterations.Value, HashAlgorithmName.SHA512);
            default:
                throw new NotSupportedException($"Algorithm ID \"{algorithmId}\" is not supported in memory name and password user manager.")
                    .SetErrorId("BriviNex.{F834E150}");
        }
    }

    /// <summary>
    /// Creates the salt.
    /// </summary>
    /// <returns>Byte array representing the newly created salt.</returns>
    [NotNull]
    [ThrowsNothing]
    protected virtual byte[] CreateSalt()
    {
        // The array length is SaltSizeInBytes. Zero gives an empty salt, and a negative value
        // makes the array allocation throw.
        var salt = new byte[SaltSizeInBytes];
        RandomNumberGenerator.GetBytes(salt);
        return salt;
    }

    /// <summary>
    /// Creates the security ID of a user given the user's name.
    /// </summary>
    /// <param name="userName">User's name.</param>
    /// <returns>Returns the security ID of a user given the user's name.</returns>
    [Throws(typeof(ArgumentNullException))]
    [NotNull]
    protected virtual string CreateSecurityId([NotNull] string userName)
    {
        Always.RequiresNotNull(userName, nameof(userName));

        // The default ignores userName and returns a new GUID string. The name is passed so that
        // overrides can derive the ID from it.
        return Guid.NewGuid().ToString();
    }

    /// <summary>
    /// Static variable used to generate random numbers.
    /// </summary>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static readonly RandomNumberGenerator RandomNumberGenerator = RandomNumberGenerator.Create();

    /// <summary>
    /// Backing field for the <see cref="AlgorithmId"/> property.
    /// </summary>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _algorithmId = DefaultAlgorithmId;

    /// <summary>
    /// Backing field for the <see cref="DefaultSecurityRoleIdSet"/> read-only automatic property.
    /// </summary>
    [NotNull]
    [ElementsNotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly StringSet _defaultSecurityRoleIdSet = new();

    /// <summary>
    /// Keyed collection of <see cref="NameAndPasswordUserRecord2"/> objects.
    /// </summary>
    [NotNull]
    [ItemNotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly KeyedCollection<string, NameAndPasswordUserRecord2> _nameAndPasswordUserRecord2KeyedCollection = new SelectorDefinedKeyedCollection<string, NameAndPasswordUserRecord2>(record => record.SecurityId);

    /// <summary>
    /// Synchronization object guarding access to the user records.
    /// </summary>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly object _serialize = new();

    /// <summary>
    /// Creates salt and password hash for a given password.
    /// </summary>
    /// <param name="password">The password.</param>
    /// <param name="salt">The salt (to be created).</param>
    /// <param name="passwordHash">The password hash (to be created).</param>
    [Throws(typeof(NotSupportedException))]
    private void CreateSaltAndHashPassword([NotNull] string password, [NotNull] out byte[] salt, [NotNull] out byte[] passwordHash)
    {
        salt = CreateSalt();
        passwordHash = HashPassword(password, AlgorithmId, Iterations, salt);
    }

    /// <summary>
    /// Deep-clones this instance.
    /// </summary>
    /// <returns>A deep copy of this instance.</returns>
    [NotNull]
    [ThrowsNothing]
    private Info DeepClone()
    {
        return new MemoryNameAndPasswordUserManager(this);
    }

    /// <summary>
    /// Defines the object invariant.
    /// </summary>
    [ThrowsNothing]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    /// <summary>
    /// Visits user record with given user's security ID, given an action to perform.
    /// </summary>
    /// <param name="securityId">Security ID of user.</param>
    /// <param name="visitAction">The action to perform on the user's record.</param>
    /// <returns>Success flag.</returns>
    [Throws(typeof(NotSupportedException))]
    private bool VisitUserRecord([NotNull] string securityId, [NotNull] Action<NameAndPasswordUserRecord2> visitAction)
    {
        lock (_serialize)
        {
            if (!_nameAndPasswordUserRecord2KeyedCollection.TryGetValue(securityId, out NameAndPasswordUserRecord2? record))
            {
                return false;
            }
            // The action runs while the lock is held, so it sees and changes the record atomically
            // with respect to other members that take this lock. Exceptions from the action
            // propagate to the caller.
            visitAction(record);
            return true;
        }
    }

    /// <summary>
    /// Determines if the property needs to be serialized.
    /// </summary>
    /// <returns>True if the property needs to be serialized.</returns>
    [ThrowsNothing]
    private bool ShouldSerializeDefaultSecurityRoleIdSet()
    {
        // The designer finds this method by its ShouldSerialize naming pattern. An empty default
        // role set is not persisted.
        return DefaultSecurityRoleIdSet.Count != 0;
    }

    ///<summary>
    ///Determines whether the specified <see cref="MemoryNameAndPasswordUserManager"/> instance is equal to the current object.
    ///</summary>
    ///<param name="other">The instance to compare with the current object.</param>
    ///<returns>
    ///<c>true</c> if the specified object is equal to the current object; otherwise, <c>false</c>.
    ///</returns>
    [MustUseReturnValue]
    [Throws(typeof(ArgumentNullException))]
    protected bool Equals([NotNull] MemoryNameAndPasswordUserManager other)
    {
        Always.RequiresNotNull(other, nameof(other));

        NameAndPasswordUserRecord2[] otherRecords;
        lock (other._serialize)
        {
            otherRecords = other._nameAndPasswordUserRecord2KeyedCollection.ToArray();
        }
        lock (_serialize)
        {
            // The other instance's records are snapshotted under its own lock, which is released
            // before this instance's lock is taken.
            return
                base.Equals(other) &&
                _algorithmId == other._algorithmId &&
                _defaultSecurityRoleIdSet.SetEquals(other._defaultSecurityRoleIdSet) &&
                _nameAndPasswordUserRecord2KeyedCollection.SequenceEqual(otherRecords) &&
                HashSizeInBytes == other.HashSizeInBytes &&
                Iterations == other.Iterations &&
                SaltSizeInBytes == other.SaltSizeInBytes;
        }
    }

    /// <summary>
    /// Hashes given password with given salt.
    /// </summary>
    /// <param name="password">Password.</param>
    /// <param name="algorithmId">Algorithm ID.</param>
    /// <param name="iterations">Number of iterations.</param>
    /// <param name="salt">Salt.</param>
    /// <returns>Password hash.</returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(NotSupportedException))]
    [NotNull]
    protected virtual byte[] HashPassword([NotNull] string password, [NotNull] string algorithmId, int? iterations, [NotNull] byte[] salt)
    {
        Always.RequiresNotNull(password, nameof(password));
        Always.RequiresNotNull(algorithmId, nameof(algorithmId));
        Always.RequiresNotNull(salt, nameof(salt));

        using (DeriveBytes hashAlgorithm = CreateDeriveBytes(password, salt, algorithmId, iterations))
        {
            // The output length is the manager's current HashSizeInBytes. With the default of 32,
            // a 32-byte hash is produced.
            return hashAlgorithm.GetBytes(HashSizeInBytes);
        }
    }

    [NotNull]
    [ItemNotNull]
    [ThrowsNothing]
    internal NameAndPasswordUserRecord2[] GetNameAndPasswordUserRecord2Array()
    {
        lock (_serialize)
        {
            // Each record is copied, so callers of this array cannot change the stored records.
            return _nameAndPasswordUserRecord2KeyedCollection.Select(record2 => new NameAndPasswordUserRecord2(record2)).ToArray();
        }
    }

    /// <summary>
    /// Replaces all records with new ones, in a thread-safe manner.
    /// </summary>
    /// <param name="nameAndPasswordUserRecord2s">Array of names and password user records.</param>
    /// <returns>
    /// Returns number of items actually replaced.
    /// </returns>
    [ThrowsNothing]
    internal int Replace([ElementsNotNull] [NotNull] IEnumerable<NameAndPasswordUserRecord2> nameAndPasswordUserRecord2s)
    {
        lock (_serialize)
        {
            // The collection is cleared before the new records are added. When the input holds
            // several records with the same SecurityId, the first one wins and the rest are
            // skipped. The returned count can therefore be smaller than the input count. Records
            // are stored as given, not copied.
            _nameAndPasswordUserRecord2KeyedCollection.Clear();
            var returnValue = 0;
            foreach (NameAndPasswordUserRecord2 record2 in nameAndPasswordUserRecord2s)
            {
                if (!_nameAndPasswordUserRecord2KeyedCollection.Contains(record2.SecurityId))
                {
                    _nameAndPasswordUserRecord2KeyedCollection.AddNew(record2);
                    returnValue++;
                }
            }
            return returnValue;
        }
    }
}

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
namespace BriviNex.BaseLib.Security.User
{
    /// <summary>
    /// Provides information about a user.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [ExceptionContractAnnotation]
    [DisplayName("User Record Info")]
    [Designable]
    [ExceptionContractVerification]
    public class UserRecordInfo : Info
    {
        #region Construction
        /// <summary>
        /// User record initialization.
        /// </summary>
        /// <param name="securityId">The security ID of the user.</param>
        /// <param name="userName">The username.</param>
        /// <param name="enabled">Whether the user is enabled.</param>
        /// <param name="securityRoleIds">The security role IDs assigned to the user.</param>
        /// <exception cref="ArgumentNullException"><i>securityId</i> is <b>null</b>.</exception>
        /// <exception cref="ArgumentNullException"><i>userName</i> is <b>null</b>.</exception>
        /// <exception cref="ArgumentNullException"><i>securityRoleIds</i> is <b>null</b>.</exception>
        [Throws(typeof(ArgumentNullException))]
        public UserRecordInfo([NotNull] string securityId, [NotNull] string userName, bool enabled,
            [NotNull] [ElementsNotNull] IEnumerable<string> securityRoleIds)
        {
            // The three null checks run before any field is set, so a failed call never leaves a
            // partly filled record. The copy constructor also ends up on this path.
            Always.RequiresNotNull(securityId, nameof(securityId));
            Always.RequiresNotNull(userName, nameof(userName));
            Always.RequiresNotNull(securityRoleIds, nameof(securityRoleIds));

            this.Enabled = enabled;
            this.SecurityId = securityId;
            // ToArray takes a snapshot, so later changes to the caller's sequence do not reach
            // this record. A lazy sequence is enumerated exactly once, here. An empty sequence
            // gives an empty array, never null.
            this._securityRoleIds = securityRoleIds.ToArray();
            this.UserName = userName;
        }
        #endregion

        #region Copy Construction
        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <exception cref="ArgumentNullException"><i>other</i> is <b>null</b>.</exception>
        [Throws(typeof(ArgumentNullException))]
        public UserRecordInfo([NotNull] UserRecordInfo other) :
            this(Always.PassThroughNonNull(other, nameof(other)).SecurityId, Always.PassThroughNonNull(other, nameof(other)).UserName,
                Always.PassThroughNonNull(other, nameof(other)).Enabled,
                Always.PassThroughNonNull(other, nameof(other)).SecurityRoleIds)
        {
        }
        #endregion

        #region Equality & Hashcode support
        /// <summary>
        /// Tests equality with another object.
        /// </summary>
        /// <param name="left">The left operand.</param>
        /// <param name="right">The right operand.</param>
        /// <returns>True if the specified objects are equal, false otherwise.</returns>
        [ThrowsNothing]
        public static bool operator ==([CanBeNull] UserRecordInfo left, [CanBeNull] UserRecordInfo right) => object.Equals(left, right);

        /// <summary>
        /// Tests inequality with another object.
        /// </summary>
        /// <param name="left">The left operand.</param>
        /// <param name="right">The right operand.</param>
        /// <returns>True if the specified objects are not equal, false otherwise.</returns>
        [ThrowsNothing]
        public static bool operator !=([CanBeNull] UserRecordInfo left, [CanBeNull] UserRecordInfo right) => !object.Equals(left, right);
        #endregion

        #region Private Fields
        /// <summary>
        /// Hidden from the debugger because the same array is shown through SecurityRoleIds.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [ElementsNotNull]
        private readonly string[] _securityRoleIds;
        #endregion

        #region Serialization Support
        /// <summary>
        /// Deserialization initialization.
        /// </summary>
        /// <param name="info">Serialized information.</param>
        /// <param name="context">Context.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        protected UserRecordInfo([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // SerializationInfo.GetString throws SerializationException when the key is absent. A
            // stored null becomes an empty string, so SecurityId and UserName stay non-null after
            // deserialization.
            this.SecurityId = info.GetString(nameof(this.SecurityId)) ?? String.Empty;
            this.UserName = info.GetString(nameof(this.UserName)) ?? String.Empty;
            // Enabled has no fallback, so GetBoolean needs the entry to be present.
            Enabled = info.GetBoolean(nameof(this.Enabled));
            // ReSharper disable once AssignNullToNotNullAttribute
            this._securityRoleIds = (string[])info.GetValue(nameof(this.SecurityRoleIds), typeof(string[])) ?? Array.Empty<string>();
        }
        #endregion

        #region Public properties

        /// <summary>
        /// Gets the security ID of the user.
        /// </summary>
        /// <remarks>
        /// Security ID is a digest of the username, authorization domain, and password.
        /// In regular scenarios, it identifies the user uniquely, but in some exotic scenarios,
        /// there may be multiple names (read: different username-domain combinations) with the same security ID.
        /// Also, the same username may have different security IDs assigned if, for example, its password changes
        /// for each logon. Furthermore, for some authentication mechanisms (in particular, anonymous),
        /// there may be a single account represented by a non-constant security ID.
        /// With all these possible situations, for security reasons, <see cref="SecurityId"/>
        /// rather than just user name is always used as a primary key when managing individual user records, unless the
        /// platform (in which a user manager runs) cannot make reasonable use of the security identification.
        /// In addition, if the same security ID happened to have two or more different user records,
        /// the security role IDs assigned to the user should be the <i>union</i> of all security role IDs
        /// assigned to all user records with the given security ID. (In other words, <i>access rights</i> in the sense
        /// of security rights being not cumulative <i>within</i> a single user record are neither cumulative
        /// across user records with the same security ID either.)
        /// </remarks>
        [ThrowsNothing]
        [DefaultValue("")]
        [Display(Order = 1)]
        [DisplayName("Security Id")]
        [Description("Gets the security ID of the user.")]
        [NotNull]
        public string SecurityId { get; }

        /// <summary>
        /// Gets or sets whether the user is enabled.
        /// </summary>
        [ThrowsNothing]
        [PropertyBehavior(true)]
        [DefaultValue(true)]
        [Display(Order = 11)]
        [DisplayName("Enabled")]
        [Description("Gets or sets whether the user is enabled.")]
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets the security role IDs assigned to the user.
        /// </summary>
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [ElementsNotNull]
        [JsonInclude]
        [Display(Order = 12)]
        [DisplayName("Security Role Ids")]
        [Description("Gets or initializes the security role IDs assigned to the user.")]
        public string[] SecurityRoleIds
        {
            // Returns the stored array itself, not a copy. Writing into it changes this record and
            // the result of Equals.
            [ThrowsNothing]
            get => this._securityRoleIds;
            [Throws(typeof(ArgumentNullException))]
            init
            {
                // Stores the result of Always.PassThroughAllNonNull directly, without the ToArray
                // snapshot the constructor takes.
                this._securityRoleIds = Always.PassThroughAllNonNull(value,
                    nameof(value));
            }
        }

        /// <summary>
        /// Gets the username.
        /// </summary>
        [ThrowsNothing]
        [DefaultValue("")]
        [Display(Order = 2)]
        [DisplayName("User Name")]
        [Description("Gets the username.")]
        [NotNull]
        public string UserName { get; }
        #endregion

        #region Equality support
        /// <summary>
        /// Tests equality with another object.
        /// </summary>
        /// <param name="obj">The object to compare with.</param>
        /// <returns>True if the specified objects are equal, false otherwise.</returns>
        [MustUseReturnValue]
        [ThrowsNothing]
        public override bool Equals(object? obj)
        {
            // Null and same-reference checks come first as cheap exits. The exact-type check keeps
            // equality symmetric between this class and subclasses, and it guarantees that the
            // cast below succeeds.
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != this.GetType())
                return false;
            return Equals((UserRecordInfo)obj);
        }

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        /// <returns>A number representing the hash code.</returns>
        [MustUseReturnValue]
        [ThrowsNothing]
        public override int GetHashCode()
        {
            // Enabled is left out of the hash. Records that differ only in Enabled share a hash
            // code, and Equals still tells them apart.
            return (((base.GetHashCode() * 397) ^ this._securityRoleIds.Aggregate(0, (h, s) => h * 397 ^ (s?.GetHashCode() ?? 0))) * 397 ^
                    this.SecurityId.GetHashCode()) * 397 ^ this.UserName.GetHashCode();
        }
        #endregion

        #region Serialization support
        /// <summary>
        /// Populates a serialization information object with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination for this serialization.</param>
        /// <exception cref="ArgumentNullException"><i>info</i> is <b>null</b>.</exception>
        /// <exception cref="SerializationException">An underlying exception occurred while performing serialization
        /// of a property. The original exception is the <c>InnerException</c> property of the exception.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Checked before base.GetObjectData, so a null info fails here with
            // ArgumentNullException.
            Always.RequiresNotNull(info, nameof(info));
            base.GetObjectData(info, context);
            // Keys come from nameof. Renaming a property changes the stored key, and data written
            // under the old name is no longer found by the deserialization constructor.
            info.AddValue(nameof(this.SecurityId), this.SecurityId);
            info.AddValue(nameof(this.UserName), this.UserName);
            info.AddValue(nameof(this.Enabled), this.Enabled);
            // Written as string[] and read back with typeof(string[]) in the deserialization
            // constructor.
            info.AddValue(nameof(this.SecurityRoleIds), this.SecurityRoleIds);
        }
        #endregion

        #region ICloneable support
        /// <summary>
        /// Creates a clone of this instance.
        /// </summary>
        /// <returns>A new object.</returns>
        [ThrowsNothing]
        public override object Clone()
        {
            // Goes through the copy constructor, which passes the roles through ToArray. The clone
            // therefore gets its own array, and the strings are shared, which is harmless because
            // strings are immutable.
            return this.DeepClone();
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Tests equality with another <see cref="UserRecordInfo"/> object.
        /// </summary>
        /// <param name="other">The object to compare with.</param>
        [MustUseReturnValue]
        [Throws(typeof(ArgumentNullException))]
        protected bool Equals([NotNull] UserRecordInfo other)
        {
            // Equals(object) only calls this after its type check, but subclasses can call it
            // directly, so it keeps its own null check.
            Always.RequiresNotNull(other, nameof(other));
            // Role order and duplicates count: SequenceEqual treats ["a","b"] and ["b","a"] as
            // different, and also ["a","a"] and ["a"].
            return base.Equals(other)
                   && this._securityRoleIds.SequenceEqual(other._securityRoleIds)
                   && this.SecurityId == other.SecurityId
                   && this.Enabled == other.Enabled
                   && this.UserName == other.UserName;
        }

        /// <summary>
        /// Creates a clone of this instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        [NotNull]
        [ThrowsNothing]
        private UserRecordInfo DeepClone() => new(this);

        /// <summary>
        /// Determines whether this property should be serialized. Helper method.
        /// </summary>
        /// <returns>True if serialization should take place.</returns>
        [ThrowsNothing]
        private bool ShouldSerializeSecurityRoleIds()
        {
            // System.ComponentModel finds ShouldSerialize<PropertyName> by name. Returning false
            // for an empty array keeps designer-generated code from writing out an empty role
            // list.
            return this.SecurityRoleIds.Length != 0;
        }
        #endregion
    }
}

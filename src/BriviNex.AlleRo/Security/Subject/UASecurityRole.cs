using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Security.Subject;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.Security.Subject;

/// <summary>
/// Represents a role in OPC UA security.
/// </summary>
/// <remarks>
/// <para>
/// The <b>OPC UA Client/Server</b> library needs to be installed on this computer
/// to use this class.
/// </para>
/// </remarks>
[ComVisible(false)]
[ExceptionContractAnnotation]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class UASecurityRole : ISecurityRole
{
    #region Constructors and destructor
        /// <summary>
        /// Constructor.
        /// </summary>
        [ThrowsNothing]
        internal UASecurityRole()
            : this(UANodeId.Null)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="roleId">Role ID.</param>
        [ThrowsNothing]
        internal UASecurityRole([NotNull] UANodeId roleId)
            : this(Check.PassThroughNonNull(roleId, nameof(roleId)), Check.PassThroughNonNull(roleId, nameof(roleId)).ExpandedText!)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="roleId">Role ID.</param>
        /// <param name="name">Name.</param>
        [ThrowsNothing]
        internal UASecurityRole([NotNull] UANodeId roleId, [NotNull] string name)
        {
            Name = name;
            RoleId = roleId;
        }
    #endregion

    #region Public operators
        /// <summary>
        /// Operator ==.
        /// </summary>
        /// <param name="left">Left operand.</param>
        /// <param name="right">Right operand.</param>
        [ThrowsNothing]
        public static bool operator ==([CanBeNull] UASecurityRole left, [CanBeNull] UASecurityRole right)
        {
            // Static object.Equals handles null on either side before calling the virtual Equals,
            // so two nulls compare equal and null never equals an instance.
            return Equals(left, right);
        }

        /// <summary>
        /// Operator !=.
        /// </summary>
        /// <param name="left">Left operand.</param>
        /// <param name="right">Right operand.</param>
        [ThrowsNothing]
        public static bool operator !=([CanBeNull] UASecurityRole left, [CanBeNull] UASecurityRole right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Operator type conversion from string.
        /// </summary>
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        public static UASecurityRole? FromSecurityRoleId([NotNull] string securityRoleId)
        {
            Always.RequiresNotNull(securityRoleId);

            // Only strings that start with the exact, case-sensitive "opcua:" prefix are parsed.
            // Any other string, including an empty one, yields null rather than an exception.
            if (!securityRoleId.StartsWith(SecurityIdPrefix, StringComparison.Ordinal))
                return null;
            // The text after the prefix becomes a new UANodeId. The role returned is not
            // registered in UASecurityRoles, and its Name is the node ID's ExpandedText, not a
            // registered name.
            return new UASecurityRole(new UANodeId(securityRoleId.Substring(SecurityIdPrefix.Length)));
        }

        /// <summary>
        /// Operator type conversion to <see cref="string" />.
        /// </summary>
        /// <param name="securityRole">Object to convert.</param>
        [CanBeNull]
        [ContractAnnotation("null => null; notnull => notnull")]
        [ThrowsNothing]
        public static implicit operator string?([CanBeNull] UASecurityRole? securityRole)
        {
            // The conversion yields the prefixed SecurityId, not ToString.
            return securityRole?.SecurityId;
        }

        /// <summary>
        /// Operator type conversion.
        /// </summary>
        /// <param name="securityRole">Security role to retrieve the value from.</param>
        /// <returns>Value held in the security role.</returns>
        [CanBeNull]
        [ContractAnnotation("null => null; notnull => notnull")]
        [ThrowsNothing]
        public static UANodeId? ToUANodeId([CanBeNull] UASecurityRole? securityRole)
        {
            return securityRole?.RoleId;
        }

        /// <summary>
        /// Operator type conversion to <see cref="UANodeId" />.
        /// </summary>
        /// <param name="securityRole">Object to convert.</param>
        [CanBeNull]
        [ContractAnnotation("null => null; notnull => notnull")]
        [ThrowsNothing]
        public static implicit operator UANodeId?([CanBeNull] UASecurityRole? securityRole)
        {
            return ToUANodeId(securityRole);
        }
    #endregion

    #region Public properties
        /// <summary>
        /// Role ID.
        /// </summary>
        /// <value>
        /// Value of the property.
        /// </value>
        [NotNull]
        [ThrowsNothing]
        public UANodeId RoleId { get; }
    #endregion

    #region Public methods
        /// <summary>
        /// Determines whether the specified <see cref="object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="object" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>True</c> if the specified <see cref="object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        [MustUseReturnValue]
        [ThrowsNothing]
        public override bool Equals(object? obj)
        {
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // The exact runtime type must match, so a derived role never equals a base role with
            // the same RoleId. This keeps equality symmetric, and the cast below cannot fail.
            if (obj.GetType() != GetType())
                return false;
            return Equals((UASecurityRole) obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        [MustUseReturnValue]
        [ThrowsNothing]
        public override int GetHashCode()
        {
            // Only RoleId is hashed, to match Equals, which ignores Name. Two roles with the same
            // ID and different names are equal and hash alike.
            return RoleId.GetHashCode();
        }

        /// <summary>
        /// Returns a <see cref="string" /> that represents this instance.
        /// </summary>
        [MustUseReturnValue]
        [ThrowsNothing]
        public override string ToString()
        {
            // This gives the node ID text without the "opcua:" prefix, unlike SecurityId and the
            // string conversion.
            return RoleId.ToString()!;
        }
    #endregion

    #region ISecurityRole implementation
        /// <summary>
        /// This is rebuilt on every read from RoleId.Format(null), so it always follows RoleId.
        /// </summary>
        [ThrowsNothing]
        public string SecurityId { get { return SecurityIdPrefix + RoleId.Format(null); } }

        [ThrowsNothing]
        public string Name { get; }
    #endregion

    #region Protected and internal methods
        [Throws(typeof(ArgumentNullException))]
        protected bool Equals([NotNull] UASecurityRole other)
        {
            Always.RequiresNotNull(other);

            return RoleId.Equals(other.RoleId);
        }
    #endregion

    #region Public constants
        /// <summary>
        /// FromSecurityRoleId strips exactly this prefix, so changing it changes every SecurityId
        /// and what FromSecurityRoleId accepts.
        /// </summary>
        public const string SecurityIdPrefix = "opcua:";
    #endregion
}

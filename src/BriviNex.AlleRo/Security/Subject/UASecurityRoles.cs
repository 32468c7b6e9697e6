using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;

namespace BriviNex.EasyOpc.UA.Security.Subject;

/// <summary>
/// Framework of methods to manipulate OPC security roles.
/// </summary>
/// <remarks>
/// <para>
/// The <b>OPC UA Client/Server</b> library needs to be installed on this computer
/// to use this class.
/// </para>
/// </remarks>
[ComVisible(false)]
[ExceptionContractAnnotation]
public static class UASecurityRoles
{
    #region Private fields
        /// <summary>
        /// This registry maps each RoleId to the role made for it by Create. Reads and writes from
        /// any thread lock on this collection.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ElementsNotNull]
        [NotNull]
        private static readonly SelectorDefinedKeyedCollection<UANodeId, UASecurityRole> SecurityRoleKeyedCollection =
            new(role => role.RoleId);
    #endregion

    #region Public properties
        /// <summary>
        /// Static field initializers run in textual order, so the registry above already exists
        /// when these Create calls run. Moving it below them would leave it null here and fail the
        /// type initializer.
        /// </summary>
        [NotNull]
        public static readonly UASecurityRole Anonymous = Create(UAObjectIds.WellKnownRole_Anonymous, "Anonymous");

        [NotNull]
        public static readonly UASecurityRole AuthenticatedUser = Create(UAObjectIds.WellKnownRole_AuthenticatedUser, "AuthenticatedUser");

        [NotNull]
        public static readonly UASecurityRole ConfigureAdmin = Create(UAObjectIds.WellKnownRole_ConfigureAdmin, "ConfigureAdmin");

        [NotNull]
        public static readonly UASecurityRole Engineer = Create(UAObjectIds.WellKnownRole_Engineer, "Engineer");

        [NotNull]
        public static readonly UASecurityRole Observer = Create(UAObjectIds.WellKnownRole_Observer, "Observer");

        [NotNull]
        public static readonly UASecurityRole Operator = Create(UAObjectIds.WellKnownRole_Operator, "Operator");

        [NotNull]
        public static readonly UASecurityRole SecurityAdmin = Create(UAObjectIds.WellKnownRole_SecurityAdmin, "SecurityAdmin");

        [NotNull]
        public static readonly UASecurityRole SecurityKeyServerAccess = Create(UAObjectIds.WellKnownRole_SecurityKeyServerAccess, "SecurityKeyServerAccess");

        [NotNull]
        public static readonly UASecurityRole SecurityKeyServerAdmin = Create(UAObjectIds.WellKnownRole_SecurityKeyServerAdmin, "SecurityKeyServerAdmin");

        [NotNull]
        public static readonly UASecurityRole SecurityKeyServerPush = Create(UAObjectIds.WellKnownRole_SecurityKeyServerPush, "SecurityKeyServerPush");

        [NotNull]
        public static readonly UASecurityRole Supervisor = Create(UAObjectIds.WellKnownRole_Supervisor, "Supervisor");

        [NotNull]
        public static readonly UASecurityRole TrustedApplication = Create(UAObjectIds.WellKnownRole_TrustedApplication, "TrustedApplication");
    #endregion

    #region Public methods
        /// <summary>
        /// Creates a new <see cref="UASecurityRole" /> object.
        /// </summary>
        /// <param name="roleId">Role ID to create.</param>
        /// <returns>
        /// the newly created object.
        /// </returns>
        [NotNull]
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        public static UASecurityRole Create([NotNull] UANodeId roleId)
        {
            // Arguments are evaluated left to right, so the null check runs before ExpandedText is
            // read. The name defaults to the node ID's ExpandedText.
            return Create(Always.PassThroughNonNull(roleId), roleId.ExpandedText!);
        }

        /// <summary>
        /// Creates a new <see cref="UASecurityRole" /> object.
        /// </summary>
        /// <param name="roleId">Role ID to create.</param>
        /// <param name="name">Name to create.</param>
        /// <returns>
        /// the newly created object.
        /// </returns>
        [NotNull]
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        public static UASecurityRole Create([NotNull] UANodeId roleId, [NotNull] string name)
        {
            Always.RequiresNotNull(roleId);
            Always.RequiresNotNull(name);

            // The role is built outside the lock so that only the registration is serialized.
            var securityRole = new UASecurityRole(roleId, name);
            // Every call registers a new instance, so Create is not a lookup. Use Find or Get to
            // reach the instance already held for an ID, including the well-known roles above.
            lock (SecurityRoleKeyedCollection)
                SecurityRoleKeyedCollection.AddNew(securityRole);
            return securityRole;
        }

        /// <summary>
        /// Gets a value indicating whether the role object designated by specified ID exists.
        /// </summary>
        /// <param name="roleId">Role ID to check the existence for.</param>
        [Throws(typeof(ArgumentNullException))]
        public static bool Exists([NotNull] UANodeId roleId)
        {
            Always.RequiresNotNull(roleId);

            // Reads also take the lock, because Create can be adding to the collection at the same
            // time.
            lock (SecurityRoleKeyedCollection)
                return SecurityRoleKeyedCollection.Contains(roleId);
        }

        /// <summary>
        /// Finds the <see cref="UASecurityRole" /> object representing specified ID.
        /// </summary>
        /// <param name="roleId">Role ID to retrieve.</param>
        /// <returns>
        /// The <see cref="UASecurityRole" /> object that represents specified ID, if found; <c>null</c> otherwise.
        /// </returns>
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        public static UASecurityRole? Find([NotNull] UANodeId roleId)
        {
            Always.RequiresNotNull(roleId);

            // Lookup is by RoleId only; the name given to Create is not part of the key. An
            // unknown ID gives null here, while Get throws.
            lock (SecurityRoleKeyedCollection)
                return SecurityRoleKeyedCollection.TryGetValue(roleId!, out var securityRole) ? securityRole : null;
        }

        /// <summary>
        /// Gets the <see cref="UASecurityRole" /> object representing specified ID.
        /// </summary>
        /// <param name="roleId">Role ID to retrieve.</param>
        /// <returns>
        /// The <see cref="UASecurityRole" /> object that represents specified ID.
        /// </returns>
        [NotNull]
        [Throws(typeof(KeyNotFoundException))]
        [Throws(typeof(ArgumentNullException))]
        public static UASecurityRole Get([NotNull] UANodeId roleId)
        {
            Always.RequiresNotNull(roleId);

            // A missing key makes the indexer throw KeyNotFoundException, as the method declares.
            lock (SecurityRoleKeyedCollection)
                return SecurityRoleKeyedCollection[roleId];
        }
    #endregion
}

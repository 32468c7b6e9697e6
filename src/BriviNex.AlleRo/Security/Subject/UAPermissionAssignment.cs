using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.ObjectModel;
using BriviNex.BaseLib.Collections.ObjectModel.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Security.Subject;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.Security.Subject;

/// <summary>
/// Represents permission assignment for several different security roles.
/// </summary>
[ComVisible(false)]
[DisplayName(@"OPC UA Permission Assignment")]
[ElementsNotNull]
[ExceptionContractAnnotation]
[ExceptionContractVerification]
public class UAPermissionAssignment : SelectorDefinedObservableKeyedCollection<UANodeId, UARolePermissions>
{
    /// <summary>
    /// Creates empty assignment.
    /// </summary>
    [ThrowsNothing]
    public UAPermissionAssignment()
        : base(permissions => permissions.RoleId)
    {
    }

    /// <summary>
    /// Creates a copy of <paramref name="permissionAssignment"/>.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    public UAPermissionAssignment([NotNull, ElementsNotNull] UAPermissionAssignment permissionAssignment)
        : base(Always.PassThroughAllNonNull(permissionAssignment))
    {
    }

    /// <summary>Establishes modification rights for authenticated users.</summary>
    /// <value>A <see cref="UAPermissionAssignment">UAPermissionAssignment</see> structure
    /// initialized for authenticated user operations.
    /// </value>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull, ElementsNotNull]
    [ThrowsNothing]
    public static UAPermissionAssignment AuthenticateUserToModify
    {
        // Each access builds a new instance, so callers may modify the result without affecting
        // later callers.
        get
        {
            UAPermissionAssignment result = new();

            // Anonymous gets only ViewRegular. The modifying rights go to the AuthenticatedUser
            // role alone.
            result.Add(new UARolePermissions(UASecurityRoles.Anonymous, UAPermissions.ViewRegular));
            result.Add(new UARolePermissions(UASecurityRoles.AuthenticatedUser,
                UAPermissions.Browse
                | UAPermissions.WriteAttribute
                | UAPermissions.WriteHistorizing
                | UAPermissions.Read
                | UAPermissions.Write
                | UAPermissions.ReadHistory
                | UAPermissions.ReceiveEvents
                | UAPermissions.Call
                ));

            return result;
        }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull, ElementsNotNull]
    [ThrowsNothing]
    public static UAPermissionAssignment EveryoneFullAccess
    {
        get
        {
            UAPermissionAssignment result = new();

            // All permissions are granted through the Anonymous role entry only.
            result.Add(new UARolePermissions(UASecurityRoles.Anonymous, UAPermissions.All));

            return result;
        }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull, ElementsNotNull]
    [ThrowsNothing]
    public static UAPermissionAssignment Empty
    {
        get
        {
            // A new empty instance per call, not a shared one.
            return new UAPermissionAssignment();
        }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull, ElementsNotNull]
    [ThrowsNothing]
    public static UAPermissionAssignment RoleBasis
    {
        get
        {
            UAPermissionAssignment result = new();

            // One entry per predefined base role, each taken from its UARolePermissions preset.
            result.Add(UARolePermissions.BaseAnonymous);
            result.Add(UARolePermissions.BaseAuthenticatedUser);
            result.Add(UARolePermissions.BaseTrustedApplication);
            result.Add(UARolePermissions.BaseObserver);
            result.Add(UARolePermissions.BaseOperator);
            result.Add(UARolePermissions.BaseEngineer);
            result.Add(UARolePermissions.BaseSupervisor);
            result.Add(UARolePermissions.BaseConfigureAdmin);
            result.Add(UARolePermissions.BaseSecurityAdmin);

            return result;
        }
    }

    /// <summary>Establishes basic rights for operations executed by trusted applications.</summary>
    /// <value>A <see cref="UAPermissionAssignment">UAPermissionAssignment</see> structure
    /// suitable for trusted application operations.
    /// </value>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull, ElementsNotNull]
    [ThrowsNothing]
    public static UAPermissionAssignment TrustApplicationToModify
    {
        get
        {
            UAPermissionAssignment result = new();

            // Same shape as AuthenticateUserToModify, with TrustedApplication in place of
            // AuthenticatedUser.
            result.Add(new UARolePermissions(UASecurityRoles.Anonymous, UAPermissions.ViewRegular));
            result.Add(new UARolePermissions(UASecurityRoles.TrustedApplication,
                UAPermissions.Browse
                | UAPermissions.WriteAttribute
                | UAPermissions.WriteHistorizing
                | UAPermissions.Read
                | UAPermissions.Write
                | UAPermissions.ReadHistory
                | UAPermissions.ReceiveEvents
                | UAPermissions.Call
                ));

            return result;
        }
    }

    [ThrowsNothing]
    public static bool operator ==([CanBeNull] UAPermissionAssignment left, [CanBeNull] UAPermissionAssignment right)
    {
        // The static Equals treats two nulls as equal and one null as unequal before calling the
        // override.
        return Equals(left, right);
    }

    [ThrowsNothing]
    public static bool operator !=([CanBeNull] UAPermissionAssignment left, [CanBeNull] UAPermissionAssignment right)
    {
        return !Equals(left, right);
    }

    /// <summary>Adds role permissions pair <paramref name="roleId"/> and <paramref name="permissions"/>.</summary>
    [Throws(typeof(ArgumentNullException))]
    public void Add([NotNull] UANodeId roleId, UAPermissions permissions)
    {
        Always.RequiresNotNull(roleId);
        Add(new UARolePermissions(roleId, permissions));
    }

    /// <summary>
    /// Indicates whether the current <see cref="UAPermissionAssignment">UAPermissionAssignment</see> object is equal
    /// to another <i>object</i>.
    /// </summary>
    /// <param name="obj">An object to compare with this
    /// <see cref="UAPermissionAssignment">UAPermissionAssignment</see> object.
    /// </param>
    /// <returns><b>True</b> if object <paramref name="obj">obj</paramref>
    /// is equal to this <see cref="UAPermissionAssignment">UAPermissionAssignment</see> object.
    /// </returns>
    [ThrowsNothing]
    public override bool Equals(object? obj)
    {
        if (obj is null)
            return false;
        // Types must match exactly, so a derived assignment never equals a base one with the same
        // entries.
        return ReferenceEquals(this, obj) || (obj.GetType() == GetType() && Equals((UAPermissionAssignment)obj));
    }

    /// <summary>Creates a dictionary of all permission assignments filtered by security principal.</summary>
    /// <param name="securityPrincipal">A security principal.</param>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    public UAPermissionAssignment FilteredBy([NotNull] ISecurityPrincipal securityPrincipal)
    {
        Always.RequiresNotNull(securityPrincipal);
        return FilteredBy(permissions =>
        {
            // Each entry's role id is resolved to a role object, and the principal is asked about
            // membership.
            ISecurityRole securityRole = UASecurityRoles.Get(permissions.RoleId);
            return securityPrincipal.IsInRole(securityRole);
        });
    }

    /// <summary>Creates a dictionary of all permission assignments filtered by predicate.</summary>
    /// <param name="predicate">A role predicate.</param>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    public UAPermissionAssignment FilteredBy([NotNull] Predicate<UARolePermissions> predicate)
    {
        Always.RequiresNotNull(predicate);
        UAPermissionAssignment result = new();

        foreach (UARolePermissions item in this)
        {
            if (predicate.Invoke(item))
                result.Add(item);
        }

        return result;
    }

    /// <summary>
    /// Tries to get permissions for role <i>roleId</i>.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    public UAPermissions FindPermissions([NotNull] UANodeId roleId)
    {
        // A role with no entry yields None, the same as an entry holding no permissions.
        return TryGetValue(Always.PassThroughNonNull(roleId), out UARolePermissions? rolePermissions) ? rolePermissions.Permissions : UAPermissions.None;
    }

    /// <summary>Gets permissions for given security principal.</summary>
    /// <param name="securityPrincipal">A security principal.</param>
    [Throws(typeof(ArgumentNullException))]
    public UAPermissions GetPermissions([NotNull] ISecurityPrincipal securityPrincipal)
    {
        Always.RequiresNotNull(securityPrincipal);
        return GetPermissions(permissions =>
        {
            ISecurityRole securityRole = UASecurityRoles.Get(permissions.RoleId);
            return securityPrincipal.IsInRole(securityRole);
        });
    }

    /// <summary>Gets permissions matching given predicate.</summary>
    /// <param name="predicate">A role predicate.</param>
    [Throws(typeof(ArgumentNullException))]
    public UAPermissions GetPermissions([NotNull] Predicate<UARolePermissions> predicate)
    {
        Always.RequiresNotNull(predicate);
        // ORs the permissions of every matching role, and no match yields None. For example, Read
        // from one role and Write from another give Read | Write.
        return this.Where(rolePermissions => predicate.Invoke(rolePermissions)).Aggregate(UAPermissions.None,
            (permissions, rolePermissions) => permissions | rolePermissions.Permissions);
    }

    /// <summary>
    /// Serves as a hash function for this type.
    /// </summary>
    [ThrowsNothing]
    public override int GetHashCode()
    {
        // Matches the Equals override by deferring to the base collection.
        return base.GetHashCode();
    }

    /// <summary>Gets role collection containing permissions filtered by <paramref name="permissions"/>.</summary>
    /// <param name="permissions">A permissions.</param>
    [NotNull, ElementsNotNull]
    [ThrowsNothing]
    public IEnumerable<UANodeId> GetPermissionRoleIds(UAPermissions permissions)
    {
        // A role qualifies only if it holds every requested flag. Passing None matches every role,
        // since x & 0 == 0.
        return this.Where(rolePermissions => (rolePermissions.Permissions & permissions) == permissions).Select(
            rolePermissions => rolePermissions.RoleId);
    }

    /// <summary>Modifies the current assignment so that it contains only permissions
    /// that are present in itself and in the given <paramref name="other">other</paramref> assignment.</summary>
    /// <param name="other">An <see cref="UAPermissionAssignment">UAPermissionAssignment</see> object to compare to the
    /// current assignment.</param>
    /// <param name="removeEmptyPermissions">
    /// <b>True</b> if roles with empty permissions should be removed from the assignment; otherwise, <b>false</b>.
    /// </param>
    [Throws(typeof(ArgumentNullException))]
    public void IntersectWith([NotNull] UAPermissionAssignment other, bool removeEmptyPermissions = true)
    {
        Always.RequiresAllNotNull(other);
        // Ids of roles absent from other are gathered before any change. These roles lose all
        // their permissions below.
        List<UANodeId> emptyList = (from rolePermissions in this
                                   where !other.Contains(rolePermissions.RoleId)
                                   select rolePermissions.RoleId).ToList();

        foreach (UANodeId roleId in emptyList)
        {
            if (TryGetValue(roleId, out UARolePermissions? absent))
                absent.Permissions = UAPermissions.None;
        }

        foreach (UARolePermissions rolePermissions in other)
        {
            if (TryGetValue(rolePermissions.RoleId, out UARolePermissions? temp))
            {
                // Keeps only flags granted by both assignments for this role.
                temp.Permissions &= rolePermissions.Permissions;
            }
        }

        // When false, roles left with no permissions stay in the assignment.
        if (removeEmptyPermissions)
            RemoveEmptyPermissions();
    }

    [ThrowsNothing]
    public void RemoveEmptyPermissions()
    {
        // Ids are listed first so the collection is not modified while it is being enumerated.
        List<UANodeId> emptyList = (from rolePermissions in this
                                    where rolePermissions.Permissions == UAPermissions.None
                                    select rolePermissions.RoleId).ToList();

        this.RemoveRange(emptyList);
    }

    /// <summary>Returns the String that represents the current
    /// <see cref="UAPermissionAssignment">UAPermissionAssignment</see> object.
    /// </summary>
    public override string ToString()
    {
        return $"Count = {Count}";
    }

    /// <summary>Modifies the current assignment so that it contains all permissions that are present in the current
    /// assignment, in the given <paramref name="other">other</paramref> assignment, or both.</summary>
    /// <param name="other">An <see cref="UAPermissionAssignment">UAPermissionAssignment</see> object to compare to
    /// the current assignment.</param>
    [Throws(typeof(ArgumentNullException))]
    public void UnionWith([NotNull] UAPermissionAssignment other)
    {
        Always.RequiresAllNotNull(other);

        foreach (UARolePermissions rolePermissions in other)
        {
            // Existing roles gain other's flags. Roles not yet present are added from other's
            // entry.
            if (TryGetValue(rolePermissions.RoleId, out UARolePermissions? temp))
            {
                temp.Permissions |= rolePermissions.Permissions;
            }
            else
            {
                Add(new UARolePermissions(rolePermissions));
            }
        }
    }

    /// <summary>Returns a clone of this object.</summary>
    [ThrowsNothing]
    public override object Clone()
    {
        // The result is always exactly UAPermissionAssignment, so a clone of a derived instance
        // does not equal its source.
        return DeepClone();
    }

    /// <summary>
    /// Indicates whether the current <see cref="UAPermissionAssignment">UAPermissionAssignment</see> object is equal
    /// to another <see cref="UAPermissionAssignment">UAPermissionAssignment</see> object.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    protected bool Equals([ItemNotNull, NotNull] UAPermissionAssignment other)
    {
        // Entry comparison is left to the base collection's equality.
        return base.Equals(Always.PassThroughAllNonNull(other));
    }

    /// <summary>Deep clone implementation.</summary>
    [ItemNotNull, NotNull]
    [ThrowsNothing]
    private UAPermissionAssignment DeepClone()
    {
        return new UAPermissionAssignment(this);
    }
}

/*
 * Extends the SDK's role-based identity so that roles from the library's own security model can be
 * granted and revoked after creation. Each ISecurityRole is converted to an SDK Role and
 * remembered in a dictionary keyed by the source role. The Role is then added to the role list and
 * to GrantedRoleIds. Removal looks the Role up in that dictionary, so the same instance leaves
 * every place it was added.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Opc.Ua;
using Opc.Ua.Server;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Security.Subject;
using BriviNex.EasyOpc.UA.Security.Subject;

namespace BriviNex.EasyOpc.UA.Toolkit.Sdk
{

internal class ToolkitRoleBasedIdentity : RoleBasedIdentity
{
    [NotNull]
    private readonly UAConverter _converter;

    [ElementsNotNull, NotNull]
    private readonly List<Role> _roleList;

    [ElementsNotNull, NotNull]
    private readonly Dictionary<ISecurityRole, Role> _roleDictionary = new Dictionary<ISecurityRole, Role>();

    #region Constructor

    public ToolkitRoleBasedIdentity([NotNull] UserIdentity userIdentity, [ElementsNotNull, NotNull] List<Role> roleList,
        [NotNull] UAConverter converter)
        : base(Check.PassThroughNonNull(userIdentity, nameof(userIdentity)), Check.PassThroughAllNonNull(roleList, nameof(roleList)))
    {
        _converter = converter;
        _roleList = roleList;
    } // ToolkitRoleBasedIdentity

    #endregion

    /// <summary>
    /// Assigned from outside and rendered by ToString. ToolkitSecurityPrincipal calls
    /// AddSecurityRole and RemoveSecurityRole on this identity from its role-change hooks.
    /// </summary>
    [CanBeNull]
    public ToolkitSecurityPrincipal ToolkitSecurityPrincipal
    {
        get;
        set;
    }

    [MustUseReturnValue]
    public override string ToString()
    {
        return $"{ToolkitSecurityPrincipal}";
    } // ToString

    internal void AddSecurityRole([NotNull] ISecurityRole securityRole)
    {
        var role = SafeSecurityRoleToRole(securityRole);
        // Roles that cannot be converted are skipped silently. They never enter GrantedRoleIds,
        // and a later removal of such a role finds no dictionary entry and returns.
        if (role == null)
            return;
        _roleDictionary.AddNew(securityRole, role);
        _roleList.Add(role);
        GrantedRoleIds.Add(role.RoleId);
    } // AddSecurityRole

    internal void RemoveSecurityRole([NotNull] ISecurityRole securityRole)
    {
        if (!_roleDictionary.TryGetValue(securityRole, out var role))
            return;
        _roleDictionary.RemoveExisting(securityRole);
        _roleList.Remove(role);
        GrantedRoleIds.Remove(role.RoleId);
    } // RemoveSecurityRole

    // ReSharper disable once SuggestBaseTypeForParameter
    [CanBeNull]
    private Role SafeSecurityRoleToRole([NotNull] ISecurityRole securityRole)
    {
        if (!(securityRole is UASecurityRole uaSecurityRole))
            return null;
        // Only UASecurityRole instances can be converted. Any non-null result from ResolveNodeId
        // is treated as a failure to resolve, and the role is dropped.
        if (_converter.ResolveNodeId(uaSecurityRole.RoleId, out var nodeId) != null)
            return null;
        return new Role(nodeId, securityRole.Name);
    } // SafeSecurityRoleToRole

} // ToolkitRoleBasedIdentity

} // namespace BriviNex.EasyOpc.UA.Toolkit.Sdk

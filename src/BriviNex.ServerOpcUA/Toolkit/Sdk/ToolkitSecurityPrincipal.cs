/*
 * Keeps a ToolkitRoleBasedIdentity in step with an in-memory security principal. Every role added
 * to or removed from RoleSet is first handled by the base class and then forwarded to the
 * identity. As a result, the SDK-side granted roles follow the principal's role set.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Security.Subject;
using BriviNex.BaseLib.Security.Subject.Internal;

namespace BriviNex.EasyOpc.UA.Toolkit.Sdk
{

internal class ToolkitSecurityPrincipal : MemorySecurityPrincipal
{
    [NotNull]
    private readonly ToolkitRoleBasedIdentity _toolkitRoleBasedIdentity;

    #region Constructor

    public ToolkitSecurityPrincipal([CanBeNull] IIdentityContext identityContext, [ElementsNotNull, NotNull] IEnumerable<ISecurityRole> securityRoles
        , [NotNull] ToolkitRoleBasedIdentity toolkitRoleBasedIdentity)
        : base(identityContext)
    {
        // Assigned before the initial roles are added, because the add hook below dereferences
        // this field.
        _toolkitRoleBasedIdentity = toolkitRoleBasedIdentity;
        // It might not be the most efficient to do this one by one, but we need to observe the changes.
        RoleSet.AddRange(securityRoles);
    } // ToolkitSecurityPrincipal

    #endregion

    protected override void OnSecurityRoleAdded(ISecurityRole securityRole)
    {
        base.OnSecurityRoleAdded(securityRole);
        // The identity ignores roles it cannot convert, so the principal may hold roles that the
        // SDK identity does not grant.
        _toolkitRoleBasedIdentity.AddSecurityRole(securityRole);
    } // OnSecurityRoleAdded

    protected override void OnSecurityRoleRemoved(ISecurityRole securityRole)
    {
        base.OnSecurityRoleRemoved(securityRole);
        _toolkitRoleBasedIdentity.RemoveSecurityRole(securityRole);
    } // OnSecurityRoleRemoved

} // ToolkitSecurityPrincipal

} // namespace BriviNex.EasyOpc.UA.Toolkit.Sdk

/*
 * Presents several security key source providers as one by asking each in turn, in the order of
 * Interfaces, and returning the first answer that is not null.
 */
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.OperationModel.Generic;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Security.KeyManagement.Internal
{
    /// <summary>
    /// Provides a composition of security key source providers.
    /// </summary>
    [PublicAPI, ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class SecurityKeySourceProviderCompositor : InterfaceCompositorBase<ISecurityKeySourceProvider>, ISecurityKeySourceProvider
    {
        /// <inheritdoc cref="ISecurityKeySourceProvider.CreateSecurityKeySource"/>
        public ValueResult<ISecurityKeySource> CreateSecurityKeySource(ResourceDescriptor resourceDescriptor, string securityGroupId)
        {
            Always.RequiresNotNull(resourceDescriptor, nameof(resourceDescriptor));
            Always.RequiresNotNull(securityGroupId, nameof(securityGroupId));

            foreach (ISecurityKeySourceProvider securityKeySourceProvider in Interfaces)
            {
                ValueResult<ISecurityKeySource> result = securityKeySourceProvider.CreateSecurityKeySource(resourceDescriptor, securityGroupId);
                // Any non-null result ends the search, a failure included, so a provider that
                // claims a descriptor and fails keeps later providers from being asked.
                if (result is not null)
                    return result;
            }

            // Null means no provider claimed the descriptor.
            return null;
        }
    }
}

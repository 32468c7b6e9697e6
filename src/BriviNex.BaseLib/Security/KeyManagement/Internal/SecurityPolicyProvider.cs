using BriviNex.BaseLib.Collections.ObjectModel.Extensions;

namespace BriviNex.BaseLib.Security.KeyManagement.Internal;

/// <summary>
/// A standard implementation of the <see cref="ISecurityPolicyProvider"/> interface.
/// </summary>
[ComVisible(false)]
[Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class SecurityPolicyProvider :
    Collections.Generic.INonNullEnumerable<ISecurityPolicy>,
    ISecurityPolicyProvider
{
    /// <summary>
    /// Registers a new security policy with this security policy provider.
    /// </summary>
    /// <param name="securityPolicy">
    /// The security policy being added.
    /// </param>
    public void Add([NotNull] ISecurityPolicy securityPolicy)
    {
        Always.RequiresNotNull(securityPolicy);
        // The collection itself serves as the lock so that adds, lookups and enumeration never run
        // against it at the same time.
        lock (_securityPolicyKeyedCollection)
        {
            // Policies are keyed by UriString; adding a second policy with the same URI goes
            // through AddNew and its rule for duplicates.
            _securityPolicyKeyedCollection.AddNew(securityPolicy);
        }
    }

    /// <summary>
    /// Returns an enumerator that iterates through a collection.
    /// </summary>
    /// <returns>
    /// An <see cref="IEnumerator{T}"/> object that can be used to iterate through the collection.
    /// </returns>
    public IEnumerator<ISecurityPolicy> GetEnumerator()
    {
        lock (_securityPolicyKeyedCollection)
        {
            // The lock covers only obtaining the enumerator, not the iteration that follows.
            return _securityPolicyKeyedCollection.GetEnumerator();
        }
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        lock (_securityPolicyKeyedCollection)
        {
            return _securityPolicyKeyedCollection.GetEnumerator();
        }
    }

    /// <summary>
    /// Finds the security policy of the specified URI string.
    /// </summary>
    /// <param name="securityPolicyUriString">
    /// URI string of the security policy.
    /// </param>
    /// <returns>
    /// The <see cref="ISecurityPolicy"/> instance of the specified string.
    /// </returns>
    public ISecurityPolicy FindSecurityPolicy(string securityPolicyUriString)
    {
        // The URI must not be null, but an empty string is allowed as a lookup key.
        Always.RequiresNotNull(securityPolicyUriString);
        lock (_securityPolicyKeyedCollection)
        {
            // The key is compared as stored, with no change to case or format of the URI.
            return _securityPolicyKeyedCollection.Find(securityPolicyUriString);
        }
    }

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [ItemNotNull]
    [NotNull]
    private readonly Collections.ObjectModel.Internal.SelectorDefinedKeyedCollection<string, ISecurityPolicy> _securityPolicyKeyedCollection = new(policy => policy.UriString);
}

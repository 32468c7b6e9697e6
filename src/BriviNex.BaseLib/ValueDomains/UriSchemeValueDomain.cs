using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.BaseLib.ValueDomains
{
    /// <summary>
    /// Represents the set of URI schemes.
    /// </summary>
    [System.CLSCompliant(true)]
    [System.Runtime.InteropServices.ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class UriSchemeValueDomain : ValueDomain<string>
    {
        /// <summary>
        /// Determines whether the specified URI scheme is a permissible value of the value domain.
        /// </summary>
        /// <param name="value">The value to check.</param>
        /// <returns>
        /// <b>true</b> if <i>value</i> is a permissible value within the value domain;
        /// <b>false</b> otherwise.
        /// </returns>
        public override bool IsPermissibleValue(string value)
        {
            // Contract
            Always.RequiresNotNull(value, nameof(value));

            // Return
            return UriUtilities.IsValidScheme(value);
        }
    }
}

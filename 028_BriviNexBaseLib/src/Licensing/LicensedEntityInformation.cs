#region Using directives

using System;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

using BriviNex.BaseLib.Testing;

#endregion


namespace BriviNex.BaseLib.Licensing
{
    [CLSCompliant(false)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class LicensedEntityInformation
    {
        // Crucial
        public long ReleaseDate { get; set; }
        // Crucial
        public long VersionNumber { get; set; }

        #if CONTRACTS_FULL
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant((DateTimeUtilities.MinFileTime <= ReleaseDate) &&
                (ReleaseDate <= DateTimeUtilities.MaxFileTime));
        }
        #endif
    }
}

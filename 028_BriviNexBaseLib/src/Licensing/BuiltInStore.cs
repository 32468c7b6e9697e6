using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Licensing
{
    /// <summary>
    /// This store is intended to store licenses only in the memory.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class BuiltInStore : LicenseStore
    {
        /// <summary>
        /// Licenses are kept only in memory and are lost when the process ends; keys use the
        /// default ordinal, case-sensitive comparison.
        /// </summary>
        [NotNull]
        private readonly Dictionary<string, ILicense> _licenseDictionary = new Dictionary<string, ILicense>();

        /// <summary>
        /// Gets a flag that indicates whether this store is secure. True means that the store is physically stored on the local machine only.
        /// </summary>
        public override bool Secure
        {
            [DebuggerStepThrough]
            get
            {
                // Always reports secure, because nothing is kept outside the process.
                return true;
            }
        }
        /// <summary>
        /// Creates new instance of License
        /// </summary>
        [NotNull]
        public override ILicense CreateLicense()
        {
            ContractUtils.EnsuresNotNullResult<ILicense>();

            // Each call returns a new, unstored License.
            return new License();
        }
    }
}

using System;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Composition
{
    /// <summary>
    /// A composition component which combines multiple <see cref="ILicensed"/> implementations into one and channels
    /// the calls to components that implement that interface.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
    [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class LicensedCompositor : InterfaceCompositorBase<ILicensed>, ILicensed
    {
        /// <summary>
        /// Information about licensing for the service.
        /// </summary>
        public StringObjectDictionary LicenseInfo
        {
            get
            {
                // A new dictionary is built on every get, so changes to it do not affect the
                // services.
                StringObjectDictionary licenseInfo = new StringObjectDictionary();
                foreach (ILicensed license in Interfaces)
                {
                    // Services are merged in order, and a later service overwrites an earlier
                    // one's value for the same key. With no services the result is empty.
                    foreach (KeyValuePair<string, object> pair in license.LicenseInfo)
                        licenseInfo[pair.Key] = pair.Value;
                }
                return licenseInfo;
            }
        }
    }
}

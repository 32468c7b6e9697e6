/*
 * Merges the license information of every held provider into one dictionary, while adding,
 * removing and locking come from the inherited compositor base; providers are read in the order
 * they were added.
 */
using System;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using System.ComponentModel;
using BriviNex.BaseLib.Testing;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Composition;

/// <summary>
/// A compositor of license information providers.
/// </summary>
[ComVisible(false)]
[CLSCompliant(true)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class LicenseInfoProviderCompositor : InterfaceCompositorBase<ILicenseInfoProvider>, ILicenseInfoProvider
{
    #region ILicenseInfoProvider Members

    /// <summary>
    /// Gets debugging license information dictionary.
    /// </summary>
    [Editor(@"BriviNex.BaseLib.Forms.Design.ReadOnlyDictionaryPropertyGridFormEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", @"System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [ElementsCanBeNull]
    public StringObjectDictionary LicenseInfo
    {
        get
        {
            // A new dictionary is built on each read, so changing the result does not change any
            // provider.
            var result = new StringObjectDictionary();

            // With no providers the result is empty; if providers A then B both set "Key" to 1 and
            // 2, the indexer assignment leaves 2.
            foreach (var item in Interfaces)
                item.LicenseInfo.ForAll(pair => result[pair.Key] = pair.Value);

            return result;
        }
    }

    #endregion
}

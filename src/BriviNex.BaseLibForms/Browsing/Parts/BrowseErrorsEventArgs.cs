using System.Collections.Generic;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
#pragma warning disable 1591

    /// <summary>
    /// Event data for reporting browse errors; the parameterless constructor leaves
    /// ErrorsCollection null, so handlers must check for null before enumerating.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]

    // ReSharper disable once InconsistentNaming
    // ReSharper disable once StyleCop.SA1639
    [TypeConverter(typeof(ExpandableObjectConverter))]
    internal class BrowseErrorsEventArgs : System.EventArgs
    {
        public BrowseErrorsEventArgs([NotNull] IEnumerable<BrowseErrorMessage> errorCollection)
        {
            // The collection is stored as given, not copied, so later changes by the caller show
            // through.
            ErrorsCollection = errorCollection;
        }

        /*lint -e{1526} "Symbol ... has not been defined" // Work around Visual Lint bug */
        public BrowseErrorsEventArgs()
        {
        }

        [CanBeNull]
        public IEnumerable<BrowseErrorMessage> ErrorsCollection
        {
            get;
        }
    }

#pragma warning restore 1591
}

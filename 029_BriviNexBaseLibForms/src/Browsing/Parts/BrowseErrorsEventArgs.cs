using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    #region Type-specific definitions

    /// <summary>
    /// Event data carrying a set of browse errors. The expandable converter lets a property grid
    /// show the collection as a nested object.
    /// </summary>
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.VSI", "CX5213:ExpandableObjectConverterImpliesDesignable")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    internal class BrowseErrorsEventArgs : EventArgs
    {
        #region Construction and Destruction

        /// <summary>
        /// Initializes a new instance of the <see cref="BrowseErrorsEventArgs"/> class.
        /// </summary>
        /// <param name="errorCollection">Collection of errors.</param>
        public BrowseErrorsEventArgs([JetBrains.Annotations.NotNull] IEnumerable<BrowseErrorMessage> errorCollection)
        {
            // Contract
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(errorCollection, nameof(errorCollection));
            ErrorsCollection = errorCollection;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BrowseErrorsEventArgs"/> class.
        /// </summary>
        public BrowseErrorsEventArgs()
        {
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The collection of errors.
        /// </summary>
        /// <value>
        /// The collection of errors detected.
        /// </value>
        [JetBrains.Annotations.CanBeNull]
        public IEnumerable<BrowseErrorMessage> ErrorsCollection { get; private set;}
        #endregion
    }

    #endregion
}

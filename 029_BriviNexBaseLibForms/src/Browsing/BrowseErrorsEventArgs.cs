using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <exclude />
    // ReSharper disable once ExceptionNotDocumented
    [ComVisible(false)]
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5213:ExpandableObjectConverterImpliesDesignable")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    public class BrowseErrorsEventArgs : System.EventArgs
    {
        #region Construction

        /// <summary>
        /// Constructs an instance of the <see cref="BrowseErrorsEventArgs"/> class.
        /// </summary>
        /// <param name="errorCollection">
        /// A collection of error messages to return from the event.
        /// </param>
        public BrowseErrorsEventArgs([NotNull] IEnumerable<BrowseErrorMessage> errorCollection)
        {
            ContractUtils.RequiresNotNull(errorCollection, nameof(errorCollection));
            // The sequence is stored as given, not copied.
            ErrorsCollection = errorCollection;
        }

        /// <summary>
        /// Constructs an instance of the <see cref="BrowseErrorsEventArgs"/> class.
        /// </summary>
        public BrowseErrorsEventArgs()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the collection of error messages associated with this event argument.
        /// </summary>
        /// <value>
        /// A <see cref="IEnumerable{BrowseErrorMessage}">collection of error messages</see>.
        /// </value>
        [CanBeNull]
        public IEnumerable<BrowseErrorMessage> ErrorsCollection { get; private set; }

        #endregion
    }
}

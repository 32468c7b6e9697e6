using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Event argument for browse errors event.
    /// </summary>
    [ComVisible(false)]
    [SuppressMessage("BriviNex.VSI", "CX5213:ExpandableObjectConverterImpliesDesignable")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Tester(ReflectionTesterRepository.DefaultCtorTesterText)]
    public class BrowseErrorsEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BrowseErrorsEventArgs()"/> class.
        /// </summary>
        /// <param name="errorCollection">Collection of the browse errors.</param>
        public BrowseErrorsEventArgs(
            [NotNull] IEnumerable<BrowseErrorMessage> errorCollection)
        {
            if (errorCollection == null) throw new ArgumentNullException("errorCollection");
            Contract.EndContractBlock();

            // The sequence is stored without copying, so it reflects later changes to the source
            // collection.
            ErrorsCollection = errorCollection;
        }

        /// <summary>
        /// Browse errors collection.
        /// </summary>
        /// <value>A <see cref="IEnumerable{T}"/>, where <c>T</c> is <see cref="BrowseErrorMessage"/>.</value>
        [CanBeNull]
        public IEnumerable<BrowseErrorMessage> ErrorsCollection { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="BrowseErrorsEventArgs()"/> class.
        /// </summary>
        public BrowseErrorsEventArgs()
        {
        }
    }
}

/*
 * Abstract base for IContent implementations that wrap one data value of type TData: the
 * constructor checks that the value is not null and stores it in a readonly field, and Data hands
 * back that same value on every call. Subclasses must supply MediaTypes and GetMedia themselves;
 * this base adds no behaviour to either.
 */
namespace BriviNex.BaseLib.Media
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Runtime.InteropServices;

    using JetBrains.Annotations;

    using Diagnostics.Contracts;

    #endregion

    /// <summary>
    /// Content of an object.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    public abstract class ContentObject<TData> : IContent
    {
        #region Private Fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly TData _data;

        #endregion

        /// <inheritdoc cref="IContent" />
        public abstract ISet<string> MediaTypes { get; }

        /// <inheritdoc cref="IContent" />
        public abstract object GetMedia(string mediaType, object rendering);

        #region Constructor(s)

        /// <summary>
        /// Initializes a new instance of the <see cref="ContentObject&lt;TData&gt;"/> class.
        /// </summary>
        protected ContentObject([NotNull] TData data)
        {
            // Checked before the store, so no instance is ever built around a null value, which is
            // what lets the Data getter promise a non-null result.
            ContractUtils.RequiresNotNull(data, "data");

            _data = data;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets a <i>Data</i> object.
        /// </summary>
        /// <value>
        /// A <i>Data</i> object.
        /// </value>
        [NotNull]
        public TData Data
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<TData>();

                return _data;
            }
        }

        #endregion

        #region Contracts

        /// <summary>
        /// Code Contracts invariant method, called by runtime contract checking rather than by user
        /// code, hence UsedImplicitly. It holds because _data is readonly and the constructor has
        /// already rejected null.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_data != null);
        }

        #endregion
    }
}

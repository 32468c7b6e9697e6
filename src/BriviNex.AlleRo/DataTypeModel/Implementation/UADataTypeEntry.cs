using System;
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.DataTypeModel;

namespace BriviNex.EasyOpc.UA.DataTypeModel.Implementation
{
    /// <summary>
    /// An entry in data type description cache.
    /// </summary>
    /// <remarks>
    /// The <typeparamref name="TDataTypeDictionaryEntry">type parameter</typeparamref> is the type of data type
    /// dictionary.
    /// </remarks>
    internal class UADataTypeEntry<TDataTypeDictionaryEntry>
    {
        /// <summary>
        /// The data type, never <c>null</c>.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly DataType _dataType;

        /// <summary>
        /// The data type dictionary entry that provides a description of this data type, never <c>null</c>.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly TDataTypeDictionaryEntry _dataTypeDictionaryEntry;

        /// <summary>
        /// Creates an instance of this class.
        /// </summary>
        /// <param name="dataTypeDictionaryEntry">The data dictionary, never <c>null</c>.</param>
        /// <param name="dataType">The data type, never <c>null</c>.</param>
        public UADataTypeEntry([NotNull] TDataTypeDictionaryEntry dataTypeDictionaryEntry, [NotNull] DataType dataType)
        {
            // Neither argument is checked here; the sealed subclasses run both through
            // Check.PassThroughNonNull before calling this constructor.
            _dataType = dataType;
            // The dictionary entry is kept so that a data type can be traced back to the schema
            // that describes it, for example to resolve names in the same namespace.
            _dataTypeDictionaryEntry = dataTypeDictionaryEntry;
        }

        /// <summary>Returns the data type.</summary>
        /// <value>The data type, never <c>null</c>.</value>
        [NotNull]
        public DataType DataType
        {
            // Fixed at construction; entries are immutable and can be shared between lookups.
            get { return _dataType; }
        }

        /// <summary>Returns the data type dictionary entry.</summary>
        /// <value>The dictionary entry corresponding to this data type description, never <c>null</c>.</value>
        [NotNull]
        public TDataTypeDictionaryEntry DataTypeDictionaryEntry
        {
            // For binary entries this is the OPC Binary dictionary and for XML entries the XML
            // Schema dictionary, as chosen by the type parameter.
            get { return _dataTypeDictionaryEntry; }
        }

        #region Object invariant

        /// <summary>
        /// Defines the object invariant.
        /// </summary>
        [UsedImplicitlyAttribute]
        private void ObjectInvariant()
        {
        }

        #endregion
    }
}

using System;
using System.Diagnostics;
using JetBrains.Annotations;
using Opc.Ua.Schema.Binary;
using BriviNex.BaseLib.DataTypeModel;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.DataTypeModel.Implementation
{
    /// <summary>
    /// A binary data type paired with its dictionary, its type description and the byte order used
    /// for encoding.
    /// </summary>
    internal sealed class UAOpcBinaryDataTypeEntry : UADataTypeEntry<UAOpcBinaryDataTypeDictionaryEntry>
    {
        /// <summary>
        /// Lazy-computed value of the <see cref="LengthInBits"/> property.
        /// </summary>
        [NotNull]
        private readonly Lazy<long> _lazyLengthInBits;

        /// <summary>Stores the value of the <see cref="TypeDescription">TypeDescription property</see>.</summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly TypeDescription _typeDescription;

        /// <summary>
        /// Byte order is passed in rather than read from the dictionary, so the caller decides,
        /// typically from the dictionary's ByteOrder property.
        /// </summary>
        public UAOpcBinaryDataTypeEntry([NotNull] UAOpcBinaryDataTypeDictionaryEntry dataTypeDictionaryEntry, [NotNull] TypeDescription typeDescription, ByteOrder byteOrder, [NotNull] DataType dataType)
            : base(Check.PassThroughNonNull(dataTypeDictionaryEntry, "dataTypeDictionaryEntry"), Check.PassThroughNonNull(dataType, "dataType"))
        {
            ByteOrder = byteOrder;
            _typeDescription = typeDescription;
            // The length is computed on first access only, and Lazy makes that computation
            // thread-safe by default.
            _lazyLengthInBits = new Lazy<long>(ComputeLengthInBits);
        }

        public ByteOrder ByteOrder { get; }

        /// <summary>
        /// Currently always -1, as returned by ComputeLengthInBits.
        /// </summary>
        public long LengthInBits
        {
            get { return _lazyLengthInBits.Value; }
        }

        [NotNull]
        public TypeDescription TypeDescription
        {
            get { return _typeDescription; }
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        [MustUseReturnValue]
        public override string ToString()
        {
            // Null type names are shown as the empty string.
            return TypeDescription.Name ?? "";
        }

        private long ComputeLengthInBits()
        {
            return -1L;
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

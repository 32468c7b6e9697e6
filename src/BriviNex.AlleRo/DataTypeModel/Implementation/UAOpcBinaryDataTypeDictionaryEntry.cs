using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using JetBrains.Annotations;
using Opc.Ua.Schema.Binary;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.InformationModel;

namespace BriviNex.EasyOpc.UA.DataTypeModel.Implementation
{
    /// <summary>
    /// Wraps a parsed OPC Binary TypeDictionary and gives null-free access to its optional parts.
    /// </summary>
    internal sealed class UAOpcBinaryDataTypeDictionaryEntry : UADataTypeDictionaryEntry
    {
        /// <summary>Stores the value of the <see cref="TypeDictionary">TypeDictionary property</see>.</summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly TypeDictionary _typeDictionary;

        /// <summary>
        /// Only the descriptor is null-checked; the type dictionary is stored unchecked, and the
        /// properties below would throw on a null one.
        /// </summary>
        public UAOpcBinaryDataTypeDictionaryEntry([NotNull] UAModelNodeDescriptor descriptor,
            [NotNull] TypeDictionary typeDictionary)
            : base(Check.PassThroughNonNull(descriptor, "descriptor"))
        {
            _typeDictionary = typeDictionary;
        }

        public ByteOrder ByteOrder
        {
            // The default byte order applies only when the dictionary marks it as specified;
            // otherwise little-endian is assumed, even if DefaultByteOrder holds some other value.
            get { return TypeDictionary.DefaultByteOrderSpecified ? TypeDictionary.DefaultByteOrder : ByteOrder.LittleEndian; }
        }

        [NotNull]
        public IEnumerable<ImportDirective> ImportDirectives
        {
            // A dictionary with no Import elements yields an empty sequence rather than null, so
            // callers can enumerate without checks.
            get { return _typeDictionary.Import ?? Enumerable.Empty<ImportDirective>(); }
        }

        /// <summary>
        /// Gets the namespace of this type dictionary.
        /// </summary>
        /// <value>
        /// The namespace of this type dictionary.
        /// </value>
        [NotNull]
        public string Namespace
        {
            // A missing target namespace becomes the empty string, so ToString and namespace
            // comparisons never see null.
            [Pure]
            get { return TypeDictionary.TargetNamespace ?? ""; }
        }

        /// <summary>
        /// Returns the enumeration of type descriptions.
        /// </summary>
        /// <value>The enumeration of type descriptions.</value>
        [NotNull]
        public IEnumerable<TypeDescription> TypeDescriptions
        {
            // As with imports, a null Items array is treated as an empty dictionary.
            get { return _typeDictionary.Items ?? Enumerable.Empty<TypeDescription>(); }
        }

        /// <summary>
        /// Gets the <see cref="TypeDictionary">type dictionary</see>.
        /// </summary>
        /// <value>The type dictionary.</value>
        [NotNull]
        public TypeDictionary TypeDictionary
        {
            get { return _typeDictionary; }
        }

        /// <summary>
        /// Finds the <see cref="TypeDescription">type description</see> with the specified name, or returns <c>null</c>.
        /// </summary>
        /// <param name="name">The name to find.</param>
        /// <returns>The type description if such exists, or <c>null</c>.</returns>
        [CanBeNull]
        public TypeDescription FindTypeDescription([NotNull] string name)
        {
            // Names are compared ordinal and case-sensitive; if there are duplicates the first in
            // document order wins, and a name that is not found gives null.
            return TypeDescriptions.FirstOrDefault((description => description.Name == name));
        }

        [MustUseReturnValue]
        public override string ToString()
        {
            return $"{Namespace} -> {Descriptor}";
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

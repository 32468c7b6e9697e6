#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Sdk
{
    #region Type 'GenericStructure'

    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.82.395.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    internal class GenericStructure : Opc.Ua.IEncodeable, ICloneable, IFormattable
    {
        #region Constructor

        public GenericStructure([NotNull] Dictionary<string, Opc.Ua.Variant> fieldDictionary, [NotNull] Opc.Ua.ExpandedNodeId typeId, [NotNull] Opc.Ua.NamespaceTable namespaceTable)
        {
            this.FieldDictionary = fieldDictionary;
            this.TypeId = typeId;
            this.NamespaceTable = namespaceTable;
        }
        #endregion

        #region Public Methods

        #region Overrides of Object

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        [MustUseReturnValue]
        public override string ToString()
        {
            return ToString(null, null);
        }


        #endregion

        [NotNull]
        public string ToString([CanBeNull] string? format)
        {
            return ToString(format, null);
        }


        #region IEncodeable Members

        /// <summary>
        /// Returns the binary encoding id for the structure.
        /// </summary>
        [CanBeNull]
        public Opc.Ua.ExpandedNodeId? BinaryEncodingId
        {
            // No encoding IDs are given; Encode and Decode below always throw
            // NotSupportedException.
            get { return null; }
        }

        /// <summary>
        /// Returns the XML encoding id for the structure.
        /// </summary>
        [CanBeNull]
        public Opc.Ua.ExpandedNodeId? XmlEncodingId
        {
            get { return null; }
        }

        #endregion

        #region Implementation of ICloneable

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public object Clone()
        {
            // Field values and the type ID are cloned and the namespace table is rebuilt from its
            // URIs, so changes to the clone do not reach this instance.
            return new GenericStructure(
                this.FieldDictionary.Select(pair => new KeyValuePair<string, Opc.Ua.Variant>(pair.Key, pair.Value.TypedClone())).ToDictionary(),
                TypeId.TypedClone(), new Opc.Ua.NamespaceTable(this.NamespaceTable.ToArray()));
        }

        /// <summary>
        /// Encodes the object in a data stream.
        /// </summary>
        /// <param name="encoder">
        /// The encoder.
        /// </param>
        public void Encode([NotNull] Opc.Ua.IEncoder encoder)
        {
            throw new NotSupportedException().SetErrorId("BriviNex.{7A4B7D8F}");
        }


        #endregion

        #region IEncodeable Members

        /// <summary>
        /// Decodes the object from a data stream.
        /// </summary>
        /// <param name="decoder">
        /// The decoder.
        /// </param>
        public void Decode([NotNull] Opc.Ua.IDecoder decoder)
        {
            throw new NotSupportedException().SetErrorId("BriviNex.{033FB3BC}");
        }

        /// <summary>
        /// Equality compares the type ID and field contents only; the namespace table is ignored,
        /// so the same index under different tables still counts as equal.
        /// </summary>
        public bool IsEqual([NotNull] Opc.Ua.IEncodeable encodeable)
        {
            var other = encodeable as GenericStructure;
            if (other is null)
                return false;

            return TypeId.Equals(other.TypeId) && FieldDictionary.ContentEquals(other.FieldDictionary);
        }

        [NotNull]
        public string ToString([CanBeNull] string? format, [CanBeNull] IFormatProvider? formatProvider)
        {
            string fieldsString = FieldDictionary.ToString(formatProvider, BaseLib.Internal.ArrayFormattingParameters.Dense);

            var typeId = TypeId;
            // A type ID that carries only a namespace index is printed with the URI looked up in
            // this instance's table, except for the base OPC UA namespace.
            if (string.IsNullOrEmpty(typeId.NamespaceUri))
            {
                string namespaceUri = this.NamespaceTable.GetString(typeId.NamespaceIndex);
                if (! string.IsNullOrEmpty(namespaceUri) && namespaceUri != Opc.Ua.Namespaces.OpcUa)
                {
                    typeId = new Opc.Ua.ExpandedNodeId(TypeId.Identifier, TypeId.NamespaceIndex, namespaceUri, TypeId.ServerIndex);
                }
            }
            // A null type ID prints the fields alone, with no leading space.
            return typeId.IsNull ? fieldsString : (typeId + " " + fieldsString);
        }
        #endregion
        #endregion

        #region Private Properties - Accessors

        [NotNull]
        public Dictionary<string, Opc.Ua.Variant> FieldDictionary { get; }

        [NotNull]
        public Opc.Ua.NamespaceTable NamespaceTable { get; }


        #endregion

        [NotNull]
        public Opc.Ua.ExpandedNodeId TypeId { get; }
    }

    #endregion
}

using System;
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.DataTypeModel;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.DataTypeModel.Implementation
{
    /// <summary>
    /// An XML Schema data type, identified by its local name within the dictionary's target
    /// namespace.
    /// </summary>
    internal sealed class UAXmlSchemaDataTypeEntry : UADataTypeEntry<UAXmlSchemaDataTypeDictionaryEntry>
    {
        /// <summary>Stores the value of the <see cref="TypeLocalName"/> property.</summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string _typeLocalName;

        /// <summary>
        /// The local name is stored unchecked; only the dictionary entry and the data type are
        /// null-checked.
        /// </summary>
        public UAXmlSchemaDataTypeEntry([NotNull] UAXmlSchemaDataTypeDictionaryEntry dataTypeDictionaryEntry, [NotNull] string typeLocalName, [NotNull] DataType dataType)
            : base(Check.PassThroughNonNull(dataTypeDictionaryEntry, "dataTypeDictionaryEntry"), Check.PassThroughNonNull(dataType, "dataType"))
        {
            _typeLocalName = typeLocalName;
        }

        /// <summary>
        /// This is the local part only; combine it with DataTypeDictionaryEntry.Namespace to get
        /// the qualified name.
        /// </summary>
        [NotNull]
        public string TypeLocalName
        {
            get { return _typeLocalName; }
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
            return TypeLocalName;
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

/*
 * Stores DataFieldDefinition items in order and indexes them by Name. KeyedCollection calls
 * GetKeyForItem on each insert, so adding a second definition with an equal name throws
 * ArgumentException. With no comparer passed in, names are compared by the default case-sensitive
 * string equality.
 */
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

#pragma warning disable 1591

namespace BriviNex.BaseLib.Licensing
{
    /// <summary>
    /// Collection of <see cref="DataFieldDefinition"/>s.
    /// </summary>
    internal sealed class DataFieldDefinitionCollection : KeyedCollection<string, DataFieldDefinition>
    {
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        [NotNull]
        protected override string GetKeyForItem([NotNull] DataFieldDefinition dataFieldDefinition)
        {
            ContractUtils.EnsuresNotNullResult<string>();

            // The key is read once, when the item is inserted: renaming a definition through its
            // Name setter after adding it leaves the lookup under the old name.
            return dataFieldDefinition.Name;
        }
    }
}
#pragma warning restore 1591

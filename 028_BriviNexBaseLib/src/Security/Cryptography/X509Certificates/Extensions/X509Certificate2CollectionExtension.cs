/*
 * Adds a SequenceEqual extension for the non-generic X509Certificate2Collection by viewing both
 * collections as X509Certificate2 sequences through OfType.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Security.Cryptography.X509Certificates.Extensions
{
#region X509Certificate2CollectionExtension Class

[ComVisible(false)]
public static class X509Certificate2CollectionExtension
{

    public static bool SequenceEqual([NotNull] this X509Certificate2Collection collection,
        [NotNull] X509Certificate2Collection other)
    {
        ContractUtils.RequiresNotNull(collection, "collection");
        ContractUtils.RequiresNotNull(other, "other");

        // Compares element by element in order, using default equality. A different count or a
        // different order gives false.
        return collection.OfType<X509Certificate2>().SequenceEqual(other.OfType<X509Certificate2>());
    }
}

#endregion

}

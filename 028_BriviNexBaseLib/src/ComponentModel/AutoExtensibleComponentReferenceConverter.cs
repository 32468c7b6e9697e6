using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.BaseLib.ComponentModel
{
/// <summary>
/// A <see cref="ComponentReferenceConverter{T}"/> derived converter having the possibility
/// to extend the list of standard values with additional, extensible converters.
/// </summary>
/// <typeparam name="T">
/// Type of component references.
/// </typeparam>
internal class AutoExtensibleComponentReferenceConverter<T>
    : ComponentReferenceConverter<T>
{
    [CanBeNull]
    private TypeConverter[] _extensibleConverters;


    [NotNull]
    private TypeConverter[] ExtensibleConverters
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<TypeConverter[]>();

            // Plugins are scanned only on first access; after that the same array is returned.
            return CollectionUtilities.Initialize(ref _extensibleConverters, () =>
            {
                var converters = PluginUtilities.GetTypeConverters(x => x is IExtensibleStandardValuesProvider);
                Debug.Assert(converters != null);
                // Set as a side effect of the first load. Before that it stays true, so readers
                // must not trust it until ExtensibleConverters has been read.
                _anyExtensibleConverter = converters.Length >= 1;
                return converters;
            });
        }
    }


    private bool _anyExtensibleConverter = true;
}
}

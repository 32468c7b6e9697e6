using System.ComponentModel;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.BaseLib.Collections.ObjectModel.Implementation;

/// <summary>
/// A type converter for the KeyedCollection2, intended for use with the property grid.
/// </summary>
internal class KeyedCollection2TypeConverter : RevertToDefaultConvertToStringTypeConverter
{
    /// <summary>
    /// Initializes a new instance of this class.
    /// </summary>
    public KeyedCollection2TypeConverter()
        : base(new CollectionConverter())
    {
    }
}

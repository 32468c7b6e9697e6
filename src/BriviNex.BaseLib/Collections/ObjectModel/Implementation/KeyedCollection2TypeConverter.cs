/*
 * Internal type converter whose parameterless constructor hands a new CollectionConverter to its
 * base class, adding nothing of its own.
 */
using System.ComponentModel;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.BaseLib.Collections.ObjectModel.Implementation
{
    internal class KeyedCollection2TypeConverter: RevertToDefaultConvertToStringTypeConverter
    {
        public KeyedCollection2TypeConverter()
            : base(new CollectionConverter())
        {
        }
    }
}

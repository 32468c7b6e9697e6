/*
 * Holds the argument checks for IStringListSerializable as a Code Contracts contract class, where
 * both methods only require a non-null string list.
 */
using System.Collections.Generic;
using System.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Text
{
    /// <summary>
    /// Contract for IStringListSerializable.
    /// </summary>
    [ContractClassFor(typeof(IStringListSerializable))]
    internal abstract class IStringListSerializableContract : IStringListSerializable
    {
        /// <remarks/>
        public void ReadStringList(IList<string> stringList)
        {
            // Rejects a null list before any reading.
            ContractUtils.RequiresNotNull(stringList, "stringList");
        }

        /// <remarks/>
        public void WriteStringList(IList<string> stringList, bool isLast)
        {
            // isLast is not checked; only the list must be non-null.
            ContractUtils.RequiresNotNull(stringList, "stringList");
        }
    }
}

/*
 * Declares a contract for types that exchange their state with a list of strings. The checks for
 * its members sit in the contract class named by the ContractClass attribute.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Text
{
    /// <include file='CodeDoc/IStringListSerializable_T.xml' path='doc/target[@name="class"]/*' />
    /// <include file='CodeDoc/IStringListSerializable.xml' path='doc/target[@name="class"]/*' />
    [ContractClass(typeof(IStringListSerializableContract))]
    [ComVisible(false)]
    public interface IStringListSerializable
    {
        /// <summary>
        /// Takes a non-null list and returns nothing, so any effect lands in the implementing
        /// object.
        /// </summary>
        void ReadStringList([NotNull] IList<String> stringList);

        /// <summary>
        /// Also needs a non-null list. The isLast flag is simply passed through, and its meaning is
        /// up to each implementation.
        /// </summary>
        void WriteStringList([NotNull] IList<String> stringList, bool isLast);
    }
}

/*
 * Contract class for the _UANodeIdParser interface. Clone and Parse each call ContractUtils to
 * state that their result is not null. DisplayString and DefaultNamespaceUriString stay abstract
 * and carry no condition.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.UA.AddressSpace.Parsing.ComTypes
{
    /// <summary>
    /// Contract validation class for <see cref="_UANodeIdParser"/>.
    /// </summary>
    [ContractClassFor(typeof(_UANodeIdParser))]
    // ReSharper disable once InconsistentNaming
    internal abstract class _UANodeIdParserContract : _UANodeIdParser
    {
        public abstract string DisplayString
        {
            get;
        }

        public object Clone()
        {
            ContractUtils.EnsuresNotNullResult<object>();
            // default(object) is null and only lets the method compile; the body exists for the
            // contract call above it.
            return default(object);
        }

        public abstract string DefaultNamespaceUriString
        {
            get;
            set;
        }

        public UANodeId Parse(string s)
        {
            ContractUtils.EnsuresNotNullResult<UANodeId>();
            return default(UANodeId);
        }

        Type _UANodeIdParser.GetType()
        {
            return GetType();
        }
    }
}

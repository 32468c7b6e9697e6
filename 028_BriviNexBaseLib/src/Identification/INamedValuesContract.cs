/*
 * Code Contracts class for INamedValues: its FindValue states the precondition that
 * implementations of FindValue inherit, that the name must not be null.
 */
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;


namespace BriviNex.BaseLib.Identification
{
    /// <summary>
    /// <para>
    /// Contract class for the <see cref="INamedValues"/> interface.
    /// </para>
    /// </summary>
    [ContractClassFor(typeof(INamedValues))]
    abstract class INamedValuesContract : INamedValues
    {
        #region INamedValues Members

        public bool FindValue(string name, out object value)
        {
            ContractUtils.RequiresNotNull(name, "name");

            // C# requires the out parameter to be assigned before the method returns, so it is set
            // here before returning false.
            value = null;
            return false;
        }

        #endregion Methods, Functions

    }
}

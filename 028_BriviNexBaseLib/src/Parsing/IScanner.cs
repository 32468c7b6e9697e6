using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Contract = System.Diagnostics.Contracts.Contract;

#if BRIVINEX_BASELIB_CONTRACTS_NONPUBLIC
using BriviNex.BaseLib.Diagnostics.Contracts;
#endif // BRIVINEX_BASELIB_CONTRACTS_NONPUBLIC


namespace BriviNex.BaseLib.Parsing
{

// ----------------------------------------------------------------------------
// interface IScanner
// ----------------------------------------------------------------------------

/// <summary>
/// Represents a scanner (lexer, tokenizer) that scans for items of type TToken from
/// a source, such as a string.
/// </summary>
[SuppressMessage("Microsoft.Design", "CA1040:AvoidEmptyInterfaces")]
[ContractClass(typeof(IScannerContract<>))]
[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
[ComVisible(false)]
public interface IScanner<TToken>
{
    #region Properties

    bool AtEnd { get; }

    TToken Current { get; }

    #endregion

    #region Public methods

    void Advance();

    #endregion
}

// ----------------------------------------------------------------------------
// interface IScanner contract class
// ----------------------------------------------------------------------------

[ContractClassFor(typeof(IScanner<>))]
internal abstract class IScannerContract<TToken> : IScanner<TToken>
{
    #region IScanner members

    public bool AtEnd
    {
        get { return default(bool); }
    }

    public TToken Current
    {
        get { return default(TToken); }
    }

    public void Advance()
    {
        Contract.Requires<InvalidOperationException>(!AtEnd, "Cannot advance the scanner past the end.");
    }

    #endregion
}

} // namespace BriviNex.BaseLib.Parsing

using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Contract = System.Diagnostics.Contracts.Contract;

#if BRIVINEX_BASELIB_CONTRACTS_NONPUBLIC
using BriviNex.BaseLib.Diagnostics.Contracts;
#endif // BRIVINEX_BASELIB_CONTRACTS_NONPUBLIC


namespace BriviNex.BaseLib.Parsing
{

// ----------------------------------------------------------------------------
// class Scanner
// ----------------------------------------------------------------------------

[ComVisible(false)]
public class Scanner<TToken> : IScanner<TToken>
{
    #region Constructors and destructor

    //
    // Constructors and destructor
    //

    public Scanner([NotNull] IEnumerator<TToken> enumerator)
    {
        ContractUtils.RequiresNotNull(enumerator, "enumerator");
    }

    #endregion

    #region Public methods

    //
    // Public methods
    //

    public override string ToString()
    {
        if (AtEnd)
            return "AtEnd";
        else
            return String.Format(CultureInfo.InvariantCulture, "Current: {0}", Current);
    }

    #endregion

    #region IScanner members

    //
    // IScanner members
    //

    public bool AtEnd
    {
        get;
        private set;
    }

    public TToken Current
    {
        get
        {
            return _current;
        }
    }

    public void Advance()
    {
        InternalAdvance();
    }

    #endregion

    #region Private methods

    //
    // Private methods
    //

    private void InternalAdvance()
    {
        AtEnd = !_enumerator.MoveNext();
        _current = AtEnd ? default(TToken) : _enumerator.Current;
    }

    #endregion

    #region Instance "data member" variables

    //
    // Instance "data member" variables
    //

    [CanBeNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private TToken _current;

    [NotNull]
    private readonly IEnumerator<TToken> _enumerator;

    #endregion

    #region ObjectInvariant method

    //
    // ObjectInvariant method
    //

    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Contract.Invariant(_enumerator != null);
    }

    #endregion
}

} // namespace BriviNex.BaseLib.Parsing

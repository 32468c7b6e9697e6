namespace BriviNex.BaseLib.Media
{
    #region Using Directives

    using System.Diagnostics.Contracts;

    using Diagnostics.Contracts;

    #endregion
}

namespace BriviNex.BaseLib.LiveBinding
{
    #region Using Directives


    using JetBrains.Annotations;

    using Diagnostics.Contracts;

    #endregion
}

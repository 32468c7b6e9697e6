namespace BriviNex.BaseLib.LiveBinding
{
    #region Using Directives

    using System.Diagnostics.Contracts;
    using System.Security;

    using JetBrains.Annotations;

    using Diagnostics.Contracts;

    #endregion
}

namespace BriviNex.BaseLib.Shell
{
    #region Using Directives


    using JetBrains.Annotations;

    #endregion

    // This file contains no actual code, it is here only for FxCop

    /// <summary>
    /// The <see cref="NamespaceDoc"/> class is here because FxCop complains about namespaces without
    /// a type in them.
    /// FxCop can be instructed not to complain about types with this name, but apparently it is not
    /// possible to exempt a master namespace.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}

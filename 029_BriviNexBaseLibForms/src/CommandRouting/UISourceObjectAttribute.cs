#region Using directives

using System;

#endregion

namespace BriviNex.BaseLib.Forms.CommandRouting
{
    ////////////////////////////////////////////////////////////////
    /// <summary>
    /// Marks a property or field as a source of classes (controllers) that implement event handlers.
    /// Names of the sources are determined automatically.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1019:DefineAccessorsForAttributeArguments")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "NonReadonlyMemberInGetHashCode")]
    [System.Runtime.InteropServices.ComVisible(false)]
    [BriviNex.BaseLib.Testing.Tester(typeof(BriviNex.UnitTestLib.Testers.DefaultCtorTester))]
    public sealed class UISourceObjectAttribute : Attribute
    {
        ////////////////////////////////////////////////////////////////
        /// <summary>
        /// Constructor.
        /// </summary>
        public UISourceObjectAttribute() { }
    }
}

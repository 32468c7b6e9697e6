/*
 * A plain mutable holder for an IPresentationContext; unlike WpfSite, it runs no hook when the
 * context is replaced.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using BriviNex.BaseLib.Presentation.ComponentModel.Internal.Utilities;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Presentation.ComponentModel.Internal // in BriviNex.BaseLibPresentation.Contracts assembly
{

#region PresentationContextProvider Class

    /// <summary>
    /// Provides a PresentationContext; handles situation when the context is changed.
    /// </summary>

    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    internal class PresentationContextProvider : IPresentationContextProvider
    {

    #region IPresentationContextProvider

        /// <summary>
        /// Starts null and can be set back to null; the runtime converter reads it through ?. so
        /// that a null context simply yields no resolver.
        /// </summary>
        public IPresentationContext PresentationContext { get; set; }

        #endregion

    }

#endregion

}

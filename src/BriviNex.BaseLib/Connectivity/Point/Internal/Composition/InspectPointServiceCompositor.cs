using System;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.Connectivity.Point.Internal.Composition
{
    /// <summary>
    /// <strong>EasyOPC.NET:</strong> Provides inspecting multiple point inspection capabilities.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class InspectPointServiceCompositor : PointServiceCompositor<IInspectPointService>, IInspectPointService
    {
        #region IInspectPointService Members

        /// <summary>
        /// Gets a value indicating whether the point is demo.
        /// </summary>
        /// <param name="point">The point.</param>
        /// <returns>
        /// <c>true</c> if the point is demo; <c>false</c> otherwise.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        ///   The <paramref name="point"/> argument is <c>null</c>.
        /// </exception>
        public bool IsDemo(object point)
        {
            Always.RequiresNotNull(point, nameof(point));
            // An unsupported point type is reported as not demo (false) rather than as an error,
            // unlike GetInterface.
            var interfaceForPoint = FindInterface(point.GetType());
            return interfaceForPoint?.IsDemo(point) ?? false;
        }


        #endregion
    }
}

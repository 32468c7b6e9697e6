using System;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.Connectivity.Point.Internal.Composition
{
    /// <summary>
    /// <strong>EasyOPC.NET:</strong> Provides compositing point reading capabilities.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class ReadPointServiceCompositor : PointServiceCompositor<IReadPointService>, IReadPointService
    {
        #region IReadPointService Members

        /// <summary>
        /// Creates the reader.
        /// </summary>
        /// <returns>
        ///   The new reader. Never returns <c>null</c>.
        /// </returns>
        public IPointReader CreateReader()
        {
            // With exactly one member, that member's own reader is returned directly. Only with
            // zero or several members is a composite reader built over this compositor.
            var singleInterface = SingleInterface;
            return singleInterface?.CreateReader() ?? new CompositePointReader(this);
        }

        /// <summary>
        /// Determines whether the operation was successfull on the <paramref name="point"/> and given <paramref name="arguments"/>.
        /// </summary>
        /// <param name="point">The point.</param>
        /// <param name="arguments">The arguments.</param>
        /// <returns>
        /// 	<c>true</c> if the operation was successfull on <paramref name="point"/> and given <paramref name="arguments"/>; otherwise, <c>false</c>.
        /// </returns>
        public bool Succeeded(object point, object arguments)
        {
            Always.RequiresNotNull(point, nameof(point));
            Always.RequiresNotNull(arguments, nameof(arguments));

            // The runtime type of the point picks the member. A point whose type no member
            // supports throws InvalidOperationException from GetInterface.
            return GetInterface(point.GetType()).Succeeded(point, arguments);
        }

        /// <summary>
        /// Gets the type of the arguments.
        /// </summary>
        /// <param name="pointType">Type of the point.</param>
        /// <returns>
        ///   The type of the arguments.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        ///   The <paramref name="pointType"/> argument is <c>null</c>.
        /// </exception>
        public Type GetArgumentsType(Type pointType)
        {
            Always.RequiresNotNull(pointType, nameof(pointType));

            // The member that supports the point type decides the arguments type. No match throws
            // from GetInterface.
            return GetInterface(pointType).GetArgumentsType(pointType);
        }

        /// <summary>
        /// Gets the type of the parameters.
        /// </summary>
        /// <param name="pointType">Type of the point.</param>
        /// <returns>
        ///   The type of the parameters.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        ///   The <paramref name="pointType"/> argument is <c>null</c>.
        /// </exception>
        public Type GetParametersType(Type pointType)
        {
            Always.RequiresNotNull(pointType, nameof(pointType));

            // The parameters type comes from the same member that GetArgumentsType uses, so the
            // two results stay consistent for a given point type.
            return GetInterface(pointType).GetParametersType(pointType);
        }

        #endregion
    }
}

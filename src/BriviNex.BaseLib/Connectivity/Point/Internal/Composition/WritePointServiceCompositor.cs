using System;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.Connectivity.Point.Internal.Composition
{
    /// <summary>
    /// <strong>EasyOPC.NET:</strong> Provides compositing point writing capabilities.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class WritePointServiceCompositor : PointServiceCompositor<IWritePointService>, IWritePointService
    {
        #region IWritePointService Members

        /// <summary>
        /// Creates the writer.
        /// </summary>
        /// <returns>
        ///   The new writer. Never returns <c>null</c>.
        /// </returns>
        public IPointWriter CreateWriter()
        {
            // With exactly one member, that member's writer is returned as it is. With zero or
            // several members, a composite writer built over this compositor is returned.
            var singleInterface = SingleInterface;
            return singleInterface?.CreateWriter() ?? new CompositePointWriter(this);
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

            // The member is chosen from the runtime type of the point. An unsupported type throws
            // from GetInterface instead of returning false.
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

            // The member that supports this point type supplies the arguments type. No match
            // throws InvalidOperationException.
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

            // The lookup is the same as for GetArgumentsType. An unsupported point type throws
            // from GetInterface.
            return GetInterface(pointType).GetParametersType(pointType);
        }

        #endregion

    }
}

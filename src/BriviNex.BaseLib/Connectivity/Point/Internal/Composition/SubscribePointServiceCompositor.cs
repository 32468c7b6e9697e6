using System;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.Connectivity.Point.Internal.Composition
{
    /// <summary>
    /// <strong>EasyOPC.NET:</strong> Provides compositing point subscription capabilities.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class SubscribePointServiceCompositor : PointServiceCompositor<ISubscribePointService>, ISubscribePointService
    {
        #region ISubscribePointService Members

        /// <summary>
        /// Creates the subscriber.
        /// </summary>
        /// <returns>
        ///   The new subscriber. Never returns <c>null</c>.
        /// </returns>
        public IPointSubscriber CreateSubscriber()
        {
            // With exactly one member, that member's own subscriber is returned unwrapped.
            // Otherwise, including with none, a composite subscriber is built over this
            // compositor.
            var singleInterface = SingleInterface;
            return singleInterface?.CreateSubscriber() ?? new CompositePointSubscriber(this);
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

            // The member is selected by the runtime type of the point. An unsupported type throws
            // InvalidOperationException, not false.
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

            // The lookup is by the point type. If no member supports it, GetInterface throws
            // InvalidOperationException.
            return GetInterface(pointType).GetArgumentsType(pointType);
        }

        /// <summary>
        /// Gets the type of the parameters.
        /// </summary>
        public Type GetParametersType(Type pointType)
        {
            Always.RequiresNotNull(pointType, nameof(pointType));

            // This uses the same member selection as GetArgumentsType. It throws when the point
            // type has no supporting member.
            return GetInterface(pointType).GetParametersType(pointType);
        }

        #endregion
    }
}

using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Connectivity.Point
{
    /// <summary>
    /// Provides data for the <see cref="IPointSubscriber.PointChanged"/> event,
    /// with many types of the point value represented.
    /// </summary>
    [Serializable]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Design", "CA1005:AvoidExcessiveParametersOnGenericTypes")]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    public class PointChangedEventArgs<TPoint, TParameters, TArguments> : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PointChangedEventArgs"/> class.
        /// </summary>
        /// <param name="state">
        /// Client state. It is not examined or changed by any library code, but is passed to event handlers.
        /// </param>
        public PointChangedEventArgs([CanBeNull] object state,
            [NotNull] TPoint point, [NotNull] TParameters parameters, [NotNull] TArguments arguments)
        {
            // Null checks on unconstrained generics accept any value type, since a boxed value is
            // never null.
            ContractUtils.RequiresNotNull(point, "point");
            ContractUtils.RequiresNotNull(parameters, "parameters");
            ContractUtils.RequiresNotNull(arguments, "arguments");

            // State may be null and is only carried through to handlers.
            State = state;
            Point = point;
            Parameters = parameters;
            Arguments = arguments;
        }

        /// <summary>
        /// Gets the extra arguments.
        /// The type returned depends on the type of the subscriber, any may be dynamic.
        /// </summary>
        [NotNull]
        public TArguments Arguments { get; private set; }

        /// <summary>
        /// Gets the subscribe parameters.
        /// The type returned depends on the type of the subscriber, any may be dynamic.
        /// </summary>
        [NotNull]
        public TParameters Parameters { get; private set; }

        /// <summary>
        /// Gets the point.
        /// The type returned depends on the type of the point subscriber, any may be dynamic.
        /// </summary>
        [NotNull]
        public TPoint Point { get; private set; }

        /// <summary>
        /// Gets the client state.
        /// </summary>
        /// <returns>
        /// Client state.
        /// </returns>
        /// <remarks>
        /// The OPC library code does not examine or change this state in any way,
        /// it just passes it to event handlers.
        /// </remarks>
        [CanBeNull]
        public object State { get; private set; }

        /// <summary>
        /// Returns a string representation for this object.
        /// </summary>
        /// <returns>
        /// String representation for this object.
        /// </returns>
        public override string ToString()
        {
            // The output uses the current culture, so the same values can format differently on
            // different machines.
            return String.Format(CultureInfo.CurrentCulture, "{0}, {1}", Point, Arguments);
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // ReSharper disable InvocationIsSkipped
            Contract.Invariant(Arguments != null);
            // These hold because the properties are set only in the constructor, after the null
            // checks.
            Contract.Invariant(Parameters != null);
            Contract.Invariant(Point != null);
            // ReSharper restore InvocationIsSkipped
        }
    }

    /// <summary>
    /// Provides data for the <see cref="IPointSubscriber.PointChanged"/> event.
    /// Point types are set to be dynamic.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Instances("BriviNex.BaseLibFactory.Connectivity.Point.PointChangedEventArgsInstances, BriviNex.BaseLibFactory, "
        + "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, "
        + "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, "
        + "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, "
        + "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class PointChangedEventArgs : PointChangedEventArgs<object, object, object>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PointChangedEventArgs"/> class.
        /// </summary>
        /// <param name="state">
        /// Client state. It is not examined or changed by any library code, but is passed to event handlers.
        /// </param>
        public PointChangedEventArgs([CanBeNull] object state,
            [NotNull] object point, [NotNull] object parameters, [NotNull] object arguments)
            : base(state, point, parameters, arguments)
        {
            // These checks repeat the ones the base constructor has already done, so a null
            // argument is rejected before these lines run.
            ContractUtils.RequiresNotNull(point, "point");
            ContractUtils.RequiresNotNull(parameters, "parameters");
            ContractUtils.RequiresNotNull(arguments, "arguments");
        }
    }

    /// <summary>
    /// Point subscriber act.
    /// </summary>
    [Serializable]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Design", "CA1005:AvoidExcessiveParametersOnGenericTypes")]
    [Instances("BriviNex.BaseLibFactory.Connectivity.Point.ActRecordInstances, BriviNex.BaseLibFactory, "
        + "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, "
        + "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, "
        + "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, "
        + "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    public class ActRecord
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ActRecord"/> class.
        /// </summary>
        /// <param name="arguments">Extra arguments.</param>
        public ActRecord([NotNull] object point, [NotNull] object parameters, [NotNull] object arguments)
        {
            // All three values are required; unlike the event args, a record carries no client
            // state.
            ContractUtils.RequiresNotNull(point, "point");
            ContractUtils.RequiresNotNull(parameters, "parameters");
            ContractUtils.RequiresNotNull(arguments, "arguments");

            Point = point;
            Parameters = parameters;
            Arguments = arguments;
        }

        /// <summary>
        /// Gets the extra arguments.
        /// The type returned depends on the type of the subscriber, any may be dynamic.
        /// </summary>
        [NotNull]
        public object Arguments { get; private set; }

        /// <summary>
        /// Gets the subscribe parameters.
        /// The type returned depends on the type of the subscriber, any may be dynamic.
        /// </summary>
        [NotNull]
        public object Parameters { get; private set; }

        /// <summary>
        /// Gets the point.
        /// The type returned depends on the type of the point subscriber, any may be dynamic.
        /// </summary>
        [NotNull]
        public object Point { get; private set; }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // ReSharper disable InvocationIsSkipped
            Contract.Invariant(Arguments != null);
            Contract.Invariant(Parameters != null);
            Contract.Invariant(Point != null);
            // ReSharper restore InvocationIsSkipped
        }
    }
}

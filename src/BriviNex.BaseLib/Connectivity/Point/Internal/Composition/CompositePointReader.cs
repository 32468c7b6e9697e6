using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Connectivity.Point.Internal.Composition
{
    /// <summary>
    /// A composite that takes several read point service instances and creates several point reader instances
    /// that can then be used like a single reader.
    /// It also implements <see cref="IPointActor.Freeze"/> and <see cref="IPointActor.Thaw"/>
    /// by delegating to all point actors, effectively "freezing" all the point actors simultaneously.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [InheritTesters(false)]
    public class CompositePointReader : CompositePointActor<IReadPointService, IPointReader>, IPointReader
    {
        /// <summary>
        /// Reads go to whichever reader serves the point's type.
        /// </summary>
        public CompositePointReader(
            [NotNull, ItemNotNull] ReadPointServiceCompositor serviceCompositor)
            : base(Always.PassThroughAllNonNull(serviceCompositor))
        {
        }

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(LicensingException))]
        [Throws(typeof(NotSupportedException))]
        public void Read([NotNull] object point, [NotNull] object parameters, [NotNull] object arguments)
        {
            Always.RequiresNotNull(point);
            Always.RequiresNotNull(parameters);
            Always.RequiresNotNull(arguments);

            // Invoking the function passes on any pending freezes before the read.
            var pointReader = GetPointActorFunc(point.GetType()).Invoke();
            pointReader.Read(point, parameters, arguments);
        }

        protected override IPointReader CreateActor(IReadPointService operatePointService)
        {
            Always.RequiresNotNull(operatePointService);

            return operatePointService.CreateReader();
        }
    }
}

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
    /// A composite that takes several write point service instances and creates several point writer instances
    /// that can then be used like a single writer.
    /// It also implements <see cref="IPointActor.Freeze"/> and <see cref="IPointActor.Thaw"/>
    /// by delegating to all point actors, effectively "freezing" all the point actors simultaneously.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [InheritTesters(false)]
    public class CompositePointWriter : CompositePointActor<IWritePointService, IPointWriter>, IPointWriter
    {
        /// <summary>
        /// Writes go to whichever writer serves the point's type.
        /// </summary>
        public CompositePointWriter(
            [NotNull, ItemNotNull] WritePointServiceCompositor serviceCompositor)
            : base(Always.PassThroughAllNonNull(serviceCompositor))
        {
        }

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(LicensingException))]
        [Throws(typeof(NotSupportedException))]
        public void Write([NotNull] object point, [NotNull] object parameters, [NotNull] object arguments)
        {
            Always.RequiresNotNull(point);
            Always.RequiresNotNull(parameters);
            Always.RequiresNotNull(arguments);

            // Invoking the function passes on any pending freezes before the write.
            var pointReader = GetPointActorFunc(point.GetType()).Invoke();
            pointReader.Write(point, parameters, arguments);
        }

        protected override IPointWriter CreateActor(IWritePointService operatePointService)
        {
            Always.RequiresNotNull(operatePointService);

            return operatePointService.CreateWriter();
        }
    }
}

using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.LiveBinding;

////<summary>
//// Contains information for <see cref="PointBinderCore.NotSupported"/> event.
////</summary>
[CLSCompliant(true)]
[ComVisible(false)]
[Description("Contains information for PointBinderCore.NotSupported event.")]
[Designable]
[DisplayName("Point Not Supported Event Arguments")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public sealed class PointNotSupportedEventArgs : EventArgs
{
    ////<summary>
    //// Initializes a new instance of the <see cref="PointNotSupportedEventArgs" /> class.
    ////</summary>
    ////<param name="pointBinding">The point binding whose point is not supported.</param>
    ////<exception cref="AbLeArgumentNullException">
    //// pointBinding is a null reference (<c>Nothing</c> in Visual Basic).
    ////</exception>
    public PointNotSupportedEventArgs([NotNull] PointBinding pointBinding)
    {
        // The null check comes before the assignment, so PointBinding is never null once the
        // object exists.
        Always.RequiresNotNull(pointBinding, nameof(pointBinding));

        this.PointBinding = pointBinding;
    }

    ////<summary>
    //// Gets the point binding that was not supported.
    ////</summary>
    [Description("The point binding whose point is not supported.")]
    [DisplayName("Point Binding")]
    [NotNull]
    public PointBinding PointBinding { get; }
}

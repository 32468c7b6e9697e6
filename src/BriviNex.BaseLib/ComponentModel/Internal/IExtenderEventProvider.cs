using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.ComponentModel.Internal
{

/// <summary>
/// Provides a method for determining whether an extender can extend specific element.
/// </summary>
[ComVisible(false)]
[CLSCompliant(true)]
public interface IExtenderEventProvider
{
    /// <summary>
    /// Determines whether an extender can extend the specified element.
    /// </summary>
    /// <param name="extendee">
    /// The element to test.
    /// </param>
    /// <returns>
    /// <see langword="true"/> if the extender can extend <paramref name="extendee"/>; otherwise, <see langword="false"/>.
    /// </returns>
    bool CanExtend([NotNull] object extendee);
}

}

using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms
{
    /// <summary>
    /// Enables the object to provide a <see cref="System.Type"/> of a base for use in examination of members
    /// of an underlying object.
    /// </summary>
    [ComVisible(false)]
    public interface IBasePropertyType
    {
        /// <summary>
        /// A <see cref="System.Type"/> of a base for use in examination of members
        /// of an underlying object.
        /// </summary>
        /// <value>
        /// <see cref="System.Type"/> that can be used for an examination of the <see cref="MemberInfoProvider"/>.
        /// <c>null</c> if none is available.
        /// </value>
        /// <remarks>
        /// If the value returned from the property is not <c>null</c>, it is expected that the type is <em>not</em>
        /// an interface.
        /// </remarks>
        [CanBeNull]
        Type BasePropertyType { get; }
    }
}

/*
 * Declares the COM-visible, late-bindable contract for the inputs of an OPC-UA browse dialog.
 * Through this interface a late-bound client can only learn the object's runtime type and read its
 * display string. It exposes no input values of its own.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.Forms.Browsing.ComTypes
{
    /// <summary>
    ///   Interface of <c>UABrowseInputs</c> class, supporting late binding.
    /// </summary>
    // ReSharper disable once InconsistentNaming
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("Contains inputs to OPC-UA user browsing.")]
    [InterfaceKind(ComInterfaceKind.DispatchOrDual)]
    [ContractClass(typeof(_UABrowseInputsContract))]
    [GeneratedTestCategory("OpcUA")]
    [Guid("8DEC0ADC-E183-47BD-BB3D-EA22ADA30341")]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _UABrowseInputs
    {
        /// <summary>
        /// An implementing class can satisfy this with its inherited System.Object.GetType, which
        /// gives late-bound clients the runtime type.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        Type GetType();

        /// <summary>
        /// DispId 0 makes this string the object's default value when a late-bound client reads the
        /// object directly.
        /// </summary>
        [DispId(0)]
        [CanBeNull]
        string DisplayString { [Description("The display string for the current object.")] get; }
    }
}

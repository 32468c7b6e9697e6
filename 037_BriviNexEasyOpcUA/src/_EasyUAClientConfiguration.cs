namespace BriviNex.EasyOpc.UA
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Testing;
    using BriviNex.EasyOpc.UA.Engine;

    /// <summary>
    /// Allows static configuration of the <see cref="EasyUAClient"/> object.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyUAClient")]
    [Description("Allows static configuration of the EasyUAClient object.")]
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Guid("A1C5264B-D40E-4AB2-8A12-3AC09A4E947D")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [InterfaceKind(ComInterfaceKind.Normal)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface _EasyUAClientConfiguration
    {
        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// Returns a string that represents the current object.
        /// </returns>
        [CanBeNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();


        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object with which to compare.</param>
        /// <returns>Returns <c>true</c> if the passed object is the same object, <c>false</c> otherwise.</returns>
        [Description("Determines whether the specified object is equal to the current object.")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        bool Equals([CanBeNull] object obj);


        /// <summary>
        /// Returns a hash code for the current object.
        /// </summary>
        /// <returns>
        /// Returns a 32-bit signed integer hash code.
        /// </returns>
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();


        /// <summary>
        /// Gets the Type of the current instance.
        /// </summary>
        /// <returns>
        /// The exact runtime type of the current instance.
        /// </returns>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        Type GetType();


        /// <summary>
        /// The display string for the current object.
        /// </summary>
        /// <value>
        /// A string that shows the main properties and fields of the current object.
        /// </value>
        [CanBeNull]
        [DispId(0)]
        string DisplayString { [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")] [Description("The display string for the current object.")] get; }


        /// <summary>
        /// Contains default adaptable parameters for non-isolated clients.
        /// </summary>
        /// <value>
        /// The adaptable parameters.
        /// </value>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        EasyUAAdaptableParameters AdaptableParameters { [Description("Contains default adaptable parameters for non-isolated clients.")] get; set; }


        /// <summary>
        /// A default, shared instance of the client object.
        /// </summary>
        /// <value>
        /// The shared instance.
        /// </value>
        [NotNull]
        EasyUAClient SharedInstance { [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")] [Description("A default, shared instance of the client object.")] get; }


        /// <summary>
        /// Contains parameters that influence the behavior of the component on the shared (global) level.
        /// </summary>
        /// <value>
        /// The shared parameters.
        /// </value>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        EasyUASharedParameters SharedParameters { [Description("Contains parameters that influence the behavior of the component on the shared (global) level.")] get; set; }

    } // interface _EasyUAClientConfiguration
} // namespace BriviNex.EasyOpc.UA

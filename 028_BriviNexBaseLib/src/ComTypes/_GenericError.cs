namespace BriviNex.BaseLib.ComTypes
{
    /// <summary>
    /// <para>
    /// Represents a generic error COM interface.
    /// </para>
    /// </summary>
    /// <remarks>
    /// <para>
    /// This interface is designed so that methods in managed code can throw an exception
    /// with an instance of this type as an inner exception, to supply error information
    /// that is better understandable and localizable, or that would
    /// otherwise not be available.
    /// </para>
    /// <para>
    /// This COM interface is implemented by the <see cref="GenericError"/> class.
    /// </para>
    /// <para>
    /// Do not use the COM interface directly.
    /// </para>
    /// </remarks>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1040:AvoidEmptyInterfaces")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.ComponentModel.Description("Represents a generic error.")]
    [System.Runtime.InteropServices.Guid("20842DED-34A1-47E9-95AC-AF81445FD242")]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Object)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId="I")]
    public interface _GenericError
    {
        // Methods

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        [System.ComponentModel.Description("Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        [System.ComponentModel.Description("Determines whether the specified object is equal to the current object.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="obj")]
        bool Equals([JetBrains.Annotations.CanBeNull] object obj);

        /// <summary>
        /// Returns a hash code for the current object.
        /// </summary>
        [System.ComponentModel.Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// Gets the Type of the current instance.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        [System.ComponentModel.Description("Gets the Type of the current instance.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId="GetType")]
        System.Type GetType();

        // Properties

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [System.Runtime.InteropServices.DispId(0)]
        [JetBrains.Annotations.CanBeNull]
        string DisplayString { [System.ComponentModel.Description("The display string for the current object.")] get; }

        /// <summary>
        /// The code of the current error.
        /// </summary>
        [Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
        [JetBrains.Annotations.NotNull]
        System.Enum Code { [System.ComponentModel.Description("The code of the current error.")] get; }

        /// <summary>
        /// The type of the error code.
        /// </summary>
        [Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
        [JetBrains.Annotations.NotNull]
        System.Type CodeType { [System.ComponentModel.Description("The type of the error code.")] get; }

        /// <summary>
        /// The exception instance that caused the current error.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        System.Exception InnerException { [System.ComponentModel.Description("The exception instance that caused the current error.")] get; }

        /// <summary>
        /// A message that describes the current error.
        /// </summary>
        [Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
        [JetBrains.Annotations.LocalizationRequired(true)]
        [JetBrains.Annotations.NotNull]
        string Message { [System.ComponentModel.Description("A message that describes the current error.")] get; }
    }
}

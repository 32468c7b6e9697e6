namespace BriviNex.BaseLib.ComTypes;

/// <summary>
///    Represents an error in text parsing.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[System.ComponentModel.Description("Represents an error in text parsing.")]
[System.Runtime.InteropServices.Guid("9FDFF667-7C96-4839-9C50-B1F8C19D3198")]
[Annotations.MembersFrom(typeof(_GenericError))]
[Annotations.InterfaceKind(Annotations.ComInterfaceKind.Object)]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1040:AvoidEmptyInterfaces")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
public interface _TextParsingError
{
    /// <summary>
    ///    Returns a string that represents the current object.
    /// </summary>
    /// <returns>
    ///    A string that represents the current object.
    /// </returns>
    [JetBrains.Annotations.CanBeNull]
    [System.ComponentModel.Description("Returns a string that represents the current object.")]
    string ToString();

    /// <summary>
    ///    Determines whether the specified object is equal to the current object.
    /// </summary>
    /// <param name="obj">
    ///    The object to compare with the current object.
    /// </param>
    /// <returns>
    ///    true if the specified object is equal to the current object; otherwise, false.
    /// </returns>
    [System.ComponentModel.Description("Determines whether the specified object is equal to the current object.")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
    bool Equals([JetBrains.Annotations.CanBeNull] object obj);

    /// <summary>
    ///    Returns a hash code for the current object.
    /// </summary>
    /// <returns>
    ///    A hash code for the current object.
    /// </returns>
    [System.ComponentModel.Description("Returns a hash code for the current object.")]
    int GetHashCode();

    /// <summary>
    ///    Gets the Type of the current instance.
    /// </summary>
    /// <returns>
    ///    The exact runtime type of the current instance.
    /// </returns>
    [JetBrains.Annotations.CanBeNull]
    [System.ComponentModel.Description("Gets the Type of the current instance.")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
    System.Type GetType();

    /// <summary>
    ///    The display string for the current object.
    /// </summary>
    /// <value>
    ///    The display string for the current object.
    /// </value>
    [System.Runtime.InteropServices.DispId(0)]
    [JetBrains.Annotations.CanBeNull]
    string DisplayString { [System.ComponentModel.Description("The display string for the current object.")] get; }

    /// <summary>
    ///    The code of the current error.
    /// </summary>
    /// <value>
    ///    The code of the current error.
    /// </value>
    [Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
    [JetBrains.Annotations.NotNull]
    System.Enum Code { [System.ComponentModel.Description("The code of the current error.")] get; }

    /// <summary>
    ///    The type of the error code.
    /// </summary>
    /// <value>
    ///    The type of the error code.
    /// </value>
    [Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
    [JetBrains.Annotations.NotNull]
    System.Type CodeType { [System.ComponentModel.Description("The type of the error code.")] get; }

    /// <summary>
    ///    The exception instance that caused the current error.
    /// </summary>
    /// <value>
    ///    The exception instance that caused the current error. Type is <b>Exception</b>.
    /// </value>
    [JetBrains.Annotations.CanBeNull]
    System.Exception InnerException { [System.ComponentModel.Description("The exception instance that caused the current error.")] get; }

    /// <summary>
    ///    A message that describes the current error.
    /// </summary>
    /// <value>
    ///    A message that describes the current error.
    /// </value>
    [Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
    [JetBrains.Annotations.NotNull]
    string Message { [System.ComponentModel.Description("A message that describes the current error.")] get; }

}

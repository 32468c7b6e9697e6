namespace BriviNex.BaseLib.Identification;

/// <summary>
///    Provides efficient conversion between values and their names as defined by a given named value domain.
/// </summary>
[System.Diagnostics.Contracts.ContractClass(typeof(INamedValuesContract))]
[System.Runtime.InteropServices.ComVisible(false)]
[System.CLSCompliant(true)]
public interface INamedValues
{
    /// <summary>
    ///    Finds a name from a value.
    /// </summary>
    /// <param name="value">
    ///    The value to search the name for.
    /// </param>
    /// <param name="name">
    ///    The name.
    /// </param>
    /// <returns>
    ///    true if the name was found; false otherwise.
    /// </returns>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "1#")]
    bool FindName([JetBrains.Annotations.CanBeNull] object value, [JetBrains.Annotations.CanBeNull] out string name);

    /// <summary>
    ///    Finds a value from a name.
    /// </summary>
    /// <param name="name">
    ///    The name to search the value for.
    /// </param>
    /// <param name="value">
    ///    The value.
    /// </param>
    /// <returns>
    ///    true if the value was found; false otherwise.
    /// </returns>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1007:UseGenericsWhereAppropriate")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
    bool FindValue([JetBrains.Annotations.NotNull] string name, [JetBrains.Annotations.CanBeNull] out object value);
}

namespace BriviNex.CommandLine.Interaction;

/// <summary>
/// Parameters of the user interaction that saves a value to a file. There are none so far.
/// </summary>
public class SaveViewValueInteractionParameters
{
    /// <summary>
    /// Creates a new instance.
    /// </summary>
    public SaveViewValueInteractionParameters()
    {
    }

    /// <summary>
    /// Creates a new instance, duplicating parameters set in another instance.
    /// </summary>
    public SaveViewValueInteractionParameters(SaveViewValueInteractionParameters parameters)
    {
    }
}

namespace BriviNex.BaseLib.Time;

/// <summary>
/// Classes intending to replace classes from the <c>System.Time</c> namespace when situation requires so.
/// </summary>
/// ------------------------------------------------------------------------------------------------
internal class NamespaceDoc
{
}

namespace BriviNex.BaseLib.Presentation.ComponentModel
{
#region Using directives


using BriviNex.BaseLib;

#endregion

    /// <summary>
    /// Represents Presentation Component Model.
    /// </summary>
    class NamespaceDoc
    {
    }
}

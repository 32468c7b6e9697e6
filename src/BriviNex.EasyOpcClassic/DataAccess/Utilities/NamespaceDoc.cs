namespace BriviNex.EasyOpc.DataAccess.Utilities
{
    #region Namespace documentation

    // The following class exists in order that only one descriptive comment about the "parent" namespace 
    // (the one without any items in it) appears in the resulting Visual Studio code documentation and IntelliSense.

    /// <summary>
    /// Provides OPC Data Access client utilities, such as
    /// <see cref="BriviNex.EasyOpc.DataAccess.VeryHighLevel.DAUtilities">DAUtilities</see>,
    /// and auxiliary classes, such as the "ValueMap..." family.
    /// </summary>
    internal class NamespaceDoc
    {
    }

#endregion
}

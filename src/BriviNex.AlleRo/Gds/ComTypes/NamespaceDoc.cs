namespace BriviNex.EasyOpc.UA.Gds.ComTypes
{
    // ReSharper disable once UseNameofExpressionForPartOfTheString
    /// <summary>
    /// Contains COM-visible types to be used with UA GDS classes.
    /// </summary>
    /// <overloads>
    /// There are no overloads for this entity.
    /// </overloads>
    /// <remarks>
    /// This namespace contains COM-visible classes that work as wrappers for the classes in the non-ComTypes
    /// BriviNex.EasyOpc.UA.Gds namespace.
    /// Each class can be considered the equivalent of the corresponding class in the non-ComTypes BriviNex.EasyOpc.UA.Gds
    /// namespace.
    /// </remarks>
    internal class NamespaceDoc { }
}

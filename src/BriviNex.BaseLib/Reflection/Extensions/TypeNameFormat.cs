namespace BriviNex.BaseLib.Reflection.Extensions
{
/// <summary>
/// Specifies the way the type name is formatted.
/// </summary>
[global::System.ComponentModel.DescriptionAttribute("The way the type name is formatted.")]
[global::BriviNex.BaseLib.Annotations.DesignableAttribute]
[global::BriviNex.BaseLib.ComponentModel.Internal.DisplayName2Attribute("Type Name Format")]
[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public enum TypeNameFormat
    {
        /// <summary>
        /// Uses no format.
        /// </summary>
        [global::System.ComponentModel.DescriptionAttribute("Uses no format.")]
        None,
        /// <summary>
        /// Uses a fully qualified name, i.e. including namespace.
        /// </summary>
        [global::System.ComponentModel.DescriptionAttribute("Uses a fully qualified name, i.e. including namespace.")]
        FullyQualified,
        /// <summary>
        /// Uses an unqualified name, i.e. without namespace.
        /// </summary>
        [global::System.ComponentModel.DescriptionAttribute("Uses an unqualified name, i.e. without namespace.")]
        Unqualified,
        /// <summary>
        /// Uses a qualified name, only when a conflict is detected; uses an unqualified name otherwise.
        /// </summary>
        [global::System.ComponentModel.DescriptionAttribute("Uses a qualified name, only when a conflict is detected; uses an unqualified name otherwise.")]
        QualifiedAsNeeded
    }
}

using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.Navigation
{
    /// <summary>
    ///   The type of OPC-UA browse path element.
    /// </summary>
    [ComVisible(true)]
    [Description("The type of OPC-UA browse path element.")]
    [Designable]
    [Guid("C800A6E9-4F95-4ED4-AE0C-06765785D0C2")]
    public enum UABrowsePathElementType
    {
        /// <summary>
        ///   Any hierarchical reference should be followed ('/').
        /// </summary>
        [Description("Any hierarchical reference should be followed ('/').")]
        AnyHierarchical = 0,

        /// <summary>
        ///   Any component reference should be followed ('.').
        /// </summary>
        [Description("Any component reference should be followed ('.').")]
        AnyComponent = 1,

        /// <summary>
        ///   The forward reference identified by the browse name should be followed.
        /// </summary>
        [Description("The forward reference identified by the browse name should be followed.")]
        ForwardReference = 2,

        /// <summary>
        ///   The inverse reference identified by the browse name should be followed.
        /// </summary>
        [Description("The inverse reference identified by the browse name should be followed.")]
        InverseReference = 3
    }
}

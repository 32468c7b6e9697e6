// ReSharper disable InconsistentNaming
namespace BriviNex.BaseLib.Internal
{
    /// <summary>
    /// Lists some Microsoft assembly names as string constants.
    /// </summary>
    // Internal class.
    // Used for the class library internal implementation; not to be used by end-user code.
    internal static class SystemAssemblyNames
    {
        // ReSharper restore InconsistentNaming
        /// <summary></summary>
        public const string Design = "System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a";

        /// <summary></summary>
        public const string Drawing = "System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a";
    }
}

#pragma warning disable 1591

namespace BriviNex.BaseLib.Internal
{
    /// <summary>System assembly names.</summary>
    internal static class SystemAssemblyNames
    {
        /// <summary>The assembly name.</summary>
        public const string Design = "System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a";

        /// <summary>The assembly name.</summary>
        public const string Drawing = "System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a";
    }
}

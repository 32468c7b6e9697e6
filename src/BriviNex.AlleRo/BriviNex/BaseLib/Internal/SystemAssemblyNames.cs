namespace BriviNex.BaseLib.Internal
{
    /// <summary>
    /// Constants of volatile .NET framework assembly names.
    /// </summary>
    internal static class SystemAssemblyNames
    {
        public const string Design =
            "System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a";

        public const string Drawing =
            "System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a";
    }
}

namespace BriviNex.BaseLib.Internal
{
    /// <summary>
    /// Full names of some system assemblies.
    /// </summary>
    internal static class SystemAssemblyNames
    {
        /// <summary>
        /// Full names, including version and public key token. They are used where types must be
        /// resolved by their assembly-qualified name.
        /// </summary>
        public const string Design = "System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a";
        public const string Drawing = "System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a";
    }
}

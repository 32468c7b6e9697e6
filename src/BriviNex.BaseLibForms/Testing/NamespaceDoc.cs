namespace BriviNex.BaseLib.Forms.Testing
{
    /// <summary>
    /// Contains classes that serve for creation of component test applications and form that can be affected by such applications.
    /// </summary>
    /// <remarks>
    /// These classes can help create test applications that make the components work and thus illustrate how they function.
    /// The assemblies with these classes will normally appear also in the \Applications folder in our installations.
    /// </remarks>
    internal class NamespaceDoc
    {
    }
}

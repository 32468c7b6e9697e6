// ReSharper disable UnusedMember.Global

namespace BriviNex.BaseLib.ComponentModel.Referencing;

#region Documentation

/// <summary>
/// Contains general mechanisms for referencing component objects, particularly members (properties, methods, events).
/// </summary>
/// <remarks>
/// <para>
/// Member references are quite the common element of programs that use the Object Oriented Programming, simply because
/// there are so many ways of implementing related concepts using so many various high level programming languages.
/// </para>
/// <para>
/// Member references are abstations of the various programming concepts. They name the members consistently: all members are
/// named using paths, consistently with conventions used by various object models (named classes), most notably
/// .NET and COM.
/// </para>
/// <para>
/// The following languages and concepts are currently supported:
/// <list type="bullet">
/// <item><term>Component automation</term>
/// <description>CLSID, ProgID</description></item>
/// <item><term>.NET</term>
/// <description>Type shortname, type fullname, assemblyname, method, property, indexed property, event.</description></item>
/// <item><term>COM (OLE)</term>
/// <description>Method, property get/set/let, event (one method).
/// In the future also sets properties and COM events (such as those on ActiveXControl objects).</description></item>
/// </list>
/// </para>
/// </remarks>
internal class NamespaceDoc
{
}

#endregion

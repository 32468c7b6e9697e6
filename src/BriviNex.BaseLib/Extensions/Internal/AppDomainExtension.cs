using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.IO.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
// ReSharper disable CheckNamespace
// ReSharper disable ArrangeAccessorOwnerBody
// ReSharper disable BitwiseOperatorOnEnumWithoutFlags
// ReSharper disable PossibleInvalidOperationException

namespace BriviNex.BaseLib.Extensions.Internal
{

/// <summary>
/// Extension methods for the <see cref="AppDomain"/> class.
/// </summary>
/// <exclude/>
[ComVisible(false)]  // COM client does not need to know
public static class AppDomainExtension
{

    /// <summary>
    /// Calls the handler for all currently loaded assemblies, and add a handler to be called for assemblies that will be
    /// loaded later.
    /// </summary>
    public static void AddLoadedAssemblyHandler([NotNull] this AppDomain appDomain, [NotNull] Action<Assembly> handler)
    {
        // Assemblies already loaded are handled first, and then the load event is subscribed. An
        // assembly loading between those two steps gets no call. The subscription is never
        // removed, so the handler stays for the life of the domain.
        Always.RequiresNotNull(appDomain, nameof(appDomain));
        Always.RequiresNotNull(handler, nameof(handler));

        // First handle those already loaded assemblies
        appDomain.GetAssemblies().ForAll(handler);

        // Then, add an event handler for newly loaded assemblies
        appDomain.AssemblyLoad += (_, args) => { handler(args.LoadedAssembly); };

    } // AddLoadedAssemblyHandler

    /// <summary>
    /// Finds an assembly defined by an assembly name (or equivalent string).
    /// </summary>
    [CanBeNull]
    public static Assembly FindAssembly([NotNull] this AppDomain appDomain, [NotNull] string assemblyNameString)
    {
        Always.RequiresNotNull(appDomain, nameof(appDomain));
        Always.RequiresNotNull(assemblyNameString, nameof(assemblyNameString));

        // This throws if the string is not a valid assembly name.
        var assemblyName = new AssemblyName(assemblyNameString);

        // This returns the first loaded assembly whose name matches the reference, or null if none
        // does.
        return appDomain.GetAssemblies().FirstOrDefault((assembly) =>
            AssemblyName.ReferenceMatchesDefinition(assemblyName, assembly.GetName()));

    } // FindAssembly

    /// <summary>
    /// Returns the activation data, from the application domain.
    /// </summary>
    [CanBeNull, ItemCanBeNull]
    public static string[] GetActivationData([NotNull] this AppDomain appDomain)
    {
        Always.RequiresNotNull(appDomain, nameof(appDomain));

        return null;

    } // GetActivationData

    /// <summary>
    /// Returns the command line arguments for the application setup ("primary process"), from the application domain.
    /// This makes it possible to pass arguments to RunDLL32-installed applications.
    /// </summary>
    [ItemNotNull, NotNull]
    public static string[] GetSetupCommandArguments([NotNull] this AppDomain appDomain,
        [NotNull] string defaultCommandParameters)
    {
        Always.RequiresNotNull(appDomain, nameof(appDomain));
        Always.RequiresNotNull(defaultCommandParameters, nameof(defaultCommandParameters));

        return GetSetupCommandArguments(appDomain, defaultCommandParameters, null);

    } // GetSetupCommandArguments

    /// <summary>
    /// Returns the command line arguments for the application setup ("primary process"), from the application domain.
    /// This makes it possible to pass arguments to RunDLL32-installed applications.
    /// </summary>
    [ItemNotNull, NotNull]
    public static string[] GetSetupCommandArguments([NotNull] this AppDomain appDomain,
        [NotNull] string defaultCommandParameters,
        [CanBeNull, ElementsNotNull] IReadOnlyDictionary<string, string> fileExtensionAssociationDictionary)
    {
        Always.RequiresNotNull(appDomain, nameof(appDomain));
        Always.RequiresNotNull(defaultCommandParameters, nameof(defaultCommandParameters));
        Always.RequiresNullOrAllNotNull(fileExtensionAssociationDictionary, nameof(fileExtensionAssociationDictionary));

        // This is the string that comes in the "activation link" string after the question mark and can look like:
        // "file:///%22/C:/Path/To/Document%3f.DOC%22?Param1%20Param2"
        // it is left to the callers to parse out the first part, the "file URL" 

        string commandLine = "";
        string fileUrlSection = commandLine;
        string commandParametersSection = "";
        int questionMarkPosition = commandLine.IndexOf('?');
        if (questionMarkPosition >= 0)
        {
            // The text is split at the first '?' before unescaping, so an escaped %3f inside the
            // path does not cause a split. Each half is then unescaped on its own.
            fileUrlSection = Uri.UnescapeDataString(commandLine.Left(questionMarkPosition));
            commandParametersSection = Uri.UnescapeDataString(commandLine.Mid(questionMarkPosition + 1));
        }

        // Get the "file association" string.
        var fileExtension = PathUtilities.SafeGetExtension(fileUrlSection);
        string commandParametersTemplate;
        // The extension lookup uses whatever key comparer the caller's dictionary was built with.
        if (fileExtension != null && fileExtensionAssociationDictionary != null &&
            fileExtensionAssociationDictionary.TryGetValue(fileExtension, out commandParametersTemplate))
        {
            // A matching file-association template replaces any parameters given after the '?'. %0
            // and %1 both become the file part, and %* and %~ are removed.
            commandParametersSection = commandParametersTemplate.Replace(
                new Dictionary<string, string>
                {
                    {@"%0", fileUrlSection},
                    {@"%1", fileUrlSection},
                    {@"%*", ""},
                    {@"%~", ""}
                }
            );
        }
        else if (String.IsNullOrEmpty(commandParametersSection))
        {
            commandParametersSection = defaultCommandParameters;
        }

        // An empty parameter string gives an empty array, never null.
        return ParseCommandParameters(commandParametersSection);

    } // GetSetupCommandArguments

    /// <summary>
    /// Splits up the command line parameters into arguments.
    /// Double quotes are removed.
    /// </summary>
    [ItemNotNull, NotNull]
    public static string[] ParseCommandParameters([NotNull] string commandParameters)
    {
        Always.RequiresNotNull(commandParameters, nameof(commandParameters));

        // A builder that is null means no argument is open. isInsideQuotes is only read while a
        // builder is open.
        var list = new List<string>();
        StringBuilder argumentBuilder = null;
        bool isInsideQuotes = false;
        for (int index = 0; index < commandParameters.Length; index++)
        {
            var ch = commandParameters[index];
            // No argument is open here, so spaces between arguments are skipped. Only ' '
            // separates arguments; tabs stay part of the text.
            if (argumentBuilder == null)
            {
                if (ch != ' ')
                {
                    // A quote is only treated as an opening quote at the start of an argument. A
                    // quote in the middle of an unquoted word is kept as a literal character.
                    if (ch == '"')
                    {
                        isInsideQuotes = true;
                        argumentBuilder = new StringBuilder();
                    }
                    else
                    {
                        isInsideQuotes = false;
                        argumentBuilder = new StringBuilder(StringUtilities.FromChar(ch));
                    }
                }
            }
            else if (isInsideQuotes)
            {
                // The closing quote ends the argument at once, even with no space after it. For
                // example `"a b"c` gives "a b" and "c", and `""` gives one empty argument.
                if (ch == '"')
                {
                    list.Add(argumentBuilder.ToString());
                    argumentBuilder = null;
                }
                else
                {
                    argumentBuilder.Append(ch);
                }
            }
            else if (ch == ' ')
            {
                list.Add(argumentBuilder.ToString());
                argumentBuilder = null;
            }
            else
            {
                argumentBuilder.Append(ch);
            }
        } // for

        // Flushes the last argument. An unclosed quote keeps everything after it as one argument,
        // for example `x "a b` gives "x" and "a b".
        if (argumentBuilder != null)
        {
            list.Add(argumentBuilder.ToString());
        }

        return list.ToArray();

    } // ParseCommandParameters

} // class AppDomainExtension

} // namespace BriviNex.BaseLib.Extensions.Internal

namespace BriviNex.BaseLib.Reflection.Utilities;

using Diagnostics;

[ComVisible(false)]
public static class AssemblyNameUtilities
{
    /// <summary>
    /// A field left empty or null in the definition acts as a wildcard. A field that is set in the
    /// definition must match the reference.
    /// </summary>
    public static bool ReferenceMatchesDefinition2([CanBeNull]
    AssemblyName? reference,
    [CanBeNull]
    AssemblyName? definition)
    {
        // Reference and definition are the same instance.
        if (ReferenceEquals(reference, definition))
        {
            return true;
        }

        // No more data in the reference assembly specification.
        if (definition is null)
        {
            return true;
        }

        // No reference assembly specification.
        if (reference is null)
        {
            return false;
        }

        // First off check to see if the base assembly names match.
        if (!string.IsNullOrEmpty(definition.Name))
        {
            if (reference.Name != definition.Name)
            {
                return false;
            }
        }

        // Check to verify that the cultures match.
        if (!string.IsNullOrEmpty(definition.CultureName))
        {
            if (reference.CultureName != definition.CultureName)
            {
                return false;
            }
        }

        // Check to verify that the version numbers match.
        if (definition.Version is not null)
        {
            // A reference without a version passes, because ?. yields null and null is not equal
            // to false.
            if (reference.Version?.Equals(definition.Version) == false)
            {
                return false;
            }
        }

        // Check the binding information.
        var defToken = definition.GetPublicKeyToken();
        // When the definition carries a public key token, the reference must carry the same bytes.
        if (defToken is not null)
        {
            var refToken = reference.GetPublicKeyToken();

            // Verify that the public key token exists in both definition and reference.
            if (refToken is null || !refToken.SequenceEqual(defToken))
            {
                return false;
            }

            try
            {
                // Force the public key token to be calculated...
                reference.GetPublicKeyToken();
            }
            catch (SecurityException)
            {
                return false;
            }
        }

        return true;
    }

    [CanBeNull]
    public static Exception? TryNew([NotNull]
    string stringAssemblyName,
    [CanBeNull]
    out AssemblyName? assemblyName)
    {
        Always.RequiresNotNull(stringAssemblyName);
        // An empty name is rejected before parsing, so only malformed names reach the catch.
        Always.Requires(!string.IsNullOrEmpty(stringAssemblyName));

        assemblyName = null;
        try
        {
            assemblyName = new AssemblyName(stringAssemblyName);
        }
        catch (FileLoadException exception)
        {
            // .NET Framework does not like two or more commas within the assembly name.
            return exception;
        }

        return null;
    }
}

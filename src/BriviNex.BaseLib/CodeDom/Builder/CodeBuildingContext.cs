using System.CodeDom;
using System.CodeDom.Compiler;

namespace BriviNex.BaseLib.CodeDom.Builder;

/// <summary>
/// The context of one code building run: the code provider, the line pragma for the generated statements, and the
/// variable names already taken.
/// </summary>
[ComVisible(false)]
public class CodeBuildingContext
{
	/// <summary>
	/// Initializes a new instance with the code provider.
	/// </summary>
	/// <param name="codeDomProvider">The code provider the code is built for.</param>
	public CodeBuildingContext([NotNull] CodeDomProvider codeDomProvider)
	{
		CodeDomProvider = codeDomProvider ?? throw new ArgumentNullException(nameof(codeDomProvider));
	}

	/// <summary>
	/// The code provider the code is built for.
	/// </summary>
	[NotNull]
	public CodeDomProvider CodeDomProvider { get; }

	/// <summary>
	/// The line pragma set on the generated statements, or <b>null</b> for none.
	/// </summary>
	[CanBeNull]
	public CodeLinePragma LinePragma { get; set; }

	/// <summary>
	/// Creates a variable name for an instance of the type, unique within this context: the type name with a lower-case
	/// first letter, followed by a sequence number.
	/// </summary>
	/// <param name="type">The type of the instance held by the variable.</param>
	/// <returns>The variable name.</returns>
	[NotNull]
	public string CreateVariableName([NotNull] Type type)
	{
		if (type is null)
			throw new ArgumentNullException(nameof(type));
		// Generic type names such as "List`1" lose their arity suffix.
		string typeName = type.Name;
		int backtickIndex = typeName.IndexOf('`');
		if (backtickIndex >= 0)
			typeName = typeName.Substring(0, backtickIndex);
		string baseName = char.ToLowerInvariant(typeName[0]) + typeName.Substring(1);
		string name;
		do
		{
			name = baseName + (++_variableCount).ToString(CultureInfo.InvariantCulture);
		}
		while (!_variableNames.Add(name) || !CodeDomProvider.IsValidIdentifier(name));
		return name;
	}

	private int _variableCount;

	[NotNull]
	private readonly HashSet<string> _variableNames = new(StringComparer.Ordinal);
}

using System.Collections.Generic;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.CommandLine
{

#region MemoryConfigureCommandLineOptions class

/// <summary>
/// A implementation of <see cref="IConfigureCommandLineOptions"/> that only stores the options in internal memory.
/// </summary>
/// <remarks>
/// This is a 'perceptual' class, which is not intended to be constructed by normal code.
/// This is used only through the <see cref="IConfigureCommandLineOptions"/> interface.
/// </remarks>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class MemoryConfigureCommandLineOptions : IConfigureCommandLineOptions
{
	/// <summary>
	/// A list of command-line parameters.
	/// </summary>
	[ItemNotNull]
	[NotNull]
	public List<ICommandLineParameter> ParameterList { get; } = new List<ICommandLineParameter>();

	/// <summary>
	/// A list of command-line options.
	/// </summary>
	[ItemNotNull]
	[NotNull]
	public List<ICommandLineOption> OptionList { get; } = new List<ICommandLineOption>();

	/// <summary>
	/// Clears the stored subject.
	/// </summary>
	public void Clear()
	{
		// Both lists are emptied. Items already copied to other targets are not affected.
		ParameterList.Clear();
		OptionList.Clear();
	}

	/// <summary>
	/// Copies the stored subject to the specified destination.
	/// </summary>
	/// <param name="other">A destination to copy the stored subject to.</param>
	public void CopyTo([NotNull] IConfigureCommandLineOptions other)
	{
		Always.RequiresNotNull(other, nameof(other));

		// Parameters are copied before options, each group in the order it was added. Duplicates
		// are copied again and again, because these lists never remove repeats.
		foreach (var item in ParameterList)
		{
			other.AddParameter(item);
		}

		foreach (var item in OptionList)
		{
			other.AddOption(item);
		}
	}

	/// <summary>
	/// Adds a command-line option.
	/// </summary>
	/// <param name="commandLineOption">A command-line option.</param>
	public void AddOption(ICommandLineOption commandLineOption)
	{
		Always.RequiresNotNull(commandLineOption, nameof(commandLineOption));

		// Adding does not check for duplicates, so the same option can appear more than once.
		OptionList.Add(commandLineOption);
	}

	/// <summary>
	/// Adds a command-line parameter.
	/// </summary>
	/// <param name="commandLineParameter">A command-line parameter.</param>
	public void AddParameter(ICommandLineParameter commandLineParameter)
	{
		Always.RequiresNotNull(commandLineParameter, nameof(commandLineParameter));

		ParameterList.Add(commandLineParameter);
	}
}

#endregion // MemoryConfigureCommandLineOptions class

} // namespace BriviNex.BaseLib.CommandLine

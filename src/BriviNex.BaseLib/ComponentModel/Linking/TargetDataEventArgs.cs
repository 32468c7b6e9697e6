using BriviNex.BaseLib.Testing;
namespace BriviNex.BaseLib.ComponentModel.Linking;

/// <summary>
/// Contains Object-typed event data for Object-typed target object.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[DisplayName("Target Data Event Arguments")]
[Description("Contains Object-typed event data for Object-typed target object.")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[Designable]
public class TargetDataEventArgs : DataEventArgs
{
    /// <summary>
    /// Initializes a new instance of the <see cref="TargetDataEventArgs"/> class.
    /// </summary>
    public TargetDataEventArgs()
        : this(null, null)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TargetDataEventArgs"/> class.
    /// </summary>
    /// <param name="data">The data associated with the event.</param>
    /// <param name="targetObject">The target object of the linking.</param>
    public TargetDataEventArgs(object? data, object? targetObject)
        : base(data, targetObject)
    {
        // The setter is private, so the target is fixed at construction; the parameterless
        // constructor leaves both data and target null.
        this.TargetObject = targetObject;
    }

    /// <summary>
    /// The target object of the linking.
    /// </summary>
    [DefaultValue(null)]
    [DisplayName("Target Object")]
    [Description("The target object of the linking.")]
    [CanBeNull]
    public object? TargetObject { get; private set; }
}

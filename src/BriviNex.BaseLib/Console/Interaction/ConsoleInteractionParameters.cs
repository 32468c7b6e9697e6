#pragma warning disable 1591

namespace BriviNex.BaseLib.Console.Interaction
{

#region Used namespaces

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Console.Interaction.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;

#endregion


/// <summary>
/// Contains parameters for console interaction.
/// </summary>
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[ComVisible(true)]
[ComDefaultInterface(typeof(_ConsoleInteractionParameters))]
[Description("Contains parameters for console interaction.")]
[Designable]
[DisplayName("Console Interaction Parameters")]
[Guid("CCD03429-F735-43B8-A023-8E4C5344478A")]
[Instances("BriviNex.BaseLibFactory.Console.Interaction.ConsoleInteractionParametersInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Instances(typeof(ConsoleInteractionParameters))]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public class ConsoleInteractionParameters : Parameters, _ConsoleInteractionParameters
{
    /// <summary>
    /// Shared by Reset, the XML reader and the XML writer as the fallback value, so changing it
    /// moves the default in all three places at once.
    /// </summary>
    public const bool DefaultColorizeOutput = true;


    #region Constructor, Copy Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="ConsoleInteractionParameters"/> class.
    /// </summary>
    public ConsoleInteractionParameters()
    {
        // Reset is virtual, so a derived override runs here before the derived constructor body
        // has set its own fields.
        Reset();
    }


    /// <summary>
    /// Initializes a new instance of the <see cref="ConsoleInteractionParameters"/> class
    /// as a deep copy of another instance.
    /// </summary>
    /// <param name="consoleInteractionParameters">The instance to copy.</param>
    public ConsoleInteractionParameters([NotNull] ConsoleInteractionParameters consoleInteractionParameters)
        : base(Always.PassThroughNonNull(consoleInteractionParameters, nameof(consoleInteractionParameters)))
    {
        Always.RequiresNotNull(consoleInteractionParameters, nameof(consoleInteractionParameters));
        // Reset runs first so any value not copied below starts from its default rather than the
        // type's zero value.
        Reset();
        ColorizeOutput = consoleInteractionParameters.ColorizeOutput;
    }

    #endregion


    #region Serialization support

    /// <summary>
    /// Initializes a new instance of the <see cref="ConsoleInteractionParameters"/> class from
    /// serialized data.
    /// </summary>
    /// <param name="info">The serialization information.</param>
    /// <param name="context">The serialization context.</param>
    protected ConsoleInteractionParameters(
        [NotNull] SerializationInfo info,
        StreamingContext context)
        :
        base(Always.PassThroughNonNull(info, nameof(info)), context)
    {
        Always.RequiresNotNull(info, nameof(info));

        // The key must match the name written in GetObjectData; a missing key makes this
        // constructor throw instead of falling back to the default.
        ColorizeOutput = info.GetBoolean("ColorizeOutput");
    }

    #endregion


    #region Operators

    /// <summary>
    /// Delegates to object.Equals, which handles two nulls (true) and one null (false) before
    /// calling the virtual Equals override.
    /// </summary>
    public static bool operator ==([CanBeNull] ConsoleInteractionParameters left,
        [CanBeNull] ConsoleInteractionParameters right)
    {
        return Equals(left, right);
    }


    public static bool operator !=([CanBeNull] ConsoleInteractionParameters left,
        [CanBeNull] ConsoleInteractionParameters right)
    {
        return !Equals(left, right);
    }
    #endregion


    #region Public data

    #region Public "standard instances"

    /// <summary>
    /// Gets a "standard instance" containing the default set of parameters used by this type.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static ConsoleInteractionParameters Default
    {
        // A fresh instance on every get, so a caller changing the result never alters the default
        // that later callers see.
        get { return new ConsoleInteractionParameters(); }
    }

    #endregion

    #endregion


    #region Public properties

    /// <summary>
    /// Gets the alternate foreground color used for information and progress.
    /// </summary>
    [DefaultValue(ConsoleColor.Green)]
    [Description("The alternate foreground color used for information and progress.")]
    [DisplayName("Alternate Foreground Color")]
    public ConsoleColor AlternateForegroundColor
    {
        // The value returned here differs from the value in the DefaultValue attribute, so
        // designers and tests reading the attribute see a different color from the one used.
        get { return ConsoleColor.DarkGreen; }
    }


    /// <summary>
    /// Determines whether the console output will be colorized.
    /// </summary>
    [DataMember]
    [DefaultValue(DefaultColorizeOutput)]
    [Description("Determines whether the console output will be colorized.")]
    [DisplayName("Colorize Output")]
    [PropertyBehavior(true)]
    [ValidValue(false)]
    [ValidValue(true)]
    public bool ColorizeOutput { [Pure] get; set; }


    /// <summary>
    /// Gets the foreground color used for errors.
    /// </summary>
    /// <value>The foreground color used for errors.</value>
    [DefaultValue(ConsoleColor.Red)]
    [Description("The foreground color used for errors.")]
    [DisplayName("Error Foreground Color")]
    public ConsoleColor ErrorForegroundColor
    {
        get { return ConsoleColor.Red; }
    }


    /// <summary>
    /// Gets the foreground color used for prompts.
    /// </summary>
    [DefaultValue(ConsoleColor.Black)]
    [Description("The foreground color used for prompts.")]
    [DisplayName("Prompt Foreground Color")]
    public ConsoleColor PromptForegroundColor
    {
        get { return ConsoleColor.Black; }
    }



    /// <summary>
    /// Gets the foreground color used for warnings.
    /// </summary>
    [DefaultValue(ConsoleColor.Yellow)]
    [Description("The foreground color used for warnings.")]
    [DisplayName("Warning Foreground Color")]
    public ConsoleColor WarningForegroundColor
    {
        get { return ConsoleColor.Yellow; }
    }

    #endregion


    #region Public methods

    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    /// <param name="obj">The object to compare with the current object.</param>
    /// <returns>
    /// true if the specified object  is equal to the current object; otherwise, false.
    /// </returns>
    public override bool Equals(object? obj)
    {
        // The null, same-reference and exact-type checks must come before the cast below; without
        // the type check a derived instance could compare equal to its base.
        if (ReferenceEquals(null, obj))
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj.GetType() != GetType())
        {
            return false;
        }

        return Equals((ConsoleInteractionParameters)obj);
    }

    /// <summary>
    /// Returns a hash code for this instance.
    /// </summary>
    /// <returns>
    /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
    /// </returns>
    public override int GetHashCode()
    {
        // Combines the base hash with the one field that Equals compares, so instances that are
        // equal also hash equally.
        return ((base.GetHashCode() * 397) ^ ColorizeOutput.GetHashCode());
    }


    /// <summary>
    /// Resets the parameters to their default values.
    /// </summary>
    public virtual void Reset()
    {
        // Only ColorizeOutput is stored; the color properties are fixed getters and have nothing
        // to reset.
        ColorizeOutput = true;
    }


    /// <summary>
    /// A human-readable description of the console interaction parameters.
    /// </summary>
    /// <returns>A human-readable description of the console interaction parameters.</returns>
    public override string ToString()
    {
        return "Console Interaction Parameters";
    }

    #endregion


    #region ICloneable Members

    /// <summary>
    /// Creates a new object that is a deep copy of the current instance.
    /// </summary>
    public override object Clone()
    {
        return DeepClone();
    }

    #endregion


    #region ISerializable Members

    /// <summary>
    /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
    /// </summary>
    /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
    /// <param name="context">The destination for this serialization.</param>
    public override void GetObjectData(
        [NotNull] SerializationInfo info,
        StreamingContext context)
    {
        Always.RequiresNotNull(info, nameof(info));

        // The base writes its values first, so every key added here must differ from the base's
        // keys or AddValue throws on the duplicate.
        base.GetObjectData(info, context);

        info.AddValue("ColorizeOutput", ColorizeOutput);
    }

    #endregion


    #region _ConsoleInteractionParameters Members

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _ConsoleInteractionParameters.DisplayString
    {
        get { return ToString(); }
    }


    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [IgnoreDataMember]
    string _ConsoleInteractionParameters.StandardName
    {
        // Forwarded through the base interface so that both COM views read and write the same
        // stored name.
        get { return ((_Parameters)this).StandardName; }
        set { ((_Parameters)this).StandardName = value; }
    }


    /// <summary>
    /// Explicit implementation, so COM callers get GetType through the interface while managed
    /// callers still use object.GetType.
    /// </summary>
    Type _ConsoleInteractionParameters.GetType()
    {
        return base.GetType();
    }

    #endregion


    #region Private methods and properties

    /// <summary>
    /// Callers must check for null and exact type first, as the object overload does; this overload
    /// throws on null instead of returning false.
    /// </summary>
    protected bool Equals([NotNull] ConsoleInteractionParameters other)
    {
        Always.RequiresNotNull(other, nameof(other));

        return (
            base.Equals(other) &&
            (ColorizeOutput == other.ColorizeOutput)
            );
    }


    /// <inheritdoc/>
    protected override void ReadXmlElement(XmlReader reader)
    {
        Always.RequiresNotNull(reader, nameof(reader));

        base.ReadXmlElement(reader);

        // A missing element yields DefaultColorizeOutput, so older XML without this element still
        // loads.
        ColorizeOutput = reader.ReadElementContentAsBooleanWithDefault("ColorizeOutput", XmlNs, DefaultColorizeOutput);
    }


    protected override void WriteXmlElement(XmlWriter writer)
    {
        Always.RequiresNotNull(writer, nameof(writer));

        base.WriteXmlElement(writer);

        // Takes the default so the writer can skip the element when the value equals it; the
        // reader then restores that same default.
        writer.WriteElementStringAsBooleanWithDefault("ColorizeOutput", XmlNs, ColorizeOutput, DefaultColorizeOutput);
    }


    /// <summary>
    /// The following internal settings are fixed values with no setter, and they are not serialized
    /// or reset.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool DenseLines
    {
        get { return false; }
    }


    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool MarkWithheldOutput
    {
        get { return true; }
    }


    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal ConsoleColor PromptBackgroundColor
    {
        get { return ConsoleColor.Cyan; }
    }


    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal ConsoleColor UserInputForegroundColor
    {
        get { return ConsoleColor.Cyan; }
    }


    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs
    {
        // Both the XML reader and writer use this namespace, so elements written under it can be
        // found again when read back.
        get { return ObjectUtilities.DataContractStaticNamespace(this); }
    }


    [NotNull]
    private ConsoleInteractionParameters DeepClone()
    {
        // Goes through the copy constructor, so a Clone copies exactly the fields that constructor
        // copies.
        return new ConsoleInteractionParameters(this);
    }

    #endregion
}

}

#pragma warning restore 1591

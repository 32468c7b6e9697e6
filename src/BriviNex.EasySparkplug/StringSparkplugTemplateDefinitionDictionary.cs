using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Internal;
namespace BriviNex.EasySparkplug
{
	/// <summary>
	/// A dictionary of Sparkplug template definitions, indexed by string keys (template definition names).
	/// </summary>
	[Serializable]
	[Description("A dictionary of Sparkplug template definitions, indexed by string keys (template definition names).")]
	[ElementsNotNull]
	[ExceptionContractAnnotation]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.473.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Designable]
	[DisplayName("String Sparkplug Template Definition Dictionary")]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public sealed class StringSparkplugTemplateDefinitionDictionary : Dictionary<string, SparkplugTemplateDefinition>, IStringSparkplugTemplateDefinitionReadOnlyDictionary
	{
		/// <summary>
		/// Initializes a new instance of the class.
		/// </summary>
		[ThrowsNothing]
		public StringSparkplugTemplateDefinitionDictionary()
		{
		}

		/// <summary>
		/// Initializes a new instance of the class.
		/// </summary>
		/// <param name="dictionary">
		/// The source dictionary. A deep copy of all contained keys and values is performed.
		/// </param>
		[Throws(typeof(ArgumentNullException))]
		public StringSparkplugTemplateDefinitionDictionary([ItemNotNull] [NotNull] IStringSparkplugTemplateDefinitionReadOnlyDictionary dictionary)
		{
			// Validated before any entry is added, so a null argument throws without leaving a
			// partly filled dictionary.
			Always.RequiresAllNotNull(dictionary, "dictionary");
			// Each value is copied through the SparkplugTemplateDefinition constructor so the new
			// dictionary shares no definition objects with the source; string keys are immutable
			// and need no copy.
			dictionary.ForAll(pair => Add(pair.Key, new SparkplugTemplateDefinition(pair.Value)));
		}

		// ReSharper disable once UnusedParameter.Local
		/// <summary>
		/// Initializes a new instance of the class.
		/// </summary>
		/// <param name="info">The serialization information object.</param>
		/// <param name="context">The structure that contains contextual information about the source or destination.</param>
		[Throws(typeof(ArgumentNullException))]
		[Throws(typeof(SerializationException))]
		private StringSparkplugTemplateDefinitionDictionary([NotNull] SerializationInfo info,
			StreamingContext context) : base(Check.PassThroughNonNull(info, "info"), context)
		{
		}
		#region Operator == and !=

		/// <summary>
		/// Returns true if <paramref name="left"/> has identical value to <paramref name="right"/>.
		/// </summary>
		/// <param name="left">The first operand.</param>
		/// <param name="right">The second operand.</param>
		/// <returns>
		/// Whether <paramref name="left"/> has identical value to <paramref name="right"/>.
		/// </returns>
		[ThrowsNothing]
		public static bool operator ==([CanBeNull] StringSparkplugTemplateDefinitionDictionary left,
			[CanBeNull] StringSparkplugTemplateDefinitionDictionary right)
		{
			// ReferenceEquals is used instead of ==, which would call this operator again; it also
			// covers both operands being null.
			if (ReferenceEquals(left, right))
				return true;
			// With the same-instance and both-null cases handled, a single null operand means the
			// two differ.
			if (left is null)
				return false;
			if (right is null)
				return false;
			return left.Equals(right);
		}
		/// <summary>
		/// Returns true unless <paramref name="left"/> has identical value to <paramref name="right"/>
		/// </summary>
		/// <param name="left">The first operand.</param>
		/// <param name="right">The second operand.</param>
		/// <returns>
		/// Whether <paramref name="left"/> has different value than <paramref name="right"/>
		/// </returns>
		[ThrowsNothing]
		public static bool operator !=([CanBeNull] StringSparkplugTemplateDefinitionDictionary left,
			[CanBeNull] StringSparkplugTemplateDefinitionDictionary right)
		{
			// Defined through == so the two operators can never disagree.
			return !(left == right);
		}

		#endregion
		#region Static predefined value(s)

		/// <summary>
		/// Gets the value of the empty dictionary.
		/// </summary>
		/// <remarks>
		/// <para>
		/// Note that while the property provides a getter only, a new instance is returned every time the property is accessed,
		/// therefore the value returned should not be modified.
		/// </para>
		/// </remarks>
		[ThrowsNothing]
		[NotNull]
		[ElementsNotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public static StringSparkplugTemplateDefinitionDictionary Empty => new StringSparkplugTemplateDefinitionDictionary();

		#endregion
		#region Overridden methods

		/// <summary>
		/// Determines whether this instance and a specified object have the same value.
		/// </summary>
		/// <param name="obj">The other object to test.</param>
		/// <returns>
		/// True if <paramref name="obj"/> is a StringSparkplugTemplateDefinitionDictionary and has the
		/// same value as this instance; otherwise, false.
		/// </returns>
		[MustUseReturnValue]
		public override bool Equals([CanBeNull] object obj)
		{
			// An exact type match is required, so a plain Dictionary with the same entries never
			// compares equal to this one.
			if ((obj is null) || (GetType() != obj.GetType()))
				return false;
			var other = (StringSparkplugTemplateDefinitionDictionary)obj;
			return this.ContentEquals(other);
		}

		/// <summary>
		/// Returns a hash code for this instance.
		/// </summary>
		/// <returns>
		/// A hash code for this object.
		/// </returns>
		[MustUseReturnValue]
		public override int GetHashCode()
		{
			// Keys and values are hashed as separate sequences and combined with XOR, so the hash
			// comes from content, not identity, and stays consistent with Equals, which compares
			// by content.
			return Keys.HashCodeOfElements(false) ^ Values.HashCodeOfElements(false);
		}

		/// <summary>
		/// Returns a string representation of this instance.
		/// </summary>
		/// <returns>
		/// A string that represents this object.
		/// </returns>
		[MustUseReturnValue]
		public override string ToString()
		{
			// Formatting uses the current culture, so the text can differ between machines and is
			// meant for display only.
			return "Sparkplug template definitions: " + this.ToStringWithCount(CultureInfo.CurrentCulture, ArrayFormattingParameters.FirstElement);
		}


		/// <summary>
		/// Populates a System.Runtime.Serialization.SerializationInfo with the data needed to serialize this instance.
		/// </summary>
		/// <param name="info">The serialization information object.</param>
		/// <param name="context">The structure that contains contextual information about the source or destination.</param>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Checked here so a null info is rejected before the base class writes any data.
			Always.RequiresNotNull(info, "info");
			base.GetObjectData(info, context);
		}
		#endregion
	}
}

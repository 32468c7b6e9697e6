/*
 * Holds two settings that describe how a type name is formatted: a sequence of namespaces and a
 * TypeNameFormat choice. The namespace setter rejects null, and the object invariant requires the
 * backing field to be non-null. The TypeNameFormat setter stores the value and then passes the
 * property name to OnPropertyChanged. ResetImportedNamespaces and
 * ShouldSerializeImportedNamespaces follow the System.ComponentModel naming pattern that designers
 * find by reflection: resetting assigns an empty sequence, and serialization is wanted only while
 * the sequence has at least one element.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

#endregion

namespace BriviNex.BaseLib.Extensions
{
	/// <summary>
	/// Specifies how a type name gets formatted.
	/// </summary>
	/// <seealso cref="ObjectExtension.FormatToString"/>
	/// <seealso cref="TypeExtension.Name"/>
	[ComVisible(false)]
	[Designable]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[CLSCompliant(true)]
	public class TypeNameFormatInfo : INotifyPropertyChanged
	{
		#region Property ImportedNamespaces

		/// <summary>
		/// Must never be null, as ObjectInvariant requires.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull] private IEnumerable<string> _importedNamespaces;

		/// <summary>
		/// Specifies namespaces that is not displayed in type name if <see cref="TypeNameFormat"/> is set to <see cref="TypeNameFormat.QualifiedAsNeeded"/>.
		/// </summary>
		[NotNull]
		[Description("Specifies namespaces that is not displayed in type name if TypeNameFormat is set to TypeNameFormat.QualifiedAsNeeded.")]
		[Editor("BriviNex.BaseLib.Design.StringEnumerableEditor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
		[TypeConverter(typeof(TypeConverter))]
		[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_TypeNameFormat")]
		[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_QualifiedAsNeeded")]
		[BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
		[SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
		public IEnumerable<string> ImportedNamespaces
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<IEnumerable<string>>();
				return null; // dummy
			}
			set
			{
				// Null is rejected so that callers such as GetHashCode and
				// ShouldSerializeImportedNamespaces can call members on the sequence without a
				// null check.
				ContractUtils.RequiresNotNull(value, "value");
			}
		}

		#endregion

		#region Property TypeNameFormat

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private TypeNameFormat _typeNameFormat;

		/// <summary>
		/// Determines type name format.
		/// </summary>
		[Description("Determines type name format.")]
		[DefaultValue(TypeNameFormat.QualifiedAsNeeded)]
		public TypeNameFormat TypeNameFormat
		{
			get { return _typeNameFormat; }
			set
			{
				// The value is stored before the notification, so anything reached through
				// OnPropertyChanged reads the new format.
				_typeNameFormat = value;
				OnPropertyChanged("TypeNameFormat");
			}
		}

		#endregion

		public override int GetHashCode()
		{
			// Combines the two parts with XOR. The namespace part is the hash of the sequence
			// object itself, not of its elements.
			return ImportedNamespaces.GetHashCode() ^ TypeNameFormat.GetHashCode();
		}

		/// <summary>
		/// Returns string representation of the object.
		/// </summary>
		public override string ToString()
		{
			// Only the format is shown; imported namespaces are left out.
			return TypeNameFormat.ToString();
		}

		#region Events

		#region Event PropertyChanged

		/// <summary>
		/// Occurs when a property value changes.
		/// </summary>
		[Browsable(false)]
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		#endregion

		#endregion Events

		private void OnPropertyChanged([NotNull] string propertyName)
		{
			ContractUtils.RequiresNotNull(propertyName, "propertyName"); 

		}

		private void ResetImportedNamespaces()
		{
			// An empty sequence, not null, keeps the non-null rule and makes
			// ShouldSerializeImportedNamespaces return false, so a reset value is not persisted.
			ImportedNamespaces = Enumerable.Empty<string>();
		}

		private bool ShouldSerializeImportedNamespaces()
		{
			// For example, the sequence { "System" } gives true, while an empty sequence gives
			// false.
			return ImportedNamespaces.Any();
		}


		/// <summary>
		/// The Code Contracts tools recognise this method by its attribute and check the invariant
		/// at the end of each public member.
		/// </summary>
		[ContractInvariantMethod]
		[UsedImplicitly]
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		private void ObjectInvariant()
		{
			Contract.Invariant(_importedNamespaces != null);
		}
	}
}

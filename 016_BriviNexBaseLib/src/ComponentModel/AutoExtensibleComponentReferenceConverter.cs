using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Reflection;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.BaseLib.ComponentModel
{
	/// <summary>
	/// Type converter to convert between component references of a class or its descendants.
	/// May auto-extend itself to support conversion of extending components.
	/// </summary>
	internal class AutoExtensibleComponentReferenceConverter<T> : ComponentReferenceConverter<T>
	{
		// Field naming style changed, because property of the same normal name already exists.
		[CanBeNull]
		private TypeConverter[] _extensibleConverters;
		/// <summary>
		/// Starts true so the first call builds the list; after that it is false when nothing was
		/// found, and the scan is skipped.
		/// </summary>
		private bool _anyExtensibleConverter = true;

		/// <summary>
		/// Determines if this converter can convert from a given source type.
		/// </summary>
		[SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId = "0#")]
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			PublicNoContract.RequiresNotNull(sourceType, "sourceType");
			if (this._anyExtensibleConverter)
			{
				// The first extension converter that accepts the source type wins, and the base
				// converter is only asked after them.
				foreach (TypeConverter tc in this.ExtensibleConverters)
				{
					Contract.Assume(tc != null);
					if (tc.CanConvertFrom(context, sourceType))
					{
						return true;
					}
				}
			}
			return base.CanConvertFrom(context, sourceType);
		}

		/// <summary>
		/// Converts the given value object to the specified type, using the specified context and culture information.
		/// </summary>
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			// A null value has no type to match, so it goes straight to the base converter.
			if (this._anyExtensibleConverter && value != null)
			{
				foreach (TypeConverter tc in this.ExtensibleConverters)
				{
					Contract.Assume(tc != null);
					if (tc.CanConvertFrom(context, value.GetType()))
					{
						object result = tc.ConvertFrom(context, culture, value);
						// A null result is taken as no conversion and the next converter is tried.
						if (result != null)
						{
							return result;
						}
					}
				}
			}
			return base.ConvertFrom(context, culture, value);
		}

		[NotNull]
		private TypeConverter[] ExtensibleConverters
		{
			get
			{
				// Built once, on first use. Assemblies loaded later are not seen, and two threads
				// may each build the list, with the last one kept.
				if (this._extensibleConverters == null)
				{
					List<TypeConverter> list = new List<TypeConverter>();
					foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
					{
						if (!ObjectUtilities.IsNull(assembly))
						{
							Contract.Assert(assembly != null);
							// This assembly needs to be skipped, otherwise we would get a stack overflow.
							if (assembly != this.GetType().Assembly)
							{
								// Accept only assemblies in the same "family".
								// Using the following more specific condition so that it does not accept
								// other assemblies of the family (which are in practice unlikely to give us any
								// useful type converter anyway).
								if (String.Equals(assembly.FullName, "BriviNex.BaseLibPresentation", StringComparison.Ordinal) ||
								    assembly.FullName.StartsWith("BriviNex.BaseLibPresentation,", StringComparison.Ordinal))
								{
									// GetTypes throws ReflectionTypeLoadException if any type in
									// the assembly fails to load.
									foreach (Type type in assembly.GetTypes())
									{
										if (!ObjectUtilities.IsNull(type))
										{
											Contract.Assert(type != null);
											// Looking for a class that is an auto-extensible converter, i.e. has the following form:
											// "XyzAutoExtensibleComponentReferenceConverter" where "Xyz" is the name of the component type.
											if (type.Name.EndsWith("AutoExtensibleComponentReferenceConverter",
											     StringComparison.Ordinal))
											{
												// Only types with a public constructor taking a Type
												// are used; they are built for T, and any other
												// match is skipped because of the null check.
												var customTypeConverter =
													(type.GetConstructor(new[] {typeof (Type)})?.Invoke(new object[] {typeof (T)}))
													as TypeConverter;
												if (customTypeConverter != null)
												{
													list.Add(customTypeConverter);
												}
											}
										}
									}
								}
							}
						}
					}
					this._extensibleConverters = list.ToArray();
					this._anyExtensibleConverter = this._extensibleConverters.Length != 0;
				}
				TypeConverter[] result = this._extensibleConverters;
				Contract.Ensures(result != null);
				return result;
			}
		}
	}
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BriviNex.BaseLib.ComponentModel.Linking;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.BaseLib.LiveMapping.Extensions;
using BriviNex.BaseLib.Reflection.Extensions;
using Xunit;
using Assert = Xunit.Assert;

namespace BriviNex.Tests.BaseLib
{
	public class LiveMappingTests
	{
		[Fact]
		public void Attributed_object_is_mapped_through_its_members_and_receives_values_by_path()
		{
			var boiler = new Boiler();
			var mapper = new PathMapper();

			mapper.Map(boiler);

			// Each member got its own context: the pump's item lies under the pump, not under the sibling.
			Assert.Equal(new[] { "/Pump/Speed", "/Temperature" },
				mapper.Mappings.Select(mapping => ((PathSource)mapping.MappingSource).Path).OrderBy(path => path));
			mapper.Deliver(new Dictionary<string, object> { { "/Temperature", 21.5 }, { "/Pump/Speed", 1200 } });
			Assert.Equal(21.5, boiler.Temperature);
			Assert.NotNull(boiler.Pump);
			Assert.Equal(1200, boiler.Pump.Speed);

			// Meta-members: the parent object, and the mappings made directly on the object.
			Assert.Same(boiler, boiler.Pump.Parent);
			Assert.Null(boiler.Parent);
			var speedMapping = Assert.Single(boiler.Pump.Mappings);
			Assert.Contains("fast", speedMapping.MappingTags);
			Assert.True(speedMapping.BelongsTo(boiler, true));
			Assert.False(speedMapping.BelongsTo(boiler, false));

			mapper.Unmap();
			Assert.Empty(mapper.Mappings);
			Assert.Empty(mapper.Sources);
		}

		[Fact]
		public void Type_without_mapping_definition_is_refused()
		{
			Assert.Throws<MappingException>(() => new PathMapper().Map(new object()));
		}

		// A small provider: [PathType] classes, [PathItem] members become mappings with a source named by path,
		// [PathFolder] members are mapped through.

		[AttributeUsage(AttributeTargets.Class)]
		private sealed class PathTypeAttribute : Attribute
		{
		}

		[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
		private sealed class PathItemAttribute : Attribute
		{
			public PathItemAttribute(string name) => Name = name;
			public string Name { get; }
		}

		[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
		private sealed class PathFolderAttribute : Attribute
		{
			public PathFolderAttribute(string name) => Name = name;
			public string Name { get; }
		}

		[PathType]
		private sealed class Boiler : MappedObject
		{
			[PathItem("Temperature")]
			public double Temperature;

			[PathFolder("Pump")]
			public Pump Pump { get; set; }
		}

		[PathType]
		private sealed class Pump : MappedObject
		{
			[PathItem("Speed"), MappingTag("fast")]
			public int Speed { get; set; }
		}

		private sealed class PathMemberDefinition : AbstractMemberMappingDefinition
		{
			public PathMemberDefinition(string name) : base(name)
			{
			}

			public string ItemName { get; private set; }
			public string FolderName { get; private set; }

			public override bool ShouldLoadFromMemberInfo(MemberInfo memberInfo) =>
				memberInfo.HasCustomAttribute(typeof(PathItemAttribute)) ||
				memberInfo.HasCustomAttribute(typeof(PathFolderAttribute)) ||
				base.ShouldLoadFromMemberInfo(memberInfo);

			public override void LoadFromMemberInfo(MemberInfo memberInfo, AbstractMappingProvider mappingProvider)
			{
				base.LoadFromMemberInfo(memberInfo, mappingProvider);
				ItemName = memberInfo.GetCustomAttribute<PathItemAttribute>()?.Name;
				FolderName = memberInfo.GetCustomAttribute<PathFolderAttribute>()?.Name;
			}
		}

		private sealed class PathTypeDefinition : AbstractTypeMappingDefinition
		{
			public override bool ShouldLoadFromType(Type type) => type.IsDefined(typeof(PathTypeAttribute), true);

			protected override AbstractMemberMappingDefinition NewMemberMappingDefinition(string name) =>
				new PathMemberDefinition(name);
		}

		private sealed class PathContext : AbstractMappingContext
		{
			public PathContext()
			{
			}

			private PathContext(PathContext template) : base(template) => Path = template.Path;

			public string Path { get; private set; } = "";

			public override object Clone() => new PathContext(this);

			public override void ApplyMemberMappingDefinition(AbstractMemberMappingDefinition memberMappingDefinition)
			{
				base.ApplyMemberMappingDefinition(memberMappingDefinition);
				var definition = (PathMemberDefinition)memberMappingDefinition;
				string name = definition.ItemName ?? definition.FolderName;
				if (name != null)
					Path += "/" + name;
			}
		}

		private sealed class PathSource : AbstractMappingSource
		{
			public PathSource(string path) => Path = path;
			public string Path { get; }
		}

		private sealed class PathMapping : AbstractMapping
		{
			public PathMapping(AbstractMapping parent) : base(parent)
			{
			}
		}

		private sealed class PathProvider : AbstractMappingProvider
		{
			public override AbstractMappingContext CreateMappingContext(AbstractMappingContext mappingContextTemplate) =>
				(AbstractMappingContext)mappingContextTemplate?.Clone() ?? new PathContext();

			public override AbstractTypeMappingDefinition NewTypeMappingDefinition() => new PathTypeDefinition();

			protected override void CollectMemberMappings(AbstractMemberMappingDefinition memberMappingDefinition, Type targetType,
				object targetObject, MemberInfo memberInfo, AbstractMappingContext mappingContext, AbstractMapper mapper)
			{
				base.CollectMemberMappings(memberMappingDefinition, targetType, targetObject, memberInfo, mappingContext, mapper);
				var definition = (PathMemberDefinition)memberMappingDefinition;
				if (definition.ItemName != null)
					mapper.DefineMapping(new PathSource(((PathContext)mappingContext).Path), new PathMapping(mappingContext.ParentMapping),
						new ObjectMemberLinkingTarget(targetType, targetObject, memberInfo), definition.MappingTags);
				else if (definition.FolderName != null)
					MapThroughMember(memberMappingDefinition, targetType, targetObject, memberInfo, mappingContext, mapper);
			}
		}

		private sealed class PathMapper : AbstractMapper
		{
			public PathMapper() : base(new PathProvider(), null)
			{
			}

			public IEnumerable<AbstractMappingSource> Sources => MappingSources.Keys;

			public void Deliver(IDictionary<string, object> values)
			{
				foreach (AbstractMapping mapping in Mappings)
				{
					object value = values[((PathSource)mapping.MappingSource).Path];
					mapping.SetTargetValue(value.GetType(), value);
				}
			}
		}
	}
}

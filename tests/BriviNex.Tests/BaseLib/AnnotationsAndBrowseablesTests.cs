using System;
using System.Collections.Generic;
using System.Linq;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.ComInterop.Database;
using BriviNex.BaseLib.Runtime.Serialization;
using Xunit;
using Assert = Xunit.Assert;

namespace BriviNex.Tests.BaseLib
{
	public class AnnotationsAndBrowseablesTests
	{
		[Fact]
		public void Annotation_attributes_keep_the_type_names_they_are_given()
		{
			var dictionary = new DictionaryAttribute("System.String", "System.Int32");
			var membersFrom = new MembersFromAttribute("System.Linq.Enumerable");
			var set = new SetAttribute("System.Text.Encoding");

			Assert.Equal("System.String", dictionary.KeyTypeName);
			Assert.Equal("System.Int32", dictionary.ValueTypeName);
			Assert.Equal("System.Linq.Enumerable", membersFrom.SourceTypeName);
			Assert.Equal("System.Text.Encoding", set.ElementTypeName);
			// Hashing reads the stored names.
			dictionary.GetHashCode();
			membersFrom.GetHashCode();
			set.GetHashCode();
		}

		[Fact]
		public void Leaves_to_branches_does_not_report_a_branch_of_the_base_as_a_leaf()
		{
			var branch = "branch";
			var leaf = new Version(1, 0);
			var browseable = new LeavesToBranchesBrowseable(
				new EnumeratedBrowseable(new object[] { branch }, new object[] { leaf }), new[] { typeof(int) }, false);

			Assert.False(browseable.IsLeaf(this, branch));
			Assert.True(browseable.IsLeaf(this, leaf));
		}

		[Fact]
		public void Type_restricted_browseable_treats_the_root_parent_as_rejected()
		{
			var browseable = new RestrictedParentNodeBrowseable(
				new EnumeratedBrowseable(new object[] { "branch" }, new object[] { "leaf" }), new[] { typeof(Version) });

			browseable.BrowseBranches(null, null, out IEnumerable<object> branches, out IEnumerable<Exception> exceptions);

			Assert.Empty(branches);
			Assert.Empty(exceptions);
			Assert.False(browseable.IsSelectable(null, "branch"));
		}

		[Fact]
		public void Copied_com_class_registration_keeps_its_name_and_type_library()
		{
			var source = new ComClassRegistration(Guid.NewGuid(), "Vendor.Server.1", "Vendor.Server")
			{
				HumanReadableName = "Vendor Server",
				TypeLibId = Guid.NewGuid(),
			};

			var copy = new ComClassRegistration(source);

			Assert.Equal("Vendor Server", copy.HumanReadableName);
			Assert.Equal(source.TypeLibId, copy.TypeLibId);
			Assert.Equal(source, copy);
		}

		[Fact]
		public void Var_type_survives_a_binary_round_trip()
		{
			var copy = SerializationUtilities.CloneBinary(new VarType(VarTypes.I4));

			Assert.Equal(VarTypes.I4, copy.InternalValue);
		}

		[Fact]
		public void Var_type_rejects_a_numerical_value_out_of_range()
		{
			var varType = new VarType(VarTypes.I4);

			Assert.Throws<ArgumentOutOfRangeException>(() => varType.NumericalValue = -1);
			Assert.Equal(VarTypes.I4, varType.InternalValue);
		}

		[Fact]
		public void DBNull_type_maps_to_the_null_var_type_and_back()
		{
			VarType varType = VarTypeUtilities.VarTypeFromType(typeof(DBNull));

			Assert.Equal(VarTypes.Null, varType.InternalValue);
			Assert.Equal(typeof(DBNull), VarTypeUtilities.TypeFromVarType(varType));
		}
	}
}

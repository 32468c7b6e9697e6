namespace BriviNex.EasyOpc.DataAccess.LiveBinding
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	[System.Diagnostics.DebuggerNonUserCodeAttribute()]
	internal class Resource1
	{
		private static global::System.Resources.ResourceManager resourceMan;
		private static global::System.Globalization.CultureInfo resourceCulture;

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Resource1()
		{
		}

		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(resourceMan, null))
				{
					var temp = new global::System.Resources.ResourceManager("BriviNex.EasyOpc.DataAccess.LiveBinding.Resource1", typeof(Resource1).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}

		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture
		{
			get
			{
				return resourceCulture;
			}
			set
			{
				resourceCulture = value;
			}
		}

		internal static string DABinder_Bind_InvalidBindingType
		{
			get
			{
				return ResourceManager.GetString("DABinder_Bind_InvalidBindingType", resourceCulture);
			}
		}

		internal static string DABinder_CreateBinding_InvalidBindingType
		{
			get
			{
				return ResourceManager.GetString("DABinder_CreateBinding_InvalidBindingType", resourceCulture);
			}
		}

		internal static string DABinder_Get_NotOnline
		{
			get
			{
				return ResourceManager.GetString("DABinder_Get_NotOnline", resourceCulture);
			}
		}

		internal static string DABinder_Read_NotOnline
		{
			get
			{
				return ResourceManager.GetString("DABinder_Read_NotOnline", resourceCulture);
			}
		}

		internal static string DABinder_Subscribe_NotOnline
		{
			get
			{
				return ResourceManager.GetString("DABinder_Subscribe_NotOnline", resourceCulture);
			}
		}

		internal static string DABinder_Write_NotOnline
		{
			get
			{
				return ResourceManager.GetString("DABinder_Write_NotOnline", resourceCulture);
			}
		}

		internal static string DABindingGroup_ExecuteGet_OnlineBinder_Null
		{
			get
			{
				return ResourceManager.GetString("DABindingGroup_ExecuteGet_OnlineBinder_Null", resourceCulture);
			}
		}

		internal static string DABindingGroup_ExecuteRead_OnlineBinder_Null
		{
			get
			{
				return ResourceManager.GetString("DABindingGroup_ExecuteRead_OnlineBinder_Null", resourceCulture);
			}
		}

		internal static string DABindingGroup_ExecuteSubscribe_OnlineBinder_Null
		{
			get
			{
				return ResourceManager.GetString("DABindingGroup_ExecuteSubscribe_OnlineBinder_Null", resourceCulture);
			}
		}

		internal static string DABindingGroup_ExecuteWrite_OnlineBinder_Null
		{
			get
			{
				return ResourceManager.GetString("DABindingGroup_ExecuteWrite_OnlineBinder_Null", resourceCulture);
			}
		}

		internal static string DABindingGroup_GetEventHandler_OnlineBinder_Null
		{
			get
			{
				return ResourceManager.GetString("DABindingGroup_GetEventHandler_OnlineBinder_Null", resourceCulture);
			}
		}

		internal static string DABindingGroup_ReadEventHandler_OnlineBinder_Null
		{
			get
			{
				return ResourceManager.GetString("DABindingGroup_ReadEventHandler_OnlineBinder_Null", resourceCulture);
			}
		}

		internal static string DABindingGroup_WriteEventHandler_OnlineBinder_Null
		{
			get
			{
				return ResourceManager.GetString("DABindingGroup_WriteEventHandler_OnlineBinder_Null", resourceCulture);
			}
		}

		internal static string DAItemBinding_ExecuteRead_CurrentMapper_Null
		{
			get
			{
				return ResourceManager.GetString("DAItemBinding_ExecuteRead_CurrentMapper_Null", resourceCulture);
			}
		}

		internal static string DAItemBinding_ExecuteWrite_CurrentMapper_Null
		{
			get
			{
				return ResourceManager.GetString("DAItemBinding_ExecuteWrite_CurrentMapper_Null", resourceCulture);
			}
		}

		internal static string DAItemBinding_ReadEventHandler_CurrentMapper_Null
		{
			get
			{
				return ResourceManager.GetString("DAItemBinding_ReadEventHandler_CurrentMapper_Null", resourceCulture);
			}
		}

		internal static string DAItemBinding_WriteEventHandler_CurrentMapper_Null
		{
			get
			{
				return ResourceManager.GetString("DAItemBinding_WriteEventHandler_CurrentMapper_Null", resourceCulture);
			}
		}

		internal static string DAPropertyBinding_ExecuteGet_CurrentMapper_Null
		{
			get
			{
				return ResourceManager.GetString("DAPropertyBinding_ExecuteGet_CurrentMapper_Null", resourceCulture);
			}
		}

		internal static string DAPropertyBinding_GetEventHandler_CurrentMapper_Null
		{
			get
			{
				return ResourceManager.GetString("DAPropertyBinding_GetEventHandler_CurrentMapper_Null", resourceCulture);
			}
		}
	}
}

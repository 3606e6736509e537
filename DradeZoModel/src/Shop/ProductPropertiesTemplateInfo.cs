/*
 * Carries one product properties template: an id, a name, a properties string and a model id. Each
 * is held in a field with pass-through accessors and no validation.
 */
using System;

namespace DradeZo.Model.Shop
{
	public class ProductPropertiesTemplateInfo : Nullable
	{
		#region private memebers...................
		int _templateId;
		string _templateName;
		string _properties;
		int _modelId;		
		#endregion
		#region constructor...................
		/// <summary> 
		/// 默认的构造函数。 
		/// </summary> 
		public ProductPropertiesTemplateInfo()
		{
		}
		/// <summary> 
		/// 构造函数。 
		/// </summary> 
		public ProductPropertiesTemplateInfo(bool value)
		{
		// The bool constructor sets the inherited IsNull, while the parameterless one leaves
		// IsNull as the base sets it.
		IsNull = value;
		}		
		#endregion
		public int TemplateId
		{
			get
			{
				return _templateId;
			}
			set
			{
				_templateId = value;
			}
		}
		public string TemplateName
		{
			get
			{
				return _templateName;
			}
			set
			{
				_templateName = value;
			}
		}
		public string Properties
		{
			get
			{
				return _properties;
			}
			set
			{
				_properties = value;
			}
		}
		public int ModelId
		{
			get
			{
				return _modelId;
			}
			set
			{
				_modelId = value;
			}
		}
	}
}

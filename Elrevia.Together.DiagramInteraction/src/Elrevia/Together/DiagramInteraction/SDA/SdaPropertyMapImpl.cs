/*
 * Stores SDA properties directly on the model entity in CorrespondingElement and keeps no copy of
 * its own, so CorrespondingElement must be set before getProperty or setProperty is called.
 */
using System;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.SDA;

namespace Elrevia.Together.DiagramInteraction.SDA
{
	public class SdaPropertyMapImpl : SdaPropertyMap
	{
		private Entity ms_containingEntity;
		public SdaPropertyMapImpl()
		{
		}

		virtual public void setProperty(String propertyName, String propertyValue)
		{
            ms_containingEntity.setPropertyValue(propertyName,propertyValue);
		}

		virtual public String getProperty(String propertyName)
		{
            return ms_containingEntity.getPropertyValue(propertyName);
		}
		
		public Entity CorrespondingElement
		{
			get
			{
				return ms_containingEntity;
			}
			set
			{
				ms_containingEntity = value;
			}
		}
	}
}

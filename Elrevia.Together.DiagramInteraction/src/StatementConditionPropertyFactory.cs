/*
 * Adds the condition expression of a statement block to the inspector, reading and writing the
 * StatementExpression value. The property hides itself for block types that carry no condition and
 * otherwise defers to the base visibility rule.
 */
using System;

using Elrevia.Together.OpenAPI3.Inspector;
using Elrevia.Together.OpenAPI3.Inspector.Basics;
using Elrevia.Together.OpenAPI3.Model.Elements;
using static Elrevia.Together.OpenAPI3.Resources.ResourcesAccess;
using Elrevia.Together.OpenAPI3.Model.Utils;

/// <summary>
/// Statement contition property for inspector.
/// </summary>
class StatementConditionPropertyFactory : PropertyFactory
{
		public StatementConditionPropertyFactory() :
			base("$property.statementblock.condition", "StatementExpression", null, "$property.category.general", 
			ResManager.CallerResourceProvider().GetString("Property.Statement.Condition.DisplayName"),
			ResManager.CallerResourceProvider().GetString("Property.Statement.Condition.Description"))
		{  }

		public override IProperty CreateProperty(Element element)
		{
			return new StatementConditionProperty(this, ModelSearchHelper.GetEntity(element), PropertyName);
		}

		private class StatementConditionProperty : InspectorProperty
		{
			public StatementConditionProperty(IPropertyDescriptor descriptor, Element element, string propertyName) : 
				base(descriptor, element, propertyName)
			{ }

			protected override bool IsHidden()
			{
				// Example: default, try, finally and else are always hidden, while if, for, case
				// and any other or missing type fall through to the base rule.
				String stmtType = ModelElement.getPropertyValue("StatementType");
				switch (stmtType)
				{
					case ("default"):
					case ("try"):
					case ("finally"):
					case ("else"):
						return true;
					default:
						break;					
				}
				return base.IsHidden ();
			}
		}
}

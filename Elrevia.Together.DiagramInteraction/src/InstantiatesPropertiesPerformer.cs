/*
 * Backs the "Instantiates" property with a dependency-to-type link that is a child of the owner.
 * Reading reports the qualified name of the link's target and registers target-to-owner in
 * ElementIdRegistry, so that cache-clearing performers refresh the owner later. Writing first
 * checks that the name resolves to a type. It then retargets the existing link, creates a new one,
 * or deletes the link when the value is blank. A "$name" value containing a colon is refused;
 * other properties are left to the base.
 */
using System;

using Elrevia.Together.ModelBasics.DesignPerformers;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils.Properties;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Utils;
using static Elrevia.Together.OpenAPI3.SCI.SciHelperAccess;

internal class InstantiatesPropertiesPerformer : PropertiesPerformer
{
	protected override string GetValue(Element element, string propName)
	{
		// When the owner has no dependency target, "Instantiates" reads as an empty string.
		string result = "";
		switch (propName)
		{
			case "Instantiates":
			{
				Element element2 = MethodSignatureRegex.FindDependencyTarget(element as Entity);
				if (element2 != null)
				{
					result = SciHelper.GetElementFQN(element2);
					ElementIdRegistry.GetInstance().Put(element2.getUniqueName().getID(), element.getUniqueName().getID());
				}
				break;
			}
			default:
				result = base.GetValue(element, propName);
				break;
		}
		return result;
	}

	protected override bool CanSetValue(Element element, string sPropertyName, string propValue)
	{
		bool result = false;
		switch (sPropertyName)
		{
			case "$name":
				// A value with a colon such as "obj:Type" is refused, while "obj" is accepted.
				result = propValue.IndexOf(':') == -1;
				break;
			case "Instantiates":
				// A null or whitespace-only value is always allowed, because SetValue treats it as
				// removing the link.
				if (propValue == null || propValue.Trim().Length < 1)
				{
					result = true;
				}
				else
				{
					result = IsTypeName(propValue, element);
				}
				break;
			default:
				result = base.CanSetValue(element, sPropertyName, propValue);
				break;
		}
		return result;
	}

	protected override Property SetValue(Element element, string propName, string propValue)
	{
		// flag marks the property as handled. flag2 selects the base result instead of a new
		// PropertyAdapter.
		bool flag = false;
		bool flag2 = false;
		Property result = null;
		switch (propName)
		{
			case "Instantiates":
				if (propValue == null || propValue.Trim().Length < 1)
				{
					DeleteDependencyLink(element as Entity);
					flag = true;
				}
				else
				{
					Entity entity = SciHelper.FindClassByFQName(propValue, element) as Entity;
					Entity entity2 = MethodSignatureRegex.FindDependencyTarget(element);
					Entity entity3 = FindDependencyLink(element as Entity);
					// An existing link is retargeted, keeping its source. If the name does not
					// resolve to a class, the link is left unchanged.
					if (entity3 != null)
					{
						if (entity != null)
						{
							((Link)entity3).setParticipants(((Link)entity3).Source as Entity, entity);
						}
					}
					else if (IsTargetChanged(entity, entity2))
					{
						flag = CreateDependencyLink(propValue, element as Entity);
					}
					flag = true;
				}
				break;
			default:
				result = base.SetValue(element, propName, propValue);
				flag = true;
				flag2 = true;
				break;
		}
		if (!flag)
		{
			return null;
		}
		if (flag2)
		{
			return result;
		}
		// For "Instantiates", the value as requested is returned wrapped in a PropertyAdapter.
		return new PropertyAdapter(propName, propValue, element);
	}

	private bool IsTypeName(string className, Element context)
	{
		bool result = false;
		Entity entity = SciHelper.FindClassByFQName(className, context) as Entity;
		if (entity != null)
		{
			result = MethodSignatureRegex.IsTypeElement(entity);
		}
		return result;
	}

	/// <summary>
	/// Resolves the class name relative to the owner and creates a "Dependency Link" child from a
	/// helper-made template. Returns false when the name does not resolve or creation yields null.
	/// </summary>
	private bool CreateDependencyLink(string className, Entity owner)
	{
		bool result = false;
		Entity entity = SciHelper.FindClassByFQName(className, owner) as Entity;
		if (entity != null)
		{
			Entity template = TemplateHelper.CreateTemplateForLink(owner, entity);
			Entity entity2 = owner.createChildEntity("Dependency Link", template);
			result = (entity2 != null);
		}
		return result;
	}

	/// <summary>
	/// Deletes only the first live dependency-to-type child found and then stops.
	/// </summary>
	private void DeleteDependencyLink(Entity owner)
	{
		if (owner != null)
		{
			EntityEnumeration entityEnumeration = owner.children();
			while (entityEnumeration.hasMoreElements())
			{
				Entity entity = entityEnumeration.next();
				if (!entity.isDeleted() && MethodSignatureRegex.IsDependencyToType(entity))
				{
					entity.delete();
					return;
				}
			}
		}
	}

	/// <summary>
	/// Returns the first live dependency-to-type child, or null when there is none or the owner is
	/// null.
	/// </summary>
	private Entity FindDependencyLink(Entity owner)
	{
		Entity result = null;
		if (owner != null)
		{
			EntityEnumeration entityEnumeration = owner.children();
			while (entityEnumeration.hasMoreElements())
			{
				Entity entity = entityEnumeration.next();
				if (!entity.isDeleted() && MethodSignatureRegex.IsDependencyToType(entity))
				{
					result = entity;
					break;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Returns true when the new target exists and either no old target exists or their qualified
	/// names differ. For example, old "a.B" and new "a.C" give true, while a null new target always
	/// gives false.
	/// </summary>
	private bool IsTargetChanged(Entity newTarget, Entity oldTarget)
	{
		bool result = false;
		if (newTarget != null && oldTarget != null)
		{
			string strB = SciHelper.GetElementFQN(oldTarget);
			string text = SciHelper.GetElementFQN(newTarget);
			if (text != null && !text.Equals(strB))
			{
				result = true;
			}
		}
		else if (newTarget != null && oldTarget == null)
		{
			result = true;
		}
		return result;
	}
}

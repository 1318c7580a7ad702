/*
 * Turns a source entity into a new node or link by choosing a pattern binding from the Transform
 * and running it through the shared pattern manager. GetMapping picks the binding; each Create
 * method fills the pattern's properties from the source and asks the manager to build the element.
 * Either returns null when no binding matches or the manager has no pattern for its UPID.
 */
using Elrevia.Together.OpenAPI3.DesignPatterns;
using Elrevia.Together.OpenAPI3.Model.Elements;

internal class TransformExecutor
{
	private Transform transform;

	public TransformExecutor (Transform transform)
	{
		this.transform = transform;
	}

	public Entity CreateLinkByPattern (Entity sourceconn, Entity newSource, Entity newDest)
	{
		var rootName = sourceconn.getPropertyValue("$name");
		var nmap = GetMapping (sourceconn);
		if (nmap == null)
		{
			return null;
		}
		
		var generator = PatternManagerAccess.Manager.GetPattern (nmap.GetUPID());
		if (generator == null)
		{
			return null;
		}

		var count = nmap.NameValuePairSize();
		for (var i=0; i<count; i++)
		{
			var pair = nmap.GetNameValuePair (i);
			var name = pair.GetName();
			var val = pair.GetValue();
			// Only parameters whose configured value is exactly this placeholder text receive the
			// source's $name; the others keep the pattern's own property values.
			if ("$#getProperty(name)$".Equals(val))
			{
				generator.GetProperties()[name] = rootName;
			}
		}
		return PatternManagerAccess.Manager.CreateLinkByPattern (generator, newSource, newDest) as Entity;
	}

	public Entity CreateLinkInContext (Entity sourcenode, Entity arg, Entity diagram)
	{
		return CreateNodeByPattern (sourcenode, arg);
	}
	
	public Entity CreateNodeByPattern (Entity sourcenode, Entity arg)
	{
		var rootName = sourcenode.getPropertyValue("$name");
		var nmap = GetMapping (sourcenode);
		if (nmap == null)
		{
			return null;
		}
		
		var generator = PatternManagerAccess.Manager.GetPattern (nmap.GetUPID());
		if (generator == null)
		{
			return null;
		}
		
		var count = nmap.NameValuePairSize();
		for (var i=0; i<count; i++)
		{
			var pair = nmap.GetNameValuePair (i);
			var name = pair.GetName();
			var val = pair.GetValue();
			if ("$#getProperty(name)$".Equals(val))
			{
				generator.GetProperties()[name] = rootName;
			}
		}
		return PatternManagerAccess.Manager.CreateNodeByPattern (generator, arg) as Entity;
	}
	
	private PatternBinding GetMapping (Entity entity)
	{
		var metaclass = entity.getUniqueName().getMetaclass();
		// Bindings are tried in table order and the first whose metaclass and all conditions match
		// wins, so earlier entries take precedence.
		for (var i=0; i<transform.NodeMappingSize(); i++)
		{
			var nmap = transform.GetNodeMapping (i);
			if (nmap.GetMetaclass().Equals(metaclass))
			{
				var bResult = true;
				var count = nmap.GetConditionsSize();
				
				for (var j=0; j<count; j++)
				{
					var entity_ = entity;
					var cond = nmap.GetCondition (j);
					var propName = cond.GetName();
					var nameValue = cond.GetValue();
					// A "parent." prefix tests the parent instead; e.g. "parent.metaclass"
					// compares the parent's metaclass.
					if (propName.StartsWith("parent."))
					{
						propName = propName.Substring ("parent.".Length);
						entity_ = entity.getParent();
					}
					string sProp = null;
					if (propName.Equals("metaclass"))
					{
						sProp = entity_.getUniqueName().getMetaclass();
					}
					else
					{
						sProp = entity_.getPropertyValue (propName);
					}
					// A property that reads as null never matches, because Equals is called on the
					// expected value with it.
					if (!nameValue.Equals(sProp))
					{
						bResult = false;
						break;
					}
				}

				if (bResult)
				{
					return nmap.GetPattern();
				}

			}
		}

		return null;
	}
}

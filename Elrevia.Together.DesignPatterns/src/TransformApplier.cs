/*
 * Copies a set of referenced model entities into a target container through a TransformExecutor,
 * then rebuilds the links among the copies. Apply runs three passes in a fixed order: top-level
 * copies first, then recursive copies of non-link children, and last, links whose ends both have
 * copies. Two tables are shared across the passes.
 */
using System.Collections;
using Elrevia.Together.DesignPatterns.Core.Code;
using Elrevia.Together.ModelPerformers.Basics;
using Elrevia.Together.OpenAPI3.Model.Elements;

internal class TransformApplier
{
	private ReferenceCollection refs;
	private Entity target;
	private Entity diagram;
	private TransformExecutor factory;
	/// <summary>
	/// Keys are originals whose children CloneNode has already walked; the stored empty string is
	/// only a marker.
	/// </summary>
	private Hashtable usedMappings;
	/// <summary>
	/// Maps each original entity or link to the copy the executor created for it.
	/// </summary>
	private Hashtable usedTransformTargets;

	public TransformApplier (ReferenceCollection source, Entity container, Entity diagram)
	{
		refs = source;
		target = container;
		this.diagram = diagram;
	}

	public void Apply (TransformExecutor factory)
	{
		this.factory = factory;
		usedMappings = new Hashtable();
		usedTransformTargets = new Hashtable();
		var vecElements = CloneNode();

		int i;
		for (i=0; i<vecElements.Count; i++)
		{
			var elt = vecElements [i] as Entity;
			var newelt = factory.CreateLinkInContext (elt, target, diagram);
			if (newelt != null)
			{
				usedTransformTargets [elt] = newelt;
			}
		}
		
		// Children are copied only under originals that got a copy in the first pass; the
		// Hashtable indexer yields null for unmapped keys.
		for (i=0; i<vecElements.Count; i++)
		{
			var node = vecElements [i] as Entity;
			var newnode = usedTransformTargets [node] as Entity;
			if (newnode != null)
			{
				CloneNode (node, newnode);
			}
		}
		
		// Links come last because both endpoints need copies first; e.g. with A and B referenced
		// and a link A to B held in A, the passes above make A' and B', and this loop creates A'
		// to B'.
		var iter = usedMappings.Keys.GetEnumerator ();
		while (iter.MoveNext ())
		{
			CloneLinks (iter.Current as Entity);
		}
	}

	private void CloneLinks (Entity entity)
	{
		var nodeEnum = ((Container)entity).childEntities();
		while (nodeEnum.hasMoreElements())
		{
			var elt = nodeEnum.next();
			if (elt == null)
			{
				continue;
			}
			var metaclass = elt.getUniqueName().getMetaclass();
			if (elt != null  &&  MetaInfoRegistry.IsLinkMetaclass(metaclass))
			{
				// Association and Aggregates links are skipped only when the owning entity is a
				// source top node; other link kinds pass this test.
				if (!"Association Link".Equals(metaclass) && !"Aggregates Link".Equals(metaclass) || !SourceMetaclasses.IsSourceTopNode(entity))
				{
					if (!"Dependency Link".Equals(metaclass) || !SciUtils.IsAutoDependencyLink(elt))
					{
						var source = ((Link)elt).Source as Entity;
						var dest = ((Link)elt).Destination as Entity;
						// Links to entities outside the walked set are not recreated.
						if (source != null && dest != null && usedMappings.ContainsKey(source) && usedMappings.ContainsKey(dest))
						{
							var newSource = usedTransformTargets[source] as Entity;
							var newDest = usedTransformTargets[dest] as Entity;
							if (newSource != null && newDest != null)
							{
								var newelt = factory.CreateLinkByPattern (elt, newSource, newDest);
								if (newelt != null)
								{
									usedTransformTargets[elt] = newelt;
								}
							}
						}
					}
				}
			}
		}
	}
	
	private ArrayList CloneNode ()
	{
		var result = new ArrayList();
		if (refs != null)
		{
			var refenum = refs.references();
			while (refenum.hasMoreElements())
			{
				var reference = refenum.next();
				var entity = reference.getEntity()	as	Entity;
				result.Add (entity);
			}
		}
		return result;
	}

	private void CloneNode (Entity orig, Entity newnode)
	{
		if (usedMappings.ContainsKey (orig))
		{
			return;
		}

		// Marking before the recursion keeps an entity from being walked twice.
		usedMappings[orig] = "";
		var nodeEnum = ((Container)orig).childEntities();
		while (nodeEnum.hasMoreElements())
		{
			var elt = nodeEnum.next();
			if (elt != null)
			{
				var metaclass = elt.getUniqueName().getMetaclass();
				if (MetaInfoRegistry.IsLinkMetaclass (metaclass))
				{
					continue;
				}

				var newelt = factory.CreateNodeByPattern (elt, newnode);
				if (newelt != null)
				{
					usedTransformTargets[elt] = newelt;
					CloneNode (elt, newelt);
				}
			}
		}
	}
}

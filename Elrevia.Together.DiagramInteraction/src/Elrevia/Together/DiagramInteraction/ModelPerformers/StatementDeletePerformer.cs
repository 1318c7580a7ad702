/*
 * Deletes a conditional block by deleting each of its children that is not yet deleted, then hands
 * the block to the base performer.
 */
using System;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.DiagramInteraction.Util;
using Elrevia.Together.ModelBasics.DesignPerformers;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;

namespace Elrevia.Together.DiagramInteraction.ModelPerformers
{
	/// <summary>
	/// Deletes a conditional block together with the messages and blocks it holds.
	/// </summary>
	public class StatementDeletePerformer : DMDeletePerformer
	{
		protected override bool Delete(Entity block)
		{
			// A null or already deleted block counts as done and returns true without visiting any
			// children.
			if (block == null || block.isDeleted())
			{
				return true;
			}
			for (EntityEnumeration children = block.childEntities(); children.hasMoreElements();)
			{
				Entity child = children.next();
				if (!child.isDeleted())
				{
					child.delete();
				}
			}
			return base.Delete(block);
		}
	}
}

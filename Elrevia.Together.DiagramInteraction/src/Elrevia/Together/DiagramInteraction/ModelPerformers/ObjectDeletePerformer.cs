/*
 * Deletes an object along with its activations: each child that is an Activation and not already
 * deleted is deleted first, and only then is the object passed to the standard design-model
 * delete, whose result is returned.
 */
using System.Windows.Forms;

using Elrevia.Together.ModelBasics;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;

namespace Elrevia.Together.DiagramInteraction.ModelPerformers
{
	public class ObjectDeletePerformer : DesignPerformers.DMDeletePerformer
	{
		protected override bool Delete(Entity objectus)
		{
			//remove all child activation objects
			EntityEnumeration enumer = ((Container)objectus).childEntities();
			while (enumer.hasMoreElements())
			{
				Entity child = enumer.next();
				if ("Activation" == child.getUniqueName().getMetaclass() && (!(child.isDeleted())))
				{
					child.delete();
				}
			}
			return base.Delete(objectus);
		}
	}
}

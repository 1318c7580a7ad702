/*
 * Moves a dependency link to a new owning object during paste and then tidies up both ends, so the
 * new owner keeps only the moved instantiates link and message bindings match the new arrangement.
 */
using System;
using System.Windows.Forms;

using Elrevia.Together.ModelBasics;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Extension.ModelClipboard;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.DiagramInteraction.Util;

namespace Elrevia.Together.DiagramInteraction.ModelPerformers
{
	/// <summary>
	/// Summary description for ObjectDependencyLinkPastePerformer.
	/// </summary>
	internal class ObjectDependencyLinkPastePerformer : ModelBasics.DesignPerformers.DMPasteLinkPerformer
	{
		#region Utility Methods
		protected override UniqueNameDescriptor Move(Element element, ref Entity container, Entity template)
		{
			// Read before the base move re-parents the link, so the former owner can still be
			// reached afterwards.
			Entity prevparent = ModelSearchHelper.GetEntity(element).getParent();	 
			UniqueNameDescriptor dsc = base.Move(element, ref container, template);

			EntityEnumeration enumer = container.children();				
			while(enumer.hasMoreElements())
			{
				Entity child = enumer.next();
				// The link just moved is skipped by comparing uins, so only instantiates links the
				// new owner already had are deleted.
				if(child.isDeleted() || child.getUniqueName().getUin()==dsc.getUin())
					continue;

				if("Dependency Link".Equals(child.getUniqueName().getMetaclass()))
				{
					if(ActionUtil.CheckInstantiatesLink(child)) 
					{
						child.delete();
					}

				}

			}

			// Messages of both the former and the new owner are unlinked first, and then only the
			// new owner's are rebound.
			ActionUtil.UnlinkMessagesForObject(prevparent, false, false);
			ActionUtil.UnlinkMessagesForObject(container,  false, false);
			ActionUtil.RebindMessages(container);

			return dsc;
		}
		
		protected override Entity GetTemplate(Element element, Entity template)
		{
			return ModelBasics.DesignPerformers.DMPerformerUtil.GetDependencyLinkTemplate(element);
		}
		#endregion
	}
}

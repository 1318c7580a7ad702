// Stands in for the platform's reference updaters (Elrevia.Together.ModelBasics.BasicUpdaters):
// the rules by which a diagram shows an entity (its parent reference, its children) or a link
// (its end references and parent). The defaults show an entity under the reference it was placed
// on with all its children, and a link between the references of its ends, under the diagram.
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;

namespace Elrevia.Together.ModelBasics.BasicUpdaters
{
	public partial class NodeReferenceUpdater
	{
		public virtual EntityEnumeration getChildReferenceEntities(Reference reference, ReferenceCollection refColl)
		{
			return ((Container)reference.getEntity()).childEntities();
		}

		public virtual void resolveParentReference(Entity origin, ReferenceCollection refColl, ref Reference draftParent, Reference template)
		{
			if (draftParent == null)
				draftParent = refColl;
		}

		public virtual bool isValidParentReference(Entity origin, ReferenceCollection refColl, Reference parentRef, Reference template)
		{
			return parentRef != null && !parentRef.isDeleted();
		}
	}

	public partial class LinkReferenceUpdater
	{
		public virtual void resolveParticipantReferenceEntities(Entity origin, ReferenceCollection refColl, ref Entity source, ref Entity destination)
		{
			source = ((Link)origin).Source;
			destination = ((Link)origin).Destination;
		}

		public virtual bool isValidParticipantAndParentReferences(Entity origin, ReferenceCollection refColl, Reference sourceRef, Reference destRef, ref Reference parentRef)
		{
			parentRef = refColl;
			return sourceRef != null && destRef != null;
		}

		/// <summary>True when the references were changed to fit the diagram.</summary>
		protected virtual bool validateLinkReference(Entity origin, ReferenceCollection refColl, ref Reference parentRef, ref Reference sourceRef, ref Reference destRef)
		{
			return false;
		}

		/// <summary>Whether the diagram may no longer show the link by the reference: validating it leaves it without an end.</summary>
		internal bool refuses(Reference reference)
		{
			Reference parentRef = reference.getParentReference(), sourceRef = reference.Source as Reference, destRef = reference.Destination as Reference;
			return sourceRef != null && destRef != null && validateLinkReference(reference.getEntity(), reference.getReferenceCollection(), ref parentRef, ref sourceRef, ref destRef)
				&& (sourceRef == null || destRef == null);
		}
	}
}

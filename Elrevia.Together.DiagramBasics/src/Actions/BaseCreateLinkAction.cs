/*
 * Creates a link entity of one fixed metaclass between a source and a destination reference.
 * ResolveLinkParticipants takes the parent entity, an optional parent reference and both ends from
 * the action context. CanApply, Apply and the two CanAccept checks each build a link template from
 * the ends through TemplateHelper and ask an entity whether it may create the child. With a
 * diagram present, Apply goes through CreateLink, which can also add a diagram reference carrying
 * saved points. Derived classes change this through ResolveLinkParticipants and isCreateReference.
 */
using System.Collections;
using System.Collections.Generic;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.DiagramBasics.Util;
using Elrevia.Together.OpenAPI3.Browser;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.OpenAPI3.Properties;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Resources;
using Elrevia.Together.OpenAPI3.ModelView;

namespace Elrevia.Together.DiagramBasics.Actions
{
	/// <summary>
	/// The base class for creating a new element of a given type.
	/// </summary>
	/// 
	public class BaseCreateLinkAction : BaseDiagramAction, ICreateElementAction
	{
        /// <summary>
        /// Link metaclass passed to every canCreateChildEntity and createChildEntity call; it is
        /// set only in the constructor.
        /// </summary>
        private string stringElementToCreateMetaclass = null;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="initializer">
        /// The initializer item for a presentation action that is then localized and given to the action.
        /// </param>
        /// <param name="metaclassToCreate">
        /// The type of link to create.
        /// </param>
        public BaseCreateLinkAction(ActionInitializer initializer,string metaclassToCreate):
            base(initializer)
        {
            stringElementToCreateMetaclass = metaclassToCreate;
        }
        
        /// <summary>
        /// The metaclass of the link that this action creates.
        /// </summary>
        public string ElementMetaclass
        {
            get
            {
                return stringElementToCreateMetaclass;
            }
        }

        /// <summary>
        /// True only when the parent, source and destination all resolve and the context has a
        /// diagram; the parent, not either end, decides whether a link of this metaclass with the
        /// built template is allowed.
        /// </summary>
        public override bool CanApply(IActionContext context)
        {
            bool boolRetVal = false;

            Entity entityParent;
            Reference referenceParentReference;
            Reference referenceSource;
            Reference referenceDest;

            this.ResolveLinkParticipants(context, out entityParent,
                out referenceParentReference, out referenceSource,
                out referenceDest);

            if (entityParent != null && referenceSource != null &&
                                        referenceDest != null)
            {
                // A local copy of the template slot: the ref call below can reassign this
                // variable, but that does not reassign context.Template.
                Entity templateEntity = context.Template;
                ReferenceCollection diagram = context.Diagram;

                if (diagram != null)
                {
                    TemplateHelper.CreateTemplateForLink(ref templateEntity,
                        referenceSource.getEntity(), referenceDest.getEntity());
                    boolRetVal = entityParent.canCreateChildEntity(
                           stringElementToCreateMetaclass, templateEntity);

                }
            }

            return boolRetVal;
        }

        /// <summary>
        /// Resolves the participants again instead of reusing CanApply's results, so it depends
        /// only on the current context. Without a diagram the link becomes a plain child entity of
        /// the parent, with no reference.
        /// </summary>
        public override bool Apply(IActionContext context)
        {
            bool retVal=false;            

            Entity parent;
            Reference parentReference;
            Reference source;
            Reference destination;

            this.ResolveLinkParticipants(context, out parent,
                out parentReference, out source, out destination);

            if(null!=parent && null!=source && null!=destination)
            {
                Entity templateEntity = context.Template;
                TemplateHelper.CreateTemplateForLink(ref templateEntity,
                    source.getEntity(), destination.getEntity());

                // The reference template is built from the two end references rather than their
                // entities, and only CreateLink uses it.
                Reference templateRef = TemplateHelper.CreateTemplateForLinkReference(
                     source, destination);

                ReferenceCollection diagram = context.Diagram;
                if (diagram != null)
                {
                    // Optional bend points; null when the parameter is absent or is not an IList,
                    // and then no points are saved.
                    IList points = context.GetParameter("$points") as IList;

                    Entity newElement = this.CreateLink(parent, 
                                    stringElementToCreateMetaclass, 
                                    templateEntity, 
                                    templateRef, diagram, parentReference, points);
                    // Success is reported only when CreateLink created the link entity; a
                    // reference is not made for every link (see isCreateReference).
                    retVal = newElement != null;
                }
                else //create it in package
                {
                    Entity newElement = parent.createChildEntity(
                      stringElementToCreateMetaclass, templateEntity);
                    retVal = newElement!=null;
                }
            }

            return retVal;
        }

        
        /// <summary>
        /// Creates the model link, then adds a diagram reference under parentRef only if the entity
        /// exists, parentRef is set and isCreateReference agrees; points are saved only on a new
        /// reference. Returns the new link entity, or null.
        /// </summary>
        private Entity CreateLink(Entity parent, 
                                        string elementMetaclass, 
                                        Entity templateEntity, 
                                        Reference templateReference, 
                                        ReferenceCollection diagram, 
                                        Reference parentRef, 
                                         IList points)
        {
            Reference reference = null;
            Entity newElement = parent.createChildEntity(
              elementMetaclass, templateEntity);
            if (newElement != null && parentRef != null && 
                isCreateReference(newElement, parentRef, templateReference))
            {
                reference = parentRef.addReference(
                  newElement, templateReference);
                if (reference != null && points != null)
                {
                  DesignPropUtil.SaveReferencePoints(reference, points);
                }
            }
            
            return newElement;
        }

        //device for derived classes
        protected virtual bool isCreateReference(Entity origin, 
                                                    Reference parentRef, 
                                                    Reference template)
        {
            // Lets every created link get a reference; an override that returns false keeps the
            // link in the model only, and Apply still reports success.
            return true;
        }

        /// <summary>
        /// The parent is the entity behind the context subject, and parentRef is that subject only
        /// when it is a Reference; otherwise it is null and CreateLink adds no reference. The ends
        /// come from the "Source" and "Destination" parameters, and a value of any other type
        /// resolves to null.
        /// </summary>
        protected virtual void ResolveLinkParticipants(IActionContext context,
            out Entity parent,
            out Reference parentRef,
            out Reference source,
            out Reference destination)
        {
            parent = this.GetEntity(context.Subject);
            parentRef = context.Subject as Reference;
            source = context.GetParameter("Source") as Reference;
            destination = context.GetParameter("Destination") as Reference;
        }

        public override bool CanAcceptSource(IActionContext context, Element participant)
        {
            Entity source = this.GetEntity(participant);
            Entity template = context.Template;
            // Only the source is known at this point, so the template is built with a null
            // destination.
            TemplateHelper.CreateTemplateForLink(ref template, source, null);
            // Answers false if the participant does not resolve to an entity.
            bool boolRetVal = source != null && source.canCreateChildEntity(
               stringElementToCreateMetaclass, template);

            return boolRetVal;
        }

        /// <summary>
        /// The source comes from the already chosen "Source" parameter. The source entity, not the
        /// parent, decides through a template built from both ends whether this participant may end
        /// the link.
        /// </summary>
        public override bool CanAcceptDestination(
          IActionContext context, Element participant)
        {
            Entity source = this.GetEntity(context.GetParameter("Source") as Element);
            Entity dest = this.GetEntity(participant);

            Entity template = context.Template;

            TemplateHelper.CreateTemplateForLink(ref template, source, dest);

            return source != null && dest != null && source.canCreateChildEntity(
           stringElementToCreateMetaclass, template);
        }
    }
}

using System;
using Elrevia.Together.DesignModel.DSModel;
using Elrevia.Together.InternalAPI.IDEInterop;
using Elrevia.Together.InternalAPI.License;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Browser;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.OpenAPI3.Properties;
using Elrevia.Together.OpenAPI3.Resources;
using Elrevia.Together.OpenAPI3.ServiceProvider;
using ResourcesAccess = Elrevia.Together.OpenAPI3.Resources.ResourcesAccess;

namespace Elrevia.Together.DiagramBasics.Actions
{
	/// <summary>
	/// This is the base class for creating a new diagram of a given
	/// type.
	/// </summary>
    public class BaseCreateDiagramAction : BaseDiagramAction, ICreateDiagramAction, ICreateElementAction
    {
		private ReferenceCollection _newdiagram = null;
		/// <summary>
		/// The diagram metaclass as a string that the action intends to generate.
		/// </summary>
        protected string myDiagramMetaclassToCreate = null;
		/// <summary>
		/// The default name for the new diagram.
		/// </summary>
		private String _defaultName = null;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="initializer">
		/// The initilizer for a presentation action that is then localized and 
		/// given to the action.
		/// </param>
		/// <param name="metaclass">
		/// The diagram metaclass to generate.
		/// </param>
		public BaseCreateDiagramAction(ActionInitializer initializer, string metaclass):base(initializer)
		{
			myDiagramMetaclassToCreate = metaclass;
		}

		/// <summary>
		/// Returns the default name for the element to be created. If the 
		/// element name is not set, the string is taken from the resources 
		/// by the element metaclass. 
		/// </summary>
		/// <returns>The default name for the diagram to be created.</returns>
		public virtual String DefaultName
		{
			get
			{
				if (_defaultName == null)
				{
					ResourceKey key = new ResourceKey();
					key.Metaclass = ElementMetaclass;
					key.Type = ResourceType.DefaultName;
					_defaultName = ResourcesAccess.ResManager.GetObject(key) as String;
				}
				return _defaultName;
			}
			set
			{
				_defaultName = value;
			}
		}

		/// <summary>
		/// Returns the metaclass to be created when the action is executed.
		/// This is also used to decide which icon is selected for this action.
		/// </summary>
		public string ElementMetaclass
		{
			get
			{
                return myDiagramMetaclassToCreate;
            }
		}

        /// <summary>
        /// Allowed only if the licence permits this diagram metaclass, the parent resolves and is
        /// not a library import (no "$libraryImport" value), and the parent accepts the metaclass
        /// with the context template.
        /// </summary>
        public override bool CanApply(IActionContext context)
        {
            bool bRetVal = false;
            //check whether creation of diagram is allowed by License
            if (LicenseManagerAccess.LicenseManager.
                    IsDiagramAllowed(this.ElementMetaclass))
            {
                //library element can not accept any diagram
                Entity et = this.GetParent(context);

                if (et != null && et.getPropertyValue("$libraryImport") ==
                                  null)
                {
                    ReferenceCollection rc =
                      context.Template as ReferenceCollection;
                    bRetVal = et.canCreateChildReferenceCollection(
                      this.myDiagramMetaclassToCreate, rc);
                }
            }

            return bRetVal;
        }

        public override bool Apply(IActionContext context)
        {
            // The created collection is kept in a field so PostApply can open it; Apply overwrites
            // it on every run, so PostApply always refers to the latest attempt.
            _newdiagram = CreateReferenceCollection(context);

            return _newdiagram != null;
        }

        public override void PostApply(IActionContext context)
        {
            // When creation failed or was refused, nothing is opened.
            if (_newdiagram != null)
                DiagramManagerAccess.Manager.openDiagram(
                                    _newdiagram.getUniqueName().getID());
        }

        /// <summary>
        /// Returns null when the context is null, the parent does not resolve, the project cannot
        /// be checked out, or the parent refuses the metaclass. Checkout is requested before any
        /// change to the model.
        /// </summary>
        protected virtual ReferenceCollection CreateReferenceCollection(IActionContext context)
        {
            ReferenceCollection reference = null;
            if (context != null)
            {
                Entity entity = this.GetParent(context);
                //we create only references to existing entities
                if (entity != null)
                {
                    // The service is used without a null check, so an IIdeService must be
                    // registered whenever a parent resolves.
                    IIdeService ideService =
                      ServiceProvider.Instance.GetService(
                      typeof(IIdeService)) as IIdeService;
                    //the following task uses the existing project
                    if (ideService.CheckOutProjectFor(entity))
                    {
                        ReferenceCollection rc =
                          context.Template as ReferenceCollection;
                        if (entity.canCreateChildReferenceCollection(
                          this.myDiagramMetaclassToCreate, rc))
                        {
                            reference =
                              entity.createChildReferenceCollection(
                              this.myDiagramMetaclassToCreate, rc);

                            // After a diagram is created, the parent's default class diagram is
                            // marked as changed in design storage so that it is treated as
                            // modified too.
                            if (reference != null)
                            {
                                ReferenceCollection classRC =
                                  ModelSearchHelper.FindDefaultClassDiagram(entity);
                                if (classRC != null)
                                {
                                    IDSDiagram dia=
                                        GetDesignStorageElement(classRC) as IDSDiagram;
                                    if (dia != null)
                                        DSUtils.PutDiagramToChanged(dia);
                                }
                            }
                        }
                    }
                }
            }
            return reference;
        }


        /// <summary>
        /// When the subject is a diagram, the new diagram goes under the element that owns that
        /// diagram; otherwise it goes under the subject itself.
        /// </summary>
        protected virtual Entity GetParent(IActionContext context)
        {
            Entity parent = null;
            int id = -1;

            Entity subject = this.GetRealSubject(context);

            if (subject is ReferenceCollection)
            {
                Element tmpParent = subject.getParent();

                if (tmpParent != null)
                {
                    id = tmpParent.getUniqueName().getID();
                }
            }
            else if (subject != null)
            {
                id = subject.getUniqueName().getID();
            }

            // With no usable subject the id stays -1 and the lookup decides the result; anything
            // other than an Entity yields null.
            parent = ModelAccess.getInstance().findElement(id) as Entity;
            return parent;
        }

        /// <summary>
        /// Looks the element up in design storage by numeric id first, and falls back to the uid
        /// derived from its unique name when the id finds nothing.
        /// </summary>
        IDSElement GetDesignStorageElement(Element e)
        {
            IDSElement dsElement = null;

            if (e != null)
            {
                IDSDiagramStorage storage = DSDiagramStorageAccess.getInstance();
                dsElement = storage.FindById(e.getUniqueName().getID());

                if (dsElement == null)
                {
                    string uin = e.getUniqueName().getUin();
                    dsElement = storage.FindByUid(DSUtils.UinHelper.getUid(uin));
                }
            }
            return dsElement;
        }
    }
}

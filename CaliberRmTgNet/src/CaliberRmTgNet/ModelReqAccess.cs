using System;
using System.Collections;

using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;

namespace CaliberRmTgNet
{
	/// <summary>
	/// Accesses the TG model for CaliberRM requirement handling.
	/// Hides the details in how the requirements are attached in the model from the views.
	/// </summary>
	public class ModelReqAccess
	{
		public const string REQ_PROP_NAME = "__req";

		private ModelReqAccess()	{		}
		private static ModelReqAccess instance = new ModelReqAccess();

		public static ModelReqAccess GetInstance()
		{
			return instance;
		}

		public ModelRequirementInfo[] GetElemRequirements(int ElemId)
		{
			Element elem = ModelUtils.FindElement(ElemId);
			if (null == elem)
				return new ModelRequirementInfo[0];
			return GetElemRequirements(elem);
		}

		public ModelRequirementInfo[] GetElemRequirements(Element Elem)
		{
			// Packages are redirected to their package diagram, so reading and writing use the
			// same entity as AddElemRequirement.
			Entity entity = ModelUtils.GetEntity(packageElementEx(Elem));
			if (null == entity)
				return new ModelRequirementInfo[0];
			PropertyEnumeration props = entity.properties(REQ_PROP_NAME);
			if (null == props)
				return new ModelRequirementInfo[0];

			ArrayList reqs = new ArrayList();

			while (props.hasMoreElements())
			{
				string reqstr = props.next().getValue();
				ModelRequirementInfo requirement = null;
				// A property that fails to parse is logged and skipped, so one bad entry does not
				// hide the other requirements.
				try
				{
					requirement = RequirementParser.Parse(reqstr);
				}
				catch (Exception e)
				{
					Logger.GetInstance().Error(this, "failed to create req from " + reqstr + ": " + e.Message);
				}
				if (null != requirement)
					reqs.Add(requirement);
			}

			return (ModelRequirementInfo[])reqs.ToArray(typeof(ModelRequirementInfo));
		}

		public bool ElementHasRequirement(int ElemId, RequirementId ReqId)
		{
			ModelRequirementInfo[] reqs = GetElemRequirements(ElemId);
			foreach(ModelRequirementInfo requirement in reqs)
				if (ReqId.Equals(requirement.ReqId))
					return true;
			return false;
		}

		/// <summary>
		/// attaches a reqest to a element in the TG model
		/// </summary>
		/// <param name="ElemId">TG element id</param>
		/// <param name="Req">requirement to attach</param>
		/// <returns>true if successful</returns>
		public bool AddElemRequirement(int ElemId, ModelRequirementInfo Req)
		{
			// Duplicates are rejected by requirement id, so the same requirement is never attached
			// twice to one element.
			if (ElementHasRequirement(ElemId, Req.ReqId))
			{
				Logger.GetInstance().Debug(this, "elem " + ElemId + " already has req " + Req.ReqId.Id);
				return false;
			}

			// An unknown or deleted id gives a null element; packageElementEx and GetEntity pass
			// null through, and the null entity check returns false.
			Element elem = ModelUtils.FindElement(ElemId);
			Entity entity = ModelUtils.GetEntity(packageElementEx(elem));
			if (null == entity)
				return false;
			entity.addProperty(REQ_PROP_NAME, RequirementPacker.Pack(Req, elem.getUniqueName().getUin()));
			return true;
		}

		/// <summary>
		/// detaches a request from an element in the TG model
		/// </summary>
		/// <param name="ElemId">TG element id</param>
		/// <param name="ReqId">request to detach</param>
		public bool RemoveElemRequirement(int ElemId, RequirementId ReqId)
		{
			Element elem = ModelUtils.FindElement(ElemId);
			Entity entity = ModelUtils.GetEntity(packageElementEx(elem));
			if (null == entity)
				return false;
			PropertyEnumeration props = entity.properties(REQ_PROP_NAME);
			if (null == props)
				return false;
			while (props.hasMoreElements())
			{
				Property propx = props.next();
				ModelRequirementInfo reqx = null;
				try
				{
					reqx = RequirementParser.Parse(propx.getValue());
				}
				catch (Exception e)
				{
					Logger.GetInstance().Error(this, "failed to get req from " + propx.getValue() + ": " + e.Message);
				}
				if (null != reqx)
				{
					if (reqx.ReqId.Equals(ReqId))
					{
						// Setting the value to null detaches the property; only the first matching
						// entry is removed.
						propx.setValue(null);
						Logger.GetInstance().Debug(this, "deleted model property for req " + ReqId);
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// collects all elements in the model that are attached to a given request
		/// </summary>
		/// <param name="ReqId">request to match</param>
		/// <returns>list of element ids</returns>
		public int[] GetReqElements(RequirementId ReqId)
		{
			Model model = ModelAccess.getInstance();
			if (null == model)
				return new int[0];

			ILoginHandler callback = new ILoginHandler(ReqId);
			scan(model.childEntities(), callback);

			return callback.ToIdArray();
		}

		private void scan(EntityEnumeration entities, IEntityVisitor callback)
		{
			if (null == entities)
				return;
			EntityEnumeration eenum = entities;
			while (eenum.hasMoreElements())
			{
				Entity entity = eenum.next();
				// Entities carrying the library import property are skipped together with their
				// whole subtree.
				if (entity.getPropertyValue("$libraryImport") != null)
				{
					// don't scan any library imports					
					continue;
				}
				callback.OnEntity(entity);

				// look into child entities
				scan(entity.children(), callback);
			}
		}

		/// <summary>
		/// Attributes can be attached to Packages and Project Diagrams
		/// when attaching attributes to the model views (where you don't see
		/// Packages and Project Diagrams), attribute should be attached
		/// to the Project Diagram instead of the Package.
		/// </summary>
		private static Element packageElementEx(Element Elem)
		{
			// For a package that has a package diagram child, the diagram is returned; otherwise
			// the element itself.
			if (null == Elem)
				return null;

			// only look at packages
			if (!("Package".Equals(Elem.getUniqueName().getMetaclass())))
				return Elem;

			// if a project diagram exists, use it
			Entity packageEntity = ModelUtils.GetEntity(Elem);
			if (null == packageEntity)
				return Elem;
			ReferenceCollectionEnumeration children 
				= packageEntity.childReferenceCollections();
			while (children.hasMoreElements())
			{
				ReferenceCollection child = children.next();
				if ("Package Diagram".Equals(child.getUniqueName().getMetaclass()))
					return child;
			}

			// fallback
			return Elem;
		}

		private interface IEntityVisitor
		{
			void OnEntity(Entity e);
		}

		private class ILoginHandler : IEntityVisitor
		{
			private ArrayList elemIds;
			private RequirementId reqId;

			public ILoginHandler(RequirementId ReqId)
			{
				reqId = ReqId;
				elemIds = new ArrayList();
			}

			public void OnEntity(Entity e)
			{
				PropertyEnumeration props = e.properties(REQ_PROP_NAME);
				if (null == props)
					return;
				while (props.hasMoreElements())
				{
					string reqstr = props.next().getValue();
					try
					{
						ModelRequirementInfo modelRequirement = RequirementParser.Parse(reqstr);
						// An element with two matching properties is added twice, because ids are
						// not deduplicated.
						if (modelRequirement.ReqId.Equals(reqId))
							elemIds.Add(e.getUniqueName().getID());
					}
					catch (Exception ex)
					{
						Logger.GetInstance().Error(this, "failed to parse req string for elem: " + ex.Message);
					}
				}
			}

			public int[] ToIdArray()
			{
				return (int[])elemIds.ToArray(typeof(int));
			}
		}
	}
}

/*
 * Static helpers for the TG model and IDE: they look up elements by numeric ID, resolve references
 * to entities, find an element's enclosing project and its names, read the current selection and
 * build a use case diagram. Most lookups report a missing model, element or project as null or an
 * empty value rather than failing.
 */
using System;
using System.IO;
using System.Collections;

using EnvDTE;
using Elrevia.Together.ModelBasics.BasicPerformers;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.IDECore.Project;
using Elrevia.Together.OpenAPI3.IDECore;
using Elrevia.Together.OpenAPI3.Selection;
using System.Collections.Generic;

namespace CaliberRmTgNet
{	
	/// <summary>
	/// misc utility methods for accessing the TG model
	/// </summary>
	public class ModelUtils
	{
		/// <summary>
		/// Builds a Use Case Diagram under Parent with one Use Case per entry, each linked from its
		/// parent by an Includes Link. Parents must come before their children in UseCases, or a
		/// CacheException is thrown. Returns a table from each UseCaseInfo.Id to the new element
		/// ID, or null if the diagram can't be created.
		/// </summary>
		public static IDictionary CreateUseCaseDiagram(Entity Parent, UseCaseInfo[] UseCases)
		{
			ReferenceCollection coll = Parent.createChildReferenceCollection("Use Case Diagram", null) as ReferenceCollection;
			if (null == coll)
			{
				Logger.GetInstance().Error(typeof(ModelUtils), "failed to create use case diagram for project " + Parent);
				return null;
			}

			// Keyed by UseCaseInfo equality, so entries with equal name, explanation and parent
			// share one slot.
			Hashtable usecase2entity = new Hashtable();
			Hashtable id2id = new Hashtable();

			// add all usecases
			foreach(UseCaseInfo usecaseInfo in UseCases)
			{
				Entity usecase = coll.createChildEntity("Use Case", null) as Entity;
				
				PropertyMap pm = (PropertyMap)usecase;
				pm.setPropertyValue("$name", usecaseInfo.Name);
				pm.setPropertyValue("$explanation", usecaseInfo.Explanation);

				usecase2entity[usecaseInfo] = usecase;				
				id2id[usecaseInfo.Id] = usecase.getUniqueName().getID();

				// create a "includes" link
				if (null  == usecaseInfo.Parent)
					Logger.GetInstance().Debug(null, "root level use case " + usecaseInfo);
				else
				{
					Entity parentusecase = usecase2entity[usecaseInfo.Parent] as Entity;
					if (null == parentusecase)
						throw new CacheException("no parent for UseCase " + usecaseInfo);
					Entity linktemplate = null;
					Elrevia.Together.OpenAPI3.Model.Utils.TemplateHelper.CreateTemplateForLink(ref linktemplate, parentusecase, usecase);
					Entity usecaselink = parentusecase.createChildEntity("Includes Link", linktemplate);
					if (null == usecaselink)
						throw new CacheException("Failed to create \"includes\" link to " + usecaseInfo);
				}
			}

			DiagramManagerAccess.Manager.openDiagram(coll.getUniqueName().getID());
			return id2id;
		}

		public static Entity GetProjectEntity(string ProjectName)
		{			
			Entity project = ModelAccess.getInstance().findElement("project:" + ProjectName) as Entity;
			Logger.GetInstance().Debug(typeof(ModelUtils), "project entity=" + (null==project ? "null" : project.ToString()));
			return project;
		}

		public static Element FindElement(int ElemId)
		{
			Model model = ModelAccess.getInstance();
			if (null == model)
				return null;
			Element elem = model.findElement(ElemId);
			// Deleted elements are reported as null, like missing ones.
			if (null == elem || elem.isDeleted())
				return null;
			return elem;
		}

		public static ArrayList ScanSelection()
		{
			ISelection sel = SelectionManagerAccess.Manager.Selection;
			// With no selection the result is an empty list, never null.
			return null == sel ? new ArrayList() : new ArrayList(sel.SelectedElementIds);
		}

		public static void SelectElemOnDiagram(Element Elem)
		{
			if (null == Elem)
				return;
			DiagramManagerAccess.Manager.showElementOnDiagram(Elem);
		}

		public static Entity GetEntity(Element element)
		{
			if (element is Entity)
				return (Entity)element;
			// A Reference resolves to its entity; other element types, or null, give null.
			if (element is Reference)
				return ((Reference)element).getEntity();
			return null;
		}
		
		public static Entity GetProject(Element Elem)
		{
			Entity entity = GetEntity(Elem);
			if (null == entity)
				return null;
			// might be a project itself
			if ("Project".Equals(entity.getUniqueName().getMetaclass()))
				return entity;
			// Otherwise the nearest Project ancestor is searched.
			return Elrevia.Together.OpenAPI3.Model.Utils.ModelSearchHelper.FindParentByMetaclass(entity, "Project");
		}
			
		public static string GetProjectName(Element Elem)
		{
			Entity entity = GetProject(Elem);
			// Empty string, not null, when no project encloses the element.
			return null != entity 
				? ((PropertyMap)entity).getPropertyValue("$name")
				: "";
		}

		public static string GetIdeProjectName(string ModelProjectName)
		{ 
			IIdeProject project = IdeCoreAccess.ProjectManager.IdeGroup.GetProject(ModelProjectName);
			// Falls back to the model project name when the IDE group has no such project.
			return null != project ? Path.GetFileName(project.FileName) : ModelProjectName;
		}		
	}	
}

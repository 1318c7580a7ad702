/*
 * Shared base for the QA menu actions. It decides whether a model element belongs to a project
 * whose language the analyzers accept, finds the project behind a selection, and filters selected
 * elements by metatype. Language is always read from the $language property of the nearest
 * enclosing Project, so every check first walks up to that project. Subclasses use
 * IsAvaliableProject and getProject to decide whether an action may run and where its results
 * live, and ResProvider to load images from their own resources.
 */
using System;
using System.Collections;
using Elrevia.SCI;
using Elrevia.Together.InternalAPI.License;
using Elrevia.Together.InternalAPI.Util;
using Elrevia.Together.OpenAPI3;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.OpenAPI3.Resources;
using Elrevia.Together.OpenAPI3.SCI;

namespace Elrevia.Together.QAui.Actions
{
	internal abstract partial class BaseQAAction : AbstractAction
	{
		/// <summary>
		/// Exactly four language values are accepted. A null entity, or one with no enclosing
		/// project, gives a null language and therefore false.
		/// </summary>
		public static bool isSupportedLanguage(Entity entity){
			string language = getLanguage(entity);
			return ("csharp".Equals(language) || "cpp".Equals(language) || "vbnet".Equals(language) || "delphi".Equals(language));
		}

		/// <summary>
		/// Returns null when the entity is null or no Project is found above it. Otherwise it
		/// returns the project's $language property, which may itself be null.
		/// </summary>
		public static string getLanguage(Entity entity){
			if(entity == null) return null;
			Entity project = ModelSearchHelper.FindParentByMetaclass(entity,"Project",true);
			if(project == null) return null;
			return project.getPropertyValue("$language");
		}
		
		/// <summary>
		/// Return the resources provider for the caller (action).<br/>
		/// Note: Each time we call 'ResProvider' we must call again the CallerResourceProvider() to ensure that the method is called by the action.
		/// </summary>
		protected IResourceProvider ResProvider{
			get{return ResourcesAccess.ResManager.CallerResourceProvider();}
		}
		
		/// <summary>
		/// Returns true if package has at least one supported project
		/// </summary>
		/// <returns></returns>
		protected bool IsAvaliableProject(){
			// With no model loaded there can be no project, so no project is reported as
			// available.
			Elrevia.Together.OpenAPI3.Model.Elements.Model m = ModelAccess.getInstance();
			if (m == null)
			{
				return false;
			}
			// Only the model's direct children are scanned. An entity that has a $libraryImport
			// value is skipped, so an imported library never makes a project count as available.
			EntityEnumeration enumeration = m.childEntities();
			while (enumeration.hasMoreElements())
			{
				Entity entity = enumeration.next();
				if(entity.getPropertyValue("$libraryImport")==null)
				{
					if(isSupportedLanguage(entity))
					{
						return true;
					}
				}
			}
			return false;
		}
		
		/// <summary>
		/// All actions in this module must have value of CanProcessSeveralSubjects flag = true
		/// </summary>
		public override bool CanProcessSeveralSubjects {
			get {
				return true;
			}
		}
		
		/// <summary>
		/// Checks source code model, selection can not be inside source code
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		private bool checkSourceCode(IActionContext context){
			// Only the first subject is examined. The result is true when it sits in a project
			// that is not a design project, and false for an empty selection or a subject that is
			// neither an entity nor a reference.
			IElementEnumerator enumerator = context.GetSubjects();
			if(enumerator.MoveNext()){
				Entity entity = getEntity(enumerator.CurrentElement);
				if(entity != null){
					Entity proj = ModelSearchHelper.FindParentByMetaclass(entity,"Project",true);
					if(proj != null && !ProjectUtils.IsDesignProject(proj)){
						return true;
					}
				}
			}
			return false;
		}
		
		/// <summary>
		/// Expands namespace
		/// </summary>
		/// <param name="file"></param>
		/// <param name="list"></param>
		/// <param name="first"></param>
		private void getClasses(SciScope file, ArrayList list, bool first){
			SciHelper helper = SciHelperAccess.SciHelper;
			if(helper == null) return;
			foreach(SciObject obj in file.Objects){
				if(obj is SciNamespaceDeclaration){
					getClasses((SciNamespaceDeclaration)obj, list, first);
				}else{
					Element element = null;
					if(obj is SciClassPart){
						element = helper.FindModelNode(((SciClassPart)obj).CorrespondingClass);
					}
					if(obj is SciClass){
						element = helper.FindModelNode(obj);
					}
					if(element != null)
						list.Add(element);						
				}
				if(first && list.Count > 0)//speed up on processing double click action
					break;
			}
		}
		
		/// <summary>
		/// get Entity from selections
		/// </summary>
		/// <param name="element"></param>
		/// <returns></returns>
		private Entity getEntity(Element element){
			// A selection may hold references to entities as well as entities themselves. A
			// reference is resolved to its entity, and anything else yields null.
			if(element is Entity){
				return element as Entity;
			}
			if(element is Reference){
				return ((Reference)element).getEntity();
			}
			return null;
		}
		
		/// <summary>
		/// get Project Entity by selection
		/// </summary>
		/// <param name="selection"></param>
		/// <returns></returns>
		protected Entity getProject(ArrayList selection){
			// Only the first selected item is used. A null or empty list, or a first item that is
			// not an Entity, yields null even if later items are projects.
			if((selection != null) &&  (selection.Count > 0)){
				Entity entity = selection[0] as Entity;
				if(entity != null){
					if("Project".Equals(entity.getUniqueName().getMetaclass()))
						return entity;
					return ModelSearchHelper.FindParentByMetaclass(entity,"Project",true);
				}
			}
			return null;
		}
		
		/// <summary>
		/// add element into selection array
		/// </summary>
		/// <param name="list"></param>
		/// <param name="element"></param>
		private void addElement(ArrayList list, Element element){
			Entity entity = getEntity(element);
			if(entity != null){
				// The metatype comes from the meta info registered for the entity's
				// $registrationClass, not from its unique name.
				string metaclass = ModelAccess.getInstance().getMetaInfo(entity.getPropertyValue("$registrationClass")).TheMetaType;
				if("mt:Project".Equals(metaclass) 
				   || "mt:Namespace".Equals(metaclass) 
				   || "mt:Class".Equals(metaclass) 
				   || "mt:Module".Equals(metaclass) 
				   || "mt:Interface".Equals(metaclass) 
				   || "mt:Struct".Equals(metaclass) 
				   || "mt:Enum".Equals(metaclass) 
				   || "mt:Delegate".Equals(metaclass) 
				   || "mt:Constructor".Equals(metaclass) 
				   || "mt:Destructor".Equals(metaclass) 
				   || "mt:Attribute".Equals(metaclass) 
				   || "mt:Operation".Equals(metaclass) 
				   || "mt:Operator".Equals(metaclass) 
				   || "mt:Property".Equals(metaclass) 
				   || "mt:Indexer".Equals(metaclass) 
				   || "mt:Event".Equals(metaclass) 
				   || "mt:EnumValue".Equals(metaclass)
				   ){
					// An element of an accepted metatype is still dropped unless its project's
					// language is supported.
					if(isSupportedLanguage(entity))
						list.Add(entity);
				}
			}
		}
	}
}

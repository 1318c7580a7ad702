/*
 * Builds a dynamic menu of the classifiers that an object on an Object diagram can instantiate.
 * Actions climbs from the subject to its enclosing diagram and then to that diagram's Package or
 * Project parent. From that parent it gathers Module, Class, Interface and Struct children, then
 * the same metaclasses referenced on the diagram. Each group is sorted by display name and wrapped
 * in an InstantiateClassAction, and the combined list is capped at 20. The knownClasses field is
 * cleared on each call and filled by the project pass, so the diagram pass skips classes already
 * offered; this is why the project pass must run first. Applying an entry sets Instantiates to the
 * class's fully qualified name and then updates the message operations.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Drawing;
using Elrevia.Together.DiagramBasics.Actions;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Resources;
using static Elrevia.Together.OpenAPI3.Resources.ResourcesAccess;
using Elrevia.Together.OpenAPI3.SCI;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Actions.Utils;

namespace Elrevia.Together.DiagramInteraction.Actions
{
	public class ChooseClassDynamicAction :  Elrevia.Together.DiagramBasics.Actions.BaseDiagramAction, Elrevia.Together.OpenAPI3.Actions.IDynamicAction
	{
		/// <summary>
		/// CreateAction post-increments this counter for the descriptor and then uses the new value
		/// in the identifier. With the counter at 0, the descriptor gets 0 and the identifier
		/// suffix is 1.
		/// </summary>
		private int _actionCounter = 0;
		private int visibleActions = 20;

		/// <summary>
		/// Entities already offered by the project pass in the current Actions call.
		/// </summary>
		private ArrayList knownClasses = new ArrayList();

		public ChooseClassDynamicAction(AbstractAction.ActionInitializer initializer) : base(initializer)
		{
		}
		
		/// <summary>
		/// The subject is writable unless its ReadOnly value equals exactly "True". Any other
		/// value, or none, allows the change.
		/// </summary>
		public override bool CanApply(IActionContext context)
		{
			bool canApply = false;
			Element subject = context.Subject;
			if (subject != null)
			{
				canApply = !Boolean.TrueString.Equals(subject.getPropertyValue("ReadOnly"));
			}
			return canApply;
		}
		
		public override bool Apply(IActionContext context)
		{
			return false;
		}
		
		public IAction[] Actions(IActionContext context)
		{ 
			ArrayList actions = new ArrayList();			
			Element logicalSubject = GetRealSubject(context);

			if (logicalSubject != null)
			{
				Entity parent = FindProject(logicalSubject);
				if (parent != null)
				{
					// The currently instantiated class's name. IsValidChoice excludes it, so the
					// menu never offers the class already chosen.
					string curInstClass = logicalSubject.getPropertyValue("Instantiates");
					
					// Clearing must come before the project pass; otherwise the diagram pass would
					// skip entities recorded by an earlier call.
					knownClasses.Clear();

                    actions.AddRange(CreateActions(parent, curInstClass, "Module",
                                                      context));
                    actions.AddRange(CreateActions(parent, curInstClass, "Class",
                                                              context));
                    actions.AddRange(CreateActions(parent, curInstClass, "Interface",
                                                              context));
                    actions.AddRange(CreateActions(parent, curInstClass, "Struct",
                                                              context));

               		// Diagram references are checked after the project children, so anything
               		// already gathered from the project is not listed twice.
               		ReferenceCollection diagram = context.Diagram;
					if (diagram != null)
					{
						actions.AddRange(CreateActions(diagram, curInstClass, "Module",
																  context));
	                    actions.AddRange(CreateActions(diagram, curInstClass, "Class",
																  context));
	                    actions.AddRange(CreateActions(diagram, curInstClass, "Interface",
																  context));
    	                actions.AddRange(CreateActions(diagram, curInstClass, "Struct",
					                                              context));
					}	                
				}
			}
			
			// The cap applies after every group is concatenated in Module, Class, Interface,
			// Struct order. Fifteen modules and ten classes yield all 15 modules and the first 5
			// classes.
			int count = visibleActions > actions.Count ? actions.Count : visibleActions;
			IAction[] retval = new IAction[count];
			actions.CopyTo(0, retval, 0, count);
			return retval;
		}

		/// <summary>
		/// The bool chooses the icon set through GetNiceIcon; every caller here passes false.
		/// </summary>
		private IAction CreateAction(Entity target, IActionContext context, bool name)
		{
			string name2 ="$diagram.class.object_choose_class_dynamic";
			ActionUIDescriptor aud = new ActionUIDescriptor(name2, _actionCounter++);
			aud.SetUIResourceText(ActionUIResource.MenuItemText, GetNiceAction(context, target));
			aud.SetUIResourceImage(ActionUIResource.Image16, GetNiceIcon(target, name));
			aud.SetUIResourceText(ActionUIResource.ActionDescription, ResManager.CallerResourceProvider().GetString("action_description_choose_class"));
			AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer("$diagram.interaction.choose_class_dynamic" + _actionCounter, ActionKind.DYNAMIC, aud);
			initializer.UseAreas.Add(ActionUseArea.MAIN_MENU);
			initializer.UseAreas.Add(ActionUseArea.POPUP_MENU);
			initializer.Diagrams.Add("Object");
			// Copies each subject metaclass from GetSubjectMetaclasses into the new entry.
			StringEnumerator mcenum = GetSubjectMetaclasses();
			while (mcenum.MoveNext()) {
				initializer.Subjects.Add(mcenum.Current);
			}
			return new InstantiateClassAction(initializer, target);
		}

		/// <summary>
		/// Project pass: it records each offered entity in knownClasses for the diagram pass that
		/// follows.
		/// </summary>
		private System.Collections.ArrayList CreateActions(Entity parent, string curInstClass,
														      string metaClass, 
															  IActionContext context)
		{                  
			System.Collections.ArrayList names = new System.Collections.ArrayList();
			System.Collections.ArrayList noNames = new System.Collections.ArrayList();
			
			EntityEnumeration children = parent.childEntities();
			while (children.hasMoreElements())
			{
				Entity child = children.next();
				if (IsValidChoice(child, curInstClass, metaClass, 
									    GetRealSubject(context)))
				{
					noNames.Add(child);
				}
			}

			noNames.Sort(new ClassNameComparer(context, this));
			for (int i = 0; i < noNames.Count; i++)
			{
				Entity en = noNames[i] as Entity;
				names.Add(CreateAction(en, context, false));
				knownClasses.Add(en);
			}	

			return names;		
		}
		
		/// <summary>
		/// Diagram pass: it walks the diagram's references, resolves each to its entity, and drops
		/// any already in knownClasses.
		/// </summary>
		private System.Collections.ArrayList CreateActions(ReferenceCollection diagram,
														      string curInstClass,
														      string metaClass, 
															  IActionContext context)
		{
			System.Collections.ArrayList names = new System.Collections.ArrayList();	
			System.Collections.ArrayList noNames = new System.Collections.ArrayList();		
	
			ReferenceEnumeration rEnum = diagram.references();
			while (rEnum.hasMoreElements())
			{
				Reference child = rEnum.next();
				Entity en = child.getEntity();
				if (IsValidChoice(en, curInstClass, metaClass, 
									    GetRealSubject(context)) &&
					!knownClasses.Contains(en))
				{
					noNames.Add(en);
				}
			}
			
	        noNames.Sort(new ClassNameComparer(context, this));
			for (int i = 0; i < noNames.Count; i++)
			{
				Entity en = noNames[i] as Entity;
				names.Add(CreateAction(en, context, false));
			}													  
			return names;														  	
		}
		
		/// <summary>
		/// Accepts a candidate only when all of these hold: its metaclass matches (a null metaClass
		/// rejects all), its name differs from the current one, the subject entity passed as
		/// context accepts it as Instantiates, and ActionUtils.CanBeReferenced allows the
		/// reference.
		/// </summary>
		private bool IsValidChoice(Element element, string curInstClass, string metaClass, Entity context)
		{
			bool retval = false;
			string uMetaClass = element.getUniqueName().getMetaclass();
			if (metaClass != null && metaClass.Equals(uMetaClass))
			{
				if (curInstClass == null || !curInstClass.Equals(SciHelperAccess.SciHelper.GetElementFQN(element)))
				{
					// The check passes the candidate's fully qualified name, the value that would
					// be stored when this entry is applied.
					if (context != null && context.canSetPropertyValue("Instantiates", SciHelperAccess.SciHelper.GetElementFQN(element)))
					{
						retval = ActionUtils.CanBeReferenced(context, element);
					}
				}
			}
			return retval;
		}
		
		/// <summary>
		/// Uses the fully qualified name, but the plain $name when the element's parent and the
		/// diagram's parent share an ID. A class in the diagram's own package therefore shows only
		/// its short name.
		/// </summary>
		private string GetNiceAction(IActionContext targetDiagram, Entity element)
		{
			string retval = SciHelperAccess.SciHelper.GetElementFQN(element);
		
			ReferenceCollection diag = targetDiagram.Diagram;
			if (element != null && diag != null)
			{
				Entity p = element.getParent();
				Entity d = diag.getParent();
				
				if (d != null && p != null && d.getUniqueName().getID() == p.getUniqueName().getID())
				{
					retval = element.getPropertyValue("$name");
				}				
			}

			return retval;
		}
		
		/// <summary>
		/// The two icon sets differ only for Interface. A metaclass outside the four handled ones
		/// leaves the icon name empty.
		/// </summary>
		private Image GetNiceIcon(Entity element, bool buttonsize)
		{
			string icon = "";
			string metacl = element.getUniqueName().getMetaclass();
			if (buttonsize)
			{
				switch (metacl) 
				{
						case "Class":
							icon = "tb_class16";
							break;
						case "Interface":
							icon = "tb_interface16";
							break;
						case "Struct":
							icon = "t_structure";
							break;
						case "Module":
							icon = "tb_module16";
							break;
				}		                    
			}
			else 
			{
				switch (metacl) 
				{
						case "Class":
							icon = "tb_class16";
							break;
						case "Interface":
							icon = "t_interface";
							break;
						case "Struct":
							icon = "t_structure";
							break;
						case "Module":
							icon = "tb_module16";
							break;
				}
			}
			// Bitmaps are loaded from the assembly that holds ClassDiagramMenuItemImage.
			return ResourcesAccess.ResManager.AssemblyResourceProvider(typeof(Elrevia.Together.DiagramClass.Actions.ClassDiagramMenuItemImage).Assembly).GetBitmap(icon);
			
		}
		
		/// <summary>
		/// Walks up the parents to the first ReferenceCollection, which is the diagram. It returns
		/// that diagram's parent only when the parent is a Package or Project. Otherwise it returns
		/// null, and Actions offers nothing.
		/// </summary>
		private Entity FindProject(Element subject)
		{
			Entity retval = null;			
			while (subject != null && !(subject  is ReferenceCollection))
			{
				subject = subject.getParent();
			}
			
			if (subject != null)
			{
				Entity parent = subject.getParent();
				if (parent != null)
				{
					String metaclass = parent.getUniqueName().getMetaclass();
					if ("Package".Equals(metaclass) || "Project".Equals(metaclass))
					{
						retval = parent;
					}			
				}
			}
			
			return retval;
		}
		
		/// <summary>
		/// Compares by the same text GetNiceAction gives the menu, so the order matches what the
		/// user reads. Null names sort first.
		/// </summary>
		internal class ClassNameComparer : IComparer 
		{
			
			private IActionContext context;
			private ChooseClassDynamicAction action;
			
			public ClassNameComparer(IActionContext context, ChooseClassDynamicAction action)
			{
				this.context = context;
				this.action = action;
			}
		
			public int Compare(object op1, object op2)
			{
				int retVal = 0;
				Entity e1 = op1 as Entity;
				Entity e2 = op2 as Entity;
				
				String n1 = null;
				String n2 = null;
				
				if (e1 != null)
				{
					n1 = action.GetNiceAction(context, e1);
				}
				
				if (e2 != null)
				{
					n2 = action.GetNiceAction(context, e2);
				}				
				
				if (n1 != null && n2 != null)
				{
					retVal = n1.CompareTo(n2);
				}
				else if (n1 != null && n2 == null)
				{
					retVal = 1;
				}
				else if (n2 != null && n1 == null)
				{
					retVal = -1;
				}
				else 
				{
					retVal = 0;
				}
				
				return retVal;
			}
		}
	}
}

/// <summary>
/// One menu entry, bound to the classifier it sets as the subject's instantiated class.
/// </summary>
internal class InstantiateClassAction : BaseDiagramAction
{
	private Entity clazz;

	public InstantiateClassAction(AbstractAction.ActionInitializer initializer, Entity clazz) : base(initializer)
	{
		this.clazz = clazz;
	}

	public override bool CanApply(IActionContext context)
	{
		bool canApply = false;
		Element subject = context.Subject;
		if (subject != null)
		{
			canApply = !Boolean.TrueString.Equals(subject.getPropertyValue("ReadOnly"));
		}
		return canApply;
	}

	/// <summary>
	/// Writes the fully qualified name first and then updates the message operations against the
	/// new class. It returns true, and a null subject is not checked here.
	/// </summary>
	public override bool Apply(IActionContext context)
	{
		Entity subject = GetRealSubject(context);
		subject.setPropertyValue("Instantiates", SciHelperAccess.SciHelper.GetElementFQN(clazz));
		MethodSignatureRegex.UpdateMessageOperations(subject, clazz);
		return true;
	}
}

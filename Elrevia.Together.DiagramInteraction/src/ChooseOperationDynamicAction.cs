/*
 * Builds a dynamic menu that offers the operations a message link can call. Actions takes the real
 * subject, asks MethodSignatureRegex for its activation object, and collects that object's child
 * operation entities. It sorts them by display name and wraps each one in a SetOperationIdAction.
 * At most 20 entries are returned. Choosing an entry writes the chosen operation's ID into the
 * subject's OperationId property. The actionCounter field is shared by every CreateAction call, so
 * each entry gets its own identifier suffix.
 */
using System;
using System.Collections;
using System.Drawing;

using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Resources;
using static Elrevia.Together.OpenAPI3.Resources.ResourcesAccess;
using Elrevia.Together.OpenAPI3.Actions.Utils;


internal class ChooseOperationDynamicAction : EntityActionBase, IDynamicAction
{
	/// <summary>
	/// Increments once per created entry and is never reset, so suffixes keep growing across menu
	/// builds: the first build yields 0, 1, 2 and the next build continues from 3.
	/// </summary>
	private int actionCounter = 0;
	/// <summary>
	/// Upper bound on the number of entries Actions returns.
	/// </summary>
	private int visibleActions = 20;

	public ChooseOperationDynamicAction(AbstractAction.ActionInitializer objInitializer) : base(objInitializer)
	{
	}
	
	/// <summary>
	/// The container changes nothing itself; the work is done by the entries that Actions produces.
	/// </summary>
	public override bool Apply(IActionContext context)
	{
		return false;
	}
	
	public IAction[] Actions(IActionContext context)
	{
		ArrayList actions = new ArrayList();
		Entity logicalSubject = GetRealSubject(context);
		if (logicalSubject != null)
		{
			Entity parent = MethodSignatureRegex.GetActivationObject(logicalSubject);
			if (parent != null)
			{
				actions.AddRange(CreateActions(parent, context));
			}
		}
		// Sorting happens before truncation, so the first names in sort order survive: 25
		// operations give 20 entries, and 5 operations give 5.
		int count = visibleActions > actions.Count ? actions.Count : visibleActions;
		IAction[] retval = new IAction[count];
		actions.CopyTo(0, retval, 0, count);
		return retval;
	}
	
	private IAction CreateAction(Entity target, IActionContext context)
	{
		string name ="$diagram.interaction.choose_operation_dynamic";
		// The descriptor reads the counter before the post-increment below, so the descriptor and
		// the action identifier share the same number.
		ActionUIDescriptor aud = new ActionUIDescriptor(name, actionCounter);
		aud.SetUIResourceText(ActionUIResource.MenuItemText, GetNiceAction(context, target));
		aud.SetUIResourceImage(ActionUIResource.Image16, GetNiceIcon(target));
		aud.SetUIResourceText(ActionUIResource.ActionDescription, ResourceProvider.GetString("action_description_choose_operation"));
		AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer("$diagram.interaction.choose_operation_dynamic" + actionCounter++, ActionKind.DYNAMIC, aud);
		initializer.UseAreas.Add(ActionUseArea.MAIN_MENU);
		initializer.UseAreas.Add(ActionUseArea.POPUP_MENU);
		
		// Restricts each entry to subjects of the Message Link metaclass.
		initializer.Subjects.Add("Message Link");
		return new SetOperationIdAction(initializer, target);
	}
	
	private ArrayList CreateActions(Entity parent, IActionContext context)
	{
	    ArrayList retval = new ArrayList();
	    ArrayList names = new ArrayList();
		EntityEnumeration children = parent.childEntities();
		while (children.hasMoreElements())
		{
			Entity child = children.next();
			if (IsValidChoice(child))
			{
				names.Add(child);
			}
		}

		// Orders the choices by the same display text the menu shows, so the list reads
		// alphabetically.
		names.Sort(new OperationNameComparer());
		for (int i = 0; i < names.Count; i++)
		{
			Entity en = names[i] as Entity;
			retval.Add(CreateAction(en, context));
		}	

		return retval;
	}
	
	private bool IsValidChoice(Element element)
	{
		return MethodSignatureRegex.IsOperationElement(element);
	}
	
	private string GetNiceAction(IActionContext context, Entity element)
	{
		string retval = MethodSignatureRegex.GetMethodDisplayName(element, true, true);
		return retval;
	}
	
	/// <summary>
	/// Returns the same operation bitmap whatever the element is.
	/// </summary>
	private Image GetNiceIcon(Entity element)
	{
		return ResourceProvider.GetBitmap("tb_operation16");
		
	}

	/// <summary>
	/// Resources come from the assembly that contains ActionUtils, not from this assembly.
	/// </summary>
	private IResProvider ResourceProvider
	{
		get
		{
			return ResManager.AssemblyResourceProvider(typeof(ActionUtils).Assembly);
		}
	}
}

/// <summary>
/// One menu entry, bound to a single operation entity given at construction.
/// </summary>
internal class SetOperationIdAction : ChooseOperationAction
{	
	private Entity target;

	public SetOperationIdAction(AbstractAction.ActionInitializer initializer, Entity operation) : base(initializer)
	{
		this.target = operation;
	}
	
	/// <summary>
	/// A constructor entry needs the subject to accept Creation set to True, and a destructor entry
	/// needs it to accept Destruction set to True. Any other metaclass is applicable whenever a
	/// subject exists. A missing subject gives false.
	/// </summary>
	public override bool CanApply(IActionContext context)
	{
		bool canApply = false;
		Element subject = GetRealSubject(context);
		String metaclass = ((Element)target).getUniqueName().getMetaclass();	
		
		if (subject != null)
		{
			if (metaclass == "Constructor")
			{
				canApply = subject.canSetPropertyValue("Creation", Boolean.TrueString);
			}
			else if (metaclass == "Destructor")
			{
				canApply =  subject.canSetPropertyValue("Destruction", Boolean.TrueString);
			}
			else
			{
				canApply =  true;
			}
		}
	
		return canApply;
	}
	
	public override bool Apply(IActionContext context)
	{	
		bool retVal = false;
		Element subject = GetRealSubject(context);
		if (subject != null)
		{
			// Stores the operation's unique-name ID as a string. The method returns false whether
			// or not the value was written.
			subject.setPropertyValue("OperationId", ((Element)target).getUniqueName().getID().ToString());
		}
		return retVal;
	}
}

/// <summary>
/// Entities whose display name is null, including non-entity objects, sort before named ones; two
/// nulls compare equal. Named pairs use culture-sensitive string CompareTo.
/// </summary>
internal class OperationNameComparer : IComparer 
{
	public int Compare(object op1, object op2)
	{
		int retVal = 0;
		Entity e1 = op1 as Entity;
		Entity e2 = op2 as Entity;
		
		String n1 = null;
		String n2 = null;
		
		if (e1 != null)
		{
			n1 = MethodSignatureRegex.GetMethodDisplayName(e1, true, true);
		}
		
		if (e2 != null)
		{
			n2 = MethodSignatureRegex.GetMethodDisplayName(e2, true, true);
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

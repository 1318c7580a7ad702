/*
 * A chooser dialog that lists the operations available on a class, including those inherited
 * through generalization and implementation links and from the system base type.
 * OperationTreeModel collects them when it is constructed. AddContents walks the hierarchy, keeps
 * only the first operation seen for each signature text, and stores each visited type's list in
 * mResultMap under the type's ID. Each visited type becomes a tree root, and getNodeContent serves
 * its children from that map. The dialog accepts only operation elements and preselects the given
 * operation.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Elrevia.Together.OpenAPI3.Config;
using Elrevia.Together.OpenAPI3.ModelView;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Utils.Enums;
using static Elrevia.Together.OpenAPI3.Resources.ResourcesAccess;
using static Elrevia.Together.OpenAPI3.SCI.SciHelperAccess;

using Elrevia.Together.InternalAPI.UI.Choosers;
using Elrevia.Together.InternalAPI.UI.Trees;

namespace Elrevia.Together.DiagramInteraction.Actions
{
	public class ChooseOperationDlg : Elrevia.Together.InternalAPI.UI.Choosers.ElementChooser
	{
		/// <summary>
		/// The class builds the tree model. Init receives the operation to preselect, despite its
		/// parameter name.
		/// </summary>
		public ChooseOperationDlg(Entity clazz, Entity operation) : 
									  base(new OperationTreeView(new OperationTreeModel(clazz)))
		{
			Init(operation);
		}
		
		protected override bool CanSelectElement(Element element)
		{
			return MethodSignatureRegex.IsOperationElement(element);
		}
   		
		private void Init(Entity clazz)
		{
			// Sorting is switched on before Rebuild so the rebuilt tree is ordered.
			ModelTree.SortType = ModelViewSortType.MODEL_SORT_ON;
			Text = ResManager.CallerResourceProvider().GetString("chooseopertaion.dialog.title");
			HelpKeyword = "Help.Topic.ChooseMethodDialog";
			ModelTree.Rebuild();
			if (clazz != null)
			{
				// Selects by unique-name ID; a null operation leaves nothing selected.
				ModelTree.Selection.SetSelection(clazz.getUniqueName().getID());
			}
		}
	}
}

internal class OperationTreeModel : ElementTreeModel
{

	private Entity clazz = null;
	
	/// <summary>
	/// Maps each visited type's ID to the list of operations it contributes; getNodeContent reads
	/// from it.
	/// </summary>
	private Hashtable mResultMap = new Hashtable();
							   
	public OperationTreeModel(Entity clazz) : base()
	{
		this.clazz = clazz;
		Fill();
	}

	/// <summary>
	/// One signature dictionary is shared across the whole walk, and the class itself is visited
	/// first, so its own operations hide base operations with the same signature.
	/// </summary>
	private void Fill()
	{
		Hashtable dictionary = new Hashtable();
		if (clazz != null)
		{
			AddContents(clazz, dictionary, mResultMap, true);
			foreach (int key in mResultMap.Keys)
			{
				AddRoot(key);
			}
		}
	}
	
    /// <summary>
    /// Only elements that the base model shows and that are operations remain visible.
    /// </summary>
    public override bool IsElementVisible(Element element)
    {
    	bool rv = base.IsElementVisible(element);
    	if (rv)
    	{
    		rv = MethodSignatureRegex.IsOperationElement(element);
    	}
    	return rv;
    }

	/// <summary>
	/// Operations directly on the class use the short display form and inherited ones the long
	/// form; classifiers show their fully qualified name.
	/// </summary>
	public override string GetNodeText(IModelTreeNode node)
	{
		string nsp = null;
		Entity e = node.ModelElementAsEntity;
		if (e != null)
		{
			String metaclass = e.getUniqueName().getMetaclass();	
			if ("Operation" == metaclass || "Constructor" == metaclass || "Destructor" == metaclass)
			{
				bool shortForm = e.getParent() == clazz;					
				nsp = MethodSignatureRegex.GetMethodDisplayName(e, shortForm, false);
			}
			else if ("Class" == metaclass || "Interface" == metaclass || "Struct" == metaclass)
			{
				nsp = SciHelper.GetElementFQN(e);
			}
			else
			{
				nsp = base.GetNodeText(node);
			}
		}
		else
		{
			nsp = base.GetNodeText(node);
		}			
		return nsp;
	}

	protected override Enumeration getNodeContent(IModelTreeNode node)
	{
        // A type with no recorded list gets an empty enumeration, not a null one.
        ArrayList value = mResultMap[node.ModelElement.getUniqueName().getID()] as ArrayList;
		if (value == null)
		{
			value = new ArrayList();
		}
		return EnumerationConverter.CreateEntityEnumeration(value);;
	}
	
	/// <summary>
	/// The parent flag is true only for the starting class, so constructors and destructors come
	/// from that class alone and never from its bases.
	/// </summary>
	private void AddContents(Entity entity, Hashtable dictionary,
								  Hashtable resultMap, bool parent)
	{
		// A type already in resultMap has been visited, so it is skipped.
		if (resultMap.ContainsKey(entity.getUniqueName().getID()))
		{
			return;
		}
	    IList resultList = new ArrayList();
		resultMap[entity.getUniqueName().getID()] = resultList;
		EntityEnumeration ches = entity.childEntities();
		while (ches.hasMoreElements())
		{
			Entity che = ches.next();
			String teMetaclass = che.getUniqueName().getMetaclass();
			if ("Operation" == teMetaclass ||
				(("Constructor" == teMetaclass || "Destructor" == teMetaclass) && parent != false))
			{
				// Signature text is the duplicate key. A base operation with the same text as a
				// derived one is left out of the base's list.
				string key = MethodSignatureRegex.GetSignatureText(che);
				if (!dictionary.ContainsKey(key))
				{
					dictionary.Add(key, che);
					resultList.Add(che);
				}
			}
		}
		
		// A second pass over the children follows Generalization Link and Implementation Link to
		// their destinations.
		EntityEnumeration fromGeneralization = entity.childEntities();
		while (fromGeneralization.hasMoreElements())
		{
			Entity gen = fromGeneralization.next();
			string mc = gen.getUniqueName().getMetaclass();
			if (mc == "Generalization Link" || mc == "Implementation Link")
			{
				Entity child = ((Link)gen).Destination as Entity;
				if (child != null)
				{
				    AddContents(child, dictionary, resultMap, false);
				}
			}
		}
		
		Entity i = MethodSignatureRegex.GetSystemBaseType(entity);
		if (i != null)
		{
		    // Types already visited are skipped on entry, so a cycle in the hierarchy cannot
		    // recurse without end.
		    AddContents(i, dictionary, resultMap, false);
		}			
	}
}

internal class OperationTreeView : ElementTreeView
{
	public OperationTreeView(ElementTreeModel model) : base(model)
	{
	}
}

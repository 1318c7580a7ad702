/*
 * A link toolbox state that is enabled only on diagrams whose ViewType is exactly "Sequence". It
 * never creates a reference for the link it makes.
 */
using System;

using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.DiagramBasics.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Actions.ToolBox;

internal class SequenceLinkToolboxState : LinkToolboxState
{

	public SequenceLinkToolboxState(AbstractAction.ActionInitializer objInitializer, String sMetaclass) : base(objInitializer, sMetaclass)
	{
	}

	protected override bool CheckViewType(ReferenceCollection diagram)
	{
		bool retval = false;
		string sViewType = diagram.getPropertyValue("ViewType");
		// Unlike the collaboration state, a missing ViewType disables the tool here.
		retval = "Sequence".Equals(sViewType);
		return retval;
	}
	
	protected override bool isCreateReference(Entity origin, Reference parentRef, Reference template)
	{
	    // no reference in sequence diagram
	    return false;
	}
}

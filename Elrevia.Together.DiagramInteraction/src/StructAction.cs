/*
 * An action that creates a "Struct" entity. It is offered only when the enclosing package exists
 * and its language is not "vbnet". After creation, Apply adds an "Attribute" child when the
 * created entity itself reports the language "vbnet".
 */
using Elrevia.Together.OpenAPI3.Actions.Utils;
using System;


using Elrevia.Together.DiagramBasics;
using Elrevia.Together.ModelBasics;
using Elrevia.SCI;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model;

internal class StructAction : CreateInstanceAction {
	public StructAction(AbstractAction.ActionInitializer initializer)
				   :base(initializer,"Struct") {
	}

	public override bool IsApplicable(IActionContext context) {
		bool bRet=false;
		if(base.IsApplicable(context)) {
			Entity sub=base.GetRealSubject(context);
			Entity package=GetEnclosingPackage(sub);
			if(package!=null) {
				String language=package.getPropertyValue("$language");
				// The string comparison is by value. A package with no $language property gives
				// null, and null differs from "vbnet", so the action is offered.
				if((language!="vbnet")) {
					bRet=true;
				}
			}
		}
		return bRet;
	}
	
	public override bool Apply(IActionContext context) {
		bool bRet=base.Apply(context);
		// CreatedEntity can be null when the base creation produced nothing, and in that case the
		// base result is returned unchanged.
		if(base.CreatedEntity!=null) {
			if(base.CreatedEntity.getPropertyValue("$language")=="vbnet") {
				base.CreatedEntity.createChildEntity("Attribute",null);
			}
		}
		return bRet;
	}
}

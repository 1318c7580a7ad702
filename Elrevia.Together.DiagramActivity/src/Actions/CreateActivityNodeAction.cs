/*
 * Decides whether this node-creation action is offered for a given context, on top of the standard
 * applicability check of the base create-node action with colors. Any subject metaclass other than
 * "State" passes as soon as the standard check does. For a "State" subject, the code walks up the
 * real subject's parents to the nearest ReferenceCollection. The action applies only if that
 * ancestor's unique name carries the metaclass "Activity Diagram".
 */
using System;
using System.Drawing;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.DiagramBasics.Actions;
using Elrevia.Together.DiagramBasics.Shapes;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;
using Elrevia.Together.DiagramBasics.Shapes.Common;

namespace Elrevia.Together.DiagramActivity.Actions
{
  internal class CreateActivityNodeAction : Elrevia.Together.DiagramBasics.Actions.BaseCreateNodeActionWithSpecColors
  {
    /// <summary>
    /// Both constructors only forward to the base; this overload also hands over the back and fore
    /// colors.
    /// </summary>
    public CreateActivityNodeAction(Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer initializer, string metaclassToCreate, Color back, Color fore) : base(initializer, metaclassToCreate, back, fore) {}
    public CreateActivityNodeAction(Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer initializer, string metaclassToCreate) : base(initializer, metaclassToCreate) {}

    public override bool IsApplicable(Elrevia.Together.OpenAPI3.Actions.IActionContext context)
    {
      bool result = false;
      // result starts false, so a failed standard check returns false without running any of the
      // State-specific walk.
      if (this.StandardIsApplicable(context))
      {
        if ("State".Equals(context.SubjectMetaclass))
        {
          // A null real subject leaves result false, so a State with no underlying entity is never
          // accepted.
          Elrevia.Together.OpenAPI3.Model.Elements.Entity representedEntity = GetRealSubject(context);
          if (representedEntity != null)
          {
            Elrevia.Together.OpenAPI3.Model.Elements.Entity owner = representedEntity.getParent();
            while(owner != null && !(owner is Elrevia.Together.OpenAPI3.Model.Elements.ReferenceCollection)) owner = owner.getParent();
            if (owner != null)
            {
              string lastUsedMetaClass = owner.getUniqueName().getMetaclass();
              // Only the nearest ReferenceCollection ancestor is checked, so a State inside a
              // collection of any other metaclass is refused even if an activity diagram lies
              // further up.
              if ("Activity Diagram".Equals(lastUsedMetaClass))
              {
                result = true;
              }
            }
          }
        } else
        {
          // Every non-State subject is accepted once the standard check passes.
          result = true;
        }
      }
      return result;
    }
  }//CreateActivityNodeAction
}

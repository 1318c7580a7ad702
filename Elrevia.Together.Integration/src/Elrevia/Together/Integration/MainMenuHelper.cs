/*
 * Maps a fixed set of main menu ids to action names in the action registry, then uses the
 * registered action to report a menu item's state or to run it. Both public methods resolve the
 * name through GetName and look the action up. When the action is found, they create a context for
 * the main menu area before querying or applying it. GetName throws for any id without a case, so
 * both public methods throw for such ids rather than falling back to a default.
 */
namespace Elrevia.Together.Integration
{
    using System;
    using System.Collections;
    using Elrevia.Together.OpenAPI3.Actions;

    /// <summary>
    /// Provides helper methods for MainMenu object and its items
    /// </summary>
    internal sealed class MainMenuHelper
    {
        /// <summary>
        /// Pairs of ids and action names.
        /// </summary>
        private static Hashtable m_ActionNames;

        /// <summary>
        /// Converts id to action name
        /// </summary>
        /// <param name="MenuId">id</param>
        /// <returns>action name</returns>
        private static string GetName(uint MenuId)
        {
            string MenuName;

            // Each listed id maps to exactly one name, so the result is never null.
            switch (MenuId)
            {
                case 770:
                    MenuName = "$model_support_dialog";
                    break;
                case 771:
                    MenuName = "$pattern_organizer";
                    break;
                case 772:
                    MenuName = "$pattern_registry";
                    break;
                case 773:
                    MenuName = "$qa_audit";
                    break;
                case 787:
                    MenuName = "$refactoring.tools.Rename";
                    break;
                case 788:
                    MenuName = "$refactoring.tools.Move";
                    break;
                case 789://Extract Interface
                    MenuName = "$refactoring.tools.ExtractInterface";
                    break;
                case 790:
                    MenuName = "$refactoring.tools.ExtractSuperclass";
                    break;
                case 791:
                    MenuName = "$refactoring.tools.PullUp";
                    break;
                case 792:
                    MenuName = "$refactoring.tools.PushDown";
                    break;
                case 793:
                    MenuName = "$refactoring.tools.SafeDelete";
                    break;
                case 800:
                    MenuName = "$refactoring.tools.ChangeParameters";
                    break;
                case 801:
                    MenuName = "$refactoring.tools.ExtractMethod";
                    break;
                case 802:
                    MenuName = "$refactoring.tools.InlineVariable";
                    break;
                case 803:
                    MenuName = "$refactoring.tools.IntroduceAttribute";
                    break;
                case 804:
                    MenuName = "$refactoring.tools.IntroduceVariable";
                    break;
                case 805:
                    MenuName = "$view.hierarchy";
                    break;
                case 806:
                    MenuName = "$generate_documentation";
                    break;
                case 807:
                    MenuName = "$synchronize_model_view";
                    break;
                case 808:
                    MenuName = "$xmi_export_to_xmi";
                    break;
                case 809:
                    MenuName = "$xmi_import_from_xmi";
                    break;
                case 816:
                    MenuName = "$save_as_image";
                    break;
                case 817:
                    MenuName = "$caliber_intagration_pane";
                    break;
                case 818:
                    MenuName = "$show_audit_view";
                    break;
                default:
                    // Unlisted ids, such as 774 or 810, end here, and the exception propagates out
                    // of GetStateForMenu and ExecuteAction.
                    throw new ArgumentException("There aren't action for this MenuId", "MenuId");
            }
            return MenuName;
        }

        /// <summary>
        /// Returns state for given MainMenu item identifier
        /// </summary>
        /// <param name="MenuId">MainMenu item identifier</param>
        /// <returns></returns>
        public static uint GetStateForMenu(uint MenuId)
        {
            IAction TogetherAction;
            uint TogetherMenuItemState = 1;                                     //enabled by default

            //try to get action
            TogetherAction = ActionsAccess.ActionRegistry.GetAction(GetName(MenuId));

            // If no action is registered under the name, the starting value 1 is returned
            // unchanged.
            if (null != TogetherAction)
            {
                // A fresh context is created on every query, so the state reflects the main menu
                // situation at the moment of the call.
                IActionContext ActionContext = ActionsAccess.ContextCreator.CreateContext(ActionUseArea.AREA_MAIN_MENU);

                // IsApplicable is checked first; when it fails, the state is replaced outright
                // rather than combined with bits, and CanApply is never asked.
                if (false == TogetherAction.IsApplicable(ActionContext))
                {
                    TogetherMenuItemState = 17;                                 //context problem
                }
                else
                {
                    // The bit is ORed into the default, so an applicable action that can apply
                    // yields 1 | 2 = 3, while one that cannot apply stays at 1.
                    if (TogetherAction.CanApply(ActionContext))
                    {
                        TogetherMenuItemState |= 2;                             //valid state
                    }
                }
            }

            return TogetherMenuItemState;
        }

        /// <summary>
        /// Exec menu item action
        /// </summary>
        /// <param name="MenuId">MainMenu item identifier</param>
        public static void ExecuteAction(uint MenuId)
        {
            // For an unknown id, GetName throws before the registry is consulted.
            IAction TogetherAction = ActionsAccess.ActionRegistry.GetAction(GetName(MenuId));

            IActionContext ActionContext;

            // A name with no registered action is ignored silently.
            if (null != TogetherAction)
            {
                ActionContext = ActionsAccess.ContextCreator.CreateContext(ActionUseArea.AREA_MAIN_MENU);
                // Apply runs before PostApply, and both receive the same context; neither
                // IsApplicable nor CanApply is checked in this method.
                TogetherAction.Apply(ActionContext);
                TogetherAction.PostApply(ActionContext);
            }
        }
    } //class
}

/*
 * Declares string identifiers for groups of diagram actions: create, add, zoom, view, layout,
 * note, object, insert, update and link. Unlike DiagramAction values, they share the prefix
 * "$diagram.basic.".
 */
namespace Elrevia.Together.DiagramBasics.Actions
{
    public struct DiagramActionGroup
    {
        public const string CREATE = "$diagram.basic.create_new";
        public const string CREATE_DIAGRAM        = "$diagram.basic.create_diagram";
        /// <summary>
        /// The constant is named OTHER_DIAGRAM but its value reads create_other_diagram; only the
        /// string is the identifier.
        /// </summary>
        public const string OTHER_DIAGRAM  = "$diagram.basic.create_other_diagram";
        public const string ADD                   = "$diagram.basic.add";
        public const string ZOOM                  = "$diagram.basic.zoom";
        public const string VIEW                  = "$diagram.basic.view";
        public const string LAYOUT                = "$diagram.basic.layout";
        public const string NOTE                  = "$diagram.basic.note";
        public const string OBJECT                = "$diagram.basic.object";
        public const string INSERT                = "$diagram.basic.insert";
        public const string UPDATE                = "$diagram.basic.update";
        public const string LINK                  = "$diagram.basic.link";
        public const string LINK_TYPE             = "$diagram.basic.link_type";
    }
}

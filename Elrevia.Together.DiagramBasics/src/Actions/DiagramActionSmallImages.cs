/*
 * Pairs seven DiagramAction constant names with string keys named as small images, each ending in
 * 16. The same seven names appear in DiagramToolboxText, and the two are kept in step only by
 * name.
 */
namespace Elrevia.Together.DiagramBasics.Actions
{
    public struct DiagramActionSmallImages
    {
        public const string CREATE_NOTE                  = "tb_note16";
        public const string CREATE_OBJECT                = "tb_object16"; 
        public const string CREATE_NOTE_LINK             = "tb_note_link16";
        public const string CREATE_GENERALIZATION_LINK   = "tb_generalization_link16";  
        public const string CREATE_ASSOCIATION_LINK      = "tb_association_link16"; 
        public const string CREATE_DEPENDENCY_LINK       = "tb_dependency_link16";   
        public const string CREATE_AGGREGATES_LINK       = "tb_aggregates_link16";     
    }
}

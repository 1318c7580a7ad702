/*
 * Pairs the same seven action names as DiagramActionSmallImages with "tb_text_create_" string
 * keys, named as toolbox texts. The names must stay in step with DiagramAction and
 * DiagramActionSmallImages by hand.
 */
namespace Elrevia.Together.DiagramBasics.Actions
{
    public struct DiagramToolboxText
    {
        public const string CREATE_NOTE                  = "tb_text_create_note";
        public const string CREATE_OBJECT                = "tb_text_create_object"; 
        public const string CREATE_NOTE_LINK             = "tb_text_create_note_link";
        public const string CREATE_GENERALIZATION_LINK   = "tb_text_create_generalization_link";  
        public const string CREATE_ASSOCIATION_LINK      = "tb_text_create_association_link"; 
        public const string CREATE_DEPENDENCY_LINK       = "tb_text_create_dependency_link";   
        public const string CREATE_AGGREGATES_LINK       = "tb_text_create_aggregates_link";     
    }
}

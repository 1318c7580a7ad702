namespace com.elrevia.velbero.apt
{
    /// <summary> 
    /// AST audit data requested by rules.
    /// </summary>
    public class AptAuditData
    {
    }
}

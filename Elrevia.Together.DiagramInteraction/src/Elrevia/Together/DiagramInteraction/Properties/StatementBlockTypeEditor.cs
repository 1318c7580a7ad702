/*
 * Supplies the choice list for a statement block's type: a table of twelve pairs, each a keyword
 * with a resource key, handed to SetValues together with the calling assembly's resource provider.
 */
using System;
using static Elrevia.Together.OpenAPI3.Resources.ResourcesAccess;
using Elrevia.Together.OpenAPI3.Inspector.Basics;

namespace Elrevia.Together.DiagramInteraction.Properties
{
    public class StatementBlockTypeEditor : ComboBoxEditor
    {
        public StatementBlockTypeEditor() : base("$editor.statementblock.type", true)
        {
            // The first-column keywords are the same strings the SDA block classes write to
            // StatementType and that StatementConditionPropertyFactory checks, so a renamed
            // keyword must change in all three places.
            string[,] editors = new string[,] 
            {
                {"if","StatementBlock.Type.If"},
                {"else","StatementBlock.Type.Else"},
                {"for","StatementBlock.Type.For"},
                {"foreach","StatementBlock.Type.Foreach"},
                {"while","StatementBlock.Type.While"},
                {"do_while","StatementBlock.Type.DoWhile"},
                {"try","StatementBlock.Type.Try"},
                {"catch","StatementBlock.Type.Catch"},
                {"finally","StatementBlock.Type.Finally"},              
                {"switch","StatementBlock.Type.Switch"},
                {"case","StatementBlock.Type.Case"},
                {"default","StatementBlock.Type.Default"}
            };
            SetValues(editors, ResManager.CallerResourceProvider());
        }

    }
}

/*
 * Edits the node's name label in place and parses the finished text back into the model through
 * NodeTranslator.
 */
using Elrevia.Together.OpenAPI3.Model.Extension;
using Elrevia.Together.DiagramBasics;
using Elrevia.Together.DiagramBasics.InplaceEditor;
using Elrevia.Together.DiagramBasics.Shapes;
using Elrevia.Together.DiagramBasics.Shapes.Node;

namespace Elrevia.Together.DiagramDeployment.Viewmap
{
	public class NodeInplace : PropertyShapeInplace
	{
		/// <summary>
		/// No property name is bound here because parsing may set several properties.
		/// </summary>
		public NodeInplace(TextShape shape) : base(shape, null) 
		{
		}
		public override void OnEditFinished(string newValue)
		{
			string oldValue = Text;
			// The edit is written back when the old label was empty or the text changed; an
			// unchanged non-empty label is left alone.
			if ((oldValue == null) || (oldValue.Length == 0) || !(oldValue.Equals(newValue)))
			{
				NodeTranslator.parseDisplayString(newValue, Reference);
			}
		}
		public override string Text
		{
			get { return ((TextShape)Shape).Text; }
		}
	}
}

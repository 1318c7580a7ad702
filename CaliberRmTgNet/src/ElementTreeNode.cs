/*
 * Tree node wrapping a model element; its text comes from the element's $name property and one
 * image index serves both normal and selected states.
 */
using System;
using System.Windows.Forms;
using Elrevia.Together.OpenAPI3.Model.Elements;

class ElementTreeNode : TreeNode
{
    private Element _element;

    public ElementTreeNode(Element Elem, int Index)
    {
        _element = Elem;
        // Text is copied once here; call UpdateText again to reflect a later rename.
        UpdateText();
        base.ImageIndex = base.SelectedImageIndex = Index;
    }

    public Element ModelElement()
    {
        return _element;
    }

    public int ElementId()
    {
        // The id is read from the element's unique name on each call, not cached.
        return _element.getUniqueName().getID();
    }

    public void UpdateText()
    {
        Text = ModelElement().getPropertyValue("$name");
    }
}

// Stands in for the class-diagram module's menu image holder: its assembly carries the icons of
// classes, interfaces, structs and modules that other diagram modules show in their menus.
namespace Elrevia.Together.DiagramClass.Actions
{
  public class ClassDiagramMenuItemImage
  {
  }
}

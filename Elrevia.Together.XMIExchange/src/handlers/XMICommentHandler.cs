/*
 * Handles a comment in two passes: pass 1 creates an XMIComment and queues it with
 * addXMIElementInOrder, and pass 2 takes that element back and creates its entity under the parent
 * chosen by findParent.
 */
using System.Windows.Forms;
using Elrevia.Together.XMIExchange.util;
using Elrevia.Together.XMIExchange.elements;
using Elrevia.Together.OpenAPI3;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;

namespace Elrevia.Together.XMIExchange.handlers
{	
	public class XMICommentHandler : XMIHandler
	{
		/// <exception cref="XMIException" / >
		public XMICommentHandler(Entity parent):base() 
		{
			if (XMI11Import.getPass() == 1) 
			{
				myXMIElement = new XMIComment();
				XMI11Import.addXMIElementInOrder(myXMIElement);
			}
			else 
			{
				myXMIElement = (XMIElement) (XMI11Import.getXMIElementInOrder());
				myRwiElement = myXMIElement.createRwiElement(findParent(parent));
			}
		}
	}
}

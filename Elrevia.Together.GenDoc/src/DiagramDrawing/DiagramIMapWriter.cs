/*
 * Writes an HTML page that shows a diagram's GIF and an image map whose rectangular areas link
 * diagram nodes to their documentation pages. The constructor opens the output file and builds the
 * diagram object. CreateImageMap then emits the head with its script, the image tag, the map and
 * the closing tags, and closes the stream. Node rectangles are gathered into mapInfos by walking
 * the diagram node tree and shifting each box so the diagram bounds' top-left corner becomes the
 * origin. They are sorted before their areas are written. The generated script passes the image
 * path and page size to a navigation applet in a sibling frame and keeps its spot in step with
 * resizing and scrolling.
 */
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.GenDoc.Util;
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using Text = System.Text;

namespace Elrevia.Together.GenDoc.DiagramDrawing
{
	public class DiagramIMapWriter
	{
		private System.String dirName;
		private System.String imageName;
		private System.String fileName;
		private System.String imageFileName;
		private ReferenceCollection diagramEntity;
		/// <summary>
		/// Opened by the constructor, overwriting any existing file, and closed in the finally
		/// block of CreateImageMap.
		/// </summary>
		private StreamWriter out_Renamed;
		/// <summary>
		/// MapInfo items added by calculateBounds and sorted in write; they must be gathered before
		/// the sort and the area loop run.
		/// </summary>
		private System.Collections.ArrayList mapInfos;
		private IDiagram diagram;
		/// <summary>
		/// Diagram bounds from getDiagramBounds(0); their X and Y are subtracted from every node
		/// box so area coordinates are relative to the diagram's top-left corner.
		/// </summary>
		private Rectangle offset;
		private GenDocOptioner optioner;

		/// <summary>
		/// The page path is outDir + "\" + name + ".html", so name "Main" in folder
		/// out\pkg\doc-files gives out\pkg\doc-files\Main.html. The IMG tag uses only the bare name
		/// Main.gif, so the page expects the GIF in the same folder. The file is created here,
		/// before CreateImageMap is called.
		/// </summary>
		public DiagramIMapWriter(GenDocOptioner optioner, ReferenceCollection diagramRefCol, System.String name, System.String outDir)
		{
			diagramEntity = diagramRefCol;
			imageName = name;
			dirName = outDir;
			fileName = outDir + "\\" + name + ".html";
			imageFileName = imageName + ".gif";
			diagram = Elrevia.Together.OpenAPI3.Diagram.DiagramManagerAccess.Manager.createDiagram(diagramRefCol);
			out_Renamed = new StreamWriter(fileName, false, Text.Encoding.UTF8);
			mapInfos = new System.Collections.ArrayList();
			this.optioner = optioner;
		}
		
		/// <summary>
		/// Writes the whole page, and the finally block always closes the stream, even when writing
		/// throws. Any exception is passed on to the caller.
		/// </summary>
		public void  CreateImageMap()
		{
			try
			{
				write();
				// close writes </BODY> and </HTML> only when write finished without throwing, so a
				// failed run leaves the page unterminated.
				close();
			}
			catch (System.Exception)
			{
				throw;
			}
			finally
			{
				out_Renamed.Close();
			}
		}
		/// <summary>
		/// Order matters: head and image tag first, then calculateBounds fills mapInfos before the
		/// sort and the AREA loop. The map name "Beauty" must match the USEMAP "#Beauty" written by
		/// writeRows.
		/// </summary>
		private void  write()
		{
			writeHead();
			writeHeadStart();
			writeSingleLineComment();
			writeTitle();
			writeHeadContent();
			writeTitleEnd();
			putHeadBlock();
			writeHeadEnd();
			writeSpecialHeader();
			writeRows();
			calculateBounds();
			writeMapStart("Beauty");
			// Sorted by rectangle X from largest to smallest (see MapInfoComparer). Where areas
			// overlap, browsers use the first matching AREA, so this order decides which link
			// wins.
			mapInfos.Sort(new MapInfoComparer());
			System.Collections.IEnumerator enumerator = mapInfos.GetEnumerator();
			if (enumerator != null)
				while (enumerator.MoveNext())
				{
					MapInfo mapInfo = (MapInfo) enumerator.Current;
					addRow(mapInfo.getElement(), mapInfo.getRectangle());
				}
			writeMapEnd();
		}
		
		/// <summary>
		/// Resolves a Reference to its entity, then skips the element when it fails the generation
		/// options, carries $libraryImport, or the Package found by FindParentByMetaclass carries
		/// $libraryImport. The link is resolved for the original element, not the entity. A box at
		/// (10,20) sized 100x40 gives COORDS="10,20,110,60". No AREA is written when getUrl returns
		/// null.
		/// </summary>
		private void  addRow(Element element, Rectangle rectangle)
		{
			Entity entity = null;

			if (element is Reference)
			{
				entity = ((Reference) element).getEntity();

			}
			else
			{
				// An element that is not a Reference is cast directly, so it must be an Entity or
				// the cast throws.
				entity = (Entity) element;
			}

			if(!optioner.isSatisfyOptions(entity))
			{
				return;
			}

            if (entity.getPropertyValue("$libraryImport") != null)
            {
                return;
            }

			Element parent = ModelSearchHelper.FindParentByMetaclass(entity, "Package");

			if (parent != null && parent.getPropertyValue("$libraryImport") != null)
			{
				return;
			}
			
			System.String href = getUrl(element);
			if (href != null)
			{
				int x2 = rectangle.X + rectangle.Width;
				int y2 = rectangle.Y + rectangle.Height;
				System.String line = "<AREA SHAPE = \"RECT\" COORDS=\"" + rectangle.X + "," + rectangle.Y + "" + "," + x2 + "," + y2 + "\" HREF = \"" + href + "\">";
				out_Renamed.WriteLine(line);
			}
		}
		
		/// <summary>
		/// Resolves the element's doc path relative to this page by passing the page path, with the
		/// output folder prefix cut off and backslashes processed, as the base. Substring assumes
		/// fileName starts with GenDocOptioner.GetOutputFolder(); a shorter fileName throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		private System.String getUrl(Element element)
		{
			DocPathResolver docPathResolver = new DocPathResolver(element, GenDocOptioner.GetOutputFolder(), diagramEntity, optioner.NavViewType);
			return docPathResolver.getElementDocPath(StringUtility.processBackSlashes(fileName.Substring(GenDocOptioner.GetOutputFolder().Length)));
		}
		
		/// <summary>
		/// Picture folder relative to the docs root: the diagram's doc path up to and including its
		/// last "/", plus "doc-files/". For example, "pkg/Diagram.html" gives "pkg/doc-files/". A
		/// path with no "/" after its first character gives "doc-files/".
		/// </summary>
		private System.String getSubDir()
		{
			DocPathResolver docPathResolver = new DocPathResolver(diagramEntity, GenDocOptioner.GetOutputFolder(), diagramEntity, optioner.NavViewType);
			System.String path = docPathResolver.getElementDocPath();
			int i = path.LastIndexOf("/");
			if (i > 0)
			{
				path = path.Substring(0, (i + 1) - (0));
			}
			else
			{
				path = "";
			}
			path = path + "doc-files/";
			return path;
		}
		
		/// <summary>
		/// Takes the diagram bounds as the offset first, then walks the tree depth-first from the
		/// root node. Only descendants are added, never the root node itself.
		/// </summary>
		private void  calculateBounds()
		{
			offset = ((IDiagramService)diagram).getDiagramBounds(0);
			calculateBounds(((IDiagramService)diagram).RootDiagramNode);
		}
		
		private void  calculateBounds(IDiagramNode node)
		{
			foreach (IDiagramNode child in (System.Collections.IEnumerable) node.Nodes)
			{
				calculateBoundsAtIndex(child);
				calculateBounds(child);
			}
		}
		
		/// <summary>
		/// Adds a node only when it has a model element and a visible shape. Rectangle is a struct,
		/// so Offset changes this local copy, not the shape's box.
		/// </summary>
		private void  calculateBoundsAtIndex(IDiagramNode node)
		{
			Element element = node.ElementEntity;
			if (element != null && node.Shape.Visible)
			{
				Rectangle nodeBounds = node.Shape.DisplayBox;
				nodeBounds.Offset(-offset.X, - offset.Y);
				mapInfos.Add(new MapInfo(element, nodeBounds));
			}
		}
		
		private void  writeTitleEnd()
		{
			out_Renamed.WriteLine("</TITLE>");
		}
		
		private void  writeTitle()
		{
			out_Renamed.Write("<TITLE>");
		}
		
		private void  writeSingleLineComment()
		{
			System.String content = "Generated by Together on ";
			// Writes the current local time in the default string format.
			content += (new DateTime(DateTime.Now.Ticks)).ToString();
			out_Renamed.WriteLine("<!-- " + content + " -->");
		}
		
		private void  writeSpecialHeader()
		{
			out_Renamed.WriteLine("");
			// The load, resize and scroll handlers call the script functions that putHeadBlock
			// emits.
			writeBody("onLoad=\"loadImage()\"" + " onResize=\"resizeSpot()\"" + " onScroll=\"moveSpot()\"");
		}
		
		private void  writeBodyEnd()
		{
			out_Renamed.WriteLine("</BODY>");
		}
		
		private void  writeHeadStart()
		{
			out_Renamed.WriteLine("<HEAD>");
		}
		
		private void  writeHeadEnd()
		{
			out_Renamed.WriteLine("</HEAD>");
		}
		
		private void  writeHeadContent()
		{
			out_Renamed.Write("Map file for " + imageName);
		}
		
		private void  writeMapEnd()
		{
			out_Renamed.WriteLine("</MAP>");
		}
		
		/// <summary>
		/// Emits the charset META, a BASE target of classFrame so links open in that frame, and a
		/// script defining doClick, loadImage, resizeSpot and moveSpot. Each of the last three acts
		/// only when navigator.appVersion starts with 4 or higher and appName contains one of two
		/// vendor strings. Each returns when the applet in parent.packageListFrame is missing and
		/// swallows script errors.
		/// </summary>
		protected void  putHeadBlock()
		{
            out_Renamed.Write("<META HTTP-EQUIV=\"Content-Type\" CONTENT=\"text/html; charset=UTF-8\">");
            startBaseTarget("classFrame");
			startScript("JavaScript");
			putDoClickFunction();
            out_Renamed.WriteLine("function loadImage() {");
			out_Renamed.WriteLine("try{ if((parseInt ( navigator.appVersion.charAt(0) ) " + " >=4) " + " && ( (navigator.appName.indexOf(\"Microsoft\") != -1) " + " || (navigator.appName.indexOf(\"Sun\") != -1))) {");
            // On the first load, parent.isAppletFirstTime is cleared and nothing is sent to the
            // applet; later loads proceed.
            out_Renamed.WriteLine("  if (parent.isAppletFirstTime == true) {");
            out_Renamed.WriteLine("     parent.isAppletFirstTime = false;");
            out_Renamed.WriteLine("     return;");
            out_Renamed.WriteLine("  }");
            out_Renamed.WriteLine("  if (parent.packageListFrame.document.navigApplet == null) { return; }");
			// The image path is getSubDir() plus the GIF name, e.g. "pkg/doc-files/" + "Main.gif".
			out_Renamed.WriteLine("  var imageFileName = \"" + getSubDir() + imageFileName + "\";");
			out_Renamed.WriteLine("  var myWidth = document.body.scrollWidth;");
			// When the page does not scroll, the first image's size plus 25 pixels replaces the
			// scroll size; height is handled the same way below.
			out_Renamed.WriteLine("  if (myWidth <= document.body.clientWidth) myWidth = document.images[0].width+25;");
			out_Renamed.WriteLine("  var myHeight = document.body.scrollHeight;");
			out_Renamed.WriteLine("  if (myHeight <= document.body.clientHeight) myHeight = document.images[0].height+25;");
			out_Renamed.WriteLine("    parent.packageListFrame.document.navigApplet.loadView(imageFileName, myWidth, myHeight);");
			out_Renamed.WriteLine("  resizeSpot();");
			out_Renamed.WriteLine("  moveSpot();");
			out_Renamed.WriteLine(" }}catch(Exception){}");
			out_Renamed.WriteLine("}");
			out_Renamed.WriteLine("function resizeSpot() {");
			out_Renamed.WriteLine("try{ if((parseInt ( navigator.appVersion.charAt(0) ) " + " >=4) " + " && ( (navigator.appName.indexOf(\"Microsoft\") != -1) " + " || (navigator.appName.indexOf(\"Sun\") != -1))) {");
			out_Renamed.WriteLine("   if (parent.packageListFrame.document.navigApplet == null) { return; }");
			out_Renamed.WriteLine("    parent.packageListFrame.document.navigApplet.setSpotSize(document.body.clientWidth, document.body.clientHeight);");
			out_Renamed.WriteLine("    parent.packageListFrame.document.navigApplet.repaint();");
			out_Renamed.WriteLine(" }}catch(Exception){}");
			out_Renamed.WriteLine("}");
			out_Renamed.WriteLine("function moveSpot() {");
			out_Renamed.WriteLine("try{ if((parseInt ( navigator.appVersion.charAt(0) ) " + " >=4) " + " && ( (navigator.appName.indexOf(\"Microsoft\") != -1) " + " || (navigator.appName.indexOf(\"Sun\") != -1))) {");
			out_Renamed.WriteLine("   if (parent.packageListFrame.document.navigApplet == null) { return; }");
			out_Renamed.WriteLine("    parent.packageListFrame.document.navigApplet.moveSpot(document.body.scrollLeft, document.body.scrollTop);");
			out_Renamed.WriteLine(" }}catch(Exception){}");
			out_Renamed.WriteLine("}");
			endScript();
		}
		
		/// <summary>
		/// Emits doClick(imageHref), which sets parent.imageFrame's location to imageHref when that
		/// frame exists.
		/// </summary>
		protected void  putDoClickFunction()
		{
			out_Renamed.Write("function ");
			out_Renamed.WriteLine("doClick");
			out_Renamed.WriteLine("(imageHref) {");
            out_Renamed.Write("if (parent.");
            out_Renamed.Write("imageFrame");
			out_Renamed.WriteLine(" != null)");
            out_Renamed.Write("   parent.");
            out_Renamed.Write("imageFrame");
			out_Renamed.Write(".location.href = imageHref;");
			out_Renamed.WriteLine("}");
		}
		
		private void  writeMapStart(System.String mapName)
		{
			System.String line = "<MAP NAME = \"";
			line = line + mapName + "\">";
			out_Renamed.Write(line);
		}
		
		/// <summary>
		/// Writes only the IMG tag; the AREA rows come from addRow.
		/// </summary>
		private void  writeRows()
		{
			System.String line = "<IMG SRC = \"";
			line = line + imageFileName + "\" USEMAP = \"#Beauty\">";
			out_Renamed.Write(line);
		}
		
		protected void  startScript(System.String language)
		{
			System.String line = "<SCRIPT LANGUAGE = \"";
			line = line + language + "\">";
			out_Renamed.WriteLine(line);
		}
		
		protected void  endScript()
		{
			out_Renamed.WriteLine("</SCRIPT>");
		}
		
		protected void  startBaseTarget(System.String target)
		{
			System.String line = "<BASE TARGET=";
			line = line + target + ">";
			out_Renamed.Write(line);
		}
		
		/* ----------------------Basic html tags---------------*/
		private void  writeHead()
		{
			out_Renamed.WriteLine("<HTML>");
		}
		/// <summary>
		/// Runs only after write succeeds and closes the body and the document.
		/// </summary>
		private void  close()
		{
			writeBodyEnd();
			out_Renamed.WriteLine("</HTML>");
		}
		
		private void  writeBody(System.String more)
		{
			out_Renamed.Write("<BODY " + more + ">");
		}
	}
}

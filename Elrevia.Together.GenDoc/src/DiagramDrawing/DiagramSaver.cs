/*
 * Renders diagrams to GIF files and writes an HTML image map page beside each one, in a doc-files
 * folder under the diagram's package folder. SaveDiagramImages handles one given diagram. With
 * none given, it walks packages from the root entity, visiting children before the parent's own
 * diagrams and searching each diagram for nested diagrams. For every diagram, SaveDiagram paints
 * the image first and a DiagramIMapWriter then writes the map page in the same folder.
 */
using Elrevia.Together.GenDoc.Util;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using System;
using Drawing = System.Drawing;
using IO = System.IO;

namespace Elrevia.Together.GenDoc.DiagramDrawing
{
	public class DiagramSaver
	{
			
		private Entity packageToSave;
		private string dirToSave;
		private GenDocTracer trace;
		private GenDocOptioner optioner;
        /// <summary>
        /// Set only by the five-argument constructor; when it is present, SaveDiagram reports each
        /// diagram name to it.
        /// </summary>
        private Elrevia.Together.XMLExport.ExportListener listener;

		public DiagramSaver(Entity root, System.String dir, GenDocOptioner optioner, GenDocTracer tracer)
		{
			packageToSave = root;
			dirToSave = dir;
			trace = tracer;
			this.optioner = optioner;
		}

        public DiagramSaver(Entity root, System.String dir, GenDocOptioner optioner, GenDocTracer tracer, Elrevia.Together.XMLExport.ExportListener listener)
        {
            packageToSave = root;
            dirToSave = dir;
            trace = tracer;
            this.optioner = optioner;
            this.listener = listener;
        }
		
		/// <summary>
		/// A non-null diagramEntity must be a ReferenceCollection; it is saved alone and
		/// recurseSubpackages is ignored. createSubDir runs twice for it, and creating an existing
		/// folder does not fail.
		/// </summary>
		public void SaveDiagramImages(bool recurseSubpackages, Entity diagramEntity)
		{
			if (diagramEntity != null)
			{

				ReferenceCollection diagramRefCol=(ReferenceCollection)diagramEntity;
				// save the diagram
                SaveDiagram(diagramRefCol, ((Element)diagramEntity).getPropertyValue("$name"), createSubDir(diagramRefCol));
				// create the imagemap
				DiagramIMapWriter mapWriter = new DiagramIMapWriter(optioner, diagramRefCol, ((Element)diagramEntity).getPropertyValue("$name"), createSubDir(diagramRefCol));
				mapWriter.CreateImageMap();
			}
			else
				SavePackageDiagramImages(packageToSave, recurseSubpackages);
		}
		
		private void  SavePackageDiagramImages(Entity parent, bool recurseSubpackages)
		{
			EntityEnumeration children = ((Container) parent).childEntities();
			while ((children).hasMoreElements())
			{
				Entity child = (Entity) children.next();

				// Recurses into every child except Package children when recurseSubpackages is
				// false. With recursion off, a child Package is skipped but other child entities
				// are still visited.
				if(!("Package".Equals((child).getUniqueName().getMetaclass())
					&& !recurseSubpackages))
				{
					SavePackageDiagramImages(child, recurseSubpackages);
				}
			}
			// The parent's own diagrams are saved after all its children.
			SaveDiagramImagesInPackage(parent);
		}
		
		/// <summary>
		/// After a diagram's image and map are written, the diagram itself is cast to Entity and
		/// searched as a container for nested diagrams.
		/// </summary>
		private void  SaveDiagramImagesInPackage(Entity currentPackage)
		{
			ReferenceCollectionEnumeration diags = ((Container) currentPackage).childReferenceCollections();
			while (diags.hasMoreElements())
			{
	        	ReferenceCollection diag = diags.next();
				System.String diagramName = ((Element) diag).getPropertyValue("$name");
				System.String subDir = createSubDir(diag);
				SaveDiagram(diag, diagramName, subDir);
				trace.traceTabbedKey("create_image_map");
				DiagramIMapWriter mapWriter = new DiagramIMapWriter(optioner, diag, diagramName, subDir);
				mapWriter.CreateImageMap();
				trace.traceTabbedKey("image_map_done");
                SaveDiagramImagesInPackage((Entity)diag);
			}
		}
		
		/// <summary>
		/// Joins dirToSave and the processed package folder as they stand, with no separator
		/// between them, then appends "\doc-files". Directory.CreateDirectory creates missing
		/// parent folders and returns existing ones without error.
		/// </summary>
		private System.String createSubDir(ReferenceCollection diagram)
		{
			System.String diagramParent = DocPathResolver.getPackageFolder(((Element) diagram).getParent());
			diagramParent = StringUtility.processPackageName(diagramParent);
			// create the docfiles directory
			System.String subDir = dirToSave + diagramParent + "\\doc-files";
			IO.DirectoryInfo subDirFile = IO.Directory.CreateDirectory(subDir);
			if (!(subDirFile).Exists)
			{ // create the directory
				subDirFile.Create();
			}
			return subDir;
		}

        private void SaveDiagram(ReferenceCollection diagram, System.String diagramName, System.String dir)
        {
            if (listener != null)
            {
                listener.exportMessage(diagramName);
            }
            IDiagram modledDiagram = Elrevia.Together.OpenAPI3.Diagram.DiagramManagerAccess.Manager.createDiagram(diagram);
            Drawing.Size diagramSize = ((IDiagramService)modledDiagram).getDiagramSize(0);
			IDiagramPainter painter = ((IDiagramService)modledDiagram).DiagramPainter;
            // The bitmap is 10 pixels wider and taller than the reported diagram size and is
            // filled white before painting, so a 400x300 diagram gives a 410x310 image.
            Drawing.Image diagramImage = new Drawing.Bitmap(diagramSize.Width+10, diagramSize.Height+10);
			Drawing.Graphics g = Drawing.Graphics.FromImage(diagramImage);
			g.FillRectangle(new Drawing.SolidBrush(Drawing.Color.White), 0, 0, diagramImage.Width, diagramImage.Height);
			painter.paintDiagram(g);
			trace.traceString("\t"+dir+"\\"+diagramName+".gif\n");
			// FileMode.Create overwrites an existing GIF; the finally block closes the file even
			// if Save throws.
			IO.FileStream imageFile = new IO.FileStream(dir+"\\"+diagramName+".gif", IO.FileMode.Create);
			try
			{
				diagramImage.Save(imageFile,Drawing.Imaging.ImageFormat.Gif);
			}
			finally
			{
				imageFile.Close();
			}
		}
	}
}

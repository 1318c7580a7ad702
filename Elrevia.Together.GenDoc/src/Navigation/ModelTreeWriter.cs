/*
 * Writes model-tree/model.tree, one line per tree node, through a depth-first walk that starts at
 * the project containing the root entity. processElement drops imported and out-of-scope elements,
 * builds the node's NAME, IMG and REF attributes, then gathers children from diagram references,
 * child entities and child reference collections, each of which calls back into processElement. A
 * node's line is written only after its children are processed, so child lines come before their
 * parents and the ROOT line comes last, while node IDs are handed out in pre-order. The file is
 * opened in the constructor and closed at the end of generateContents, so an instance serves one
 * run.
 */
using System;
using System.Collections;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;

using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.ModuleManager;
using Elrevia.Together.OpenAPI3.Resources;
using Elrevia.Together.InternalAPI.Diagnostics;
using Elrevia.Together.XMLExport;
using Elrevia.Together.GenDoc.Util;

namespace Elrevia.Together.GenDoc.Navigation
{
	public class ModelTreeWriter
	{
		private const string ROOT_ID = "ROOT";
		
		private Entity myRootObject;
		private System.IO.StreamWriter myWriter;
		private GenDocOptioner myOptioner;
		/// <summary>
		/// Post-incremented by getNextNodeID, giving node0, node1 and so on, unique within one
		/// file.
		/// </summary>
		private int nodeCount=0; //just to produce node unique name

        /// <summary>
        /// May be null, and every use checks for that. It gets one empty progress message per
        /// written node and a cancel check per visited child.
        /// </summary>
        private ExportListener myListener;

        public ModelTreeWriter(GenDocOptioner optioner,Entity root, ExportListener listener)
		{
			this.myRootObject = root;
			
			this.myOptioner = optioner;
			this.myListener = listener;
			// Overwrites any existing file and uses UTF-8 without a byte order mark. The
			// model-tree folder must already exist; NavigationBuilder creates it before
			// constructing this writer.
			string modelTreeFile = GenDocOptioner.GetOutputFolder() + "\\model-tree\\model.tree";
			this.myWriter = new System.IO.StreamWriter(modelTreeFile,false,new UTF8Encoding(false));
    	}
        public void generateContents(bool recurseSubpackages, Entity diagramEntity)
		{
			try
			{
				string content = "";
                string rootNodeName = null;

                //get the root entity according to tree generation scope
                Entity startEntity = null;
                // The walk starts at the Project found above the export root, falling back to the
                // root itself, and scope filtering then happens per element through isSatisfy.
                startEntity = ModelSearchHelper.FindParentByMetaclass(this.myRootObject, new string[] {"Project"});
                if (startEntity == null)
                    startEntity = myRootObject;                

                rootNodeName = processElement(startEntity, recurseSubpackages, null);
                // The final line links the applet's ROOT to the top node, for example "ROOT >
                // CHILDS = node0". If the start entity was filtered out, processElement returns
                // null and the value is empty.
                content = content + "ROOT" + " > " + "CHILDS" + " = " + rootNodeName;
                myWriter.WriteLine(content);
			}
			catch (Exception exc)
			{
				// Errors are logged and swallowed, so a failed walk leaves a partial file instead
				// of stopping the export.
				GlobalLog.Instance.TraceException("Gendoc", this, exc);
			}
			finally
			{
				// Closing here flushes the file, and the writer cannot be used for a second call.
				myWriter.Close();
			}
		}

		private string getReferenceToNavigationFrame(Entity entity)
		{
			string reference = "";
			{
				string imgFile = saveElementImage(entity);
				if (imgFile != null)
				{
					// Keeps only the file name after the last backslash, e.g.
					// "C:\out\model-tree\ST_Class.gif" becomes ", IMG = model-tree/ST_Class.gif";
					// with no icon the result is empty.
					reference = ", IMG" + " = " + "model-tree/"
						+ imgFile.Substring(imgFile.LastIndexOf("\\") + 1);
				}
			}
			return reference;
		}

        private string getReferenceToClassFrame(Entity entity, Entity refDiagram)
		{
			string reference = "";
			{
                string anchorFile = getAnchorFilename(entity, refDiagram);
				if (anchorFile != null)
				{
                    {
						string anchorFileWithoutExtension = anchorFile;

						if (anchorFileWithoutExtension != null)
						{
							// The resolver's doc path is used as is, with the "->classFrame"
							// target suffix, e.g. ", REF = <path>->classFrame"; a null path gives
							// an empty string.
							reference = ", " + "REF" + " = " + anchorFileWithoutExtension
								+ "->classFrame";
						}
					}
				}
			}
			return reference;
		}
		
		/// <summary>
		/// Adds a second REF, pointing at a diagram image page, only when images are generated. For
		/// a namespace the diagram comes from its child reference collections, and for a diagram it
		/// is the diagram itself; any other element gets an empty string.
		/// </summary>
		private string getReferenceToImageFrame(Entity entity)
		{
			string reference = "";
			if (myOptioner.GenerateImages)
			{
				if (MetaInfoResolver.isNamespace(entity))
				{
					ReferenceCollectionEnumeration colEnumeration = ((Container)entity).childReferenceCollections();

					while (colEnumeration.hasMoreElements())
					{
                        ReferenceCollection diagramReference = colEnumeration.next();
                        // A child collection qualifies if it is a Package Diagram or carries a
                        // "$defaultDiagram" property, and it must also pass the export options.
                        if (("Package Diagram".Equals(((Element) diagramReference).getUniqueName().getMetaclass()))
                            || (((PropertyMap)diagramReference).hasProperty("$defaultDiagram")))
                        {
				
							if (myOptioner.isSatisfy(diagramReference))
							{
								ReferenceCollection diagramEntity = ((Reference)diagramReference).getReferenceCollection();
								((PropertyMap)diagramEntity).getPropertyValue("$name");

								//now we will take the root node in navigation tree as a path to doc-files for diagram
								
								string path = DocPathResolver.getPackageFolder(entity);
								if (path != null && path.Length > 0)
								{
									path = StringUtility.processBackSlashes(path);
									// Dots in the package folder become path separators, so the
									// folder "com.acme" gives "com/acme/doc-files/<diagram
									// file>->imageFrame".
									path = path.Replace(".", "/");
									reference = ", " + "REF" + " = " + path + "/doc-files/" 
										+ DocPathResolver.getFilename(diagramEntity) + "->imageFrame";
								}
								else //for unnamed packages
								{
									// An empty folder means an unnamed package, whose doc-files
									// folder sits directly under the output root.
									reference = ", " + "REF" + " = " + "doc-files/" 
										+ DocPathResolver.getFilename(diagramEntity) + "->imageFrame";
								}
								// Only the first qualifying diagram is linked.
								break;						
							}
						}
					}
				}
				else if(MetaInfoResolver.isDigram(entity))
				{
					((PropertyMap)entity).getPropertyValue("$name");
					Entity parent = ((Element)entity).getParent();
					string path = "";
					if(parent!=null)
					{
						// A diagram's image lives in its parent package's doc-files folder;
						// without a parent the path stays empty and the root doc-files folder is
						// used.
						path = DocPathResolver.getPackageFolder(parent);
					}

					//now we will take the root node in navigation tree as a path to doc-files for diagram
					if (path != null && path.Length > 0)
					{
						path = StringUtility.processBackSlashes(path);
						path = path.Replace(".", "/");
						string diagramPath = path + "/" + "doc-files/"
							+ DocPathResolver.getFilename((ReferenceCollection)entity) + "->imageFrame";
						reference = ", " + "REF" + " = " + diagramPath;

					}
					else //for unnamed packages
					{
						string diagramPath = "doc-files/" 
							+ DocPathResolver.getFilename((ReferenceCollection)entity) + "->imageFrame";
						reference = ", " + "REF" + " = " + diagramPath;
					}
				}			
			}
			return reference;
		}

		/// <summary>
		/// Process package if it is not external (i.e. is not imported) package
		/// </summary>
		/// <param name="entity">Package to process</param>
		/// <param name="recurseSubpackages">True if need to recurse subpackages</param>
		/// <returns></returns>
		private string processElement2(Entity entity, bool recurseSubpackages)
		{
			string content = "";
			Entity parent = entity.getParent();

			Element parentPack = ModelSearchHelper.FindParentByMetaclass(parent, new string[]{"Package"});
			if (parentPack != null && ((PropertyMap)parentPack).getPropertyValue("$libraryImport") != null) { //external package
				return null;
			}

			/* remove from model tree all elements out of export options scope */
			if (!myOptioner.isSatisfy(parent)) return null;
			if (myListener != null)
				myListener.exportMessage("");

			content = content + " > ";

			content = content + "NAME"
				+ " = "
				+ ((PropertyMap)parent).getPropertyValue("$name");

			content = content + this.getReferenceToNavigationFrame(parent);	

			content = content + this.getReferenceToClassFrame(parent, null);	

			content = content + this.getReferenceToImageFrame(parent);	

			string nodeName = this.getNextNodeID();
			// The entity's own node becomes the single child of the parent node written here.
			string childList = this.processElement(entity, recurseSubpackages, null);
			content = nodeName + content + ", " + "CHILDS" + " = " 
				+ childList + ";";

			this.myWriter.WriteLine(content);	
			return nodeName;
		}
        
        /// <summary>
        /// Process element if it satisfy options export  
        /// </summary>
        /// <param name="entity">Element to process</param>
        /// <param name="recurseSubpackages">True if need to recurse subpackages</param>
        /// <returns></returns>
		private string processElement(Entity entity, 
            bool recurseSubpackages, ReferenceCollection refDiagram)
		{
			string content = "";

            // Elements under a package with "$libraryImport" get no node; returning null makes the
            // caller skip them.
            Element parentPack = ModelSearchHelper.FindParentByMetaclass(entity, new string[] { "Package" });
			if (parentPack != null && ((PropertyMap) parentPack).getPropertyValue("$libraryImport") != null) { //external package
				return null;
			}

			/* remove from model tree all elements out of export options scope */

			if (!myOptioner.isSatisfy(entity)) return null;
			// Sends one empty progress message per accepted element.
			if (myListener != null)
				myListener.exportMessage("");

			content = content + " > ";

			String name = ((PropertyMap)entity).getPropertyValue("$name");
			//in Delphi .NET languagle user can define parameterized classes
			//so need to add parameters to name in order to make navigation frame correct
			if ("delphi".Equals(ModelExporter.getLanguage()) && !(name.IndexOf("<") != -1))
			{
				String templateparams = ModelUtil.getTemplateparamsText(entity);
				if (templateparams != null && templateparams.Length > 0)
				{
					// Example: "TList" with template parameters "T" becomes "TList<T>"; names that
					// already contain "<" are left alone.
					name = name + "<" + templateparams + ">";
				}
			}
			content = content + "NAME"
				+ " = "
				+ name;
			
			content = content + this.getReferenceToNavigationFrame(entity);	

            content = content + this.getReferenceToClassFrame(entity, refDiagram);	

			content = content + this.getReferenceToImageFrame(entity);	

            // The ID is taken before the children are processed, so a parent always has a lower
            // number than its descendants even though its line is written after theirs.
            string nodeName = this.getNextNodeID();
            
            // Children are gathered in this order: a diagram's references first, then child
            // entities, then child reference collections. Each contributes the ID returned by
            // processElement, or null for a skipped element.
            ArrayList childs = new ArrayList();
            if (MetaInfoResolver.isDigram(entity))
            {
                childs.AddRange(processReferences((ReferenceCollection)entity));
            }
            childs.AddRange(this.processChilds(entity, recurseSubpackages, refDiagram));   
			childs.AddRange(this.processReferenceCollections(entity));    
			
                System.Collections.IEnumerator ie = childs.GetEnumerator();
				
                bool bFirstChild = true;
                
                while( ie.MoveNext() ) 
                {   
                    String child = (String) ie.Current;
                    
                    // Null and empty entries are dropped and the rest are joined with ':', e.g. ",
                    // CHILDS = node3:node7"; a node with no accepted children gets no CHILDS
                    // attribute.
                    if(child != null)
					if(child.Length > 0)
                    {
                        if(bFirstChild)
                        {
                            content = content + ", " + "CHILDS" + " = " + child;
                            bFirstChild = false;
                        }
                        else
                        {
                            content = content + ":" + child;
                        }                        
                    }                    
                }                            
			
			// A complete line looks like "node2 > NAME = Order, IMG = model-tree/ST_Class.gif, REF
			// = <path>->classFrame;".
			content = nodeName + content + ";";

			this.myWriter.WriteLine(content);		

			return nodeName;
		}

        // return array list of strings
        private ICollection processReferenceCollections(Entity entity)
        {
            // Every child reference collection becomes a node of its own, processed without a
            // diagram context. The queue keeps enumeration order and may hold nulls for filtered
            // entries.
            ReferenceCollectionEnumeration childRC = ((Container)entity).childReferenceCollections();
            Queue res = new Queue();
          
            while(childRC.hasMoreElements())
            {
                ReferenceCollection refC = childRC.next();
				Entity refEntity = refC.getEntity();
				res.Enqueue(this.processElement(refEntity, false, null));
            }

            return res;
        }

        // return array list of strings
        private ICollection processChilds(Entity entity,bool recurseSubPackages, ReferenceCollection refDiagram)
        {
            bool bContainsNamespace = MetaInfoResolver.isNamespace(entity);
            EntityEnumeration childEnumeration = ((Container)entity).childEntities();
            Queue res = new Queue();
            while (childEnumeration.hasMoreElements())
            {
                // Checked once per child, so the listener can cancel a long walk.
                if (myListener != null)
                    myListener.checkCanceled();
                Entity childEntity = childEnumeration.next();

                // Special elements and links never appear in the tree.
                if(MetaInfoResolver.isSpecial(childEntity) || MetaInfoResolver.isLink(childEntity))
                    continue;

				// Activations get no node of their own; their children are flattened into this
				// level.
				if (MetaInfoResolver.isActivation(childEntity))
				{
					ICollection list = processChilds(childEntity, recurseSubPackages, refDiagram);
					foreach(String processedChildString in list)
                    {
                        res.Enqueue(processedChildString);
                    }
				}
				else
				{
					// An element that has its own diagram is processed with that diagram as
					// context, and is dropped if that diagram is not a ReferenceCollection.
					// Otherwise it keeps the current diagram when that diagram references it.
					// Failing both, only namespaces are kept, so plain elements with no diagram
					// are left out.
					Entity entityDiagram = ModelSearchHelper.FindDiagramForEntity(childEntity);

					if (entityDiagram != null)
					{
						if (entityDiagram is ReferenceCollection)
						{
							res.Enqueue(this.processElement(childEntity, recurseSubPackages, 
								(ReferenceCollection) entityDiagram));
						}
					}      
					else if (refDiagram != null && refDiagram.FindReferenceForOrigin(childEntity) != null)
					{
						res.Enqueue(this.processElement(childEntity, recurseSubPackages, refDiagram));
					}
					else
					{
						if (MetaInfoResolver.isNamespace(childEntity))
						{
							(res).Enqueue(this.processElement(childEntity, recurseSubPackages, null));
						}
						
					}   
				}
            }

            return res;
        } 
        // return array list of strings
        private ICollection processReferences(ReferenceCollection diagram)
        {
            Queue res = new Queue(); //references to children
                                     
            // Walks the diagram's references rather than containment, so an element shows up under
            // every diagram that displays it.
            ReferenceEnumeration refEnumeration = diagram.references();

            while(refEnumeration.hasMoreElements())
            {
                if(myListener != null)
                    myListener.checkCanceled();
                
                Reference refChild = refEnumeration.next();
                // Skipped here and below: deleted references, packages, special elements, links,
                // and references whose "$imported" is "true" in any letter case.
                if(refChild.isDeleted())
                    continue;
                
                Entity childEntity = refChild.getEntity();  
                
                //don't process this elements
				String diagramMetaclass = ((Reference)diagram).getUniqueName().getMetaclass();
				String childMetaclass = ((Element)childEntity).getUniqueName().getMetaclass();
				if (("Package".Equals(childMetaclass))||(MetaInfoResolver.isSpecial(childEntity))
                    || MetaInfoResolver.isLink(childEntity)) {
						continue;
				}

                String imported = ((PropertyMap)refChild).getPropertyValue( "$imported" );
				if (imported != null && "true".Equals(imported.ToLower())) {
						continue;
				}

				// Nested diagrams are skipped. On Class Diagram, Package Diagram and
				// ClassDiagram20 diagrams, Object and Note elements are also left out.
				if (!MetaInfoResolver.isDigram(refChild.getEntity()))
				{
					if (!((("Class Diagram".Equals(diagramMetaclass))
						|| ("Package Diagram".Equals(diagramMetaclass))
						|| ("ClassDiagram20".Equals(diagramMetaclass))
						)
						&&("Object".Equals(childMetaclass)
							|| "Note".Equals(childMetaclass)
						)))
					{
						// Activations are flattened as in processChilds, with this diagram passed
						// as context.
						if (!MetaInfoResolver.isActivation(childEntity))
						{
							(res).Enqueue(this.processElement(childEntity, false, diagram));
						}
						else
						{
							ICollection processedChildren = processChilds(childEntity, false, diagram);
							foreach(String processedChildString in processedChildren)
							{
								res.Enqueue(processedChildString);
							}
						}
					}
				}
            }             
            return res;
        }

		private string getNextNodeID()
		{
			// Returns the current count and then increments it, so the first call yields "node0".
			return "node" + this.nodeCount++;
		}

        private String getAnchorFilename(Element element, Entity diagram)
		{
			// The diagram, when given, is passed to the resolver along with the output folder and
			// navigation view type; a null result means no class-frame link.
			DocPathResolver resolver = new DocPathResolver(
				element, 
				GenDocOptioner.GetOutputFolder(), 
				diagram, 
                myOptioner.NavViewType);

			string path = resolver.getElementDocPath();

			return path;
		}

		private string saveElementImage(Element element)
		{
			string filename = getImageFileName(element);

			Bitmap img = ResourcesAccess.ResManager.GetImageResource("TransparentSmall", element);
			// Without a small icon resource there is no image file and therefore no IMG attribute.
			if(img == null)
			{
				return null;
			}

			// Icons are shared by file name: the first element that yields a name writes the GIF,
			// and later elements with the same name reuse it unchanged.
			string imgFile = GenDocOptioner.GetOutputFolder() + "\\model-tree\\ST_" + filename + ".gif";
			if(!System.IO.File.Exists(imgFile))
			{
				System.IO.FileStream imageFile = new System.IO.FileStream(imgFile, System.IO.FileMode.Create);
				img.Save(imageFile, ImageFormat.Gif);
				imageFile.Close();
			}

			return imgFile;
		}
		
		protected string getImageFileName(Element element)
		{
			// For a reference, the registration class comes from the referenced entity, but the
			// qualifier below can still come from the reference's own properties.
			Entity entity = element is Reference?((Reference)element).getEntity(): element as Entity;
			string filename = ((PropertyMap)entity).getPropertyValue("$registrationClass");
			string granularityInfo = null;
			// Example: an Object with stereotype "actor" gives "Object_actor", saved as
			// ST_Object_actor.gif.
			if("Component"==filename|| "Object"==filename)
			{
				granularityInfo = ((PropertyMap)entity).getPropertyValue("@stereotype");
			}
			else if(filename =="Synchronization Bar")
			{
				granularityInfo = ((PropertyMap)entity).getPropertyValue("$orientation");
			}
			// This branch replaces any stereotype or orientation qualifier chosen above, even with
			// a null value.
			if((element is Reference) && ((element as Reference).getParentReference() is ReferenceCollection))
			{
				granularityInfo = ((PropertyMap) element).getPropertyValue("$imported");
			}
			else if(element is ReferenceCollection)
			{
				granularityInfo = ((PropertyMap) element).getPropertyValue("@ViewType");
			}
			// A null or empty qualifier adds nothing, so a plain class stays as its registration
			// class name.
			if(granularityInfo!=null && granularityInfo.Length > 0)
			{
				filename+="_";
				filename+=granularityInfo;
			}
			// Colons are not allowed in Windows file names, so they become underscores, e.g. "a:b"
			// becomes "a_b".
			filename=filename.Replace(':', '_');
			return filename;
		}
    }
}

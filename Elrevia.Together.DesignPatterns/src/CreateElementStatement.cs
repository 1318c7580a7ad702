/*
 * Executes a "create" pattern statement. It reads the parent element and shape type from the
 * statement's in-properties, then either reuses a matching existing element or link (when the
 * statement allows reuse) or creates a new one under the parent or a package diagram. On success
 * it publishes the element to the statement log and the "Result" out-property, and applies the
 * collected properties and link doc-comment properties to newly created elements. It then finds or
 * adds a diagram reference and applies colors and bounds to it. The fields hold per-execution
 * state that the helper methods read, so initParameters must run before any of them.
 */
using System;
using System.Collections;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.DesignPatterns.Model.Utils;
using Elrevia.Together.DesignPatterns.Core.Code;
using Elrevia.Together.OpenAPI3.SCI;
using Elrevia.Together.ModelPerformers.Basics;
using Elrevia.SCI;

	/// <summary> 
	/// Provides syntax node assigned to the command "create".
	/// </summary> 
  internal partial class CreateElementStatement : StatementExecutor
	{
    /// <summary>
    /// Shared across all instances and built lazily by isExcludedProperty; each key is a metaclass
    /// name joined directly to a property name.
    /// </summary>
    private static Hashtable excludes = null;
		
    /// <summary>
    /// Entity-valued "parent" in-property, set by initParameters; every lookup and creation below
    /// is relative to it.
    /// </summary>
    private Entity parent = null;
    private string metaclass = null;

    /// <summary>
    /// The element reused or created by the current execution; getDiagramReference compares
    /// references against its ID, so it must be set before that method runs.
    /// </summary>
    private Entity createdEntity = null;
    private string createdEntityName = null;

    /// <summary>
    /// Property lists read during execution: objProperties for "$name", "Params" and the values
    /// applied after creation, objDiagramProperties for colors and positions, and objLinkProperties
    /// for link doc-comment keys.
    /// </summary>
    private NameValueList objProperties = null;
    private NameValueList objDiagramProperties = null;
    private NameValueList objLinkProperties = null;   

    public CreateElementStatement(Statement objStatement):base(objStatement)
		{
		}    

    /// <summary>
    /// Resolves the parent and metaclass. Each missing or non-entity input logs a bad-value error
    /// naming the property and returns false, which makes DoExecute return false without creating
    /// anything.
    /// </summary>
    private bool initParameters()
    {
      IPatternProperty propertyRoot = GetStatement().getInProperty("parent");
      if (propertyRoot == null)
      {
        GetStatement().GetLog().AddError(ErrorSeverity.Error,
          PatternResources.GetString("$error_bad_value"),
          "parent", GetStatement().Number);
        return false;
      }

      parent = propertyRoot.Operation.Value.Value as Entity;
      if (parent == null)
      {
        GetStatement().GetLog().AddError(ErrorSeverity.Error,
          PatternResources.GetString("$error_bad_value"),
          "parent", GetStatement().Number);
        return false;
      }

      // The parent is registered with the log as the creation root before the shape type is
      // checked, so this happens even when that check fails.
      GetStatement().GetLog().setCreateServiceRoot(parent);

      IPatternProperty createKindProperty = GetStatement().getInProperty("shapetype");
      if (createKindProperty == null)
      {
        GetStatement().GetLog().AddError(ErrorSeverity.Error,
          PatternResources.GetString("$error_bad_value"),
          "shapetype", GetStatement().Number);
        return false;
      }

      // The shape type string from the statement is mapped to a metaclass name through the
      // registry.
      metaclass = MetaInfoRegistry.GetMetaclass(createKindProperty.Operation.Value.Value as string);

      // An "Operation" becomes "Destructor" when a destructor in-property is present, otherwise
      // "Constructor" when a constructor in-property is; destructor is checked first, so it wins
      // when both exist.
      if ("Operation".Equals(metaclass))
      {
        if (GetStatement().getInProperty("destructor") != null)
          metaclass = "Destructor";
        else if (GetStatement().getInProperty("constructor") != null)
          metaclass = "Constructor";
	    }
	        
	    return true;
	  }

    protected internal override bool DoExecute()
    {
      // Fills the shared link-property table on first execution only; its integer codes are what
      // the switch over objLinkProperties dispatches on.
      if (PatternCaches.patternCache == null)
      {
				Hashtable objTable = new Hashtable(22, 0.5f);
				objTable.Add("@directed", 0);
				objTable.Add("@label", 1);
				objTable.Add("@associationAsClass", 2);
				objTable.Add("@clientRole", 3);
				objTable.Add("@clientQualifier", 4);
				objTable.Add("@supplierRole", 5);
				objTable.Add("@supplierQualifier", 6);
				objTable.Add("@clientCardinality", 7);
				objTable.Add("@supplierCardinality", 8);
				objTable.Add("@link", 9);
				objTable.Add("@stereotype", 10);
				PatternCaches.patternCache = objTable;
			}

      bool retVal = false;
	    if (initParameters())
	    {
		    // Reset so that an element from a previous execution is never taken for this one.
		    createdEntity = null;
        doProperties();
  
		    // Links are matched by client and supplier, other elements by name and parameters. A
		    // match already marked used in the log is dropped, so two statements never bind to the
		    // same element. A successful reuse sets retVal true, which later suppresses property
		    // writes and the given bounds.
		    if (GetStatement().UseExistent)
		    {
          if (MetaInfoRegistry.IsLinkMetaclass(metaclass))
            createdEntity = findServiceCreatedLink();
          else 
            createdEntity = findCreatedChild();
          
          if (GetStatement().GetLog().isElementUsed(createdEntity))
          {
            createdEntity = null;
          }

          if (createdEntity != null)
            retVal = true;
        }
        
        if (createdEntity == null)
        {
          // Any exception during creation leaves createdEntity null, which is then reported below
          // as a create failure; a newly created element is marked used so later reuse lookups
          // skip it.
          try
          {
            if (MetaInfoRegistry.IsLinkMetaclass(metaclass))
              createdEntity = createCreatedLink();
            else 
              createdEntity = createCreatedEntity();
          
            GetStatement().GetLog().markElementUsed(createdEntity);
          }
          catch (Exception)
          {
          }          
        }
        
        if (createdEntity == null)
		    {
          // The error reference names the parent's metaclass and the requested metaclass, for
          // example "Package.createChildEntity(Class)".
          String msgReference = parent.getUniqueName().getMetaclass() + ".createChildEntity(" + metaclass + ")";
          GetStatement().GetLog().AddError(ErrorSeverity.Error, PatternResources.GetFormattedString("$error_create_failed", metaclass), msgReference, GetStatement().Number.ToString());
        }
		    else
		    {		            
          // The element is published before the property lists are recomputed, and a renamed
          // element's final name replaces "$name" so the property writes below use that name.
          doOutDefinitions();
          doProperties();
          
          if (createdEntityName != null)
            objProperties.SetEntry("$name", createdEntityName);
                      
          // The retVal == false condition limits property writes to newly created elements, so a
          // reused element keeps its current values. Excluded metaclass/property pairs are
          // skipped. A failed write, whether a negative result or an exception, is ignored so the
          // remaining properties are still tried.
          for (int counter = 0; counter < objProperties.Count() && retVal == false; counter++)
          {
            string sKey = objProperties.GetKeyAt(counter);
            string sValue = objProperties.GetValueAt(counter);
            
            if (isExcludedProperty(sKey))
              continue;
              
            try
            {              
              int modificationResult = -1;              
              modificationResult = Elrevia.Together.DesignPatterns.Core.Code.PropertyFactory.SetPropertyValue(createdEntity, sKey, sValue);
              if (modificationResult < 0)
              {
                throw new Exception("Cannot set property " + sKey + "=" + sValue);
              }
            }
            catch (Exception)
            {
            }
          }

          // Link doc-comment properties are written only for newly created elements, and only when
          // a source element is found for the created entity.
          if (objLinkProperties.Count() > 0 && retVal == false)
          {
          
            SciElement sciElement = SciHelperAccess.SciHelper.FindSciElement(createdEntity);
            int linkCounter = 0;
            
            while (linkCounter < objLinkProperties.Count() && sciElement != null)
            {
              
              string sKey = objLinkProperties.GetKeyAt(linkCounter);
              string sValue = objLinkProperties.GetValueAt(linkCounter);
              
              try
              {
              
                // The key's code comes from the shared table; a key missing from the table makes
                // the unboxing cast throw, which the catch absorbs, so that key is skipped.
                switch((int)PatternCaches.patternCache[sKey])
                {
                  case 0: // @directed
                    // "1" is normalized to "True"; any other value, including "0" or "False", is
                    // passed through unchanged.
                    if (bool.TrueString.Equals(sValue) || "1".Equals(sValue))
                      sValue = bool.TrueString;
                    SciUtils.SetLinkDocCommentProperty(sciElement, sKey, sValue);
                  break;
                  case 1: // @label
                  case 2: // @associationAsClass
                  case 3: // @clientRole
                  case 4: // @clientQualifier
                  case 5: // @supplierRole
                  case 6: // @supplierQualifier
                  case 7: // @clientCardinality
                  case 8: // @supplierCardinality
                  case 9: // @link
                  case 10:// @stereotype
                    SciUtils.SetLinkDocCommentProperty(sciElement, sKey, sValue);
                  break;                  
                }
             
              }
              catch(Exception)
              {
              }
              
              linkCounter++;
            }
          }

          // Records the element both as the log's current created element and against this
          // statement's number.
          GetStatement().GetLog().CreatedElement = createdEntity;
          GetStatement().GetLog().setStatementElement(GetStatement().Number, createdEntity);
          
          Reference reference = null;
          bool diagramHandled = false;
          
          string sBackgroundColor = objDiagramProperties.FindValue("background_color");
          string sForegroundColor = objDiagramProperties.FindValue("foreground_color");
          string sBounds = objDiagramProperties.FindValue("positions");
          
          
          string parentMeta = parent.getUniqueName().getMetaclass();
          // applyToDefault starts true only for reused elements, which keeps their existing bounds
          // by passing null positions. It is cleared when a fresh reference is added to the class
          // diagram, so the given positions apply there.
          bool applyToDefault = retVal;
          // If the new element is a namespace element and lives directly in a diagram not as child of another element
          if (GetStatement().GetLog().ClassDiagram != null &&
            SourceMetaclasses.IsSourceAndNamespace(metaclass))
          {
            // Applies only to namespace-level source elements created directly in a package or
            // project while the log has a class diagram; diagramHandled then prevents the generic
            // lookup below even if no reference results.
            if ("Package".Equals(parentMeta) || 
              "Project".Equals(parentMeta))
            {
              diagramHandled = true;
              
              Entity realParent = null;
              
              // Locates the project or package that owns the log's class diagram; the element goes
              // into that diagram only if that owner has the same ID as the parent.
              if ("Project".Equals(parentMeta))
                realParent = ModelSearchHelper.FindParentByMetaclass(GetStatement().GetLog().ClassDiagram as Entity, "Project", true);
              else
                realParent = ModelSearchHelper.FindParentByMetaclass(GetStatement().GetLog().ClassDiagram as Entity, "Package", true);
              
              if (realParent != null &&
                parent.getUniqueName().getID() == realParent.getUniqueName().getID())
              {
              
                Reference reference2Element = null;
                // In a "Class Diagram", a reused element's existing reference is looked up without
                // adding one. When there is none, a reference template is prepared whose element
                // properties hashtable has "Shortcut" set to "True".
                if ("Class Diagram".Equals(((ReferenceCollection)GetStatement().GetLog().ClassDiagram).getUniqueName().getMetaclass()))
                {
                  if (retVal)
                    reference = getDiagramReference(
                        (Reference)GetStatement().GetLog().ClassDiagram, 
                        false);
                  
                  if (reference == null)
                  {
                    reference2Element = ModelAccess.getInstance().createReferenceTemplate();
                    Hashtable shortcutProperties = new Hashtable();
                    ((Element)reference2Element).setObjectPropertyValue("ElementProperties", shortcutProperties);
                    shortcutProperties["Shortcut"] = bool.TrueString;
                  }
                }
                
                // When no reference exists yet, one is added to the log's class diagram; for other
                // diagram metaclasses reference2Element is still null at this point.
                if (reference == null)
                {
                  reference = ((Reference)GetStatement().GetLog().ClassDiagram).addReference(createdEntity, reference2Element);
                  applyToDefault = false;
                }
              }
              else
              {

                // When the diagram's owner is a different package or project, the parent's default
                // class diagram is used instead, and a reference is added if none exists.
                ReferenceCollection refColl = ModelSearchHelper.FindDefaultClassDiagram(parent);
                reference = getDiagramReference((Reference)refColl, true);
              }
            }
          }
          // Outside that case, a diagram reference is looked up or added only when at least one
          // color or position is given.
          if (!diagramHandled && 
            (sBackgroundColor != null || sForegroundColor != null || sBounds != null))
          {
            reference = findDiagramReference();
          }
          
          if (reference != null)
          {
            if (applyToDefault)
              applyDiagramProperties(reference, sBackgroundColor, sForegroundColor, null);
            else
              applyDiagramProperties(reference, sBackgroundColor, sForegroundColor, sBounds);
          }
          
          // The statement succeeds once an element exists, even if individual property or diagram
          // writes failed.
          retVal = true;
        }
      }
	    
	    return retVal;
	  }
    /// <summary>
    /// Chooses the diagram the created element should appear in, adding a reference when none
    /// exists. If the parent is itself a diagram, that diagram is used. For a package or project
    /// parent, non-namespace elements use the log's class diagram, and other elements use the first
    /// child "Package Diagram". Any other parent uses the diagram reached through its chain of
    /// owning references. Returns null when no candidate diagram is found.
    /// </summary>
    private Reference findDiagramReference()
    {
      if (parent is ReferenceCollection)
        return getDiagramReference((Reference)parent, true);
      
      if ("Package".Equals(parent.getUniqueName().getMetaclass()) ||
        "Project".Equals(parent.getUniqueName().getMetaclass()))
      {
        if (!SourceMetaclasses.IsSourceAndNamespace(metaclass) && GetStatement().GetLog().ClassDiagram != null)
        {
          return getDiagramReference((Reference)(GetStatement().GetLog().ClassDiagram as ReferenceCollection), true);
        }
        ReferenceCollectionEnumeration childRefCollections = ((Container)parent).childReferenceCollections();
        while (childRefCollections.hasMoreElements())
        {
          ReferenceCollection refCol = childRefCollections.next();
          if ("Package Diagram".Equals(refCol.getUniqueName().getMetaclass()))
          {
            return getDiagramReference((Reference)refCol, true);
          }
        }
      }
      else
      {

        // Check for diagram, to create a reference in
        Reference reference = findOwnerReference(parent);
        if (reference != null)
        {
          return getDiagramReference(reference, true);
        }
      }

      return null;
    }
    
    /// <summary>
    /// Recursively walks up the parents until it reaches one that is itself a Reference. On the way
    /// back down it picks, at each level, the reference whose entity has the same ID as the
    /// element. For example, for an attribute of a class shown in a diagram, it returns the class's
    /// reference in the diagram, then the attribute's reference inside that. A missing reference at
    /// any level yields null.
    /// </summary>
    private Reference findOwnerReference(Entity element)
    {
      if (element == null) return null;
      
      if (element is Reference)
        return (Reference)element;

      Entity parentElement = element.getParent();
      
      Reference parentReference = findOwnerReference(parentElement);
      if (parentReference == null) return null;

      ReferenceEnumeration references = parentReference.references();
      while (references.hasMoreElements())
      {
        Reference reference = references.next();
        if (reference != null)
        {
          Entity referenced = reference.getEntity();
          if (referenced != null &&
            referenced.getUniqueName().getID() == element.getUniqueName().getID())
            return reference;
        }
      }

      return null;
    }

    /// <summary>
    /// Searches refColl for a reference whose entity has the created element's ID; when none
    /// matches, it adds one only if createOnfail is true and otherwise returns null.
    /// </summary>
    private Reference getDiagramReference(Reference refColl, bool createOnfail)
    {
      ReferenceEnumeration refs = refColl.references();
      while (refs.hasMoreElements())
      {
        Reference reference = refs.next();
        if (reference != null)
        {
          Entity referenced = reference.getEntity();
          
          if (referenced != null &&
            referenced.getUniqueName().getID() == createdEntity.getUniqueName().getID())
            return reference;
        }
      }
      
      if (createOnfail)
        return refColl.addReference(createdEntity, null);
      
      return null;
    }

    /// <summary>
    /// Null arguments are skipped, and each property is written in its own try block, so a failure
    /// on one does not stop the others.
    /// </summary>
    private void applyDiagramProperties(Reference reference, 
      string backgroundColor, string foregroundColor, string bounds)
    {
      if (backgroundColor != null)
      {
        try
        {        
          reference.setPropertyValue("background_color", backgroundColor);
        }
        catch(Exception)
        {
        }
      }
      
      if (foregroundColor != null)
      {
        try
        {        
          reference.setPropertyValue("foreground_color", foregroundColor);
        }
        catch(Exception)
        {
        }
      }
      
      // Bounds are a comma list whose first two numbers are x and y. With fewer than two parts
      // nothing is set, and an unparsable number is absorbed by the catch. When the reference sits
      // directly in a diagram, the invocation rectangle's offset is added: "10,20,100,50" with
      // Left 5 and Top 7 becomes "15,27,100,50", and the remaining parts stay as given.
      if (bounds != null)
      {
        try
        {
          string[] values = bounds.Split(new char[] {','});
          if (values.Length >= 2)
          {
            int x = int.Parse(values[0]);
            int y = int.Parse(values[1]);
      
            if (reference.getParent() is ReferenceCollection)
            {
              x += GetStatement().GetLog().InvocationRectangle.Left;
              y += GetStatement().GetLog().InvocationRectangle.Top;
            }
            
            values[0] = x.ToString();
            values[1] = y.ToString();
            
            bounds = "";
            for (int counter = 0; counter < values.Length; counter++)
            {
              if (counter > 0)
                bounds = bounds + ",";

              bounds = bounds + values[counter];
            }
          
            reference.setPropertyValue("bounds", bounds);
          }
        }
        catch(Exception)
        {
        }
      }
    }

    /// <summary>
    /// Builds an entity template whose "ElementProperties" hashtable carries every objProperties
    /// entry, with "$name" set separately. The name is made unique among clientRoot's children only
    /// for namespace-level source metaclasses. createdEntityName records the final name and is left
    /// as is when no name is given.
    /// </summary>
    private Entity createCreatedEntity(Entity clientRoot)
    {
      Entity newDescriptor = parent.getModel().createEntityTemplate();
      Hashtable elementProperties = new Hashtable();
      newDescriptor.setObjectPropertyValue("ElementProperties", elementProperties);
      
      string name = objProperties.FindValue("$name");      
      if (name != null)
      {
        if (clientRoot != null &&
          SourceMetaclasses.IsSourceAndNamespace(metaclass))
        {
			    name = renameElement(clientRoot, name, objProperties.FindValue("Params"));
			    createdEntityName = name;
			  }
			  else
			  {
			    createdEntityName = name;
			  }
			  elementProperties["$name"] = createdEntityName;
			}
      
      for (int counter = 0; counter < objProperties.Count(); counter++)
      {
        string sKey = objProperties.GetKeyAt(counter);
        string sValue = objProperties.GetValueAt(counter);
        
        if ("$name".Equals(sKey))
          continue;        
          
        elementProperties[sKey] = sValue;
      }
      
      return newDescriptor;
    }
    
	    /// <summary>
	    /// Returns sName unchanged if no child of the same metaclass uses it; otherwise it returns
	    /// the first free name formed by adding a number. Operations are compared by name plus "#"
	    /// and their parameter type list, so overloads with different parameters do not clash. A
	    /// trailing "1" is dropped before numbering, so a taken "Class1" gives base "Class", then
	    /// tries "Class1" (taken) and returns "Class2".
	    /// </summary>
	    private string renameElement(Entity parent, string sName, string sParams)
	    {
		    string renamingParams = null;
		    
		    if ("Operation".Equals(metaclass))
          renamingParams = "#" + ParametersUtil.ParametersTypeList(sParams, parent.getPropertyValue("$language") as string, true);
		    
		    ArrayList children = new ArrayList();
      
        EntityEnumeration childEntities = ((Container)parent).childEntities();
        while (childEntities.hasMoreElements())
        {
          Entity child = childEntities.next();
          if (metaclass.Equals(child.getUniqueName().getMetaclass()))
          {
            string name = child.getPropertyValue("$name") as string;
            if (name != null)
						{
						    if ("Operation".Equals(metaclass))
                {
						        string childParams = (string)child.getPropertyValue("Params");
						        name = name + "#" + ParametersUtil.ParametersTypeList(childParams, child.getPropertyValue("$language") as string, true);
						    }
						    children.Add(name);
						}
          }
        }
        
		      if (renamingParams == null)
		      {
			    if (!children.Contains(sName))
			      return sName;
			  }
			  else if (!children.Contains(sName + renamingParams))
			  {
					return sName;
			  }
		    
		    string newName = sName;
		    if (sName.EndsWith("1"))
		      newName = sName.Substring(0, sName.Length-1);
		    
		    int counter = 1;
		    while (true)
		    {
		      sName = newName + counter;
		      
		      if (renamingParams == null)
		      {
		        if (!children.Contains(sName))
		          return sName;
		      }
		      else if (!children.Contains(sName + renamingParams))
		        return sName;
		      
		      counter++;
		    }
	    }

	    /// <summary>
	    /// Picks where to create the element. When checkClientRoot allows it and findCreateTarget
	    /// finds a diagram, the element is created there, switched to the log's class diagram for
	    /// non-namespace metaclasses. Otherwise it is created directly under the parent. Returns
	    /// null if the chosen container refuses the metaclass and descriptor.
	    /// </summary>
	    private Entity createCreatedEntity()
	    {
	      Entity entityToReturn = null;
	      
	      ReferenceCollection createTarget = findCreateTarget();

        if (checkClientRoot() && createTarget != null)
        {
          if (!SourceMetaclasses.IsSourceAndNamespace(metaclass) && GetStatement().GetLog().ClassDiagram != null)
            createTarget = GetStatement().GetLog().ClassDiagram as ReferenceCollection;
          
          Entity newDescriptor = createCreatedEntity((Entity)createTarget);
    
          if (((Container)createTarget).canCreateChildEntity(metaclass, newDescriptor))
          {
            entityToReturn = ((Container)createTarget).createChildEntity(metaclass, newDescriptor);
          }
        }
        else
        {
          Entity newDescriptor = createCreatedEntity(parent);
          
          if (((Container)parent).canCreateChildEntity(metaclass, newDescriptor))
          {
            entityToReturn = ((Container)parent).createChildEntity(metaclass, newDescriptor);
          }
        }
        
        return entityToReturn;
      }
      
    /// <summary>
    /// True only for a project or package parent combined with a metaclass that is neither
    /// "Package" nor a top-level source node; only then is a diagram preferred as the creation
    /// target.
    /// </summary>
    private bool checkClientRoot()
    {
      string parentType = parent.getUniqueName().getMetaclass();
      
      if ("Project".Equals(parentType) ||
        "Package".Equals(parentType))
      {
        if ("Package".Equals(metaclass) ||
          SourceMetaclasses.IsSourceTopNode(metaclass))
        {
          return false;
        }
        
        return true;
      }
      
      return false;
    }
    
    /// <summary>
    /// Returns the parent if it is a diagram, else its first child "Package Diagram", else null.
    /// </summary>
    private ReferenceCollection findCreateTarget()
    {
      if (parent is ReferenceCollection)
        return parent as ReferenceCollection;
      
      ReferenceCollectionEnumeration childRefCollections = ((Container)parent).childReferenceCollections();
      while (childRefCollections.hasMoreElements())
      {
        ReferenceCollection refCol = childRefCollections.next();
        if ("Package Diagram".Equals(refCol.getUniqueName().getMetaclass()))
          return refCol;
      }

      return null;
    }

    /// <summary>
    /// A link needs entity-valued "client" and "supplier" in-properties; a missing one logs a
    /// bad-value error and returns null. The descriptor carries their IDs as strings in "Source"
    /// and "Destination", and because no client root is passed, the link's name is never renamed.
    /// </summary>
    private Entity createCreatedLink()
    {
      Entity linkOwnerEntity = null;
      
      Entity source = doSource("client");
      if (source == null)
      {
        GetStatement().GetLog().AddError(ErrorSeverity.Error,
          PatternResources.GetString("$error_bad_value"),
          "client", GetStatement().Number);
          return linkOwnerEntity;
      }
      
      Entity dest = doSource("supplier");
      if (dest == null)
      {
        GetStatement().GetLog().AddError(ErrorSeverity.Error,
          PatternResources.GetString("$error_bad_value"),
          "supplier", GetStatement().Number);
          return linkOwnerEntity;
      }

      Entity newDescriptor = createCreatedEntity((Entity)null);

      newDescriptor.setPropertyValue("Source", source.getUniqueName().getID().ToString());
      newDescriptor.setPropertyValue("Destination", dest.getUniqueName().getID().ToString());  
      
      if (((Container)parent).canCreateChildEntity(metaclass, newDescriptor))
      {
        linkOwnerEntity = ((Container)parent).createChildEntity(metaclass, newDescriptor);
      }
      
      return linkOwnerEntity;
    }
    
	    /// <summary>
	    /// Looks up an existing element. Top-level source nodes are first looked up by name through
	    /// the bridge. Otherwise it searches the parent's children, or the package diagram's
	    /// children for non-namespace elements, matching metaclass and name. Nameless matches are
	    /// allowed only for constructors and destructors. Operations, constructors and destructors
	    /// must also have the same parameter type list. For a dotted name such as "a.b.C", a second
	    /// pass over the parent's children matches the simple name "C".
	    /// </summary>
	    private Entity findCreatedChild()
	    {
	      string name = objProperties.FindValue("$name");
	      string parameters = objProperties.FindValue("Params");
	      
        if (name != null && SourceMetaclasses.IsSourceTopNode(metaclass))
        {
          Entity target = SciModelBridge.FindSciElement(name, parent);
          if (target != null)
            return target;
        }
       
        EntityEnumeration childEntities = null;
        if (SourceMetaclasses.IsSourceAndNamespace(metaclass) ||
          parent is ReferenceCollection)
        {
          childEntities = ((Container)parent).childEntities();
        }
        else /* where created Element is not namespace element and live in diagram! */
        {
          ReferenceCollection createTarget = findCreateTarget();
          if (createTarget != null)
            childEntities = ((Container)createTarget).childEntities();
          else
            childEntities = ((Container)parent).childEntities();
        }
        
        while (childEntities.hasMoreElements())
        {
          Entity child = childEntities.next();
          if (child.getUniqueName().getMetaclass().Equals(metaclass) &&
            ((name != null && child.getPropertyValue("$name").Equals(name)) ||
              (name == null && ("Constructor".Equals(metaclass) || "Destructor".Equals(metaclass)))))
          {
            if ("Operation".Equals(metaclass) ||
              "Constructor".Equals(metaclass) ||
              "Destructor".Equals(metaclass))
            {
              string parameters1 = ParametersUtil.ParametersTypeList(parameters, child.getPropertyValue("$language") as string, true);
              string parameters2 = ParametersUtil.ParametersTypeList((string)child.getPropertyValue("Params"), child.getPropertyValue("$language") as string, true);
              if (parameters1.Equals(parameters2))
                return child;
            }
            else
              return child;
          }
        }

        // Break name
        if (name == null)
          return null;

        if (name.IndexOf(".") > 0)
        {
          string simpleName = name;
          if (name.IndexOf(".") > 0)
            simpleName = name.Substring(name.LastIndexOf(".")+1);
          
          childEntities = ((Container)parent).childEntities();
          while (childEntities.hasMoreElements())
          {
            Entity child = childEntities.next();
            if (child.getUniqueName().getMetaclass().Equals(metaclass) &&
              child.getPropertyValue("$name").Equals(simpleName))
              return child;
          }
        }
        return null;
      }

      /// <summary>
      /// Finds an existing link under the parent with the same supplier and client; generalization
      /// and implementation links count as matching each other. For an association under a
      /// top-level source node, the client is instead matched as an "Attribute" whose name equals
      /// "$name". Returns null when client or supplier is missing.
      /// </summary>
      private Entity findServiceCreatedLink()
      {
        string sName = objProperties.FindValue("$name");
        
        Entity thisSource = doSource("client");
        if (thisSource == null)
          return null;
        
        Entity thisDest = doSource("supplier");
        if (thisDest == null)
          return null;
          
        string secondaryMetaclass = metaclass;
        if ("Generalization Link".Equals(metaclass))
          secondaryMetaclass = "Implementation Link";
        else
        if ("Implementation Link".Equals(metaclass))
          secondaryMetaclass = "Generalization Link";

        bool isQualifiedAssociation = "Association Link".Equals(metaclass) &&
          SourceMetaclasses.IsSourceTopNode((Element)parent);

        EntityEnumeration childEntities = ((Container)parent).childEntities();
        while (childEntities.hasMoreElements())
        {
          Entity child = childEntities.next();
          string childType = child.getUniqueName().getMetaclass();
          if (childType.Equals(metaclass) ||
            childType.Equals(secondaryMetaclass))
          {
            Entity sourceEntity = ((Link)child).Source as Entity;
            Entity destinationEntity = ((Link)child).Destination as Entity;
            if (sourceEntity != null && destinationEntity != null)
            {
              // Check destination
              if (thisDest.getUniqueName().getID().Equals(destinationEntity.getUniqueName().getID()))
              {
                // Check source
                if (isQualifiedAssociation)
                {
                  // For qualified association link
                  if ("Attribute".Equals(sourceEntity.getUniqueName().getMetaclass()) &&
                    sourceEntity.getPropertyValue("$name").Equals(sName))
                  {
                    return child;
                  }
                }
                else if (thisSource.getUniqueName().getID().Equals(sourceEntity.getUniqueName().getID()))
                {
                // Association or even other links that is not qualified
                  return child;
                }
              }
            }
          }
        }
        return null;
      }

      /// <summary>
      /// Returns the entity value of the named in-property, or null when the property is absent or
      /// its value is not an entity.
      /// </summary>
      private Entity doSource(string sPropertyName)
      {
        IPatternProperty sp = GetStatement().getInProperty(sPropertyName);
        if (sp == null)
          return null;
        
        return sp.Operation.Value.Value as Entity;
      }

	    /// <summary>
	    /// Publishes the element to the log and, when the statement declares a "Result"
	    /// out-property, stores it there.
	    /// </summary>
	    private void doOutDefinitions()
	    {
	        GetStatement().GetLog().CreatedElement = createdEntity;
	        IPatternProperty objProperty = GetStatement().getOutProperty("Result");
	        if (objProperty != null)
	            objProperty.Operation.Value.Value = createdEntity;
	    }

      /// <summary>
      /// Because keys combine metaclass and property name, "Constructor" and "Destructor" are
      /// skipped only for operations and "TypeName" only for attributes.
      /// </summary>
      private bool isExcludedProperty(string pname)
      {
        if (excludes == null)
        {
          excludes = new Hashtable();
          excludes["OperationConstructor"] = "";
          excludes["OperationDestructor"] = "";
          excludes["AttributeTypeName" ] = "";
        }
        
        return excludes.Contains(metaclass + pname);
      }
    }

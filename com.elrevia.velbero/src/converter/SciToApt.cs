/*
 * Converts an SCI source model into the Apt tree of packages, compilation units, declarations,
 * statements, expressions and types. Most declaration converters check objMap first and store what
 * they build there, so one source element yields one node. Cross-links are reference objects that
 * hold the source element and convert it through the dispatcher only when resolved. Method bodies
 * are converted on request by SciSourceAccessor.getMethodBody, which gives each body a fresh
 * fieldMap for locals and sets m_aptMethod for return casts. convertExpression reads operands in
 * order and inserts cast nodes for numeric promotion, assignments, returns and call arguments;
 * convertModel fills the shared exception array, so it runs before methods are built.
 */
using System.Collections;
using System;

namespace com.elrevia.velbero.converter
{

///<summary>Converts SciModel to AptModel</summary>
public partial class SciToApt 
{
    /// <summary>
    /// These shared empty arrays stand for "none" wherever a node has no modifiers, attributes,
    /// parameters, expressions, classes or statements. One instance is handed to many nodes at
    /// once, so no code may store elements into any of them; only their zero length is relied on.
    /// </summary>
    private static readonly com.elrevia.velbero.apt.AptModifier[] m_noModifiers = new com.elrevia.velbero.apt.AptModifier[0];
    private static readonly com.elrevia.velbero.apt.AptAttribute[] m_noAnnotations = new com.elrevia.velbero.apt.AptAttribute[0];
    private static readonly com.elrevia.velbero.apt.AptVariable[] m_noVariables = new com.elrevia.velbero.apt.AptVariable[0];
    private static readonly com.elrevia.velbero.apt.AptExpression[] m_noExpressions = new com.elrevia.velbero.apt.AptExpression[0];
    private static readonly com.elrevia.velbero.apt.AptClass[] m_noClasses = new com.elrevia.velbero.apt.AptClass[0];
    private static readonly com.elrevia.velbero.apt.AptExpressionStatement[] m_noStatements = new com.elrevia.velbero.apt.AptExpressionStatement[0];
    /// <summary>
    /// Placeholder callee for calls whose target resolves to nothing usable. Its element is null,
    /// so resolving it runs the public convertDeclaration with null, which returns null, and
    /// getMethod on it yields null instead of a node.
    /// </summary>
    private readonly com.elrevia.velbero.@internal.apt.AptMethodReference m_unresolvedMethod;
    /// <summary>
    /// Locals of the body being converted, keyed by source variable. Variables entered with
    /// typeOrClass 304 go here rather than into objMap, and convertVariableAccess reads
    /// non-parameter, non-member variables from here at the moment the access is converted, so a
    /// local must be converted before any use of it in the same body.
    /// </summary>
    private System.Collections.Hashtable fieldMap;
    /// <summary>
    /// Main cache from a source object to the node built for it: the model, namespaces, files,
    /// declarations, accessors, parameters and attributes. Hashtable keys use the source objects'
    /// own Equals and GetHashCode, so two source objects that compare equal share one node.
    /// </summary>
    private System.Collections.Hashtable objMap;
    /// <summary>
    /// Maps a target statement to the newest label registered for it. Goto conversion and case
    /// labels add entries; convertStatement reads the entry when it converts the target statement
    /// and attaches the whole chain to that statement's node.
    /// </summary>
    private System.Collections.Hashtable mapSciLabels = new System.Collections.Hashtable();
    /// <summary>
    /// Supplies method bodies; SciSourceAccessor.getMethodBody calls it only after swapping in the
    /// per-body state (current method and local map).
    /// </summary>
    private AssignMap assignMap;
    /// <summary>
    /// Passed into every unary, binary and assignment node at construction. It starts false and is
    /// switched on or off only for the extent of one nested conversion (expression kinds 75 and 76,
    /// statement kinds 28 and 29), then put back to its previous value.
    /// </summary>
    private bool m_generateImplicitCastExpression;
    /// <summary>
    /// True while the statements of a kind 30 block are converted; it decides whether statements
    /// get bit 0x10000 and is handed to switch groups built within that extent.
    /// </summary>
    private bool isOnUses;
    /// <summary>
    /// The method whose body is being converted, set and restored by getMethodBody. Return
    /// statements read its return type to cast the returned value, so it is only meaningful during
    /// a body conversion.
    /// </summary>
    private com.elrevia.velbero.apt.AptMethod m_aptMethod;
    ///<summary>Serves names, positions, bodies and comments to every tree object this converter makes.</summary>
    private readonly SciSourceAccessor scia;
    /// <summary>
    /// The model being converted. It is the cache key of the model node and the root of every
    /// class, namespace and package search done by the source accessor.
    /// </summary>
    private com.tormera.openapi.sci.SciModel sciModel;
    /// <summary>
    /// Maps a source class to a java.util.HashSet of candidate subclasses. getSubclasses confirms
    /// each candidate against direct inheritance and removes the ones that fail, so each set only
    /// shrinks through that method.
    /// </summary>
    private System.Collections.Hashtable subclassMap;
    private static System.Collections.Hashtable NAME_TO_APT_TYPE;
    /// <summary>
    /// The exception list shared by every method, accessor and initializer node built here; the
    /// same array instance is passed to all of them rather than a copy per node.
    /// </summary>
    private com.elrevia.velbero.@internal.apt.AptClassReference[] exceptionType;
    /// <summary>
    /// Built once at type initialization by javaTypes and csharpTypes. Each table maps a built-in
    /// type name, as convertType looks it up with array brackets already cut off, to a shared
    /// AptTypeImpl; convertType chooses the table by the type's language.
    /// </summary>
    private static System.Collections.Hashtable JAVA_NAME_TO_APT_TYPE = javaTypes();
    private static System.Collections.Hashtable CSHARP_NAME_TO_APT_TYPE = csharpTypes();

    ///<summary>Constructions new Converter to convert SciModel to AptModel</summary>
	public SciToApt(com.tormera.openapi.sci.SciModel model) 
	{
        // The placeholder reference only stores this converter and a null element, so it can be
        // created before the remaining fields are set.
        this.m_unresolvedMethod = new SciMethodReference(this, null);
        this.sciModel = model;
        this.assignMap  = new AssignMap(this);
        this.subclassMap = new System.Collections.Hashtable();
        this.fieldMap = new System.Collections.Hashtable();
        this.objMap = new System.Collections.Hashtable();
        // The accessor only keeps this converter. Every node created later receives this one
        // instance and reaches names, positions, scopes, comments and bodies through it on demand.
        this.scia = new SciSourceAccessor(this);
	}

    ///<summary>Converts SciObject into AptDeclaration</summary>
	public virtual com.elrevia.velbero.apt.AptDeclaration convertDeclaration(com.tormera.openapi.sci.SciObject sciObj) 
	{
		// Entering with 306 means a variable reached through this method is cached in objMap, not
		// fieldMap, and its initializer assignment uses access kind 139.
		return convertDeclaration(306, sciObj);
	}

	/// <summary>
	/// The typeOrClass value is passed unchanged to variable conversion. In this file, 306 is the
	/// public entry value, 305 is used for parameters, and 304 is used for locals, catch and foreach
	/// variables.
	/// </summary>
	private com.elrevia.velbero.apt.AptDeclaration convertDeclaration(int typeOrClass, com.tormera.openapi.sci.SciObject sciObj) 
	{
		
        // A null object converts to null before the cache is touched, since a Hashtable lookup
        // with a null key throws ArgumentNullException.
        if (sciObj == null) 
		{
			return null;
		}
		// Every converter caches by source object, so asking twice for one element returns the
		// same tree node, and references resolve to shared instances.
		com.elrevia.velbero.apt.AptDeclaration aptDecl = (com.elrevia.velbero.apt.AptDeclaration)this.objMap[sciObj];
		if (aptDecl != null) 
		{
			return aptDecl;
		}

        // The initializer test comes before the SciElement test, so an initializer is built as a
        // void method of kind 314 even if it would also pass as an element.
        if(sciObj is com.tormera.openapi.sci.SciInitializer)
		{
			return convertDeclaration((com.tormera.openapi.sci.SciInitializer)sciObj);
        }
        
        if(sciObj is com.tormera.openapi.sci.SciElement) 
		{
            com.tormera.openapi.sci.SciElement sciDecl = (com.tormera.openapi.sci.SciElement)sciObj;
            // For kinds 6, 4, 15, 16, 5 and 21 the cast alone chooses the overload. Kind 6 reaches
            // the event converter because sciDecl is typed SciElement, and kind 4 reaches the enum
            // converter, so an element of kind 4 never gets to convertClass from here.
            switch (sciDecl.getKind()) 
			{
                case 6: 
					return convertDeclaration(sciDecl);
                case 4: 
					return convertDeclaration((com.tormera.openapi.sci.SciClass)sciDecl);
                case 15: 
				case 16: 
					return convertDeclaration((com.tormera.openapi.sci.SciCompoundMember)sciDecl);
                case 5: 
					return convertDeclaration((com.tormera.openapi.sci.SciDelegate)sciDecl);
                case 21: 
					// For kind 21, the cast is applied to sciObj, not to sciDecl.
					return convertPackage((com.tormera.openapi.sci.SciNamespace)sciObj);
                default: 
					// Remaining kinds are told apart by type: a variable first (the only branch
					// that forwards typeOrClass), then an operation, then a class through
					// convertClass. An element that is none of these falls out of the switch.
					if(sciDecl is com.tormera.openapi.sci.SciVariable)
					{
						return convertDeclaration(typeOrClass, (com.tormera.openapi.sci.SciVariable)sciDecl);
					}
					else if(sciObj is com.tormera.openapi.sci.SciOperation)
					{
						return convertMethod((com.tormera.openapi.sci.SciOperation)sciObj);
					}
					else if(sciObj is com.tormera.openapi.sci.SciClass)
					{
						return convertClass((com.tormera.openapi.sci.SciClass)sciObj);
					}
					break;
            }
        }
        // Objects that are neither initializers nor SciElement instances, and elements that
        // matched no branch, give null.
        return null;
    }


	
    
    ///<summary>Converts SciModel into  AptModel</summary>
	public virtual com.elrevia.velbero.apt.AptModel convertModel() 
	{

		// The model is keyed by the SciModel itself, so repeated calls return the same model and
		// the System.Exception lookup runs only once.
		com.elrevia.velbero.apt.AptModel aptModel = (com.elrevia.velbero.apt.AptModel)this.objMap[sciModel];
		if (aptModel != null) 
		{
			return aptModel;
		}		

		// The model node holds only the source accessor; apart from the exception reference,
		// nothing else is converted here.
		aptModel = new com.elrevia.velbero.@internal.apt.AptModelImpl(scia);
			// The model is cached before System.Exception is looked up, so a conversion started by
			// the lookup finds the model already present.
			this.objMap[sciModel] = aptModel;
			// findClass searches each project and, depth-first, its dependencies, returning the
			// first class named System.Exception it meets.
			com.tormera.openapi.sci.SciClass c = scia.findClass(sciModel.projects(), "System.Exception");
			// Without System.Exception, methods declare an empty exception array; exceptionType is
			// null until this method has run.
			if (c != null) 
			{
				 this.exceptionType = new com.elrevia.velbero.@internal.apt.AptClassReference[1] ;
				 // One reference is created and shared, through exceptionType, by every method
				 // built afterward; it resolves to the class node only when asked.
				 this.exceptionType[0] = new SciClassReference(this, c);
			}
	else 
	{
		 this.exceptionType = new com.elrevia.velbero.@internal.apt.AptClassReference[0] ;
		}
		return aptModel;
	}

    /// <summary>Converts SciNamespace into AptPackage</summary>
	public virtual com.elrevia.velbero.apt.AptPackage convertPackage(com.tormera.openapi.sci.SciNamespace sciNamespace) 
	{
		// A cached namespace returns its existing package, so its class references are not
		// rebuilt.
		com.elrevia.velbero.apt.AptPackage aptPackage = (com.elrevia.velbero.apt.AptPackage)this.objMap[sciNamespace];
		if (aptPackage != null) 
		{
			return aptPackage;
		}

		com.tormera.openapi.sci.@enum.SciClassEnumeration enu = sciNamespace.classes();
		bool isSrc = false;
		System.Collections.ArrayList refs =  new System.Collections.ArrayList();
		// Classes are only wrapped in references here, not converted, so listing a namespace does
		// not build any class tree; a class is built when one of its references is resolved.
		while (enu.hasMoreElements()) 
		{
			com.tormera.openapi.sci.SciClass aClass = enu.nextSciClass();
			// A namespace counts as source when at least one of its classes has a containing file.
			if(!isSrc && aClass.getContainingFile() != null) 
			{
				isSrc = true;
			}
			refs.Add(new SciClassReference(this, aClass));
		}

		// ToArray with element type AptClassReference creates an AptClassReference[], which array
		// covariance lets pass where AptDeclarationReference[] is expected. The package enters the
		// cache only after it has been constructed with kind 300, its attributes, the class
		// references and the source flag.
		aptPackage = new com.elrevia.velbero.@internal.apt.AptPackageImpl(scia, 300, sciNamespace, getAptAttributes(sciNamespace), (com.elrevia.velbero.@internal.apt.AptDeclarationReference[])refs.ToArray(typeof(com.elrevia.velbero.@internal.apt.AptClassReference)) , isSrc);
		this.objMap[sciNamespace] = aptPackage;    	
		return aptPackage;
	}

	 
        /// <summary>
        /// Converts SciFile into AptCompilationUnit
        /// </summary>
    public virtual com.elrevia.velbero.apt.AptCompilationUnit convertCompilationUnit(com.tormera.openapi.sci.SciFile sciFile) 
    {
        // A file converts once; later requests, such as getCompilationUnit for any object in that
        // file, return the cached unit.
        com.elrevia.velbero.apt.AptCompilationUnit aptCompilationUnit = (com.elrevia.velbero.apt.AptCompilationUnit)this.objMap[sciFile];
		if (aptCompilationUnit != null) 
		{
			return aptCompilationUnit;
		}
        // aptniList is never filled, so the unit is always built with an empty import array.
        System.Collections.ArrayList aptniList = new System.Collections.ArrayList();
        System.Collections.ArrayList decList = new System.Collections.ArrayList();
        // addDeclarations appends the declarations found in sciFile to decList, and they become
        // the unit's members in that order.
        this.addDeclarations(sciFile, decList);
        com.elrevia.velbero.apt.AptDeclaration[] aptds = 
        (com.elrevia.velbero.apt.AptDeclaration[])decList.
        ToArray(typeof(com.elrevia.velbero.apt.AptDeclaration));
        com.elrevia.velbero.apt.AptImport[] aptIs = (com.elrevia.velbero.apt.AptImport[])aptniList.ToArray(typeof(com.elrevia.velbero.apt.AptImport));
        aptCompilationUnit = 
		new com.elrevia.velbero.@internal.apt.AptCompilationUnitImpl(scia, sciFile, getAptAttributes(sciFile), aptIs, false);
        ((com.elrevia.velbero.@internal.apt.AptCompilationUnitImpl)aptCompilationUnit).setMembers(aptds);
        this.objMap[sciFile] = aptCompilationUnit;
        return aptCompilationUnit;
    }
    
    ///<summary>Converts SciCompoundMenber into AptProprty</summary>
    private com.elrevia.velbero.apt.AptProperty convertDeclaration(com.tormera.openapi.sci.SciCompoundMember cprop) 
    {
        // A null member converts to null before the cache lookup, which could not take a null key.
        if (cprop == null) 
		{
			return null;
		}
		com.elrevia.velbero.apt.AptProperty aptprop = (com.elrevia.velbero.apt.AptProperty)this.objMap[cprop];
		if (aptprop != null) 
		{
			
			return aptprop;
		}		
        // The property's type and modifiers are computed once and shared by the property node and
        // both accessor nodes, so modifiers written on an accessor itself are not read.
        com.tormera.openapi.sci.@enum.SciAccessorEnumeration acc = cprop.accessors();
        com.elrevia.velbero.apt.AptMethod getm = null;
        com.elrevia.velbero.apt.AptMethod setm = null;
        com.elrevia.velbero.apt.AptType type = convertType(cprop.getType());
        com.elrevia.velbero.apt.AptModifier[] Modifiers = getAptModifiers(cprop);
        while(acc.hasMoreElements()) 
		{
			com.tormera.openapi.sci.SciAccessor prop = acc.nextSciAccessor();
			// Accessors of any other kind are ignored. When one of the two is absent its slot
			// stays null, and the property is built with only the other.
			switch (prop.getKind()) 
			{
				case 11:
					// Accessor kind 11 is the getter and takes no parameters. Kind 12 is the
					// setter, which returns void and takes the accessor's single parameter.
					getm = new com.elrevia.velbero.@internal.apt.AptAccessorImpl(scia, prop, getAptAttributes(prop), Modifiers, m_noAnnotations, type, m_noVariables, this.exceptionType);
					// Each accessor node is also cached under its source accessor, so a later
					// lookup by accessor finds the node that was passed to the property.
					this.objMap[prop] = getm;
					break;
				case 12:
					// The setter's parameter goes in with 305, so it is cached in objMap, which is
					// where convertVariableAccess looks up parameters.
					setm = new com.elrevia.velbero.@internal.apt.AptAccessorImpl(scia, prop, getAptAttributes(prop), Modifiers, m_noAnnotations, com.elrevia.velbero.@internal.apt.AptTypeImpl.Void, new com.elrevia.velbero.apt.AptVariable[]{convertDeclaration(305, (com.tormera.openapi.sci.SciVariable)prop.getParameter())}, this.exceptionType);
					this.objMap[prop] = setm;
					break;
			}
		}
      	// The property itself enters the cache only after both accessors have been built; its own
      	// parameter list is the shared empty array.
      	aptprop = new com.elrevia.velbero.@internal.apt.AptPropertyImpl(scia, cprop, getAptAttributes(cprop), Modifiers, type, m_noVariables, getm, setm);
		objMap[cprop] = aptprop;
        
        return aptprop;
        
    }

    /// <summary>
    /// The delegate becomes a method node of kind 313, the same kind convertMethod gives to
    /// operations of kind 5, with its parameters and return type.
    /// </summary>
    private com.elrevia.velbero.apt.AptMethod convertDeclaration(com.tormera.openapi.sci.SciDelegate sciDecl) 
    {
    	 if (sciDecl == null) 
		{
			return null;
		}
		com.elrevia.velbero.apt.AptMethod am = (com.elrevia.velbero.apt.AptMethod)this.objMap[sciDecl];
		if (am != null) 
		{
			
			return am;
		}		
		
		// Parameters are entered with 305, which caches them in objMap; uses of a parameter inside
		// a body find them there by their source object.
		com.tormera.openapi.sci.@enum.SciParameterEnumeration e = sciDecl.getParameterList().parameters();
		System.Collections.ArrayList ads = new System.Collections.ArrayList();
		// Parameter indexes start at 0 and follow declaration order.
		int i = 0;
		while(e.hasMoreElements())
		{
			com.tormera.openapi.sci.SciParameter p = e.nextSciParameter();
			com.elrevia.velbero.apt.AptVariable av = convertDeclaration(305, (com.tormera.openapi.sci.SciVariable)p);
			((com.elrevia.velbero.@internal.apt.AptVariableImpl)av).setParameterIndex(i);
			ads.Add(av);
			i++;
		}

		// The final null is the constructor initializer slot, which only convertMethod fills for
		// constructors.
		am = new com.elrevia.velbero.@internal.apt.AptMethodImpl(scia, 313, sciDecl, getAptAttributes(sciDecl), getAptModifiers(sciDecl), m_noAnnotations, convertType(sciDecl.getReturnType()), (com.elrevia.velbero.apt.AptVariable[])ads.ToArray(typeof(com.elrevia.velbero.apt.AptVariable)), this.exceptionType, null);
		objMap[sciDecl] = am;
		return am;
    }

    
    private com.elrevia.velbero.apt.AptEvent convertDeclaration(com.tormera.openapi.sci.SciElement cDecl) 
    {
		com.elrevia.velbero.apt.AptEvent aptVar = (com.elrevia.velbero.apt.AptEvent)this.objMap[cDecl];
		if (aptVar != null) 
		{
			return aptVar;
		}
    	// get and set hold the add and remove methods; both stay null for an event declared
    	// without accessors.
    	com.elrevia.velbero.apt.AptMethod get = null, set = null;
    	com.elrevia.velbero.apt.AptType type;
    	
     	// An event declared with accessors gets add (17) and remove (18) methods. A field-like
     	// event gets neither, and its type is read from the variable.
     	if(cDecl is com.tormera.openapi.sci.SciCompoundMember) 
     	{
     		type = convertType(((com.tormera.openapi.sci.SciCompoundMember)cDecl).getType());
     		com.tormera.openapi.sci.@enum.SciAccessorEnumeration acc = ((com.tormera.openapi.sci.SciCompoundMember)cDecl).accessors();
     		while(acc.hasMoreElements()) 
     		{
     			com.tormera.openapi.sci.SciAccessor prop = acc.nextSciAccessor();
     			switch (prop.getKind()) 
				{
					case 17:
						// Both accessor methods are built as kind 309 around the accessor's single
						// parameter, converted with 305 and therefore cached in objMap, and each
						// method is cached under its source accessor.
						get = new com.elrevia.velbero.@internal.apt.AptMethodImpl(scia, 309, prop, getAptAttributes(prop), getAptModifiers(prop), m_noAnnotations, type, new com.elrevia.velbero.apt.AptVariable[]{convertDeclaration(305, (com.tormera.openapi.sci.SciVariable)prop.getParameter())}, this.exceptionType, null);
						objMap[prop] = get;
						break;
					case 18:
						set = new com.elrevia.velbero.@internal.apt.AptMethodImpl(scia, 309, prop, getAptAttributes(prop), getAptModifiers(prop), m_noAnnotations, com.elrevia.velbero.@internal.apt.AptTypeImpl.Void, new com.elrevia.velbero.apt.AptVariable[]{convertDeclaration(305, (com.tormera.openapi.sci.SciVariable)prop.getParameter())}, this.exceptionType, null);
						objMap[prop] = set;
				break;
				}
			}
     	} 
     	else 
     	{
			// An event declared without accessors must be both a SciAttribute and a SciVariable,
			// as the double cast requires.
			type = convertType(((com.tormera.openapi.sci.SciVariable)(com.tormera.openapi.sci.SciAttribute)cDecl).getType());
	    }

		aptVar = 
		new com.elrevia.velbero.@internal.apt.AptEventImpl(scia, cDecl, getAptAttributes(cDecl), getAptModifiers(cDecl), type, get, set);
		// The event enters the cache after its accessors, which were cached individually above.
		objMap[cDecl] = aptVar;
		return aptVar;
		}
		


	/// <summary>
	/// The enum's attributes become its constants, in declaration order. The result is stored but
	/// never looked up in the cache first, so a second call builds a new node.
	/// </summary>
	private com.elrevia.velbero.apt.AptEnum convertDeclaration(com.tormera.openapi.sci.SciClass sciEnum) 
	{
		// Each attribute of the enum class goes through convertVariable, so every constant enters
		// with 306, is cached in objMap and keeps any initializer as an assignment using access
		// kind 139.
		System.Collections.ArrayList attrlist = new System.Collections.ArrayList();
		com.tormera.openapi.sci.@enum.SciAttributeEnumeration attrEnum = sciEnum.attributes();
		while(attrEnum.hasMoreElements()) 
		{
			com.tormera.openapi.sci.SciAttribute attr = attrEnum.nextSciAttribute();
			attrlist.Add(convertVariable((com.tormera.openapi.sci.SciVariable)attr));
		}
		com.elrevia.velbero.@internal.apt.AptEnumImpl aptEnum = new com.elrevia.velbero.@internal.apt.AptEnumImpl(scia, sciEnum, getAptAttributes(sciEnum), getAptModifiers(sciEnum), null, new com.elrevia.velbero.@internal.apt.AptClassReference[0]);
		aptEnum.setMembers((com.elrevia.velbero.apt.AptVariable[])attrlist.ToArray(typeof(com.elrevia.velbero.apt.AptVariable)));
		// Storing the node replaces any earlier node for the same enum in the cache.
		objMap[sciEnum] = aptEnum;
		return aptEnum;
	}

	private com.elrevia.velbero.apt.AptMethod convertDeclaration(com.tormera.openapi.sci.SciInitializer sciInit) 
	{
		 // A null initializer converts to null before the cache lookup.
		 if (sciInit == null) 
		{
			return null;
		}
		com.elrevia.velbero.apt.AptMethod aptInit = (com.elrevia.velbero.apt.AptMethod)this.objMap[sciInit];
		if (aptInit != null) 
		{
			
			return aptInit;
		}			
		// Like every method built here it receives exceptionType as it stands, so convertModel
		// must have run for that array to be non-null.
		aptInit = new com.elrevia.velbero.@internal.apt.AptMethodImpl(scia, 314, sciInit, getAptAttributes(sciInit), getAptModifiers(sciInit), m_noAnnotations, com.elrevia.velbero.@internal.apt.AptTypeImpl.Void, m_noVariables, this.exceptionType, null);
		objMap[sciInit] = aptInit;
		return aptInit;
    }


    /// <summary>
    /// converting sci method into apt method
    /// </summary>
    /// <returns></returns>
    /// <param name="sciMethod">SciOperation to be converted</param>
	virtual public com.elrevia.velbero.apt.AptMethod convertMethod(com.tormera.openapi.sci.SciOperation sciMethod) 
	{		
		// A null operation converts to null before the cache lookup.
		if (sciMethod == null) 
		{
			return null;
		}
		com.elrevia.velbero.apt.AptMethod aptMethod = (com.elrevia.velbero.apt.AptMethod)this.objMap[sciMethod];
		if (aptMethod != null) 
		{
			
			return aptMethod;
		}		
		// The operation must also be a SciFunction, since parameters and return type are read
		// through that interface.
		com.tormera.openapi.sci.@enum.SciParameterEnumeration en = ((com.tormera.openapi.sci.SciFunction)sciMethod).getParameterList().parameters();
		System.Collections.ArrayList arrlist = new System.Collections.ArrayList();
		// Parameters are numbered from 0 in enumeration order; for f(a, b), a gets index 0 and b
		// index 1.
		int i = 0;
		
		while(en.hasMoreElements())
		{
			com.tormera.openapi.sci.SciParameter sp = en.nextSciParameter();
			com.elrevia.velbero.apt.AptVariable av = convertDeclaration(305, (com.tormera.openapi.sci.SciVariable)sp);
			((com.elrevia.velbero.@internal.apt.AptVariableImpl)av).setParameterIndex(i);
			arrlist.Add(av);
			i++;
		}
		com.elrevia.velbero.apt.AptVariable[] aptVars = (com.elrevia.velbero.apt.AptVariable[])arrlist.ToArray(typeof(com.elrevia.velbero.apt.AptVariable));
		
		// _this stays null except for constructors with a written base or this call in projects
		// whose helper is a C# helper.
		com.elrevia.velbero.apt.AptConstructorInvocationExpression _this = null;

		int kind;
		switch (sciMethod.getKind()) 
		{
			// Kind 24 is a constructor. On C# projects its base or this initializer call is kept.
			// Kind 25 maps to 145, kind 5 maps to 106, and everything else is an ordinary method.
			case 24:
				kind = 311;
				// The helper comes from the operation's own project, so a constructor from a
				// project with any other helper never gets an initializer call.
				com.tormera.openapi.sci.SciLanguageHelper helper = ((com.tormera.openapi.sci.SciObject)sciMethod).getProject().getLanguageHelper();
				if(helper is com.tormera.openapi.sci.SciCSharpHelper) 
				{
					// The helper returns the initializer as an expression, cast here to a function
					// call; null means the constructor has none, and convertConstructorInitializer
					// is skipped.
					com.tormera.openapi.sci.SciFunctionCallExpression fi = (com.tormera.openapi.sci.SciFunctionCallExpression)((com.tormera.openapi.sci.SciCSharpHelper)helper).getConstructorInitializer(sciMethod);
					if(fi != null)
					_this = convertConstructorInitializer(fi);
				}
				break;
			case 25:
				kind = 312;
				break;
			default: 
				if(sciMethod.getKind() == 5) 
				{
					kind = 313;
				} 
				else
				{
					kind = 309;
				}
				break;
		}
		// Every kind, constructors included, converts the return type. The method enters the cache
		// only after its parameters and initializer call have been built.
		aptMethod = new com.elrevia.velbero.@internal.apt.AptMethodImpl(scia, kind, sciMethod, getAptAttributes(sciMethod), getAptModifiers(sciMethod), m_noAnnotations, convertType(((com.tormera.openapi.sci.SciFunction)sciMethod).getReturnType()), aptVars, this.exceptionType, _this);
		objMap[sciMethod] = aptMethod;
		return aptMethod;
		
	}

	/// <summary>converting sci variable into apt variable</summary>
	public virtual com.elrevia.velbero.apt.AptVariable convertVariable(com.tormera.openapi.sci.SciVariable sciVariable) 
	{
		// Public callers pass 306, so the variable is cached in objMap even when it is a local;
		// only the internal 304 path uses fieldMap.
		return convertDeclaration(306, sciVariable);
	}
	private com.elrevia.velbero.apt.AptVariable convertDeclaration(int typeOrClass, com.tormera.openapi.sci.SciVariable sciVar) 
	{
		if (sciVar == null) 
		{
			// A null variable is reported through error, which writes only to debug output, and
			// converts to null.
			SciToApt.error("Undefined variable");

			return null;
		}		
		// The lookup reads objMap only. A local lives in fieldMap, so a second request for the
		// same local builds a new node that replaces the fieldMap entry.
		com.elrevia.velbero.@internal.apt.AptVariableImpl aptVar = (com.elrevia.velbero.@internal.apt.AptVariableImpl)this.objMap[sciVar];
		if (aptVar != null) 
		{
			
			return aptVar;
		}		
		com.elrevia.velbero.apt.AptExpression aptInit = null;
		com.elrevia.velbero.@internal.apt.AptExpressionImpl aptValInitializer = null;
		com.tormera.openapi.sci.SciExpression sciInit = sciVar.getInitialValue();
		// The type is converted before the initializer. A Bad type is reported, but the variable
		// is still built with it.
		com.elrevia.velbero.apt.AptType aptType = convertType(sciVar.getType());
			
		if(aptType == com.elrevia.velbero.@internal.apt.AptTypeImpl.Bad) 
		{
			error("Type of variable " + ((sciVar).getQualifiedName()) + " is not defined" );
		}
		DirectVariableReference sIC = null;
		if (sciInit != null) 
		{
			// The initializer is converted before the variable node exists. A null conversion
			// result leaves the variable with neither an initializer nor an assignment.
			aptInit = convertExpression(sciInit);
			if(aptInit != null) 
			{
				// A variable entered with typeOrClass 306 is accessed with kind 139; any other
				// entry value uses 140.
				int accessKind = typeOrClass != 306 ? 140 : 139;
				// The initializer assignment is built before the variable exists. The direct
				// reference is filled in once the variable has been constructed below.
				sIC = new DirectVariableReference(null);
				// The right side is cast to the variable's type when the two types differ; a
				// variable of type long with an initializer typed int gets a cast to long. The
				// last argument is false whatever m_generateImplicitCastExpression holds.
				aptValInitializer = new com.elrevia.velbero.@internal.apt.AptAssignmentExpressionImpl(scia, 103, sciVar, aptType, new com.elrevia.velbero.@internal.apt.AptVariableAccessExpressionImpl(scia, accessKind, sciVar, aptType, null, sIC), this.castType(aptType, aptInit), false);
			}
		}
		// The variable keeps the unconverted initializer expression and, separately, the
		// assignment form whose right side may be wrapped in a cast.
		aptVar = new com.elrevia.velbero.@internal.apt.AptVariableImpl(scia, typeOrClass, sciVar, getAptAttributes(sciVar), getAptModifiers(sciVar), aptType, aptInit, aptValInitializer);
		if(aptValInitializer != null) 
		{
			// These three steps need the variable to exist: the reference is pointed at it, it
			// becomes the assignment's parent, and only then is buildTree run over the assignment.
			sIC.variable = aptVar;
			aptValInitializer.setParent(aptVar);
			aptValInitializer.buildTree();
		}
		// Locals (304) go into fieldMap, which getMethodBody swaps out for each method body, so
		// locals of one body are not seen by another.
		if(typeOrClass == 304)
		{
			fieldMap[sciVar] = aptVar;
		}
		else
		{
			objMap[sciVar] = aptVar;
		}
		return aptVar;
	}

	private com.elrevia.velbero.apt.AptAttribute[] getAptAttributes(com.tormera.openapi.sci.SciObject sciObj) 
	{
		System.Collections.ArrayList alist = new System.Collections.ArrayList();
		// Called for every declaration, accessor, file, namespace and attribute owner converted
		// here; the helper is taken from the object's own project.
		com.tormera.openapi.sci.SciLanguageHelper helper = sciObj.getProject().getLanguageHelper();
		// Only .NET projects have attributes; other languages always get the shared empty array.
		if (!(helper is com.tormera.openapi.sci.SciNetHelper)) 
		{
			return m_noAnnotations;
		}
		com.tormera.openapi.sci.SciNetAttributeSection section = ((com.tormera.openapi.sci.SciNetHelper)helper).getAttributeSection(sciObj, true);
		if (section == null) 
		{
			return m_noAnnotations;
		}
		com.tormera.openapi.sci.@enum.SciNetAttributeEnumeration enumer = section.attributes();
		while(enumer.hasMoreElements()) 
		{
			com.tormera.openapi.sci.SciNetAttribute attr = enumer.nextSciNetAttribute();
			// Attributes are converted in section order. Each one is built anew and cached under
			// itself, with no lookup first.
			alist.Add(convertAttribute(attr));
		}
		return (com.elrevia.velbero.apt.AptAttribute[])alist.ToArray(typeof(com.elrevia.velbero.apt.AptAttribute));            
	}

	 private com.elrevia.velbero.apt.AptAttribute convertAttribute(com.tormera.openapi.sci.SciNetAttribute sa) 
				{
					// Starts as the shared empty array, so an attribute written without an
					// argument list gets zero arguments, not null.
					com.elrevia.velbero.apt.AptExpression[] arr = m_noExpressions;
					com.tormera.openapi.sci.SciExpressionList exprList = sa.getArgumentList();
					if(exprList != null)
					{
						arr = convertExpressions(exprList.expressions());
					}
					// The attribute class is wrapped in a new reference for each attribute, not
					// converted; the node is cached under the source attribute.
					com.elrevia.velbero.apt.AptAttribute aAttr =  new com.elrevia.velbero.@internal.apt.AptAttributeImpl(scia, sa, new SciClassReference(this, (com.tormera.openapi.sci.SciClass)sa.getAttributeClassRef()), arr);
					objMap[sa] = aAttr;
					return aAttr;
				}

    
    private com.elrevia.velbero.apt.AptModifier[] getAptModifiers(com.tormera.openapi.sci.SciElement decl) 
    {
        System.Collections.ArrayList localList = new System.Collections.ArrayList();
        // The modifiers as written: an interface is abstract, and its members public and abstract,
        // without saying so (AptDeclarationImpl.getModifiers adds those).
        com.tormera.openapi.sci.SciClass owner = decl.getContainingClass();
        // A declaration whose containing class is null never counts as inside the owner of kind 3,
        // so its property 0 still adds modifier 1.
        bool inInterface = owner != null && owner.getKind() == 3;
        // Each property tested adds one modifier node whose value is a single bit, so the values
        // can be combined with OR. Several properties can yield one value: property 2 and property
        // 4 both add 4, and property 3 and property 4 both add 8, so the list can repeat a value.
        if (decl.hasProperty(0) && !inInterface) 
        {
            localList.Add(new com.elrevia.velbero.@internal.apt.AptModifierImpl(scia, 1, null));
        }
        if (decl.hasProperty(1))
        {
            localList.Add(new com.elrevia.velbero.@internal.apt.AptModifierImpl(scia, 2, null));
        }
        if (decl.hasProperty(2))
        {
            localList.Add(new com.elrevia.velbero.@internal.apt.AptModifierImpl(scia, 4, null));
        }
        if (decl.hasProperty(8)) 
        {
            localList.Add(new com.elrevia.velbero.@internal.apt.AptModifierImpl(scia, 16, null));
        }
        if (decl.hasProperty(24)) 
        {
            localList.Add(new com.elrevia.velbero.@internal.apt.AptModifierImpl(scia, 128, null));
        }
        // Property 10 is also skipped when the declaration itself has kind 3.
        if (decl.hasProperty(10) && !inInterface && decl.getKind() != 3)
        {
            localList.Add(new com.elrevia.velbero.@internal.apt.AptModifierImpl(scia, 1024, null));
        }
 		// The language names are compared by reference, as in convertType, so this relies on
 		// interned language strings.
 		string language = ((com.tormera.openapi.sci.SciObject)decl).getLanguage();
 		// The C# and MSIL modifier flags are mapped only for those languages. Property 4 adds both
 		// flags 4 and 8. Of properties 56, 54 and 59, at most one is recorded, in that order of
 		// precedence.
 		if (language == "csharp" || language == "msil") 
 		{
			if (decl.hasProperty(3)) 
			{
				localList.Add(new com.elrevia.velbero.@internal.apt.AptModifierImpl(scia, 8, null));
			}
			// A declaration with both property 3 and property 4 gets 8 twice and 4 once.
			if (decl.hasProperty(4)) 
			{
				localList.Add(new com.elrevia.velbero.@internal.apt.AptModifierImpl(scia, 4, null));
				localList.Add(new com.elrevia.velbero.@internal.apt.AptModifierImpl(scia, 8, null));
			}
			if (decl.hasProperty(29)) 
			{
				localList.Add(new com.elrevia.velbero.@internal.apt.AptModifierImpl(scia, 512, null));
			}
			// Sealed, const and a static class (sealed as compiled) are final.
			if (decl.hasProperty(16) || decl.hasProperty(12) || (decl.hasProperty(8) && decl is com.tormera.openapi.sci.SciClass))
			{
				localList.Add(new com.elrevia.velbero.@internal.apt.AptModifierImpl(scia, 32, null));
			}
			if (decl.hasProperty(11)) 
			{
				localList.Add(new com.elrevia.velbero.@internal.apt.AptModifierImpl(scia, 32768, null));
			}
			if (decl.hasProperty(12)) 
			{
				localList.Add(new com.elrevia.velbero.@internal.apt.AptModifierImpl(scia, 2048, null));
			}
			if (decl.hasProperty(13)) 
			{
				localList.Add(new com.elrevia.velbero.@internal.apt.AptModifierImpl(scia, 4096, null));
			}
			if (decl.hasProperty(15)) 
			{
				localList.Add(new com.elrevia.velbero.@internal.apt.AptModifierImpl(scia, 8192, null));
			}
			if (decl.hasProperty(25)) 
			{
				localList.Add(new com.elrevia.velbero.@internal.apt.AptModifierImpl(scia, 16384, null));
			}
			if (decl.hasProperty(27)) 
			{
				localList.Add(new com.elrevia.velbero.@internal.apt.AptModifierImpl(scia, 65536, null));
			}
			if (decl.hasProperty(26)) 
			{
				localList.Add(new com.elrevia.velbero.@internal.apt.AptModifierImpl(scia, 131072, null));
			}
			// An operator is the method its compiled name op_X names (op_Addition for +).
			if (decl is com.tormera.openapi.sci.SciOperation && decl.getName().StartsWith("op_"))
			{
				localList.Add(new com.elrevia.velbero.@internal.apt.AptModifierImpl(scia, 4194304, null));
			}
			if (decl.hasProperty(56)) 
			{
				localList.Add(new com.elrevia.velbero.@internal.apt.AptModifierImpl(scia, 524288, null));
			}
			else if (decl.hasProperty(54)) 
			{
				localList.Add(new com.elrevia.velbero.@internal.apt.AptModifierImpl(scia, 262144, null));
			}
			else if (decl.hasProperty(59)) 
			{
				localList.Add(new com.elrevia.velbero.@internal.apt.AptModifierImpl(scia, 1048576, null));
			}
		} else if (language == "java") 
		{
			// Java declarations map four more properties. A language that is neither Java, C# nor
			// MSIL gets only the modifiers computed before the language test.
			if (decl.hasProperty(9)) 
			{
				localList.Add(new com.elrevia.velbero.@internal.apt.AptModifierImpl(scia, 32, null));
			}
			if (decl.hasProperty(38)) 
			{
				localList.Add(new com.elrevia.velbero.@internal.apt.AptModifierImpl(scia, 64, null));
			}
			if (decl.hasProperty(44)) 
			{
				localList.Add(new com.elrevia.velbero.@internal.apt.AptModifierImpl(scia, 256, null));
			}
			if (decl.hasProperty(39)) 
			{
				localList.Add(new com.elrevia.velbero.@internal.apt.AptModifierImpl(scia, 512, null));
			}
		}				

        // The order of the result follows the order of the tests, not the bit values.
        return (com.elrevia.velbero.apt.AptModifier[])localList.ToArray(typeof(com.elrevia.velbero.apt.AptModifier));
    }
   
   ///<summary> Retuns all lables as well as statement under specified lable</summary>
    private System.Collections.IEnumerator getLabeledStatements(com.tormera.openapi.sci.SciStatement sciSt) 
    {
		return null;
    }

   ///<summary>Converts SciStatement to AptStatement</summary>
    private com.elrevia.velbero.apt.AptStatement convertStatement(com.tormera.openapi.sci.SciStatement sciSt) 
    {
    	// A null statement, such as an absent else branch, converts to null, which callers store
    	// as is.
    	if(sciSt == null) 
    	{
    		return null;
    	}
    	
        com.elrevia.velbero.apt.AptStatement aptSt = null;
        // Each kind is dispatched by casting to its typed overload; the source statement's runtime
        // type must match the cast for its kind.
        switch (sciSt.getKind()) 
        {
            case 1: 
			{
                aptSt = convertStatement((com.tormera.openapi.sci.SciIfStatement) sciSt);
                break;
            	}
            case 2:
			{
                aptSt = convertForStatement((com.tormera.openapi.sci.SciLoopStatement) sciSt);
                break;
            	}
            case 3: 
			{
               aptSt = convertWhileStatement((com.tormera.openapi.sci.SciLoopStatement) sciSt);
                break;
            	}
			case 4:
            {
				aptSt = convertDoStatement((com.tormera.openapi.sci.SciLoopStatement) sciSt);
                break;
            	}
			case 6: 
			{
               aptSt = convertStatement((com.tormera.openapi.sci.SciSwitchStatement) sciSt);
                break;
            	}
            case 8:
            {
				aptSt = convertBreakStatement((com.tormera.openapi.sci.SciFlowChangeStatement) sciSt);
                break;
            	} 
			case 9: 
			{
               aptSt = convertContinueStatement((com.tormera.openapi.sci.SciFlowChangeStatement) sciSt);
                break;
            	} 
			case 10: 
			{
               aptSt = convertGotoStatement((com.tormera.openapi.sci.SciFlowChangeStatement) sciSt);
                break;
            	} 
			case 11: 
			{
               aptSt = convertStatement((com.tormera.openapi.sci.SciReturnStatement) sciSt);
                break;
            	} 
            case 12: 
			{
                aptSt = convertStatement((com.tormera.openapi.sci.SciDeclarationStatement) sciSt);
                break;
            	} 
            case 13:
			{
                aptSt = convertStatement((com.tormera.openapi.sci.SciExpressionStatement) sciSt);
                break;
            	}    
			case 14: 
			{
                aptSt = convertCompoundStatement((com.tormera.openapi.sci.SciCompoundStatement) sciSt);
                break;
            	} 
			case 15: 
			{
                aptSt = convertEmptyStatement(sciSt);
                break;
            	} 
			// Kind 16 is matched but builds no node, so the statement converts to null and a
			// surrounding block keeps a null entry for it.
			case 16: 
			{
                break;
            	} 
			case 17: 
			{
                aptSt = convertStatement((com.tormera.openapi.sci.SciTryStatement) sciSt);
                break;
            	}
			case 21: 
            {
				aptSt = convertStatement((com.tormera.openapi.sci.SciThrowStatement) sciSt);
                break;
            	} 
			// Kinds 22 and 48 both become synchronized statements through convertLockStatement.
			case 22: 
			case 48: 
			{
				aptSt = convertLockStatement((com.tormera.openapi.sci.SciParametrizedStatement)sciSt);
                break;
            	}               
                case 25: 
                {
                    aptSt = convertStatement((com.tormera.openapi.sci.SciAssertStatement)sciSt);
                    break;
                }
                // Kinds 26 and 31 both go to the parametrized overload and become using
                // statements.
                case 26: 
                {
                    aptSt = convertStatement((com.tormera.openapi.sci.SciParametrizedStatement)sciSt);
                    break;
                }
                case 27: 
                {
                    aptSt = convertStatement((com.tormera.openapi.sci.SciForeachStatement)sciSt);
                    break;
                }
                case 28: 
                {
                    // Kinds 28 and 29 convert the same kind of block, with implicit-cast
                    // generation forced on or off for everything inside.
                    aptSt = convertBlockWithImplicitCasts((com.tormera.openapi.sci.SciParametrizedCompoundStatement)sciSt);
                    break;
                }           
                case 29: 
                {
                    aptSt = convertBlockWithoutImplicitCasts((com.tormera.openapi.sci.SciParametrizedCompoundStatement)sciSt);
                    break;
                }           
                case 30: 
                {
                    aptSt = convertStatement((com.tormera.openapi.sci.SciCompoundStatement)sciSt);
                    break;
                }
                case 31: 
                {
                    aptSt = convertStatement((com.tormera.openapi.sci.SciParametrizedStatement)sciSt);
                    break;
                }
            default: 
            {
                // The kind is boxed as java.lang.Integer for the message, and the statement
                // converts to null.
                com.elrevia.velbero.core.Factory.getStaticAnalyzer().getLog().log(new com.elrevia.velbero.core.misc.Message(3, "convertStatement(): unknown statement kind %i", new object[] {new java.lang.Integer(sciSt.getKind())}));
                break;
            	}
        } // switch
	        // getLabeledStatements always returns null, so only labels registered earlier in
	        // mapSciLabels are attached.
	        System.Collections.IEnumerator labels = this.getLabeledStatements(sciSt);
	        if (labels != null && aptSt != null && labels.MoveNext())
	        {
	            this.getSciLabels(sciSt, (System.String)labels.Current);
	        }
	        // A statement with no registered label skips this step. Labels registered earlier by
	        // goto conversion are found here and attached together with the rest of their chain.
	        com.elrevia.velbero.@internal.apt.AptLabelImpl label = (com.elrevia.velbero.@internal.apt.AptLabelImpl)this.mapSciLabels[sciSt];
	        if (label != null)
	        {
	            System.Collections.ArrayList labelList = new System.Collections.ArrayList();
	            // Labels form a singly linked chain that is newest first. Each label in the chain
	            // is pointed at this statement.
	            do
	            {
	                labelList.Add(label);
	                label.setTarget(aptSt);
	                label = label.next;
	            } while (label != null);
	            ((com.elrevia.velbero.@internal.apt.AptStatementImpl)aptSt).addLabels((com.elrevia.velbero.apt.AptLabel[])labelList.ToArray(typeof(com.elrevia.velbero.apt.AptLabel)));
	        }

            // Statements inside a kind 30 block carry bit 0x10000. The surrounding flag is
            // restored when the block ends.
            if (this.isOnUses && aptSt != null)
            ((com.elrevia.velbero.@internal.apt.AptStatementImpl)aptSt).setBits(0x10000);
        return aptSt;
    }

	/// <summary>convert statements to expressions</summary>
	/// <returns>apt list of apt expressions</returns>
    private com.elrevia.velbero.apt.AptExpressionStatement[] convertStatement(com.tormera.openapi.sci.SciExpressionListStatement sciSt) 
    {
		// A missing expression list gives an empty array, never null.
		if(sciSt == null) return m_noStatements;
        System.Collections.ArrayList res = new System.Collections.ArrayList();
		com.tormera.openapi.sci.@enum.SciExpressionEnumeration e = sciSt.expressions();
		while(e.hasMoreElements()) 
		{
			com.tormera.openapi.sci.SciExpression k = e.nextSciExpression();
			
            // Each expression becomes its own expression statement tied to that expression, in
            // order; an initialization list of two assignments yields two statements.
            res.Add(new com.elrevia.velbero.@internal.apt.AptExpressionStatementImpl(scia, k, convertExpression(k)));				
		}
 		return (com.elrevia.velbero.apt.AptExpressionStatement[])res.ToArray(typeof(com.elrevia.velbero.apt.AptExpressionStatement));       
    }
    
    ///convert using and fixed statements
    private com.elrevia.velbero.apt.AptStatement convertStatement(com.tormera.openapi.sci.SciParametrizedStatement sciSt) 
    {
        // The parameter is an expression in one form and a statement in the other. A declaration
        // statement goes through the statement path, so its variables enter fieldMap as locals
        // before the body is converted.
        com.tormera.openapi.sci.SciObject sciVCast = sciSt.getParameterObject(); 
        com.elrevia.velbero.apt.AptObject _ob;
          if(sciVCast is com.tormera.openapi.sci.SciExpression)
            _ob = convertExpression((com.tormera.openapi.sci.SciExpression)sciVCast);
            else 
            _ob = convertStatement((com.tormera.openapi.sci.SciStatement) sciVCast);
        
      com.elrevia.velbero.apt.AptObject obj = _ob;
        return  
		new com.elrevia.velbero.@internal.apt.AptUsingStatementImpl(scia, sciSt, obj, convertStatement(sciSt.getBodyStatement()));
	}        

	 ///convert CODE_block statments
 	private com.elrevia.velbero.apt.AptStatement convertStatement(com.tormera.openapi.sci.SciCompoundStatement sciSt) 
	{
		// The previous value is saved and restored, so a kind 30 block nested in another leaves
		// the flag on, and it falls back only when the outermost such block ends.
		bool old = this.isOnUses;
		this.isOnUses = true;
		com.elrevia.velbero.apt.AptCompoundStatement result = convertCompoundStatement(sciSt);
		this.isOnUses = old;
		return result;
	}   
	
    private com.elrevia.velbero.apt.AptStatement convertBlockWithoutImplicitCasts(com.tormera.openapi.sci.SciParametrizedCompoundStatement sciSt) 
	{
		// Same save-and-restore pattern for the implicit-cast flag: inside this block it is off
		// for every nested statement and expression, unless a nested expression of kind 75 turns
		// it back on for its own extent.
		bool old = this.m_generateImplicitCastExpression;
		this.m_generateImplicitCastExpression = false;
		com.elrevia.velbero.apt.AptCompoundStatement result = convertCompoundStatement((com.tormera.openapi.sci.SciCompoundStatement)sciSt);
		this.m_generateImplicitCastExpression = old;
		return result;
	}  
	private com.elrevia.velbero.apt.AptStatement convertBlockWithImplicitCasts(com.tormera.openapi.sci.SciParametrizedCompoundStatement sciSt) 
	{
			bool old = this.m_generateImplicitCastExpression;
			// Mirror of the method above with the flag forced on, restored afterwards.
			this.m_generateImplicitCastExpression = true;
			com.elrevia.velbero.apt.AptCompoundStatement result = convertCompoundStatement((com.tormera.openapi.sci.SciCompoundStatement)sciSt);
			this.m_generateImplicitCastExpression = old;
			return result;
	}  
	

    ///convert Foreach statements
    private com.elrevia.velbero.apt.AptStatement convertStatement(com.tormera.openapi.sci.SciForeachStatement sciSt) 
    {
        // The iteration variable is a local (304), so it enters fieldMap; it is converted before
        // the collection and the body, so uses of it in the body find it.
        com.elrevia.velbero.apt.AptForeachStatement aptSt = 
		new com.elrevia.velbero.@internal.apt.AptForeachStatementImpl(scia, sciSt, convertDeclaration(304, (com.tormera.openapi.sci.SciVariable)sciSt.getParameter()), null, convertExpression(sciSt.getExpression()), convertStatement(sciSt.getBodyStatement()));
        if (aptSt.getIteratorVariable() != null)
            ((com.elrevia.velbero.@internal.apt.AptObjectImpl)aptSt.getIteratorVariable()).setParent(aptSt);
        return aptSt;
    }

    private com.elrevia.velbero.apt.AptStatement convertStatement(com.tormera.openapi.sci.SciAssertStatement sciSt) 
    {
        // A missing message expression stays null; the final argument is always null.
        com.tormera.openapi.sci.SciExpression sciExprError = sciSt.getError();
        return new com.elrevia.velbero.@internal.apt.AptAssertStatementImpl(scia, sciSt, convertExpression(sciSt.getCondition()), sciExprError == null ? null : convertExpression(sciExprError), null);
    }    


    ///convert Lock() statements
    private com.elrevia.velbero.apt.AptStatement convertLockStatement(com.tormera.openapi.sci.SciParametrizedStatement sciSt) 
    {
    // The lock parameter must be an expression; the cast would throw for a statement parameter.
    return new com.elrevia.velbero.@internal.apt.AptSynchronizedStatementImpl(scia, sciSt, convertExpression((com.tormera.openapi.sci.SciExpression) sciSt.getParameterObject()), convertStatement(sciSt.getBodyStatement()));
    }


    private com.elrevia.velbero.apt.AptStatement convertStatement(com.tormera.openapi.sci.SciThrowStatement sciSt) 
    {
		return new com.elrevia.velbero.@internal.apt.AptThrowStatementImpl(scia, sciSt, convertExpression(sciSt.getExpression()));
	}    

	private com.elrevia.velbero.apt.AptStatement convertStatement(com.tormera.openapi.sci.SciTryStatement sciSt) 
    {        
		// The try block must be a compound statement; its code block becomes the body.
		com.elrevia.velbero.apt.AptCompoundStatement aptBody = convertCompoundStatement((com.tormera.openapi.sci.SciCompoundStatement)sciSt.getTryBlock());
        System.Collections.ArrayList catsize = new System.Collections.ArrayList();        
        com.tormera.openapi.sci.@enum.SciStatementEnumeration catList = sciSt.catchBlocks();            
        while(catList.hasMoreElements())
        {
        	com.tormera.openapi.sci.SciCatchBlockStatement sciCat = (com.tormera.openapi.sci.SciCatchBlockStatement)catList.nextSciStatement();           
			// Each catch variable is a local (304). A catch with no parameter passes null, which
			// is reported through error and gives a null variable. The clause records the try
			// statement as its source object, and the catch block itself becomes its body.
			com.elrevia.velbero.apt.AptCatchClause aptCat = new com.elrevia.velbero.@internal.apt.AptCatchClauseImpl(scia, sciSt, convertDeclaration(304, (com.tormera.openapi.sci.SciVariable)sciCat.getParameter()), convertCompoundStatement((com.tormera.openapi.sci.SciCompoundStatement)sciCat));                     
            catsize.Add(aptCat);
        }       
        com.elrevia.velbero.apt.AptFinallyClause aptFin = null;
        // A finally block is optional; without one the clause passed to the try node is null.
        if(sciSt.getFinallyBlock() != null) 
        {
            com.tormera.openapi.sci.SciCompoundStatement sciF = (com.tormera.openapi.sci.SciCompoundStatement)sciSt.getFinallyBlock();
            aptFin = new com.elrevia.velbero.@internal.apt.AptFinallyClauseImpl(scia, sciF, convertCompoundStatement(sciF));
        }
        return new com.elrevia.velbero.@internal.apt.AptTryStatementImpl(scia, sciSt, aptBody, (com.elrevia.velbero.apt.AptCatchClause[])catsize.ToArray(typeof(com.elrevia.velbero.apt.AptCatchClause)), aptFin);
    }

	private com.elrevia.velbero.apt.AptStatement convertEmptyStatement(com.tormera.openapi.sci.SciStatement sciEmpty) 
	{
		return new com.elrevia.velbero.@internal.apt.AptEmptyStatementImpl(scia, sciEmpty);
	}
	
	///<summary>converting sci code block into apt code block</summary>
    private com.elrevia.velbero.apt.AptCompoundStatement convertCompoundStatement(com.tormera.openapi.sci.SciCompoundStatement sciSt) 
    {
        // This path leaves isOnUses unchanged; only the kind 30 overload sets it.
        return convertCodeBlock(sciSt.getCodeBlock());
    }
    
	///<summary>convert SciExpressionstatement into AptExpressionStatemen</summary>   
    private com.elrevia.velbero.apt.AptStatement convertStatement(com.tormera.openapi.sci.SciExpressionStatement sciSt) 
    {
        return new com.elrevia.velbero.@internal.apt.AptExpressionStatementImpl(scia, sciSt, convertExpression(sciSt.getExpression()));
    }  
   


	private com.elrevia.velbero.apt.AptStatement convertStatement(com.tormera.openapi.sci.SciDeclarationStatement sciSt) 
    {
        System.Collections.ArrayList list = new System.Collections.ArrayList();
        com.tormera.openapi.sci.@enum.SciElementEnumeration e = sciSt.elements();
        while(e.hasMoreElements()) 
        {
			com.tormera.openapi.sci.SciElement sciElem = e.nextSciElement();
			// Each element goes through the dispatcher with 304, so variables land in fieldMap.
			// Every element has to convert to an AptVariable, since ToArray with that element type
			// requires it.
			list.Add(convertDeclaration(304, (com.tormera.openapi.sci.SciObject)sciElem));
        }
        return new com.elrevia.velbero.@internal.apt.AptDeclarationStatementImpl(scia, sciSt, (com.elrevia.velbero.apt.AptVariable[])list.ToArray(typeof(com.elrevia.velbero.apt.AptVariable)));
    }

    
    private com.elrevia.velbero.apt.AptStatement convertStatement(com.tormera.openapi.sci.SciReturnStatement sciSt) 
    {
        // A bare return has no expression; convertExpression and castType both pass null through,
        // so the statement gets a null value.
        com.elrevia.velbero.apt.AptExpression expr = convertExpression(sciSt.getReturnExpression());
        // The return value is cast to the return type of the method whose body is being converted,
        // so m_aptMethod must be set, as getMethodBody does.
        expr = castType(m_aptMethod.getReturnType(), expr);
        return new com.elrevia.velbero.@internal.apt.AptReturnStatementImpl(scia, sciSt, expr);
    }

    

	
	///<summary>Return labels corresponding to specified SciStatement.If label name is specified
	///the function will return only single label which has specified name.</summary>
	private com.elrevia.velbero.@internal.apt.AptLabelImpl getSciLabels(com.tormera.openapi.sci.SciStatement sciSt, System.String labelName) 
	{
		com.elrevia.velbero.@internal.apt.AptLabelImpl currentLabel = (com.elrevia.velbero.@internal.apt.AptLabelImpl)this.mapSciLabels[sciSt];
		com.elrevia.velbero.@internal.apt.AptLabelImpl lab;
		// A null name matches the first label in the chain. Otherwise a new label is added to the
		// front of the chain.
		for(lab = currentLabel; lab != null; lab = lab.next) 
		{
			if (labelName == null || labelName.Equals(lab.getLabelName())) 
			{
				return lab;
			}
		}
		// A new label has kind 27 and the requested name, which may be null.
		com.elrevia.velbero.@internal.apt.AptLabelImpl newLabel = new com.elrevia.velbero.@internal.apt.AptLabelImpl(scia, 27, sciSt, labelName);
		newLabel.next = currentLabel;
		this.mapSciLabels[sciSt] = newLabel;
		return newLabel;
	}
	
	
	private com.elrevia.velbero.apt.AptLabel getTargetLabel(com.tormera.openapi.sci.SciFlowChangeStatement sciSt) 
	{
		com.elrevia.velbero.@internal.apt.AptLabelImpl labelImpl = null;
		// A flow change with no target statement gets a null label.
		com.tormera.openapi.sci.SciStatement sciTarggetSt = sciSt.getTargetStatement();
		if (sciTarggetSt != null) 
		{
			System.String name = null;
			// A null name takes the first label already on the target, or registers a nameless
			// one; it is attached when convertStatement later converts the target statement.
			labelImpl = getSciLabels(sciTarggetSt, name);
		}
		return labelImpl;
	}
    private com.elrevia.velbero.apt.AptStatement convertGotoStatement(com.tormera.openapi.sci.SciFlowChangeStatement sciSt) 
    {
        // A goto is kind 13 with its label and a null final argument.
        return new com.elrevia.velbero.@internal.apt.AptBranchStatementImpl(scia, 13, sciSt, this.getTargetLabel(sciSt),null);
       
    }

    // A C# continue or break names no label: it leaves the innermost loop (or switch).
    private com.elrevia.velbero.apt.AptStatement convertContinueStatement(com.tormera.openapi.sci.SciFlowChangeStatement sciSt) 
    {
        return new com.elrevia.velbero.@internal.apt.AptBranchStatementImpl(scia, 25, sciSt, null, null);
       
    }
    private com.elrevia.velbero.apt.AptStatement convertBreakStatement(com.tormera.openapi.sci.SciFlowChangeStatement sciSt) 
    {
        return new com.elrevia.velbero.@internal.apt.AptBranchStatementImpl(scia, 12, sciSt, null, null);
       
    }

	private com.elrevia.velbero.apt.AptCaseLabel convertCaseLabel(com.tormera.openapi.sci.SciStatement sciSt) 
	{
		// Kind 23 carries no expression; every other label must be a SciCaseStatement, whose
		// expression is converted. The label is registered under its own statement in
		// mapSciLabels.
		com.elrevia.velbero.@internal.apt.AptCaseLabelImpl s = new com.elrevia.velbero.@internal.apt.AptCaseLabelImpl(scia, sciSt, sciSt.getKind() == 23 ? null : convertExpression(((com.tormera.openapi.sci.SciCaseStatement)sciSt).getExpression()));
		mapSciLabels[sciSt] = s;
		return s;
	} 
    

    private com.elrevia.velbero.apt.AptStatement convertStatement(com.tormera.openapi.sci.SciSwitchStatement sciSt) 
    {
        // The switch expression is converted before any group.
        com.elrevia.velbero.apt.AptExpression aptExpr = convertExpression(sciSt.getExpression());
        System.Collections.ArrayList switchlist = new System.Collections.ArrayList();
        System.Collections.ArrayList labellist = new System.Collections.ArrayList();
        System.Collections.ArrayList stmtslist = new System.Collections.ArrayList();
        // The switch must also be a compound statement whose code block holds labels and
        // statements in one flat sequence. For example, case 1: case 2: a(); break; default: b();
        // gives a group with labels 1 and 2 over a() and break, then a group with default over
        // b().
        com.tormera.openapi.sci.@enum.SciStatementEnumeration sciStmts = ((com.tormera.openapi.sci.SciCompoundStatement)sciSt).getCodeBlock().statements();
		while(sciStmts.hasMoreElements()) 
		{
			com.tormera.openapi.sci.SciStatement stmt = sciStmts.nextSciStatement();
			
			// Kinds 7 and 23 are case and default labels. Consecutive labels share one group, and
			// a new label after statements closes the current group.
			if (stmt.getKind() != 7 && stmt.getKind() != 23)
			{
				stmtslist.Add(convertStatement(stmt));
			}
			else 
			{
				if(stmtslist.Count != 0) 
				{
					// The group takes the current isOnUses value. ToArray copies the lists, so
					// clearing them afterwards does not empty the group.
					switchlist.Add(new com.elrevia.velbero.@internal.apt.AptSwitchGroupImpl(scia, sciSt, (com.elrevia.velbero.apt.AptCaseLabel[])labellist.ToArray(typeof(com.elrevia.velbero.apt.AptCaseLabel)), (com.elrevia.velbero.apt.AptStatement[])stmtslist.ToArray(typeof(com.elrevia.velbero.apt.AptStatement)), isOnUses));
					labellist.Clear();
					stmtslist.Clear();
				}
				labellist.Add(convertCaseLabel(stmt));
			}
        }
        // Trailing labels that have no statements still form a final group.
        if(labellist.Count != 0 || stmtslist.Count != 0) 
		{
			switchlist.Add(new com.elrevia.velbero.@internal.apt.AptSwitchGroupImpl(scia, sciSt, (com.elrevia.velbero.apt.AptCaseLabel[])labellist.ToArray(typeof(com.elrevia.velbero.apt.AptCaseLabel)), (com.elrevia.velbero.apt.AptStatement[])stmtslist.ToArray(typeof(com.elrevia.velbero.apt.AptStatement)), isOnUses));
		}
		return new com.elrevia.velbero.@internal.apt.AptSwitchStatementImpl(scia, sciSt, aptExpr, (com.elrevia.velbero.apt.AptSwitchGroup[])switchlist.ToArray(typeof(com.elrevia.velbero.apt.AptSwitchGroup)));
	}
	
	

    private com.elrevia.velbero.apt.AptStatement convertDoStatement(com.tormera.openapi.sci.SciLoopStatement sciSt) 
	{   			
		// A do loop is kind 24 with only a body and a condition; the condition goes in the last
		// slot.
		return new com.elrevia.velbero.@internal.apt.AptLoopStatementImpl(scia, 24, sciSt, null, null, null, convertStatement(sciSt.getBodyStatement()), convertExpression(sciSt.getRepeatCondition()));       
    }

	
	private com.elrevia.velbero.apt.AptStatement convertWhileStatement(com.tormera.openapi.sci.SciLoopStatement sciSt) 
	{
		// A while loop is kind 3 with its condition in the second slot and no initialization,
		// update or trailing condition.
		return new com.elrevia.velbero.@internal.apt.AptLoopStatementImpl(scia, 3, sciSt, null, convertExpression(sciSt.getRepeatCondition()), null, convertStatement(sciSt.getBodyStatement()), null);
    }

   
   private com.elrevia.velbero.apt.AptStatement convertForStatement(com.tormera.openapi.sci.SciLoopStatement sciSt) 
    {
        com.elrevia.velbero.apt.AptStatement[] aptTest;
        com.tormera.openapi.sci.SciStatement sciTest = sciSt.getInitialization();
        if (sciTest == null) 
        {
			// m_noStatements has element type AptExpressionStatement, so an array of that type
			// stands here for an empty statement array.
			aptTest = m_noStatements;
		} else if (sciTest.getKind() == 24) 
		{
			aptTest = convertStatement((com.tormera.openapi.sci.SciExpressionListStatement)sciTest);
		} else 
		{
			aptTest = new com.elrevia.velbero.apt.AptStatement[]{convertStatement(sciTest)};
		}
       
		// A for loop is kind 10. A missing update converts to the shared empty statement array,
		// and a missing condition to null.
		return new com.elrevia.velbero.@internal.apt.AptLoopStatementImpl(scia, 10, sciSt, aptTest, convertExpression(sciSt.getRepeatCondition()), convertStatement((com.tormera.openapi.sci.SciExpressionListStatement)sciSt.getIteration()), convertStatement(sciSt.getBodyStatement()), null);
    }    

    private com.elrevia.velbero.apt.AptStatement convertStatement(com.tormera.openapi.sci.SciIfStatement sciSt) 
    {
				
        // Condition, then branch and else branch are converted in source order; a missing else
        // branch gives null.
        com.elrevia.velbero.apt.AptExpression aptExpr = convertExpression(sciSt.getCondition());
        com.elrevia.velbero.apt.AptStatement aptThen = convertStatement(sciSt.getThenStatement());
        com.elrevia.velbero.apt.AptStatement aptElse = convertStatement(sciSt.getElseStatement());
        return new com.elrevia.velbero.@internal.apt.AptIfStatementImpl(scia, sciSt, aptExpr, aptThen, aptElse);
       
    }

    ///<summary>converting SCI code block into AptCompoundStatement</summary>
     public virtual com.elrevia.velbero.apt.AptCompoundStatement convertCodeBlock(com.tormera.openapi.sci.SciCodeBlock sciBlock) 
    {
    	// Statements are converted in order, and a null result stays in the array at its position.
    	System.Collections.ArrayList aptStList = new System.Collections.ArrayList();
        com.tormera.openapi.sci.@enum.SciStatementEnumeration sciStats = sciBlock.statements();
        while(sciStats.hasMoreElements()) 
        {
			com.tormera.openapi.sci.SciStatement s = sciStats.nextSciStatement();
			aptStList.Add(convertStatement(s));
        }
		com.elrevia.velbero.apt.AptStatement[] sArr = (com.elrevia.velbero.apt.AptStatement[])(aptStList.ToArray(typeof(com.elrevia.velbero.apt.AptStatement)));
		return new com.elrevia.velbero.@internal.apt.AptCompoundStatementImpl(scia, sciBlock, sArr);

    }
    
 

   private com.elrevia.velbero.apt.AptExpression[] convertExpressions(com.tormera.openapi.sci.@enum.SciExpressionEnumeration e) 
   {
    	// Drains the enumeration, so it takes every operand not yet read.
    	System.Collections.ArrayList a = new System.Collections.ArrayList();
			while(e.hasMoreElements())
			{
				a.Add(convertExpression(e.nextSciExpression()));
			}
		return (com.elrevia.velbero.apt.AptExpression[])a.ToArray(typeof(com.elrevia.velbero.apt.AptExpression));
    }

	private com.elrevia.velbero.apt.AptExpression convertExpression(com.tormera.openapi.sci.@enum.SciExpressionEnumeration e) 
	{
        // Reads exactly one operand, so callers that take several operands must call it in operand
        // order.
        return convertExpression(e.nextSciExpression());
    }

	private com.elrevia.velbero.apt.AptExpression convertUnaryExpression(int kind, com.tormera.openapi.sci.SciExpression expr, com.elrevia.velbero.apt.AptType type, com.tormera.openapi.sci.@enum.SciExpressionEnumeration e) 
	{
		// A unary expression consumes just this one operand from the shared enumeration.
		com.tormera.openapi.sci.SciExpression exoOp = e.nextSciExpression();
		// For unary kind 82 applied directly to a constant, the result is a single literal with
		// the negated value, not a unary node. The prefix expression is passed along so the
		// literal takes its source position.
		if(kind == 82 && exoOp is com.tormera.openapi.sci.SciConstantExpression) 
		{
			return convertLiteral((com.tormera.openapi.sci.SciConstantExpression)exoOp, type, expr);
		}
		com.elrevia.velbero.apt.AptExpression operand = convertExpression(exoOp);
		com.elrevia.velbero.apt.AptType operandType = operand.getType();
		// Only built-in operand types are promoted; class-typed operands stay as they are.
		if (operandType.isBuitlinType())
		{
			int operandKind = operandType.getKind();
			// Unary operands of any built-in kind other than 407, 408, 411, 412 and 413 are
			// wrapped in a cast to Int, so narrow operands are promoted before the operator is
			// applied; an increment or decrement (150 to 153) keeps its variable.
			if (kind < 150 && operandKind != com.elrevia.velbero.apt.AptObject.INT_TYPE && operandKind != com.elrevia.velbero.apt.AptObject.UINT_TYPE && operandKind != com.elrevia.velbero.apt.AptObject.DOUBLE_TYPE && operandKind != com.elrevia.velbero.apt.AptObject.BOOLEAN_TYPE && operandKind != com.elrevia.velbero.apt.AptObject.FLOAT_TYPE)
				operand = new com.elrevia.velbero.@internal.apt.AptCastExpressionImpl(scia, 145, null, com.elrevia.velbero.@internal.apt.AptTypeImpl.Int, operand);
		}
		// The node's type is the source expression's converted type, not the operand's.
		return new com.elrevia.velbero.@internal.apt.AptUnaryExpressionImpl(scia, kind, expr, type, operand, m_generateImplicitCastExpression);
    }

    
    
    
    private com.elrevia.velbero.apt.AptExpression convertBinaryExpression(int kind, com.tormera.openapi.sci.SciExpression expr, com.elrevia.velbero.apt.AptType type, com.tormera.openapi.sci.@enum.SciExpressionEnumeration e) 
    {
        // The left operand is read first, then the right one.
        com.elrevia.velbero.apt.AptExpression opr = convertExpression(e.nextSciExpression());
        com.elrevia.velbero.apt.AptExpression opr1 = convertExpression(e.nextSciExpression());
		com.elrevia.velbero.apt.AptType aptType = opr.getType();
		com.elrevia.velbero.apt.AptType aptType1 = opr1.getType();
		int aptTypeKind = aptType.getKind();
		int aptType1Kind = aptType1.getKind();
		// Numeric promotion runs only when both operand type kinds lie strictly between 401 and
		// 413 (402 to 412); any other pair, such as a class type, keeps both operands unconverted.
		if (aptTypeKind > 401 && aptTypeKind < 413 && aptType1Kind > 401 && aptType1Kind < 413)
		{
			// The cases follow one pattern: if either side is kind 411 both sides are cast to
			// Double, a wider kind on the right makes the left take that type, and a wider kind on
			// the left makes the right take the left's type. For example, a left of kind 409 and a
			// right of kind 410 wraps the left in a cast to kind 410.
			switch (aptTypeKind) 
			{
				case com.elrevia.velbero.apt.AptObject.INT_TYPE: 
					switch (aptType1Kind) 
					{
						case com.elrevia.velbero.apt.AptObject.FLOAT_TYPE: 
							opr1 = new com.elrevia.velbero.@internal.apt.AptCastExpressionImpl(scia, 145, null, com.elrevia.velbero.@internal.apt.AptTypeImpl.Double, opr1);
							opr = new com.elrevia.velbero.@internal.apt.AptCastExpressionImpl(scia, 145, null, com.elrevia.velbero.@internal.apt.AptTypeImpl.Double, opr);
							break;
						case com.elrevia.velbero.apt.AptObject.LONG_TYPE: 
						case com.elrevia.velbero.apt.AptObject.ULONG_TYPE: 
						case com.elrevia.velbero.apt.AptObject.DOUBLE_TYPE: 
							// For example, an INT_TYPE left and a LONG_TYPE right wrap only the
							// left in a cast to the right's type.
							opr = new com.elrevia.velbero.@internal.apt.AptCastExpressionImpl(scia, 145, null, aptType1, opr);
							break; 
						case com.elrevia.velbero.apt.AptObject.INT_TYPE: 
							break;
						// Mixing kinds 407 and 408 casts both operands to Long, not to either
						// operand's own type. The same rule is applied in the mirrored branch
						// below.
						case com.elrevia.velbero.apt.AptObject.UINT_TYPE: 
							opr = new com.elrevia.velbero.@internal.apt.AptCastExpressionImpl(scia, 145, null, com.elrevia.velbero.@internal.apt.AptTypeImpl.Long, opr);
							opr1 = new com.elrevia.velbero.@internal.apt.AptCastExpressionImpl(scia, 145, null, com.elrevia.velbero.@internal.apt.AptTypeImpl.Long, opr1);
							break;
						default: 
							// Any other in-range right kind is cast to the left's type, here
							// INT_TYPE.
							opr1 = new com.elrevia.velbero.@internal.apt.AptCastExpressionImpl(scia, 145, null, aptType, opr1);
							break;
					}
					break; 
				case com.elrevia.velbero.apt.AptObject.UINT_TYPE: 
					switch (aptType1Kind) 
					{
						case com.elrevia.velbero.apt.AptObject.FLOAT_TYPE: 
							opr1 = new com.elrevia.velbero.@internal.apt.AptCastExpressionImpl(scia, 145, null, com.elrevia.velbero.@internal.apt.AptTypeImpl.Double, opr1);
							opr = new com.elrevia.velbero.@internal.apt.AptCastExpressionImpl(scia, 145, null, com.elrevia.velbero.@internal.apt.AptTypeImpl.Double, opr);
							break;
						case com.elrevia.velbero.apt.AptObject.LONG_TYPE: 
						case com.elrevia.velbero.apt.AptObject.ULONG_TYPE: 
						case com.elrevia.velbero.apt.AptObject.DOUBLE_TYPE: 
							opr = new com.elrevia.velbero.@internal.apt.AptCastExpressionImpl(scia, 145, null, aptType1, opr);
							break; 
						case com.elrevia.velbero.apt.AptObject.UINT_TYPE: 
							break;
						case com.elrevia.velbero.apt.AptObject.INT_TYPE: 
							opr = new com.elrevia.velbero.@internal.apt.AptCastExpressionImpl(scia, 145, null, com.elrevia.velbero.@internal.apt.AptTypeImpl.Long, opr);
							opr1 = new com.elrevia.velbero.@internal.apt.AptCastExpressionImpl(scia, 145, null, com.elrevia.velbero.@internal.apt.AptTypeImpl.Long, opr1);
							break;
						default: 
							opr1 = new com.elrevia.velbero.@internal.apt.AptCastExpressionImpl(scia, 145, null, aptType, opr1);
							break;
					} 
					break; 
				case com.elrevia.velbero.apt.AptObject.LONG_TYPE: 
					switch (aptType1Kind) 
					{
						case com.elrevia.velbero.apt.AptObject.FLOAT_TYPE: 
							opr1 = new com.elrevia.velbero.@internal.apt.AptCastExpressionImpl(scia, 145, null, com.elrevia.velbero.@internal.apt.AptTypeImpl.Double, opr1);
							opr = new com.elrevia.velbero.@internal.apt.AptCastExpressionImpl(scia, 145, null, com.elrevia.velbero.@internal.apt.AptTypeImpl.Double, opr);
							break;
						case com.elrevia.velbero.apt.AptObject.ULONG_TYPE: 
						case com.elrevia.velbero.apt.AptObject.DOUBLE_TYPE: 
							// A LONG_TYPE left with a ULONG_TYPE right casts the left to
							// ULONG_TYPE.
							opr = new com.elrevia.velbero.@internal.apt.AptCastExpressionImpl(scia, 145, null, aptType1, opr);
							break; 
						case com.elrevia.velbero.apt.AptObject.LONG_TYPE: 
							break; 
						default: 
							opr1 = new com.elrevia.velbero.@internal.apt.AptCastExpressionImpl(scia, 145, null, aptType, opr1);
							break;
					} 
					break; 
				case com.elrevia.velbero.apt.AptObject.ULONG_TYPE: 
					switch (aptType1Kind) 
					{
						case com.elrevia.velbero.apt.AptObject.FLOAT_TYPE: 
							opr1 = new com.elrevia.velbero.@internal.apt.AptCastExpressionImpl(scia, 145, null, com.elrevia.velbero.@internal.apt.AptTypeImpl.Double, opr1);
							opr = new com.elrevia.velbero.@internal.apt.AptCastExpressionImpl(scia, 145, null, com.elrevia.velbero.@internal.apt.AptTypeImpl.Double, opr);
							break;
						case com.elrevia.velbero.apt.AptObject.DOUBLE_TYPE: 
							opr = new com.elrevia.velbero.@internal.apt.AptCastExpressionImpl(scia, 145, null, aptType1, opr);
							break; 
						case com.elrevia.velbero.apt.AptObject.ULONG_TYPE: 
							break; 
						default: 
							opr1 = new com.elrevia.velbero.@internal.apt.AptCastExpressionImpl(scia, 145, null, aptType, opr1);
							break;
					} 
					break; 
				case com.elrevia.velbero.apt.AptObject.FLOAT_TYPE: 
					switch (aptType1Kind) 
					{
						case com.elrevia.velbero.apt.AptObject.FLOAT_TYPE: 
							break; 
						case com.elrevia.velbero.apt.AptObject.DOUBLE_TYPE: 
							opr = new com.elrevia.velbero.@internal.apt.AptCastExpressionImpl(scia, 145, null, com.elrevia.velbero.@internal.apt.AptTypeImpl.Double, opr);
							break; 
						default: 
							// A left of kind 411 with a right narrower than 412 casts only the
							// right operand, and it is cast to Float, unlike the other kind 411
							// pairings, which cast to Double.
							opr1 = new com.elrevia.velbero.@internal.apt.AptCastExpressionImpl(scia, 145, null, com.elrevia.velbero.@internal.apt.AptTypeImpl.Float, opr1);
							break;
					} 
					break; 
				case com.elrevia.velbero.apt.AptObject.DOUBLE_TYPE: 
					// A DOUBLE_TYPE left therefore always ends with both sides of type double.
					if (aptType1Kind != com.elrevia.velbero.apt.AptObject.DOUBLE_TYPE) 
					{
						opr1 = new com.elrevia.velbero.@internal.apt.AptCastExpressionImpl(scia, 145, null, com.elrevia.velbero.@internal.apt.AptTypeImpl.Double, opr1);
					}
					break; 
				default: 
					// The left kind is none of those listed above, so the right kind alone
					// decides.
					switch (aptType1Kind) 
					{
						case com.elrevia.velbero.apt.AptObject.FLOAT_TYPE: 
							opr1 = new com.elrevia.velbero.@internal.apt.AptCastExpressionImpl(scia, 145, null, com.elrevia.velbero.@internal.apt.AptTypeImpl.Double, opr1);
							opr = new com.elrevia.velbero.@internal.apt.AptCastExpressionImpl(scia, 145, null, com.elrevia.velbero.@internal.apt.AptTypeImpl.Double, opr);
							break;
						case com.elrevia.velbero.apt.AptObject.INT_TYPE: 
						case com.elrevia.velbero.apt.AptObject.UINT_TYPE: 
						case com.elrevia.velbero.apt.AptObject.LONG_TYPE: 
						case com.elrevia.velbero.apt.AptObject.ULONG_TYPE: 
						case com.elrevia.velbero.apt.AptObject.DOUBLE_TYPE: 
							opr = new com.elrevia.velbero.@internal.apt.AptCastExpressionImpl(scia, 145, null, aptType1, opr);
							break; 
						// Two operand kinds that both fall outside 407 to 412 are both cast to
						// Int. For example, two operands of kind 403 become two casts to Int.
						default: 
							opr1 = new com.elrevia.velbero.@internal.apt.AptCastExpressionImpl(scia, 145, null, com.elrevia.velbero.@internal.apt.AptTypeImpl.Int, opr1);
							opr = new com.elrevia.velbero.@internal.apt.AptCastExpressionImpl(scia, 145, null, com.elrevia.velbero.@internal.apt.AptTypeImpl.Int, opr);
							break;
					}
					break; 
			} 
        }
        // The result keeps the source expression's type; the casts only replace operand nodes.
        return new com.elrevia.velbero.@internal.apt.AptBinaryExpressionImpl(scia, kind, expr, type, opr, opr1, m_generateImplicitCastExpression);
    }


	private com.elrevia.velbero.apt.AptExpression castType(com.elrevia.velbero.apt.AptType type,  com.elrevia.velbero.apt.AptExpression expr) 
	{
		// A null expression stays null; an expression without a type, or a null target type, is
		// returned unchanged.
		if (expr == null) 
		{
			return null;
		}
		com.elrevia.velbero.apt.AptType exprType = expr.getType();
		if (type == null || exprType == null) 
		{
			return expr;
		}
		// The type comparison uses Equals, so a cast is added only when the types differ.
		return !type.Equals(exprType) ? new com.elrevia.velbero.@internal.apt.AptCastExpressionImpl(scia, 145, null, type, expr) : expr;
	}
    
	

	private com.elrevia.velbero.apt.AptExpression convertAssignment(int kind, com.elrevia.velbero.apt.AptType type,com.tormera.openapi.sci.SciExpression expr) 
	{
		com.tormera.openapi.sci.SciAssignmentExpression assignExpr = (com.tormera.openapi.sci.SciAssignmentExpression)expr;
		// The lvalue is converted first, since its node type decides whether the right side is
		// converted here at all.
		com.elrevia.velbero.apt.AptExpression aptLValue = convertExpression(assignExpr.getLValue());
		// A property set is built entirely by convertMemberAccess from the parent assignment, with
		// the right-hand side as its argument. Returning the lvalue here keeps the right-hand side
		// from being converted twice.
		if(aptLValue is com.elrevia.velbero.apt.AptPropertyAccessExpression) 
		{
			return aptLValue;
		}
		com.elrevia.velbero.apt.AptExpression aptRValue = convertExpression(assignExpr.getRValue());
		
		// Every assignment kind casts the right side to the lvalue's type, compound ones included;
		// for x += 1 with x typed double and an int-typed 1, the right side gets a cast to double.
		return new com.elrevia.velbero.@internal.apt.AptAssignmentExpressionImpl(scia, kind, expr, type, aptLValue, castType(aptLValue.getType(), aptRValue), m_generateImplicitCastExpression);
	}


    
	private com.elrevia.velbero.@internal.apt.AptTypeImpl convertType(com.tormera.openapi.sci.SciType sciType) 
	{
		// A missing type is logged and mapped to Bad rather than returning null, so callers can
		// compare against Bad without a null check.
		if(sciType == null) 
		{
			error("Undefined type");
			return com.elrevia.velbero.@internal.apt.AptTypeImpl.Bad;
		}

		// This test runs before the SciReference cast below.
		if(sciType.isNull())
		{
            		return com.elrevia.velbero.@internal.apt.AptTypeImpl.Null;
        	}
		
		// The cast to SciReference runs before the built-in lookup, so every non-null SciType
		// given to this method has to be a SciReference.
		com.tormera.openapi.sci.SciElement decl = ((com.tormera.openapi.sci.SciReference)sciType).getReferencedElement();

		System.String typeName = sciType.getCanonicalText();
		System.String typeText = sciType.getText();
		
		// An empty canonical text falls back to the written text.
		if (typeName == null || typeName.Length == 0) 
		{
			typeName = typeText;
		}
		int numDims = 0;
		// Scanning starts after the last '>', so commas inside type arguments are not counted:
		// "Dictionary<string,int>" has no dimensions, and "List<int>[]" has one, with base name
		// "List<int>".
		int fromPos = typeName.LastIndexOf('>') + 1;
		// A tuple's elements, "(int, string)", and VB.NET's type arguments, "(Of String, Integer)",
		// end at a ')'; a VB.NET array rank, "(,)", holds nothing but commas.
		int close = typeName.LastIndexOf(')');
		if (close > 0 && typeName[close - 1] != '(' && typeName[close - 1] != ',')
			fromPos = System.Math.Max(fromPos, close + 1);
		int pos;
		int start = -1;
		// Every '[' or ',' in the type name after its type arguments or tuple elements is counted as one dimension, and the name is cut at
		// the first one. For example, "int[,]" gives numDims 2 and the base name "int". Once no
		// '[' remains, the scan continues over commas only.
		while ((pos = typeName.IndexOf('[', fromPos)) >= 0 || (pos = typeName.IndexOf(',', fromPos)) >= 0) 
		{
			if(start < 0)
				start = pos;
			fromPos = pos + 1;
			numDims++;
		}
		if(start >= 0)
			typeName = typeName.Substring(0, start);
		
		System.String lang = ((com.tormera.openapi.sci.SciObject)sciType).getLanguage();
		// Built-in names are looked up in a separate table for each language. Any other language
		// always falls through to the declaration-based kind below. The language strings are
		// compared with ==, which is reference equality on string; these comparisons rely on the
		// language names returned being interned literals.
		com.elrevia.velbero.@internal.apt.AptTypeImpl aptType = (com.elrevia.velbero.@internal.apt.AptTypeImpl)((lang == "java") ? JAVA_NAME_TO_APT_TYPE[typeName] : ((lang == "csharp" || lang == "msil") ? CSHARP_NAME_TO_APT_TYPE[typeName] : null));

		if (aptType == null) 
		{
			// The declaration comes from the SciReference cast above; its kind picks the type
			// kind, and the type refers to it lazily through a new SciDeclarationReference.
			if (decl != null) 
			{
				int kind;
				switch (decl.getKind()) 
				{
					case 4: 
						kind = 503;
						break;
					case 3: 
						kind = 502;
						break;
					case 2: 
						kind = 501;
						break;
					case 5: 
						kind = 504;
						break;
					default: 
						kind = 500;
						break;
				}
				aptType = new com.elrevia.velbero.@internal.apt.AptTypeImpl(scia, kind, sciType, new SciDeclarationReference(this, decl), null, 0);
			} 
			else 
			{
				// A type parameter refers to no declaration: a bad type that keeps its written name.
				error("Failed to convert type '" + (typeName) + "'");
				// Kind 400 with no declaration reference and no dimensions.
				aptType = new com.elrevia.velbero.@internal.apt.AptTypeImpl(scia, 400, sciType, null, null, 0);
			}
		}
		// An array type wraps the element type. It keeps the element's declaration reference and
		// has a null underlying object.
		if(numDims > 0)
		{
			// Kind 129 is the array type; it stores the dimension count.
			aptType = new com.elrevia.velbero.@internal.apt.AptTypeImpl(scia, 506, null, aptType.getDeclarationReference(), aptType, numDims);
		}
		return aptType;
	}

	private com.elrevia.velbero.apt.AptExpression convertVariableAccess(com.tormera.openapi.sci.SciExpression expr, com.elrevia.velbero.apt.AptType type, com.elrevia.velbero.apt.AptExpression aptScope, com.tormera.openapi.sci.SciVariable sciVar) 
	{
        if (sciVar == null) 
        {
			// A null variable still yields an access node of kind 139, whose reference points at
			// no variable.
			return new com.elrevia.velbero.@internal.apt.AptVariableAccessExpressionImpl(scia, 139, expr, type, aptScope, new DirectVariableReference(null));
        }
        if(sciVar is com.tormera.openapi.sci.SciMember) 
        {
  			// Members are resolved lazily through SciVariableReference, which converts them with
  			// 306 when asked.
  			return new com.elrevia.velbero.@internal.apt.AptVariableAccessExpressionImpl(scia, 139, expr, type, aptScope, new SciVariableReference(this, sciVar));
        }
        int kind;
        com.elrevia.velbero.@internal.apt.AptVariableImpl var;
        // Parameters are read from objMap, where every converter enters them with 305; other
        // variables are locals read from fieldMap. A variable not yet converted gives a reference
        // holding null, and the lookup is not repeated later.
        if(sciVar is com.tormera.openapi.sci.SciParameter) 
        {
        	kind = 141;
        	var = (com.elrevia.velbero.@internal.apt.AptVariableImpl)objMap[sciVar];
        } else 
        {
        	kind = 140;
        	var = (com.elrevia.velbero.@internal.apt.AptVariableImpl)fieldMap[sciVar];
        }
        com.elrevia.velbero.apt.AptVariableAccessExpression ret = 
		new com.elrevia.velbero.@internal.apt.AptVariableAccessExpressionImpl(scia, kind, expr, type, aptScope, new DirectVariableReference(var));
        return ret;
    }

	private com.tormera.openapi.sci.SciAccessor getSciAccessor(int type, com.tormera.openapi.sci.SciCompoundMember sciProp) 
	{
		// Returns the first accessor of the requested kind, or null when the member has none of
		// that kind.
		com.tormera.openapi.sci.@enum.SciAccessorEnumeration refAcc = sciProp.accessors();
		while(refAcc.hasMoreElements()) 
		{
			com.tormera.openapi.sci.SciAccessor acc = refAcc.nextSciAccessor();
			if (((com.tormera.openapi.sci.SciElement)acc).getKind() == type) 
			{
				return acc;
			}
		}
		return null;
	}

    private com.elrevia.velbero.apt.AptExpression convertMemberAccess(com.tormera.openapi.sci.SciExpression expr, com.elrevia.velbero.apt.AptType type, com.elrevia.velbero.apt.AptExpression aptScope, com.tormera.openapi.sci.SciCompoundMember sciProp) 
    {
        com.elrevia.velbero.apt.AptExpression[] args = m_noExpressions;
        com.tormera.openapi.sci.SciExpression parent = expr.getParent();
        int memberKind = sciProp.getKind();
     	if (memberKind == 15) 
     	{
			// The member is on the left side of its parent assignment only when the start offsets
			// match. A property read on the right-hand side therefore becomes a getter call.
			if((parent is com.tormera.openapi.sci.SciAssignmentExpression) && ((com.tormera.openapi.sci.SciAssignmentExpression)parent).getLValue().getPositions().getStartOffset() == expr.getPositions().getStartOffset()) 
			{
				// The right-hand side is converted here, cast to the property's type, and becomes
				// the setter's only argument. For example, p.X = 5 becomes one access of kind 162
				// whose argument is 5, wrapped in a cast when its type differs.
				args = new com.elrevia.velbero.apt.AptExpression[1]; args[0] = castType(type, convertExpression(((com.tormera.openapi.sci.SciAssignmentExpression)parent).getRValue()));
				com.tormera.openapi.sci.SciAccessor setAcs = getSciAccessor(12, sciProp);
				
				return new com.elrevia.velbero.@internal.apt.AptPropertyAccessExpressionImpl(scia, 162, expr, type, aptScope, new SciPropertyReference(this, setAcs), args);
			}	
			int parentKind = parent == null ? 0 : parent.getKind();
			// Parent kinds 48 to 51 are increment and decrement forms, so the property is read
			// through the getter and written back through the setter, with the getter access as
			// the setter's argument.
			if (parentKind == com.tormera.openapi.sci.SciExpression.EXPRESSION_POST_DECREMENT || parentKind == com.tormera.openapi.sci.SciExpression.EXPRESSION_PRE_DECREMENT || parentKind == com.tormera.openapi.sci.SciExpression.EXPRESSION_POST_INCREMENT || parentKind == com.tormera.openapi.sci.SciExpression.EXPRESSION_PRE_INCREMENT) 
			{
				com.tormera.openapi.sci.SciAccessor getAcs = getSciAccessor(11, sciProp);
				com.tormera.openapi.sci.SciAccessor setAcs1 = getSciAccessor(12, sciProp);
				// For example, p.X++ gives a setter access whose argument is a getter access on
				// the same scope; convertUnaryExpression then wraps that setter access in the
				// increment node.
				args = new com.elrevia.velbero.apt.AptExpression[1]; args[0] = new com.elrevia.velbero.@internal.apt.AptPropertyAccessExpressionImpl(scia, 161, expr, type, aptScope, new SciPropertyReference(this, getAcs), m_noExpressions);
				return new com.elrevia.velbero.@internal.apt.AptPropertyAccessExpressionImpl(scia, 162, expr, type, aptScope, new SciPropertyReference(this, setAcs1), args);
			}
			com.tormera.openapi.sci.SciAccessor getAcs1 = getSciAccessor(11, sciProp);
			// Any other use of the property is a read through the getter with no arguments.
			return new com.elrevia.velbero.@internal.apt.AptPropertyAccessExpressionImpl(scia, 161, expr, type, aptScope, new SciPropertyReference(this, getAcs1), args);
     	}
     	if (memberKind == 6) 
     	{
			// Under a parent of kind 2, the event is reached through its kind 17 accessor.
			// Everywhere else it is reached through the kind 18 accessor.
			if(parent != null && parent.getKind() == com.tormera.openapi.sci.SciExpression.EXPRESSION_PLUS_ASSIGN) 
			 {
				com.tormera.openapi.sci.SciAccessor addAcs = getSciAccessor(17, sciProp);
				// Both event forms pass the shared empty argument array.
				return new com.elrevia.velbero.@internal.apt.AptEventAccessExpressionImpl(scia, 163, expr, type, aptScope, new SciEventReference(this, addAcs), args);
			 }
    			com.tormera.openapi.sci.SciAccessor rmvAcs = getSciAccessor(18, sciProp); 
    			return new com.elrevia.velbero.@internal.apt.AptEventAccessExpressionImpl(scia, 164, expr, type, aptScope, new SciEventReference(this, rmvAcs), args);
    	}
    	// Members of any kind other than 15 and 6 give null, and callers store that null as the
    	// expression.
    	return null;
    }
    
    
    ///<summary>Convert a set of expression to aptExpression - will be used only by methods</summary>
    private com.elrevia.velbero.apt.AptExpression[] convertExpressions(com.elrevia.velbero.apt.AptExpression[] resExps, com.tormera.openapi.sci.SciParameterList parmList) 
    {
        
        // Without a parameter list, as for an unresolved callee, the arguments are returned
        // unchanged.
        if (parmList != null) 
        {
	        com.tormera.openapi.sci.@enum.SciParameterEnumeration e = parmList.parameters();
	        int i = 0;
    	    // The array has one spare slot beyond the argument count, so a params parameter that
    	    // receives zero arguments still fits.
    	    com.tormera.openapi.sci.SciParameter[] sciParams = new com.tormera.openapi.sci.SciParameter[resExps.Length + 1];
			// Parameters left to their default values (C#) are not read beyond the spare slot.
			while(e.hasMoreElements() && i < sciParams.Length) 
			{
				sciParams[i++] = e.nextSciParameter();
			}
			if ( i > 0 ) 
			{
				// Property 59 on the last parameter marks a params array. The trailing arguments
				// are packed into an array creation expression unless exactly one argument of
				// array type is already passed in that position.
				if (sciParams[i-1].hasProperty(59)) 
				{
					if (resExps.Length < i || !resExps[i-1].getType().isArray() ) 
					{
						// Packing happens only when the params parameter's declared type is an
						// array; otherwise the arguments stay as passed.
						com.elrevia.velbero.apt.AptType paramType = convertType(((com.tormera.openapi.sci.SciVariable)sciParams[i-1]).getType());
						if (paramType.isArray()) 
						{
							com.elrevia.velbero.apt.AptType elemType = paramType.getElementType();
							com.elrevia.velbero.apt.AptExpression[] rslts = new com.elrevia.velbero.apt.AptExpression[i];
							// After this decrement, i is the index of the params parameter. For
							// example, 2 formal parameters and 4 arguments give i = 1, three
							// packed elements, and a result of length 2.
							i--;
							// newArgs holds the arguments from position i on, each cast to the
							// array's element type.
							com.elrevia.velbero.apt.AptExpression[] newArgs = new com.elrevia.velbero.apt.AptExpression[resExps.Length - i];
							for (int j = 0; j < newArgs.Length; j++) 
							{
								newArgs[j] = castType(elemType, resExps[j + i]);
							}
							// The leading i arguments are copied, and the packed array takes the
							// last slot.
							System.Array.Copy(resExps, 0, rslts, 0, i);
							resExps = rslts;
							
							resExps[i] = 
							new com.elrevia.velbero.@internal.apt.AptArrayCreationExpressionImpl(scia, null, paramType, m_noExpressions, new com.elrevia.velbero.@internal.apt.AptArrayInitializerExpressionImpl(scia, null, paramType, newArgs));
						}
					}
				}

				// Each argument, including the packed array, is cast to its declared parameter
				// type. Arguments beyond the declared parameters are left unconverted, and so is an
				// out or ref argument (properties 54 and 56), whose type C# takes as it is (int for a T).
				for (int j = 0; j < i && j < resExps.Length; j++) 
				{
					if (!sciParams[j].hasProperty(54) && !sciParams[j].hasProperty(56))
						resExps[j] = castType(convertType(((com.tormera.openapi.sci.SciVariable)sciParams[j]).getType()), resExps[j]);
				}
				
			}
        }
        return resExps;
    }

	private com.elrevia.velbero.apt.AptConstructorInvocationExpression convertConstructorInitializer(com.tormera.openapi.sci.SciFunctionCallExpression cExpression)
    {
		// The callee is a reference whose target is the constructor. An unresolved target gives a
		// method reference with a null element and no parameter casts.
		com.tormera.openapi.sci.SciExpression expr = cExpression.getFunction();
		com.tormera.openapi.sci.SciExpressionList argexpr = cExpression.getParameterList();
        com.tormera.openapi.sci.SciOperation op = (com.tormera.openapi.sci.SciOperation)(((com.tormera.openapi.sci.SciReference)expr).getReferencedElement());
    	com.tormera.openapi.sci.SciParameterList parmList = null;
    	if(op != null) 
    	{
    		parmList = ((com.tormera.openapi.sci.SciFunction)op).getParameterList();
    	}
        // The call counts as a base call only when the callee's written text is exactly "base";
        // any other text is taken as a this call. Arguments are converted, then cast against the
        // target constructor's parameters.
        return new com.elrevia.velbero.@internal.apt.AptConstructorInvocationExpressionImpl(scia, cExpression, "base".Equals(((com.tormera.openapi.sci.SciObject)expr).getText()), new SciMethodReference(this, op), convertExpressions(convertExpressions(argexpr.expressions()), parmList));
		
        
    }    
    
    
    
	private com.elrevia.velbero.apt.AptExpression convertLiteral(com.tormera.openapi.sci.SciConstantExpression sciExpr, com.elrevia.velbero.apt.AptType type, com.tormera.openapi.sci.SciExpression prefExpr) 
	{
    	// 210 is kept for any type kind not listed in the switch below.
    	int kind = 210;
		
    		System.Object value = sciExpr.getValue();
    		// Boxed .NET primitives are rewrapped as java.lang objects so the negation below and
    		// the code that uses the literal value see one set of value types. A ulong is
    		// reinterpreted as a signed long, so values above long.MaxValue become negative.
    		if(value is int)
    			value = new java.lang.Integer((int)value);
    		else if(value is long)
    			value = new java.lang.Long((long)value);
    		else if(value is uint)
    			value = new java.lang.Long((long)(uint)value);
    		else if(value is ulong)
    			value = new java.lang.Long((long)(ulong)value);
    		else if(value is double)
	    		value = new java.lang.Double((double)value);
    		else if(value is float)
	    		value = new java.lang.Float((float)value);    		
    		else if(value is char)
	    		value = new java.lang.Character((char)value);    		
    		else if(value is bool)
	    		value = new java.lang.Boolean((bool)value);
	    	
	    // A non-null prefix expression means the literal came from unary kind 147, so the value is
	    // negated here. Integer and Character values are widened to Long while negating, so the
	    // stored value type can differ from the literal's own value type.
	    if(prefExpr != null) 
	    {
  		  if(value is java.lang.Integer)
	    	    value = new java.lang.Long(-((java.lang.Integer)value).longValue());
  		  else if(value is java.lang.Long)
	    	    value = new java.lang.Long(-((java.lang.Long)value).longValue());	    		
		  if(value is java.lang.Float)
	    	    value = new java.lang.Float(-((java.lang.Float)value).floatValue());
  		  if(value is java.lang.Double)
	    	    value = new java.lang.Double(-((java.lang.Double)value).doubleValue());
  		  if(value is java.lang.Character)
	    	    value = new java.lang.Long((long)(-((java.lang.Character)value).charValue()));
  		}
    	// The kind comes from the expression's type, not from the boxed value: a value boxed as
    	// int in an expression typed LONG_TYPE gets kind 204, while its value stays a
    	// java.lang.Integer.
    	switch (type.getKind()) 
    	{
    		case com.elrevia.velbero.apt.AptObject.BYTE_TYPE: 
    		case com.elrevia.velbero.apt.AptObject.UBYTE_TYPE: 
    		case com.elrevia.velbero.apt.AptObject.SHORT_TYPE: 
    		case com.elrevia.velbero.apt.AptObject.USHORT_TYPE: 
    		case com.elrevia.velbero.apt.AptObject.INT_TYPE: 
    		kind = 203; 
    		break;
    		case com.elrevia.velbero.apt.AptObject.UINT_TYPE: 
    		kind = 158; 
    		break;
    		case com.elrevia.velbero.apt.AptObject.LONG_TYPE: 
    		kind = 204; 
    		break;
			case com.elrevia.velbero.apt.AptObject.ULONG_TYPE: 
    		kind = 159; 
    		break;
    		case com.elrevia.velbero.apt.AptObject.FLOAT_TYPE: 
    		kind = 205; 
    		break;    	
    		case com.elrevia.velbero.apt.AptObject.DOUBLE_TYPE: 
    		kind = 206; 
    		break;
	    	case com.elrevia.velbero.apt.AptObject.CHAR_TYPE: 
    		kind = 201; 
    		break;
	    	case com.elrevia.velbero.apt.AptObject.NULL_TYPE: 
    		kind = 207; 
    		break;
    		// A kind 500 type gets kind 200 only when it is a string. Any other reference type
    		// keeps the default kind 210.
    		case com.elrevia.velbero.apt.AptObject.CLASS_TYPE: 
    		if(type.isString()) 
    		{
    			kind = 200;  
    		}
    		break;
    		case com.elrevia.velbero.apt.AptObject.BOOLEAN_TYPE: 
    		kind = 208; 
    		break;
    		case com.elrevia.velbero.apt.AptObject.DECIMAL_TYPE: 
    		kind = 202; 
    		break;
 		}
		
		// The position comes from the prefix expression when there is one, while the stored text
		// is always the constant's own text.
		return new com.elrevia.velbero.@internal.apt.AptLiteralExpressionImpl(scia, kind, prefExpr != null ? prefExpr : sciExpr, type, value, sciExpr.getText());
	}    
    
    
        ///<summary>converting sci expression into AptExpression or subclass</summary>
    private com.elrevia.velbero.apt.AptExpression convertExpression(com.tormera.openapi.sci.SciExpression sciExpr) 
    {
		// A null expression converts to null, so optional parts such as a missing condition stay
		// null.
		if (sciExpr == null) 
		{
			return null;
		}

		// A missing type is reported here and again by convertType, which maps it to Bad;
		// conversion continues with Bad.
		com.tormera.openapi.sci.SciType sciType = sciExpr.getType();
		if (sciType == null) 
		{
			error("Type of expression '" + (sciExpr.getText()) + "' is undefined");
		}
		
		com.elrevia.velbero.@internal.apt.AptTypeImpl aptType = convertType(sciType);
		if (aptType == com.elrevia.velbero.@internal.apt.AptTypeImpl.Bad) 
		{
			error("Bad type of expression '" + (sciExpr.getText()) + "'");
		}
		
		// Every case below reads operands from this one enumeration, in operand order.
		com.tormera.openapi.sci.@enum.SciExpressionEnumeration ops = sciExpr.operands();
		com.elrevia.velbero.apt.AptExpression res = null;
        switch (sciExpr.getKind()) 
        {
			// The instanceof operands come in a fixed order: first the tested expression, then the
			// type expression. Reading them out of order would swap them.
			case com.tormera.openapi.sci.SciExpression.EXPRESSION_TYPECOMPATIBLE: 
		    	{
			    	com.elrevia.velbero.apt.AptExpression _type = convertExpression(ops);
					com.tormera.openapi.sci.SciTypeExpression crea = (com.tormera.openapi.sci.SciTypeExpression)ops.nextSciExpression();
					res = new com.elrevia.velbero.@internal.apt.AptInstanceofExpressionImpl(scia, com.elrevia.velbero.apt.AptObject.IS_EXPRESSION, sciExpr, convertType(crea), _type);
					break;
				}
			// Kinds 76 and 75 turn implicit-cast generation off or on for the inner expression
			// only. The previous setting is restored afterwards so that outer expressions are not
			// affected.
			case 76: 
				{
			    	bool old = m_generateImplicitCastExpression;
			    	m_generateImplicitCastExpression = false;
			    	res = convertExpression(ops);
			    	m_generateImplicitCastExpression = old;
			    	break;
				}
			 
            case 75: 
            	{
                	bool own = m_generateImplicitCastExpression;
                	m_generateImplicitCastExpression = true;
                	res =  convertExpression(ops);
                	m_generateImplicitCastExpression = own;
                	break;
            	}

			case com.tormera.openapi.sci.SciExpression.EXPRESSION_SIZEOF:
			    {             
				    // The operand is converted and wrapped in a kind 155 access.
				    res = new com.elrevia.velbero.@internal.apt.AptAccessExpressionImpl(scia, 155, sciExpr, aptType, convertExpression(ops));
				    break;
		        }

			// A pointer's target (*p) and an address (&x) of an unsafe method.
			case 80:
			    {
				    res = new com.elrevia.velbero.@internal.apt.AptIndirectExpressionImpl(scia, sciExpr, aptType, convertExpression(ops), null);
				    break;
		        }

			case 79:
			    {
				    res = new com.elrevia.velbero.@internal.apt.AptAddressOfExpressionImpl(scia, sciExpr, aptType, convertExpression(ops));
				    break;
		        }

			case com.tormera.openapi.sci.SciExpression.EXPRESSION_TYPEOF:
			    {             
				    // typeof keeps only its type, as kind 154, with no operand node.
				    res = new com.elrevia.velbero.@internal.apt.AptExpressionImpl(scia, 154, sciExpr, aptType);
				    break;
		        }

			case 72:
			    {             
				    // Every operand becomes an element of the initializer.
				    res = new com.elrevia.velbero.@internal.apt.AptArrayInitializerExpressionImpl(scia, sciExpr, aptType, convertExpressions(ops));
				    break;
		        }
			        
			case com.tormera.openapi.sci.SciExpression.EXPRESSION_ARRAY_CREATION:
				{
				    System.Collections.ArrayList ae = new System.Collections.ArrayList();
            		com.elrevia.velbero.apt.AptArrayInitializerExpression arrinit = null;
					// getting rid of array type expression
					ops.nextSciExpression();
		            while(ops.hasMoreElements()) 
		            {
		            	com.tormera.openapi.sci.SciExpression e = ops.nextSciExpression();
		            	switch (e.getKind()) 
		            	{
							case 72: 
							{
								arrinit = (com.elrevia.velbero.apt.AptArrayInitializerExpression)convertExpression(e);
								break;
							}

							// Kind 77 operands hold dimension sizes; entries of kind 78 among them
							// are left out, and sizes from all kind 77 operands are collected into
							// one list.
							case 77:
							{
			                    com.tormera.openapi.sci.@enum.SciExpressionEnumeration _subOps = e.operands();
			                    while(_subOps.hasMoreElements()) 
			                    {
			                    	com.tormera.openapi.sci.SciExpression k  = _subOps.nextSciExpression();
			                    	if (k.getKind() != 78)
				                    {
				                        ae.Add(convertExpression(k));
				                    }
			                    }
		                    	break;
		                    }
		                }
		            }
					com.elrevia.velbero.apt.AptExpression[] aexps = (com.elrevia.velbero.apt.AptExpression[])ae.ToArray(typeof(com.elrevia.velbero.apt.AptExpression));
		            // The initializer is null when no kind 72 operand appeared.
		            res = new com.elrevia.velbero.@internal.apt.AptArrayCreationExpressionImpl(scia, sciExpr, aptType, aexps, arrinit);
		            break;
				}
				
        	case com.tormera.openapi.sci.SciExpression.EXPRESSION_NEW_OBJECT:
        	{
                com.tormera.openapi.sci.SciFunctionCallExpression cce = (com.tormera.openapi.sci.SciFunctionCallExpression)ops.nextSciExpression();
                com.tormera.openapi.sci.@enum.SciExpressionEnumeration argexpr = cce.operands();
                // The first operand of the call is the constructor reference, so it is skipped,
                // leaving only the arguments.
                argexpr.nextSciExpression();
                
                com.tormera.openapi.sci.SciReferenceExpression act = ((com.tormera.openapi.sci.SciReferenceExpression)cce.getFunction());
                
                com.tormera.openapi.sci.SciElement dec = ((com.tormera.openapi.sci.SciReference)act).getReferencedElement();
                
                // An unresolved constructor is reported, and the node is still built.
                if(dec == null) 
                {
                	error("Failed to get referenced element for expression '" + (sciExpr.getText()) + "'");
            	}
        
                // A referenced element that is not an operation gives a method reference with a
                // null element.
                com.tormera.openapi.sci.SciOperation op = dec is com.tormera.openapi.sci.SciOperation ? (com.tormera.openapi.sci.SciOperation)dec : null;
                // The operands after the skipped constructor reference are the arguments; unlike
                // method call arguments, they are not cast to parameter types.
                res = new com.elrevia.velbero.@internal.apt.AptObjectCreationExpressionImpl(scia, sciExpr,aptType, null, new SciMethodReference(this, op), convertExpressions(argexpr));
		        break;
    		}


            case com.tormera.openapi.sci.SciExpression.EXPRESSION_REFERENCE: 
	            {    
					System.String id = sciExpr.getText();
					System.String lang = sciExpr.getLanguage();
	               // base in C# or MSIL and super in Java become kind 142; this becomes kind 143
	               // in every language.
	               if((id.Equals("super") && lang == "java") || (id.Equals("base") && (lang == "msil" || lang == "csharp")) ) 
					{
						res = new com.elrevia.velbero.@internal.apt.AptSelfExpressionImpl(scia, 142, sciExpr, (com.elrevia.velbero.apt.AptType)aptType);
					} 
					else if(id.Equals("this")) 
					{
						res = new com.elrevia.velbero.@internal.apt.AptSelfExpressionImpl(scia, 143, sciExpr, (com.elrevia.velbero.apt.AptType)aptType);
					} 
					else 
					{
			        	com.tormera.openapi.sci.SciElement sciDecl = ((com.tormera.openapi.sci.SciReference)sciExpr).getReferencedElement();
			        	// An unresolved name falls through the type tests: null is none of the
			        	// listed types and not a namespace, so it reaches convertVariableAccess
			        	// and gives a kind 139 access with an empty reference.
			        	if(sciDecl == null) 
			        	{
			        		error("Referenced element for expression '" + (sciExpr.getText()) + "' could not be resolved");
			        	}
			        	if(sciDecl is com.tormera.openapi.sci.SciCompoundMember) 
			        	{
			        		res = convertMemberAccess(sciExpr, (com.elrevia.velbero.apt.AptType)aptType, null, (com.tormera.openapi.sci.SciCompoundMember)sciDecl);
			        	} else if(sciDecl is com.tormera.openapi.sci.SciClass) 
			        	{
			        		res = new com.elrevia.velbero.@internal.apt.AptDeclarationAccessExpressionImpl(scia, 160, sciExpr, aptType, null, new SciClassReference(this, (com.tormera.openapi.sci.SciClass)sciDecl));
			        	} else if(sciDecl is com.tormera.openapi.sci.SciOperation) 
			        	{
			        		// A method named without being called becomes kind 165 with a lazy
			        		// method reference.
			        		res = new com.elrevia.velbero.@internal.apt.AptDeclarationAccessExpressionImpl(scia, 165, sciExpr, aptType, null, new SciMethodReference(this, (com.tormera.openapi.sci.SciOperation)sciDecl));
			        	} else if(!(sciDecl is com.tormera.openapi.sci.SciNamespace))
			        	{
			        		// A namespace that qualifies a name gives no expression of its own.
			        		res = convertVariableAccess(sciExpr, (com.elrevia.velbero.apt.AptType)aptType, null, (com.tormera.openapi.sci.SciVariable)sciDecl);
			        	}
			        }
                    break;
                }
                case com.tormera.openapi.sci.SciExpression.EXPRESSION_ASSIGNED_TYPE:
                {
                	// A type written as an expression (the int of int.MaxValue) is an access to its class.
                	com.tormera.openapi.sci.SciElement typeDecl = ((com.tormera.openapi.sci.SciReference)sciExpr).getReferencedElement();
                	if(typeDecl is com.tormera.openapi.sci.SciClass) 
                	{
                		res = new com.elrevia.velbero.@internal.apt.AptDeclarationAccessExpressionImpl(scia, 160, sciExpr, aptType, null, new SciClassReference(this, (com.tormera.openapi.sci.SciClass)typeDecl));
                	} else 
                	{
                		// res stays null when the type does not resolve to a class.
                		error("Referenced class for expression '" + (sciExpr.getText()) + "' could not be resolved");
                	}
                	break;
                }
                case com.tormera.openapi.sci.SciExpression.EXPRESSION_MEMBER_ACCESS: 
                {
                	com.tormera.openapi.sci.SciMemberAccessExpression mexp = (com.tormera.openapi.sci.SciMemberAccessExpression)sciExpr;
                	com.tormera.openapi.sci.SciExpression objExpr = mexp.getObjectExpression();
                	com.tormera.openapi.sci.SciExpression memExpr = mexp.getMemberExpression();
                	System.String memName = ((com.tormera.openapi.sci.SciObject)memExpr).getText();
                    // For the "class" member, res is set here but is overwritten by the member
                    // resolution below, which still runs.
                    if(memName.Equals("class")) 
                    {
                    	res = new com.elrevia.velbero.@internal.apt.AptExpressionImpl(scia, 154, sciExpr, aptType);                   	
                    } 
					com.elrevia.velbero.apt.AptExpression aptObjExpr = null;
					// The object expression is converted before the member is resolved, so its
					// type is known for the length test.
					if (objExpr != null) 
					{
						aptObjExpr = convertExpression(objExpr);
					}
					// The array or string length property is kept as a plain access on the object.
					// This covers "length" in Java and "Length" in C#. Everything else is resolved
					// as a member reference.
					if (aptObjExpr == null || !( (((com.tormera.openapi.sci.SciObject)sciExpr).getLanguage() == "java"
						&& aptObjExpr.getType().isArray()
						&& memName.Equals("length"))
												||
						(( ((com.tormera.openapi.sci.SciObject)sciExpr).getLanguage() == "csharp")
						&&	( aptObjExpr.getType().isArray() || aptObjExpr.getType().isString())
						&& memName.Equals("Length"))))
					{
						com.tormera.openapi.sci.SciElement memDecl = ((com.tormera.openapi.sci.SciReference)memExpr).getReferencedElement();
						if(memDecl == null) 
						{
							error("Referenced element for expression '" + (sciExpr.getText()) + "' could not be resolved");
						}
                    	if(memDecl is com.tormera.openapi.sci.SciCompoundMember) 
                    	{
                    		// Properties, events and variables get the object as their scope;
                    		// class and operation accesses get a null scope.
                    		res = convertMemberAccess(sciExpr, (com.elrevia.velbero.apt.AptType)aptType, aptObjExpr, (com.tormera.openapi.sci.SciCompoundMember)memDecl);
                    	} else if(memDecl is com.tormera.openapi.sci.SciClass) 
                    	{
                    		res = new com.elrevia.velbero.@internal.apt.AptDeclarationAccessExpressionImpl(scia, 160, sciExpr, aptType, null, new SciClassReference(this, (com.tormera.openapi.sci.SciClass)memDecl));
                    	} else if(memDecl is com.tormera.openapi.sci.SciOperation) 
                    	{
                    		res = new com.elrevia.velbero.@internal.apt.AptDeclarationAccessExpressionImpl(scia, 165, sciExpr, aptType, null, new SciMethodReference(this, (com.tormera.openapi.sci.SciOperation)memDecl));
                    	} else if(!(memDecl is com.tormera.openapi.sci.SciNamespace))
                    	{
                    		res = convertVariableAccess(sciExpr, (com.elrevia.velbero.apt.AptType)aptType, aptObjExpr, (com.tormera.openapi.sci.SciVariable)memDecl);
                    	}
					} else 
					{
						// For example, s.Length on a C# string becomes a kind 155 access over s,
						// with no member reference.
						res = new com.elrevia.velbero.@internal.apt.AptAccessExpressionImpl(scia, 155, sciExpr, aptType, aptObjExpr);
					}					
					break;
				}
				
				case 53:
				{
					// Kind 53 returns straight away and skips the passing-mode step after the
					// switch.
					return null;
				}

				case com.tormera.openapi.sci.SciExpression.EXPRESSION_PARENTHESIZED:
				{
					// Nested parentheses are collapsed into one expression that records its depth.
					// For example, ((x)) yields x with a count of 2.
					int parentheses = 1;
					while (true) 
					{
						sciExpr = ops.nextSciExpression();
						if (sciExpr.getKind() != com.tormera.openapi.sci.SciExpression.EXPRESSION_PARENTHESIZED) 
						{
							// After the loop sciExpr is the innermost expression, so the passing
							// mode read after the switch belongs to it, not to the parenthesized
							// one.
							res = convertExpression(sciExpr);
							((com.elrevia.velbero.@internal.apt.AptExpressionImpl)res).setNumberOfParentheses(parentheses);
							break;
						}
						ops = sciExpr.operands();
						parentheses++;
					}
					break;
				}
				
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_POST_DECREMENT: 
				{
					// Each operator kind maps to one Apt kind, and the node type handed on is this
					// expression's converted type.
					res = convertUnaryExpression(153, sciExpr, aptType, ops);
					break;
				}
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_POST_INCREMENT: 
				{
					res = convertUnaryExpression(152, sciExpr, aptType, ops);
					break;
                }
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_PRE_DECREMENT: 
				{
					res = convertUnaryExpression(151, sciExpr, aptType, ops);
					break;
                }
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_PRE_INCREMENT: 
				{
					res = convertUnaryExpression(150, sciExpr, aptType, ops);
					break;
                }
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_NEGATE:
				{ 
					res = convertUnaryExpression(147, sciExpr, aptType, ops);
					break;
                }
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_UNARY_PLUS: 
				{
					res = convertUnaryExpression(146, sciExpr, aptType, ops);
					break;
                }
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_REMAINDER: 
				{
					res = convertBinaryExpression(117, sciExpr, aptType, ops);
					break;
                }
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_MULTIPLY: 
				{
					res = convertBinaryExpression(115, sciExpr, aptType, ops);
					break;
                }
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_DIVIDE: 
				{
					res = convertBinaryExpression(116, sciExpr, aptType, ops);
					break;
                }
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_MINUS: 
				{
					res = convertBinaryExpression(119, sciExpr, aptType, ops);
					break;
                }
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_PLUS: 
				{
					res =  convertBinaryExpression(118, sciExpr, aptType, ops);
					break;
                }
				case 40: 
				{
					res = convertBinaryExpression(122, sciExpr, aptType, ops);
					break;
                }
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_RIGHT_SHIFT: 
				{
					res = convertBinaryExpression(121, sciExpr, aptType, ops);
					break;
                }
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_LEFT_SHIFT: 
				{
					res =  convertBinaryExpression(120, sciExpr, aptType, ops);
					break;
                }
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_RELATIONALLESSOREQUAL: 
				{
					res = convertBinaryExpression(132, sciExpr, aptType, ops);
					break;
                }
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_RELATIONALGREATEROREQUAL: 
				{
					res = convertBinaryExpression(133, sciExpr, aptType, ops);
					break;
                }
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_RELATIONALLESS: 
				{
					res = convertBinaryExpression(125, sciExpr, aptType, ops);
					break;
                }
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_RELATIONALGREATER: 
				{
					res = convertBinaryExpression(126, sciExpr, aptType, ops);
					break;
				}
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_NOTEQUAL: 
				{
					res = convertBinaryExpression(135, sciExpr, aptType, ops);
					break;
				}
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_EQUAL: 
				{
					res = convertBinaryExpression(134, sciExpr, aptType, ops);
					break;
				}
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_COMPLEMENT: 
				{
					res = convertUnaryExpression(148, sciExpr, aptType, ops);
					break;
				}
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_EXCLUSIVE_OR: 
				{
					res = convertBinaryExpression(128, sciExpr, aptType, ops);
					break;
				}
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_AND: 
				{
					res = convertBinaryExpression(127, sciExpr, aptType, ops);
					break;
				}
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_OR: 
				{
					res = convertBinaryExpression(129, sciExpr, aptType, ops);
					break;
				}
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_LOGICAL_NOT: 
				{
					res = convertUnaryExpression(149, sciExpr, aptType, ops);
					break;
				}
				// Kind 25 maps to 128, the same Apt kind as EXPRESSION_EXCLUSIVE_OR.
				case 25: 
				{
					res = convertBinaryExpression(128, sciExpr, aptType, ops);
					break;
				}
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_CONDITIONAL_AND: 
				{
					res = convertBinaryExpression(130, sciExpr, aptType, ops);
					break;
				}
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_CONDITIONAL_OR: 
				{
					res = convertBinaryExpression(131, sciExpr, aptType, ops);
					break;
				}
				
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_ELEMENT_ACCESS: 
				{
					// The first operand is the array; every remaining one is an index.
					com.elrevia.velbero.apt.AptExpression sciarr = convertExpression(ops);
					res = new com.elrevia.velbero.@internal.apt.AptArrayAccessExpressionImpl(scia, sciExpr, aptType, sciarr, convertExpressions(ops));
					break;
                }
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_CONDITIONAL: 
				{
					// Condition, then value, then else value, read in operand order.
					com.elrevia.velbero.apt.AptExpression _e1 = convertExpression(ops);
					com.elrevia.velbero.apt.AptExpression _e2 =  convertExpression(ops);
					com.elrevia.velbero.apt.AptExpression _e3 = convertExpression(ops);
					res = new com.elrevia.velbero.@internal.apt.AptConditionalExpressionImpl(scia, sciExpr, aptType, _e1, _e2, _e3);
					break;
                }
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_CAST: 
				{
					// The first operand is the target type, which aptType already carries, so it
					// is skipped.
					ops.nextSciExpression();
					res = new com.elrevia.velbero.@internal.apt.AptCastExpressionImpl(scia, 144, sciExpr, aptType, convertExpression(ops));
					break;
				}
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_AS: 
				{
					// The type operand is skipped as for a cast, and the node type carries it.
					ops.nextSciExpression();
					res = new com.elrevia.velbero.@internal.apt.AptAsExpressionImpl(scia, sciExpr, aptType, convertExpression(ops));
					break;                        						
				}

				
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_LITERAL: 
				{
					// A direct literal has no prefix, so its value is not negated and its position
					// is its own.
					res =  convertLiteral((com.tormera.openapi.sci.SciConstantExpression)sciExpr, aptType, null);
					break;
				}                        
                
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_INVOKE: 
				{                        	
                    // The first operand is the callee; the remaining ones are the arguments.
                    com.tormera.openapi.sci.SciExpression expr1 = ops.nextSciExpression();
                    com.tormera.openapi.sci.SciReferenceExpression rexpr = null;
                    com.elrevia.velbero.apt.AptExpression expr2 = null;
                    if(expr1 is com.tormera.openapi.sci.SciMemberAccessExpression) 
                    {
	                    com.tormera.openapi.sci.SciMemberAccessExpression mbe = (com.tormera.openapi.sci.SciMemberAccessExpression)expr1;
                        // For a.M(x), a is converted as the call's target and M is the member
                        // reference; a bare M(x) has no target.
                        expr2 = convertExpression(mbe.getObjectExpression());
                        rexpr = (com.tormera.openapi.sci.SciReferenceExpression)mbe.getMemberExpression();
                    } else 
                    {
                    	rexpr = (com.tormera.openapi.sci.SciReferenceExpression)expr1;
                    }

                    // Arguments are converted before the callee is resolved.
                    com.elrevia.velbero.apt.AptExpression[] args = convertExpressions(ops);
                    
                    com.tormera.openapi.sci.SciElement referenced = ((com.tormera.openapi.sci.SciReference)rexpr).getReferencedElement();
                    com.tormera.openapi.sci.SciParameterList parms = null;
                    // An unresolved callee keeps the shared placeholder reference. Because parms
                    // stays null, the arguments then get no parameter casts.
                    com.elrevia.velbero.@internal.apt.AptMethodReference op = m_unresolvedMethod;
                    if(referenced is com.tormera.openapi.sci.SciOperation) 
                    {
                    	com.tormera.openapi.sci.SciOperation o = (com.tormera.openapi.sci.SciOperation)referenced;
                    	parms = ((com.tormera.openapi.sci.SciFunction)o).getParameterList();
                        op = new SciMethodReference(this, o);
                        // An extension method called on a value (values.Count(f)) is a static call
                        // taking the value as its first (this) argument.
                        com.tormera.openapi.sci.@enum.SciParameterEnumeration ps = parms.parameters();
                        if (expr2 != null && ps.hasMoreElements() && ps.nextSciParameter().hasProperty(57))
                        {
                            com.elrevia.velbero.apt.AptExpression[] withThis = new com.elrevia.velbero.apt.AptExpression[args.Length + 1];
                            withThis[0] = expr2;
                            System.Array.Copy(args, 0, withThis, 1, args.Length);
                            args = withThis;
                            expr2 = null;
                        }
                    } else if(referenced is com.tormera.openapi.sci.SciDelegate) 
                    {
                    	com.tormera.openapi.sci.SciDelegate o = (com.tormera.openapi.sci.SciDelegate)referenced;
                    	parms = o.getParameterList();
                        // A call to a delegate declaration takes that delegate's parameters.
                        op = new SciDelegateReference(this, o);
                    } else if(referenced is com.tormera.openapi.sci.SciVariable) 
                    {
                    	// A call through a delegate variable (or event) reads the variable, and takes
                    	// the parameters of the variable's delegate type.
                    	expr2 = convertExpression(expr1);
                    	com.tormera.openapi.sci.SciDelegate o = ((com.tormera.openapi.sci.SciVariable)referenced).getType().getReferencedElement() as com.tormera.openapi.sci.SciDelegate;
                    	if (o != null) 
                    	{
                    		parms = o.getParameterList();
                    		op = new SciDelegateReference(this, o);
                    	}
                    } else if(referenced != null) 
                    {
                    	// A referenced element of any other type is reported, and the placeholder
                    	// callee is kept.
                    	error("Referenced element for expression '" + (sciExpr.getText()) + "' has type " + (referenced.GetType()) + ", while SciOperator or SciDelegate was expected");
                    } else 
                    {
                    	error("Referenced method for expression '" + (sciExpr.getText()) + "' could not be resolved");
                    }
                    // Arguments are cast to the parameter types, with params packing; a null
                    // parameter list leaves them as they are.
                    args = convertExpressions(args, parms);
                    // Every call is kind 137, whatever its target.
                    res = new com.elrevia.velbero.@internal.apt.AptMethodCallExpressionImpl(scia, 137, sciExpr, aptType, expr2, op, args); 
                    break;
                    
                }

				case com.tormera.openapi.sci.SciExpression.EXPRESSION_EXCLUSIVE_OR_ASSIGN: 
				{
					// Each assignment operator maps to one Apt kind handed to convertAssignment;
					// kind 9 maps to 111.
					res = convertAssignment(113, aptType, sciExpr);
					break;
				}
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_OR_ASSIGN: 
				{
					res = convertAssignment(114, aptType, sciExpr);
					break;
				}
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_AND_ASSIGN: 
				{
					res = convertAssignment(112, aptType, sciExpr);
					break;
				}
				case 9: 
				{
					res = convertAssignment(111, aptType, sciExpr);
					break;
				}
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_RIGHT_SHIFT_ASSIGN: 
				{
					res = convertAssignment(110, aptType, sciExpr);
					break;
				}
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_LEFT_SHIFT_ASSIGN: 
				{
					res = convertAssignment(109, aptType, sciExpr);
					break;
				}
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_REMAINDER_ASSIGN: 
				{
					res = convertAssignment(106, aptType, sciExpr);
					break;
				}
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_DIVIDE_ASSIGN: 
				{
					res = convertAssignment(105, aptType, sciExpr);
					break;
				}
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_MULTIPLY_ASSIGN: 
				{
					res = convertAssignment(104, aptType, sciExpr);
					break;
				}
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_MINUS_ASSIGN: 
				{
					res = convertAssignment(108, aptType, sciExpr);
					break;
				}
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_PLUS_ASSIGN: 
				{
					res = convertAssignment(107, aptType, sciExpr);
					break;
				}
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_ASSIGNMENT: 
				{
					res = convertAssignment(103, aptType, sciExpr);
					break;
				}
				case 0: 
				{
					// A kind the model does not name (a lambda) is a bad expression of its type: its
					// value is unknown. a ?? b is a or b, chosen on an unknown condition.
					res = new com.elrevia.velbero.@internal.apt.AptExpressionImpl(scia, 179, sciExpr, aptType);
					if (ops != null && ops.hasMoreElements())
					{
						com.elrevia.velbero.apt.AptExpression _a = convertExpression(ops);
						// For example, a ?? b with two operands becomes a conditional with an
						// unknown Boolean condition, then a, then b. With one operand, that
						// operand is converted but the result stays the kind 179 node.
						res = ops.hasMoreElements() ? new com.elrevia.velbero.@internal.apt.AptConditionalExpressionImpl(scia, sciExpr, aptType, new com.elrevia.velbero.@internal.apt.AptExpressionImpl(scia, 179, sciExpr, com.elrevia.velbero.@internal.apt.AptTypeImpl.Boolean), _a, convertExpression(ops)) : res;
					}
					break;
				}
                default: 
    			{
					// Unknown kinds are logged with severity 3 and leave res null.
					com.elrevia.velbero.core.Factory.getStaticAnalyzer().getLog().log(new com.elrevia.velbero.core.misc.Message(3, "convertExpression(): unknown expression kind %i", new object[] {new java.lang.Integer(sciExpr.getKind())}));
					break;                        	
                	}                          
            } // switch
			// For .NET languages, passing modes 2 and 3 are recorded as bits on the result. Kinds
			// that return null earlier, and unknown kinds whose res stays null, do not reach this
			// step or would fail at the cast.
			com.tormera.openapi.sci.SciProject proj = sciExpr.getProject();
			// The helper comes from the expression's own project.
			com.tormera.openapi.sci.SciLanguageHelper helper = proj.getLanguageHelper();
			if (helper is com.tormera.openapi.sci.SciNetHelper) 
			{
				// Only modes 2 and 3 set a bit; other modes leave the expression unmarked.
				switch (((com.tormera.openapi.sci.SciNetHelper)helper).getParameterPassingMode(sciExpr)) 
				{
					case 2: 
						((com.elrevia.velbero.@internal.apt.AptExpressionImpl)res).setBits(32768);
						break;
					case 3: 
						((com.elrevia.velbero.@internal.apt.AptExpressionImpl)res).setBits(16384);
						break;					
				}
			}
		return res;
    }
     
    ///<summary>The function fakes error log which is printed out</summary>
	public static void error(System.String msg) 
	{
		// Messages go to System.Diagnostics.Debug, whose calls are compiled only when DEBUG is
		// defined, so builds without it drop them.
		System.Diagnostics.Debug.WriteLine("ERROR: " + msg);
	}

	private partial class AssignMap
	{
		/// <summary>
		/// Both tables start empty and belong to this instance alone.
		/// </summary>
		private System.Collections.Hashtable assignMap;
		private System.Collections.Hashtable variableMap;
		private SciToApt converter;

		public virtual com.elrevia.velbero.apt.AptExpression getFieldInitializer()
		{
			// Every field gets a null initializer from this method.
			return null;
		}

		public AssignMap(SciToApt converter)
		{
			this.converter = converter;
			this.assignMap = new System.Collections.Hashtable();
			this.variableMap = new System.Collections.Hashtable();
		}
	}

	private partial class SciPosition : com.elrevia.velbero.apt.AptPosition
	{
		/// <summary>
		/// start and end are offsets kept as given; getSubposition derives new offsets from start.
		/// </summary>
		private int start;
		private int end;
		private string path;
		private com.elrevia.velbero.apt.AptDeclaration scope;
		private string comment;

		public virtual int getStartOffset()
		{
			return start;
		}

		public virtual int getEndOffset()
		{
			return end;
		}

		public virtual string getFilePath()
		{
			return path;
		}

		public virtual com.elrevia.velbero.apt.AptDeclaration getScope()
		{
			return scope;
		}

		public virtual bool isSourcePosition()
		{
			// A position is a source position exactly when it has a file path.
			return path != null;
		}

		public override bool Equals(object o)
		{
			// A position equals only another AptPosition; any other object is unequal.
			if (o is com.elrevia.velbero.apt.AptPosition)
			{
				if (getFilePath() != null)
				{
					// Positions that have a file compare by path and start offset. Positions
					// without a file are equal when their scopes match.
					return compareTo(o) == 0;
				}
				com.elrevia.velbero.apt.AptDeclaration otherScope = ((com.elrevia.velbero.apt.AptPosition)o).getScope();
				// Scopes match when they are the same object or the other scope's Equals accepts
				// this one; two null scopes match.
				return (object)scope == (object)otherScope || (otherScope != null && otherScope.Equals(scope));
			}
			return false;
		}

		public override int GetHashCode()
		{
			// The hash XORs the path hash, the scope hash and the start offset; a missing path or
			// scope contributes nothing.
			int hash = 0;
			if (path != null)
			{
				hash = path.GetHashCode();
			}
			if (scope != null)
			{
				hash = hash ^ scope.GetHashCode();
			}
			return hash ^ start;
		}

		public SciPosition(com.elrevia.velbero.apt.AptDeclaration scope, string path, int start, int end, string comment)
		{
			this.scope = scope;
			this.path = path;
			this.start = start;
			this.end = end;
			this.comment = comment;
		}

		public virtual com.elrevia.velbero.apt.AptPosition getSubposition(int offs, int length)
		{
			// For example, start 100, offs 5 and length 10 give the range 105 to 115.
			return new SciPosition(scope, path, start + offs, start + offs + length, comment);
		}

		public virtual int compareTo(object o)
		{
			com.elrevia.velbero.apt.AptPosition other = (com.elrevia.velbero.apt.AptPosition)o;
			string thisPath = getFilePath();
			string otherPath = other.getFilePath();
			if (thisPath != null && otherPath != null)
			{
				// Paths compare ordinally, then starts: for one path with starts 40 and 25, the
				// result is 15, so the first position sorts after the second.
				int result = string.CompareOrdinal(thisPath, otherPath);
				// Comparing two positions when either one has no path always returns 0.
				return result != 0 ? result : start - other.getStartOffset();
			}
			return 0;
		}

		public virtual string getComment()
		{
			return comment;
		}

		public virtual int getStartLine()
		{
			// Lines come from offsetToLine on the start and end offsets; both column methods
			// return 0.
			return offsetToLine(start);
		}

		public virtual int getEndLine()
		{
			return offsetToLine(end);
		}

		public virtual int getStartColumn()
		{
			return 0;
		}

		public virtual int getEndColumn()
		{
			return 0;
		}
	}

	private class SciDeclarationReference : com.elrevia.velbero.@internal.apt.AptDeclarationReference
	{
		/// <summary>
		/// The element can be null, as for the placeholder callee.
		/// </summary>
		protected com.tormera.openapi.sci.SciElement sciElement;
		protected SciToApt converter;

		public SciDeclarationReference(SciToApt converter, com.tormera.openapi.sci.SciElement sciDecl)
		{
			this.converter = converter;
			this.sciElement = sciDecl;
		}

		public override bool Equals(object o)
		{
			// Equal only when runtime types match exactly and both hold the same element by
			// reference, so a SciMethodReference and a SciDeclarationReference to one element
			// differ.
			return o != null && GetType() == o.GetType() && ((SciDeclarationReference)o).sciElement == sciElement;
		}

		public virtual string getQualifiedName()
		{
			return sciElement == null ? null : sciElement.getQualifiedName();
		}

		public override int GetHashCode()
		{
			// The hash comes from the element alone, or 0 for a null element.
			return sciElement == null ? 0 : sciElement.GetHashCode();
		}

		public virtual com.elrevia.velbero.apt.AptDeclaration getDeclaration()
		{
			// Resolution is lazy and goes through the public dispatcher, so repeated calls hit the
			// cache and return the same node.
			return converter.convertDeclaration((com.tormera.openapi.sci.SciObject)sciElement);
		}
	}

	private class SciMethodReference : SciDeclarationReference, com.elrevia.velbero.@internal.apt.AptMethodReference
	{
		public SciMethodReference(SciToApt converter, com.tormera.openapi.sci.SciOperation sciMethod) : base(converter, sciMethod)
		{
		}

		public virtual com.elrevia.velbero.apt.AptMethod getMethod()
		{
			// For the placeholder callee this returns null.
			return (com.elrevia.velbero.apt.AptMethod)getDeclaration();
		}
	}

	private class SciDelegateReference : SciDeclarationReference, com.elrevia.velbero.@internal.apt.AptMethodReference
	{
		public SciDelegateReference(SciToApt converter, com.tormera.openapi.sci.SciDelegate sciDelegate) : base(converter, sciDelegate)
		{
		}

		public virtual com.elrevia.velbero.apt.AptMethod getMethod()
		{
			// The dispatcher sends a kind 5 element to the delegate overload, which returns an
			// AptMethod.
			return (com.elrevia.velbero.apt.AptMethod)getDeclaration();
		}
	}

	private class SciVariableReference : SciDeclarationReference, com.elrevia.velbero.@internal.apt.AptVariableReference
	{
		public SciVariableReference(SciToApt converter, com.tormera.openapi.sci.SciVariable sciVariable) : base(converter, sciVariable)
		{
		}

		public virtual com.elrevia.velbero.apt.AptVariable getVariable()
		{
			// A member variable resolves through the 306 entry, so it is cached in objMap.
			return (com.elrevia.velbero.apt.AptVariable)getDeclaration();
		}
	}

	private class SciPropertyReference : SciDeclarationReference, com.elrevia.velbero.@internal.apt.AptPropertyReference
	{
		public SciPropertyReference(SciToApt converter, com.tormera.openapi.sci.SciAccessor sciAccessor) : base(converter, sciAccessor)
		{
		}

		public virtual com.elrevia.velbero.apt.AptProperty getProperty()
		{
			if (sciElement != null)
			{
				// The owner is converted through the property overload, which builds or returns
				// the property with both accessors.
				return converter.convertDeclaration(((com.tormera.openapi.sci.SciAccessor)sciElement).getContainingMember());
			}
			return null;
		}

		public override com.elrevia.velbero.apt.AptDeclaration getDeclaration()
		{
			// Overridden so that resolving this reference yields the accessor method, not the
			// property.
			return getMethod();
		}

		public virtual com.elrevia.velbero.apt.AptMethod getMethod()
		{
			com.elrevia.velbero.apt.AptProperty property = getProperty();
			if (property != null)
			{
				// Accessor kind 11 resolves to the getter; every other kind resolves to the
				// setter.
				return sciElement.getKind() != 11 ? property.getSetter() : property.getGetter();
			}
			return null;
		}
	}

	private class SciEventReference : SciDeclarationReference, com.elrevia.velbero.@internal.apt.AptEventReference
	{
		public SciEventReference(SciToApt converter, com.tormera.openapi.sci.SciAccessor sciAccessor) : base(converter, sciAccessor)
		{
		}

		public virtual com.elrevia.velbero.apt.AptEvent getEvent()
		{
			if (sciElement != null)
			{
				// The cast to SciElement selects the event overload instead of the property
				// overload.
				return converter.convertDeclaration((com.tormera.openapi.sci.SciElement)((com.tormera.openapi.sci.SciAccessor)sciElement).getContainingMember());
			}
			return null;
		}

		public override com.elrevia.velbero.apt.AptDeclaration getDeclaration()
		{
			// Overridden so that resolving this reference yields the add or remove method, not the
			// event.
			return getMethod();
		}

		public virtual com.elrevia.velbero.apt.AptMethod getMethod()
		{
			com.elrevia.velbero.apt.AptEvent aptEvent = getEvent();
			if (aptEvent != null)
			{
				// Kind 17 resolves to the add method; every other kind resolves to the remove
				// method.
				return sciElement.getKind() != 17 ? aptEvent.getRemoveMethod() : aptEvent.getAddMethod();
			}
			return null;
		}
	}

	private class DirectVariableReference : com.elrevia.velbero.@internal.apt.AptVariableReference
	{
		/// <summary>
		/// Settable after construction, as convertDeclaration does for initializer accesses built
		/// before their variable.
		/// </summary>
		internal com.elrevia.velbero.apt.AptVariable variable;

		public override bool Equals(object o)
		{
			// Equal when both hold the same variable object, or both hold null.
			return o is DirectVariableReference && (object)((DirectVariableReference)o).variable == (object)variable;
		}

		public override int GetHashCode()
		{
			return variable == null ? 0 : variable.GetHashCode();
		}

		internal DirectVariableReference(com.elrevia.velbero.apt.AptVariable variable)
		{
			this.variable = variable;
		}

		public virtual com.elrevia.velbero.apt.AptVariable getVariable()
		{
			return variable;
		}

		public virtual com.elrevia.velbero.apt.AptDeclaration getDeclaration()
		{
			return variable;
		}

		public virtual string getQualifiedName()
		{
			return variable.getQualifiedName();
		}
	}

	private class SciClassReference : SciDeclarationReference, com.elrevia.velbero.@internal.apt.AptClassReference
	{
		public SciClassReference(SciToApt converter, com.tormera.openapi.sci.SciClass sciClass) : base(converter, sciClass)
		{
		}

		public virtual com.elrevia.velbero.apt.AptClass getClassDeclaration()
		{
			// The resolved declaration is cast to AptClass.
			return (com.elrevia.velbero.apt.AptClass)getDeclaration();
		}
	}

	public partial class SciSourceAccessor : com.elrevia.velbero.@internal.apt.AptSourceAccessor
	{
		private SciToApt converter;

		public virtual com.elrevia.velbero.apt.AptClass[] getSubclasses(com.elrevia.velbero.@internal.apt.AptClassImpl aptClass)
		{
			// The class node's underlying object must be a SciClass.
			com.tormera.openapi.sci.SciClass sciClass = (com.tormera.openapi.sci.SciClass)aptClass.getUnderlyingObject();
			// The cached candidates are checked again against direct inheritance. Candidates that
			// fail are removed from the set so later calls skip them.
			java.util.HashSet candidates = (java.util.HashSet)converter.subclassMap[sciClass];
			if (candidates == null)
			{
				return m_noClasses;
			}
			int count = 0;
			com.elrevia.velbero.apt.AptClass[] result = new com.elrevia.velbero.apt.AptClass[candidates.size()];
			java.util.Iterator it = candidates.iterator();
			while (it.hasNext())
			{
				com.tormera.openapi.sci.SciClass candidate = (com.tormera.openapi.sci.SciClass)it.next();
				bool isSubclass = false;
				com.tormera.openapi.sci.@enum.SciInheritanceEnumeration inheritances = candidate.inheritances();
				while (inheritances.hasMoreElements())
				{
					com.tormera.openapi.sci.SciInheritance inheritance = inheritances.nextSciInheritance();
					if (((com.tormera.openapi.sci.SciReference)inheritance).getReferencedElement() == sciClass)
					{
						// Each confirmed subclass is converted through convertClass.
						result[count++] = converter.convertClass(candidate);
						isSubclass = true;
						break;
					}
				}
				if (!isSubclass)
				{
					// Removing through the iterator keeps the iteration valid while the set
					// shrinks.
					it.remove();
				}
			}
			// The result array is sized for every candidate, so it is trimmed to the number of
			// confirmed subclasses.
			if (count < result.Length)
			{
				com.elrevia.velbero.apt.AptClass[] trimmed = new com.elrevia.velbero.apt.AptClass[count];
				System.Array.Copy(result, 0, trimmed, 0, count);
				result = trimmed;
			}
			return result;
		}

		public virtual string getTypeName(com.elrevia.velbero.@internal.apt.AptTypeImpl type)
		{
			// The name is the written text of the type's underlying SciType.
			return ((com.tormera.openapi.sci.SciType)type.getUnderlyingObject()).getText();
		}

		public virtual string getName(com.elrevia.velbero.@internal.apt.AptDeclarationImpl aptObj)
		{
			object underlying = aptObj.getUnderlyingObject();
			// Elements, namespaces and files report their own names; any other underlying object
			// gives null.
			if (underlying is com.tormera.openapi.sci.SciElement)
			{
				return ((com.tormera.openapi.sci.SciElement)underlying).getName();
			}
			if (underlying is com.tormera.openapi.sci.SciNamespace)
			{
				return ((com.tormera.openapi.sci.SciNamespace)underlying).getName();
			}
			if (underlying is com.tormera.openapi.sci.SciFile)
			{
				return ((com.tormera.openapi.sci.SciFile)underlying).getName();
			}
			return null;
		}

		public virtual string getQualifiedName(com.elrevia.velbero.@internal.apt.AptDeclarationImpl aptObj)
		{
			// Only elements and namespaces have qualified names here; files give null.
			object underlying = aptObj.getUnderlyingObject();
			if (underlying is com.tormera.openapi.sci.SciElement)
			{
				return ((com.tormera.openapi.sci.SciElement)underlying).getQualifiedName();
			}
			if (underlying is com.tormera.openapi.sci.SciNamespace)
			{
				return ((com.tormera.openapi.sci.SciNamespace)underlying).getQualifiedName();
			}
			return null;
		}

		public virtual com.elrevia.velbero.apt.AptDeclaration getScope(com.elrevia.velbero.@internal.apt.AptDeclarationImpl aptObj)
		{
			com.tormera.openapi.sci.SciObject sciObj = (com.tormera.openapi.sci.SciObject)aptObj.getUnderlyingObject();
			// Scope follows the source structure: a nested class's scope is its containing class,
			// any other class's is its namespace package, and a namespace's is the model.
			if (sciObj is com.tormera.openapi.sci.SciClass)
			{
				com.tormera.openapi.sci.SciClass sciClass = (com.tormera.openapi.sci.SciClass)sciObj;
				if (sciClass.getContainingClass() != null)
				{
					return converter.convertClass(sciClass.getContainingClass());
				}
				return converter.convertPackage(sciClass.getContainingNamespace());
			}
			if (sciObj is com.tormera.openapi.sci.SciNamespace)
			{
				return converter.convertModel();
			}
			// Parameters belong to their owner, operations to their class, accessors to their
			// member; anything else uses its containing scope, each converted through the
			// dispatcher.
			if (sciObj is com.tormera.openapi.sci.SciParameter)
			{
				return converter.convertDeclaration((com.tormera.openapi.sci.SciObject)((com.tormera.openapi.sci.SciParameter)sciObj).getOwner());
			}
			if (sciObj is com.tormera.openapi.sci.SciOperation)
			{
				return converter.convertDeclaration((com.tormera.openapi.sci.SciObject)((com.tormera.openapi.sci.SciOperation)sciObj).getContainingClass());
			}
			if (sciObj is com.tormera.openapi.sci.SciAccessor)
			{
				return converter.convertDeclaration((com.tormera.openapi.sci.SciObject)((com.tormera.openapi.sci.SciAccessor)sciObj).getContainingMember());
			}
			if (sciObj != null)
			{
				return converter.convertDeclaration((com.tormera.openapi.sci.SciObject)sciObj.getContainingScope());
			}
			return null;
		}

		public virtual com.elrevia.velbero.apt.AptCompilationUnit getCompilationUnit(com.elrevia.velbero.@internal.apt.AptObjectImpl obj)
		{
			// An object without a containing file has no compilation unit.
			com.tormera.openapi.sci.SciFile file = ((com.tormera.openapi.sci.SciObject)obj.getUnderlyingObject()).getContainingFile();
			return file == null ? null : converter.convertCompilationUnit(file);
		}

		public virtual com.elrevia.velbero.apt.AptClass findClass(string name)
		{
			// The class is searched in the same depth-first order as the System.Exception lookup
			// in convertModel.
			com.tormera.openapi.sci.SciClass sciClass = findClass(converter.sciModel.projects(), name);
			return sciClass == null ? null : converter.convertClass(sciClass);
		}

		public virtual com.tormera.openapi.sci.SciClass findClass(com.tormera.openapi.sci.@enum.SciProjectEnumeration projects, string name)
		{
			while (projects.hasMoreElements())
			{
				com.tormera.openapi.sci.SciProject project = projects.nextSciProject();
				com.tormera.openapi.sci.SciClass sciClass = project.findClass(name);
				if (sciClass == null)
				{
					// Each project's dependencies are searched recursively before the next
					// project, so the first match in that depth-first order wins.
					sciClass = findClass(converter.sciModel.dependencies(project), name);
				}
				if (sciClass != null)
				{
					return sciClass;
				}
			}
			return null;
		}

		public virtual com.elrevia.velbero.apt.AptPackage[] getPackages()
		{
			// Kept in the order collected, so the packages, and the findings that follow them, come
			// in the same order in every run.
			System.Collections.Specialized.OrderedDictionary packages = new System.Collections.Specialized.OrderedDictionary();
			com.tormera.openapi.sci.@enum.SciProjectEnumeration projects = converter.sciModel.projects();
			while (projects.hasMoreElements())
			{
				com.tormera.openapi.sci.SciProject project = projects.nextSciProject();
				collectPackages(project.getRootNamespace(), packages);
				com.tormera.openapi.sci.@enum.SciProjectEnumeration dependencies = converter.sciModel.dependencies(project);
				while (dependencies.hasMoreElements())
				{
					collectPackages(dependencies.nextSciProject().getRootNamespace(), packages);
				}
			}
			com.elrevia.velbero.apt.AptPackage[] result = new com.elrevia.velbero.apt.AptPackage[packages.Count];
			packages.Values.CopyTo(result, 0);
			return result;
		}

		private void collectPackages(com.tormera.openapi.sci.SciNamespace sciNamespace, System.Collections.Specialized.OrderedDictionary packages)
		{
			// Each namespace's qualified name is written to debug output as it is visited.
			System.Diagnostics.Debug.WriteLine(sciNamespace.getQualifiedName());
			// Namespaces already collected are skipped, which stops repeat visits when projects
			// share dependencies.
			if (packages[sciNamespace] == null)
			{
				com.tormera.openapi.sci.@enum.SciNamespaceEnumeration children = sciNamespace.namespaces();
				// A namespace is entered before its children are visited, so every child is
				// converted and listed after its parent.
				packages[sciNamespace] = converter.convertPackage(sciNamespace);
				while (children.hasMoreElements())
				{
					collectPackages(children.nextSciNamespace(), packages);
				}
			}
		}

		public virtual com.elrevia.velbero.apt.AptPackage findPackage(string name)
		{
			// Namespaces are found in the same depth-first order as classes.
			com.tormera.openapi.sci.SciNamespace sciNamespace = findNamespace(converter.sciModel.projects(), name);
			return sciNamespace == null ? null : converter.convertPackage(sciNamespace);
		}

		private com.tormera.openapi.sci.SciNamespace findNamespace(com.tormera.openapi.sci.@enum.SciProjectEnumeration projects, string name)
		{
			while (projects.hasMoreElements())
			{
				com.tormera.openapi.sci.SciProject project = projects.nextSciProject();
				com.tormera.openapi.sci.SciNamespace sciNamespace = project.findNamespace(name);
				if (sciNamespace == null)
				{
					sciNamespace = findNamespace(converter.sciModel.dependencies(project), name);
				}
				if (sciNamespace != null)
				{
					return sciNamespace;
				}
			}
			return null;
		}

		public virtual com.elrevia.velbero.apt.AptCompoundStatement getMethodBody(com.elrevia.velbero.@internal.apt.AptMethodImpl method)
		{
			// The current method and the local map are swapped in for the body and restored
			// afterwards, so nested body conversions do not mix locals.
			com.elrevia.velbero.apt.AptMethod savedMethod = converter.m_aptMethod;
			System.Collections.Hashtable savedFieldMap = converter.fieldMap;
			converter.fieldMap = new System.Collections.Hashtable();
			converter.m_aptMethod = method;
			com.elrevia.velbero.apt.AptCompoundStatement body = converter.assignMap.getMethodBody(method);
			converter.m_aptMethod = savedMethod;
			converter.fieldMap = savedFieldMap;
			return body;
		}

		public virtual string getMethodSignature(com.elrevia.velbero.@internal.apt.AptMethodImpl method)
		{
			// Methods not built from an operation, such as delegates and initializers, have no
			// signature and give null.
			return !(method.getUnderlyingObject() is com.tormera.openapi.sci.SciOperation) ? null : ((com.tormera.openapi.sci.SciOperation)method.getUnderlyingObject()).getSignature();
		}

		public virtual com.elrevia.velbero.apt.AptComment getComment(com.elrevia.velbero.@internal.apt.AptObjectImpl aptObj, bool before)
		{
			com.tormera.openapi.sci.SciObject sciObj = (com.tormera.openapi.sci.SciObject)aptObj.getUnderlyingObject();
			if (sciObj == null)
			{
				return null;
			}
			// The language helper comes from the global model through SciModelAccess, chosen by
			// the object's language, not from the converter's model.
			com.tormera.openapi.sci.SciModel model = com.tormera.openapi.sci.SciModelAccess.getModel();
			com.tormera.openapi.sci.SciLanguageHelper helper = model.getLanguageHelper(sciObj.getLanguage());
			com.tormera.openapi.sci.SciComment sciComment = helper.getComment(sciObj, before);
			if (sciComment != null)
			{
				// The comment node receives this accessor, the source comment and its text.
				com.elrevia.velbero.apt.AptComment aptComment = new com.elrevia.velbero.@internal.apt.AptCommentImpl(this, sciComment, sciComment.getText());
				return aptComment;
			}
			return null;
		}

		public virtual com.elrevia.velbero.apt.AptPosition getPosition(com.elrevia.velbero.@internal.apt.AptObjectImpl aptObj)
		{
			com.tormera.openapi.sci.SciObject sciObj = (com.tormera.openapi.sci.SciObject)aptObj.getUnderlyingObject();
			// An object without a source object or without positions has no position.
			com.tormera.openapi.sci.SciTextPositions positions = sciObj == null ? null : sciObj.getPositions();
			if (positions == null)
			{
				return null;
			}
			int start = positions.getStartOffset();
			int end = positions.getEndOffset();
			com.tormera.openapi.sci.SciFile file = sciObj.getContainingFile();
			com.elrevia.velbero.apt.AptDeclaration scope = null;
			for (com.elrevia.velbero.apt.AptObject current = aptObj; current != null; current = current.getParent())
			{
				int kind = current.getKind();
				// The scope is the nearest ancestor, including the object itself, whose kind is
				// one of the declaration kinds listed. It is null when there is none.
				if (kind != com.elrevia.velbero.apt.AptObject.DELEGATE_DECLARATION && kind != com.elrevia.velbero.apt.AptObject.CLASS_DECLARATION && kind != com.elrevia.velbero.apt.AptObject.INTERFACE_DECLARATION && kind != com.elrevia.velbero.apt.AptObject.STRUCT_DECLARATION && kind != com.elrevia.velbero.apt.AptObject.ENUM_DECLARATION && kind != com.elrevia.velbero.apt.AptObject.PACKAGE_DECLARATION)
				{
					continue;
				}
				scope = (com.elrevia.velbero.apt.AptDeclaration)current;
				break;
			}
			string comment = null;
			// The position carries the content of the comment after the object, since before is
			// false.
			com.elrevia.velbero.apt.AptComment aptComment = aptObj.getComment(false);
			if (aptComment != null)
			{
				comment = aptComment.getContent();
			}
			// A position outside any file gets a null path, which makes it a non-source position.
			return new SciPosition(scope, file == null ? null : file.getQualifiedName(), start, end, comment);
		}

		public virtual int getLanguage(com.elrevia.velbero.@internal.apt.AptObjectImpl aptObj)
		{
			com.tormera.openapi.sci.SciObject sciObj = (com.tormera.openapi.sci.SciObject)aptObj.getUnderlyingObject();
			if (sciObj == null)
			{
				return -1;
			}
			string language = sciObj.getLanguage();
			if (language == null)
			{
				return -1;
			}
			if (language == "java")
			{
				return 1;
			}
			// The result is 1 for Java, 2 for C# or MSIL, 0 for any other language, and -1 when no
			// language is known.
			return language == "csharp" || language == "msil" ? 2 : 0;
		}

		public SciSourceAccessor(SciToApt converter)
		{
			this.converter = converter;
		}
	}
    }
    
}

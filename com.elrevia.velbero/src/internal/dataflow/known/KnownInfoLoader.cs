/*
 * Loads the XML catalogue of known library methods once, at construction, into two lookup tables.
 * One is keyed by qualified class name and one by namespace name, and each maps a method signature
 * to its XML element. After setModel registers the loader with the model, loadMethodDescription is
 * called for each analyzed method: it finds the matching element and builds a KnownMethod, whose
 * constructor attaches itself to the method as audit data. If the catalogue fails to parse, both
 * tables stay empty and every lookup finds nothing.
 */
using System;
using com.ms.vjsharp.cor;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.@internal.core;
using com.elrevia.velbero.util;

namespace com.elrevia.velbero.@internal.dataflow.known
{
  public class KnownInfoLoader
  {
    [JavaFlags(0x18)]
    public const String KNOWN_LIBRARY = "com/elrevia/velbero/internal/dataflow/known/knownLibrary.xml";
    [JavaFlags(0x18)]
    public const String METHOD_NODE_NAME = "method";
    [JavaFlags(0x18)]
    public const String CLASS_NODE_NAME = "class";
    [JavaFlags(0x18)]
    public const String NAMESPACE_NODE_NAME = "namespace";
    [JavaFlags(0x18)]
    public const String NAME_ATTRIBUTE = "name";
    [JavaFlags(0x18)]
    public const String SIGNATURE_ATTRIBUTE = "signature";
    [JavaFlags(0x18)]
    public const String SIDE_EFFECT_ATTRIBUTE = "sideeffect";
    [JavaFlags(0x18)]
    public const String INTERPRET_ATTRIBUTE = "interpret";
    [JavaFlags(0x18)]
    public const String MIN_VALUE_ATTRIBUTE = "minvalue";
    [JavaFlags(0x18)]
    public const String MAX_VALUE_ATTRIBUTE = "maxvalue";
    [JavaFlags(0x18)]
    public const String MAYBE_NULL_ATTRIBUTE = "maybenull";

    /// <summary>
    /// Maps a qualified class name to a map from signature to method element; only parseInfo fills
    /// it.
    /// </summary>
    private java.util.Map classMap;
    /// <summary>
    /// Maps a namespace name to the same kind of signature map, used for methods that have no
    /// declaring class.
    /// </summary>
    private java.util.Map namespaceMap;

    public KnownInfoLoader ()
    {
      classMap = new java.util.HashMap();
      namespaceMap = new java.util.HashMap();

      XMLParser parser = new XMLParser();
      // The resource path is resolved relative to this object; if parsing fails the maps stay
      // empty and the constructor does not throw.
      if (parser.parse(this, KNOWN_LIBRARY))
        parseInfo(parser);
      else 
      {
        if (ErrorLog.debug)
          ErrorLog.log(1,Messages.getString("KnownInfoLoader.Invalid_known_info_description_2")); //$NON-NLS-1$
      }
    }

    public virtual void setModel ( AptModel model )
    {
      // Only the AptModelImpl implementation accepts a provider; any other model is left
      // unchanged, so none of its methods gets catalogue data through this loader.
      if ((model is com.elrevia.velbero.@internal.apt.AptModelImpl))
        ((com.elrevia.velbero.@internal.apt.AptModelImpl)model).setKnownInfoProvider(this);
    }

    public virtual void loadMethodDescription ( AptMethod method )
    {
      AptClass declaringClass = method.getDeclaringClass();
      // Methods with a declaring class are looked up by the class's qualified name and then by the
      // exact signature string; a miss at either level leaves the method without data.
      if (declaringClass != null)
      {
        String qName = declaringClass.getQualifiedName();
        java.util.HashMap methodsMap = (java.util.HashMap)classMap.get(qName);
        if (methodsMap != null)
        {
          XMLParser.Element methodDesc = (XMLParser.Element)methodsMap.get( method.getSignature());
          if (methodDesc != null)
            loadMethodDescription(declaringClass, method, methodDesc);
        } 
      }
      else
      {
        AptPackage pckg = method.getPackage();
        // Free methods use the package name as key only when the package kind is 300; otherwise
        // the key stays the empty string set here.
        String qName = "";
        if (pckg != null && pckg.getKind() == AptObject.PACKAGE_DECLARATION ) 
          qName = pckg.getQualifiedName();
        java.util.HashMap methodsMap = (java.util.HashMap)namespaceMap.get(qName);
        if (methodsMap != null)
        {
          XMLParser.Element methodDesc = (XMLParser.Element)methodsMap.get(method.getSignature());
          if (methodDesc != null)
            loadMethodDescription(qName, method, methodDesc);
        } 
      }
    }

    private void loadMethodDescription ( AptClass type, AptMethod meth, XMLParser.Element methodDesc )
    {
      const Boolean SE_FULL = true;
      String methSignature    = methodDesc.getAttribute(SIGNATURE_ATTRIBUTE);
      String methSideEffect   = methodDesc.getAttribute(SIDE_EFFECT_ATTRIBUTE);
      String methInterpret    = methodDesc.getAttribute(INTERPRET_ATTRIBUTE);
      // For accessor signatures the data goes to the property's getter or setter instead of the
      // looked-up method. For example, "get_Length()" has p = 10, so Substring(4, 6) gives
      // "Length", and "get_Item(int)" is mapped to the indexer name "this".
      if (methSignature.StartsWith("get_") || methSignature.StartsWith("set_") )
      {
        int p = methSignature.IndexOf("(");
        String propName = null;
        if (p > 0)
          propName = methSignature.Substring(4, p - 4);
        else
          propName = methSignature.Substring(4);
        if (propName.Equals("Item"))
          propName = "this"; //$NON-NLS-1$
        // If no such property exists, or it lacks the matching accessor, meth stays the method
        // passed in.
        AptProperty prop = type.findProperty(propName, false);
        if (prop != null )
        {
          if (methSignature.StartsWith("get_") )
          {
            if (prop.getGetter() != null)
              meth = prop.getGetter();
          }
          else
          {
            if (prop.getSetter() != null)
              meth = prop.getSetter();
          }
        }
      }

      // XOR with true negates the test, so a side effect is assumed unless the attribute is
      // exactly "no"; interpretation is on only for exactly "yes". The new object is kept by the
      // method itself through setAuditData, so it needs no variable here.
      new KnownMethod(meth, "no".Equals(methSideEffect) ^ SE_FULL, "yes".Equals(methInterpret), methodDesc);  //$NON-NLS-1$ //$NON-NLS-2$	
    }

    private void loadMethodDescription ( String namespaceName, AptMethod meth, XMLParser.Element methodDesc )
    {
      const Boolean SE_FULL = true;
      String methSideEffect   = methodDesc.getAttribute(SIDE_EFFECT_ATTRIBUTE);
      String methInterpret    = methodDesc.getAttribute(INTERPRET_ATTRIBUTE);

      // Uses the same flag rules as the class overload, without remapping accessors to properties.
      new KnownMethod(meth, "no".Equals(methSideEffect) ^ SE_FULL, "yes".Equals(methInterpret), methodDesc);  //$NON-NLS-1$ //$NON-NLS-2$	
    }

    private void parseInfo ( XMLParser parser )
    {
      // Only direct class and namespace children of the known root are read; a missing root leaves
      // both maps empty.
      XMLParser.Element root = parser.getElement("/known"); //$NON-NLS-1$
      if (root != null)
      {
        XMLParser.Element classDesc;
        for (classDesc = root.getFirstElement(CLASS_NODE_NAME); classDesc != null; classDesc = classDesc.getNextElement(CLASS_NODE_NAME)) 
        {
          String name = classDesc.getAttribute(NAME_ATTRIBUTE);
          // A repeated class name replaces the earlier entry's methods; the two entries are not
          // merged.
          classMap.put(name, fillMethods(classDesc));
        }
        XMLParser.Element namespaceDesc;
        for (namespaceDesc = root.getFirstElement(NAMESPACE_NODE_NAME); namespaceDesc != null; namespaceDesc = namespaceDesc.getNextElement(NAMESPACE_NODE_NAME)) 
        {
          String name = namespaceDesc.getAttribute(NAME_ATTRIBUTE);
          namespaceMap.put(name, fillMethods(namespaceDesc));
        }
      }
    }

    private java.util.HashMap fillMethods ( XMLParser.Element desc )
    {
      java.util.HashMap result = new java.util.HashMap();
      for (XMLParser.Element e = desc.getFirstElement(METHOD_NODE_NAME); e != null
        ; e = e.getNextElement(METHOD_NODE_NAME)) 
      {
        // Entries are keyed by the raw signature attribute, so a lookup must match it character
        // for character; when a signature repeats, the last element wins.
        result.put(e.getAttribute(SIGNATURE_ATTRIBUTE), e);
      }
      return result;
    }
  }
}

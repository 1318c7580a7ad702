/*
 * Builds pattern facts from XML descriptions and turns a successful fact match into a pattern
 * element in the model. ParseFact takes the first child node as the root fact and recurses through
 * its children. Each node's element name selects a Fact subclass by reflection, and its role,
 * should, cardinality and selected attributes configure it. CreatePatternInstance runs a pattern
 * item's harvest fact against an entity and, unless every participant is already in wheres,
 * creates a "Pattern" child of the result with one "Pattern Link" per participant.
 */
using System;
using System.Collections;
using Elrevia.Together.OpenAPI3.DesignPatterns;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.InternalAPI.Util.XmlUtil;
using Elrevia.Together.DesignPatterns.Core.Harvesting;

internal class PatternHarvester //Factory
{
    //Mapping from fact name (type name without the "Fact" suffix) to fact C# Type
    private static Hashtable factTypes;

    private PatternHarvester()
    {
    }

    // patternを作るためのもの.
    public static bool CreatePatternInstance(Entity entity, Entity result, PatternItem props, ArrayList wheres)
    {
        Participants participants = new Participants();
        Fact fact = props.GetHarvestFact();
        if ((fact.accept(entity, participants)) && (result != null))
        {
            //already?
            bool flg = (wheres == null) ? true : false;
            if (!flg)
            {
                for (int i = 0; i < participants.Count; i++) {
                    if (!wheres.Contains(participants.GetEntity(i))) {
                        flg = true;
                        break;
                    }
                }
            }
            if (flg) {
                // The result is cast to Container, so a non-container result throws. A null
                // pattern from createChildEntity still returns true.
                Entity pattern = ((Container)result).createChildEntity("Pattern", null);
                if (pattern != null)
                {
                    pattern.setPropertyValue("PatternUPID", props.UPID);
                    pattern.setPropertyValue("$name", props.Name);
                    for (int i = 0; i < participants.Count; i++)
                    {
                        String role = participants.GetRole(i);
                        Entity src = participants.GetEntity(i);
                        // Each link comes from a fresh template carrying the pattern ID as Source,
                        // the participant ID as Destination and the role in its ElementProperties
                        // table; the role is set again on the created link.
                        Entity temp = pattern.getModel().createEntityTemplate();
                        Hashtable properties = new Hashtable();
                        temp.setObjectPropertyValue("ElementProperties", properties);
                        temp.setPropertyValue("Source", pattern.getUniqueName().getID().ToString());
                        temp.setPropertyValue("Destination", src.getUniqueName().getID().ToString());
                        properties["@supplierRole"] = role; //for @linkrole
                        Entity link = ((Container)pattern).createChildEntity("Pattern Link", temp);
                        link.setPropertyValue("@supplierRole", role);
                    }
                }
                return true;
            }
        }
        return false;
    }

    // xmlからpropsを作るためのもの．

    public static Fact ParseFact(XDocNode doc)
    {
        XDocNodes nodes = doc.GetChilds();
        if (nodes.Count > 0)
        {
            // Only the first child becomes the root and its siblings are ignored. An unknown root
            // element name yields null.
            XDocNode node = nodes[0];
            Fact fact = CreateFact(node);
            if (fact != null)
            {
                ParseChildFacts(node, fact);
                return fact;
            }
        }
        return null;
    }

    private static void ParseChildFacts(XDocNode doc, Fact parent)
    {
        XDocNodes nodes = doc.GetChilds();
        for (int i = 0; i < nodes.Count; i++)
        {
            XDocNode node = nodes[i];
            Fact fact = CreateFact(node);
            if (fact != null)
            {
                parent.addChild(fact);
                // A child whose element name maps to no Fact type is dropped together with its
                // whole subtree.
                ParseChildFacts(node, fact);
            }
        }
    }

    private static Hashtable ParseProperties(XDocNode doc)
    {
        Hashtable fprops = new Hashtable();
        String name = doc.GetAttribute("name");
        if (name != null && name.Length > 0)
        {
            fprops.Add("$name", name);
        }
        name = doc.GetAttribute("abstract");
        if (name != null && name.Length > 0)
        {
            // A flag counts as true only for the exact text "1", and any other non-empty value is
            // stored as "False". An absent or empty attribute leaves the key out.
            if ("1".Equals(name))
                fprops.Add("$abstract", bool.TrueString);
            else
                fprops.Add("$abstract", bool.FalseString);
        }
        name = doc.GetAttribute("static");
        if (name != null && name.Length > 0)
        {
            if ("1".Equals(name))
                fprops.Add("Static", bool.TrueString);
            else
                fprops.Add("Static", bool.FalseString);
        }
        name = doc.GetAttribute("visibility");
        if (name != null && name.Length > 0)
        {
            fprops.Add("Visibility", name);
        }
        name = doc.GetAttribute("return");
        if (name != null && name.Length > 0)
        {
            fprops.Add("ReturnTypeName", name);
        }
        return fprops;
    }

    private static Fact CreateFact(XDocNode doc)
    {
        String _typeName = doc.Name;
        String _role = doc.GetAttribute("role");
        if (_role == null || _role.Length == 0)
            _role = null;
        String should = doc.GetAttribute("should");
        bool shouldFlag = false;
        if (should != null && should.Length > 0)
        {
            // A non-empty should attribute replaces the role and selects the two-argument
            // constructor; for example, role="a" should="b" gives role "b" with the flag set.
            _role = should;
            shouldFlag = true;
        }
        Fact fact = InstantiateFact(_typeName, _role, shouldFlag);
        if (fact != null)
        {
            Hashtable _facacts = ParseProperties(doc);
            // Properties are assigned only when at least one attribute was found; otherwise the
            // fact's Properties is left untouched.
            if (_facacts.Count > 0)
                fact.Properties = _facacts;
            String _c = doc.GetAttribute("cardinality");
            if (_c != null && _c.Length > 0)
                fact.Cardinality = _c;
        }
        return fact;
    }

    private static Fact InstantiateFact(String factTypeName, String role, bool shouldFlag)
    {
        Type factType = FindFactType(factTypeName);
        if (factType == null)
            return null;
        Fact fact = null;
        try
        {
            //Get the parameter information of the given Fact class constructor.
            //コンストラクタ
            System.Reflection.ConstructorInfo[] infos = factType.GetConstructors();
            // With no role, a one-parameter constructor is invoked with null. The loops do not
            // stop at the first match, so when several constructors match, the last one in
            // GetConstructors order is used.
            if (role == null)
            {
                for (int i = 0; i < infos.Length; i++)
                {
                    //Get all parameter information of the given constructor.
                    //コンストラクタのパラメータ一覧を取得する                    
                    System.Reflection.ParameterInfo[] parms = infos[i].GetParameters();
                    //Constructor taking the role only.
                    if (parms.Length == 1)
                    {
                        fact = infos[i].Invoke(new object[] { null }) as Fact;
                    }
                }
            }
            else
            {
                if (shouldFlag)
                {
                    for (int i = 0; i < infos.Length; i++)
                    {
                        System.Reflection.ParameterInfo[] parms = infos[i].GetParameters();
                        if (parms.Length == 2)
                        {
                            fact = infos[i].Invoke(new object[] { role, shouldFlag }) as Fact;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < infos.Length; i++)
                    {
                        System.Reflection.ParameterInfo[] parms = infos[i].GetParameters();
                        if (parms.Length == 1)
                        {
                            fact = infos[i].Invoke(new object[] { role }) as Fact;
                        }
                    }
                }
            }
        }
        catch (Exception)
        {
        }
        // Exceptions from reflection or a constructor are discarded here. The result is null or
        // the last instance that was created.
        return fact;
    }

    //Fact名からFactのタイプ名を索く.
    private static Type FindFactType(string factName)
    {
        InitializeFactTypes();
        return factTypes[factName] as Type;
    }

    //初期化
    private static void InitializeFactTypes()
    {
        // The table is built once and then reused. Only direct subclasses of Fact in Fact's own
        // namespace and module are registered.
        if (factTypes != null)
            return;
        factTypes = new Hashtable();
        Type castType = typeof(Fact);
        System.Reflection.Module m = castType.Module;
        Type[] types = m.GetTypes();
        foreach (Type tp in types)
        {
            if (castType.Namespace.Equals(tp.Namespace) && castType.Equals(tp.BaseType))
            {
                // The key drops the last four characters, so TypeFact becomes Type, and XML
                // element names are matched against these keys.
                string key = tp.Name.Substring(0, tp.Name.Length - 4);
                factTypes[key] = tp;
            }
        }
    }
}

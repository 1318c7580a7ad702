/*
 * Decides whether a model element is shown, by checking its $metaclass property against an
 * exclusion set built once in the static constructor. The set always holds "Project" plus each
 * non-empty name from the semicolon-separated ExcludeMetaclasses option; only the keys matter.
 */
using System;
using System.Collections;
using Elrevia.Together.OpenAPI3.Model.Elements;
using CaliberRmTgNet;

class MetaclassFilter
{
    private static Hashtable MetaclassExcludeSet;

    static MetaclassFilter()
    {
        MetaclassExcludeSet = new Hashtable();
        MetaclassExcludeSet.Add("Project", null);

        string prop = Config.GetInstance().GetProperty("ExcludeMetaclasses", "");
        string[] metas = StringUtils.Split(prop);
        foreach(string mn in metas)
        {
            // Doubled or trailing semicolons give empty entries, so "A;;B;" adds only A and B.
            if(mn == null || mn.Length == 0)
                continue;

            // The indexer overwrites a duplicate name, so a repeated entry in the option is
            // stored once.
            MetaclassExcludeSet[mn] = null;
            Logger.GetInstance().Debug(null, "meta exclude '" + mn + "'");
        }
    }

    public static bool IsIncluded(Element elem)
    {
        // A null element counts as excluded.
        if(elem == null)
            return false;

        string metaclass = elem.getPropertyValue(("$metaclass"));
        return !MetaclassExcludeSet.Contains(metaclass);
    }
}

/*
 * Holds static lookup tables about model metaclasses and properties, all built once by the static
 * constructor. Link metaclasses, container node metaclasses, property identifiers and metaclass
 * keys are copied from MetaInfoConverter and MetaclassLists, while the small name lists and the
 * cardinality set are fixed in code. The public methods only read these tables, and nothing
 * changes them after construction. An exception while loading surfaces as a
 * TypeInitializationException on first use of the class.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using Elrevia.Together.DesignPatterns.MetaInfo;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;

internal class MetaInfoRegistry {
    /// <summary>
    /// Used as a set, with each key mapped to itself. StringDictionary stores keys in lower case,
    /// so lookups here and in knownNames ignore case.
    /// </summary>
    private static StringDictionary linkMetaclasses;
    private static StringCollection ignoredLinkNames;
    private static StringCollection parentNames;
    private static StringCollection roleNames;
    private static StringCollection identityNames;
    private static Hashtable propertyNamesById;
    private static Hashtable persistentIdsByName;
    private static Hashtable booleanProperties;
    /// <summary>
    /// This map and keysByMetaclass are inverse maps filled together by AddMetaclass. Keys and
    /// metaclass names must each be unique, since Hashtable.Add throws on a duplicate.
    /// </summary>
    private static Hashtable metaclassesByKey;
    private static Hashtable keysByMetaclass;
    private static StringDictionary knownNames;
    private static StringCollection cardinalityProperties;

    static MetaInfoRegistry() {
        linkMetaclasses = new StringDictionary();
        ignoredLinkNames = new StringCollection();
        parentNames = new StringCollection();
        roleNames = new StringCollection();
        identityNames = new StringCollection();
        // The Hashtable fields start null and are created by the Load methods below, which must
        // run before any getter reads them.
        propertyNamesById = null;
        persistentIdsByName = null;
        booleanProperties = null;
        metaclassesByKey = null;
        keysByMetaclass = null;
        knownNames = new StringDictionary();
        cardinalityProperties = new StringCollection();
        IDictionary hash = MetaInfoConverter.LinkMetaclasses;
        IDictionaryEnumerator it = hash.GetEnumerator();
        while (it.MoveNext()) {
            // Only the keys of the converter's dictionary are kept; its values are ignored.
            linkMetaclasses[it.Key as String] = it.Key as String;
        }

        ignoredLinkNames.Add("parent");
        ignoredLinkNames.Add("shapetype");

        parentNames.Add("parent");

        roleNames.Add("client");
        roleNames.Add("supplier");

        identityNames.Add("upid");
        identityNames.Add("parent");

        foreach (string name in MetaclassLists.GetContainerNodeMetaclasses()) {
            // StringDictionary.Add throws on a repeated name. Because keys are compared without
            // case, two names that differ only in case also collide.
            knownNames.Add(name, name);
        }

        LoadProperties();
        LoadMetaclasses();
        LoadCardinalities();
    }

    public static bool IsLinkMetaclass(string sLinkMetaclass) {
        return (linkMetaclasses.ContainsKey(sLinkMetaclass));
    }

    public static StringEnumerator GetIgnoredLinkNames() {
        return (ignoredLinkNames.GetEnumerator());
    }

    public static StringEnumerator GetParentNames() {
        return (parentNames.GetEnumerator());
    }

    public static StringEnumerator GetRoleNames() {
        return (roleNames.GetEnumerator());
    }

    public static StringEnumerator GetIdentityNames() {
        return (identityNames.GetEnumerator());
    }

    public static string GetPropertyName(string sPersistentId) {
        // Hashtable.ContainsKey throws on a null key, so callers must pass a non-null id; an
        // unknown id gives null.
        if (propertyNamesById.ContainsKey(sPersistentId)) {
            return (propertyNamesById[sPersistentId] as string);
        }
        return (null);
    }

    public static string GetPersistentId(string sPropertyName) {
        if (persistentIdsByName.ContainsKey(sPropertyName)) {
            return (persistentIdsByName[sPropertyName] as string);
        }
        return (null);
    }


    public static bool IsBooleanProperty(string sPersistentId) {
        return (booleanProperties.ContainsKey(sPersistentId));
    }

    public static string GetMetaclass(string sPersistentId) {
        if (metaclassesByKey.ContainsKey(sPersistentId)) {
            return (metaclassesByKey[sPersistentId] as string);
        }
        return (null);
    }

    public static string GetKeyByMetaclass(string sMetaclass) {
        if (keysByMetaclass.ContainsKey(sMetaclass)) {
            return (keysByMetaclass[sMetaclass] as string);
        }
        return (null);
    }

    public static bool IsKnownName(string sName) {
        return (knownNames.ContainsKey(sName));
    }

    public static bool HasLinkCardinality(string sMetaclass, string sPropertyName) {

        if (IsLinkMetaclass(sMetaclass)) {
            if (cardinalityProperties.Contains("link" + sPropertyName)) {
                return true;
            }
        }
        return (cardinalityProperties.Contains(sMetaclass + sPropertyName));
    }

    private static void AddProperty(string sPersistentId, string sPropertyName, bool bIsBoolean) {
        // The name and id maps use the indexer, so a repeated id or name overwrites the earlier
        // entry, while booleanProperties.Add throws on a repeated boolean id.
        propertyNamesById[sPersistentId] = sPropertyName;
        persistentIdsByName[sPropertyName] = sPersistentId;
        if (bIsBoolean) {
            booleanProperties.Add(sPersistentId, sPropertyName);
        }
    }

    private static void LoadProperties() {
        propertyNamesById = new Hashtable();
        persistentIdsByName = new Hashtable();
        booleanProperties = new Hashtable();

        ICollection collection = MetaInfoConverter.AllProperties;
        System.Collections.IEnumerator it = collection.GetEnumerator();
        while (it.MoveNext()) {
            Elrevia.Together.OpenAPI3.DesignPatterns.Templet.IPatternMetaProperty pmp = it.Current as Elrevia.Together.OpenAPI3.DesignPatterns.Templet.IPatternMetaProperty;
            // Only BooleanProperty instances are recorded as boolean; every other property goes in
            // with the flag false.
            if (pmp is Elrevia.Together.OpenAPI3.DesignPatterns.Templet.BooleanProperty) {
                AddProperty(pmp.PersistentId, pmp.Name, true);
            } else {
                AddProperty(pmp.PersistentId, pmp.Name, false);
            }
        }
    }


    private static void AddMetaclass(string sKey, string sMetaclass) {
        metaclassesByKey.Add(sKey, sMetaclass);
        keysByMetaclass.Add(sMetaclass, sKey);
    }

    private static void LoadMetaclasses() {
        metaclassesByKey = new Hashtable();
        keysByMetaclass = new Hashtable();

        IDictionary dict = MetaInfoConverter.AllMetaclasses;
        IDictionaryEnumerator it = dict.GetEnumerator();
        while (it.MoveNext()) {
            AddMetaclass(it.Key as String, it.Value as String);
        }
    }

    private static void LoadCardinalities() {
        cardinalityProperties.Add("link$name");
        cardinalityProperties.Add("Extends Link@clientCardinality");
        cardinalityProperties.Add("Extends Link@supplierCardinality");
        cardinalityProperties.Add("Generalization Link@clientCardinality");
        cardinalityProperties.Add("Generalization Link@supplierCardinality");
        cardinalityProperties.Add("Implementation Link@clientCardinality");
        cardinalityProperties.Add("Implementation Link@supplierCardinality");
        cardinalityProperties.Add("Note Link@clientCardinality");
        cardinalityProperties.Add("Note Link@supplierCardinality");
    }
}

using System.Collections;
using Elrevia.Together.OpenAPI3.DesignPatterns;

namespace Elrevia.Together.DesignPatterns.MetaInfo
{
    public class MetaInfoConverter
    {
        /// <summary>
        /// Gets the pattern meta information.
        /// </summary>
        /// <value>The pattern meta information.</value>
        public static PatternMetaInfo PatternMetaInfo
        {
            get
            {
                // The cast assumes the manager behind PatternManagerAccess is a PatternManager,
                // and "as" yields null if its PatternMetaInfo is another type, so every getter
                // below would then throw on metaInfo.Count.
                return ((PatternManager)PatternManagerAccess.Manager).PatternMetaInfo as PatternMetaInfo;
            }
        }

        /// <summary>
        /// Gets the array of all diagram metaclass names.
        /// </summary>
        /// <value>The diagram metaclasses.</value>
        public static string[] DiagramMetaclasses
        {
            get
            {
                // Each getter re-reads the meta info and builds a new collection, so callers get a
                // fresh copy that later registrations do not update.
                PatternMetaInfo metaInfo = PatternMetaInfo;
                ArrayList diagram = new ArrayList();
                //Collect diagram metaclass names
                for (int i = 0; i < metaInfo.Count; i++)
                {
                    if (metaInfo[i].IsDiagram)
                    {
                        diagram.Add(metaInfo[i].Metaclass);
                    }
                }
                return (string[])diagram.ToArray(typeof(string));
            }
        }

        /// <summary>
        /// Gets the array of all container node metaclass names
        /// </summary>
        /// <value>The container node metaclasses.</value>
        public static string[] ContainerNodeMetaclasses
        {
            get
            {
                PatternMetaInfo metaInfo = PatternMetaInfo;
                ArrayList container = new ArrayList();
                //Collect container node metaclass names
                for (int i = 0; i < metaInfo.Count; i++)
                {
                    // Diagrams can also be containers; they are excluded here so a metaclass
                    // appears in only one of the two arrays.
                    if (!metaInfo[i].IsDiagram && metaInfo[i].IsContainer)
                    {
                        container.Add(metaInfo[i].Metaclass);
                    }
                }
                return (string[])container.ToArray(typeof(string));
            }
        }

        /// <summary>
        /// Gets the link metaclass names.
        /// </summary>
        /// <value>The link metaclasses.</value>
        public static IDictionary LinkMetaclasses
        {
            get
            {
                PatternMetaInfo metaInfo = PatternMetaInfo;
                Hashtable link = new Hashtable();
                //Collect link metaclass names
                for (int i = 0; i < metaInfo.Count; i++)
                {
                    if (metaInfo[i].IsLink)
                    {
                        // Only the keys matter and the value is always an empty string;
                        // Hashtable.Add throws if two entries share a metaclass name.
                        link.Add(metaInfo[i].Metaclass, "");
                    }
                }
                return link;
            }
        }

        /// <summary>
        /// Gets the created metaclass names.
        /// </summary>
        /// <value>The created metaclasses.</value>
        public static IDictionary CreatedMetaclasses
        {
            get
            {
                PatternMetaInfo metaInfo = PatternMetaInfo;
                Hashtable created = new Hashtable();
                //Collect non-diagram metaclass names
                for (int i = 0; i < metaInfo.Count; i++)
                {
                    if (!metaInfo[i].IsDiagram)
                    {
                        // Holds every non-diagram metaclass, so containers and links are included
                        // as well.
                        created.Add(metaInfo[i].Metaclass, "");
                    }
                }
                return created;
            }
        }

        /// <summary>
        /// IDictionary, whose key is metaclass name, value is persistent id.
        /// </summary>
        /// <value>All metaclasses.</value>
        public static IDictionary AllMetaclasses
        {
            get
            {
                PatternMetaInfo metaInfo = PatternMetaInfo;
                Hashtable created = new Hashtable();
                //Collect all metaclass names
                for (int i = 0; i < metaInfo.Count; i++)
                {
                    // Keyed by metaclass name, so a duplicate name throws ArgumentException
                    // instead of replacing the first persistent id.
                    created.Add(metaInfo[i].Metaclass,
                    metaInfo[i].PersistentId);
                }
                return created;
            }
        }

        /// <summary>
        /// Gets all properties, unique by name
        /// </summary>
        /// <value>All properties.</value>
        public static ICollection AllProperties
        {
            get
            {
                PatternMetaInfo metaInfo = PatternMetaInfo;
                Hashtable properties = new Hashtable();
                //Collect all properties
                for (int i = 0; i < metaInfo.Count; i++)
                {
                    for (int j = 0; j < metaInfo[i].Count; j++)
                    {
                        string key = metaInfo[i][j].Name;
                        // The first property seen with a name wins; for example, if two
                        // metaclasses each define "Name", only the earlier one's entry is
                        // returned.
                        if (!properties.ContainsKey(key))
                        {
                            properties[key] = metaInfo[i][j];
                        }
                    }
                }
                // Hashtable does not keep insertion order, so the order of the returned values is
                // not defined.
                return properties.Values;
            }
        }
    }
}

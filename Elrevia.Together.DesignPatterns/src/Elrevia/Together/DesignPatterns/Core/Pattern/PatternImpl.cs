/*
 * Serves as the base for pattern implementations and keeps per-instance state: a string-keyed
 * property table, an error list, the resolved container entity and the input parameters. CanApply
 * first resolves the container from the "$container" ID and then copies input parameters into the
 * table, so Apply and the entity accessors depend on that order. Entities held in the table are
 * looked up either by numeric ID or, for string values, by name among the container parent's
 * children. Errors accumulate as PatternError objects read back through ErrorCount and GetError.
 */
using System;
using System.Collections;
using Elrevia.Together.OpenAPI3.DesignPatterns;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;

namespace Elrevia.Together.DesignPatterns.Core.Pattern
{
    public abstract partial class PatternImpl : IPattern
    {
        //For parameters.
        private Hashtable properties;
        //Container element of pattern instance.
        private Entity container;
        //Error information.
        private ArrayList errors;
        //Input parameters of pattern.
        private InputParameterContainer inputParameters;

        public PatternImpl()
        {
            Initialize();
        }

        /// <summary>
        /// Resets all state. The error list is also published in the property table under
        /// "$out_errors", so errors added later show through that key without reassigning it.
        /// </summary>
        internal void Initialize()
        {
            properties = new Hashtable();
            errors = new ArrayList();
            properties["$out_errors"] = errors;
            container = null;
            inputParameters = new InputParameterContainer();
        }

        internal InputParameterContainer InputParameters()
        {
            return inputParameters;
        }

        public Hashtable GetProperties()
        {
            return properties;
        }

        abstract internal IPatternConfig Header { get; }

        abstract public String UPID { get; }

        public virtual bool Prepare()
        {
            return true;
        }

        public virtual bool CanApply()
        {
            // Container lookup runs before parameters are copied. If it fails, the parameters
            // never reach the table and one error is recorded.
            if (!FindContainer())
                return false;
            if (!SetInputParameters())
                return false;
            return true;
        }

        public abstract bool Apply();

        protected void addReference(Entity result)
        {
            if (ClassDiagram == null || result == null)
                return;
            // Only a class diagram that implements ReferenceCollection receives the reference; any
            // other diagram is skipped without an error.
            if (ClassDiagram is ReferenceCollection)
                ((ReferenceCollection)ClassDiagram).addReference(result, null);
        }

        private bool FindContainer()
        {
            //Get container unique ID.
            Object o = properties["$container"];
            if (o == null)
            {
                AddError(ErrorSeverity.Error, PatternResources.GetString("$error_pattern_container_is_null"), "");
                return false;
            }
            // The stored value must be a boxed int, otherwise this unboxing throws
            // InvalidCastException.
            int id = (int)o;
            container = ModelAccess.getInstance().findElement(id) as Entity;
            if (container == null)
            {
                AddError(ErrorSeverity.Error, PatternResources.GetFormattedString("$error_pattern_find_container", "" + id), "");
                return false;
            }
            return true;
        }

        /*
         *utilities 
         */

        protected Entity Container
        {
            get
            {
                return container;
            }
        }

        protected Entity Client
        {
            get
            {
                return GetEntity("$in_linkclient");
            }
        }

        protected Entity Supplier
        {
            get
            {
                return GetEntity("$in_linksupplier");
            }
        }

        protected Entity ClassDiagram
        {
            get
            {
                return GetEntity("$class_diagram");
            }
        }

        //Ajout d'in erreur à la liste des erreurs .
        internal void AddError(ErrorSeverity type, string msg, string param)
        {
            errors.Add(new PatternError(type, UPID, msg, GetType().FullName, param));
        }

        /*
         * 
         * 以下パラメータ取得．
         * 
         */

        //Set the parameter to the properties hashtable.
        private bool SetInputParameters()
        {
            for (int i = 0; i < InputParameters().InputParametersCount; i++)
            {
                IInputParameter param = InputParameters().getInputParameter(i);
                // A later parameter with the same name overwrites an earlier one, and any value
                // already stored under that name is replaced.
                properties[param.Name] = param.Value;
            }
            return true;
        }

        

        protected Entity GetEntity(String key)
        {
            Object o = properties[key];
            if (o == null)
                return null;
            //import時，しかも1個lで他参加Entityは
            if (o is String)
            {
                String elementName = o as String;
                // A string value is a name searched among the children of the container's parent.
                // This path therefore needs the container set by CanApply beforehand and a parent
                // that is a Container. The first child whose "$name" matches is returned, and no
                // match gives null.
                Entity parent = container.getParent();
                EntityEnumeration enumeration = ((Container)parent).childEntities();
                while (enumeration.hasMoreElements())
                {
                    Entity e = enumeration.next();
                    if (elementName.Equals(e.getPropertyValue("$name")))
                    {
                        return e;
                    }
                }
            }
            else
            {
                int id = (int)o;
                Entity entity = ModelAccess.getInstance().findElement(id) as Entity;
                return entity;
            }
            return null;
        }

        public int ErrorCount
        {
            get
            {
                return errors.Count;
            }
        }

        //返すのは浅いだけでいいと思う．
        internal PatternError GetError(int index)
        {
            return errors[index] as PatternError;
        }
    }
}

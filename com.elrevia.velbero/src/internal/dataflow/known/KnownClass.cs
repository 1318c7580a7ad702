/*
 * Attaches per-class audit data to a model class declaration and caches one instance there, so
 * repeated lookups by name share it. Each instance also tries to load a runtime class of the same
 * name and collects the method entries added to it.
 */
using System.Collections;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.util;

namespace com.elrevia.velbero.@internal.dataflow.known
{
	public class KnownClass : com.elrevia.velbero.apt.AptAuditData
	{
        /// <summary>
        /// Resolves the runtime class by name; when it cannot be found, metaObject is null and the
        /// exception does not escape.
        /// </summary>
        private KnownClass(com.elrevia.velbero.apt.AptClass astTypeValue, string nameValue)
        {
            astType = astTypeValue;
            name = nameValue;
            methods = new com.elrevia.velbero.util.SafeArrayList();
            try
            {
                metaObject = java.lang.Class.forName(nameValue);
            }
            catch (java.lang.ClassNotFoundException)
            {
                metaObject = null;
            }
        }
        /// <summary>
        /// Returns null when the model has no class of that name. Otherwise it returns the audit
        /// data already attached to the declaration, or creates and attaches a new instance, so
        /// later calls for the same class get the same object.
        /// </summary>
        public static KnownClass getFor(com.elrevia.velbero.apt.AptModel model, string nameValue)
        {
            com.elrevia.velbero.apt.AptClass aptClass = model.findClass(nameValue);
            if (aptClass == null)
            {
                return null;
            }
            KnownClass known = ((KnownClass)(((com.elrevia.velbero.apt.AptDeclaration)(aptClass)).getAuditData(java.lang.Class.FromType(typeof(KnownClass)))));
            if (known == null)
            {
                known = new KnownClass(aptClass, nameValue);
				((com.elrevia.velbero.apt.AptDeclaration)(aptClass)).setAuditData(known);
            }
            return known;
        }
        /// <summary>
        /// Leaves astType, name and metaObject null; only the methods list is set.
        /// </summary>
        public KnownClass()
        {
            methods = new com.elrevia.velbero.util.SafeArrayList();
        }
        public virtual void addMethod(KnownMethod m)
        {
            methods.add(m);
        }
        /// <summary>
        /// Null when no runtime class of this name could be loaded.
        /// </summary>
        public virtual java.lang.Class getMetaObject()
        {
            return metaObject;
        }
        public com.elrevia.velbero.apt.AptClass getAstType()
        {
            return astType;
        }
        public string getName()
        {
            return name;
        }
        private com.elrevia.velbero.apt.AptClass astType = null;
        private string name = null;
        private com.elrevia.velbero.util.SafeArrayList methods;
        private java.lang.Class metaObject;
	}
}

/*
 * Holds a group of child parameters inside one parameter, so that one setting can contain other
 * settings. Every list operation is passed on to a private ParameterRegistry created in the
 * constructor. The id, name, languages and platform come from the Parameter base. The list has no
 * text value of its own: setValue always refuses input, and its string value is built from the
 * children's values.
 */
namespace com.elrevia.velbero.@internal.core {
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/core/IListParameter;")]
    public class ListParameter : com.elrevia.velbero.@internal.core.Parameter, com.elrevia.velbero.core.IListParameter {
        /// <summary>
        /// Created in each constructor and replaced in MemberwiseClone; every read and change of
        /// the children goes through it.
        /// </summary>
        private com.elrevia.velbero.@internal.core.ParameterRegistry @params;

        /// <summary>
        /// values must not be null, since its Length is read. Each entry goes through addParameter,
        /// so the registry decides how duplicates are handled. The platform is always null here.
        /// </summary>
        public ListParameter(string id, string name, com.elrevia.velbero.core.IParameter[] values, string languages) : 
                base(id, name, languages, null) {
            this.@params = new com.elrevia.velbero.@internal.core.ParameterRegistry();
            for (int i = 0; i < values.Length; i++) {
                this.@params.addParameter(values[i]);
            }
        }

        /// <summary>
        /// Leaves languages at -1 and platform null, as the two-argument base constructor sets
        /// them.
        /// </summary>
        public ListParameter(string id, string name, com.elrevia.velbero.core.IParameter[] values) : 
                base(id, name) {
            this.@params = new com.elrevia.velbero.@internal.core.ParameterRegistry();
            for (int i = 0; i < values.Length; i++) {
                this.@params.addParameter(values[i]);
            }
        }

        public override int getType() {
            return 5;
        }

        /// <summary>
        /// Always returns false and changes nothing, because a list gets its content from child
        /// parameters and not from text.
        /// </summary>
        public override bool setValue(string newValue) {
            return false;
        }

        public virtual bool addParameter(com.elrevia.velbero.core.IParameter par) {
            return this.@params.addParameter(par);
        }

        public virtual com.elrevia.velbero.core.IParameter[] getParameters(bool includeHidden) {
            return this.@params.getParameters(includeHidden);
        }

        public virtual com.elrevia.velbero.core.IParameter getParameter(string id, int type) {
            return this.@params.getParameter(id, type);
        }

        public virtual bool removeParameter(string id) {
            return this.@params.removeParameter(id);
        }

        public virtual void clear() {
            this.@params.clear();
        }

        public virtual bool getBooleanValue(string id, bool defaultValue) {
            return this.@params.getBooleanValue(id, defaultValue);
        }

        public virtual long getIntegerValue(string id, long defaultValue) {
            return this.@params.getIntegerValue(id, defaultValue);
        }

        public virtual string getStringValue(string id, string defaultValue) {
            return this.@params.getStringValue(id, defaultValue);
        }

        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        public override object MemberwiseClone() {
            // The base clone still refers to this object's registry, so that field on the copy is
            // replaced with a clone of the registry.
            com.elrevia.velbero.@internal.core.ListParameter copy = (com.elrevia.velbero.@internal.core.ListParameter)base.MemberwiseClone();
            copy.@params = (com.elrevia.velbero.@internal.core.ParameterRegistry)this.@params.MemberwiseClone();
            return copy;
        }

        public override bool Equals(object arg0) {
            return base.Equals(arg0) && ((com.elrevia.velbero.@internal.core.ListParameter)arg0).@params.Equals(this.@params);
        }

        /// <summary>
        /// Hidden children are included. Children whose values are "a" and "b" give "a;b", and an
        /// empty list gives an empty string.
        /// </summary>
        public override string getStringValue() {
            java.lang.StringBuffer buffer = new java.lang.StringBuffer(20);
            com.elrevia.velbero.core.IParameter[] parameters = this.@params.getParameters(true);
            for (int i = 0; i < parameters.Length; i++) {
                if (i > 0) {
                    buffer.append(';');
                }
                buffer.append(parameters[i].getStringValue());
            }
            return buffer.ToString();
        }

        /// <summary>
        /// A list cannot take its state from a single parameter; callers must use the registry
        /// overload below.
        /// </summary>
        public override void assign(com.elrevia.velbero.core.IParameter parameter) {
            throw new java.lang.IllegalStateException();
        }

        public virtual void assign(com.elrevia.velbero.core.IParameterRegistry parameterRegistry) {
            com.elrevia.velbero.@internal.core.ParameterRegistry.assign(parameterRegistry, this);
        }
    }
}

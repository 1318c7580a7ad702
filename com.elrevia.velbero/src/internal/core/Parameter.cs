/*
 * Base for every named setting. It keeps an id, a display name, a bit mask of the languages the
 * setting applies to, and an optional platform. Subclasses supply value handling through the
 * abstract members, while this class handles cloning and field-by-field equality.
 */
namespace com.elrevia.velbero.@internal.core {
    [com.ms.vjsharp.cor.JavaInterfaces("3;com/elrevia/velbero/core/IParameter;java/io/Serializable;System/ICloneable;")]
    public abstract class Parameter : com.elrevia.velbero.core.IParameter, java.io.Serializable, System.ICloneable {
        private string id;
        private string name;
        /// <summary>
        /// Bit mask built by OR-ing language bits. The value -1, which has every bit set, is the
        /// default when no languages are named.
        /// </summary>
        private int languages;
        private string platform;

        public abstract void assign(com.elrevia.velbero.core.IParameter parameter);

        public abstract string getStringValue();

        public abstract int getType();

        [com.ms.vjsharp.cor.JavaFlags(0)]
        public Parameter(string id, string name) {
            this.id = id;
            this.name = name;
            this.languages = -1;
            this.platform = null;
        }

        [com.ms.vjsharp.cor.JavaFlags(0)]
        public Parameter(string id, string name, string languages, string platform) : 
                this(id, name) {
            // Splits on spaces, tabs, line breaks, form feeds and commas, so "a, b" yields two
            // tokens whose LanguageConverter.getAptLanguage results are OR-ed together. An empty
            // or delimiter-only string yields no tokens and keeps the -1 default.
            java.util.StringTokenizer tokens = new java.util.StringTokenizer(languages, " \n\r\t\u000C,");
            if (tokens.hasMoreTokens()) {
                // Starts from 0 so that only the named languages end up set.
                this.languages = 0;
                while (tokens.hasMoreTokens()) {
                    string token = tokens.nextToken();
                    this.languages = this.languages | com.elrevia.velbero.core.misc.LanguageConverter.getAptLanguage(token);
                }
            }
            else {
                this.languages = -1;
            }
            this.platform = platform;
        }

        public virtual string getId() {
            return this.id;
        }

        public virtual string getName() {
            return this.name;
        }

        public abstract bool setValue(string value);

        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        public virtual object MemberwiseClone() {
            com.elrevia.velbero.@internal.core.Parameter copy = (com.elrevia.velbero.@internal.core.Parameter)base.MemberwiseClone();
            copy.languages = this.languages;
            copy.id = this.id;
            copy.name = this.name;
            copy.platform = this.platform;
            return copy;
        }

        public virtual object Clone() {
            return MemberwiseClone();
        }
        public virtual int supportedLanguages() {
            return this.languages;
        }

        public virtual string supportedPlatform() {
            return this.platform;
        }

        /// <summary>
        /// Two parameters are equal when languages, id and name match and the platforms are both
        /// null, the same reference, or equal strings. The value itself is not compared here, so
        /// subclasses add their own checks.
        /// </summary>
        public override bool Equals(object arg0) {
            return arg0 is com.elrevia.velbero.@internal.core.Parameter && ((com.elrevia.velbero.@internal.core.Parameter)arg0).languages == this.languages && ((com.elrevia.velbero.@internal.core.Parameter)arg0).id.Equals(this.id) && ((com.elrevia.velbero.@internal.core.Parameter)arg0).name.Equals(this.name) && (((com.elrevia.velbero.@internal.core.Parameter)arg0).platform == this.platform || (((com.elrevia.velbero.@internal.core.Parameter)arg0).platform != null && ((com.elrevia.velbero.@internal.core.Parameter)arg0).platform.Equals(this.platform)));
        }
    }
}

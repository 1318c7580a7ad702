/*
 * Reports members that several subclasses of a class declare on their own. For a class with more
 * than one derived class, visitClass groups the derived classes' non-const fields by name and
 * type, and their non-overriding methods by signature and return type. Member serves as the
 * HashMap key, and its counter holds the number of occurrences. Each group seen at least twice and
 * in at least the configured percentage of derived classes yields one message on the base class,
 * with a child message for each matching declaration.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.core;
using java.util;

namespace com.elrevia.velbero.audit.plugin
{
    /** similar declarations */
    public class SSM : AuditRule {
        private int fThreshold_percent = 0;
        
        public SSM() : base(4) {
        }

        public override void setParameters(IParameterRegistry registry) {
            // The default of 0 lets any group found in two derived classes qualify.
            fThreshold_percent = (int)registry.getIntegerValue("percent", 0);
        }

        public override void visitClass(AptClass type) {
            AptClass[] deriv = type.getDerived();
            int n = deriv.Length;
            // With zero or one derived class nothing can be shared, so nothing is reported.
            if (n > 1) {
                HashMap fields = new HashMap();
                HashMap methods = new HashMap();
                for (int i = 0; i < n; ++i) {
                    AptVariable[] fs = deriv[i].getFields();
                    for (int j = 0; j < fs.Length; ++j) {
                        if (!fs[j].isConst()) {
                            Member v = new Member(fs[j], fs[j].getName(), fs[j].getType());
                            Member v1 = (Member)fields.get(v);
                            if (v1 == null) {
                                fields.put(v, v);
                            }
                            else {
                                v1.counter += 1;
                            }
                        }
                    }
                    AptMethod[] ms = deriv[i].getMethods();
                    for (int j = 0; j < ms.Length; ++j) {
                        if (ms[j].getOverridden().Length == 0) {
                            Member m = new Member(ms[j], ms[j].getSignature(), ms[j].getReturnType());
                            Member m1 = (Member)methods.get(m);
                            if (m1 == null) {
                                methods.put(m, m);
                            }
                            else {
                                m1.counter += 1;
                            }
                        }
                    }
                }
                
                Iterator it = fields.values().iterator();
                while(it.hasNext()) {
                    Member f = (Member)it.next();
                    // Integer division is used: 3 of 4 derived classes gives 3*100/4 = 75, which
                    // passes a threshold of 75 but not one of 80.
                    if (f.counter >= 2 && f.counter*100 / n >= fThreshold_percent) {
                        IAuditMessage msg = message(type, "AuditSSM.1", new object[] { type, f.decl.getName() });
                        for (int i = 0; i < n; ++i) {
                            // Child messages are found again by name, and a field is listed only
                            // if its type equals the group's type.
                            AptVariable v = deriv[i].findField(f.name, false);
                            if (v != null && v.getType().Equals(f.type)) {
                                message(msg, v, "AuditSSM.2", new object[]{v});
                            }
                        }
                    }
                }
                
                it = methods.values().iterator();
                while(it.hasNext()) {
                    Member f = (Member)it.next();
                    if (f.counter >= 2 && f.counter*100 / n >= fThreshold_percent) {
                        IAuditMessage msg = message(type, "AuditSSM.3", new object[] {type, f.decl.getName()});
                        for (int i = 0; i < n; ++i) {
                            // Methods are looked up by the stored signature string with no return
                            // type check, so each derived class adds at most the one method
                            // findMethod returns.
                            AptMethod m = deriv[i].findMethod(f.name, false);
                            if (m != null) {
                                message(msg, m, "AuditSSM.4", new object[]{m});
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// The hash uses only the name, while Equals also compares the type, so same-named members
        /// of different types share a hash value but form separate groups. counter starts at 1 for
        /// the declaration that created the group.
        /// </summary>
        public class Member {
            public AptDeclaration   decl;
            public string           name;
            public AptType          type;
            public int              counter = 1;
            
            public Member(AptDeclaration decl, string name, AptType type) {
                this.decl = decl; this.name = name; this.type = type;
            }
            
            public override int GetHashCode() {
                return com.ms.vjsharp.lang.StringImpl.hashCode(name);
            }

            public override bool Equals(object o) {
                if (!(o is Member))
                    return false;
                Member m = (Member)o;
                return name.Equals(m.name) && type.Equals(m.type);
            }
        }
    }
}

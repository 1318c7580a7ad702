/*
 * For each class with more than one descendant, counts how many descendants declare each
 * non-constant field and each method that overrides nothing, then reports the members shared
 * widely enough. Each finding is a parent message on the class, with one child message for every
 * descendant's matching member. The percent threshold comes from setParameters and defaults to 0,
 * which reports any member found in at least two descendants.
 */
using System;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.misc.audit;
using java.util;
using com.elrevia.velbero.core;

namespace com.elrevia.velbero.audit.plugin {
	
	/// <summary>Audits code for <code>SSM</code>: <em>Similar class members</em>.
	/// <p>
	/// Collects the fields and methods declared in the descendants of a class
	/// and reports members that recur in at least the given percentage of them.</p>
	/// </summary> */
	public class SSM:AuditRuleImpl {
		
		/// <summary>  Limit to define similarity of classes </summary>
		private int percent;

		/// <summary>
		/// Key for the counting maps: two members are equal when name and type match, and the hash
		/// uses the name alone. decl keeps the first declaration seen, and counter starts at 1 for
		/// it.
		/// </summary>
		public class Member {
			public AptDeclaration decl;
			public System.String name;
			public AptType type;
			public int counter = 1;
			
			public Member(AptDeclaration decl, System.String name, AptType type) {
				this.decl = decl;
				this.name = name;
				this.type = type;
			}
			
			public override int GetHashCode() {
				return name.GetHashCode();
			}
			
			public override bool Equals(System.Object o) {
				if (!(o is Member)) return false;
				Member m = (Member) o;
				return name.Equals(m.name) && type.Equals(m.type);
			}
		}
		
		public SSM()
			: base(4) {
		}
		
		public override void  setParameters(IParameterRegistry registry) {
			percent = (int) registry.getIntegerValue("percent", 0L);
		}
		
		public override void  visitClass(AptClass type) {
			AptClass[] descendants = type.getDescendants();
			int length = descendants.Length;
			if (length > 1) {
				HashMap fields = new HashMap();
				HashMap methods = new HashMap();
				int i;
				for (i = 0; i < length; i++) {
					AptVariable[] vars = descendants[i].getFields();
					for (int j = 0; j < vars.Length; j++) {
						if (!vars[j].isConst()) {
							Member field = new Member(vars[j], vars[j].getName(), vars[j].getType());
							Member old = (Member) fields.get(field);
							if (old != null) {
								old.counter = old.counter + 1;
							}
							else {
								fields.put(field, field);
							}
						}
					}
					AptMethod[] m = descendants[i].getMethods();
					for (int j = 0; j < m.Length; j++) {
						if (m[j].getOverridden().Length == 0) {
							// Methods are keyed by signature plus return type, so overloads stay
							// apart and methods that differ only in return type are counted
							// separately.
							Member meth = new Member(m[j], m[j].getSignature(), m[j].getReturnType());
							Member old = (Member) methods.get(meth);
							if (old != null) {
								old.counter = old.counter + 1;
							}
							else {
								methods.put(meth, meth);
							}
						}
					}
				}
				
				Iterator iter = fields.values().iterator();
				while (iter.hasNext()) {
					Member member = (Member) iter.next();
					// The arithmetic is integer, so 3 of 4 descendants gives 300 / 4 = 75, which
					// passes a percent of 75 but not one of 76.
					if (member.counter >= 2 && member.counter * 100 / length >= percent) {
						IAuditMessage msg = message(type, "AuditSSM.1", new Object[]{type, member.decl.getName()});
						for (i = 0; i < length; i++) {
							AptVariable f = descendants[i].findField(member.name, false);
							// Fields are matched again by both name and type, so a field with the
							// same name but another type is not listed.
							if (f != null && f.getType().Equals(member.type)) {
								message(msg, f, "AuditSSM.2", new Object[]{f});
							}
						}
					}
				}
				iter = methods.values().iterator();
				while (iter.hasNext()) {
					Member member = (Member) iter.next();
					if (member.counter >= 2 && member.counter * 100 / length >= percent) {
						IAuditMessage msg = message(type, "AuditSSM.3", new Object[]{type, member.decl.getName()});
						for (i = 0; i < length; i++) {
							// Methods are looked up by signature alone, so the return type is not
							// checked again here.
							AptMethod m = descendants[i].findMethod(member.name, false);
							if (m != null) {
								message(msg, m, "AuditSSM.4", new Object[]{m});
							}
						}
					}
				}
			}
		}
	}
}

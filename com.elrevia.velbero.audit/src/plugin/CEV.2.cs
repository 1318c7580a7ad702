/*
 * Finds constants in a class or enum that share both type and initializer. record groups each
 * qualifying constant into a Hashtable keyed by ValueDeclPair. check reports each group of two or
 * more with one AuditCEV.1 message on the key's declaration and an AuditCEV.2 sub-message for
 * every member.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.plugin.audit;
using System.Collections;
using System;

namespace com.elrevia.velbero.audit.plugin {

	public class CEV : AuditRule {

		public CEV() : base(4) { }

		public override void visitClass(AptClass type) {
			check(type.getFields());
		}

		public override void visitEnum(AptEnum decl) {
			check(decl.getConstants());
		}

		private void check(AptVariable[] vars) {
			// Hashtable enumeration order is not defined, so groups may be reported in any order.
			IEnumerator entries = record(vars).GetEnumerator();
			while (entries.MoveNext()) {
				DictionaryEntry entry = (DictionaryEntry)entries.Current;
				ArrayList varlist = (ArrayList)entry.Value;
				if (varlist.Count > 1) {
					ValueDeclPair pair = (ValueDeclPair)entry.Key;
					IAuditMessage msg = message(pair.decl, "AuditCEV.1", null);
					
					IEnumerator varIterator = varlist.GetEnumerator();
					while( varIterator.MoveNext() ) {
						AptVariable decl = (AptVariable)varIterator.Current;
						message(msg, decl, "AuditCEV.2", new object [] {decl});
					}
				}
			}
		}

		private Hashtable record(AptVariable[] vars) {
			Hashtable values = new Hashtable();
			for (int i = 0; i < vars.Length; ++i) {
				AptVariable var = vars[i];
				AptExpression value = var.getInitValue();
				// Non-const variables, those without an initializer, and those initialized by an
				// access expression are left out.
				if (var.isConst() && value != null && !(value is AptAccessExpression)) {
					ValueDeclPair pair = new ValueDeclPair(this, value, var);
					// The first pair stored for a value stays the key, and later equal pairs only
					// extend its list. The key's decl is therefore the first such constant in
					// array order.
					ArrayList varlist = (ArrayList) values[pair];
					if (varlist == null) {
						varlist = new ArrayList();
						values.Add(pair, varlist);
					}
					varlist.Add(var);
				}
			}
			return values;
		}

		/// <summary>
		/// ConstantValue - Declaration pair
		/// </summary>
		private class ValueDeclPair {
	
			internal AptExpression value;
			internal AptVariable decl;

			internal ValueDeclPair(CEV creator, AptExpression value, AptVariable decl) {
				this.value = value;
				this.decl = decl;
			}

			public override bool Equals(System.Object obj) {
				if (obj is ValueDeclPair) {
					ValueDeclPair other = (ValueDeclPair) obj;
					return decl.getType().Equals(other.decl.getType())
						&& value.Equals(other.value);
				}
				return false;
			}

			/// <summary>
			/// The hash uses only the initializer, while Equals also compares the declared types.
			/// </summary>
			public override int GetHashCode() {
				Object val = value;
				return (val is String) ? ((String)val).GetHashCode() : val.GetHashCode();
			}
		}
	}
}

/*
 * Flags calls to methods of listed classes made from unsynchronized code. With the lock graph on,
 * visitMethodCallExpression stores calls and analyzeModel reports those whose enclosing method the
 * lock analysis marked concurrent. With it off, each call is reported at once. setParameters
 * supplies the class list and the mode.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.util;

using com.ms.vjsharp;

namespace com.elrevia.velbero.audit.sync {
public class NSAC : com.elrevia.velbero.audit.impl.AuditRuleImpl
{
		private java.util.HashSet notSynchronizedClasses;
		private SafeArrayList suspiciousCalls;
		private bool useLockGraph;

		public NSAC() : base(8198) {
			notSynchronizedClasses=new java.util.HashSet();
			suspiciousCalls=new SafeArrayList();
		}

		/// <summary>
		/// Calls whose method has no MethodDesc audit data, or was never reached lock-free, stay
		/// silent.
		/// </summary>
		public override void  analyzeModel(AptModel model) {
			if (useLockGraph) {
				int i;
				for (i=suspiciousCalls.size(); --i>=0;) {
					AptMethodCallExpression expr=(AptMethodCallExpression) suspiciousCalls.get(i);
					AptMethod mt=expr.getDeclaringMethod();
					MethodDesc md;
					if (mt!=null && (md=(MethodDesc) ((AptDeclaration) mt).getAuditData(java.lang.Class.FromType(typeof(MethodDesc))))!=null && md.isConcurrent()) {
						message(expr, "AuditNSAC.2", null);
					}
				}
			}
		}

		public override void  setParameters(com.elrevia.velbero.core.IParameterRegistry registry) {
			// Names come from classlist parameter ids and from each line of the classlistpath
			// file, matched against qualified names.
			com.elrevia.velbero.core.IListParameter lp=(com.elrevia.velbero.core.IListParameter) registry.getParameter("classlist", 5);
			if (lp!=null) {
				com.elrevia.velbero.core.IParameter[] parameters=lp.getParameters(false);
				int i;
				for (i=0; i<parameters.Length; i++) {
					notSynchronizedClasses.add(parameters[i].getId());
				}
			}
			String s=registry.getStringValue("classlistpath", null);
			if (s!=null && s.Length>0) {
				// On a read error the trace is printed and names already read are kept.
				java.io.BufferedReader re=null;
				try {
					re=new java.io.BufferedReader(new java.io.FileReader(s));
					String clname;
					do {
						clname=re.readLine();
						if (clname!=null) {
							notSynchronizedClasses.add(clname);
						}
					} while (clname!=null);
				} catch (java.io.IOException ioe) {
					((java.lang.Throwable) ioe).printStackTrace();
				} finally {
					if (re!=null) {
						try {
							re.close();
						} catch (java.io.IOException cioe) {
							((java.lang.Throwable) cioe).printStackTrace();
						}
					}
				}
			}
			this.useLockGraph=registry.getBooleanValue("uselockgraph", true);
		}
				
		public override void  visitMethodCallExpression(AptMethodCallExpression call) {
			AptMethod cm=call.getDeclaringMethod();

			// Calls inside synchronized methods are never flagged.
			if (cm!=null && !((AptDeclaration) cm).isSynchronized()) {
				AptMethod dec=(AptMethod) ((AptAccessExpression) call).getReferencedDeclaration();
				if (dec!=null && ((AptObject) dec).getDeclaringClass()!=null && notSynchronizedClasses.contains(((AptDeclaration) ((AptObject) dec).getDeclaringClass()).getQualifiedName())) {
					AptObject target=call;
					AptObject source=target;
					// Keeps the child on the path upward; only a synchronized statement whose body
					// lies on that path suppresses, so a call inside the lock expression is still
					// flagged.
					while ((target=target.getParent())!=null) {
						if (target is AptSynchronizedStatement && ((AptSynchronizedStatement) target).getBody()==source) {
							// suppress message if the call is performed in a synchronized block
							return;
						}
						source=target;
					}
				
					AptObject to=call.getTarget();
					if (to!=null && to.getKind()!=AptObject.LOCAL_VARIABLE_ACCESS_EXPRESSION && to.getKind()!=AptObject.FORMAL_PARAMETER_ACCESS_EXPRESSION) {
						if (useLockGraph) {
							suspiciousCalls.add(call);
						} else {
							message(call, "AuditNSAC.1", null);
						}
					}
				}
			}
		}
	}
}

/*
 * Passes the declarations referenced by accesses, variable types, return types and declared
 * exceptions to ILC.addImport, then checks for each class whether its imports make it tangled with
 * other packages. A class counts as tangled when under a third of its imports come from its own
 * package, at least six come from elsewhere, and these span at most three other packages. Such a
 * class is reported together with each collected package that has sources and for which the same
 * test fails.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.core.plugin.measure;
using com.elrevia.velbero.util;
using java.util;
using StringBuilder = System.Text.StringBuilder;
using com.elrevia.velbero.core.plugin.diagnostic;

namespace com.elrevia.velbero.audit.plugin {

public class  MC : AuditRule {
	public MC() : base(6) {
	}

	/// <summary>
	/// Packages seen by isTangled; reset at the start of each analyzeClass and enlarged by every
	/// isTangled call.
	/// </summary>
	private HashSet packages;

	public override void visitAccessExpression(AptAccessExpression acc) {
		ILC.addImport(acc, acc.getReferencedDeclaration());
	}

	public override void visitVariable(AptVariable var) {
		AptType type = var.getType();

		ILC.addImport(var, type.getReferencedDeclaration());
	}

	public override void visitMethod(AptMethod method) {
		ILC.addImport(method, method.getReturnType().getReferencedDeclaration());
		
		AptClass[] excs = method.getExceptions();
		AptClass cls = method.getDeclaringClass();

		for(int i = 0; i < excs.Length; i++)
			ILC.addImport(cls, excs[i]);		
	}
	
	public override void analyzeClass(AptClass type) {
		packages = new HashSet();
		
		AptDeclaration[] imports = ILC.getImportCoupling(type);
		
		if (isTangled(imports, type.getPackage())) {
			SafeArrayList spackages = new SafeArrayList();
			Iterator iter = packages.iterator();

			while(iter.hasNext()) {
				AptPackage pack = (AptPackage)iter.next();

				if(pack.hasSources() && !isTangled(imports, pack))
					spackages.add(pack);
			}

			if(spackages.size() > 0) {
				string[] packlist = new String[spackages.size()];

				for(int i = 0; i < packlist.Length; i++) {
					AptPackage pack = (AptPackage)spackages.get(i);
				
					packlist[i] = pack.getQualifiedName();
				}

				IAuditMessage msg = message(type, "AuditMC.1", new Object[]{type, packlist});

				if (msg != null) {
					for(int i = 0; i < packlist.Length; i++) {
						AptPackage pack = (AptPackage)spackages.get(i);
						
						message(msg, pack, "AuditMC.2", new Object[]{type, pack});
					 }
				}									
			 }
		}
	}

	private bool isTangled(AptDeclaration[] import_decls, AptPackage self) {
		int foreigns = 0;
		packages.add(self);

		for (int i = 0; i < import_decls.Length; i++) {
			AptPackage pkg = ((AptObject) import_decls[i]).getPackage();
			
			if (pkg != self) {
				packages.add(pkg);
				foreigns++;
			}
		 }

		int nrDecls = import_decls.Length;
		// Share of imports from self, 0 when there are none. On the first call for a class, 8
		// imports with 7 from 3 other packages give ratio 0.125, foreigns 7 and pkgs 3, so the
		// class counts as tangled.
		double ratio = nrDecls > 0 ? (double)(nrDecls - foreigns)/nrDecls : 0;
		int pkgs = packages.size() - 1;
		
		return ratio < .33 && foreigns >= 6 && pkgs <= 3;
	}
	
	
	public override String getExplainMessage(String messageId, Object[] values) {
		if("AuditMC.1".Equals(messageId)) {
			// No explanation text is returned for AuditMC.1; other ids go to the base class.
			return null;
		}
		return base.getExplainMessage(messageId, values);
	}
}
} // com.elrevia.velbero.audit.plugin

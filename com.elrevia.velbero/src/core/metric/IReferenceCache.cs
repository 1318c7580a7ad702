/*
 * Reference data for metrics. For each class it gives import and export couplings, both as an
 * iterator and as a count, so callers can size a coupling without walking it. For each declaration
 * it gives field, simple, method, property and used-member references as hash sets, and self
 * references as an iterator.
 */
namespace com.elrevia.velbero.core.metric
{
	[com.ms.vjsharp.cor.JavaInterface]
	public interface IReferenceCache
	{
		java.util.Iterator getExportCouplings(com.elrevia.velbero.apt.AptClass cls);
		int numExportCouplings(com.elrevia.velbero.apt.AptClass cls);
		java.util.Iterator getImportCouplings(com.elrevia.velbero.apt.AptClass cls);
		int numImportCouplings(com.elrevia.velbero.apt.AptClass cls);
		java.util.HashSet getFieldReferences(com.elrevia.velbero.apt.AptDeclaration decl);
		java.util.HashSet getSimpleReferences(com.elrevia.velbero.apt.AptDeclaration decl);
		java.util.HashSet getMethodReferences(com.elrevia.velbero.apt.AptDeclaration decl);
		java.util.HashSet getPropertyReferences(com.elrevia.velbero.apt.AptDeclaration decl);
		java.util.HashSet getUsedMembers(com.elrevia.velbero.apt.AptDeclaration decl);
		java.util.Iterator getSelfReferences(com.elrevia.velbero.apt.AptDeclaration decl);
	}
}

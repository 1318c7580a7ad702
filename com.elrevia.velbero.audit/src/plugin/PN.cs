/*
 * Reports a package whose first name segment is not in the domain-list parameter. The default
 * package and units without a package are not checked.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;

namespace com.elrevia.velbero.audit.plugin
{
	
	/// <summary> PN: package domains <p>
	/// 
	/// </summary>
	public class PN:com.elrevia.velbero.audit.impl.AuditRuleImpl
	{
		private java.util.HashSet validDomains;

		public PN()
			: base(4)
		{
            // The set exists even when setParameters finds no list. In that case every named
            // package is reported.
            validDomains = new java.util.HashSet();
		}

		public override void setParameters(IParameterRegistry registry)
		{

            IListParameter validDomainsStr = (IListParameter) registry.getParameter("domain-list", 5);
            
            if (validDomainsStr != null ) {
				IParameter[] packageNames = validDomainsStr.getParameters(false);
				for (int i = 0; i < packageNames.Length; i++) 
                    validDomains.add(packageNames[i].getId()); 
            }
        }
		public override void visitCompilationUnit(AptCompilationUnit cu)
		{
			PN this_Renamed = this;
			AptPackage p = ((AptObject) cu).getPackage();
			if (p != null && !p.isDefaultPackage() && !this_Renamed.validDomain(p.getQualifiedName()))
				message(p, "AuditPN.1", new object[]{p.getQualifiedName()});
			return ;
		}
		
		private bool validDomain(System.String pkgName)
		{
			// The segment is the text before the first dot, or the whole name when there is no
			// dot. Example: com.example.util checks com and tools checks tools. The set lookup is
			// exact.
			int index = com.ms.vjsharp.lang.StringImpl.indexOf(pkgName, '.');
			return validDomains.contains(index < 0 ? pkgName : com.ms.vjsharp.lang.StringImpl.substring(pkgName, 0, index));
		}
	}
}

using System;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.plugin;
using com.elrevia.velbero.dataflow.values;
namespace com.elrevia.velbero.audit.impl
{
	
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/core/plugin/ITemplateFormatter;")]
	public class AuditTemplateFormatter:HTMLTemplateFormatter, ITemplateFormatter
	{
		public override String format(bool isQualified, char key, System.Object printObject)
		{
			switch (key)
			{
				
				case 'C': 
					// printObject must be a java.lang.Integer here, and a code with no case
					// returns null instead of falling back to the base formatter.
					switch (((java.lang.Integer) printObject).intValue())
					{
						
						case 46: 
							return "<<";
						
						case 47: 
							return ">>";
						
						case 48: 
							return ">>>";
						
						default: 
							return null;
						
					}
				
				case 'T': 
					switch (((java.lang.Integer) printObject).intValue())
					{
						
						case 115: 
							return "int";
						
						case 117: 
							return "long";
						
						default: 
							return null;
						
					}
				
				case 'I': 
					AptIntegralDomain integralDomain = (AptIntegralDomain) printObject;
					// For a domain running from 0 to 9 this returns "[0:9]".
					return ("[" + integralDomain.getLowValue() + ":" + integralDomain.getHighValue() + "]");
				
				case 'R': 
					// Reuses the base formatter's 'd' handling on the declaration that the
					// expression refers to.
					return base.format(isQualified, 'd', ((AptExpression) printObject).getReferencedDeclaration());
				
				default: 
					return base.format(isQualified, key, printObject);
				
			}
		}
		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[JavaFlags(0x408004)]
		public override System.Object MemberwiseClone()
		{
			ObjectImpl.clone((System.Object) this);
			return base.MemberwiseClone();
		}
		[JavaFlags(0x408001)]
		public override System.String ToString()
		{
			return ObjectImpl.jloToString((System.Object) this);
		}
	}
}

/*
 * Compares the value domains of reachable call arguments with the known parameter domains of the
 * called method and reports mismatches. Integral domains are checked by range overlap and
 * containment, and object domains by mask bits. Calls without known-method info are skipped, and
 * each report carries the zero-based argument index.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.dataflow;
using com.elrevia.velbero.dataflow.values;

namespace com.elrevia.velbero.audit.plugin {
	
	public class AVI : AuditRule {

		public AVI ( ) : base ( 2 ) {}

		public override bool requiresDataFlowAnalysis ( ) { return true;}

		public override void  visitMethodCallExpression ( AptMethodCallExpression expr ) {
			if ( !expr.isReachable ( ) ) return;
			AptMethod method = expr.getMethod();
			if ( method == null ) return;
			IKnownMethod knownMethod = method.getKnownInfo();
			if ( knownMethod == null ) return;

			AptExpression[] args = expr.getArguments();
			for ( int i = 0; i < args.Length; i++ )
			{
				AptValueDomain argValue = args[i].getDomain ( );
				AptValueDomain parValue = knownMethod.getParameterValue (i );
				
				if ( argValue is AptIntegralDomain && parValue is AptIntegralDomain )
				{
					AptIntegralDomain arg = (AptIntegralDomain) argValue;
					AptIntegralDomain par = (AptIntegralDomain) parValue;

					// Disjoint ranges give AuditAVI.1: a parameter range of 0..10 against an
					// argument range of 20..30 fails because 10 < 20.
					if ( par.getHighValue ( ) < arg.getLowValue ( ) || 
						par.getLowValue ( ) > arg.getHighValue ( ) )
					{
						message ( expr, "AuditAVI.1", new object [] 
						{ new java.lang.Integer(i), method, argValue, parValue } );		
					}
					else if ( par.getHighValue ( ) < arg.getHighValue ( ) ||
						par.getLowValue ( ) > arg.getLowValue ( ) &&
						( arg.getLowValue () ) > -128L )
					{
						message ( expr, "AuditAVI.2", new object [] 
						{new java.lang.Integer(i), method, argValue, parValue} );					
					}
				} 
				else if ( argValue is AptObjectDomain && parValue is AptObjectDomain )
				{
					int parMask = ((AptObjectDomain)parValue).getMask();
					// When the parameter mask lacks bit 4, an argument mask without bit 8 gives
					// AuditAVI.3, and one with both bits 8 and 1 gives AuditAVI.4.
					if ( ( parMask & 4 ) == 0 )
					{
						int argMask = ((AptObjectDomain)argValue).getMask();
						if ( ( argMask & 8 ) == 0 )
						{
							message ( expr, "AuditAVI.3", 
								new object [] { new java.lang.Integer(i), method} );
						}
						else if ( ( argMask & 1 ) != 0 )
						{
							message ( expr, "AuditAVI.4", 
								new object [] { new java.lang.Integer(i), method} );
						}
					}
				}
			}
		}
	}
}

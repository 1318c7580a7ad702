/*
 * Declaration rule that checks classes which are abstract but not interfaces. It reports
 * AuditACD.1 when none of the class's methods or properties, as returned by getAllMethods and
 * getAllProperties, carries the abstract modifier. It reports AuditACD.2 with one AuditACD.2.1
 * sub-message per public constructor.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.util;

namespace com.elrevia.velbero.audit.plugin
{
   public class ACD : AuditRuleImpl
   {
      public ACD()
         : base( AuditRule.DECLARATION_GRP )
      {
      }

      public override void visitClass( AptClass type )
      {
         if ( type.isInterface() == false && type.isAbstract() == true )
         {
            if ( containsDeclaration( type.getAllMethods(), AptModifier.ABSTRACT, false ) == false &&
                 containsDeclaration( type.getAllProperties(), AptModifier.ABSTRACT, false ) == false )
            {
               message( type, "AuditACD.1", new object[]{ type } );
            }
            AptDeclaration[] constructors = getPublicMembers( type.getConstructors() );
            generateMessages( type, constructors,
                              "AuditACD.2", "AuditACD.2.1" );
         }
      }

      /// <summary>
      /// With all false, returns true at the first declaration whose modifiers contain every bit of
      /// flag; with all true, returns false at the first declaration that lacks them. An empty
      /// array returns the value of all. Example: flag ABSTRACT, all false, two methods without it
      /// gives false.
      /// </summary>
      public static bool containsDeclaration( AptDeclaration[] decls, int flag, bool all )
      {
        for ( int i = 0; i < decls.Length; i++ )
        {
          if ( ( decls[ i ].getModifiers() & flag ) == flag )
            { if ( all == false ) return true; else continue; }
          else
            { if ( all == true ) return false; else continue; }
        }
        return all;
      }

      private AptDeclaration[] getPublicMembers( AptDeclaration[] members )
      {
        SafeArrayList resultList = new SafeArrayList();
        for ( int i = 0; i < members.Length; i++ )
          if ( members[ i ].isPublic() )
            resultList.add( members[ i ] );
        return (AptDeclaration[])resultList.toArray( new AptDeclaration[ resultList.size() ] );
      }

      /// <summary>
      /// Nothing is reported when decls is empty. The main message is created first so that each
      /// sub-message can be attached to it.
      /// </summary>
      private void generateMessages( AptClass type, AptDeclaration[] decls,
                                    string msg, string subMsg )
      {
        if ( decls.Length > 0 )
        {
           IAuditMessage mainMessage = message( type, msg, new object[] {type} );
           for ( int i = 0; i < decls.Length; i++ )
             message( mainMessage, decls[ i ], subMsg, new object[] { decls[ i ] } );
        }
      }
   }
}

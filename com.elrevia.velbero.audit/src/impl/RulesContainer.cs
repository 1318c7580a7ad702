/*
 * Sorts audit rules into per-kind lists by the group bits each rule reports, and hands these lists
 * out as analyzer arrays for the declaration, statement and expression visiting phases. One rule
 * may land in several lists. The first dataflow rule creates one shared dataflow analyzer, and
 * getFiniteStateAutomaton gathers the FSA objects of all dataflow rules. Synchronization rules
 * share one LockAnalyzer, created lazily and placed at the front of the declaration, statement and
 * expression lists.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.sync;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.dataflow;
using com.elrevia.velbero.dataflow.fsa;
using com.elrevia.velbero.@internal.dataflow;
using com.elrevia.velbero.util;

namespace com.elrevia.velbero.audit.impl
{
   public class RulesContainer
   {
      private SafeArrayList myStatementRules,
                            myExpressionRules,
                            myDeclarationRules,
                            myDataflowRules;

      private LockAnalyzer myLockAnalyzer;
      private ICodeInspector myInspector;
      private AptModel myModel;
      private DataflowAnalyzerImpl myDataflowAnalyzer;

      public RulesContainer( ICodeInspector inspector, AptModel model )
      {
         myStatementRules = new SafeArrayList();
         myExpressionRules = new SafeArrayList();
         myDeclarationRules = new SafeArrayList();
         myDataflowRules = new SafeArrayList();
         myInspector = inspector;
         myModel = model;
      }

      /// <summary>
      /// The first call creates the analyzer and inserts it at index 0 of three lists; later calls
      /// return the same instance without inserting again, so it appears once per list. Rules added
      /// before the first call end up behind it because add at index 0 shifts them.
      /// </summary>
      private LockAnalyzer getLockAnalyzer( ICodeInspector inspector )
      {
         if ( myLockAnalyzer == null )
         {
            myLockAnalyzer = new LockAnalyzer( inspector );
            // instance of LockAnalyzer must be first, to build up semaphore & monitor arrays
            // that are used by other AuditRules in visiting phase
            myDeclarationRules.add( 0, myLockAnalyzer );
            myStatementRules.add  ( 0, myLockAnalyzer );
            myExpressionRules.add ( 0, myLockAnalyzer );
         }
         return myLockAnalyzer;
      }

      public virtual void addRule( AuditRule auditRule )
      {
         int group = auditRule.getGroup();
         // Group is a bit mask, and each set bit adds the rule to its list independently. A rule
         // with DATAFLOW_REQ | EXPRESSION_GRP is visited in the expression phase and also
         // contributes FSAs.
         if ( ( group & AuditRule.DATAFLOW_REQ ) != 0 )
         {
            // One dataflow analyzer is built on the model when the first dataflow rule arrives;
            // with no such rule, getDataflowAnalyzer returns null.
            if ( myDataflowAnalyzer == null )
               myDataflowAnalyzer = new DataflowAnalyzerImpl( myModel );

            myDataflowRules.add( auditRule );
         }
         if ( ( group & AuditRule.STATEMENT_GRP ) != 0 )
            myStatementRules.add( auditRule );
         if ( ( group & AuditRule.EXPRESSION_GRP ) != 0 )
            myExpressionRules.add( auditRule );
         if ( ( group & AuditRule.DECLARATION_GRP ) != 0 )
            myDeclarationRules.add( auditRule );

         // Only AuditRuleImpl rules receive the lock analyzer; any other rule with the
         // synchronization bit neither gets one nor causes one to be created.
         if ( auditRule is AuditRuleImpl )
         {
            AuditRuleImpl ruleImpl = (AuditRuleImpl)auditRule;

            if ( ( group & AuditRuleImpl.RESOURCE_LOCK_REQ ) != 0 )
               ruleImpl.setLockAnalyzer( getLockAnalyzer( myInspector ) );
         }
      }

      public virtual AptAnalyzer[] getDeclarationAnalyzers()
      {
         // Each call returns a new array in insertion order, with LockAnalyzer first when present.
         return (AptAnalyzer[])myDeclarationRules.toArray( new AptAnalyzer[myDeclarationRules.size()] );
      }

      public virtual AptAnalyzer[] getStatementAnalyzers()
      {
         return (AptAnalyzer[])myStatementRules.toArray( new AptAnalyzer[myStatementRules.size()] );
      }

      public virtual AptAnalyzer[] getExpressionAnalyzers()
      {
         return (AptAnalyzer[])myExpressionRules.toArray( new AptAnalyzer[myExpressionRules.size()] );
      }

      public virtual DataflowAnalyzer getDataflowAnalyzer()
      {
         return myDataflowAnalyzer;
      }

      /// <summary>
      /// Flattens the FSA arrays of all dataflow rules in rule order; each rule's getFSA must
      /// return a non-null array.
      /// </summary>
      public virtual FSA[] getFiniteStateAutomaton()
      {
         SafeArrayList result = new SafeArrayList();
         for ( int i = 0, j = myDataflowRules.size(); i < j; ++i )
         {
            AuditRule rule = (AuditRule)myDataflowRules.get( i );
            FSA[] fsa = rule.getFSA();
            for ( int k = 0; k < fsa.Length; k++ )
               result.add( fsa[ k ] );
         }
         return (FSA[])result.toArray( new FSA[ result.size() ] );
      }
   }
}

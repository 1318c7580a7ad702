/*
 * Collects audit messages from rules during a run and prints them all at the end. message() drops
 * a message in XML mode when it lacks a scope, and drops it when the current platform switches it
 * off. It then either attaches the message to its parent or adds it to a set that drops
 * duplicates. printMessages() must be called after reporting. It sorts the held messages by
 * compilation unit and position, marks those whose source comment carries a per-analyzer suppress
 * tag, writes them to the log (wrapped in an audit element in XML mode), and clears the set for
 * the next run.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.core.misc;
using com.elrevia.velbero.core.misc.template;
using com.elrevia.velbero.util;
using java.text;
using java.util;

namespace com.elrevia.velbero.audit.impl
{
   public class ReportManager : IReportManager
   {
      private ILog log;
      private bool XMLOutput;
      /// <summary>
      /// Only top-level messages are held here; sub-messages live in their parent, so this set
      /// decides duplicates among top-level messages alone.
      /// </summary>
      private Set messages = new HashSet();         // saves AuditMessage[]

      /**
       * stores a filter for each analyzer reported the message
       */
      private Map filters = new HashMap();          // analyzer id (String) => $SUP-ANALYZERID$ (String)
      private string platform;
      /// <summary>
      /// Receives the position of every accepted message, sub-messages included.
      /// </summary>
      private SafeArrayList posList = new SafeArrayList();

      private ITemplateFormatter templateFormatter;

      public ReportManager( int language, ILog log, string platform )
      {
         this.log = log;
         this.platform = platform;

         // XML mode is read once from the log and kept for the life of this manager.
         XMLOutput = log.isXML();
         templateFormatter = new AuditTemplateFormatter( language );
      }

      public virtual IAuditMessage message( AuditRule audit, IAuditMessage parentMsg,
                                            AptPosition pos, string msg,
                                            object[] values, bool isSubMessage )
      {
         IAuditMessage message = null;
         // A sub-message with no parent has nowhere to go, so it is dropped and null is returned;
         // top-level messages always pass this test.
         if ( isSubMessage == false || parentMsg != null )
         {
            // In XML mode every message needs a scope, so one without a position or scope is
            // replaced by a logged notice and is not kept.
            if ( XMLOutput && ( pos == null || pos.getScope() == null ) )
            {
               log.log( new com.elrevia.velbero.core.misc.Message( 2, audit.getMessagesBundle().
                                    getString( "ReportManager.2" ) ) );
               return null;
            }

            // ignore messages ?
            if ( ignoreMessage( audit, msg ) )
               return null;

            // The message is created before the duplicate check because the set needs a message
            // object to compare by its own equality.
            message = new AuditMessage( templateFormatter, audit, pos, msg, values );
            if ( isSubMessage )
               parentMsg.addSubMessage( message );
            else
            {
               // Sub-messages skip this check. A top-level message equal to one already held
               // returns null, so a caller that attaches sub-messages to the result can receive
               // null.
               if ( messages.contains( message ) )
                  return null;
               messages.add( message );
            }

            if ( pos != null )
               posList.add( pos );
         }

         return message;
      }

      public virtual void printMessages( IProject project )
      {
         IAuditMessage[] messagesArray = new IAuditMessage[ messages.size() ];
         messages.toArray( messagesArray );
         // Sorting comes before the suppression pass, so the output is ordered by compilation unit
         // and then by position.
         sortByPosition( messagesArray );

         // Now check if the messages should be suppressed
         for ( int k = 0; k < messagesArray.Length; k++ )
         {
            AptPosition pos = messagesArray[ k ].getPosition();
            if ( pos == null )
               continue;

            string cmt = pos.getComment();
            if ( cmt != null )
            {
               // The suppress tag is built once per analyzer id and cached in filters: for id X it
               // is $SUP-X$. The message is marked SUPPRESSED when its position's comment contains
               // that text anywhere, by ordinal match.
               string id = messagesArray[ k ].getAnalyzer().getId();
               string filter = (string) filters.get( id );
               if ( filter == null )
               {
                  filter = "$SUP-" + id + "$";
                  filters.put( id, filter );
               }

               if ( cmt.IndexOf( filter, System.StringComparison.Ordinal ) >= 0 )
                  messagesArray[ k ].setProperty( "SUPPRESSED", "" );
            }
         }

         // The opening audit element carries the short local date and the project name; the
         // closing tag is written after the last message.
         if ( XMLOutput )
         {
            DateFormat df = DateFormat.getDateInstance( DateFormat.SHORT );
            string date = df.format( new Date() );
            log.log( 0, "<audit date=\"" + date + "\" projectname=\"" + System.Security.SecurityElement.Escape(project.getProjectName()) + "\">\n" );
         }
         for ( int i = 0; i < messagesArray.Length; i++ )
            // print out even suppressed messages. Let ILog decide whether to
            // use user message filters to decide whether to display the message
            if ( log == null )
               java.lang.System.@out.println( messagesArray[ i ].getMessage() );
            else
               log.log( messagesArray[ i ] );
         if ( XMLOutput )
            log.log( 0, "</audit>" );
         // Clearing lets the same manager collect a fresh set for the next run; the cached filters
         // and posList are kept.
         messages.clear();
      }

      /// <summary>
      /// Sorts with ScopeComparator and then again with PositionComparator. Both orders put
      /// messages without a position first.
      /// </summary>
      public static void sortByPosition( IAuditMessage[] arr )
      {
         ArraySorter.sort( arr, new ScopeComparator() );

         for ( int i = 0; i < arr.Length; i++ )
         {
            AptPosition pos = arr[ i ].getPosition();
            if ( pos != null )
            {
               pos.getFilePath();
               pos.getComment();
               pos.getStartLine();
            }
         }

         ArraySorter.sort( arr, new PositionComparator() );
      }

      /// <summary>
      /// Returns true only when three things hold: a platform was given, the analyzer's parameter
      /// exists for exactly that platform, and its non-empty value contains the message key
      /// followed by a comma. Example: the value "AuditX.1,AuditX.3," ignores AuditX.1 but not
      /// AuditX.2.
      /// </summary>
      private bool ignoreMessage( AuditRule audit, string msg )
      {
         if ( platform != null )
         {
             // The parameter is looked up under the name message-out and cast to IStringParameter;
             // its supportedPlatform must equal the platform string exactly.
             IStringParameter sp = (IStringParameter) audit.getAnalyzer().getParameterRegistry().getParameter( "message-out", 2 );
             if ( sp != null && platform.Equals( sp.supportedPlatform() ) )
             {
                 string value = sp.getValue();
                 if ( value != null && value.Length > 0 )
                     return ( value.IndexOf( msg + ",", System.StringComparison.Ordinal ) < 0 ) ? false : true;
             }
         }

         return false;
      }

      /// <summary>
      /// Orders messages by the qualified name of the compilation unit owning each position's
      /// scope, compared ordinally. At every level (position, scope, unit, name) a null sorts
      /// before a non-null, and the same object or two nulls count as equal. So any two messages
      /// from one unit compare as 0 here.
      /// </summary>
      private class ScopeComparator : Comparator
      {
         public virtual int compare( object o1, object o2 )
         {
            AptPosition pos1 = ( (IAuditMessage) o1 ).getPosition();
            AptPosition pos2 = ( (IAuditMessage) o2 ).getPosition();
            if ( pos1 == pos2 )
               return 0;
            if ( pos1 == null )
               return -1;
            if ( pos2 == null )
               return 1;

            AptDeclaration scope1 = pos1.getScope();
            AptDeclaration scope2 = pos2.getScope();
            if ( scope1 == scope2 )
               return 0;
            if ( scope1 == null )
               return -1;
            if ( scope2 == null )
               return 1;

            AptCompilationUnit unit1 = scope1.getCompilationUnit();
            AptCompilationUnit unit2 = scope2.getCompilationUnit();
            if ( unit1 == unit2 )
               return 0;
            if ( unit1 == null )
               return -1;
            if ( unit2 == null )
               return 1;

            string one = unit1.getQualifiedName();
            string two = unit2.getQualifiedName();
            // For C# strings this compares values, not references.
            if ( one == two )
               return 0;
            if ( one == null )
               return -1;
            if ( two == null )
               return 1;

            return string.CompareOrdinal( one, two );
         }
      }

      /// <summary>
      /// Orders by the position's own Comparable ordering, with null positions first. Ties are
      /// broken by ordinal comparison of the message text, so messages at the same position come
      /// out in text order.
      /// </summary>
      private class PositionComparator : Comparator
      {
         public virtual int compare( object o1, object o2 )
         {
            AptPosition pos1 = ( (IAuditMessage) o1 ).getPosition();
            AptPosition pos2 = ( (IAuditMessage) o2 ).getPosition();
            int diff = 0;
            if ( pos1 != null )
               diff = pos2 == null ? 1 : ( (java.lang.Comparable) pos1 ).compareTo( pos2 );
            else if ( pos2 != null )
               diff = -1;
            if ( diff == 0 )
               diff = string.CompareOrdinal( ( (IAuditMessage) o1 ).getMessage(), ( (IAuditMessage) o2 ).getMessage() );

            return diff;
         }
      }
   }
}

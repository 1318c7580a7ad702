namespace com.elrevia.velbero.audit.plugin
{
  // This rule picks out undesirable methods in java.lang.Thread that should not
  // be used in EJB components.  
  // Since this rule checks that the methods in java.lang.Thread aren't there, subclass this rule
  // and set the appropriate messages if you wish to change the logic of the rule
  public class EJB_THREADS : UsageFinder{
  
    public EJB_THREADS(){
      // Each overload needs its own entry, as with sleep(long) and sleep(long,int). Thread methods
      // not listed here, such as join(), are not reported.
      addDeprecatedMethods(new string[] {"java.lang.Thread.destroy()", 
      "java.lang.Thread.interrupt()",
      "java.lang.Thread.resume()",
      "java.lang.Thread.run()",
      "java.lang.Thread.setDaemon(boolean)",
      "java.lang.Thread.setName(java.lang.String)",
      "java.lang.Thread.setPriority(int)",
      "java.lang.Thread.sleep(long)",
      "java.lang.Thread.sleep(long,int)",
      "java.lang.Thread.start()",
      "java.lang.Thread.stop()",
      "java.lang.Thread.stop(java.lang.Throwable)",
      "java.lang.Thread.suspend()"});
      setMessageText ("AuditEJB_THREADS.1");
    }
  }
}

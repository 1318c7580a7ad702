using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;

namespace com.elrevia.velbero.audit.plugin
{
/**
 *  Package audit plugin for IOB
 */
public class IOB : AuditRule
{
  // Audit levels
  private int limitVal;

  // The results of analyzing a loop expression
  public const int CONTINUE = 0;
  public const int STOP = 1;
  public const int ARRAY_LENGTH_CHECKED = 2;
  public const int INDEX_CHECKED = 3;
   
  public IOB()
    : base(2)
  {
  }  
	
  /** 
   * Grabs the value for the audit level from the parm map.
   */
  public override void setParameters(IParameterRegistry registry)
  {
    // Default level is 1. Level 2 and above also reports loops that bound the index by a different
    // array's length.
    limitVal =(int)(registry.getIntegerValue("level", 1));
  }

  /**
   * Visit individual array-accesses. For each access expression, walk up
   * the AST to find loops that contain it.
   *
   * @param aref the array access expression
   */
  public override void visitArrayAccessExpression(AptArrayAccessExpression aref)
  {						    
    // cache important subexpressions
    AptExpression index = aref.getIndex();
    AptExpression @base = aref.getBase();

    // the variables that we need to keep track of
    com.elrevia.velbero.apt.AptObject lastParent = aref;
    com.elrevia.velbero.apt.AptObject prevParent = null;
    AptExpression arrayLength = null;
    bool indexChecked = false;


    // Walks outward through every enclosing loop. prevParent lets a loop count only when the
    // access lies in its body, not in its condition or update.
    while ((lastParent = lastParent.getParent()) != null)
    {
      // if this is a loop statement, analyze it
      if (lastParent is AptLoopStatement)
      {
        AptLoopStatement loop = (AptLoopStatement)lastParent;

        // This ignores loops without a condition (forever loops) like "for(;;)" 
        // since there is no point in checking them anyway
        if ( (loop.getBody()==prevParent) && (loop.getCondition()!=null) )
        {
          // An inner loop's STOP ends the search. Otherwise the findings of all enclosing loops
          // are gathered.
          switch (analyzeCondition(@base, index, loop.getCondition()))
          {
            case CONTINUE : break;
            case STOP : 
              // found a good check expression
              return;
            case ARRAY_LENGTH_CHECKED : 
              arrayLength = loop.getCondition();
              break;
            case INDEX_CHECKED :
              indexChecked = true;
              break;
          }
        }
      }
      prevParent = lastParent;
    }

    // Reports only when one loop tested some index against this array's length while a different
    // loop bounded this index.
    if (arrayLength != null)
    {
      if (indexChecked && limitVal>=1)
      {
        com.elrevia.velbero.core.plugin.audit.IAuditMessage auditMessage = message(index, "AuditIOB.1", null);
        if (auditMessage != null)
          message(auditMessage, arrayLength, "AuditIOB.4", null);
      }
    }
  }



  //  We know it's an accessexpr, but not whether it is the sourcenameexpression or not
  // filter out that case
  private AptExpression accessArrayExpr(AptExpression expr)
  {
    // Only an access of kind 90 (such as arr.length) gives the array it is taken from; other
    // expressions yield null.
    if (expr.getKind() == 90)
      return ((AptAccessExpression)expr).getReference();
    return null;
  }    
  
  /**
   * @param base this is the expression for the array itself
   * @param index this is the expression for the array index
   * @param cond the condition expression of the for loop
   */
  private int analyzeCondition(AptExpression @base, AptExpression index, AptExpression cond )
  {
    if (cond is AptBinaryExpression)
    {
      AptBinaryExpression be = (AptBinaryExpression)cond;
      AptExpression left = be.getLeftOperand();
      AptExpression right = be.getRightOperand();

      // Form "index op X.length". Kinds 51 and 61 are the accepted comparisons; the others listed
      // are reported as wrong bounds.
      if (left.Equals(index))
      {
        AptExpression arrayLength = accessArrayExpr(right);

        if (arrayLength!=null)
        {
          switch (cond.getKind())
          {
            case 51 : 
            case 61 : 
              // A bound on the same array is a valid check. A different array is reported only at
              // level 2 or higher, and otherwise counts as INDEX_CHECKED.
              if (!arrayLength.Equals(@base))
              {
                if (limitVal>=2)
                {
                  com.elrevia.velbero.core.plugin.audit.IAuditMessage auditMessage = message(index, "AuditIOB.1", null);
                  if (auditMessage != null)
                    message(auditMessage, cond, "AuditIOB.2", null);
                  return STOP;
                }
              }
              else
                return STOP;
              break;
            case 60 : 
            case 58 : 
            case 52 : 
            case 59 : 
              message(cond, "AuditIOB.3", null);
              return STOP;
          }
          return INDEX_CHECKED;
        }
        // check for x<ARRAY.length - 1
        else if (right is AptBinaryExpression)
        {
          AptBinaryExpression subexpr = (AptBinaryExpression)right;
          arrayLength = accessArrayExpr(subexpr.getLeftOperand());
          if (arrayLength!=null)
          {
            AptExpression offset=subexpr.getRightOperand();

            // Form "index op X.length +/- 1". Only a literal offset of 1 is analysed; each
            // comparison accepts one of the two operators.
            if (subexpr.getKind()==88 ||
                subexpr.getKind()==86)
            {
              if (offset.getKind()==66 &&
                  ((com.elrevia.velbero.apt.AptLiteralExpression)offset).getIntValue() == 1)
              {
                switch (cond.getKind())
                {
                  case 59 : 
                    if (subexpr.getKind()!=86)
                    {
                      message(cond, "AuditIOB.3", null);
                      return STOP;
                    }
                    break;
                  case 61 : 
                  case 52 : 
                    if (subexpr.getKind()!=88)
                    {
                      message(cond, "AuditIOB.3", null);
                      return STOP;
                    }
                    break;
                  case 60 : 
                  case 58 : 
                  case 51 : 
                    message(cond, "AuditIOB.3", null);
                    return STOP;
                }
                return INDEX_CHECKED;
              }
            }
          }
        }
      }
      // do it for x-- and x++
      else if (left is AptUnaryExpression)
      {
        AptUnaryExpression unary = (AptUnaryExpression)left;

        if (unary.getOperand().Equals(index))
        {
          int ukind = unary.getKind();
          
          if (ukind==87 || ukind==85)
          {
            AptExpression upper = accessArrayExpr(right);
            if (upper!=null)
            {
                switch (cond.getKind())
                {
                  case 51 : 
                  case 61 : 
                    if (ukind!=85)
                    {
                      message(cond, "AuditIOB.3", null);
                      return STOP;
                    }
                    if (!upper.Equals(@base))
                    {
                      if (limitVal>=2)
                      {
                        com.elrevia.velbero.core.plugin.audit.IAuditMessage auditMessage = message(index, "AuditIOB.1", null);
                        if (auditMessage != null)
                          message(auditMessage, cond, "AuditIOB.2", null);
                        return STOP;
                      }
                    }
                    else
                      return STOP;
                    break;
                  case 60 : 
                  case 58 : 
                  case 52 : 
                  case 59 : 
                    message(cond, "AuditIOB.3", null);
                    return STOP;
                }

              return INDEX_CHECKED;
            }
          }
        }
      }
      else
      {
        // When the left side is not the index, a test against this array's length still records
        // that the length was checked.
        AptExpression lenTest = accessArrayExpr(right);
        if (lenTest!=null && lenTest.Equals(@base))
          return ARRAY_LENGTH_CHECKED;
      }
    }
    return CONTINUE;
  }
}
}

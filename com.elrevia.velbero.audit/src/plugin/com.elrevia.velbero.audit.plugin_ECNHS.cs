/*
 * Reports switch statements that have no default and leave some constants uncovered, adding one
 * child message per missing constant to the main AuditECNHS.2 report. visitSwitchStatement chooses
 * the selector type, looking through a cast to an enum operand. It then runs analyseEnum for enum
 * types and analysePseudoEnum for other selectors, where EnumData groups related constant fields.
 * In both analyses a boolean array runs parallel to the constants, so index i always stands for
 * constants[i].
 */
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.audit.plugin
{
  public class ECNHS : AuditRuleImpl {
    private const int KindCastExpression = 145;

    public ECNHS() : base(4097) {
    }

    public override void visitSwitchStatement(AptSwitchStatement stmt) {
      AptExpression selector = stmt.getSelector();
      AptType selectorType = selector.getType();
      // A switch on a cast such as (int) someEnumValue is checked against the operand's enum, not
      // against the cast's own type.
      if (selector.getKind() == KindCastExpression) {
        AptCastExpression cast = (AptCastExpression)selector;
        if (cast.getOperand().getType().isEnum()) {
          selectorType = cast.getOperand().getType();
        }
      }
      if (selectorType.isEnum()) {
        analyseEnum(stmt, selectorType);
      }
      else {
        analysePseudoEnum(stmt);
      }
    }

    /// <summary>
    /// Walks the labels once and tracks which EnumData their constants come from. Coverage is
    /// measured only when that source is an arithmetical progression, since each constant's value
    /// then maps directly to an array index.
    /// </summary>
    private void analysePseudoEnum(AptSwitchStatement stmt) {
      EnumData sourceEnum = null;
      int coveredFields = 0;
      bool foundDefaultCase = false;
      bool foundUnknownConstant = false;
      bool[] coveredArray = null;
      AptVariable[] constants = null;
      int offset = 0;
      AptCaseLabel[] caseLabels = stmt.getCaseLabels();
      for(int i = 0 ; i < caseLabels.Length ; i++) {
        AptExpression condition = caseLabels[i].getCondition();
        if (condition == null) {
          foundDefaultCase = true;
          continue;
        }
        else {
          EnumData aSourceEnum = EnumData.locateEnum(condition);
          if (sourceEnum != aSourceEnum) {
            // Labels drawn from two different sources, or a known constant mixed with an
            // unrecognised one, are reported as AuditECNHS.1 only when one side is a progression,
            // and analysis stops there.
            if (sourceEnum != null || foundUnknownConstant) {
              if ((sourceEnum != null && sourceEnum.isArithmeticalProgression()) ||
                (aSourceEnum != null && aSourceEnum.isArithmeticalProgression())) {
                message(caseLabels[i], "AuditECNHS.1", null);
                return;
              }
            }
            sourceEnum = aSourceEnum;
            if ((sourceEnum != null) && sourceEnum.isArithmeticalProgression()) {
              constants = sourceEnum.getConstants();
              coveredArray = new bool[constants.Length];
              // offset is the value of the first constant. With constants valued 10, 11 and 12, a
              // label of value 12 marks index 12 - 10 = 2.
              offset = EnumData.getValue(constants[0]);
            }
          }
          if (sourceEnum != null) {
            if (coveredArray != null) {
              AptVariable var = condition.getReferencedVariable();
              int foundIndex = EnumData.getValue(var);
              coveredArray[foundIndex - offset] = true;
              ++coveredFields;
            }
          }
          else {
            foundUnknownConstant = true;
          }
        }
      }
      // A default label, or a source that is not a progression, means no report. Otherwise, when
      // coveredFields (one per matched label) falls short, each unmarked constant is listed.
      if ((sourceEnum != null) && (!foundDefaultCase) && (constants != null) && (coveredFields < constants.Length)) {
        IAuditMessage amessage = message(stmt, "AuditECNHS.2", null);
        if (amessage != null) {
          for (int i = 0; i < coveredArray.Length; i++) {
            if (!coveredArray[i]) {
              // Child messages here sit on the switch statement, whereas analyseEnum puts them on
              // each missing constant.
              message(amessage, stmt, "AuditECNHS.3",
                      new object[]{((AptDeclaration)constants[i]).getName()});
            }
          }
        }
      }
    }

  private void analyseEnum(AptSwitchStatement stmt, AptType selectorType) {
          if (stmt.getDefaultGroup() != null) {
              return;
          }
          AptDeclaration referencedDeclaration = selectorType.getReferencedDeclaration();
          AptEnum anEnum = (AptEnum)referencedDeclaration;
          AptVariable[] constants = anEnum.getConstants();
          bool[] foundEnumConstants = new bool[constants.Length];
          AptCaseLabel[] caseLabels = stmt.getCaseLabels();
          int numberOfConstants = 0;
          for(int i = 0 ; i < caseLabels.Length ; i++) {
                  AptExpression condition = caseLabels[i].getCondition();
                  AptVariable var = condition.getReferencedVariable();
                  if (var != null) {
                          for (int j = 0; j < constants.Length; j++) {
                                  // Constants are matched by reference identity against the enum's
                                  // own declarations, and the found flag keeps a repeated label
                                  // from counting twice.
                                  if (var == constants[j]) {
                                          if (!foundEnumConstants[j]) {
                                                  foundEnumConstants[j] = true;
                                                  ++numberOfConstants;
                                          }
                                          break;
                                  }
                          }
                  } else if (condition is AptLiteralExpression) {
              // A literal label matches the first constant whose initial value is a literal with
              // the same long value, so a label of 3 matches a constant initialised to 3.
              long value = ((AptLiteralExpression)condition).getLongValue();
              for(int j = 0 ; j < constants.Length ; j++) {
                AptExpression initValue = constants[j].getInitValue();
                if (initValue is AptLiteralExpression) {
                  long value2 = ((AptLiteralExpression)initValue).getLongValue();
                  if (value == value2) {
                    if (!foundEnumConstants[j]) {
                      foundEnumConstants[j] = true;
                      ++numberOfConstants;
                    }
                    break;
                  }
                }
              }
            }
          }
          // numberOfConstants counts distinct constants, so it equals constants.Length exactly
          // when every constant is named by some label.
          if (numberOfConstants != constants.Length) {
                  IAuditMessage amessage = message(stmt, "AuditECNHS.2", null);
                  if (amessage != null) {
                          for (int i = 0; i < foundEnumConstants.Length; i++) {
                                  if (!foundEnumConstants[i]) {
                                          message(amessage, constants[i], "AuditECNHS.3",
                                                          new object[]{((AptDeclaration)constants[i]).getName()});
                                  }
                          }
                  }
          }
  }
  }
}

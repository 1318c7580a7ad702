/*
 * Groups integer constants declared one after another in a class into pseudo-enums, and answers
 * which group a variable belongs to. locateEnum scans the declaring class's components in order.
 * It starts a new group at each component that isn't a qualifying constant and wherever the
 * previous value exceeds the next one. complete then stores the group as audit data on every
 * member, so later lookups are direct. A group of one constant gets the shared SINGLE_VALUE
 * marker, which counts as no enum.
 */
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;

namespace com.elrevia.velbero.audit.plugin
{

	using AptAuditData = com.elrevia.velbero.apt.AptAuditData;
	using AptDeclaration = com.elrevia.velbero.apt.AptDeclaration;
	using AptExpression = com.elrevia.velbero.apt.AptExpression;
	using AptLiteralExpression = com.elrevia.velbero.apt.AptLiteralExpression;
	using AptObject = com.elrevia.velbero.apt.AptObject;
	using AptUnaryExpression = com.elrevia.velbero.apt.AptUnaryExpression;
	using AptVariable = com.elrevia.velbero.apt.AptVariable;
	using AptIntegralDomain = com.elrevia.velbero.dataflow.values.AptIntegralDomain;
	using AptValueDomain = com.elrevia.velbero.dataflow.values.AptValueDomain;
	using SafeArrayList = com.elrevia.velbero.util.SafeArrayList;
	using ErrorLog = com.elrevia.velbero.util.ErrorLog;

	[JavaFlags(32)]
	public partial class EnumData : AptAuditData
	{
		/// <summary>
		/// Limit on the number of names ToString writes before it ends with an ellipsis.
		/// </summary>
		private const int DEF_LENGTH = 25;
		/// <summary>
		/// Shared marker stored on every stand-alone constant. Its getRealEnumData returns null, so
		/// such a constant is remembered as not belonging to any group.
		/// </summary>
		private static readonly EnumData SINGLE_VALUE = new EnumData.SingleValue();
		/// <summary>
		/// Shared group standing for the literal 0 in mask expressions.
		/// </summary>
		public static readonly EnumData ZERO_MASK = new EnumData();
		private int myPrevVal;
		private int myStep;
		private SafeArrayList myList;
		private AptVariable[] myVarsArray;
		private bool myIsArithmeticalProgression;
		private bool myIsGeometricProgression;

		[JavaFlags(0)]
		public EnumData()
		{
			this.myList = new SafeArrayList();
			this.myIsArithmeticalProgression = true;
			this.myIsGeometricProgression = true;
		}

		public virtual AptVariable[] getConstants()
		{
			// Built once from myList and then cached, so the array reflects only the members added
			// before the first call. complete calls this after a group's last add.
			if (this.myVarsArray == null)
			{
				this.myVarsArray = (AptVariable[])(object)(object[])this.myList.toArray((object[])new AptVariable[this.myList.size()]);
			}
			return this.myVarsArray;
		}

		public virtual bool isArithmeticalProgression() => this.myIsArithmeticalProgression;

		public virtual bool isGeometricProgression() => this.myIsGeometricProgression;

		public virtual bool isProgression() => this.myIsArithmeticalProgression | this.myIsGeometricProgression;

		public virtual int getPrevVal() => this.myPrevVal;

		/// <summary>
		/// Appends the next constant of the group. The group stays arithmetical while the step
		/// between neighbours is the same, and geometric while each value doubles the one before,
		/// starting from a value other than 0.
		/// </summary>
		public virtual void add(AptVariable var)
		{
			int value = getValue(var);
			int count = this.myList.size();
			if (count == 0)
			{
				this.myIsGeometricProgression = value != 0;
			}
			else
			{
				if (count == 1)
					this.myStep = value - this.myPrevVal;
				else if (value - this.myPrevVal != this.myStep)
					this.myIsArithmeticalProgression = false;
				if (value != this.myPrevVal * 2)
					this.myIsGeometricProgression = false;
			}
			this.myPrevVal = value;
			this.myList.add(var);
		}

		/// <summary>
		/// Reads a constant's int value. An Integer literal is returned directly. A unary
		/// expression over an Integer literal is resolved by its kind: 147 gives -ival, 148 gives
		/// ~ival and 146 gives the value unchanged. Example: kind 147 over literal 5 yields -5.
		/// </summary>
		public static int getValue(AptVariable var)
		{
			AptExpression initVal = var.getInitValue();
			if (initVal is AptLiteralExpression)
			{
				object value = ((AptLiteralExpression)(object)initVal).getValue();
				if (value is java.lang.Integer)
				{
					return ((java.lang.Integer)value).intValue();
				}
			}
			else if (initVal is AptUnaryExpression)
			{
				AptExpression operand = ((AptUnaryExpression)(object)initVal).getOperand();
				if (operand is AptLiteralExpression)
				{
					object value2 = ((AptLiteralExpression)(object)operand).getValue();
					if (value2 is java.lang.Integer)
					{
						int ival = ((java.lang.Integer)value2).intValue();
						switch (initVal.getKind())
						{
						case AptObject.MINUS_EXPRESSION:
						{ 
							return -ival;
						}
						case AptObject.BNOT_EXPRESSION:
						{ 
							return ~ival;
						}
						case AptObject.PLUS_EXPRESSION:
						{ 
							return ival;
						}
						}
					}
				}
			}
			// Fallback for every other initializer: a constant integral domain gives its high
			// value cast to int, and anything else gives 0.
			AptIntegralDomain intDom = var.getInitValue().getDomain().asIntegral();
			if (intDom != null && intDom.isConstant())
			{
				return (int)intDom.getHighValue();
			}
			return 0;
		}

        /// <summary>
        /// Lists member names in parentheses. Members A and B give "(A,B)"; 30 members give the
        /// first 25 followed by ",...)"; no members give just ")".
        /// </summary>
        public override string ToString()
        {
            AptVariable[] constants = getConstants();
            int length = constants.Length <= DEF_LENGTH ? constants.Length : DEF_LENGTH;
            java.lang.StringBuffer o = new java.lang.StringBuffer();
            char sep = '(';
            for (int i = 0; i < length; i++)
            {
                o.append(sep);
                o.append((constants[i]).getName());
                sep = ',';
            }
            if (constants.Length > DEF_LENGTH)
                o.append(",...)");
            else
                o.append(')');
            return o.ToString();
        }

        /// <summary>
        /// Resolves the expression through the declaration it refers to; anything other than a
        /// variable has no group.
        /// </summary>
        public static EnumData locateEnum(AptExpression expr)
		{
			AptDeclaration refDecl = expr.getReferencedDeclaration();
			return !(refDecl is AptVariable) ? null : locateEnum((AptVariable)(object)refDecl);
		}

		public static EnumData locateEnum(AptVariable var)
		{
			// Group cached by an earlier scan. A stand-alone constant holds SINGLE_VALUE, so this
			// returns null for it.
			EnumData data = (EnumData)(object)var.getAuditData(java.lang.Class.FromType(typeof(EnumData)));
			if (data != null)
			{
				return data.getRealEnumData();
			}
            // An IET.VarAssignment record on the variable supplies its pseudoEnum directly.
            IET.VarAssignment assign = (IET.VarAssignment)(object)var.getAuditData(java.lang.Class.FromType(typeof(IET.VarAssignment)));
            if (assign != null)
            {
                return assign.pseudoEnum;
            }
            // Only variables of kind 306 that pass isEnumConstant and have a declaring class are
            // scanned.
            if (var.getKind() == AptObject.FIELD_DECLARATION && isEnumConstant(var) && var.getDeclaringClass() != null)
			{
				AptDeclaration[] components = var.getDeclaringClass().getComponents();
				EnumData root = null;
				EnumData result = null;
				for (int i = 0; i < components.Length; i++)
				{
					AptVariable enumVar = getEnumVariable(components[i]);
					// A component that isn't a qualifying constant closes the current group.
					if (enumVar == null)
					{
						if (root != null)
						{
							root.complete();
							root = null;
						}
					}
					else
					{
						if (root == null)
						{
							root = new EnumData();
						}
						else if (root.getPrevVal() > getValue(enumVar))
						{
							// Reached when getPrevVal is larger than this constant's value, which
							// closes the group and opens a new one. Example: with getPrevVal 4 and
							// a next value of 0, the 0 starts a new group.
							root.complete();
							root = new EnumData();
						}
						// Remembers which group will hold the requested variable.
						if (enumVar == var)
						{
							result = root;
						}
						root.add(enumVar);
					}
				}
				// The last group is closed after the scan as well, so every scanned constant ends
				// up with audit data.
				if (root != null)
				{
					root.complete();
				}
				if (result == null && ErrorLog.debug)
				{
					ErrorLog.log(1, "EnumData - impossible situation!");
				}
				return result.getRealEnumData();
			}
			return null;
		}

		[JavaFlags(4)]
		public virtual EnumData getRealEnumData() => getConstants().Length != 1 ? this : null;

		/// <summary>
		/// Stores this group on each member as audit data, or SINGLE_VALUE on a lone member. This
		/// lets locateEnum answer later lookups of any member from its first branch.
		/// </summary>
		private void complete()
		{
            AptVariable[] constants = getConstants();
            if (constants.Length == 1)
            {
                constants[0].setAuditData(SINGLE_VALUE);
                return;
            }

            for (int i = 0; i < constants.Length; i++) constants[i].setAuditData(this);
		}

		private static AptVariable getEnumVariable(AptDeclaration declaration)
		{
			if (declaration is AptVariable && isEnumConstant((AptVariable)(object)declaration))
			{
				return (AptVariable)(object)declaration;
			}
			return null;
		}

		/// <summary>
		/// Accepts a field that is static and final, or const and static with a declaring class.
		/// Its type must have kind 407, and its initializer must have kind 203 or be a unary
		/// expression whose operand has kind 203.
		/// </summary>
		public static bool isEnumConstant(AptVariable var)
		{
			if (var.isFinal() && var.isStatic() || var.isConst() && var.isStatic() && var.getDeclaringClass() != null)
			{
				if ((var.getType()).getKind() == AptObject.INT_TYPE)
				{
					AptExpression init = var.getInitValue();
					return init != null && ((init.getKind() == AptObject.INT_LITERAL_EXPRESSION) || init is AptUnaryExpression && ((AptUnaryExpression)(object)init).getOperand().getKind() == AptObject.INT_LITERAL_EXPRESSION);
				}
			}
			return false;
		}

		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;"), JavaFlags(4227077)]
		public new virtual object MemberwiseClone()
		{
			ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }

        [JavaFlags(32), InnerAttribute]
		public class SingleValue : EnumData
		{

            [JavaFlags(4)]
            public override EnumData getRealEnumData() => null;

            public SingleValue()
			{
			}
		}
	}
}

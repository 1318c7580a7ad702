/*
 * Picks the one operation that an argument list calls from a set of overloads, or returns null
 * when none or several remain. resolve first checks the input. keepApplicableOperations then drops
 * each operation whose parameters cannot take the arguments, either in normal form or, with a
 * trailing params parameter, in expanded form. If more than one operation survives,
 * selectBestOperations runs a pairwise tournament through compareFunctionMembers. Both steps
 * overwrite operationSet, so the resolver's state narrows as resolve runs and a later call starts
 * from the narrowed set.
 */
using java.util;
using com.tormera.openapi.sci.@enum;
using com.tormera.openapi.sci;
namespace com.elrevia.sci.csharp
{
	public class OverloadResolver
	{
		/// <summary>
		/// The candidate operations. This list is replaced first by the applicable list and then by
		/// the best list, so it can only shrink.
		/// </summary>
		private ArrayList operationSet;

		private int overloadResolutionContext;

		private ArrayList argumentTypeList;

		private ArrayList auxiliaryList;

		public SciSymTable symTable;

		/// <summary>
		/// These are the values that compareFunctionMembers returns and selectBestOperations
		/// switches on. P is the current best and Q is the candidate.
		/// </summary>
		public const int P_IS_BETTER = 0;

		public const int Q_IS_BETTER = 1;

		public const int NEITHER_IS_BETTER = - 1;

		public OverloadResolver(ArrayList operationSet, int overloadResolutionContext, ArrayList argumentTypeList, SciSymTable symTable)
		{
			this.operationSet = operationSet;
			this.overloadResolutionContext = overloadResolutionContext;
			this.argumentTypeList = argumentTypeList;
			this.symTable = symTable;
		}
		/// <summary>
		/// Returns null on bad input, when no operation applies, or when two or more operations
		/// still tie after ranking.
		/// </summary>
		public virtual SciOperation resolve()
		{
			if (!this.hasValidInput())
			{
				return null;
			}
			this.keepApplicableOperations();
			if (this.operationSet.isEmpty())
			{
				return null;
			}
			// A single applicable operation is returned without any ranking.
			SciOperation sciOperation = this.getSingleOperation();
			if (sciOperation != null)
			{
				return sciOperation;
			}
			this.selectBestOperations();
			sciOperation = this.getSingleOperation();
			if (sciOperation != null)
			{
				return sciOperation;
			}
			return null;
		}
		private bool hasValidInput()
		{
			if (this.operationSet == null)
			{
				return false;
			}
			if (this.operationSet.size() <= 0)
			{
				return false;
			}
			if (this.argumentTypeList == null)
			{
				return false;
			}
			return true;
		}
		private void keepApplicableOperations()
		{
			// Builds a new list instead of removing items while iterating. The original order is
			// kept, which matters because selectBestOperations seeds its tournament with the first
			// entry.
			ArrayList arrayList = new ArrayList();
			Iterator iterator = this.operationSet.iterator();
			while (iterator.hasNext())
			{
				object current = iterator.next();
				SciOperation sciOperation = (SciOperation)current;
				ArrayList parameters = OverloadResolver.getParameters(sciOperation);
				if (OverloadResolver.isApplicableFunctionMember(parameters, this.argumentTypeList, this.symTable))
				{
					arrayList.add(sciOperation);
				}
			}
			this.operationSet = arrayList;
		}
		private void selectBestOperations()
		{
			ArrayList arrayList = new ArrayList();
			// The tournament is seeded with the first operation. The result list holds the current
			// best at index 0, followed by any candidates that tied with it.
			SciOperation operation = (SciOperation)this.operationSet.get(0);
			ArrayList bestTypes = OverloadResolver.getParameterTypes(operation);
			arrayList.add(operation);
			for (int i = 1; i < this.operationSet.size(); i++)
			{
				SciOperation operation2 = (SciOperation)this.operationSet.get(i);
				ArrayList candidateTypes = OverloadResolver.getParameterTypes(operation2);
				int num = -1;
				ArrayList parameterList = OverloadResolver.getParameters(operation);
				// A best with a params parameter always loses to the next candidate, even one that
				// also has params. Otherwise a params candidate always loses to the best.
				// Conversions are compared only when neither has params.
				if (OverloadResolver.hasParamsParameter(parameterList))
				{
					num = 1;
				}
				else
				{
					ArrayList parameterList2 = OverloadResolver.getParameters(operation2);
					if (OverloadResolver.hasParamsParameter(parameterList2))
					{
						num = 0;
					}
					else
					{
						// 0 means the best wins, 1 means the candidate wins, and -1 means the
						// conversions prefer neither.
						num = this.compareFunctionMembers(this.argumentTypeList, bestTypes, candidateTypes);
						// Else the one with an argument for each parameter is better: M(int a) over
						// M(int a, int b = 2) for M(1).
						if (num == - 1 && bestTypes.size() != candidateTypes.size())
						{
							// If neither parameter count equals the argument count, as with 2 and
							// 3 parameters for one argument, the tie stands at -1.
							num = bestTypes.size() == this.argumentTypeList.size() ? 0 : (candidateTypes.size() == this.argumentTypeList.size() ? 1 : - 1);
						}
					}
				}
				int num2 = num;
				switch (num2)
				{
				// 0 leaves the list as it is. 1 discards the best and every tie gathered so far.
				// Any other value keeps the candidate as a tie beside the best.
				case 0:
					break;
				case 1:
					arrayList.clear();
					arrayList.add(operation2);
					break;
				default:
					arrayList.add(operation2);
					break;
				}
				// The cached best types are refreshed only when the leader at index 0 changed,
				// which happens only in case 1.
				SciOperation sciOperation = (SciOperation)arrayList.get(0);
				if (operation != sciOperation)
				{
					operation = sciOperation;
					bestTypes = OverloadResolver.getParameterTypes(operation);
				}
			}
			// Ties still present at this point leave more than one entry, so resolve returns null.
			this.operationSet = arrayList;
		}
		/// <summary>
		/// Returns parameter types in declaration order, so that compareFunctionMembers can pair
		/// them with arguments by position.
		/// </summary>
		private static ArrayList getParameterTypes(SciOperation operation)
		{
			ArrayList arrayList = new ArrayList();
			SciParameterEnumeration sciParameterEnumeration = ((SciFunction)operation).getParameterList().parameters();
			while (((java.util.Enumeration)sciParameterEnumeration).hasMoreElements())
			{
				SciParameter sciParameter = sciParameterEnumeration.nextSciParameter();
				SciType type = ((SciVariable)sciParameter).getType();
				arrayList.add(type);
			}
			return arrayList;
		}
		/// <summary>
		/// Returns the parameter objects themselves, which the checks need when they look at more
		/// than the type, such as default values and the params property.
		/// </summary>
		private static ArrayList getParameters(SciOperation operation)
		{
			ArrayList arrayList = new ArrayList();
			SciParameterEnumeration sciParameterEnumeration = ((SciFunction)operation).getParameterList().parameters();
			while (((java.util.Enumeration)sciParameterEnumeration).hasMoreElements())
			{
				SciParameter sciParameter = sciParameterEnumeration.nextSciParameter();
				arrayList.add(sciParameter);
			}
			return arrayList;
		}
		private SciOperation getSingleOperation()
		{
			if (this.operationSet.size() == 1)
			{
				return (SciOperation)this.operationSet.get(0);
			}
			return null;
		}
		/// <summary>
		/// A count of -1 means every argument must match its parameter and the parameters left
		/// without one must have default values; any other count checks only the first count positions, as used for the
		/// fixed part of an expanded form.
		/// </summary>
		private static bool isApplicableInNormalForm(ArrayList parameterList, ArrayList argumentTypeList, SciSymTable symTable, int count)
		{
			// Fewer arguments than parameters pass this check when the remaining parameters have
			// defaults. More arguments than parameters always fail it, because
			// hasDefaultValuesFrom returns false past the end of the list.
			if (- 1 == count && parameterList.size() != argumentTypeList.size() && !hasDefaultValuesFrom(parameterList, argumentTypeList.size()))
			{
				return false;
			}
			// With count -1 the loop covers every argument, which stays in range because the check
			// above ensures there are at least as many parameters. With no arguments the loop
			// never runs and the result is true.
			int num = (- 1 == count) ? argumentTypeList.size() : count;
			bool result = true;
			for (int i = 0; i < num; i++)
			{
				SciParameter sciParameter = (SciParameter)parameterList.get(i);
				ArgumentType argumentType = (ArgumentType)argumentTypeList.get(i);
				result = argumentType.isApplicableInNormalForm(sciParameter, symTable);
				if (!result)
				{
					break;
				}
			}
			return result;
		}
		/// <summary>
		/// Whether each parameter from index on has a default value, so that a call may leave it out
		/// (Add(int a, int b = 2) called as Add(1)); false where there are fewer than index.
		/// </summary>
		private static bool hasDefaultValuesFrom(ArrayList parameterList, int index)
		{
			if (index > parameterList.size())
			{
				return false;
			}
			// When index equals the size, nothing is left out, the loop does not run, and the
			// result is true.
			for (int i = index; i < parameterList.size(); i++)
			{
				if (((SciVariable)parameterList.get(i)).getInitialValue() == null)
				{
					return false;
				}
			}
			return true;
		}
		private static bool isApplicableInExpandedForm(ArrayList parameterList, ArrayList argumentTypeList, SciSymTable symTable)
		{
			return OverloadResolver.hasParamsParameter(parameterList) && OverloadResolver.areArgumentsApplicableInExpandedForm(parameterList, argumentTypeList, symTable);
		}
		public static bool isApplicableFunctionMember(ArrayList parameterList, ArrayList argumentTypeList, SciSymTable symTable)
		{
			// Normal form is tried first, and expanded form only when normal form fails.
			bool flag = OverloadResolver.isApplicableInNormalForm(parameterList, argumentTypeList, symTable, - 1);
			if (flag)
			{
				return true;
			}
			bool flag2 = OverloadResolver.isApplicableInExpandedForm(parameterList, argumentTypeList, symTable);
			return flag2;
		}
		/// <summary>
		/// Returns a mode code: 0 for null, 2 for property 56, 3 for property 54, and 1 for
		/// everything else, including properties 59 and 57. Property 56 is tested first, so a
		/// parameter with both 56 and 54 gets 2.
		/// </summary>
		public static int getParameterPassingMode(SciParameter parameter)
		{
			if (parameter == null)
			{
				return 0;
			}
			if (((SciElement)parameter).hasProperty(56))
			{
				return 2;
			}
			if (((SciElement)parameter).hasProperty(54))
			{
				return 3;
			}
			if (((SciElement)parameter).hasProperty(59))
			{
				return 1;
			}
            if (((SciElement)parameter).hasProperty(57))
			{
                return 1;
			}
			return 1;
		}
		/// <summary>
		/// Returns 0 for null, or when the project's language helper is not a SciNetHelper.
		/// Otherwise it returns the helper's mode, with the helper's 0 turned into 1.
		/// </summary>
		public static int getArgumentPassingMode(SciExpression argument)
		{
			if (argument == null)
			{
				return 0;
			}
			SciLanguageHelper languageHelper = ((SciObject)argument).getProject().getLanguageHelper();
			if (languageHelper is SciNetHelper)
			{
				SciNetHelper sciNetHelper = (SciNetHelper)languageHelper;
				int num = sciNetHelper.getParameterPassingMode(argument);
				if (num == 0)
				{
					num = 1;
				}
				return num;
			}
			return 0;
		}
		/// <summary>
		/// Only the last parameter is tested for property 59, and an empty list has none.
		/// </summary>
		private static bool hasParamsParameter(ArrayList parameterList)
		{
			int num = parameterList.size();
			if (num < 1)
			{
				return false;
			}
			SciParameter sciParameter = (SciParameter)parameterList.get(num - 1);
			if (((SciElement)sciParameter).hasProperty(59))
			{
				return true;
			}
			return false;
		}
		private static bool areArgumentsApplicableInExpandedForm(ArrayList parameterList, ArrayList argumentTypeList, SciSymTable symTable)
		{
			if (parameterList == null || argumentTypeList == null)
			{
				return false;
			}
			// Every fixed parameter needs an argument, while the params part may take zero or
			// more. Example: (string s, params int[] rest) with arguments (string, int, int)
			// checks position 0 in normal form, then checks positions 1 and 2 against rest. With
			// only (string), the params loop runs zero times and the call applies.
			if (argumentTypeList.size() < parameterList.size() - 1)
			{
				return false;
			}
			// Zero arguments reach this point only when the list has at most one parameter, so
			// nothing is left to check.
			if (argumentTypeList.size() == 0)
			{
				return true;
			}
			if (OverloadResolver.isApplicableInNormalForm(parameterList, argumentTypeList, symTable, parameterList.size() - 1))
			{
				SciParameter sciParameter = (SciParameter)parameterList.get(parameterList.size() - 1);
				int startingPositionInArgList = parameterList.size() - 1;
				return OverloadResolver.areArgumentsApplicableToParams(sciParameter, argumentTypeList, startingPositionInArgList, symTable);
			}
			return false;
		}
		/// <summary>
		/// Each argument from the start position onward must fit the params parameter, and the
		/// first one that does not fit ends the check.
		/// </summary>
		private static bool areArgumentsApplicableToParams(SciParameter paramsParameter, ArrayList argumentTypeList, int startingPositionInArgList, SciSymTable symTable)
		{
			for (int i = startingPositionInArgList; i < argumentTypeList.size(); i++)
			{
				ArgumentType argumentType = (ArgumentType)argumentTypeList.get(i);
				if (!argumentType.isApplicableToParams(paramsParameter, symTable))
				{
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// Walks the arguments in order, pairing each one with the next left and right parameter
		/// type, or with null once a side runs out. A result of 0 needs at least one argument that
		/// is better for left and none that is better for right, and 1 needs the reverse. Any mix
		/// of the two returns -1 at once, as does a run with no preference at all. Example:
		/// per-argument results 0, -1, 0 give 0, while 0 then 1 gives -1.
		/// </summary>
		private int compareFunctionMembers(ArrayList argumentTypes, ArrayList leftTypes, ArrayList rightTypes)
		{
			int num = - 1;
			Iterator argumentIterator = argumentTypes.iterator();
			Iterator leftIterator = leftTypes.iterator();
			Iterator rightIterator = rightTypes.iterator();
			while (argumentIterator.hasNext())
			{
				SciType left = null;
				if (leftIterator.hasNext())
				{
					left = (SciType)leftIterator.next();
				}
				SciType right = null;
				if (rightIterator.hasNext())
				{
					right = (SciType)rightIterator.next();
				}
				int betterConversion = ((ArgumentType)argumentIterator.next()).getBetterConversion(left, right);
				int num2 = betterConversion;
				switch (num2)
				{
				case 0:
					if (num == 1)
					{
						return - 1;
					}
					num = 0;
					continue;
				case 1:
					if (num == 0)
					{
						return - 1;
					}
					num = 1;
					continue;
				case - 1:
					continue;
				// Any conversion result other than 0, 1 or -1 throws.
				default:
					throw new java.lang.IllegalStateException();
				}
			}
			return num;
		}
	}
}

/*
 * Holds the candidate methods a name resolved to and picks one from them, either by delegate
 * compatibility or because the group has exactly one member.
 */
namespace com.elrevia.sci.csharp.resolution
{
	using java.util;
	using com.tormera.openapi.sci;
	
	public class ResolutionMethodGroup:Resolution
	{
		private ArrayList methodGroup;
		
		public ResolutionMethodGroup(ArrayList memberSet):base(ResolutionClassification_Fields.METHOD_GROUP)
		{
			methodGroup = memberSet;
		}
		
		public virtual ArrayList getMethodGrop()
		{
			return methodGroup;
		}
		
		/// <summary>
		/// Scans the whole group and returns a match only when exactly one method fits the
		/// delegate; none, or two or more, give null, as does a null delegate type.
		/// </summary>
		public virtual SciOperation getCompatibleMethod(IResolvedType delegateType)
		{
			if (delegateType == null)
			{
				return null;
			}
			
			ListIterator methodIterator = methodGroup.listIterator();
			int totalFound = 0;
			SciOperation operation = null;
			while (methodIterator.hasNext())
			{
				SciOperation method = (SciOperation) methodIterator.next();
				if (delegateType.isMethodCompatibleToThisDelegate(method))
				{
					operation = method;
					totalFound++;
				}
			}
			if (1 != totalFound)
			{
				return null;
			}
			return operation;
		}
		
		/// <summary>
		/// Only a group of exactly one member yields a method; an empty, larger or null group gives
		/// null.
		/// </summary>
		public virtual SciOperation getSignleMethod()
		{
			if (methodGroup == null)
			{
				return null;
			}
			if (1 != methodGroup.size())
			{
				return null;
			}
			return (SciOperation) methodGroup.get(0);
		}
	}
}

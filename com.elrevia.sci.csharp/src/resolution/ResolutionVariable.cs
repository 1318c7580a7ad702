/*
 * Records a resolution to a variable whose type can come from one of four sources, each set by a
 * different constructor: a ready resolved type, a class, a model type or just the determining
 * element. getType tries them in a fixed order and builds the resolved type on demand rather than
 * storing it.
 */
namespace com.elrevia.sci.csharp.resolution
{
	using com.tormera.openapi.sci;
	
	public class ResolutionVariable:Resolution
	{
		private SciClass classOfTheVariable;
		private SciScope classOfTheVariableContainingScope;
		
		private SciType typeOfTheVariable;
		private IResolvedType typeOfTheVariable_ResolvedType;
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public SciElement determiningElementOfTheVariable;
		
		public ResolutionVariable(IResolvedType resolvedType):base(ResolutionClassification_Fields.VARIABLE)
		{
			this.typeOfTheVariable_ResolvedType = resolvedType;
		}
		public ResolutionVariable(SciClass type, SciScope scopeFrom):base(ResolutionClassification_Fields.VARIABLE)
		{
			classOfTheVariable = type;
			classOfTheVariableContainingScope = scopeFrom;
		}
		public ResolutionVariable(SciAttribute field):this(field.getType(), field)
		{
		}
		
		/// <summary>
		/// The field reached through objectType: a type parameter of its generic class is the type argument objectType
		/// gives for it (Value of a Box<string>: System.String).
		/// </summary>
		public ResolutionVariable(SciAttribute field, IResolvedType objectType):this(ResolvedTypeRefElement.typeArgumentFor(objectType, field.getType(), field.getContainingClass()), field)
		{
		}
		
		/// <summary>
		/// Both field constructors end here; when the type-argument lookup yields null,
		/// typeOfTheVariable stays null and getType falls back to resolving the field element
		/// itself.
		/// </summary>
		private ResolutionVariable(SciType typeOfField, SciElement field):base(ResolutionClassification_Fields.VARIABLE)
		{
			this.typeOfTheVariable = typeOfField;
			this.determiningElementOfTheVariable = field;
		}
		
		public ResolutionVariable(SciElement determiningElementOfTheVariable):base(ResolutionClassification_Fields.VARIABLE)
		{
			this.determiningElementOfTheVariable = determiningElementOfTheVariable;
		}
		
		/// <summary>
		/// When several sources are set, a ready resolved type wins, then the class, then the model
		/// type, then the element, so a field's substituted type is used ahead of its declaration.
		/// </summary>
		public virtual IResolvedType getType()
		{
			if (typeOfTheVariable_ResolvedType != null)
			{
				return typeOfTheVariable_ResolvedType;
			}
			if (classOfTheVariable != null)
			{
				return FactoryResolvedType.newResolvedType(classOfTheVariable);
			}
			if (typeOfTheVariable != null)
			{
				return FactoryResolvedType.newResolvedType(typeOfTheVariable);
			}
			if (determiningElementOfTheVariable != null)
			{
				return FactoryResolvedType.newResolvedType(determiningElementOfTheVariable);
			}
			return null;
		}
		
		public virtual SciElement getDeterminingElement()
		{
			return determiningElementOfTheVariable;
		}
	}
}

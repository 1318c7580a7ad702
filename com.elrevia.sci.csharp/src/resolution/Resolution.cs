/*
 * Base for every result of name resolution: each instance carries an integer classification fixed
 * at construction, and the static helpers read that classification to cast to the matching
 * subclass and pull out its type or referenced element. A null resolution is treated as an error
 * by isError and as having no type or element by the other helpers.
 */
namespace com.elrevia.sci.csharp.resolution
{
	using com.tormera.openapi.sci;
	
	
	public class Resolution : SciResolution, ResolutionClassification
	{
		/// <summary>
		/// ERROR and RESOLUTION_ERROR, like TYPE and RESOLUTION_TYPE, hold the same value; the
		/// RESOLUTION_ names alias the interface's fields.
		/// </summary>
		public const int ERROR = ResolutionClassification_Fields.ERROR;
		public const int NAMESPACE = ResolutionClassification_Fields.NAMESPACE;
		public const int TYPE = ResolutionClassification_Fields.TYPE;
		public const int RESOLUTION_ERROR = ResolutionClassification_Fields.ERROR;
		public const int RESOLUTION_VALUE = ResolutionClassification_Fields.VALUE;
		public const int RESOLUTION_VARIABLE = ResolutionClassification_Fields.VARIABLE;
		public const int RESOLUTION_TYPE = ResolutionClassification_Fields.TYPE;
		public const int RESOLUTION_METHOD_GROUP = ResolutionClassification_Fields.METHOD_GROUP;
		public const int RESOLUTION_PROPERTY_ACCESS = ResolutionClassification_Fields.PROPERTY;
		public const int RESOLUTION_INDEXER_ACCESS = ResolutionClassification_Fields.INDEXER;

		private int classification;
		
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public Resolution(int classification)
		{
			this.classification = classification;
		}
		
		/// <summary>
		/// Each case casts to the subclass that passes that classification to the base constructor,
		/// so a classification given by any other class would make the cast throw; NOTHING gives
		/// the void type, while error, namespace and method-group results give null.
		/// </summary>
		static public IResolvedType getTypeOf(Resolution r)
		{
			if (r == null)
			{
				return null;
			}
			
			switch (r.getClassification())
			{
				
				case ResolutionClassification_Fields.VALUE: 
					return ((ResolutionValue) r).getType();
				
				case ResolutionClassification_Fields.VARIABLE: 
					return ((ResolutionVariable) r).getType();
				
				case ResolutionClassification_Fields.TYPE: 
					return ((ResolutionType) r).getType();
				
				case ResolutionClassification_Fields.PROPERTY: 
					return ((ResolutionPropertyAccess) r).getType();
				
				case ResolutionClassification_Fields.EVENT: 
					return ((ResolutionEventAccess) r).getType();
				
				case ResolutionClassification_Fields.INDEXER: 
					return ((ResolutionIndexerAccess) r).getType();
				
				case ResolutionClassification_Fields.NOTHING: 
					return FactoryResolvedType.newVoidType();
				
				default: 
					return null;
				
			}
		}
		
		/// <summary>
		/// Type results fall into the default branch and give null, as do namespaces and method
		/// groups; among the inner cases only a NOTHING result returns an element, the one it was
		/// built with.
		/// </summary>
		static public SciElement getReferencedElementOf(Resolution r)
		{
			if (r == null)
			{
				return null;
			}
			
			int classification = r.getClassification();
			switch (classification)
			{
				case ResolutionClassification_Fields.VALUE: 
					return ((ResolutionValue) r).getDeterminingElement();
				
				case ResolutionClassification_Fields.VARIABLE: 
					return ((ResolutionVariable) r).getDeterminingElement();
				
				case ResolutionClassification_Fields.PROPERTY: 
					return ((ResolutionPropertyAccess) r).getDeterminingElement();
				
				case ResolutionClassification_Fields.EVENT: 
					return ((ResolutionEventAccess) r).getDeterminingElement();
				
				case ResolutionClassification_Fields.INDEXER: 
					return ((ResolutionIndexerAccess) r).getDeterminingElement();
				
				default: 
				{
					switch (classification)
					{
						case ResolutionClassification_Fields.NAMESPACE: 
							return null;
						
						case ResolutionClassification_Fields.METHOD_GROUP: 
							return null;
						
						case ResolutionClassification_Fields.NOTHING: 
							return ((ResolutionNothing) r).getDeterminingElement();
						
						default: 
							return null;
						
					}
				}
				
			}
		}
		
		public virtual int getClassification()
		{
			return this.classification;
		}
		
		/// <summary>
		/// Null counts as an error, just as the ERROR classification does.
		/// </summary>
		static public bool isError(Resolution resolution)
		{
			if (resolution == null)
			{
				return true;
			}
			bool result = resolution.getClassification() == ResolutionClassification_Fields.ERROR;
			return result;
		}
	}
}

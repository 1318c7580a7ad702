using Elrevia.SCI;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.SCI;
using Elrevia.Together.OpenAPI3.SDA;

namespace Elrevia.Together.DiagramInteraction.SDA
{
	/// <summary>
	/// SDA object implementation.
	/// </summary>
	public class SdaObjectImpl:SdaPropertyMapImpl, Elrevia.Together.OpenAPI3.SDA.SdaObject
	{
		#region Properties
		//object's class
		private SciClass sciClass = null;
		
		#endregion // Properties
		
		//Constructor creating a new object in the diagram.
		public SdaObjectImpl(Elrevia.Together.OpenAPI3.Model.Elements.ReferenceCollection diagram)
		{
			// The CorrespondingElement is null when the diagram does not allow a child Object.
			CorrespondingElement=createCorrespondingEntityTemplate(diagram);
		}

		public SdaObjectImpl(Entity obj)
		{
			CorrespondingElement=obj;
		}
		#region Access methods
		
		/// <summary>
		/// Creates object in model and returns it.
		/// </summary>
		private Entity createCorrespondingEntityTemplate(ReferenceCollection refCollection)
		{
			Entity entityTemplate = ModelAccess.getInstance().createEntityTemplate();
			Entity createdEntity = null;
			// The check comes first so that a refused creation yields null rather than an
			// exception.
			if (refCollection.canCreateChildEntity("Object", entityTemplate))
			{
				createdEntity = refCollection.createChildEntity("Object", entityTemplate);
			}
			return createdEntity;
		}
			
		#endregion // Access methods
		
		#region Properties
		
		/// <summary>
		/// Class the object is an instance of.
		/// </summary>
		public SciClass ObjectClass 
		{
			get
			{
				// The class is found once from the binding and cached. A null result is not
				// cached, so the search repeats on every get until a binding exists.
				if(sciClass == null)
				{
					Element bindedClass = Elrevia.Together.DiagramInteraction.Util.InteractionModelUtil.GetBindedClass(CorrespondingElement);
					if (bindedClass != null)
					{
						sciClass = SciHelperAccess.SciHelper.FindSciElement(bindedClass) as SciClass;
					}
				}
				return sciClass;
			}
			set 
			{
				sciClass = value;
				// The class is also written to the model's Instantiates property, so value must
				// not be null.
				setProperty("Instantiates", sciClass.QualifiedName);
			}	
		}

		/// <summary>
		/// Qualified name of the object's class.
		/// </summary>
		public string ObjectClassName
		{
			get 
			{
				// This reads only the cached field and does not trigger the lookup that
				// ObjectClass does, so it is null until ObjectClass has been read or set.
				if (sciClass == null)
				{
					return null;
				}
				else
				{
					return sciClass.QualifiedName;
				}
			}
		}
		
		public string Name
		{
			get
			{
				return getProperty("$name");
			}
			set
			{
				setProperty("$name", value);
			}
		}
    
		#endregion // Properties
	}
}

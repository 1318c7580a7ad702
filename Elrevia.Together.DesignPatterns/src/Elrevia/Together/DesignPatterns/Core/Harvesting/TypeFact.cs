/*
 * Reads the type that a model element refers to and hands it to the base class's addEntity. For an
 * operation it uses the return type reference, and for a property or attribute it uses the type
 * reference. It resolves that numeric ID through the ModelAccess singleton. It returns true only
 * when that resolved entity was added, and false for any other metaclass, missing reference or
 * unresolved ID.
 */
using System;
using Elrevia.Together.OpenAPI3.DesignPatterns;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.DesignPatterns;

namespace Elrevia.Together.DesignPatterns.Core.Harvesting
{
    public class TypeFact : Fact
    {
        //Caution. This constructor is used by reflection.
        public TypeFact(String role)
            : base(role)
        {
        }

        //Finds the type of an operation, property or attribute and adds it as a participant.

        public override bool recognize(Entity entity, Participants participants)
        {
            // A null entity is rejected with false instead of raising.
            if (entity == null)
                return false;
            String mClass = entity.getUniqueName().getMetaclass();
            if ("Operation".Equals(mClass))
            {
                String typeID = entity.getPropertyValue("ReturnTypeRefElement");
                if (typeID != null)
                {
                    // The reference is a numeric ID stored as a string, and int.Parse throws on
                    // any other text. An ID that resolves to nothing, or to an element that is not
                    // an Entity, falls through to false.
                    Entity type = ModelAccess.getInstance().findElement(int.Parse(typeID)) as Entity;
                    if (type != null)
                    {
                        addEntity(type);
                        return true;
                    }
                }
            }
            else if ("Property".Equals(mClass)
                || "Attribute".Equals(mClass))
            {
                String typeID = entity.getPropertyValue("TypeRefElement");
                if (typeID != null)
                {
                    Entity type = ModelAccess.getInstance().findElement(int.Parse(typeID)) as Entity;
                    if (type != null)
                    {
                        addEntity(type);
                        return true;
                    }
                }
            }
            return false;
        }
    }
}

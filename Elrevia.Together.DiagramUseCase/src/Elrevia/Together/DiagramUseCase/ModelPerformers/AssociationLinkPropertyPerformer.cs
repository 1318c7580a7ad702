/*
 * Changes how link properties are read and written, on top of the base link property performer.
 * GetValue returns an empty string for any element that is not an Entity. For an Entity, it
 * reduces "@directed" to the two boolean strings and turns every "@link" value except the two
 * aggregation kinds into "association"; other properties pass through unchanged. CanSetValue
 * refuses any write to "@stereotype" once that stereotype is "communicate", and sends all other
 * writes to the base check.
 */
using System;
using Elrevia.Together.ModelBasics.DesignPerformers;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;

namespace Elrevia.Together.DiagramUseCase.ModelPerformers {
    public class AssociationLinkPropertyPerformer : DMLinkPropertyPerformer {
        protected override string GetValue(Element objElement, string sPropertyName) {
            if(!(objElement is Entity)) {
                return "";
            }

            string result = "";

            switch(sPropertyName) {
                case "@directed":
                    result = base.GetValue(objElement, sPropertyName);
                    // Null, "False", "Undirected" and "Automatic" read as "False"; any other
                    // value, for example "Directed", reads as "True".
                    result = result == null || result == bool.FalseString || result == "Undirected" || result == "Automatic" ? bool.FalseString : bool.TrueString;
                    break;
                case "@link":
                    result = base.GetValue(objElement, sPropertyName);
                    // Any other value, including null or an empty string, is reported as
                    // "association".
                    if(result != "aggregation" && result != "aggregationByValue") {
                        result = "association";
                    }
                    break;
                default:
                    result = base.GetValue(objElement, sPropertyName);
                    break;
            }
            return result;
        }

        protected override bool CanSetValue(Element objElement, string sPropertyName, string sPropValue) {
            bool canSetValue = true;

            // The current stereotype is read from the element itself, so a link that already has
            // "communicate" is locked. A link with any other stereotype can still be changed,
            // subject to the base check.
            if("@stereotype".Equals(sPropertyName)) {
                string stereotypeValue = objElement.getPropertyValue("@stereotype");
                if("communicate".Equals(stereotypeValue)) {
                    return false;
                }
            }

            return canSetValue && base.CanSetValue(objElement, sPropertyName, sPropValue);
        }
    }
}

/*
 * Supplies the properties of an element whose code element is a SciMethod to the property
 * framework. Modifier and naming properties go to the SciPropertyPerformer base. Implements text,
 * parameters, return type text and the referenced return type are read and written directly on the
 * method's code element. GetValue, CanSetValue and SetValue keep parallel switches, so a supported
 * name must appear in each of them as well as in the static set that propertyNames enumerates.
 * TypeRefElement travels as the decimal unique ID of a model element, which the check and set
 * paths map back to a code type.
 */
namespace Elrevia.Together.LanguageSupport.VBNET.ModelPerformers.Property
{
using System;
using Elrevia.SCI;
using Elrevia.Together.ModelPerformers.Properties;
using Elrevia.Together.ModelPerformers.Basics;
using Elrevia.Together.OpenAPI3.SCI;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils.Properties;
using Elrevia.Together.InternalAPI.Util;
using Property = Elrevia.Together.OpenAPI3.Model.Elements.Property;

public class VBEventPropertyPerformer : SciPropertyPerformer 
{
    /// Possible Property names.
    // [type="Hashset"]
    static private Hashset possibleNames;

    static VBEventPropertyPerformer()
    {
        possibleNames = new Hashset();
        possibleNames.Add("Alias");
        possibleNames.Add("Body");
        possibleNames.Add("docComment");
        possibleNames.Add("$language");
        possibleNames.Add("MethodImplementsText");
        possibleNames.Add("$name");    
        possibleNames.Add("New");
        possibleNames.Add("Params");    
        possibleNames.Add("ReadOnly");
        possibleNames.Add("$shortType");
        possibleNames.Add("Static"); 
        possibleNames.Add("@stereotype");
        possibleNames.Add("TypeName");
        possibleNames.Add("TypeRefElement");    
        possibleNames.Add("Visibility");    
        possibleNames.Add("$abstract");
        possibleNames.Add("Extern");
        possibleNames.Add("Override");
        possibleNames.Add("Sealed");
        possibleNames.Add("Virtual");
    }

    override protected String GetValue(Element element, String propName)  
    {
        string ret = null;
        // When the code element is not a SciMethod this is null, and every name read directly from
        // it below throws into the catch and gives null.
        SciMethod method = SciUtils.FindCodeElement(element) as SciMethod;
    
        try
        {
            switch(propName)
            {
            case "Alias":
            case "Body":
            case "docComment":
            case "$language":
            case "$name":
            case "New":
            case "ReadOnly":
            case "Static":
            case "@stereotype":
            case "Visibility":
            case "$abstract":
            case "Extern":
            case "Override":
            case "Sealed":
            case "Virtual":
                ret = base.GetValue(element, propName);
                break;
            case "MethodImplementsText":
                ret = ModelElementUtils.GetInterfaceMemberText(method);
                break;
            case "Params":
                ret = method.ParameterList.Text;
                break;
            case "TypeName":
                // TypeName uses GetCanonicalText while $shortType casts to SciObject and uses
                // GetText, so the two can differ, though both are set through the same SetText
                // call.
                ret = method.ReturnType.GetCanonicalText();
                break;
            case "$shortType":
                ret = ((SciObject)method.ReturnType).GetText();
                break;
            case "TypeRefElement":
                // Maps the return type's referenced code element back to its model node; the
                // result is that node's unique ID as a string, or "-1" when no model node is
                // found.
                Element type = SciHelperAccess.SciHelper.FindModelNode(
                    ((SciReference)method.ReturnType).ReferencedElement);
                ret = (type != null) ? type.getUniqueName().getID().ToString() : "-1";
                break;
            default:
                break;
            }
        }
        catch(Exception )
        {
            ;
        }
        return ret;
    }

    override protected bool CanSetValue(Element element, 
                              String propName, String propValue)
         
    {
        bool ret = false;
        SciMethod method = SciUtils.FindCodeElement(element) as SciMethod;
    
        try
        {
            switch(propName)
            {
            case "Alias":
            case "Body":
            case "$name":
            case "New":
            case "ReadOnly":
            case "Static":
            case "@stereotype":
            case "Visibility":
            case "$abstract":
            case "Extern":
            case "Override":
            case "Sealed":
            case "Virtual":
                ret = base.CanSetValue(element, propName, propValue);
                break;
            case "MethodImplementsText":
                ret = ModelElementUtils.CanSetInterfaceMemberText(method, propValue);
                break;
            case "Params":
                ret = method.ParameterList.CanSetText(propValue);
                break;
            case "TypeName":
            case "$shortType":
                ret = method.ReturnType.CanSetText(propValue);
                break;
            case "TypeRefElement":
            
                // Starts below zero so a value that fails to parse is rejected below: "abc" throws
                // FormatException, keeps -1 and gives false, while a null string converts to 0 and
                // goes on to the lookup.
                int elementID = -1;
                try
                {
                    // A number too large for Int32 throws OverflowException, which is caught only
                    // by the outer catch, so the result is still false.
                    elementID = System.Convert.ToInt32(propValue);
                }
                catch(System.FormatException )
                {
                    // propValue is not a valid integer and could not be read as element id.
                }
            
                if(elementID < 0)
                {
                    break;
                }
            
                Element unModel = ModelAccess.getInstance().findElement(elementID);
                if(unModel == null)
                {
                    break;
                }
            
                SciElement unSci = SciUtils.FindCodeElement( unModel);
                // Only a type can be referenced; an ID whose element has no code element, or one
                // that is not a SciType, is refused.
                if((unSci == null) || (!(unSci is SciType)))
                {
                    break;
                }
            
                // The final answer comes from the return type reference, which decides whether it
                // may point at that SciType.
                ret = ((SciReference)method.ReturnType).CanSetReferencedElement(
                    unSci);
                break;
            default:
                // docComment and unknown names are reported as not settable.
                ret = false;
                break;
            }
        }
        catch(Exception )
        {
            ret = false;
        }
    
        return ret;
    }

    override protected Property SetValue(Element element, 
                               String propName, String propValue)
         
    {
        bool isSuccess = false;
        SciMethod method = SciUtils.FindCodeElement(element) as SciMethod;
        // Only the base names and the returned PropertyAdapter use this trimmed copy;
        // MethodImplementsText, TypeName, $shortType, TypeRefElement and Params receive the raw
        // propValue.
        string propVal = (propValue != null) ? propValue.Trim() : null;
        Property outp;
    
        try
        {
            switch(propName)
            {
            case "Alias":
            case "Body":
            case "$name":
            case "New":
            case "ReadOnly":
            case "Static":
            case "@stereotype":
            case "Visibility":
            case "$abstract":
            case "Extern":
            case "Override":
            case "Sealed":
            case "Virtual":
                outp = base.SetValue(element, propName, propVal);
                return outp;
            case "MethodImplementsText":
                isSuccess = ModelElementUtils.SetInterfaceMemberText(method, propValue);
                break;
            case "TypeName":
            case "$shortType":
                // SetText returns nothing, so success here only means it did not throw; a throw is
                // caught and gives null.
                method.ReturnType.SetText(propValue);
                isSuccess = true;
                break;
            case "TypeRefElement":
            
                int elementID = -1;
                try
                {
                    elementID = System.Convert.ToInt32(propValue);
                }
                catch(System.FormatException )
                {
                    // This break leaves the whole switch with isSuccess still false, so the method
                    // returns null.
                    break; // propValue invalid string representation of an integer value (not parseable)
                }
            
                if(elementID < 0)
                {
                    break; // elementID negative (no unique element id)
                }
            
                Element unModel = ModelAccess.getInstance().findElement(elementID);
                if(unModel == null)
                {
                    break; // no element with elementID existent
                }
            
                SciElement unSci = SciUtils.FindCodeElement( unModel);
                if((unSci == null) || (!(unSci is SciType)) )
                {
                    break;
                }
                ((SciReference)method.ReturnType).ReferencedElement = unSci;
                isSuccess = true;
                break;
            case "Params":
                method.ParameterList.Text = propValue;
                // Counted as success once the text is written without throwing.
                isSuccess = true;
                break;
            default:
                isSuccess = false;
                break;
            }
        }
        catch(Exception )
        {
            // Any exception, such as an OverflowException from the ID parse or a null method,
            // gives a null result.
            isSuccess = false;
        }
    
        if(isSuccess)
        {
            return new PropertyAdapter(propName, propVal, element);
        }
        else
        {
            return null;
        }
    }

    override protected System.Collections.IEnumerator propertyNames()  
    {
        return possibleNames.GetEnumerator();
    }
} // End of public class VBEventPropertyPerformer.
}

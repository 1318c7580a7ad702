/*
 * Exposes the properties of an element whose code element is a SciField to the property framework.
 * Most names go to the AttributePropertyPerformer base, and $withevents is handled here through
 * the field's SciProperties. GetValue, CanSetValue and SetValue each first resolve the SciField.
 * CanSetValue also resolves the parent element's code element so that a WithEvents change can be
 * checked against it. The static name set is filled once and returned by propertyNames, and
 * exceptions inside the switches become null or false.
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

public class VBAttributePropertyPerformer : AttributePropertyPerformer 
{
    /// Possible Property names
    // [type="Hashset"]
    static private Hashset possibleNames;

    static VBAttributePropertyPerformer()
    {
        possibleNames = new Hashset();
        possibleNames.Add("Const");
        possibleNames.Add("docComment");
        possibleNames.Add("$name");
        possibleNames.Add("ReadOnlyModifier");
        possibleNames.Add("Static");
        possibleNames.Add("New");
        possibleNames.Add("TypeName");
        possibleNames.Add("$shortType");
        possibleNames.Add("Visibility");
        possibleNames.Add("InitialValue");
        possibleNames.Add("Alias");
        possibleNames.Add("@stereotype");
        possibleNames.Add("Associates");
        possibleNames.Add("TypeRefElement");
        possibleNames.Add("Body");
        possibleNames.Add("ReadOnly");
        possibleNames.Add("$language");
        possibleNames.Add("$volatile");
        possibleNames.Add("$withevents");
    }

    override protected String GetValue(Element element, String propName)  
    {
        string ret = null;
        // Resolved before the try, so when the code element is not a SciField this is null and the
        // $withevents read below throws, which the catch turns into null.
        SciField field = SciUtils.FindCodeElement(element) as SciField;
    
        try
        {
            switch(propName)
            {
            case "Alias":
            case "Associates":
            case "Body":
            case "Const":
            case "docComment":
            case "InitialValue":
            case "$language":
            case "$name":
            case "New":
            case "ReadOnly":
            case "ReadOnlyModifier":
            case "$shortType":
            case "Static":
            case "@stereotype":
            case "TypeName":
            case "TypeRefElement":
            case "Visibility":
            case "$volatile":
                ret = base.GetValue(element, propName);
                break;
            case "$withevents":
                ret = field.SciProperties[SciProperty.WithEvents].ToString();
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

    override protected bool CanSetValue(Element element, String propName, String propValue)
         
    {
        bool ret = false;
        SciField field = SciUtils.FindCodeElement(element) as SciField;
        // Passed to CanSetSciProperty for the $withevents check and otherwise unused.
        SciElement parentSciEl = SciHelperAccess.SciHelper.FindSciElement(
            (Element)element.getParent());
    
        try
        {
            switch(propName)
            {
            case "Alias":
            case "Associates":
            case "Body":
            case "Const":
            case "InitialValue":
            case "$language":
            case "$name":
            case "New":
            case "ReadOnly":
            case "ReadOnlyModifier":
            case "$shortType":
            case "Static":
            case "@stereotype":
            case "TypeName":
            case "TypeRefElement":
            case "Visibility":
            case "$volatile":
                ret = base.CanSetValue(element, propName, propValue);
                break;
            case "$withevents":
                // Only the exact, case-sensitive string "True" passes true: "true", "TRUE" or "
                // True" with a space all pass false, because the value is not trimmed here.
                ret = SciUtils.CanSetSciProperty(field, parentSciEl,
                    SciProperty.WithEvents,
                    Boolean.TrueString.Equals(propValue));
                break;
            default:
                // docComment and any unknown name are reported as not settable.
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

    override protected Property SetValue(Element element, String propName, String propValue)
         
    {
        bool isSuccess = false;
        // Trimmed before use, so in SetValue " True " does turn WithEvents on, unlike the
        // untrimmed check in CanSetValue.
        string propVal = (propValue != null) ? propValue.Trim() : null;
        SciField field = SciUtils.FindCodeElement(element) as SciField;
        Property outp;
    
        try
        {
            switch(propName)
            {
            case "Alias":
            case "Associates":
            case "Body":
            case "InitialValue":
            case "$name":
            case "New":
            case "ReadOnly":
            case "ReadOnlyModifier":
            case "$shortType":
            case "Static":
            case "@stereotype":
            case "TypeName":
            case "TypeRefElement":
            case "Visibility":
            case "$volatile":
                outp = base.SetValue(element, propName, propVal);
                return outp;
            case "$withevents":
                // The returned bool becomes isSuccess: true builds a PropertyAdapter below from
                // the trimmed value, and false gives null.
                isSuccess = SciUtils.SetSciProperty(field,
                    SciProperty.WithEvents,
                    Boolean.TrueString.Equals(propVal));
                break;
            case "Const":
                // The base result is returned directly, as for the names above.
                outp = base.SetValue(element, propName, propVal);
                return outp;
            default:
                // $language and docComment land here as well as unknown names, so setting them
                // returns null.
                isSuccess = false;
                break;
            }
        }
        catch(Exception )
        {
            ;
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
} // End of public class VBAttributePropertyPerformer.
}

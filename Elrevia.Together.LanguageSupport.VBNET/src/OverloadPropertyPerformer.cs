/*
 * Extends ConstructorPropertyPerformer with one extra property, $overloads, which is stored in the
 * method's SciProperties and set from a boolean. Every other name is handled by the base class.
 * GetValue, CanSetValue and SetValue each branch on that one name. The static name set returned by
 * propertyNames lists the names this performer advertises. Exceptions are absorbed, giving null
 * from GetValue and SetValue and false from CanSetValue.
 */
using System;
using Elrevia.SCI;
using Elrevia.Together.ModelPerformers.Properties;
using Elrevia.Together.ModelPerformers.Basics;
using Elrevia.Together.OpenAPI3.SCI;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils.Properties;
using Elrevia.Together.InternalAPI.Util;
using Property = Elrevia.Together.OpenAPI3.Model.Elements.Property;

internal class OverloadPropertyPerformer : ConstructorPropertyPerformer 
{
    /**
     * Possible Property names     
     */
    // [type="Hashset"]
    static private Hashset possibleNames;

    static OverloadPropertyPerformer()
    {
        possibleNames = new Hashset();
            possibleNames.Add("Alias");
            possibleNames.Add("Associates");
            possibleNames.Add("Body");
            possibleNames.Add("docComment");
            possibleNames.Add("$constructorInitializer");
            possibleNames.Add("Extern");    
            possibleNames.Add("Input");
            possibleNames.Add("$language");
            possibleNames.Add("$name");
            possibleNames.Add("$overloads");
            possibleNames.Add("Output");
            possibleNames.Add("Params");
            possibleNames.Add("@postconditions");
            possibleNames.Add("@preconditions");
            possibleNames.Add("ReadOnly");
            possibleNames.Add("Semantics");
            possibleNames.Add("Static");
            possibleNames.Add("@stereotype");
            possibleNames.Add("Time");
            possibleNames.Add("Visibility");    
    }

    override protected string GetValue(Element element, String propName)  
    {
        string ret = null;
        
        try
        {
            // "$overloads".Equals(null) is false, so a null propName goes to the base class, not
            // to the $overloads branch.
            if(!"$overloads".Equals(propName))
            {
                ret = base.GetValue(element, propName);
            }
            else
            {
                SciMethod methodSci = SciUtils.FindCodeElement(element) as SciMethod;
                // A non-method code element leaves methodSci null and this line throws, which the
                // catch turns into a null result.
                ret = methodSci.SciProperties[SciProperty.OVERLOADS].ToString();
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
        // Used only in the $overloads branch, where CanSetSciProperty checks the flag change
        // against the parent element's code element.
        SciElement parentSciEl = SciHelperAccess.SciHelper.FindSciElement(
            (Element)element.getParent());
        
        try
        {
            if(!"$overloads".Equals(propName))
            {
                ret = base.CanSetValue(element, propName, propValue);
            }
            else
            {
                SciMethod methodSci = SciUtils.FindCodeElement(element) as SciMethod;
                // Compares the untrimmed propValue with "True" exactly, so "True" passes true
                // while "true" or " True" pass false.
                ret = SciUtils.CanSetSciProperty(methodSci, parentSciEl,
                    SciProperty.OVERLOADS,
                    Boolean.TrueString.Equals(propValue));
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
        string propVal = (propValue != null) ? propValue.Trim() : null;
        Property outp;
        
        try
        {
            SciMethod methodSci;
        
            if(!"$overloads".Equals(propName))
            {
                // Other names get the trimmed value, and the base result is returned as it comes.
                outp = base.SetValue(element, propName, propVal);
                return outp;
            }
            else
            {
                methodSci = SciUtils.FindCodeElement(element) as SciMethod;
                // Uses the trimmed propVal, so " True " passes true here; a true result produces a
                // PropertyAdapter carrying the trimmed value, anything else gives null.
                isSuccess = SciUtils.SetSciProperty(methodSci,
                    SciProperty.OVERLOADS,
                    Boolean.TrueString.Equals(propVal));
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
} // End of internal class OverloadPropertyPerformer.

/*
 * Resolves named properties of a class element for the property framework. Most names are passed
 * to the SciPropertyPerformer base, and a Namespace value is read from the class's code element. A
 * static name set, filled once when the type is first used, is what propertyNames exposes, while
 * the get, check and set methods each keep their own switch of accepted names. Every method traps
 * exceptions, so a failed lookup gives null or false instead of reaching the caller.
 */
using System;
using Elrevia.SCI;
using Elrevia.Together.ModelPerformers.Properties;
using Elrevia.Together.ModelPerformers.Basics;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils.Properties;
using Elrevia.Together.InternalAPI.Util;
using Property = Elrevia.Together.OpenAPI3.Model.Elements.Property;

internal class ClassPropertyPerformer : SciPropertyPerformer 
{
    /// Possible Property names
    // [type="Hashset"]
    static private Hashset possibleNames;

    static ClassPropertyPerformer()
    {
        possibleNames = new Hashset();
        possibleNames.Add("Alias");
        possibleNames.Add("@author");
        possibleNames.Add("docComment");
        possibleNames.Add("$file");
        possibleNames.Add("$language");
        possibleNames.Add("$name");
        possibleNames.Add("Namespace");
        possibleNames.Add("ReadOnly");
        possibleNames.Add("Since");
        possibleNames.Add("@stereotype");
        possibleNames.Add("Visibility");
        possibleNames.Add("Version");
    }

    /// <summary>
    /// Listed names other than Namespace are read by the base class; an unknown name, a non-class
    /// element or any exception gives null.
    /// </summary>
    override protected String GetValue(Element element, String propName)  
    {
        string ret = null;
    
        try
        {
            switch(propName)
            {
            case "Alias":
            case "@author":
            case "docComment":
            case "$file":
            case "$language":
            case "$name":
            case "ReadOnly":
            case "Since":
            case "@stereotype":
            case "Version":
            case "Visibility":
                ret = base.GetValue(element, propName);
                break;
            case "Namespace":
                // The as cast gives null when the element's code element is not a SciClass, so
                // Namespace then reads as null.
                SciClass cls = SciUtils.FindCodeElement(element) as SciClass;
                if(cls != null)
                {
                    ret = cls.Namespace;
                }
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

    override protected bool CanSetValue(Element element, String propName, 
                              String propValue)
         
    {
        bool ret = false;
    
        try
        {
            switch(propName)
            {
            // Namespace and docComment are not in this list, so they report as not settable even
            // though GetValue reads them.
            case "Alias":
            case "@author":
            case "$file":
            case "$language":
            case "$name":
            case "ReadOnly":
            case "Since":
            case "@stereotype":
            case "Version":
            case "Visibility":
                ret = base.CanSetValue(element, propName, propValue);
                break;
            default:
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
        // Trimmed once, so "  1.0 " reaches base.SetValue as "1.0"; a null value stays null.
        string propVal = (propValue != null) ? propValue.Trim() : null;
        Property outp;
    
        try
        {
            switch(propName)
            {
            case "Alias":
            case "@author":
            case "$file":
            case "$language":
            case "$name":
            case "ReadOnly":
            case "Since":
            case "@stereotype":
            case "Version":
            case "Visibility":
                outp = base.SetValue(element, propName, propVal);
                return outp;
            default:
                break;
            }
        }
        catch(Exception )
        {
            ;
        }
    
        // Only the listed names return early with the base result, so every other name gets null
        // here.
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
} // End of internal class ClassPropertyPerformer.

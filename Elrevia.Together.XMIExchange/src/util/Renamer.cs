namespace Elrevia.Together.XMIExchange.util;

using System;
using System.Windows.Forms;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;

/// <summary>
/// The Renamer class is used to rename a particular entity.
/// </summary>
public class Renamer
{
    /// <summary>
    /// Sets the name of the Entity.
    /// </summary>
    /// <param name="element"> Entity to rename.
    /// </param>
    /// <param name="name"> The new name for the Entity.
    /// </param>
    [com.ms.vjsharp.cor.JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
    public static Element setName(Entity element, String name)
    {
        // A null element is an error only in pass 2. In any other pass it returns null without a
        // message.
        if (element == null)
        {
            if (XMI11Import.getPass() == 2)
                throw new XMIException("xmi.import.error.cannot.set.property.null", "name");
            return null;
        }
        // A null name or a deleted element leaves everything unchanged and returns null.
        if (name == null)
            return null;
        if (element.isDeleted())
            return null;
        
        // The name is cleaned before it is compared, so the clash test uses the identifier that
        // will actually be stored. For example, "my name" on a Class becomes "my_name".
        name = checkJavaIdentifier(name, element);
        
        String elementType = element.getUniqueName().getMetaclass();
        String oldName = element.getPropertyValue("$name");
        Element result = null;
        
        if (!StringImpl.equals(name, oldName))
        {
            // If the model refuses the name, the element that already bears it is renamed or
            // replaced (renameOrReplace may show the dialog); where none of its kind bears it
            // (another kind, or a name that differs in case alone), the element takes a free one.
            if (element.canSetPropertyValue("$name", name))
            {
                element.setPropertyValue("$name", name);
                result = element;
            }
            else
            {
                Entity existing = _findNamedSibling(element, name);
                if (existing == null)
                    result = _renameMR(element, name);
                else if (renameOrReplace(existing, name) != null && element.canSetPropertyValue("$name", name))
                {
                    element.setPropertyValue("$name", name);
                    result = element;
                }
            }
        }
        else
        {
            result = element;
        }
        Diagnostic.print(elementType + " '" + oldName + "' successfully renamed to " + name);
        return result;
    }
    
    /// <summary>
    /// Offers the user the options to replace an existing element with the new coming from the import
    /// or to rename it.
    /// </summary>
    /// <param name="element"> The already existing element that will be replaced.
    /// </param>
    /// <param name="name"> The name of the new element.
    /// </param>
    /// <returns> The element, or null if no replacement type applies.
    /// </returns>
    [com.ms.vjsharp.cor.JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
    public static Element renameOrReplace(Entity element, String name)
    {
        Element resultant = null;
        
        // 0 means ask the user, 1 means replace and 2 means rename. A non-zero value is a choice
        // remembered from an earlier "don't show" tick.
        int replacementType = XMI11Import.getReplacementType();
        if (replacementType == 0)
        {
            String message = XMIInterchangeMessages.getFormattedString("Do_you_want_to_replace_existing_file_or_rename_it__39", name);
            
            RenameDlg replaceOrRenamePackage = new RenameDlg(message);
            System.Windows.Forms.DialogResult result = replaceOrRenamePackage.ShowDialog();
            
            // Cancel keeps the element already there and aborts the whole import by throwing;
            // the import then removes what it created. Because it throws before the checkbox is
            // read, Cancel is never remembered.
            if (result.Equals(DialogResult.Cancel))
            {
                Diagnostic.print("Cancel import from RenameDlg"); //$NON-NLS-1$
                throw new CancelException("canceled");
            }
            else if (result.Equals(DialogResult.Yes))
            {
                Diagnostic.print("RenameDlg: REPLACE"); //$NON-NLS-1$
                replacementType = 1; // replace
            }
            else if (result.Equals(DialogResult.No))
            {
                Diagnostic.print("RenameDlg: RENAME"); //$NON-NLS-1$
                replacementType = 2; // rename
            }
            // The choice is stored only when ticked, so later clashes skip the dialog.
            if (replaceOrRenamePackage.IsDontShowChecked())
            {
                Diagnostic.print("RenameDlg: Don't show checked"); //$NON-NLS-1$
                XMI11Import.setReplacementType(replacementType);
            }
        }
        
        // Rename gives the existing element a free name, replace deletes it; both return it.
        // Any other value returns null.
        if (replacementType == 2)
        {
            resultant = _renameMR(element, name);
        }
        else if (replacementType == 1)
        {
            element.delete();
            resultant = element;
        }
        
        return resultant;
    }
    
    /// <summary>
    /// Renames the current package if exists in the root.
    /// </summary>
    /// <param name="root"> If exists, this directory will be searched for Packages
    /// with same names.
    /// </param>
    /// <param name="shapeType"> Type of the Entity.
    /// </param>
    /// <param name="element"> Rename this directory if one exits in the File tree with
    /// the same name.
    /// </param>
    /// <exception cref="java.lang.InterruptedException"> If the renaming concerns a file component, and the
    /// user has selected Cancel.
    /// </exception>
    [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/InterruptedException;")]
    public static void renamePackageIfExists(Entity root, String shapeType, Entity element)
    {
        if (element == null)
            return;
        String newName = element.getPropertyValue("$name");
        
        // Only the "Package" shape type is checked for a clash.
        if (StringImpl.equals("Package", shapeType))
        {
            // Only the direct children of root are searched.
            Entity namedEntity = _findNamedEntity(root, newName);
            if (namedEntity != null)
            {
                try
                {
                    Element renamed = renameOrReplace(namedEntity, newName);
                    // A null result propagates as InterruptedException. Only XMIException is
                    // caught here, and it is logged and swallowed.
                    if (renamed == null)
                        throw new java.lang.InterruptedException();
                }
                catch (XMIException se)
                {
                    Diagnostic.printError(se);
                }
            }
        }
    }
    
    /// <summary>
    /// Finds a named directory in a root directory.
    /// </summary>
    /// <param name="root"> The root directory.
    /// </param>
    /// <param name="name"> The sought directory name.
    /// </param>
    /// <returns> The sought directory if found, null otherwise.
    /// </returns>
    private static Entity _findNamedEntity(Entity root, String name)
    {
        Entity result = null;
        // A null name returns null without reading any children.
        if (!(name == null))
        {
            EntityEnumeration enum_ = root.childEntities();
            while (enum_.hasMoreElements())
            {
                Entity entity = (Entity) enum_.next();
                // The first Package with an exactly equal name wins.
                if (StringImpl.equals("Package", entity.getUniqueName().getMetaclass()) && StringImpl.equals(name, entity.getPropertyValue("$name")))
                {
                    result = entity;
                    break;
                }
            }
        }
        return result;
    }
    
    /// <summary>
    /// The other element of the same metaclass under the same parent that already bears the name.
    /// </summary>
    private static Entity _findNamedSibling(Entity element, String name)
    {
        Entity parent = element.getParent();
        if (parent == null)
            return null;
        EntityEnumeration enum_ = parent.childEntities();
        while (enum_.hasMoreElements())
        {
            Entity entity = (Entity) enum_.next();
            if (entity != element && !entity.isDeleted()
                && StringImpl.equals(element.getUniqueName().getMetaclass(), entity.getUniqueName().getMetaclass())
                && StringImpl.equals(name, entity.getPropertyValue("$name")))
                return entity;
        }
        return null;
    }

    [com.ms.vjsharp.cor.JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
    private static Element _renameMR(Entity element, String name)
    {
        Element result = null;
        // Suffixes 1 to 999 are tried in order, so "Foo" becomes "Foo1", then "Foo2", and so on.
        // The unsuffixed name is kept in "originalName". If all are refused, it throws.
        for (int i = 1; i < 1000; i++)
        {
            if (element.canSetPropertyValue("$name", name + i))
            {
                element.setPropertyValue("$name", name + i);
                result = element;
                element.setPropertyValue("originalName", name);
                return result;
            }
        }
        throw new XMIException("xmi.import.error.cannot.rename", name);
    }

    [com.ms.vjsharp.cor.JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
    private static Element rename(Entity element, String name)
    {
        Element result = element;
        return result;
    }
    
    //Changes all characters of the given name that are invalid in Java identifiers to '_'.

    private static System.String checkJavaIdentifier(System.String name, Entity element)
    {
        // Null input is returned unchanged.
        if (name == null || element == null)
            return name;
        String elementMetaclass = element.getUniqueName().getMetaclass();

        // Only these five metaclasses are cleaned. Every other name is returned as given.
        if(!(StringImpl.equals("Class", elementMetaclass) ||
            StringImpl.equals("Package", elementMetaclass) ||
            StringImpl.equals("Actor", elementMetaclass) ||
            StringImpl.equals("Operation", elementMetaclass) ||
            StringImpl.equals("Attribute", elementMetaclass)))
            return name;

        bool changed = false;
        String originalName = name;
        java.lang.StringBuffer newName = new java.lang.StringBuffer(name);
        //replacing characters that are invalid in java identifiers with "_"
        for (int i = 0; i < newName.length(); ++i)
        {
            // Each invalid character is replaced in place, so the length never changes. For
            // example, "a-b c" becomes "a_b_c".
            if (!java.lang.Character.isJavaIdentifierPart(newName.charAt(i)))
            {
                newName.setCharAt(i, '_');
                changed = true;
            }
        }
        name = newName.ToString();

        // Only Attributes get the keyword suffix, and the test runs after replacement. For
        // example, "int" becomes "int_".
        if (StringImpl.equals("Attribute", elementMetaclass) && _isJavaKeyWord(name))
        {
            changed = true;
            name = name + "_";
        }

        // For a changed Attribute name, the name as imported is kept in @XMIName and Alias.
        if (changed && StringImpl.equals("Attribute", elementMetaclass))
        {
            element.setPropertyValue("@XMIName", originalName);
            element.setPropertyValue("Alias", originalName);
        }
        
        return name;
    }

    /* @param newName
     * @return returns true if the checked name is Java keyword
     */
    private static bool _isJavaKeyWord(System.String newName)
    {
        // The match is exact and case-sensitive, so "Int" is not a keyword.
        for(int i = 0; i < javaKeyWords.Length; ++i)
        {
            if(StringImpl.equals(javaKeyWords[i], newName))
                return true;
        }                
        return false;
    }
    
    private static System.String[] javaKeyWords = { "abstract", "default", "if", "private", "this", "assert", "do", "implements", "protected", "throw", "boolean", "double", "import", "public", "throws", "break", "else", "instanceof", "return", "transient", "byte", "extends", "int", "short", "try", "case", "final", "interface", "static", "void", "catch", "finally", "long", "super", "while", "char", "float", "native", "switch", "class", "for", "new", "synchronized", "volatile", "const", "continue", "goto", "package", "true", "false", "null" };

    [com.ms.vjsharp.cor.JavaFlags(4227073)]
    public override System.String ToString()
    {
        System.String tmp = ObjectImpl.jloToString(this);
        return tmp;
    }

    [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
    [com.ms.vjsharp.cor.JavaFlags(4227076)]
    public virtual System.Object MemberwiseClone()
    {
        ObjectImpl.clone(this);
        System.Object tmp = base.MemberwiseClone();
        return tmp;
    }
}

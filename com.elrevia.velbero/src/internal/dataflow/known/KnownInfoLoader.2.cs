/*
 * Reads a description file of library classes and methods and, for each entry that matches the
 * model, creates a KnownMethod for its KnownClass. All loading happens inside the constructor. The
 * file is parsed, each class element is resolved in the model, and then each of its method
 * elements is resolved by signature. Parse failures and unknown methods are logged rather than
 * thrown.
 */
using System;
using com.elrevia.velbero.util;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.@internal.dataflow.known
{
	public class KnownInfoLoader
	{
		/// <summary>
		/// Sets the shared model before loading, since readKnownInfo resolves every name against
		/// it.
		/// </summary>
		public KnownInfoLoader(java.net.URL directory, com.elrevia.velbero.apt.AptModel model)
		{
			currentModel = model;
			load(directory);
		}
        private void load(java.net.URL directory)
        {
            XMLParser parser = new XMLParser();
            // The file name is joined to the path part of the directory URL.
            if (parser.parse(new java.io.File(directory.getFile(), KNOWN_LIBRARY)))
            {
                readKnownInfo(parser);
     		}
			else
			{
				com.elrevia.velbero.@internal.core.ErrorLog.log(1, (com.elrevia.velbero.@internal.core.Messages.getString("KnownInfoLoader.Invalid_known_info_description_2")));
			}
        }
        private void readKnownInfo(XMLParser parser)
        {
            string classTag = "class";
            XMLParser.Element root = parser.getElement("/known");
            if ((Object)(root) != null)
            {			
                for (XMLParser.Element classElement = root.getFirstElement(classTag); (Object)(classElement) != null; classElement = classElement.getNextElement(classTag))
                {
                    string className = classElement.getAttribute("name");
                    com.elrevia.velbero.apt.AptClass aptClass = currentModel.findClass(className);
                    KnownClass knownClass = KnownClass.getFor(currentModel, className);
                    // getFor returns null exactly when findClass does, so either check skips
                    // classes absent from the model.
                    if (aptClass == null || knownClass == null)
                    {
                        continue;
                    }
                    for (XMLParser.Element methodElement = classElement.getFirstElement("method"); (Object)(methodElement) != null; methodElement = methodElement.getNextElement("method"))
                    {
                        string methodName = methodElement.getAttribute("name");
                        string signature = methodElement.getAttribute("signature");
                        string sideEffect = methodElement.getAttribute("sideeffect");
                        string interpret = methodElement.getAttribute("interpret");
                        com.elrevia.velbero.apt.AptMethod method = aptClass.findMethod(signature, false);
                        // A method missing from the model is logged and skipped; the class's
                        // remaining methods are still read.
                        if (method == null)
                        {
							com.elrevia.velbero.@internal.core.ErrorLog.log(4, (com.elrevia.velbero.@internal.core.Messages.getString("KnownInfoLoader.not_found_16")));
                        }
                        else
                        {
                            bool hasSideEffect;
                            // A side effect is assumed unless the attribute is exactly "no"; a
                            // missing attribute gives true, and so does "No".
                            if ((sideEffect != null) && (sideEffect.Equals("no")))
                            {
                                hasSideEffect = false;
                            }
                            else
                            {
                                hasSideEffect = true;
                            }
                            bool interpreted;
                            // Interpretation is off unless the attribute is exactly "yes".
                            if ((interpret != null) && (interpret.Equals("yes")))
                            {
                                interpreted = true;
                            }
                            else
                            {
                                interpreted = false;
                            }
                            // The KnownMethod is not kept here; knownClass and the method element
                            // are passed to its constructor.
                            new KnownMethod(knownClass, method, methodName, signature, hasSideEffect, interpreted, methodElement);
                        }
                    }
                }
            }
        }
		public const string KNOWN_LIBRARY = "knownLibrary.xml";
		/// <summary>
		/// Static, so all loaders share it and each construction replaces it.
		/// </summary>
		private static com.elrevia.velbero.apt.AptModel currentModel = null;
	}
}

/*
 * Finds, creates, checks and renames design operations on a model class from a textual signature.
 * Lookup compares each operation or constructor child's design signature and, failing that,
 * recurses through generalization links into base classes while sharing one visited set. Creation
 * and renaming split the signature with ParseSignature, normalise the parameter list with
 * CreateRightParameters, and then set the name, return type, parameters and visibility properties.
 * Model vetoes are caught throughout, so failures come back as null, false or an unchanged method
 * rather than as exceptions.
 */
namespace Elrevia.Together.DiagramInteraction.Signature
{
	using Elrevia.Together.OpenAPI3.Model.Elements;
	using Elrevia.Together.OpenAPI3.Model.Enums;
	using Elrevia.Together.OpenAPI3.Resources;
	using System;
	using System.Windows.Forms;
    using Elrevia.Together.DiagramInteraction.Util;
	using System.Text;
    using Elrevia.Together.InternalAPI.Util;


	internal class SignatureHelper : BaseSignatureHelper
	{
		/// <summary>
		/// Resolved once, when the type is first used; used as the caption for veto messages.
		/// </summary>
		private static readonly string MSGBOX_TITLE = ResourcesAccess.ResManager.CallerResourceProvider().GetString("interaction.inplace_error.title");
		private static readonly string MSGBOX_TEXT = ResourcesAccess.ResManager.CallerResourceProvider().GetString("interaction.inplace_error.text");


		public SignatureHelper()
		{
		}

		protected virtual Entity InnerFindMethod(String signature, Entity clazz)
		{
			return InnerFindMethod(signature, clazz, false, new Hashset());
		}

		protected virtual Entity InnerFindMethod(String signature, Entity clazz, bool ignoreCase, Hashset classes)
		{
			Entity result = null;

			// The visited set stops cycles in the generalization graph and prevents classes
			// reached along two paths from being searched twice.
			if (classes.Contains(clazz))
			{
				return null;
			}

			//reduce recursion
			classes.Add(clazz);

			EntityEnumeration elements = clazz.childEntities();
			while (elements.hasMoreElements())
			{
				Entity element = elements.next();
				string propertyValue = element.getPropertyValue("$registrationClass");
                // Both design-layer and eco registration classes count, and constructors match
                // just like operations.
                if (propertyValue == "rc:design:Operation" || propertyValue == "rc:design:Constructor" || propertyValue == "eco:Operation" || propertyValue == "eco:Constructor")
                {
                    string elementSignature = GetOperationSignature(element);
                    if (ignoreCase)
                    {
                        // Only the element's signature is lowered, so the caller must pass an
                        // already lowered signature for a case-insensitive match.
                        elementSignature = elementSignature.ToLower();
                    }
                    if (signature == elementSignature)
                    {
                        result = element;
                        break;
                    }
                }
			}

			if (result == null)
			{
				//not contained, maybe in base class?
				clazz.getUniqueName().getMetaclass();
                EntityEnumeration otherElements = clazz.childEntities();
				while (result == null && otherElements.hasMoreElements())
				{
					Entity element = otherElements.next();
					string metaclass = element.getUniqueName().getMetaclass();
					// Each generalization link's destination is searched with the same visited
					// set; the search stops at the first link that yields a match.
					if (metaclass == "Generalization Link")
					{
						result = InnerFindMethod(signature, ((Link)element).Destination as Entity, ignoreCase, classes);
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Only includeType reaches the design signature builder; shortForm and clsTypes have no
		/// effect here.
		/// </summary>
		public override string GetOperationSignature(Element element, bool shortForm, bool includeType, bool clsTypes)
		{
            return ActionUtil.GetDesignOperationSignature(element, includeType);
		}

		private string GetOperationSignature(Element element)
		{
			return GetOperationSignature(element, false, true, false);
		}

		public override Entity FindMethod(string originalSignature, Entity clazz)
		{
			Entity result = null;
			if (clazz != null)
			{
				result = InnerFindMethod(originalSignature, clazz);
			}
			return result;
		}

		public override Entity CreateMethodBySignature(string signature, Entity clazz)
		{
			string operationName, returnTypeString, paramString;
			Entity createdMethod = null;

			if (ParseSignature(signature, out operationName, out returnTypeString, out paramString))
			{
				paramString = CreateRightParameters(paramString);
                string entityType = "rc:design:Operation";
                try
                {
                    // A veto leaves createdMethod null, so the method returns null without
                    // touching properties.
                    createdMethod = clazz.createChildEntity(entityType, null);
                }
                catch (VetoException)
                {
                }
				bool assignDone = false;
				if (createdMethod != null)
				{
					try 
					{
						// The && chain stops at the first setter that returns null; the later
						// properties are then left unset.
						if (createdMethod.setPropertyValue("$UmlTextParams", paramString) != null 
							&& createdMethod.setPropertyValue("$ReturnTypeName", returnTypeString) != null
							&& createdMethod.setPropertyValue("$name", operationName) != null 
							&& createdMethod.setPropertyValue("@visibility", "public") != null)
						{
							assignDone = true;
						}
					}
					catch (VetoException veto)
					{
						MessageBox.Show(veto.Message, MSGBOX_TITLE);
					}

					// Deletes the partly configured operation so that a failed creation leaves no
					// half-built child on the class.
					if (!assignDone)
					{
						try
						{
							createdMethod.delete();
						}
						catch(VetoException)
						{
						}
						createdMethod = null;
					}
				}
			}

			return createdMethod;
		}

		/// <summary>
		/// The format receives the signature as {0} and the qualified class name as {1}; the name
		/// is empty when there is no class.
		/// </summary>
		public override string GetCreateOperationLabel(string signature, Entity clazz)
		{
            IResProvider provider = ResourcesAccess.ResManager.CallerResourceProvider();
			string className;
			if (clazz != null)
			{
				className = clazz.getPropertyValue("$qualified_name");
			}
			else
			{
				className = "";
			}
			string format1 = provider.GetString("CreateOperationDialog.Format1");
			string createOperationText = String.Format(format1, signature, className);


			return createOperationText;

		}

		/// <summary>
		/// Only asks whether each change would be allowed and never sets anything, so the dialog
		/// can offer rename without touching the model.
		/// </summary>
		public override bool CanRenameMethod(Entity method, string signature)
		{
			bool result = false;

			string operationName, returnTypeString, paramString;
			if (ParseSignature(signature, out operationName, out returnTypeString, out paramString))
			{
				paramString = CreateRightParameters(paramString);
				try
				{
					if (!method.canSetPropertyValue("@visibility", "public"))
					{
						return false;
					}

					if (!method.canSetPropertyValue("$ReturnTypeName", returnTypeString))
					{
						return false;
					}

					if (!method.canSetPropertyValue("$UmlTextParams", paramString))
					{
						return false;
					}

					// The template passes the new parameter list with the name check, so the name
					// is judged together with the parameters it will get.
					Entity templateEnt = ModelAccess.getInstance().createEntityTemplate();
                    System.Collections.Hashtable chidProps = new System.Collections.Hashtable();
					chidProps["$Params"] = paramString;
					templateEnt.setObjectPropertyValue("ElementProperties", chidProps);

					if (!method.canSetPropertyValue("$name", operationName, templateEnt))
					{
                        return false;
					} 
					result = true;
				}
				catch (VetoException)
				{
					result = false;
				}
			}
            
			return result;
		}

		public override Entity RenameMethod(Entity method, string signature)
		{
			string methodName, methodType, methodParams; //from signature
			string currentMethodName, currentMethodType, currentMethodParams; //from method
			// The current operation is turned back into a signature so that both sides parse into
			// the same three parts for comparison.
			string originalSignature = GetOperationSignature(method, true, true);
			try
			{
				if (ParseSignature(signature, out methodName, out methodType, out methodParams)
					&& ParseSignature(originalSignature, out currentMethodName, out currentMethodType, out currentMethodParams))
				{
					// Only parts that differ are set, in the order return type, parameters, name;
					// a veto stops the remaining steps but keeps earlier changes.
					if (currentMethodType != methodType)
					{
						method.setPropertyValue("$ReturnTypeName", methodType);
					}

					// The raw parameter texts are compared here; normalisation happens only when a
					// change is written.
					if (currentMethodParams != methodParams)
					{
						methodParams = CreateRightParameters(methodParams);
						method.setPropertyValue("$UmlTextParams", methodParams);
					}

					if (currentMethodName != methodName)
					{
						method.setPropertyValue("$name", methodName);
					} 
                }
			}
			catch (VetoException )
			{
			}

			return method;
		}

		/// <summary>
		/// Gives every comma-separated parameter a name, using param plus its index; e.g. "int a,
		/// b" becomes "int a,param1: b", " :int" becomes "param0:int", and an empty string stays
		/// empty.
		/// </summary>
		protected override string CreateRightParameters(string paramString)
		{
			StringBuilder paramBuffer = new StringBuilder();
			if (paramString.Length > 0)
			{
				string[] parameters = paramString.Split(new char[]{','});
			    for (int i = 0; i < parameters.Length; i++)
				{
					string param = parameters[i];
					int colonIndex = param.IndexOf(":");
					int spaceIndex = param.IndexOf(" ");
					// A colon after the first character means name:type; a blank name before it is
					// replaced.
					if (colonIndex > 0)
					{
						string type = param.Substring(0, colonIndex);
						if (type.Trim().Length == 0)
						{
							string param2 = (colonIndex == param.Length) ? "" : param.Substring(colonIndex + 1);
                            type = "param"+i;
							param = type + ":" + param2;
						}
					}
					else if (spaceIndex > 0)
					{
						// With no colon, a space after the first character means "type name"; the
						// text after the space is treated as the name.
						string type = (colonIndex == param.Length) ? "" : param.Substring(spaceIndex + 1);
						if (type.Trim().Length == 0)
						{
							string param2 = param.Substring(0, spaceIndex);
                            type = "param" + i;
							param = type + ":" + param2;
						}
					}
					else
					{
                        // A bare entry with no separator is treated as a type and gets a generated
                        // name.
                        param = "param"+i+":"+param;
					}
					paramBuffer.Append(param);
					if (i < parameters.Length - 1)
					{
						paramBuffer.Append(",");
					}

				}
			}

			return paramBuffer.ToString();
		}



	}
}

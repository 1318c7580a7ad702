/*
 * Routes signature work for a model element to a helper registered per language, picked by the
 * element's "$language" property, so plug-ins can supply language-specific behaviour. When no
 * helper is registered for that language, queries answer null or false. CanSetSignatureUI is the
 * interactive entry point when a message's signature is edited. It validates the text, reuses a
 * matching operation if the class already has one, and otherwise asks through
 * CreateOperationDialog whether to rename the operation bound to the link or create a new one. The
 * chosen change runs as an undoable command whose Execute calls back into this processor.
 */
using System;
using System.Collections;
using System.Text;

using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Commands;
using Elrevia.Together.OpenAPI3.Resources;

using Elrevia.Together.DiagramInteraction.Util;

using System.Windows.Forms;

namespace Elrevia.Together.DiagramInteraction.Signature
{
	public class SignatureProcessor
	{
		/// <summary>
		/// Created on the first read of Instance and then returned on every later read.
		/// </summary>
		private static SignatureProcessor ourSignatureProcessor ;

		// holds the helpers per language
		private Hashtable myHelpers = new Hashtable();

		/// <summary>
		/// Private, so Instance is the only way to obtain the processor.
		/// </summary>
		private SignatureProcessor() {}

		public static SignatureProcessor Instance {
			get {
				if(ourSignatureProcessor == null)
				{
					ourSignatureProcessor = new SignatureProcessor();
				}
				return ourSignatureProcessor;
			}
		}

		#region plugin support
		// these methods can be called from any plug-in to add own language helpers

		// sets the new helper for the specified language. If the helper already is available
		// it will be overwritten
		public void AddSignatureHelper(string language, ISignatureHelper helper)
		{
			// A null key is skipped because Hashtable rejects null keys. A null helper is stored
			// and afterwards behaves like an unregistered language.
			if(language != null)
			{
				myHelpers[language] = helper;
			}
		}

		// returns the current helper for the current language
		public ISignatureHelper GetSignatureHelper(string language)
		{
			if(language == null)
			{
				return null;
			}
			// The Hashtable indexer gives null for an unknown language, and "as" also gives null
			// for a value that is not an ISignatureHelper.
			return myHelpers[language] as ISignatureHelper;
		}


		#endregion

		#region helper internal methods

		// calls the helper for the current language which has to create the method in the
		// current language.
		internal Entity CreateMethodBySignature(string signature, Entity clazz)
		{
			Entity method = null;
			// The class must not be null here, since its own language selects the helper. The
			// result is null when no helper is registered.
			string language = clazz.getPropertyValue("$language");
			ISignatureHelper helper = this.GetSignatureHelper(language);
			if(helper != null)
			{
				method =  helper.CreateMethodBySignature(signature, clazz);
			}
			return method;
		}

		// calls the helper for the current language which has to create the operation label
		internal string GetCreateOperationLabel(string signature, Entity clazz)
		{
			string label = null;
			string language = clazz.getPropertyValue("$language");
			ISignatureHelper helper = this.GetSignatureHelper(language);
			if(helper != null)
			{
				label = helper.GetCreateOperationLabel(signature, clazz);
			}
			return label;
		}

		// calls the helper for the current language which has to rename the method in the
		// current language.
		internal Entity RenameMethod(Entity method, string signature)
		{
			// With no helper, the method passed in is returned unchanged, whereas
			// CreateMethodBySignature returns null in that case.
			string language = method.getPropertyValue("$language");
			ISignatureHelper helper = this.GetSignatureHelper(language);
			if(helper != null)
			{
				method =  helper.RenameMethod(method, signature);
			}
			return method;
		}			

		// calls the helper of the current language to find the method corresponding to the signature within
		// the given class
		internal Entity FindMethod(string signature, Entity clazz)
		{
			Entity method = null;
			// Unlike the creation path, a null class is accepted and simply yields null.
			if(clazz != null)
			{
				string language = clazz.getPropertyValue("$language");
				ISignatureHelper helper = SignatureProcessor.Instance.GetSignatureHelper(language);
				if(helper != null)
				{
					method =  helper.FindMethod(signature, clazz);
				}
			}
			return method;
		}

		// calls the helper of the current language to decide wether the signature is valid
		internal bool IsValidSignature(string signature, Entity link)
		{
			bool isValid = false;
			// The class comes from the link. Without one, or without a helper for its language,
			// the signature counts as invalid.
			Entity clazz = ActionUtil.GetClassObjectForLink(link);
			if(clazz != null)
			{
				string language = clazz.getPropertyValue("$language");
				ISignatureHelper helper = SignatureProcessor.Instance.GetSignatureHelper(language);
				if(helper != null)
				{
					// validate logically
					isValid = helper.IsValidSignature(signature, clazz);
				}
			}
			return isValid;
		}

		/// <summary>
		/// The language is read from the element itself, and the three flags are passed through to
		/// the helper untouched.
		/// </summary>
		internal string GetOperationSignature(Element element, bool shortForm, bool includeType, bool clsTypes)
		{
			string signature = null;
			string language = element.getPropertyValue("$language");
			ISignatureHelper helper = SignatureProcessor.Instance.GetSignatureHelper(language);
			if(helper != null)
			{
				signature = helper.GetOperationSignature(element, shortForm, includeType, clsTypes);
			}
			return signature;
		}

		/// <summary>
		/// Same as the four-argument form with clsTypes set to false.
		/// </summary>
		internal string GetOperationSignature(Element element, bool shortForm, bool includeType)
		{
			return GetOperationSignature(element, shortForm, includeType, false);
		}

		internal bool CanRenameMethod(Entity method, string signature)
		{
			// False when the operation's language has no helper, so the caller falls back to
			// offering creation only.
			bool canRename = false;
			string language = method.getPropertyValue("$language");
			ISignatureHelper helper = this.GetSignatureHelper(language);
			if(helper != null)
			{
				canRename =  helper.CanRenameMethod(method, signature);
			}
			return canRename;
		}

		/// <summary>
		/// Returns true when the edited value may stay on the link. Any model change happens here,
		/// before returning, as an undoable command.
		/// </summary>
		internal bool CanSetSignatureUI(Entity link, string value)
		{
			bool canRename = false;
			// Set when the user dismisses a dialog, so that the error message below is suppressed.
			bool canceled = false;
			if(value == null || value.Trim().Length == 0 || ActionUtil.IsValidTemplate(value))
			{
				// reset edited signature
				canRename = true;		
			}
			else
			{
				if(IsValidSignature(value, link))
				{
					Entity clazz = ActionUtil.GetClassObjectForLink(link);
					// If the class already has an operation matching the signature, no dialog is
					// shown and the value is accepted as it is.
					Entity method = FindMethod(value, clazz);
					// find operation linked with the edited link
					if(method == null)
					{
						Entity linkedMethod = ActionUtil.FindBindedOperation(link);

						if(linkedMethod != null && CanRenameMethod(linkedMethod, value))
						{
							// The last argument is false on this path, where renaming the bound
							// operation is possible. The branch below passes true, where only
							// creation is offered.
							using(CreateOperationDialog dialog = new CreateOperationDialog(link, value, false))
							if(DialogResult.OK == dialog.ShowDialog())
							{
								if(dialog.RenameRequested)
								{
									RenameMethodCommand command = new RenameMethodCommand(value, linkedMethod, link);
									CommandProcessorAccess.CommandProcessor.ExecuteUndoableCommand(command);
									// The method is read back from the command after it ran. If no
									// helper produced one, it stays null and the info message
									// follows.
									method = command.GetRenamedMethod();
								}
								else
								{
									CreateMethodCommand command = new CreateMethodCommand(value, clazz, link);
									CommandProcessorAccess.CommandProcessor.ExecuteUndoableCommand(command);
									method = command.GetCreatedMethod();
								}
							}
							else
							{
								// Cancelling leaves canRename false but, through this flag, shows
								// no message.
								canceled = true;
							}
						}
						else
						{
							// receiver object gets a new operation
							using(CreateOperationDialog dialog = new CreateOperationDialog(link, value, true))
							if(DialogResult.OK == dialog.ShowDialog())
							{
								CreateMethodCommand command = new CreateMethodCommand(value, clazz, link);
								CommandProcessorAccess.CommandProcessor.ExecuteUndoableCommand(command);
								method = command.GetCreatedMethod();
							}
							else
							{
								canceled = true;
							}
						}
					}

					// For example, a valid signature where the helper created nothing leaves
					// method null, so the value is refused.
					canRename = (method != null);
				}
			}

			// show specific info message when we cannot set the signature
			if(!canRename && !canceled)
			{
				string outputText1 = ResourcesAccess.ResManager.CallerResourceProvider().GetString("OperationEditor.Text1");
				string outputText2 = ResourcesAccess.ResManager.CallerResourceProvider().GetString("OperationEditor.Text2");
				string caption = ResourcesAccess.ResManager.CallerResourceProvider().GetString("OperationEditor.Caption");
				// The message is the typed value placed between two resource strings.
				string text = outputText1 + value + outputText2;
				MessageBox.Show(text, caption);
			}

			return canRename;
		}
		#endregion

	}
}

using System;
using System.Collections;
using System.Drawing;
using Elrevia.Together.DesignPatterns.Model.Utils;
using Elrevia.Together.OpenAPI3.DesignPatterns;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;

namespace Elrevia.Together.DesignPatterns.Core.Templet
{
	/// <summary>
	/// A design template (templet) seen as a pattern: Prepare loads and compiles it and offers its
	/// input parameters in "$ui"; Apply runs it where the wizard's properties say, taking as input
	/// values the properties named after the inputs, as one undoable command undone when a step is refused.
	/// </summary>
	internal class TempletPatternImpl : IPattern
	{
		private string upid;
		private Hashtable properties = new Hashtable();
		private ArrayList errors = new ArrayList();
		private IPatternContext context;

		public TempletPatternImpl(string upid)
		{
			this.upid = upid;
			properties["$out_errors"] = errors;
		}

		public Hashtable GetProperties()
		{
			return properties;
		}

		public bool Prepare()
		{
			context = CompilerService.GetInstance().CreateContext(upid);
			if (!context.IsLoaded || !CompilerService.GetInstance().Compile(context))
			{
				CollectErrors();
				return false;
			}
			properties["$ui"] = new ElementGroupBuilder(context.Templet).Build();
			return true;
		}

		/// <summary>
		/// The templet compiled, there is a container, and each input parameter a statement takes as
		/// its name ("@Name") holds a name of the templet's language, as TemplateImpl checks its own.
		/// </summary>
		public bool CanApply()
		{
			if (context == null || !context.IsCompiled || FindEntity("$container") == null)
				return false;
			bool result = true;
			ArrayList checkedNames = new ArrayList();
			string language = context.Templet.RegistryItem == null ? null : context.Templet.RegistryItem.Language;
			for (int i = 0; i < context.Templet.StatementCount; i++)
			{
				IPatternProperty named = context.Templet.getStatement(i).getInProperty("name");
				IInputParameter parameter = named == null || named.Value == null || !named.Value.StartsWith("@") ? null : context.Templet.getInputParameter(named.Value.Substring(1));
				if (parameter == null || checkedNames.Contains(parameter.Name))
					continue;
				checkedNames.Add(parameter.Name);
				string sName = (properties.ContainsKey(parameter.Name) ? properties[parameter.Name] : parameter.Value) as string;
				if (null == sName || sName.Length == 0)
				{
					AddError(PatternResources.GetString("$error_pattern_name_is_null"), parameter.Name);
					result = false;
				}
				else if (!NameUtil.checkName(sName, language))
				{
					AddError(PatternResources.GetFormattedString("$error_pattern_name_bad_id", sName), parameter.Name);
					result = false;
				}
			}
			return result;
		}

		public bool Apply()
		{
			context.ApplyFor = FindEntity("$container");
			context.Client = FindEntity("$in_linkclient");
			context.Supplier = FindEntity("$in_linksupplier");
			context.ClassDiagram = FindEntity("$class_diagram");
			for (int i = 0; i < context.Templet.InputParametersCount; i++)
			{
				string name = context.Templet.getInputParameter(i).Name;
				if (properties.ContainsKey(name))
				{
					context.setInputParameter(name, properties[name]);
				}
			}
			if (properties["$invocation_rectangle"] is Rectangle)
			{
				context.InvocationRectangle = (Rectangle)properties["$invocation_rectangle"];
			}
			ExecuteCommand command = new ExecuteCommand(context);
			Elrevia.Together.OpenAPI3.Commands.CommandProcessorAccess.CommandProcessor.ExecuteUndoableCommand(command);
			bool result = command.Result;
			if (!result)
			{
				command.GetUndoContexts()[0].Undo();
			}
			CollectErrors();
			if (context.CreatedElement != null)
			{
				properties["$out_element"] = context.CreatedElement.getUniqueName().getID();
			}
			return result;
		}

		/// <summary>The templet's steps run as one undoable command, so that a refused run is taken back whole.</summary>
		private class ExecuteCommand : Elrevia.Together.OpenAPI3.Commands.IUndoableCommand
		{
			private IPatternContext context;
			internal bool Result;

			public ExecuteCommand(IPatternContext context)
			{
				this.context = context;
			}

			public string Description { get { return context.Templet.RegistryItem == null ? "" : context.Templet.RegistryItem.UPID; } }

			public Elrevia.Together.OpenAPI3.Undo.IUndoContext[] GetUndoContexts()
			{
				return new Elrevia.Together.OpenAPI3.Undo.IUndoContext[] { Elrevia.Together.InternalAPI.Util.Undo.UndoContext.CreateContextForDiagram(context.ClassDiagram as ReferenceCollection) };
			}

			public void Execute()
			{
				Result = CompilerService.GetInstance().Execute(context);
			}
		}

		private Entity FindEntity(string key)
		{
			object id = properties[key];
			return id is int ? ModelAccess.getInstance().findElement((int)id) as Entity : null;
		}

		private void AddError(string message, string parameter)
		{
			errors.Add(new PatternErrorAdapter(new PatternError(ErrorSeverity.Error, PatternErrorStage.Check, upid, message, GetType().FullName, parameter)));
		}

		private void CollectErrors()
		{
			for (int i = 0; i < context.ErrorCount; i++)
			{
				errors.Add(context.getError(i));
			}
		}
	}
}

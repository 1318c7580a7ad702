/*
 * Implements the proxy-creation pattern. Prepare registers two inputs, the abstract type to
 * implement and the delegate attribute, and builds the UI group from them. Apply validates both
 * inputs and then calls ProcessInterface with the attribute's name as the delegate. As a result,
 * the generated members forward to that attribute instead of returning stub defaults.
 */
using Elrevia.Together.DesignPatterns.Core;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Elements;
using System;

namespace Elrevia.Together.DesignPatterns.Core.Pattern
{
	/// <summary>
	/// 创建代理类模式的Handler实现
	/// </summary>
	public class CreateProxy : BaseStub
	{
		/// <summary>
		/// UPID标识（创建代理类）
		/// </summary>
		public const String NAME = "Create proxy";
		/// <summary>
		/// 要实现的接口
		/// </summary>
		public const String INTERFACE = "interface";
		/// <summary>
		/// Key of the delegate input; its value names the member that every generated body forwards
		/// to.
		/// </summary>
		public const String ATTRIBUTE = "attribute";

		/// <summary>
		/// Created once in the constructor and returned unchanged by Header.
		/// </summary>
		private IPatternConfig header;

		/// <summary>
		/// The only constructor
		/// </summary>
		public CreateProxy()
		{
			header = new CreateProxyHeader();
		}

		/// <summary>
		/// 返回该Handler的UPID标识
		/// </summary>
		public override System.String UPID
		{
			get
			{
				return NAME;
			}
		}

		internal override IPatternConfig Header
		{
			get
			{
				return header;
			}
		}

		/// <summary>
		/// The inputs are added only when the base preparation succeeds, and the UI group is built
		/// after both are registered so that it includes them.
		/// </summary>
		public override bool Prepare()
		{
			if (base.Prepare())
			{
				this.InputParameters().AddInputParameter(new InputParameterInfo(INTERFACE, 2, INTERFACE, "Impemented Interface", null, null));
				this.InputParameters().AddInputParameter(new InputParameterInfo(ATTRIBUTE, 1, ATTRIBUTE, "Delegate attribute", null, null));

				ElementGroupBuilder _ui = new ElementGroupBuilder(this.InputParameters());
				this.GetProperties()["$ui"] = _ui.Build();
				return true;
			}
			return false;
		}

		public override bool Apply()
		{
			try
			{
				Entity iface = this.GetEntity(INTERFACE);
				if(iface == null)
				{
					AddError(ErrorSeverity.Error, PatternResources.GetFormattedString("$error_proxy_interface", INTERFACE), "");
					return false;
				}

				if(!IsAbstract(iface))
				{
					AddError(ErrorSeverity.Error, PatternResources.GetFormattedString("$error_proxy_abstract", INTERFACE), "");
					return false;
				}

				// The attribute may arrive as a model entity, whose $name is used, or as a plain
				// string; a null or empty result is rejected.
				object attributeValue = this.GetProperties()[ATTRIBUTE];
				String attr = null;
				if (attributeValue is Entity)
				{
					attr = (attributeValue as Entity).getPropertyValue("$name");
				}
				else
				{
					attr = attributeValue as string;
				}

				if(attr == null || attr.Length == 0)
				{
					AddError(ErrorSeverity.Error, PatternResources.GetFormattedString("$error_proxy_attribute", ATTRIBUTE), "");
					return false;
				}
				// A null comment is passed because proxy bodies forward calls and carry no stub
				// comment.
				return this.ProcessInterface(iface, attr, null);
			}
			catch(Exception e)
			{
				AddError(ErrorSeverity.Error, e.Message, "");
				return false;
			}
		}
	}
}

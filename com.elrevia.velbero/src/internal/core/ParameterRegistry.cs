/*
 * Keeps parameters by id in the order they were added. The settings the engine keeps for itself
 * (enabled, language, use-dataflow, filter-out, message-out) are hidden: getParameters(false)
 * leaves them out. The typed getters fall back to the caller's default when the id is missing or
 * holds another type. Cloning copies every parameter.
 */
using com.elrevia.velbero.core;

namespace com.elrevia.velbero.@internal.core
{
	public class ParameterRegistry : IParameterRegistry, System.ICloneable
	{
		private static readonly string[] HIDDEN = { "enabled", "language", "use-dataflow", "filter-out", "message-out" };

		private java.util.ArrayList parameters = new java.util.ArrayList();

		public virtual IParameter[] getParameters(bool includeHidden)
		{
			java.util.ArrayList result = new java.util.ArrayList();
			for (int i = 0; i < parameters.size(); i++)
			{
				IParameter parameter = (IParameter) parameters.get(i);
				if (includeHidden || System.Array.IndexOf(HIDDEN, parameter.getId()) < 0)
				{
					result.add(parameter);
				}
			}
			return (IParameter[]) result.toArray(new IParameter[result.size()]);
		}

		/// <summary> The parameter with the id, or null when there is none or it is of another type. </summary>
		public virtual IParameter getParameter(string id, int type)
		{
			IParameter parameter = find(id);
			return parameter != null && parameter.getType() == type ? parameter : null;
		}

		private IParameter find(string id)
		{
			for (int i = 0; i < parameters.size(); i++)
			{
				IParameter parameter = (IParameter) parameters.get(i);
				if (parameter.getId().Equals(id))
				{
					return parameter;
				}
			}
			return null;
		}

		/// <summary> A parameter whose id is already present replaces the old one; the answer is
		/// false then. </summary>
		public virtual bool addParameter(IParameter parameter)
		{
			IParameter old = find(parameter.getId());
			if (old != null)
			{
				parameters.set(parameters.indexOf(old), parameter);
				return false;
			}
			parameters.add(parameter);
			return true;
		}

		public virtual bool removeParameter(string id)
		{
			IParameter old = find(id);
			return old != null && parameters.remove(old);
		}

		public virtual void clear()
		{
			parameters.clear();
		}

		public virtual bool getBooleanValue(string id, bool defaultValue)
		{
			IBooleanParameter parameter = (IBooleanParameter) getParameter(id, IParameter_Fields.BOOLEAN);
			return parameter != null ? parameter.getValue() : defaultValue;
		}

		public virtual long getIntegerValue(string id, long defaultValue)
		{
			IIntegerParameter parameter = (IIntegerParameter) getParameter(id, IParameter_Fields.INTEGER);
			return parameter != null ? parameter.getValue() : defaultValue;
		}

		/// <summary> Any parameter type answers with its text form. </summary>
		public virtual string getStringValue(string id, string defaultValue)
		{
			IParameter parameter = find(id);
			return parameter != null ? parameter.getStringValue() : defaultValue;
		}

		public virtual object MemberwiseClone()
		{
			ParameterRegistry copy = (ParameterRegistry) base.MemberwiseClone();
			copy.parameters = new java.util.ArrayList();
			for (int i = 0; i < parameters.size(); i++)
			{
				copy.parameters.add(((IParameter) parameters.get(i)).MemberwiseClone());
			}
			return copy;
		}

		public virtual object Clone()
		{
			return MemberwiseClone();
		}

		public virtual void assign(IParameterRegistry parameterRegistry)
		{
			assign(parameterRegistry, this);
		}

		/// <summary> Copies every value of the source into the target parameter of the same id and
		/// type; parameters the target lacks are left out. </summary>
		public static void assign(IParameterRegistry source, IParameterRegistry target)
		{
			IParameter[] values = source.getParameters(true);
			for (int i = 0; i < values.Length; i++)
			{
				IParameter parameter = target.getParameter(values[i].getId(), values[i].getType());
				if (parameter == null)
				{
					continue;
				}
				if (parameter is IParameterRegistry && values[i] is IParameterRegistry)
				{
					assign((IParameterRegistry) values[i], (IParameterRegistry) parameter);
				}
				else
				{
					parameter.assign(values[i]);
				}
			}
		}

		public override bool Equals(object obj)
		{
			return obj is ParameterRegistry && ((ParameterRegistry) obj).parameters.Equals(parameters);
		}

		public override int GetHashCode()
		{
			return parameters.GetHashCode();
		}
	}
}

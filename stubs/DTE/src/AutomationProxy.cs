// Stands in for the Visual Studio automation objects (EnvDTE): presents a plain object as an EnvDTE
// interface, calling its members of the same name; a member it lacks is not stood in and throws.
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace Elrevia.Stubs.DTE
{
	public class AutomationProxy : RealProxy
	{
		private static readonly ConditionalWeakTable<object, Hashtable> s_proxies = new ConditionalWeakTable<object, Hashtable>();
		private readonly object m_target;

		private AutomationProxy(Type type, object target) : base(type) { m_target = target; }

		/// <summary>The one EnvDTE view of an object per interface, so that identity holds.</summary>
		public static T As<T>(object target) where T : class
		{
			if (target == null)
				return null;
			Hashtable views = s_proxies.GetOrCreateValue(target);
			lock (views)
			{
				object view = views[typeof(T)];
				if (view == null)
					views[typeof(T)] = view = new AutomationProxy(typeof(T), target).GetTransparentProxy();
				return (T)view;
			}
		}

		/// <summary>The plain object behind an EnvDTE view.</summary>
		public static object Target(object view)
		{
			AutomationProxy proxy = System.Runtime.Remoting.RemotingServices.IsTransparentProxy(view)
				? System.Runtime.Remoting.RemotingServices.GetRealProxy(view) as AutomationProxy : null;
			return proxy == null ? view : proxy.m_target;
		}

		public override IMessage Invoke(IMessage message)
		{
			IMethodCallMessage call = (IMethodCallMessage)message;
			MethodInfo method = null;
			foreach (MethodInfo m in m_target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
				if (m.Name == call.MethodName && m.GetParameters().Length == call.ArgCount)
					method = m;
			if (method == null)
				return new ReturnMessage(new NotImplementedException("EnvDTE member not stood in: " + call.MethodBase.DeclaringType.Name + "." + call.MethodName), call);
			try
			{
				object[] args = call.Args;
				ParameterInfo[] parameters = method.GetParameters();
				for (int i = 0; i < args.Length; i++)
					if (args[i] != null && !parameters[i].ParameterType.IsInstanceOfType(args[i]) && args[i] is IConvertible)
						args[i] = Convert.ChangeType(args[i], parameters[i].ParameterType);
				return new ReturnMessage(method.Invoke(m_target, args), args, args.Length, call.LogicalCallContext, call);
			}
			catch (TargetInvocationException e)
			{
				return new ReturnMessage(e.InnerException, call);
			}
		}
	}
}

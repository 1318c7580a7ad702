/*
 * Looks up the vertex, edge and label helpers through the installed service manager, each one
 * built from the first service registered for its interface.
 */
namespace com.tormera.modules.impl.nlayout
{
	public abstract partial class HelperService
	{
		private static void initVertexHelper()
		{
			vertexHelper = (com.tormera.modules.nlayout.VertexHelper) instantiateService(firstService(typeof(com.tormera.modules.nlayout.VertexHelper)), 0);
		}

		private static void initEdgeHelper()
		{
			edgeHelper = (com.tormera.modules.nlayout.EdgeHelper) instantiateService(firstService(typeof(com.tormera.modules.nlayout.EdgeHelper)), 1);
		}

		private static void initLabelHelper()
		{
			labelHelper = (com.tormera.modules.nlayout.LabelHelper) instantiateService(firstService(typeof(com.tormera.modules.nlayout.LabelHelper)), 2);
		}

		/// <summary>
		/// The first service registered for the helper interface, or null when there is none.
		/// </summary>
		private static com.tormera.modules.nlayout.LService firstService(System.Type helperInterface)
		{
			// The services come from whatever manager LayoutAccess holds. With LServiceManagerImpl
			// they arrive in registration order, so a later registration for the same interface is
			// never picked.
			java.util.Enumeration services = com.tormera.modules.nlayout.LayoutAccess.getServiceManager().services(java.lang.Class.FromType(helperInterface));
			// An empty enumeration gives null, and the init methods pass that null on to
			// instantiateService.
			return services.hasMoreElements() ? (com.tormera.modules.nlayout.LService) services.nextElement() : null;
		}
	}
}

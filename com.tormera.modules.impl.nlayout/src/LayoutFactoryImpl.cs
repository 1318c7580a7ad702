/*
 * Creates layout managers, algorithm infos and the algorithms keeper for the nlayout module.
 * createLayoutManager looks up a registered LService by DiagramType and, if one is found, gets a
 * manager instance from the service manager. Otherwise it builds a LayoutManagerImpl. The
 * type-to-service map and the algorithms keeper are static, so all factory instances share them,
 * and both are built lazily on first use.
 */
using System;
using java.util;

using com.tormera.modules.nlayout.uml;
using com.tormera.modules.nlayout.adjustment;

namespace com.tormera.modules.impl.nlayout
{
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/tormera/modules/nlayout/LayoutFactory;")]
	public class LayoutFactoryImpl : com.tormera.modules.nlayout.LayoutFactory
	{
        /// <summary>
        /// Built on the first getAlgorithmsKeeper call and then returned on every later call.
        /// </summary>
        private static AlgorithmsKeeperImpl algorithmsKeeper;
		
		/// <summary>
		/// Maps DiagramType to the LService registered for it. initTypesKeeper fills it on the
		/// first createLayoutManager call, and it is not rebuilt afterwards.
		/// </summary>
		private static HashMap typesKeeper;
		
		/// <summary> Creates LayoutManager for the given DiagramType.
		/// 
		/// </summary>
		/// <param name="type">DiagramType to create LayoutManager for.
		/// </param>
		/// <param name="propertyManager">
		/// </param>
		/// <returns> created LayoutManager.
		/// </returns>
		public virtual com.tormera.modules.nlayout.LayoutManager createLayoutManager(DiagramType type,
                                                                                PropertyManager propertyManager)
		{
			if (typesKeeper == null)
				initTypesKeeper();
				
			com.tormera.modules.nlayout.LService service = (com.tormera.modules.nlayout.LService) typesKeeper.get(type);				
	        com.tormera.modules.nlayout.LayoutManager result = null;
	        
	        if (service != null)
	        {
	        	// A service-backed manager does not get the property manager and diagram type at
	        	// construction, so both are set on it here.
	        	result = (com.tormera.modules.nlayout.LayoutManager) com.tormera.modules.nlayout.LServiceManager.getServiceInstance(service);
	        	result.setPropertyManager(propertyManager);
	        	result.setDiagramType(type);
	        }
	        else
	        {	        	
	        	// Fallback for diagram types that no registered service declares.
	        	result = new LayoutManagerImpl(type, propertyManager);
	        }
	        
	        return result;
		}
		
        private void  initTypesKeeper()
        {
            typesKeeper = new HashMap();
			
            // Enumerates every service registered under the LayoutManager interface.
            java.util.Enumeration serviceEnum = com.tormera.modules.nlayout.LayoutAccess.getServiceManager().services(java.lang.Class.FromType(typeof(com.tormera.modules.nlayout.LayoutManager)));
            
            while (serviceEnum.hasMoreElements())
            {
                com.tormera.modules.nlayout.LService service = (com.tormera.modules.nlayout.LService)serviceEnum.nextElement();
                
                // Each service's layout type name is turned into a type number and then into a
                // DiagramType. If two services name the same type, the later one replaces the
                // earlier one in the map.
                sbyte typeNumber = DiagramType.getTypeForName(service.getPropertyValue(Keys.LMS_DIAGRAM_TYPE_NAME));
                
                typesKeeper.put(DiagramType.getDiagramType(typeNumber), service);
            }
        }

        /// <summary> Creates AlgorithmInfo for the given LService.
        /// 
        /// </summary>
        /// <param name="service">LService to create AlgorithmInfo for.
        /// </param>
        /// <returns> created AlgorithmInfo.
        /// </returns>
        public virtual com.tormera.modules.nlayout.AlgorithmInfo createAlgorithmInfo(com.tormera.modules.nlayout.LService service)
        {
            // A new AlgorithmInfoImpl is created on each call, wrapping the given service.
            com.tormera.modules.nlayout.AlgorithmInfo result = new AlgorithmInfoImpl(service);
            return result;
        }

        /// <summary> Returns AlgorithmsKeeper.
        /// 
        /// </summary>
        /// <returns> AlgorithmsKeeper instance.
        /// </returns>
        public virtual com.tormera.modules.nlayout.AlgorithmsKeeper getAlgorithmsKeeper()
        {
            if (algorithmsKeeper == null)
                algorithmsKeeper = new AlgorithmsKeeperImpl();
                
            com.tormera.modules.nlayout.AlgorithmsKeeper result = algorithmsKeeper;
            return result;
        }

		[com.ms.vjsharp.cor.JavaFlags(4227076)]
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		
		[com.ms.vjsharp.cor.JavaFlags(4227073)]
		public override System.String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this)
			;
		}
	}
}

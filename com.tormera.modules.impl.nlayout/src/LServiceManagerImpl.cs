/*
 * Keeps a list of interface and service pairs and answers every lookup by scanning that list. The
 * constructor registers the factory manager, the three helpers and seven layout algorithms. Each
 * algorithm service also carries its name, the diagram type list and one quality per type.
 * services returns every match in registration order, and getImplementation makes an instance from
 * the first match.
 */
using System;

namespace com.tormera.modules.impl.nlayout
{
	/// <summary>
	/// The layout module's services: the layout algorithms (each with its "algname", and the
	/// diagram types under "layouttype" with the quality for each under "layoutquality"), the
	/// vertex, edge and label helpers, and the factory manager. install() hands it to LayoutAccess.
	/// </summary>
	public class LServiceManagerImpl : com.tormera.modules.nlayout.LServiceManager
	{
		/// <summary>
		/// Quality strings are read by position against these names, so in "9 8 6 8 8 7 6" the 9 is
		/// for CLASS, the first 8 for ACTIVITY and the last 6 for USECASE.
		/// </summary>
		private const string ALL_TYPES = "CLASS ACTIVITY COLLABORATION COMPONENT DEPLOYMENT STATE USECASE";

		// each entry: the service interface and the LService that provides it
		private java.util.Vector registered = new java.util.Vector();

		public static void install()
		{
			// A manager that is already set in LayoutAccess is kept, so calling install more than
			// once changes nothing.
			if (com.tormera.modules.nlayout.LayoutAccess.getServiceManager() == null)
			{
				com.tormera.modules.nlayout.LayoutAccess.setServiceManager(new LServiceManagerImpl());
			}
		}

		public LServiceManagerImpl()
		{
			// Registration order is lookup order, because services scans the list from the start
			// and getImplementation takes the first match.
			register(typeof(com.tormera.modules.nlayout.LayoutFactoryManager), typeof(LayoutFactoryManagerImpl));
			register(typeof(com.tormera.modules.nlayout.VertexHelper), typeof(VertexHelperImpl));
			register(typeof(com.tormera.modules.nlayout.EdgeHelper), typeof(EdgeHelperImpl));
			register(typeof(com.tormera.modules.nlayout.LabelHelper), typeof(LabelHelperImpl));
			registerAlgorithm(typeof(alg.sugiyama.SugiyamaAlgorithm), "Sugiyama", ALL_TYPES, "9 8 6 8 8 7 6");
			registerAlgorithm(typeof(alg.sugiyama.uc.UCLayoutAlgorithm), "UCLayout", ALL_TYPES, "7 6 7 7 7 8 9");
			registerAlgorithm(typeof(alg.sugiyama.SpringEmbedder), "SpringEmbedder", ALL_TYPES, "4 4 8 5 5 6 7");
			registerAlgorithm(typeof(alg.orthogonal.SimpleOrthogonalAlgorithmBalanced), "SimpleOrthogonalBalanced", ALL_TYPES, "5 5 5 6 6 5 5");
			registerAlgorithm(typeof(alg.orthogonal.SimpleOrthogonalAlgorithmDummy), "SimpleOrthogonal", ALL_TYPES, "3 3 3 4 4 3 3");
			registerAlgorithm(typeof(alg.orthogonal.SimpleOrthogonalAlgorithmTree), "SimpleOrthogonalTree", ALL_TYPES, "4 4 4 4 4 4 4");
			registerAlgorithm(typeof(alg.legacy.LegacyAlgorithm), "Legacy", ALL_TYPES, "2 2 2 2 2 2 2");
		}

		private void registerAlgorithm(Type algorithm, string name, string types, string qualities)
		{
			// All algorithms are registered under the same Algorithm interface, so only their
			// properties tell them apart.
			LServiceImpl service = register(typeof(com.tormera.modules.nlayout.algorithm.Algorithm), algorithm);
			service.setProperty(Keys.AS_ALGORITHM_NAME, name);
			service.setProperty(Keys.AS_LAYTOU_TYPE_PN, types);
			service.setProperty(Keys.AS_LAYTOU_QUALITY_PN, qualities);
		}

		private LServiceImpl register(Type serviceInterface, Type implementation)
		{
			LServiceImpl service = new LServiceImpl(java.lang.Class.FromType(implementation));
			// Each entry is a two-element array: the interface class, then the service.
			registered.add(new object[] { java.lang.Class.FromType(serviceInterface), service });
			return service;
		}

		public override java.util.Enumeration services(java.lang.Class serviceClass)
		{
			java.util.Vector found = new java.util.Vector();
			// Each lookup is a linear scan that compares classes with Equals; when nothing
			// matches, the result is an empty enumeration rather than null.
			for (int i = 0; i < registered.size(); i++)
			{
				object[] entry = (object[]) registered.get(i);
				if (entry[0].Equals(serviceClass))
				{
					found.add(entry[1]);
				}
			}
			return found.elements();
		}

		/// <summary>
		/// Returns null when nothing is registered for the class; otherwise the instance comes from
		/// getServiceInstance for the first match.
		/// </summary>
		public override object getImplementation(java.lang.Class classToImplement)
		{
			java.util.Enumeration found = services(classToImplement);
			return found.hasMoreElements() ? getServiceInstance((com.tormera.modules.nlayout.LService) found.nextElement()) : null;
		}

		/// <summary>
		/// One registered service: the class that provides it and its properties.
		/// </summary>
		public class LServiceImpl : com.tormera.modules.nlayout.LService
		{
			private java.lang.Class serviceClass;
			private java.util.HashMap properties = new java.util.HashMap();

			public LServiceImpl(java.lang.Class serviceClass)
			{
				this.serviceClass = serviceClass;
			}

			public virtual void setProperty(string propertyName, string value)
			{
				properties.put(propertyName, value);
			}

			public virtual java.lang.Class getServiceClass()
			{
				return serviceClass;
			}

			/// <summary>
			/// A property that was never set gives null.
			/// </summary>
			public virtual string getPropertyValue(string propertyName)
			{
				return (string) properties.get(propertyName);
			}

			/// <summary>
			/// There is no localisation here: the plain property value is returned.
			/// </summary>
			public virtual string getLocalisedPropertyValue(string propertyName)
			{
				return getPropertyValue(propertyName);
			}
		}
	}
}

using System;
using System.Collections;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.SCI;
using Elrevia.Together.OpenAPI3.SCI;

namespace Elrevia.Together.DesignPatterns.Core.Code
{	
	/// General facility class to provide identification and translation
	/// services to and between Entities and SciElements
	public class SciModelBridge
	{
		/// <summary>General method that attempts identification for the provided
		/// Entity into a compatible SciElement</summary>
		///
		/// <remarks>
		/// This method uses the CodeGeneration service
		/// associated to Core (if installed).
		/// The cg service maintains a mapping between the Model graph and
		/// SciElements.
		///
		/// This method will use the cg-mapping to provide a best match.
		///
		/// </remarks>
		public static SciElement FindSciElement (Entity entity) {
			// try ServicesRegistry first
			SciHelper sh = SciHelperAccess.SciHelper;
			if (sh != null) {
				SciElement se = sh.FindSciElement(entity);
				if (se != null) {
					return se;
				} else {
					// good old coding from when we did not have this
					// services dll
					if ("Project".Equals(entity.getUniqueName().getMetaclass())) {
						SciModel sci = SciModelAccess.Model;
						if (sci != null) {
							IEnumerator enumerator = sci.Projects.GetEnumerator();
							while (enumerator.MoveNext()) {
								SciProject si = (SciProject)enumerator.Current;
								if (entity.getPropertyValue("$name").Equals(si.Name)) {
									return si.RootNamespace;
								}
							}
						}
					}
				}
			}
			return null;
		}
		
		/// <summary>
		/// Given a SciElement and a Model Entity (expected to be an element
		/// with source code support) identify
		/// a mapping between them. 
		/// </summary>
		///
		/// <remarks>
		/// This method uses the CodeGeneration service
		/// associated to Core (if installed).
		/// The cg service maintains a mapping between the Model graph and
		/// SciElements.
		///
		/// This method will use the cg-mapping to provide a best match.
		///
		/// </remarks>
		public static Element BindSciObject(SciObject sci, Entity container) {
			// try ServicesRegistry first
			SciHelper sh = SciHelperAccess.SciHelper;
			if (sh != null) {
				Element ne = sh.FindModelNode(sci);
				if (ne != null) {
					return ne;
				}
			}
			return null;
		}

		/// <summary>
		/// general sci element finding algorithm
		/// </summary>
		public static Entity FindSciElement(string fqn, Entity container) {
			// sanity checks
			SciModel sm = SciModelAccess.Model;
			SciHelper fs = SciHelperAccess.SciHelper;
			if (sm == null || fs == null) return null;
			
			// support context if provided
			SciElement context = null;
			if (container != null) context = FindSciElement(container);
			SciClass sc = null;
			if (context != null) {
				// first try self
				string n = context.QualifiedName;
				// A simple name is qualified with the context's name before lookup, but a dotted
				// name is used as given.
				if (n != null && fqn.IndexOf('.') < 0) fqn = n + "." + fqn;
				// Search order is the context project, then its dependencies, then every project.
				// The first class found wins.
				sc = context.Project.FindClass(fqn);
				if (sc != null) {
					return fs.FindModelNode(sc) as Entity;
				}
				// then try deps
				IEnumerator dependencies = sm.GetDependencies(context.Project).GetEnumerator();
				while (dependencies.MoveNext()) {
					SciProject dep = (SciProject)dependencies.Current;
					sc = dep.FindClass(fqn);
					if (sc != null) {
						return fs.FindModelNode(sc) as Entity;
					}
				}
			}
			// then iterate over all
			IEnumerator projectEnumerator = sm.Projects.GetEnumerator();
			while (projectEnumerator.MoveNext()) {
				SciProject sp = (SciProject)projectEnumerator.Current;
				sc = sp.FindClass(fqn);
				if (sc != null) {
					return fs.FindModelNode(sc) as Entity;
				}
			}
			return null;
		}
	}
}

using System;
using System.Collections;
using Elrevia.SCI;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.QAui.AuditView
{
	internal abstract partial class CommonRunModel
	{
		/// <summary>The converter of the sources, from init until the end of Start.</summary>
		protected com.elrevia.velbero.converter.SciToApt Converter
		{
			get { return bridge; }
		}

		/// <summary>
		/// Puts the converted declarations of the selected elements into the project as the roots the
		/// analyzers visit. A namespace (for a selected project, its root namespace) brings the
		/// namespaces nested in it that hold source code.
		/// </summary>
		private void PrepareContext(com.elrevia.velbero.core.misc.Project project, com.elrevia.velbero.converter.SciToApt converter)
		{
			if (m_arrSelection == null)
				return;
			foreach (object selected in m_arrSelection)
			{
				SciElement sci = FindSciElement(selected as Entity);
				if (sci is com.tormera.openapi.sci.SciNamespace)
					addNamespace(project, converter, (com.tormera.openapi.sci.SciNamespace)sci);
				else if (sci != null)
					project.addDeclaration(converter.convertDeclaration((com.tormera.openapi.sci.SciObject)sci));
			}
		}

		private static void addNamespace(com.elrevia.velbero.core.misc.Project project, com.elrevia.velbero.converter.SciToApt converter, com.tormera.openapi.sci.SciNamespace ns)
		{
			com.elrevia.velbero.apt.AptPackage package = converter.convertPackage(ns);
			if (package.hasSources())
				project.addDeclaration(package);
			for (java.util.Enumeration e = ns.namespaces(); e.hasMoreElements(); )
				addNamespace(project, converter, (com.tormera.openapi.sci.SciNamespace)e.nextElement());
		}
	}
}

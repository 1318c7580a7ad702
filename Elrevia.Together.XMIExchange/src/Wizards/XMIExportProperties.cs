using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.Wizards
{
	public partial class XMIExportData
	{
		/// <summary>
		/// The metamodel of the exported project's model.
		/// </summary>
		public virtual MetaModel getMetaModel()
		{
			return new MetaModel(getModel());
		}
	}

	/// <summary>
	/// Import settings: the file, its encoding, the target project and the error handler.
	/// </summary>
	public class XMIImportData
	{
		private Entity theProject;
		private string fileName;
		private string encoding;
		private Elrevia.Together.XMIExchange.handlers.XMIErrorHandler errorHandler = new Elrevia.Together.XMIExchange.handlers.XMIErrorHandler();

		public XMIImportData(Entity project, string fileName)
		{
			theProject = project;
			this.fileName = fileName;
		}

		public virtual Entity getProject()
		{
			return theProject;
		}

		public virtual string getFileName()
		{
			return fileName;
		}

		public virtual string getEncoding()
		{
			return encoding;
		}

		public virtual void setEncoding(string encoding)
		{
			this.encoding = encoding;
		}

		public virtual Elrevia.Together.XMIExchange.handlers.XMIErrorHandler getErrorHandler()
		{
			return errorHandler;
		}

		public virtual void setErrorHandler(Elrevia.Together.XMIExchange.handlers.XMIErrorHandler handler)
		{
			errorHandler = handler;
		}
	}
}

namespace Elrevia.Together.XMIExchange.util
{
	using Elrevia.Together.XMIExchange.Wizards;

	/// <summary>
	/// Export settings chosen in the export dialog: the packages to include (all when none is
	/// chosen), the variant and the extended properties.
	/// </summary>
	public class XMIExportProperties : XMIExportData
	{
		public java.util.Vector includedEntities = new java.util.Vector();

		public virtual java.util.Vector getIncludedEntities()
		{
			return includedEntities;
		}

		public virtual void includedEntity(Entity entity)
		{
			includedEntities.addElement(entity);
		}

		public override bool isExportedPackage(Entity aPackage)
		{
			return base.isExportedPackage(aPackage) && (includedEntities.isEmpty() || includedEntities.contains(aPackage));
		}
	}
}

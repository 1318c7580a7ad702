/*
 * Packages export settings for a batch run. The constructor stores its five arguments in public
 * fields, and execute passes the processor itself to XMI11Export.run, so the settings travel with
 * it. execute always returns null, whatever parameters it is given.
 */
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Model.Utils.Batch;
using com.ms.vjsharp.cor;

namespace Elrevia.Together.XMIExchange.util
{
	[global::com.ms.vjsharp.cor.JavaInterfaces("1;Elrevia/Together/OpenAPI3/Model/Utils/Batch/ModelBatchProcessor;")]
	public class XMIExportProcessor : ModelBatchProcessor
	{
		[global::com.ms.vjsharp.cor.JavaFlags(0)]
		public string m_Output;

		[global::com.ms.vjsharp.cor.JavaFlags(0)]
		public bool m_Extensions;

		[global::com.ms.vjsharp.cor.JavaFlags(0)]
		public bool m_RoseSpecific;

		[global::com.ms.vjsharp.cor.JavaFlags(0)]
		public bool m_TccSpecific;

		[global::com.ms.vjsharp.cor.JavaFlags(0)]
		public string m_LogFile;

		public XMIExportProcessor(string output, bool extensions, bool roseSpecific, bool tccSpecific, string logFile)
		{
			m_Output = output;
			m_Extensions = extensions;
			m_RoseSpecific = roseSpecific;
			m_TccSpecific = tccSpecific;
			m_LogFile = logFile;
		}

		public virtual object execute(object[] parameters)
		{
			// The whole processor is the argument, so any setting the export needs must already be
			// in these fields before execute is called.
			Elrevia.Together.XMIExchange.XMI11Export.run(this);
			return null;
		}
	}
}

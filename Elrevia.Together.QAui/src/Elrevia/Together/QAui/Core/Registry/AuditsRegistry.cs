/*
 * Builds the static analyser and loads its rule sets from velbero.xml files under the QA
 * application home, pairing each with a velbero.properties file that is localised when one exists.
 * LoadVelbero gets an analyser from Factory and registers this object as its log listener only
 * while init runs, so log messages raised during loading reach receive. The listener is removed in
 * finally even when init throws. An init failure is traced and swallowed, so the caller always
 * gets the analyser back, even if loading did not finish. The constructor flag chooses between all
 * three rule sets and the metric set alone.
 */
namespace Elrevia.Together.QAui.Core.Registry {

	using java.io;
	using java.net;
	using com.elrevia.velbero.core;
	using com.elrevia.velbero.core.misc;
	using com.elrevia.velbero.core.misc.template;
	using com.elrevia.velbero.apt;
	using com.elrevia.velbero.core.audit;
	using com.elrevia.velbero.core.metric;
	using com.elrevia.velbero.util;
	using com.elrevia.velbero.swt.util;

	using Elrevia.Together.QAui;
	using Elrevia.Together.QAui.Gate;

	internal class AuditsRegistry : ILogListener {
		private  bool m_bAudit;
		private  ITemplateFormatter templateManager;
		
		internal  AuditsRegistry( bool isAudit ) {
			m_bAudit = isAudit;
			templateManager = new SimpleTemplateFormatter();

			}
		
		public  IStaticAnalyzer LoadVelbero () {
			IStaticAnalyzer analyzer = com.elrevia.velbero.core.Factory.getStaticAnalyzer();
			analyzer.getLog().addLogListener(this);
			try {
				initAnalyzer(analyzer);
			} catch (System.Exception exception) {
				if (Tracer.Debug && (Tracer.MIN_LEVEL >= Tracer.ERROR)) {
					Tracer.Trace(Tracer.ERROR, exception);
				}
			}
			finally {
				analyzer.getLog().removeLogListener(this);
			}
			return analyzer;
		}
		
		private  string Root {
			get {
				return FolderGate.GetInstance().GetQAApplicationHome();
			}
		}
		/// <summary>
		/// Prefers Root\inspector\nl\&lt;locale&gt;\velbero.properties and falls back to
		/// Root\inspector\velbero.properties; e.g. locale "de" for "metric" first checks
		/// metric\nl\de. A malformed spec gives null rather than an exception, so init can receive
		/// a null entry.
		/// </summary>
		private  URL getLocalProperties ( string inspector ) {
			string locale = Elrevia.Together.QAui.AuditView.Opener.Locale;

			string urlSpec = null;
			if (System.IO.File.Exists(Root + "\\" + inspector + "\\nl\\" + locale + "\\velbero.properties")) {
				urlSpec = Root + "\\" + inspector + "\\nl\\" + locale + "\\velbero.properties";
			} else {
				urlSpec = Root + "\\" + inspector + "\\velbero.properties";
			}

			java.net.URL result = null;
			try {
				result = new File(urlSpec).toURL();
			} catch (MalformedURLException) {
				result = null;
			}
			return result;
		}
		
		private  void initAnalyzer ( IStaticAnalyzer analyzer ) {
			if ( m_bAudit ) {
				string auditConfig   = this.Root + "\\audit\\velbero.xml";
				java.net.URL auditProps    = getLocalProperties("audit");
				string detectConfig  = this.Root + "\\detect\\velbero.xml";
				java.net.URL detectProps   = getLocalProperties("detect");
				string metricConfig  = this.Root + "\\metric\\velbero.xml";
				java.net.URL metricProps   = getLocalProperties("metric");
				// The config paths and property URLs are parallel arrays: entry i of one belongs
				// with entry i of the other, so audit, detect and metric must stay in the same
				// order in both.
				analyzer.init(
					new System.String[] {
					auditConfig,
					detectConfig,
					metricConfig
					},
					new java.net.URL[] {
					auditProps,
					detectProps,
					metricProps
					},
					null
					);
			} else {
				string metricConfig = this.Root + "\\metric\\velbero.xml";
				java.net.URL metricProps  = getLocalProperties("metric");
				analyzer.init(
					new System.String[] {
					metricConfig
					},
					new java.net.URL[] {
					metricProps
					},
					null
					);
			}
		}
		
		/// <summary>
		/// Log callback used during init. It formats the message with the template formatter only
		/// when Tracer's debug flag and INFO level gate both pass.
		/// </summary>
		public  void receive ( IMessage message ) {
			if (Tracer.Debug && (Tracer.MIN_LEVEL >= Tracer.INFO)) {
				Tracer.Trace(Tracer.INFO, message.getMessage(templateManager));
			}
		}
	}
}

/*
 * Checks keys looked up in resource bundles against the keys each bundle's properties actually
 * contain. analyzeModel walks the bundle list. For each bundle with at least one missing key, it
 * raises one message at the bundle's creation point, with a child message per missing lookup. It
 * then empties the list.
 */
using com.ms.vjsharp;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.apt.branching;
using com.elrevia.velbero.core;
using com.elrevia.velbero.@internal.util;
using java.io;
using java.util;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.@internal.core.plugin.audit;


namespace com.elrevia.velbero.audit.plugin
{
	public class RNFIB : AuditRule
	{
		private RNFIB.Bundle bundles;

		public RNFIB() : base(6)
		{
		}

		public override void analyzeModel(AptModel model)
		{
			for (RNFIB.Bundle bundle = bundles; bundle != null; bundle = bundle.next)
			{
				IAuditMessage msg = null;
				for (RNFIB.Bundle.Access access = bundle.accesses; access != null; access = access.next)
				{
					// The parent message is created lazily on the first missing key, so a bundle
					// with no misses reports nothing. Child messages are attached only when
					// message returned a parent.
					if (!bundle.props.containsKey(access.key))
					{
						if (msg == null)
						{
							msg = message(bundle.created, "AuditRNFIB.1", new object[]
							{
								bundle.filePath
							});
						}
						if (msg != null)
						{
							message(msg, access.pos, "AuditRNFIB.2", new object[]
							{
								access.key
							});
						}
					}
				}
			}
			bundles = null;
		}

		public class Bundle : AptAuditData
		{
			public RNFIB.Bundle.Access accesses;

			public RNFIB.Bundle next;

			public string filePath;

			public Properties props;

			public AptPosition created;

			/// <summary>
			/// Prepends, so accesses are walked newest first.
			/// </summary>
			public override void addKey(string key, AptPosition pos)
			{
				accesses = new RNFIB.Bundle.Access(key, pos, accesses);
			}

			public Bundle()
			{
			}

			public class Access
			{
				public RNFIB.Bundle.Access next;

				public string key;

				public AptPosition pos;

				public Access(string key, AptPosition pos, RNFIB.Bundle.Access chain)
				{
					this.next = chain;
					this.key = key;
					this.pos = pos;
				}
			}
		}
	}
}

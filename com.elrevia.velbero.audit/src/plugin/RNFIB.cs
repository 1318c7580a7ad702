/*
 * Reports resource-bundle keys that are accessed but missing from the bundle's loaded properties.
 * Bundles form a singly linked list in bundleList, and each bundle holds its own linked list of
 * key accesses. analyzeModel walks both lists and then clears the bundle list.
 */
using System;

using com.ms.vjsharp.lang;

using com.elrevia.velbero.core;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;

namespace com.elrevia.velbero.audit.plugin
{
    public class RNFIB : AuditRuleImpl
    {
        /// <summary>
        /// Head of the bundle chain; reset to null after reporting.
        /// </summary>
        private Bundle bundleList;

        public RNFIB() 
            : base(6)
        {
        }

        public override void analyzeModel(AptModel model)
        {
            for (Bundle b = bundleList; b != null; b = b.next)
            {
                IAuditMessage msg = null;
                for (Bundle.Access a = b.accesses; a != null; a = a.next)
                {
                    // Bundles with null props are skipped. For each bundle, one message is created
                    // at its creation position on the first missing key, and every missing key is
                    // added to it as a secondary location.
                    if (b.props != null && !b.props.containsKey(a.key))
                    {
                        if (msg == null)
                            msg = message(b.created, "AuditRNFIB.1", new Object[]{ b.filePath });
                        if (msg != null)
                        {
							message(msg, a.pos, "AuditRNFIB.2", new Object[] { a.key });
                        }
                    }
                }
            }
            // Clearing the list means a later analyzeModel call starts from an empty chain.
            bundleList = null;
        }

        public class Bundle : AptAuditData
        {
            public Bundle next;
            public String filePath;
            public java.util.Properties props;
            public AptPosition created;
            public Bundle.Access accesses;

            /// <summary>
            /// Each call prepends, so accesses are stored newest first and reported in reverse
            /// order of the addKey calls. Duplicate keys are kept, and each one is reported.
            /// </summary>
            public virtual void addKey(String key, AptPosition pos)
            {
                accesses = new Bundle.Access(key, pos, accesses);
            }

            public class Access
            {
                public Bundle.Access next;
                public String key;
                public AptPosition pos;
                public Access(String key, AptPosition pos, Bundle.Access chain)
                {
                    next = chain;
                    this.key = key;
                    this.pos = pos;
                }
            }
        }
    }

}

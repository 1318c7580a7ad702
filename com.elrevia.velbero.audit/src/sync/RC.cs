/*
 * Reports fields whose accesses share no common lock. A field is checked only if some locked
 * access has bit 2 of attr set. The candidate lock set is the intersection of the monitors of all
 * locked accesses. One AuditRC.1 message per field is created on first need, and offending
 * accesses are attached to it.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core.audit;

using com.ms.vjsharp;

namespace com.elrevia.velbero.audit.sync {
	public class RC : AuditRuleImpl
	{
		public RC() : base(8196) {
		}

		public override void  analyzeClass(AptClass cls) {
			ClassDesc cd=(ClassDesc) ((AptDeclaration) cls).getAuditData(java.lang.Class.FromType(typeof(ClassDesc)));
			if (cd==null) return;
			VertexList rclocks=new VertexList();
			FieldDesc fd;
			AccessDesc ad;
			for (fd=cd.fields; fd!=null; fd=fd.next) {
				bool isRC=false;
				for (ad=fd.accesses; ad!=null; ad=ad.next) {
					if (ad.monitors.Length>0 && (ad.attr&2)!=0) {
						isRC=true;
						break;
					}
				}
				if (isRC) {
					bool stalesFound=false;
					isRC=false;
					// Example: locked accesses under {A,B} and {B} leave rclocks as {B}, and any
					// unlocked access sets stalesFound.
					for (ad=fd.accesses; ad!=null; ad=ad.next) {
						if (ad.monitors.Length>0) {
							if (isRC) {
								rclocks.intersect(ad.monitors);
							} else {
								isRC=true;
								rclocks.set(ad.monitors);
							}
						} else {
							stalesFound=true;
						}
					}
					if (stalesFound || rclocks.empty()) {
						IAuditMessage msg=null;
						for (ad=fd.accesses; ad!=null; ad=ad.next) {
							if (ad.monitors.Length==0) {
								// AuditRC.2 applies if the accessor has no context or one holds no
								// monitor; otherwise AuditRC.3 applies once a context shares none
								// of rclocks, e.g. only A against {B}.
								CallContext sctx=ad.accessor.proceededStates;
								CallContext octx=sctx;
								while (octx!=null && octx.monitors.Length!=0) {
									octx=octx.next;
								}
								if (octx!=null || sctx==null) {
									if (msg==null) {
										msg=message(fd.field, "AuditRC.1", new Object[] { fd.field });
									}
									if (msg!=null) message(msg, ad.@ref, "AuditRC.2", null);
								} else {
									octx=sctx;
									while (octx!=null) {
										if (rclocks.emptyIntersectionWith(octx.monitors)) {
											if (msg==null) {
												msg=message(fd.field, "AuditRC.1", new Object[] { fd.field });
											}
											if (msg!=null) message(msg, ad.@ref, "AuditRC.3", null);
											break;
										}
										octx=octx.next;
									}
								}
							} else if (rclocks.empty()) {
								if (msg==null) {
									msg=message(fd.field, "AuditRC.1", new Object[] { fd.field });
								}
								if (msg!=null) message(msg, ad.@ref, "AuditRC.3", null);
							}
						}
					}
				}
			}
		}
	}
}

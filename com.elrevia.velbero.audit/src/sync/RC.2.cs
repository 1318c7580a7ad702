/*
 * Reports fields that are written under a lock but not consistently protected by one common lock.
 * analyzeClass reads the field and access lists recorded by the lock analysis and intersects the
 * monitor sets of all locked accesses. If some access holds no monitor, or the intersection is
 * empty, it emits one AuditRC.1 report for the field with AuditRC.2 or AuditRC.3 details for the
 * individual accesses.
 */
namespace com.elrevia.velbero.audit.sync {
    using com.elrevia.velbero.apt;
    using com.elrevia.velbero.core;
    using com.elrevia.velbero.core.plugin.audit;
    using com.elrevia.velbero.util;
    using java.lang;
    
    public class RC : AuditRule {
        /// <summary>
        /// The same bit that LockAnalyzer sets on field writes.
        /// </summary>
        private const int ACCESS_WRITE = 2;
        
        public RC() : 
                base(4) {
        }
        
        public override bool requiresResourceLockAnalysis() {
            return true;
        }
        
        public override void analyzeClass(AptClass cls) {
            ClassDesc classDesc = (ClassDesc)cls.getAuditData(java.lang.Class.FromType(typeof(com.elrevia.velbero.audit.sync.ClassDesc)));
            if (classDesc == null) {
                return ;
            }
            // Reused across fields. For every field examined, set replaces its contents on the
            // first locked access, which always exists because that field has a locked write.
            VertexList commonLocks = new VertexList();
            for (FieldDesc fieldDesc = classDesc.fields; fieldDesc != null; fieldDesc = fieldDesc.next) {
                bool locked = false;
                // Fields that are never written while a monitor is held are skipped.
                for (AccessDesc writeAccess = fieldDesc.accesses; writeAccess != null; writeAccess = writeAccess.next) {
                    if (writeAccess.monitors.Length > 0 && (writeAccess.attr & ACCESS_WRITE) != 0) {
                        locked = true;
                        break;
                    }
                }
                if (locked) {
                    bool unlocked = false;
                    locked = false;
                    // For accesses under [A,B] and [B], commonLocks becomes [A,B] and then [B]. If
                    // a third access holds no monitor, unlocked is set instead.
                    for (AccessDesc lockAccess = fieldDesc.accesses; lockAccess != null; lockAccess = lockAccess.next) {
                        if (lockAccess.monitors.Length > 0) {
                            if (locked) {
                                commonLocks.intersect(lockAccess.monitors);
                            } else {
                                locked = true;
                                commonLocks.set(lockAccess.monitors);
                            }
                        } else {
                            unlocked = true;
                        }
                    }
                    if (unlocked || commonLocks.empty()) {
                        IAuditMessage report = null;
                        for (AccessDesc access = fieldDesc.accesses; access != null; access = access.next) {
                            CallContext state;
                            // An access holding no monitor itself may still run under a lock taken
                            // by a caller, so the accessor's recorded call contexts are examined.
                            if (access.monitors.Length == 0) {
                                CallContext states = access.accessor.proceededStates;
                                state = states;
                                while ((state != null) && (state.monitors.Length > 0)) {
                                    state = state.next;
                                }
                                // Reported as RC.2 when some context reaches the accessor with no
                                // monitor held, or when the accessor was never reached from an
                                // entry point.
                                if (state != null || states == null) {
                                    // The field report is created on the first offending access
                                    // and reused for later ones; access details are attached only
                                    // when it is non-null.
                                    if (report == null) {
                                        object[] args = new object[1];
                                        args[0] = fieldDesc.field;
                                        report = this.message(fieldDesc.field, "AuditRC.1", args);
                                    }
                                    if (report != null) {
                                        this.message(report, access.@ref, "AuditRC.2", null);
                                    }
                                } else {
                                    // Every context holds some lock here. The access is reported
                                    // as RC.3 once if any context shares no monitor with
                                    // commonLocks.
                                    state = states;
                                    while (state != null) {
                                        if (commonLocks.emptyIntersectionWith(state.monitors)) {
                                            if (report == null) {
                                                object[] args = new object[1];
                                                args[0] = fieldDesc.field;
                                                report = this.message(fieldDesc.field, "AuditRC.1", args);
                                            }
                                            if (report != null) {
                                                this.message(report, access.@ref, "AuditRC.3", null);
                                            }
                                            break;
                                        }
                                        state = state.next;
                                    }
                                }
                            } else if (commonLocks.empty()) {
                                if (report == null) {
                                    object[] args = new object[1];
                                    args[0] = fieldDesc.field;
                                    report = this.message(fieldDesc.field, "AuditRC.1", args);
                                }
                                if (report != null) {
                                    this.message(report, access.@ref, "AuditRC.3", null);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}

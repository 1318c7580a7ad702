/*
 * Flags two socket stream patterns while the model's method calls are visited. The first is
 * InputStream.read calls with arguments whose parent is of kind 19 or 134, made on a target whose
 * declaration carries SocketInputStream audit data. The second is a socket constructed when no
 * setTcpNoDelay call appears anywhere. A Socket.getInputStream assignment tags the assigned
 * variable's declaration with that audit data, so that later reads on it can be recognised. The
 * socket findings are collected call by call and reported once in analyzeModel, which therefore
 * has to come after the visits.
 */
using System;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.apt;
using java.util;
using com.elrevia.velbero.core;

namespace com.elrevia.velbero.audit.plugin {
	
	/// <summary>Audits code for <code>SIOP</code>: <em>Socket InputStream or OutputStream performance</em>.
	/// </summary> */
	public class SIOP:AuditRuleImpl {
		/// <summary>  True if .setTcpNoDelay() was invoked somewhere in the analyzed code </summary>
		private bool setTcpNoDelay;
		
		/// <summary>  Track instances of Socket's with no call TCP-NO-DELAY invoked </summary>
		private AptMethodCallExpression socketInstantiation;
		
		/// <summary>  Marks declarations that hold a socket input stream </summary>
		public class SocketInputStream:AptAuditData {
		}
		
		/// <summary>  Stores audit data in AptDeclaration </summary>
		public static SocketInputStream socketAuditData = new SocketInputStream();
		
		public SIOP():base(6) {
		}
		
		public override void  visitMethodCallExpression(AptMethodCallExpression call) {
			// Every visited call is treated as an access expression to resolve the called method,
			// and calls with no resolved method are ignored.
			AptMethod method = (AptMethod) ((AptAccessExpression) call).getReferencedDeclaration();
			
			if (method != null) {
				String qname = method.getQualifiedName();
				if ("java.io.InputStream.read".Equals(qname)) {
					AptExpression[] args = call.getArguments();
					if (args.Length > 0) {
						AptObject parent = call.getParent();
						if (parent != null) {
							int parentKind = parent.getKind();
							if (parentKind == AptObject.EXPRESSION_STATEMENT || parentKind == AptObject.EQ_EXPRESSION) {
								AptExpression target = call.getTarget();
								if (target != null) {
									AptDeclaration decl = target.getReferencedDeclaration();
									if (decl != null && decl.getAuditData(java.lang.Class.FromType(typeof(SocketInputStream))) != null) {
										message(call, "AuditSIOP.1", null);
									}
								}
							}
						}
					}
				}
				else if ("java.net.Socket.getInputStream".Equals(qname)) {
					AptObject parent = call.getParent();
					// Only the direct form x = socket.getInputStream() tags x; a stream that is
					// passed on or stored through another kind of expression is not tracked.
					if (parent is AptAssignmentExpression) {
						AptExpression left = ((AptAssignmentExpression) parent).getLeftOperand();
						AptDeclaration varDecl = left.getReferencedDeclaration();
						if (varDecl != null) {
							varDecl.setAuditData(socketAuditData);
						}
					}
				}
				else if ("java.net.Socket.setTcpNoDelay".Equals(qname)) {
					setTcpNoDelay = true;
				}
				else if ("java.net.Socket.Socket".Equals(qname)) {
					// Only the most recent constructor call is kept, so analyzeModel issues at
					// most one AuditSIOP.2 message.
					this.socketInstantiation = call;
				}
			}
		}
		
		public override void  analyzeModel(AptModel model) {
			if (!setTcpNoDelay && this.socketInstantiation != null) {
				message(socketInstantiation, "AuditSIOP.2", null);
			}
		}
	}
}

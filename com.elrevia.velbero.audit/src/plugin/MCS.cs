/*
 * Works out which methods and nested classes could be declared static, and reports them with an
 * autofix that changes their modifiers. The four visit callbacks run over expressions and go
 * through checkAccess. checkAccess attaches a shared marker to the enclosing method when it
 * reaches an instance member, and to an enclosing nested class when it reaches a declaration of
 * another class. Later, analyzeClass and analyzeMethod report declarations that carry no marker.
 * Because of this, the analyze methods only give meaningful results once the visits have covered
 * the declarations' bodies. Otherwise every candidate would be reported.
 */
using System;

using com.elrevia.velbero.core;
using com.elrevia.velbero.core.audit;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.util;
using com.elrevia.velbero.util;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.core.misc.audit;
using com.ms.vjsharp;
using com.ms.vjsharp.lang;
using com.elrevia.velbero.audit.impl;

namespace com.elrevia.velbero.audit.plugin {
	/**
	 * AuditRuleImpl
	 * 
	 * @version	1.0
	 */
	public class MCS : AuditRuleImpl 
	{
		/// <summary>
		/// A single instance is shared by every class it marks. The class has no fields, so only
		/// its presence as audit data matters.
		/// </summary>
		[JavaFlags(24)]
		public static readonly OuterClassAccess outerAccessFlag = new OuterClassAccess();
		
		[JavaFlags(24)]
		public static readonly NonStaticAccess nonStaticAccessFlag = new NonStaticAccess();
		
		/**
*Constructor for the MCS object
*/
		public MCS() : base(6) 
		{
		}
		
		/**
* @param expr
*/
		public override void visitVariableAccessExpression(AptVariableAccessExpression expr)
		{
			MCS rule = this;
			// Only accesses for which isSelfVariable holds are checked; all other variable
			// accesses are ignored.
			if (expr.isSelfVariable()) 
				rule.checkAccess(expr, expr.getReferencedDeclaration());
		}

		/**
* @param expr
*/
		public override void visitSelfExpression(AptSelfExpression expr)
		{
			MCS rule = this;
			rule.checkAccess(expr, expr.getReferencedClass());
		}

		/**
* @param expr
*/
		public override void visitMethodCallExpression(AptMethodCallExpression expr)
		{
			MCS rule = this;
			// Only calls with no explicit target, or with a target of kind 143, are checked; calls
			// on any other target are ignored.
			if (expr.getTarget() == null || expr.getTarget().getKind() == AptObject.THIS_EXPRESSION) 
				rule.checkAccess(expr, expr.getReferencedDeclaration());
		}

		/**
* @param expr
*/
		public override void visitObjectCreationExpression(AptObjectCreationExpression expr)
		{
			MCS rule = this;
			if (expr.getTarget() == null || expr.getTarget().getKind() == AptObject.THIS_EXPRESSION) 
			{
				AptMethod method = expr.getMethod();
				// A creation counts only when the constructor's declaring class is an inner class
				// as judged by Util.isInnerClass.
				if (method != null && Util.isInnerClass(((AptObject)method).getDeclaringClass())) 
					rule.checkAccess(expr, expr.getReferencedDeclaration());
			}
		}

		private void checkAccess(AptExpression expr, AptDeclaration decl)
		{
			// Because && binds tighter than ||, a static class still falls through and is
			// recorded, while static fields and methods return without marking anything.
			if (decl == null || decl.isStatic() && !(decl is AptClass)) 
				return;
			// Marking the enclosing method here is what keeps analyzeMethod from reporting it.
			AptMethod method = ((AptObject)expr).getDeclaringMethod();
			if (method != null) 
				((AptDeclaration)method).setAuditData(nonStaticAccessFlag);
			AptClass cls = ((AptObject)expr).getDeclaringClass();
			// The class is marked only when it is nested in another class, the accessed
			// declaration belongs to a different class, and no marker is present yet, so it is set
			// at most once per class.
			if (cls != null && ((AptObject)decl).getDeclaringClass() != cls && ((AptObject)cls).getParent() is AptClass && ((AptDeclaration)cls).getAuditData(java.lang.Class.FromType(typeof(OuterClassAccess))) == null) 
				((AptDeclaration)cls).setAuditData(outerAccessFlag);
		}
		
		/**
* @param cls
*/
		public override void analyzeClass(AptClass cls)
		{
			MCS rule = this;
			// A non-static nested class that never reached another class's declaration is reported
			// as able to be static.
			if (!((AptDeclaration)cls).isStatic() && ((AptObject)cls).getParent() is AptClass && ((AptDeclaration)cls).getAuditData(java.lang.Class.FromType(typeof(OuterClassAccess))) == null) 
				rule.createMessage(cls, "AuditMCS.1");
		}

		/**
* @param method
*/
		public override void analyzeMethod(AptMethod method)
		{
			MCS rule = this;
			// Static, abstract and constructor methods are excluded, as are methods matched by
			// Util.isPolymorpic, methods of inner classes and inner methods, bodiless methods (kind
			// 309) and property, indexer or event accessors, which cannot be static on their own.
			if (((AptDeclaration)method).isStatic() || ((AptDeclaration)method).isAbstract() || method.isConstructor() || (((AptObject)method).getKind() == AptObject.METHOD_DECLARATION && method.getBody() == null) || ((AptObject)method).getParent() is AptProperty || ((AptObject)method).getParent() is AptEvent || Util.isPolymorpic(method) || Util.isInnerClass(((AptObject)method).getDeclaringClass()) || Util.isInnerMethod(method)) 
				return ;
			// Reported only when no visit marked the method as reaching instance state.
			if (((AptDeclaration)method).getAuditData(java.lang.Class.FromType(typeof(NonStaticAccess))) == null) 
				rule.createMessage(method, "AuditMCS.2");
		}

		private void createMessage(AptDeclaration decl, string msg)
		{
			MCS rule = this;
			AptDeclaration target = decl;
			string key = msg;
			Object[] args = new Object[]{
				decl
			};
			// When message returns null, no autofix is attached.
			IAuditMessage msgObj = rule.message(target, key, args);
			if (msgObj != null) 
				RefactoringAutofixFactory.changeModifiers(msgObj, getAutoFixName(msgObj), decl, 0, 16);
		}
		
		/**
* AuditData object flagging an inner class that accesses a declaration of another class
*/
		[JavaFlags(40)]
		public class OuterClassAccess : AptAuditData 
		{
			[JavaFlags(0)]
			public OuterClassAccess()
			{
			}
			
			/**
* @return java.lang.Object
* @exception   java.lang.CloneNotSupportedException 
*/
			[JavaFlags(4227077)]
			[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
			public new virtual  Object MemberwiseClone()
			{
				ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}
			
			/**
* @return java.lang.String
*/
			[JavaFlags(4227073)]
			public override  String ToString()
			{
				return ObjectImpl.jloToString(this);
			}
		}
		
		/**
* AuditData object flagging a non static method accessing a variable or method
*/
		[JavaFlags(40)]
		public class NonStaticAccess : AptAuditData 
		{
			[JavaFlags(0)]
			public NonStaticAccess()
			{
			}
			
			/**
* @return java.lang.Object
* @exception   java.lang.CloneNotSupportedException 
*/
			[JavaFlags(4227077)]
			[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
			public new virtual  Object MemberwiseClone()
			{
				ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}
			
			/**
* @return java.lang.String
*/
			[JavaFlags(4227073)]
			public override  String ToString()
			{
				return ObjectImpl.jloToString(this);
			}
		}
	}
}

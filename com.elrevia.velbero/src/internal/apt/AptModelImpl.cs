/*
 * Stands for the whole project at the root of the tree. It has no sources and no language, reports
 * a fixed qualified name, and hands package and class lookup to the source accessor. It also holds
 * the optional loader that methods use to fetch their known-behaviour description.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow;
using com.elrevia.velbero.@internal.dataflow.known;
using System;

namespace com.elrevia.velbero.@internal.apt
{
	
	
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptModel;")]	public class AptModelImpl:AptDeclarationImpl, AptModel
	{
		
		public AptModelImpl(AptSourceAccessor sourceAccessor) : base(sourceAccessor, AptObject.MODEL, null, new AptAttribute[0], new AptModifier[0])
		{
		}
		public override System.String getQualifiedName()
		{
			return "<project>";
		}
		
		public virtual AptPackage[] getPackages()
		{
			return sourceAccessor.getPackages();
		}
		
		public override bool hasSources()
		{
			return false;
		}
		
		public override int getLanguage()
		{
			return -1;
		}
		
		public virtual AptPackage findPackage(System.String name)
		{
			return sourceAccessor.findPackage(name);
		}
		
		public virtual AptClass findClass(System.String name)
		{
			return sourceAccessor.findClass(name);
		}
		
		public override void  visit(AptVisitor visitor)
		{
			visitor.visitModel(this);
		}
		
		public override void  analyze(AptAnalyzer analyzer)
		{
			analyzer.analyzeModel(this);
		}
		
		public override void  visitChildren(AptVisitor visitor)
		{
			// Children are the accessor's packages, fetched anew on each visit.
			visitor.visitDeclarations(getPackages());
		}
		
		private KnownInfoLoader knownProvider;
		
		public virtual void setKnownInfoProvider(KnownInfoLoader knownProvider)
		{
			this.knownProvider = knownProvider;
		}
		
		public virtual void setKnownInfo(AptMethod aptMethod)
		{
			// With no provider set this does nothing, and the method then gets no known info.
			if (knownProvider != null)
				knownProvider.loadMethodDescription(aptMethod);
		}
		
		public virtual AptSourceAccessor getSourceAccessor()
		{
			return this.sourceAccessor;
		}
	}
}

/*
 * Collects pattern metaclass descriptions, keeping them in insertion order in a list and indexed
 * by their Metaclass string in a hashtable. Add fills both together, so the integer and string
 * indexers see the same set, and Count counts distinct metaclasses only. An unknown name gives
 * null from the string indexer.
 */
using System.Collections;
using Elrevia.Together.OpenAPI3.ModuleManager;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DesignPatterns {
	public class PatternMetaInfo : Elrevia.Together.OpenAPI3.DesignPatterns.Templet.IPatternMetaInfo
	{
		private ArrayList     metaclasses = new ArrayList();
		private Hashtable  name2metaclass = new Hashtable();

		public PatternMetaInfo()
		{
		}

		/// <summary> Adds a metaclass description unless one with the same metaclass exists </summary>
		public void Add(Elrevia.Together.OpenAPI3.DesignPatterns.Templet.IPatternMetaMetaclass metaclass)
		{
			// A repeated Metaclass is ignored, so the first description wins; a null Metaclass
			// makes ContainsKey throw.
			if (!name2metaclass.ContainsKey(metaclass.Metaclass))
			{
				metaclasses.Add(metaclass);
				name2metaclass[metaclass.Metaclass] = metaclass;
			}
		}	

		public Elrevia.Together.OpenAPI3.DesignPatterns.Templet.IPatternMetaMetaclass this[string metaclass]
		{
			get
			{
				return name2metaclass[metaclass] as Elrevia.Together.OpenAPI3.DesignPatterns.Templet.IPatternMetaMetaclass;
			}
		}

		public Elrevia.Together.OpenAPI3.DesignPatterns.Templet.IPatternMetaMetaclass this[int i]
		{
			get
			{
				return metaclasses[i] as Elrevia.Together.OpenAPI3.DesignPatterns.Templet.IPatternMetaMetaclass; 
			}
		}

		public int Count
		{
			get
			{
				return metaclasses.Count;
			}
		}
	} 

}

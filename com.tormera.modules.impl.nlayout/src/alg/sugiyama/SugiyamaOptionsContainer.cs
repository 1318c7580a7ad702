/*
 * Builds and holds the option descriptors for the Sugiyama layout together with its layout name.
 * The constructor calls initValues, which gets the property descriptor factory from LayoutAccess
 * and fills a HashMap with three selection descriptors, one double descriptor and two int
 * descriptors, each keyed by its getName(). The three getters run initValues again if their field
 * is null and then read from the fields. A change to initValues changes what every getter returns.
 */
using System;
using System.ComponentModel;
using System.Collections;

namespace com.tormera.modules.impl.nlayout.alg.sugiyama
{
	/// <summary>
	/// This calss presents information about Sugiyama algorithm. 
	/// It is supplier of module discriptors for Together modules customization.
	/// </summary>
	public class SugiyamaOptionsContainer
	{
		public SugiyamaOptionsContainer()
		{
			// With both fields null, initValues takes the branch that creates a new map.
			this.optionsMap = null;
			this.moduleNameDescriptor = null;
			this.initValues();
		}

		/// <summary>
		/// Initialize options descriptors.
		/// </summary>
		private void initValues()
		{
			// When the map already exists it is cleared first, so a repeat call leaves only the
			// descriptors added below.
			if (this.optionsMap == null) 
			{
				this.optionsMap = new java.util.HashMap();
			} 
			else 
			{
				this.optionsMap.clear();
			}
			com.tormera.modules.nlayout.adjustment.PropertyDescriptorFactory factory = com.tormera.modules.nlayout.LayoutAccess.getLayoutFactoryManager().getPropertyDescriptorFactory();
			this.moduleNameDescriptor = "Sugiyama";
			com.tormera.modules.nlayout.adjustment.SelectPropertyDescriptor selectionDescriptor1 = factory.createSelectPropertyDescriptor("option.justification");
			com.tormera.modules.nlayout.adjustment.DoublePropertyDescriptor doubleDescriptor;
			com.tormera.modules.nlayout.adjustment.IntPropertyDescriptor intDescriptor;

			java.util.ArrayList selectionValues = new java.util.ArrayList();
			selectionValues.add((object)"Top");
			selectionValues.add((object)"Center");
			selectionValues.add((object)"Bottom");
			selectionDescriptor1.setValues(selectionValues);
			// Index 1 of Top, Center, Bottom makes Center the default.
			selectionDescriptor1.setDefaultValueIndex(1);
			// The key is the descriptor's getName(), so getPropertyDescriptor finds it only by
			// that value, and a later descriptor with the same name would replace this one.
			this.optionsMap.put((object)selectionDescriptor1.getName(), (object)selectionDescriptor1);

			selectionDescriptor1 = factory.createSelectPropertyDescriptor("option.inheritance");
			selectionValues = new java.util.ArrayList();
			selectionValues.add((object)"Vertical");
			selectionValues.add((object)"Horizontal");
			selectionDescriptor1.setValues(selectionValues);
			// Index 0 makes Vertical the default.
			selectionDescriptor1.setDefaultValueIndex(0);
			this.optionsMap.put((object)selectionDescriptor1.getName(), (object)selectionDescriptor1);

			selectionDescriptor1 = factory.createSelectPropertyDescriptor("option.layout.sugiyama.layerOrderingHeuristics");
			selectionValues = new java.util.ArrayList();
			selectionValues.add((object)"Barycenter");
			selectionValues.add((object)"Median");
			selectionValues.add((object)"Hybrid");
			selectionDescriptor1.setValues(selectionValues);
			// Index 0 makes Barycenter the default of the three heuristics.
			selectionDescriptor1.setDefaultValueIndex(0);
			this.optionsMap.put((object)selectionDescriptor1.getName(), (object)selectionDescriptor1);
			
			doubleDescriptor = factory.createDoublePropertyDescriptor("option.layout.sugiyama.hybridProportionParameter"); 
			doubleDescriptor.setMaxValue(1.0);
			doubleDescriptor.setMinValue(0.0);
			doubleDescriptor.setDefaultValue(0.7);
			this.optionsMap.put((object)doubleDescriptor.getName(), (object)doubleDescriptor);
			
			// Lookups must use this exact key, which has no option.layout.sugiyama prefix, unlike
			// the horizontal distance key.
			intDescriptor = factory.createIntPropertyDescriptor("minVerticalDistance"); 
			intDescriptor.setMaxValue(1000);
			intDescriptor.setMinValue(20);
			intDescriptor.setDefaultValue(60);
			this.optionsMap.put((object)intDescriptor.getName(), (object)intDescriptor);

			intDescriptor = factory.createIntPropertyDescriptor("option.layout.sugiyama.minHorizontalDistance"); 
			intDescriptor.setMaxValue(1000);
			intDescriptor.setMinValue(20);
			intDescriptor.setDefaultValue(60);
			this.optionsMap.put((object)intDescriptor.getName(), (object)intDescriptor);
		}

		/// <summary>
		/// Return iterator for all available options.
		/// </summary>
		/// <returns> iterator for all available options.</returns>
		public virtual java.util.Iterator getPropertyDescriptors()
		{
			if (this.optionsMap == null) 
			{
				this.initValues();
			}
			// HashMap iteration order is unspecified, so descriptors need not come back in the
			// order they were added.
			return this.optionsMap.values().iterator(); 
		}

		/// <summary>
		/// Return descriptor for one option.
		/// </summary>
		/// <param name="propertyName"> name of desired option </param>
		/// <returns> option's descriptor. </returns>
		public virtual com.tormera.modules.nlayout.adjustment.PropertyDescriptor getPropertyDescriptor(String propertyName)
		{
			if (this.optionsMap == null) 
			{
				this.initValues();
			}
			// A name that is not in the map gives null, and the cast passes that null through.
			return (com.tormera.modules.nlayout.adjustment.PropertyDescriptor) this.optionsMap.get((object)propertyName);
		}

		/// <summary>
		/// Return name of the layout.
		/// </summary>
		/// <returns> name of the layout.</returns>
		public virtual System.String getModuleNameDescriptor()
		{
			// This check calls initValues, which also clears and refills the options map.
			if (this.moduleNameDescriptor == null) 
			{
				this.initValues();
			}
			return this.moduleNameDescriptor;
		}

		private java.util.HashMap optionsMap;
		private System.String moduleNameDescriptor;
	}

}

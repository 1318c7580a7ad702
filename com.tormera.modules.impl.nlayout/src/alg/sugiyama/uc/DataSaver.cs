/*
 * Keeps each graph element's data object in a HashMap keyed by the element, so the data can be
 * replaced for a while and put back. Saving the same element again overwrites its earlier entry.
 * Entries are never removed, so the parameterless restoreData puts back every value ever saved.
 * Restoring an element that was never saved leaves its data as it is.
 */
using System;
using java.util;

using com.tormera.modules.nlayout.graph;

namespace com.tormera.modules.impl.nlayout.alg.sugiyama.uc
{
public class DataSaver
{
	private HashMap savedData;
	public DataSaver()
	{
		savedData = new HashMap();
	}
	
	public virtual void  saveData(GraphElement element)
	{
		savedData.put(element, element.getData());
	}
	
	public virtual void  saveAndNullData(GraphElement element)
	{
		savedData.put(element, element.getData());
		element.setData(null);
	}

	public virtual void  restoreData(GraphElement element)
	{
        if (savedData.containsKey(element))
		{
			element.setData(savedData.get(element));
		}
	}
	
	public virtual void  saveData(Iterator graphElements)
	{
		while (graphElements.hasNext())
		{
			this.saveData((GraphElement)graphElements.next());
		}
	}
	
	public virtual void  restoreData(Iterator graphElements)
	{
		while (graphElements.hasNext())
		{
			this.restoreData((GraphElement)graphElements.next());
		}
	}
	
	public virtual void  restoreData()
	{
		Iterator iter = this.savedData.keySet().iterator();
		while (iter.hasNext())
		{
            GraphElement element = (GraphElement) iter.next();
			element.setData(this.savedData.get(element));
		}
	}

	public new virtual System.Object MemberwiseClone()
	{
		System.Object retValue = base.MemberwiseClone();
		return retValue;
	}
}
}

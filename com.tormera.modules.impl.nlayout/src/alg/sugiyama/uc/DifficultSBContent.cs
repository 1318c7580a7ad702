/*
 * Wraps another GraphSubset and forwards every query to it. Elements added through it have their
 * data saved in the DataSaver and then replaced by the sb vertex. Elements removed through it get
 * their saved data back. replenish and set only forward, so elements entering that way keep their
 * own data.
 */
using java.util;

using com.tormera.modules.nlayout.identification;
using com.tormera.modules.nlayout.graph;

namespace com.tormera.modules.impl.nlayout.alg.sugiyama.uc
{
public class DifficultSBContent : GraphSubset
{
	private GraphSubset content;
	private Vertex sb;
	private DataSaver dataSaver;

	public DifficultSBContent(GraphSubset content, Vertex sb, DataSaver dataSaver)
	{
        this.content = null;
        this.sb = null;
        this.dataSaver = null;
		this.content  = content;
		this.sb = sb;
		this.dataSaver = dataSaver;
	}
	/// <summary>
	/// The loop covers the whole list after the fill, including entries that were already in it
	/// before the call. Those entries also get sb as their data, and their current data is saved
	/// first.
	/// </summary>
	public override void  addAllTo(ArrayList elements, sbyte someCase)
	{
		this.content.addAllTo(elements, someCase);
		for (int i = 0; i < elements.size(); i++)
		{
			this.saveAndSetSBdata((GraphElement) elements.get(i));
		}
	}
	
	/// <summary>
	/// Saving must happen before setData. Otherwise the DataSaver would record sb instead of the
	/// element's own data.
	/// </summary>
	private void  saveAndSetSBdata(GraphElement element)
	{
		this.dataSaver.saveData(element);
		element.setData(sb);
	}
	public override void  addTo(GraphElement element, sbyte someCase)
	{
		this.content.addTo(element, someCase);
		this.saveAndSetSBdata(element);
	}
	public override void  addTo(GraphElement element)
	{
		this.content.addTo(element);
		this.saveAndSetSBdata(element);
	}
	public override bool contains(GraphElementId elementId, sbyte someCase)
	{
		return this.content.contains(elementId, someCase);
	}
	public override GraphElement get(GraphElementId elementId, sbyte someCase)
	{
		return this.content.get(elementId, someCase);
	}
	public override Iterator get(sbyte someCase)
	{
		return this.content.get(someCase);
	}
	public override int getSize(sbyte someCase)
	{
		return this.content.getSize(someCase);
	}
	public override bool isInane(sbyte someCase)
	{
		return this.content.isInane(someCase);
	}
	public override bool isEmpty()
	{
		return this.content.isEmpty();
	}
	/// <summary>
	/// Data is restored after the removal. restoreData skips elements the DataSaver has never seen,
	/// so such an element keeps whatever data it has, sb included.
	/// </summary>
	public override void  removeFrom(GraphElement element, sbyte someCase)
	{
		this.content.removeFrom(element, someCase);
		this.dataSaver.restoreData(element);
	}

	public override void  replenish(GraphSubset replenisher)
	{
		this.content.replenish(replenisher);
	}
	public override void  set(ArrayList initArray, sbyte someCase)
	{
		this.content.set(initArray, someCase);
	}
}
}

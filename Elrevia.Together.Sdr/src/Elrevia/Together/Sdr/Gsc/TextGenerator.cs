using System.Collections;
using System.Text;
using Elrevia.SCI;
using Elrevia.Together.OpenAPI3.SDA;
using Elrevia.Together.Sdr.Gsc;

namespace Elrevia.Together.Sdr.Gsc
{
	/// <summary>
	/// The operation whose body text is being generated.
	/// </summary>
	internal class OperationBodyContext
	{
		internal OperationBodyContext(SciMethod operation)
		{
			Operation = operation;
		}

		internal SciMethod Operation { get; private set; }
	}
}

/// <summary>
/// Generates the text of a piece of an operation body: its children's texts in order.
/// </summary>
internal class TextGenerator : IOperationTextSource
{
	private ArrayList children = new ArrayList();

	internal void AddChild(IOperationTextSource child)
	{
		children.Add(child);
	}

	public virtual string getText(OperationBodyContext opBodyContext)
	{
		return GetChildrenText(opBodyContext);
	}

	internal string GetChildrenText(OperationBodyContext opBodyContext)
	{
		StringBuilder text = new StringBuilder();
		foreach (IOperationTextSource child in children)
		{
			string childText = child.getText(opBodyContext);
			if (childText != null)
				text.Append(childText);
		}
		return text.ToString();
	}

	public virtual SdaProcessingEvent getSdaProcessingEvent()
	{
		return null;
	}

	/// <summary>
	/// The classes the children refer to, each once.
	/// </summary>
	public virtual IEnumerable referencedClasses(SciNamespace currSciNamespace)
	{
		ArrayList classes = new ArrayList();
		foreach (IOperationTextSource child in children)
		{
			foreach (object referenced in child.referencedClasses(currSciNamespace))
			{
				if (!classes.Contains(referenced))
					classes.Add(referenced);
			}
		}
		return classes;
	}
}

/// <summary>
/// The text of a statement block of the diagram, around its children's text.
/// </summary>
internal class BlockTextGenerator : TextGenerator
{
	private SdaProcessingEvent processingEvent;

	internal BlockTextGenerator(SdaProcessingEvent processingEvent)
	{
		this.processingEvent = processingEvent;
	}

	public override SdaProcessingEvent getSdaProcessingEvent()
	{
		return processingEvent;
	}
}

using System;
using System.Collections;
using System.Windows.Forms;
using Elrevia.Together.OpenAPI3.Model.Elements;

/// <summary>
/// Options of the PIM to PSM transform. The transforms (transform table, bindings) are not part of
/// this build.
/// </summary>
internal class TransformOptionsDialog : Form
{
	public TransformOptionsDialog(object transforms, ArrayList items)
	{
		throw new NotSupportedException("The transform table is not part of this build.");
	}
}

/// <summary>
/// Transforms a platform-independent diagram into a platform-specific one. The transforms are not
/// part of this build.
/// </summary>
internal class TransformPimToPsmDialog : Form
{
	public TransformPimToPsmDialog(Element diagram, object transforms)
	{
		throw new NotSupportedException("The transform table is not part of this build.");
	}
}

/*
 * Writes the transform table to the user's Transforms.xml file as XML. Save builds a table root
 * stamped with the application version and nests transform, node, property, pattern and parameter
 * elements under it through the Write methods. Before saving it checks the file's read-only flag
 * and asks the user whether to clear it. It returns true only when the document was saved; a
 * read-only file the user won't unlock, or any exception, gives false.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Elrevia.Together.InternalAPI.Util.XmlUtil;

internal class TransformTableWriter
{
	private TransformTable table;

	public TransformTableWriter (TransformTable table)
	{
		this.table = table;
	}

	private string Location
	{
		get
		{
			return AppEnvironment.GetInstance ().GetUserFile ("Transforms.xml");
		}
	}

	public bool Save ()
	{
		var bResult = false;
		try
		{
			var sLocation = Location;
			var xmlDoc = new XDocument (sLocation, "table", "UTF-8");
			// Emptied first so the saved root holds only the transforms written below.
			xmlDoc.Root.Clear ();
			xmlDoc.Root.SetAttribute ("version", AppEnvironment.GetInstance().GetVersion());

			for (var i = 0; i < table.Size(); i++)
			{
				var transform = table.GetTransform(i);
				WriteTransform (xmlDoc.Root, transform);
			}

			if (File.Exists(sLocation))
			{
				var at = File.GetAttributes(sLocation);
				if ((at & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
				{
					var sMessage = PatternResources.GetString ("$dlg_pattern_orginizer_message_overwrite");
					var sTitle = PatternResources.GetString ("$dlg_pattern_orginizer_title_overwrite");
					var result = MessageBox.Show (sMessage,	sTitle,	MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					if (DialogResult.Yes == result)
					{
						// XOR clears the flag here because the check above found it set.
						File.SetAttributes (sLocation, at ^ FileAttributes.ReadOnly);
					}
				}

				// Read again since the user may have declined or the change may not have taken
				// effect; a file that is still read-only is left unsaved.
				at = File.GetAttributes(sLocation);
				if ((at & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
				{
					var sMessage = PatternResources.GetString ("$dlg_pattern_orginizer_message_not_saved");
					var sTitle = PatternResources.GetString ("$dlg_pattern_orginizer_title_not_saved");
					MessageBox.Show (sMessage, sTitle, MessageBoxButtons.OK, MessageBoxIcon.Question);
					return bResult;
				}
			}

			xmlDoc.Save();
			bResult = true;
		}
		catch (Exception) {}
		return bResult;
	}

	private void WriteTransform (XDocNode nodeTable, Transform transform)
	{
		var nodeTransform = nodeTable.AddNode ("transform");
		nodeTransform.SetAttribute ("name", transform.GetName());
		nodeTransform.SetAttribute("language", transform.GetLanguage());
		for (var i = 0; i < transform.NodeMappingSize(); i++)
		{
			var nodeMapping = transform.GetNodeMapping(i);
			WriteNodeMapping (nodeTransform, nodeMapping);
		}
	}
	
	private void WriteNodeMapping (XDocNode nodeTransform, TransformNode mapping)
	{
		var nodeMapping = nodeTransform.AddNode ("node");
		nodeMapping.SetAttribute("metaclass", mapping.GetMetaclass());
		for (var i = 0; i < mapping.GetConditionsSize(); i++)
		{
			var condition = mapping.GetCondition (i);
			var nodeProperty = nodeMapping.AddNode ("property");
			nodeProperty.SetAttribute ("name", condition.GetName());
			nodeProperty.SetAttribute ("value", condition.GetValue());
		}

		// A mapping without a pattern is written with its conditions only.
		if (mapping.GetPattern() != null)
		{
			WritePattern (nodeMapping, mapping.GetPattern());
		}
	}
	
	private void WritePattern (XDocNode nodeMapping, PatternBinding pattern)
	{
		var nodePattern = nodeMapping.AddNode ("pattern");
		// The upid and each name/value pair are the data TransformExecutor uses to find and fill
		// the pattern.
		nodePattern.SetAttribute ("upid", pattern.GetUPID());
		for (var i = 0; i < pattern.NameValuePairSize(); i++)
		{
			var pair = pattern.GetNameValuePair (i);
			var nodeParam = nodePattern.AddNode ("parameter");
			nodeParam.SetAttribute ("name", pair.GetName());
			nodeParam.SetAttribute ("value", pair.GetValue());
		}
	}
}

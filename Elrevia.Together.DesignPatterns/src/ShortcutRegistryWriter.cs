/*
 * Writes the organizer's shortcut tree to the user's ShortcutRegistry.xml, replacing the root's
 * previous children and stamping the application version. Each shortcut becomes a nested element
 * with id, name, type, visible and, for Pattern nodes only, upid. An existing read-only file is
 * overwritten only if the user agrees in a Yes/No dialog.
 */
using System;
using System.Windows.Forms;
using Elrevia.Together.InternalAPI.Util.XmlUtil;
using Elrevia.Together.DesignPatterns.InternalAPI.Registry;

internal class ShortcutRegistryWriter
{
	private PatternOrganizer m_objRegistry;

	public ShortcutRegistryWriter(PatternOrganizer objRegistry)
	{
		m_objRegistry = objRegistry;
	}
	
	public bool Save()
	{
		bool bResult = false;
		try 
		{
			string sFileName = this.GetFileName();
			XDocument objDoc = new XDocument(sFileName, "shortcuts", "UTF-8");
			objDoc.Root.Clear();				
			objDoc.Root.SetAttribute("version", AppEnvironment.GetInstance().GetVersion() );
			
			int i= 0;
			for( ; i < m_objRegistry.Root.Count; ++ i )
			{
				PatternShortcut objShortcut = m_objRegistry.Root[ i ] as PatternShortcut;
				this.WriteShortcut(objDoc.Root, objShortcut);
			}
			
			if(System.IO.File.Exists( sFileName ))
			{
				System.IO.FileAttributes objAttrs = 
					System.IO.File.GetAttributes(sFileName);
				if( ( objAttrs & System.IO.FileAttributes.ReadOnly )== 
					System.IO.FileAttributes.ReadOnly )
				{
					string sMessage = PatternResources.GetString("$dlg_pattern_orginizer_message_overwrite");
					string sTitle = PatternResources.GetString("$dlg_pattern_orginizer_title_overwrite");
					DialogResult objResult = MessageBox.Show( sMessage, sTitle,
						MessageBoxButtons.YesNo, MessageBoxIcon.Question );
					if( DialogResult.Yes == objResult	)
					{
						// XOR clears just the read-only bit here, because the test above has shown
						// it is set.
						System.IO.File.SetAttributes( sFileName,
							objAttrs ^ System.IO.FileAttributes.ReadOnly );
					}
				}
				// Attributes are read again so that a declined prompt returns false without
				// touching the file.
				objAttrs = System.IO.File.GetAttributes(sFileName);
				if( ( objAttrs & System.IO.FileAttributes.ReadOnly )==
					System.IO.FileAttributes.ReadOnly ) 
				{
					return bResult;
				}
			}

			objDoc.Save();
			bResult = true;
		}
		catch(Exception)
		{
		}
		return bResult;
	}

	private void WriteShortcut(XDocNode objParent, PatternShortcut objShortcut)
	{
		XDocNode objShortcutElement = objParent.AddNode( "shortcut" );
		// ShortcutRegistryReader ignores this id and assigns a new one on load.
		objShortcutElement.SetAttribute( "id", objShortcut.Id.ToString() );
		objShortcutElement.SetAttribute( "name", objShortcut.Name );
		objShortcutElement.SetAttribute( 
			"type", PatternNameMap.GetShortcutTypeName( objShortcut.Type ) );
		if ( PatternShortcutType.Pattern == objShortcut.Type )
		{
			objShortcutElement.SetAttribute( "upid", objShortcut.UPID );
		}
		objShortcutElement.SetAttribute( 
			"visible", PatternNameMap.GetBoolName( objShortcut.Visible ) );

		int j= 0;

		for( ; j< objShortcut.Count; j++ )
		{
			PatternShortcut objSubShortcut = objShortcut[ j ] as PatternShortcut;
			// Children are written depth first inside their parent's element, matching the nesting
			// ShortcutRegistryReader walks.
			this.WriteShortcut( objShortcutElement, objSubShortcut );
		}
	}

    string GetFileName()
	{
		return AppEnvironment.GetInstance().GetUserFile("ShortcutRegistry.xml");
	}
}

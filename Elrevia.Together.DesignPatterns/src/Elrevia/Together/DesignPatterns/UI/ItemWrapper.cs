/*
 * Wraps a registry item so that its fields can be shown as read-only strings, with UI category and
 * description attributes on most of them. Name, UPID, Parent and Path pass through unchanged. The
 * other properties build a resource key from a fixed prefix plus the item's value and return the
 * text that PatternResources gives for that key. List fields are split on commas or semicolons,
 * and each trimmed token is looked up on its own. The results are joined with commas. Every getter
 * reads the wrapped item on each call, so nothing is cached.
 */
#region Using directives
using System;
using System.Text;
using System.Windows.Forms;
using Elrevia.Together.DesignPatterns.Core;
using Elrevia.Together.DesignPatterns.Core.Globalization;
using Elrevia.Together.DesignPatterns.Core.UI;
using Elrevia.Together.DesignPatterns.InternalAPI.Registry;
using System.ComponentModel;
#endregion

namespace Elrevia.Together.DesignPatterns.UI
{
	public class ItemWrapper : GlobalizedObject
	{
		/// <summary>
		/// Set once by the constructor and never replaced. The constructor does not check for null,
		/// so a null item makes every getter throw.
		/// </summary>
		private IRegistryItem item;
    
		#region Internals

		internal ItemWrapper( IRegistryItem item )
		{
			this.item = item;
		}
		
		#endregion

		#region GlobalizedObject overrides

		/// <summary>
		/// Overrides GlobalizedObject to give the key prefix for this class's own globalized
		/// resource strings.
		/// </summary>
		public override string GetPrefix() { return "$pattern_registry_item_"; }
		
		#endregion
		

    #region Properties
		
		[ CategoryAttribute( "General" ) ]
		public string Name
		{
			get { return item.Name; }
		}

		[ CategoryAttribute( "General" ) ]
		public string Goal
		{
			// Goal, Type and Category use one scheme: a value X becomes the key "$pattern_goal_X"
			// (or the type or category prefix).
			get { return PatternResources.GetString( "$pattern_goal_" + item.Goal ); }
		}

		[ CategoryAttribute( "General" ) ]
		public string Type
		{
			get { return PatternResources.GetString( "$pattern_type_" + item.Type ); }
		}

		[ CategoryAttribute( "General" ) ]
		public string Category
		{
			get { return PatternResources.GetString( "$pattern_category_" + item.Category ); }
		}

		[ CategoryAttribute( "General" ) ]
		public string Language
		{
			get 
			{ 
				// For example, "A; B" splits into "A" and " B", which trim to "A" and "B" and come
				// back as the two translations joined by ",". A leading empty token adds nothing,
				// because the comma is written only once the builder already has text.
				string[] tokens = item.Language.Split(new char[] {',',';'});
				StringBuilder sb = new StringBuilder();
				for(int i=0; i<tokens.Length; i++)
				{
					string trimmedToken = tokens[i].Trim();
					if(sb.Length > 0)
						sb.Append(",");
					if(trimmedToken.Length > 0)
						sb.Append(PatternResources.GetString("$pattern_language_"+trimmedToken));
				}
				return sb.ToString(); 
			}
		}

		[ CategoryAttribute( "General" ) ]
		public string UPID
		{
			get { return item.UPID; }
		}

		[ CategoryAttribute( "General" ) ]
		public string Parent
		{
			get { return item.Parent; }
		}

		[ DescriptionAttribute( "File name" ) ]
		public string Path
		{
			get { return item.Path; }
		}

		public string IsLanguageSpecific
		{
			// A boolean picks the key ending in _1 for true and _0 for false; IsDefault and
			// Enabled follow the same pattern.
			get { return item.IsLanguageSpecific ? 
                PatternResources.GetString( "$pattern_isLanguageSpecific_1" ) : 
                PatternResources.GetString( "$pattern_isLanguageSpecific_0" ); }
		}
        
		public string IsDefault
		{
			get { return item.IsDefault ? 
                PatternResources.GetString( "$pattern_isDefault_1" ) : 
                PatternResources.GetString( "$pattern_isDefault_0" ); }
		}

		public string Enabled
		{
			get { return item.Enabled ? 
                PatternResources.GetString( "$pattern_enabled_1" ) : 
                PatternResources.GetString( "$pattern_enabled_0" ); }
		}

		[ DescriptionAttribute( "Diagram Metaclasses" ) ]
		public string Diagram
		{
			get
			{ 
				// Works like Language, but uses the diagram key prefix for each token.
				string[] tokens = item.Diagram.Split( new char[] { ',', ';' } );
				StringBuilder sb = new StringBuilder();
				for (int i = 0; i < tokens.Length; i++) 
				{
					string trimmedToken = tokens[i].Trim();
					if (sb.Length > 0)
						sb.Append( "," );
					if (trimmedToken.Length > 0)
						sb.Append ( PatternResources.GetString( "$pattern_diagram_" + trimmedToken ) );
				}
				
				return sb.ToString(); 
			}
		}

		[ DescriptionAttribute( "Shape Types" ) ]
		public string ShapeType
		{
			get 
			{ 
				string[] tokens = item.ShapeType.Split( new char[] { ',', ';' } );
				StringBuilder sb = new StringBuilder();
				for (int i = 0; i < tokens.Length; i++) 
				{
					string trimmedToken = tokens[i].Trim();
					if (sb.Length > 0)
						sb.Append( "," );
					if (trimmedToken.Length > 0)
						sb.Append ( PatternResources.GetString( "$pattern_shapetype_" + trimmedToken ) );
				}
				
				return sb.ToString(); 
			}
		}

		[ DescriptionAttribute( "Created Types" ) ]
		public string CreatedShapeType
		{
			get 
			{ 
				// Uses the same "$pattern_shapetype_" prefix as ShapeType, so both properties
				// share one set of translated strings.
				string[] tokens = item.CreatedShapeType.Split( new char[] { ',', ';' } );
				StringBuilder sb = new StringBuilder();
				for (int i = 0; i < tokens.Length; i++) 
				{
					string trimmedToken = tokens[i].Trim();
					if (sb.Length > 0)
						sb.Append( "," );
					if (trimmedToken.Length > 0)
						sb.Append ( PatternResources.GetString( "$pattern_shapetype_" + trimmedToken ) );
				}
				
				return sb.ToString(); 
			}
		}

    #endregion
	}
}

// Stands in for the platform parts the requirements plug-in (CaliberRmTgNet) calls beyond the others' stubs:
// the IDE-style menu item with no handler, the int forms of action resources and use areas, the
// selection event codes, the icon keys' further fields, an element's icon, the model's element
// lookup, and a multi-valued property whose values can be
// changed and removed.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.InternalAPI.UI
{
	public partial class VsStyleMenuItem
	{
		public VsStyleMenuItem(string text) : base(text) { }
	}
}

namespace Elrevia.Together.OpenAPI3.Actions
{
	public partial class ActionUIResource
	{
		/// <summary>The resource by its number: 0 text, 1 description, 2 image.</summary>
		public static explicit operator ActionUIResource(int number) { return new ActionUIResource[] { Text, Description, Image }[number]; }
	}

	public partial class ActionUseArea
	{
		/// <summary>The use area by its number: 0 menu, 1 main menu, 2 context menu, 3 toolbox, 4 browser, 5 diagram.</summary>
		public static explicit operator ActionUseArea(int number) { return new ActionUseArea[] { MENU, MainMenu, ContextMenu, Toolbox, Browser, Diagram }[number]; }
	}
}

namespace Elrevia.Together.OpenAPI3.Notify
{
	/// <summary>Message codes of the SELECTION_EVENT category.</summary>
	public enum SELECTION_EVENTS { CHANGED }
}

namespace Elrevia.Together.OpenAPI3.Resources
{
	public partial class ResourceKey
	{
		public string Stereotype { get; set; }
		public string Orientation { get; set; }
		public string Shortcut { get; set; }
		public string Viewtype { get; set; }
	}

	public partial interface IResourceManager
	{
		Bitmap GetBitmap(Element element, BitmapType type);
	}
}

namespace Elrevia.Together.Core.Resources
{
	using Elrevia.Together.OpenAPI3.Resources;

	public partial class ResourceManager
	{
		private readonly Hashtable m_elementBitmaps = new Hashtable();

		/// <summary>The image named after the element's metaclass in the core resources, one per metaclass (a blank placeholder when there is none).</summary>
		public Bitmap GetBitmap(Element element, BitmapType type)
		{
			string metaclass = element.getUniqueName().getMetaclass();
			lock (m_elementBitmaps)
			{
				Bitmap bitmap = m_elementBitmaps[metaclass] as Bitmap;
				if (bitmap == null)
					m_elementBitmaps[metaclass] = bitmap = CoreResourceProvider().GetBitmap(metaclass);
				return bitmap;
			}
		}
	}
}

namespace Elrevia.Together.OpenAPI3.Model.Elements
{
	public partial interface Model
	{
		Element findElement(int id);
	}
}

namespace Elrevia.Together.OpenAPI3.Model.Elements
{
	using System.Text.RegularExpressions;
	using Elrevia.Together.OpenAPI3.Model.Enums;

	public partial class Entity
	{
		/// <summary>
		/// The values of a multi-valued property ("key[N]", sub-properties "key[N].sub"), each one bound
		/// to its element so that it can be changed; a value set to null is passed over.
		/// </summary>
		public new PropertyEnumeration properties(string key)
		{
			Regex pattern = new Regex("^" + Regex.Escape(key) + @"\[(\d+)\](\.(.*))?$");
			SortedList byIndex = new SortedList();
			foreach (DictionaryEntry e in m_properties)
			{
				Match m = pattern.Match((string)e.Key);
				if (!m.Success || e.Value == null)
					continue;
				int n = int.Parse(m.Groups[1].Value);
				Property p = (Property)byIndex[n];
				if (p == null)
					byIndex[n] = p = new Property(this, key + "[" + n + "]", getPropertyValue(key + "[" + n + "]"));
				if (m.Groups[2].Success)
					p.m_sub[m.Groups[3].Value] = e.Value;
			}
			return new PropertyList(new ArrayList(byIndex.Values));
		}
	}
}

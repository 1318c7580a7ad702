/*
 * Immutable description of a use case with a name, explanation, ID and optional parent, used to
 * build use case diagrams.
 */
using System;

namespace CaliberRmTgNet
{
	/// <summary>
	/// hierarchical information about a usecase
	/// </summary>
	public class UseCaseInfo
	{		
		private string name;
		private string explanation;
		private string id;
		private UseCaseInfo parent;

		public UseCaseInfo(string Name, string Explanation, string Id, UseCaseInfo Parent)
		{
			this.name = Name;
			this.explanation = Explanation;
			this.id = Id;
			this.parent = Parent;
		}

		public string Name
		{
			get { return this.name; }
		}

		public string Explanation
		{
			get { return this.explanation; }
		}

		public string Id 
		{
			get { return this.id; }
		}

		public UseCaseInfo Parent
		{
			get { return this.parent; }
		}

		public override string ToString()
		{
			return this.Name;
		}

		/// <summary>
		/// Equality ignores Id and compares Parent by reference, so equal name and explanation
		/// under the same parent object count as one use case.
		/// </summary>
		public override bool Equals(object o)
		{
			if(null == o || !(o is UseCaseInfo))
				return false;
			UseCaseInfo ptr = o as UseCaseInfo;
			return object.Equals(ptr.Name, this.Name)
				&& object.Equals(ptr.Explanation, this.Explanation)
				&& ptr.Parent == this.Parent;
		}

		/// <summary>
		/// Parent adds only a fixed 37 when present, keeping the hash consistent with the reference
		/// comparison in Equals, so equal objects hash alike.
		/// </summary>
		public override int GetHashCode()
		{
			int hashcode = 17;
			if (null != this.Name)
				hashcode += this.Name.GetHashCode() * 37;
			if (null != this.Explanation)
				hashcode += this.Explanation.GetHashCode() * 37;
			if (null != this.Parent)
				hashcode += 37;
			return hashcode;
		}
	}
}

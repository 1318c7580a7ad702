///business/core/pattern/template
using System.Text;
using System.Collections;

namespace Elrevia.Together.DesignPatterns.Core.Template
{
	public class MembersParser
	{
		private string m_text;	
		public MembersParser(string text)
			{	m_text = text;}
			
		/// <summary>
		/// The text is parsed again on each read of this property.
		/// </summary>
		public string[] Members
			{	get{ return GetMembers();}}
				
		/// <summary>
		/// Splits the text into top-level members: a member ends at a ';' outside braces or at the
		/// '}' that closes the outermost brace, so "int a; void f() { if(x){} }" gives "int a;" and
		/// "void f() { if(x){} }". A ';' inside braces does not split, and any trailing text with
		/// no terminator becomes the last member.
		/// </summary>
		private string[] GetMembers()
		{
			ArrayList a1 = new ArrayList();
			StringBuilder buff = new StringBuilder();
			int state = 0;
			int numBracket = 0;
			for(int i=0; i<m_text.Length; i++ )
			{
				char c = m_text[i];
				switch(state)
				{
					case 0: //outside braket
						if(c == '{')
						{	state = 1;	numBracket = 1;}
						else if(c == ';')
						{
							buff.Append(c);
							a1.Add(buff.ToString());
							buff.Length = 0;
							continue;
						}
						break;
					case 1: //inside  a brace
						if(c == '{')
							numBracket++;
						else if(c == '}')
						{
							numBracket--;
							if(numBracket == 0)
							{
								state = 0;
								buff.Append(c);
								a1.Add(buff.ToString());
								buff.Length = 0;
								continue;
							}
						}
						break;
				}
				// Whitespace is dropped only before a member's first character; inside a member it
				// is kept.
				if(buff.Length == 0)
				{
					if(c!=' ' && c !='\t' && c !='\n' && c != '\r')
						buff.Append(c);
				}
				else
				{
					buff.Append(c);
				}
			}
			if(buff.Length > 0)
				a1.Add(buff.ToString());
			string[] members = new string[a1.Count];
			for(int i=0; i< a1.Count; ++i)
			{
				members[i] = a1[i] as string;
			}
			return members;
		}			
	}
}

/*
 * Turns help-style HTML into plain text: keeps the part inside <HTML>…</HTML>, turns the
 * two-character sequence \n and <p> into line breaks, and joins an <H3> title to the trimmed body
 * with a newline.
 */
using System;

namespace Elrevia.Together.DesignPatterns.Model.Utils
{
public class HtmlUtil
{
	public static string convertHtmlText(string html)
	{
	  int start=html.IndexOf("<HTML>");
	  int end=html.IndexOf("</HTML>");
		if(start<0)
			start=0;
		else
      start+=6;
	  if(end<0)
		end=html.Length;
	  html=html.Substring(start,end-start);
	  html=html.Replace("\\n","\n");
	  html=html.Replace("<p>","\n");
	  html=html.Replace("</p>","");
	  start=html.IndexOf("<H3>");
	  end=html.IndexOf("</H3>");
	  if(start>=0 && end>start)
	  {
		string title=html.Substring(start+4,end-start-4);
		string body=html.Substring(end+5).Trim();
		if(body.StartsWith("\n"))
		  return title+body;
		else
		  return title+"\n"+body;
	  }
	  else
	    return html;
	}
}
}

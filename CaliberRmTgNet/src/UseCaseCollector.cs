/*
 * Walks requirement tree nodes and turns each RequirementNode into a UseCaseInfo holding its Name,
 * a plain-text Desc and its ID, linked to the info of its parent node. OnNode reads those fields
 * from CaliberClient, converts the HTML description to text, and records the result both in a list
 * and in a node-to-info table. The parent link comes from that table, so a parent must be visited
 * before its children. GetUseCases returns the infos in visit order.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using CaliberRmTgNet;

class UseCaseCollector : ITreeNodeFilter
{
    private ArrayList mUseCases = new ArrayList();
    /// <summary>
    /// Maps each visited RequirementNode to its UseCaseInfo, so children visited later can find
    /// their parent's info.
    /// </summary>
    private Hashtable mParents = new Hashtable();

    private string mExplString=null;

    /// <summary>
    /// When true, descriptions go straight to StripHtml; when false, UseXSLT is tried first.
    /// </summary>
    private bool useTags = true;
    private bool showDebugInfo=false;
    public bool OnNode(TreeNode Node)
    {
        if (!(Node is RequirementNode))
            return false;
        RequirementNode lReqNode = Node as RequirementNode;

        CaliberClient lMfg = CaliberClient.GetInstance();
        SettingsStore lAttrs = lMfg.GetRequirementFields(lReqNode.ReqIdentifier, new String[] { "Name", "Desc", "ID" });
        // An unreadable node adds no entry, so its children find no parent info.
        if (lAttrs == null)
            return false; // can't get attrs
        String lUCName = lAttrs.GetAttribute("Name");
        String lUCExpl = lAttrs.GetAttribute("Desc");
        if(showDebugInfo) mExplString = " EXPLANATION="+lUCExpl;

        try
        {
            if (useTags)
            {
                lUCExpl = StripHtml(lUCExpl);
            }
            else
            {
                lUCExpl = UseXSLT(lUCExpl);
            }
            if(showDebugInfo) mExplString = " EXPLANATION1="+lUCExpl;
        }
        catch (System.Exception)
        {
            // Any exception from the first conversion, such as non-well-formed XML in UseXSLT,
            // falls back to tag stripping; if that throws too, the description is empty.
            try
            {
                lUCExpl = StripHtml(lUCExpl);
                if(showDebugInfo) mExplString = " EXPLANATION2="+lUCExpl;
            }
            catch (System.Exception)
            {
                lUCExpl = "";
                if(showDebugInfo) mExplString = " EXPLANATION3="+lUCExpl;
            }
        }
        if(showDebugInfo)System.Windows.Forms.MessageBox.Show(mExplString, "Test Explanation(6.0). ReqCommand.OnNode" , System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);

        String lExtId = lAttrs.GetAttribute("ID");

        // Hashtable yields null for a missing key, so a node whose parent was not recorded gets a
        // null parent info.
        UseCaseInfo lUCInfo = (UseCaseInfo)mParents[lReqNode.Parent];
        UseCaseInfo lMyInfo = new UseCaseInfo(lUCName, lUCExpl, lExtId, lUCInfo);

        mUseCases.Add(lMyInfo);
        mParents[lReqNode] = lMyInfo;
        // Returns false for every node, the value RequirementNodeFinder uses to continue.
        return false;
    }
    public UseCaseInfo[] GetUseCases()
    {
        return (UseCaseInfo[])mUseCases.ToArray(typeof(UseCaseInfo));
    }
    /// <summary>
    /// Writes the fragment raw inside a root element, parses it as XML and applies a text-output
    /// stylesheet; parsing throws when the fragment is not well-formed, for example an unclosed br
    /// tag.
    /// </summary>
    private string UseXSLT(String html)
    {
        // Line breaks go around br and table and after paragraphs, headings and div; rows are
        // split by a blank line; list items get four spaces per enclosing list, bullets cycling *,
        // o, + by depth, and numbers in ordered lists; images become {Image: alt}, or the src when
        // alt is empty.
        string style = @"<xsl:stylesheet xmlns:xsl=""http://www.w3.org/1999/XSL/Transform"" version=""1.0"">
     <xsl:output method=""text"" omit-xml-declaration=""yes"" indent=""no""/>
<xsl:param name=""keepImage"" select=""'1'"" />
<xsl:variable name=""new_line"" select=""'&#xA;'"" />
<xsl:template match=""br | table "">
     <xsl:value-of select=""$new_line"" />
     <xsl:apply-templates/>
     <xsl:value-of select=""$new_line"" />
</xsl:template>
<xsl:template match=""p | ht | h6 | h5 | h4 | h3 | h2 | h1 | div"">
     <xsl:apply-templates/>
     <xsl:value-of select=""$new_line"" />
</xsl:template>
<xsl:template match=""td/p | td/br"">
     <xsl:if test=""not(preceding-sibling::p)"">
          <xsl:value-of select=""$new_line"" />
     </xsl:if>
     <xsl:apply-templates/>
     <xsl:value-of select=""$new_line"" />
</xsl:template>
<xsl:template match=""td"">
     <xsl:if test=""preceding-sibling::td"">
               <xsl:value-of select=""$new_line"" />
     </xsl:if>
     <xsl:apply-templates/>
</xsl:template>
<xsl:template match=""tr"">
     <xsl:apply-templates/>
     <xsl:if test=""following-sibling::tr"">
          <xsl:value-of select=""$new_line"" />
          <xsl:value-of select=""$new_line"" />
     </xsl:if>
</xsl:template>
<xsl:template match=""ul"">
     <xsl:apply-templates/>
     <xsl:if test=""count(ancestor::ul | ancestor::ol) = 0"">
          <xsl:value-of select=""$new_line"" />
     </xsl:if>
</xsl:template>
<xsl:template match=""ol"">
     <xsl:apply-templates/>
     <xsl:if test=""count(ancestor::ul | ancestor::ol) = 0"">
          <xsl:value-of select=""$new_line"" />
     </xsl:if>
</xsl:template>
<!-- Called for each unordered list item in the HTML -->
<xsl:template match=""ul/li"">
     <xsl:if test=""name(../..) = 'li' or name(../..) = 'ul' or position() &gt; 1"">
          <xsl:value-of select=""$new_line"" />
     </xsl:if>
     <!-- indent item proper number of spaces -->
     <xsl:call-template name = ""indent_list_item"" />
     <xsl:choose>
          <xsl:when test=""count(ancestor::ul) mod 3 = 1"">
               <xsl:text>* </xsl:text>
          </xsl:when>
          <xsl:when test=""count(ancestor::ul) mod 3 = 2"">
               <xsl:text>o </xsl:text>
          </xsl:when>
          <xsl:otherwise>
               <xsl:text>+ </xsl:text>
          </xsl:otherwise>
     </xsl:choose>
     <xsl:apply-templates/>
</xsl:template>
<!-- Called for each ordered list item in the HTML -->
<xsl:template match=""ol/li"">
     <xsl:if test=""name(../..) = 'li' or name(../..) = 'ul' or name(../..) = 'ol' or position() &gt; 1"">
          <xsl:value-of select=""$new_line"" />
     </xsl:if>
     <!-- indent item proper number of spaces -->
     <xsl:call-template name = ""indent_list_item"" />
    <xsl:number/><xsl:text>. </xsl:text><xsl:apply-templates/>
</xsl:template>
<xsl:template name=""indent_list_item"">
     <!-- Indent four spaces for each level of indention -->
     <xsl:for-each select=""ancestor::ul | ancestor::ol"">
          <xsl:text>    </xsl:text>
     </xsl:for-each>
</xsl:template>
<xsl:template match=""img"">
     <xsl:choose>
     <xsl:when test=""$keepImage = '1'"">
               <xsl:text>{Image: </xsl:text>
               <xsl:choose>
               <!-- If the ""alt"" attribute exits and has a value then use it...  -->
               <xsl:when test=""string-length(@alt)"">
                         <xsl:value-of select=""@alt""/>
                    </xsl:when>
                    <!-- ...otherwise, use the value of the ""src"" attribute -->
                    <xsl:otherwise>
                         <xsl:value-of select=""@src""/>
                    </xsl:otherwise>
               </xsl:choose>
               <xsl:text>}</xsl:text>
          </xsl:when>
          <xsl:otherwise>
               <xsl:text></xsl:text>
          </xsl:otherwise>
     </xsl:choose>
     <xsl:apply-templates/>
</xsl:template>
</xsl:stylesheet>";

        System.IO.StringReader sr = new System.IO.StringReader(style);
        System.IO.StringWriter sw1 = new System.IO.StringWriter();
        System.Xml.XmlTextWriter xw = new System.Xml.XmlTextWriter(sw1);
        System.IO.StringWriter sw2 = new System.IO.StringWriter();

        //
        // First transform to turn all RichText tags and http-links into something
        // that doesn't require fancy parsing using stylesheets.
        //
        System.Xml.Xsl.XslTransform xslt = new System.Xml.Xsl.XslTransform();
    
        // WriteRaw adds the HTML unescaped, so its tags become child elements of root when the
        // text is parsed.
        xw.WriteStartDocument(true);
        xw.WriteStartElement("root");
        xw.WriteRaw(html);
        xw.WriteEndElement();
        xw.WriteEndDocument();
        xw.Close();

        System.IO.StringReader srT = new System.IO.StringReader(sw1.ToString());
        System.Xml.XPath.XPathDocument doc =  new System.Xml.XPath.XPathDocument(srT);
        xslt.Load((System.Xml.XmlReader) new System.Xml.XmlTextReader(sr));

        // With text output only element text and the inserted breaks, bullets and numbers remain.
        xslt.Transform(doc, null, sw2);
        return sw2.ToString();
    }
    /// <summary>
    /// Converts HTML to text without parsing: keeps only body content when both body tags exist,
    /// maps p, br and tr to newlines and td to tabs, removes the remaining tags, then decodes
    /// entities; null comes back as null.
    /// </summary>
    public string StripHtml(String html)
    {
        String s = html;
        if (s != null)
        {
            int startTag = html.IndexOf("<body>");
            int endTag = html.IndexOf("</body>");
            // The end tag must not precede the end of the start tag, so the Substring length is
            // never negative; otherwise the whole string is kept.
            if (startTag >= 0 && endTag >= 0 && endTag >= startTag + 6)
                s = html.Substring(startTag + 6, endTag - (startTag + 6));
            // Replace is case-sensitive, so only these exact attribute-free spellings are mapped.
            s = s.Replace("<p>", "\n");
            s = s.Replace("</p>", "\n");
            s = s.Replace("<br>", "\n");
            s = s.Replace("<tr>", "\n");
            s = s.Replace("<td>", "\t");
            s = s.Replace("<\\t>", "\t");
            s = s.Replace("<\\n>", "\n");
            int prevLen;
            // Each pass removes the first <...> pair; the loop ends when no '<' is left or a '<'
            // has no later '>', leaving the rest untouched.
            while (true)
            {
                prevLen = s.Length;
                int firstTagIndex = s.IndexOf('<');
                if (firstTagIndex < 0)
                    break;
                int nextTagIndex = s.IndexOf('>', firstTagIndex);
                if (nextTagIndex < 0)
                    break;
                // A tag inside the text becomes one space, and one at the start or end vanishes:
                // "<b>x</b>y" gives "x</b>y", then "x y".
                s = (firstTagIndex > 0 ? s.Substring(0, firstTagIndex) : "") +
                    (firstTagIndex > 0 && nextTagIndex + 1 < prevLen ? " " : "") +
                    (nextTagIndex + 1 < prevLen ? s.Substring(nextTagIndex + 1) : "");
            }
            // "&nbsp;" is replaced before "&nbsp" so that no stray ";" is left behind. "&gt" and
            // "&lt" are decoded only after tag removal, so decoded brackets are not stripped as
            // tags.
            s = s.Replace("&nbsp;", " ");
            s = s.Replace("&nbsp", " ");
            s = s.Replace("&gt;", ">");
            s = s.Replace("&gt", ">");
            s = s.Replace("&lt;", "<");
            s = s.Replace("&lt", "<");
        }
        return s;
    }
}

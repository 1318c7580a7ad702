<?xml version="1.0" encoding="utf-8"?>
<!--
  Turns the exported model (model.xml) into HTML pages. Each page is a gd:document element that
  the generator's writer saves under its href, relative to the output folder: index.html (frames),
  overview-frame.html, overview-summary.html, index-all.html, and per package
  <folder>/package-summary.html, per classifier <folder>/<Outer.Name>.html, per diagram
  <folder>/<file>.html, and with the navigation tree and images the page of its image frame,
  <folder>/doc-files/<file>.html; package-summary.html in the root for the elements of diagrams that
  lie in no package. Folders follow the package names with dots as slashes.
-->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
    xmlns:gd="urn:elrevia:gendoc:redirect" exclude-result-prefixes="gd">

  <xsl:output method="xml" indent="yes" encoding="utf-8"/>

  <xsl:param name="outdir"/>
  <xsl:param name="navigation" select="false()"/>
  <xsl:param name="images" select="false()"/>
  <xsl:param name="scope_param" select="'all'"/>
  <xsl:param name="root_element_name_param"/>
  <xsl:param name="lang" select="'en'"/>
  <xsl:param name="literals"/>
  <xsl:param name="tree_param" select="true()"/>
  <xsl:param name="index_param" select="true()"/>
  <xsl:param name="use_param" select="true()"/>
  <xsl:param name="help_param" select="false()"/>
  <xsl:param name="navbar_param" select="true()"/>
  <xsl:param name="split_param" select="false()"/>
  <xsl:param name="title_param" select="'Generated Documentation'"/>
  <xsl:param name="doctitle_param"/>
  <xsl:param name="header_param"/>
  <xsl:param name="footer_param"/>
  <xsl:param name="bottom_param"/>

  <xsl:variable name="classifiers" select="'|Class|Interface|Struct|Enum|Delegate|Module|'"/>
  <xsl:variable name="operations" select="'|Operation|Constructor|Destructor|Indexer|Operator|'"/>

  <xsl:key name="by-id" match="element" use="@id"/>
  <xsl:key name="shown" match="reference" use="@entity"/>
  <!-- Elements a diagram shows that have no page of their own (no package, classifier, diagram or link). -->
  <xsl:variable name="unpaged" select="//element[not(@source) and key('shown', @id) and not(@metaclass='Package' or contains($classifiers, concat('|', @metaclass, '|')) or contains(@metaclass, 'Diagram'))]"/>

  <xsl:template match="/model">
    <gendoc>
      <gd:document href="index.html">
        <html>
          <head><title><xsl:value-of select="$title_param"/></title></head>
          <frameset cols="25%,75%">
            <frame src="overview-frame.html" name="packageListFrame"/>
            <frame src="overview-summary.html" name="classFrame"/>
          </frameset>
        </html>
      </gd:document>
      <gd:document href="overview-frame.html">
        <xsl:call-template name="page">
          <xsl:with-param name="up" select="''"/>
          <xsl:with-param name="title" select="$title_param"/>
          <xsl:with-param name="body">
            <p><a href="overview-summary.html" target="classFrame"><xsl:value-of select="$root_element_name_param"/></a></p>
            <xsl:for-each select="//element[@metaclass='Package']">
              <xsl:sort select="@name"/>
              <xsl:call-template name="link">
                <xsl:with-param name="e" select="."/>
                <xsl:with-param name="up" select="''"/>
                <xsl:with-param name="target" select="'classFrame'"/>
              </xsl:call-template>
              <br/>
            </xsl:for-each>
          </xsl:with-param>
        </xsl:call-template>
      </gd:document>
      <gd:document href="overview-summary.html">
        <xsl:call-template name="page">
          <xsl:with-param name="up" select="''"/>
          <xsl:with-param name="title" select="$root_element_name_param"/>
          <xsl:with-param name="body">
            <h1><xsl:value-of select="$doctitle_param"/></h1>
            <xsl:call-template name="contents">
              <xsl:with-param name="e" select="//element[@metaclass='Project'][1]"/>
              <xsl:with-param name="up" select="''"/>
            </xsl:call-template>
            <h2>Packages</h2>
            <xsl:for-each select="//element[@metaclass='Package']">
              <xsl:sort select="@name"/>
              <xsl:call-template name="link">
                <xsl:with-param name="e" select="."/>
                <xsl:with-param name="up" select="''"/>
              </xsl:call-template>
              <br/>
            </xsl:for-each>
          </xsl:with-param>
        </xsl:call-template>
      </gd:document>
      <xsl:if test="$index_param">
        <gd:document href="index-all.html">
          <xsl:call-template name="page">
            <xsl:with-param name="up" select="''"/>
            <xsl:with-param name="title" select="'Index'"/>
            <xsl:with-param name="body">
              <h1>Index</h1>
              <p><xsl:call-template name="letters"><xsl:with-param name="s" select="$literals"/><xsl:with-param name="bar" select="true()"/></xsl:call-template></p>
              <xsl:call-template name="letters"><xsl:with-param name="s" select="$literals"/><xsl:with-param name="bar" select="false()"/></xsl:call-template>
            </xsl:with-param>
          </xsl:call-template>
        </gd:document>
      </xsl:if>
      <xsl:apply-templates select="//element" mode="page"/>
      <xsl:if test="$unpaged[not(ancestor::element[@metaclass='Package'])]">
        <gd:document href="package-summary.html">
          <xsl:call-template name="page">
            <xsl:with-param name="up" select="''"/>
            <xsl:with-param name="title" select="//element[@metaclass='Project'][1]/@name"/>
            <xsl:with-param name="body">
              <h1><xsl:value-of select="//element[@metaclass='Project'][1]/@name"/></h1>
              <xsl:call-template name="shown-here"><xsl:with-param name="package" select="''"/></xsl:call-template>
            </xsl:with-param>
          </xsl:call-template>
        </gd:document>
      </xsl:if>
      <xsl:if test="$navigation and $images">
        <xsl:apply-templates select="//element[contains(@metaclass, 'Diagram')]" mode="image-frame"/>
      </xsl:if>
    </gendoc>
  </xsl:template>

  <!-- Pages of packages, classifiers and diagrams; other elements have none. -->
  <xsl:template match="element" mode="page">
    <xsl:variable name="path"><xsl:call-template name="path"><xsl:with-param name="e" select="."/></xsl:call-template></xsl:variable>
    <xsl:if test="string($path) != '' and string($path) != 'overview-summary.html'">
      <xsl:variable name="up"><xsl:call-template name="up"><xsl:with-param name="path" select="$path"/></xsl:call-template></xsl:variable>
      <gd:document href="{$path}">
        <xsl:call-template name="page">
          <xsl:with-param name="up" select="$up"/>
          <xsl:with-param name="title" select="@name"/>
          <xsl:with-param name="body">
            <h1><xsl:value-of select="@metaclass"/><xsl:text> </xsl:text><xsl:value-of select="@name"/></h1>
            <xsl:if test="../@metaclass">
              <p>In <xsl:call-template name="link"><xsl:with-param name="e" select=".."/><xsl:with-param name="up" select="$up"/></xsl:call-template></p>
            </xsl:if>
            <p><xsl:value-of select="property[@name='$documentation' or @name='@documentation']"/></p>
            <xsl:choose>
              <xsl:when test="contains(@metaclass, 'Diagram')">
                <xsl:if test="$images">
                  <p><a href="doc-files/{@name}.html" target="_self"><img src="doc-files/{@name}.gif" alt="{@name}" border="0"/></a></p>
                </xsl:if>
                <h2>Elements</h2>
                <xsl:for-each select=".//reference">
                  <a name="RefID={@entity}"/>
                  <xsl:call-template name="link">
                    <xsl:with-param name="e" select="key('by-id', @entity)"/>
                    <xsl:with-param name="up" select="$up"/>
                  </xsl:call-template>
                  <br/>
                </xsl:for-each>
              </xsl:when>
              <xsl:otherwise>
                <xsl:call-template name="contents">
                  <xsl:with-param name="e" select="."/>
                  <xsl:with-param name="up" select="$up"/>
                </xsl:call-template>
                <xsl:if test="@metaclass='Package'">
                  <xsl:call-template name="shown-here"><xsl:with-param name="package" select="generate-id()"/></xsl:call-template>
                </xsl:if>
              </xsl:otherwise>
            </xsl:choose>
          </xsl:with-param>
        </xsl:call-template>
      </gd:document>
    </xsl:if>
  </xsl:template>

  <!-- A diagram's page in the navigation tree's image frame, <folder>/doc-files/<file>.html: its picture, linked to its image map page <name>.html beside it (unless that is the same page). -->
  <xsl:template match="element" mode="image-frame">
    <xsl:variable name="file"><xsl:call-template name="last-segment"><xsl:with-param name="s" select="translate(property[@name='$file'], ' ', '_')"/></xsl:call-template>.html</xsl:variable>
    <xsl:if test="$file != concat(@name, '.html')">
      <xsl:variable name="folder"><xsl:call-template name="folder"><xsl:with-param name="e" select=".."/></xsl:call-template></xsl:variable>
      <xsl:variable name="path"><xsl:call-template name="in-folder"><xsl:with-param name="folder" select="concat($folder, substring('/', 1, string-length($folder)), 'doc-files')"/><xsl:with-param name="file" select="$file"/></xsl:call-template></xsl:variable>
      <gd:document href="{$path}">
        <xsl:call-template name="page">
          <xsl:with-param name="up"><xsl:call-template name="up"><xsl:with-param name="path" select="$path"/></xsl:call-template></xsl:with-param>
          <xsl:with-param name="title" select="@name"/>
          <xsl:with-param name="body">
            <p><a href="{@name}.html" target="classFrame"><img src="{@name}.gif" alt="{@name}" border="0"/></a></p>
          </xsl:with-param>
        </xsl:call-template>
      </gd:document>
    </xsl:if>
  </xsl:template>

  <!-- The children of a container: subpackages, classifiers and diagrams linked; members listed with anchors and their documentation. -->
  <xsl:template name="contents">
    <xsl:param name="e"/>
    <xsl:param name="up"/>
    <xsl:for-each select="$e/element[not(@source)]">
      <xsl:choose>
        <xsl:when test="contains($operations, concat('|', @metaclass, '|')) or @metaclass='Attribute' or @metaclass='Property' or @metaclass='Event' or @metaclass='EnumValue'">
          <p>
            <a><xsl:attribute name="name"><xsl:call-template name="anchor"><xsl:with-param name="e" select="."/></xsl:call-template></xsl:attribute></a>
            <xsl:value-of select="property[@name='Visibility']"/><xsl:text> </xsl:text>
            <xsl:value-of select="@metaclass"/><xsl:text> </xsl:text><b><xsl:value-of select="@name"/></b>
            <xsl:for-each select="property[@name='$documentation' or @name='@documentation'][. != '']"><br/><xsl:value-of select="."/></xsl:for-each>
          </p>
        </xsl:when>
        <xsl:otherwise>
          <xsl:call-template name="link">
            <xsl:with-param name="e" select="."/>
            <xsl:with-param name="up" select="$up"/>
          </xsl:call-template>
          <xsl:text> (</xsl:text><xsl:value-of select="@metaclass"/><xsl:text>)</xsl:text>
          <br/>
        </xsl:otherwise>
      </xsl:choose>
    </xsl:for-each>
  </xsl:template>

  <!-- The index by letter: $literals holds a pair for each first character of a name, a letter in lower and upper case, another character twice. A pair whose characters start the names of index entries gives, in the bar, a link to its section, else the section: its anchor and heading, the second character, and those entries. -->
  <xsl:template name="letters">
    <xsl:param name="s"/>
    <xsl:param name="bar"/>
    <xsl:if test="string-length($s) &gt; 1">
      <xsl:variable name="letter" select="substring($s, 2, 1)"/>
      <xsl:variable name="entries" select="//element[(@metaclass='Package' or contains($classifiers, concat('|', @metaclass, '|')) or contains(@metaclass, 'Diagram')) and (starts-with(@name, substring($s, 1, 1)) or starts-with(@name, $letter))]"/>
      <xsl:if test="$entries">
        <xsl:choose>
          <xsl:when test="$bar"><a href="#{$letter}"><xsl:value-of select="$letter"/></a><xsl:text> </xsl:text></xsl:when>
          <xsl:otherwise>
            <h2><a name="{$letter}"/><xsl:value-of select="$letter"/></h2>
            <xsl:for-each select="$entries">
              <xsl:sort select="@name"/>
              <xsl:call-template name="link">
                <xsl:with-param name="e" select="."/>
                <xsl:with-param name="up" select="''"/>
              </xsl:call-template>
              <xsl:text> (</xsl:text><xsl:value-of select="@metaclass"/><xsl:text>)</xsl:text>
              <br/>
            </xsl:for-each>
          </xsl:otherwise>
        </xsl:choose>
      </xsl:if>
      <xsl:call-template name="letters"><xsl:with-param name="s" select="substring($s, 3)"/><xsl:with-param name="bar" select="$bar"/></xsl:call-template>
    </xsl:if>
  </xsl:template>

  <!-- The elements of $unpaged that lie in a package (the id of its node; '' for none): an anchor each, which the single navigation view links to. -->
  <xsl:template name="shown-here">
    <xsl:param name="package"/>
    <xsl:variable name="shown" select="$unpaged[generate-id(ancestor::element[@metaclass='Package'][1]) = $package]"/>
    <xsl:if test="$shown">
      <h2>Elements of the diagrams</h2>
      <xsl:for-each select="$shown">
        <a name="RefID={@id}"/><xsl:value-of select="@name"/><xsl:text> (</xsl:text><xsl:value-of select="@metaclass"/><xsl:text>)</xsl:text>
        <br/>
      </xsl:for-each>
    </xsl:if>
  </xsl:template>

  <xsl:template name="page">
    <xsl:param name="up"/>
    <xsl:param name="title"/>
    <xsl:param name="body"/>
    <html>
      <head>
        <title><xsl:value-of select="$title"/></title>
        <link rel="stylesheet" type="text/css" href="{$up}stylesheet.css"/>
      </head>
      <body>
        <xsl:if test="$navbar_param">
          <div class="navbar">
            <a href="{$up}overview-summary.html">Overview</a>
            <xsl:if test="$index_param"><xsl:text> | </xsl:text><a href="{$up}index-all.html">Index</a></xsl:if>
          </div>
        </xsl:if>
        <div class="header"><xsl:value-of select="$header_param"/></div>
        <xsl:copy-of select="$body"/>
        <div class="footer"><xsl:value-of select="$footer_param"/></div>
        <div class="bottom"><xsl:value-of select="$bottom_param"/></div>
      </body>
    </html>
  </xsl:template>

  <xsl:template name="link">
    <xsl:param name="e"/>
    <xsl:param name="up"/>
    <xsl:param name="target"/>
    <xsl:variable name="path"><xsl:call-template name="path"><xsl:with-param name="e" select="$e"/></xsl:call-template></xsl:variable>
    <xsl:choose>
      <xsl:when test="string($path) != ''">
        <a href="{$up}{$path}">
          <xsl:if test="$target"><xsl:attribute name="target"><xsl:value-of select="$target"/></xsl:attribute></xsl:if>
          <xsl:value-of select="$e/@name"/>
        </a>
      </xsl:when>
      <xsl:otherwise><xsl:value-of select="$e/@name"/></xsl:otherwise>
    </xsl:choose>
  </xsl:template>

  <!-- The page of an element, from the documentation root; empty for elements without a page. -->
  <xsl:template name="path">
    <xsl:param name="e"/>
    <xsl:choose>
      <xsl:when test="$e/@metaclass='Project'">overview-summary.html</xsl:when>
      <xsl:when test="$e/@metaclass='Package'">
        <xsl:call-template name="in-folder">
          <xsl:with-param name="folder"><xsl:call-template name="folder"><xsl:with-param name="e" select="$e"/></xsl:call-template></xsl:with-param>
          <xsl:with-param name="file" select="'package-summary.html'"/>
        </xsl:call-template>
      </xsl:when>
      <xsl:when test="contains($classifiers, concat('|', $e/@metaclass, '|'))">
        <xsl:call-template name="in-folder">
          <xsl:with-param name="folder"><xsl:call-template name="folder"><xsl:with-param name="e" select="$e/ancestor::element[@metaclass='Package' or @metaclass='Project'][1]"/></xsl:call-template></xsl:with-param>
          <xsl:with-param name="file">
            <xsl:for-each select="$e/ancestor-or-self::element[contains($classifiers, concat('|', @metaclass, '|'))]">
              <xsl:value-of select="translate(@name, '&lt;&gt;', '__')"/><xsl:if test="position() != last()">.</xsl:if>
            </xsl:for-each>
            <xsl:text>.html</xsl:text>
          </xsl:with-param>
        </xsl:call-template>
      </xsl:when>
      <xsl:when test="contains($e/@metaclass, 'Diagram')">
        <xsl:call-template name="in-folder">
          <xsl:with-param name="folder"><xsl:call-template name="folder"><xsl:with-param name="e" select="$e/.."/></xsl:call-template></xsl:with-param>
          <xsl:with-param name="file">
            <xsl:call-template name="last-segment"><xsl:with-param name="s" select="translate($e/property[@name='$file'], ' ', '_')"/></xsl:call-template>
            <xsl:text>.html</xsl:text>
          </xsl:with-param>
        </xsl:call-template>
      </xsl:when>
    </xsl:choose>
  </xsl:template>

  <!-- A page in the root named like a device (aux, con, nul, prn, com1-9, lpt1-9) before its first dot gets "_" in front, as the generator's links name it. -->
  <xsl:template name="in-folder">
    <xsl:param name="folder"/>
    <xsl:param name="file"/>
    <xsl:if test="string($folder) != ''"><xsl:value-of select="$folder"/>/</xsl:if>
    <xsl:if test="string($folder) = '' and contains('|aux|con|nul|prn|com1|com2|com3|com4|com5|com6|com7|com8|com9|lpt1|lpt2|lpt3|lpt4|lpt5|lpt6|lpt7|lpt8|lpt9|', concat('|', translate(substring-before($file, '.'), 'ACLMNOPRTUX', 'aclmnoprtux'), '|'))">_</xsl:if>
    <xsl:value-of select="$file"/>
  </xsl:template>

  <!-- A package's folder: $Package, else $qualified_name, else its name, dots as slashes; the project's is the root. -->
  <xsl:template name="folder">
    <xsl:param name="e"/>
    <xsl:if test="$e and $e/@metaclass != 'Project'">
      <xsl:choose>
        <xsl:when test="string($e/property[@name='$Package']) != ''"><xsl:value-of select="translate($e/property[@name='$Package'], '.\', '//')"/></xsl:when>
        <xsl:when test="string($e/property[@name='$qualified_name']) != ''"><xsl:value-of select="translate($e/property[@name='$qualified_name'], '.\', '//')"/></xsl:when>
        <xsl:otherwise><xsl:value-of select="translate($e/@name, '.', '/')"/></xsl:otherwise>
      </xsl:choose>
    </xsl:if>
  </xsl:template>

  <xsl:template name="last-segment">
    <xsl:param name="s"/>
    <xsl:choose>
      <xsl:when test="contains($s, '\')"><xsl:call-template name="last-segment"><xsl:with-param name="s" select="substring-after($s, '\')"/></xsl:call-template></xsl:when>
      <xsl:otherwise><xsl:value-of select="$s"/></xsl:otherwise>
    </xsl:choose>
  </xsl:template>

  <!-- "../" once for each folder of a page's path. -->
  <xsl:template name="up">
    <xsl:param name="path"/>
    <xsl:if test="contains($path, '/')">
      <xsl:text>../</xsl:text>
      <xsl:call-template name="up"><xsl:with-param name="path" select="substring-after($path, '/')"/></xsl:call-template>
    </xsl:if>
  </xsl:template>

  <!-- A member's anchor: its name, operations followed by their parameter types, "(int/String)". -->
  <xsl:template name="anchor">
    <xsl:param name="e"/>
    <xsl:value-of select="$e/@name"/>
    <xsl:if test="contains($operations, concat('|', $e/@metaclass, '|'))">
      <xsl:text>(</xsl:text>
      <xsl:for-each select="$e/property[starts-with(@name, '$Parameters[') and substring-after(@name, '].') = '$shortType']">
        <xsl:value-of select="."/><xsl:if test="position() != last()">/</xsl:if>
      </xsl:for-each>
      <xsl:text>)</xsl:text>
    </xsl:if>
  </xsl:template>
</xsl:stylesheet>

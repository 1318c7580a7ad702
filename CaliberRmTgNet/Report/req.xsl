<?xml version="1.0" encoding="utf-8"?>
<!--
  First pass of the requirements report over the exported model: each link to a requirement that an
  element keeps (property "__req[n]", requirement://<type>_<version>:<format>@<server>/<project>/<name>?<uin>#<id>)
  becomes <requirement server project name id/>; everything else is copied as it stands.
-->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" indent="yes" encoding="utf-8"/>

  <xsl:template match="@*|node()">
    <xsl:copy><xsl:apply-templates select="@*|node()"/></xsl:copy>
  </xsl:template>

  <xsl:template match="property[starts-with(@name, '__req[')]">
    <xsl:variable name="at" select="substring-after(., '@')"/>
    <xsl:variable name="path" select="substring-after($at, '/')"/>
    <requirement server="{substring-before($at, '/')}" id="{substring-after(., '#')}">
      <xsl:attribute name="project"><xsl:call-template name="unescape"><xsl:with-param name="s" select="substring-before($path, '/')"/></xsl:call-template></xsl:attribute>
      <xsl:attribute name="name"><xsl:call-template name="unescape"><xsl:with-param name="s" select="substring-before(substring-after($path, '/'), '?')"/></xsl:call-template></xsl:attribute>
    </requirement>
  </xsl:template>

  <!-- The text with RequirementPacker's escapes (%23, %2F, %3F) turned back into '#', '/' and '?'. -->
  <xsl:template name="unescape">
    <xsl:param name="s"/>
    <xsl:variable name="code" select="concat('|', substring(substring-after($s, '%'), 1, 2), '|')"/>
    <xsl:choose>
      <xsl:when test="not(contains($s, '%'))"><xsl:value-of select="$s"/></xsl:when>
      <xsl:when test="string-length($code) = 4 and contains('|23|2F|3F|', $code)">
        <xsl:value-of select="concat(substring-before($s, '%'), substring('#/?', string-length(substring-before('|23|2F|3F|', $code)) div 3 + 1, 1))"/>
        <xsl:call-template name="unescape"><xsl:with-param name="s" select="substring(substring-after($s, '%'), 3)"/></xsl:call-template>
      </xsl:when>
      <xsl:otherwise>
        <xsl:value-of select="concat(substring-before($s, '%'), '%')"/>
        <xsl:call-template name="unescape"><xsl:with-param name="s" select="substring-after($s, '%')"/></xsl:call-template>
      </xsl:otherwise>
    </xsl:choose>
  </xsl:template>
</xsl:stylesheet>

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
    <requirement server="{substring-before($at, '/')}" project="{substring-before($path, '/')}"
        name="{substring-before(substring-after($path, '/'), '?')}" id="{substring-after(., '#')}"/>
  </xsl:template>
</xsl:stylesheet>

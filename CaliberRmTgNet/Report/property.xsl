<?xml version="1.0" encoding="utf-8"?>
<!--
  Second pass of the requirements report: an element's requirements join its documentation
  (property "$documentation", which the documentation pages show) as "Requirements: name (project #id), ...".
-->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" indent="yes" encoding="utf-8"/>

  <xsl:template match="@*|node()">
    <xsl:copy><xsl:apply-templates select="@*|node()"/></xsl:copy>
  </xsl:template>

  <xsl:template match="requirement"/>

  <xsl:template match="property[@name='$documentation'][../requirement]"/>

  <xsl:template match="element[requirement]">
    <xsl:copy>
      <xsl:apply-templates select="@*"/>
      <property name="$documentation">
        <xsl:value-of select="property[@name='$documentation']"/>
        <xsl:if test="string(property[@name='$documentation']) != ''"><xsl:text> </xsl:text></xsl:if>
        <xsl:text>Requirements: </xsl:text>
        <xsl:for-each select="requirement">
          <xsl:value-of select="@name"/> (<xsl:value-of select="@project"/> #<xsl:value-of select="@id"/>)<xsl:if test="position() != last()">, </xsl:if>
        </xsl:for-each>
      </property>
      <xsl:apply-templates select="node()"/>
    </xsl:copy>
  </xsl:template>
</xsl:stylesheet>

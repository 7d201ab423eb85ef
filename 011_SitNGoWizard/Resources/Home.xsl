<?xml version="1.0" encoding="utf-8"?>
<!-- The home page: <Home title heading message><Links><Link icon description link/><Spacer/></Links></Home>. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:include href="Common.xsl" />
  <xsl:output method="html" encoding="utf-8" />

  <xsl:template match="Home">
    <html>
      <head><title><xsl:value-of select="@title" /></title><xsl:call-template name="style" /></head>
      <body>
        <h1><xsl:value-of select="@title" /></h1>
        <xsl:if test="@heading"><h2><xsl:value-of select="@heading" /></h2></xsl:if>
        <xsl:if test="@message"><p><xsl:value-of select="@message" /></p></xsl:if>
        <ul class="links"><xsl:apply-templates select="Links/*" /></ul>
        <xsl:call-template name="translate-link"><xsl:with-param name="screen">home</xsl:with-param></xsl:call-template>
      </body>
    </html>
  </xsl:template>

  <xsl:template match="Link">
    <li class="{@icon}"><a href="{@link}"><xsl:value-of select="@description" /></a></li>
  </xsl:template>

  <xsl:template match="Spacer">
    <li class="spacer">&#160;</li>
  </xsl:template>
</xsl:stylesheet>

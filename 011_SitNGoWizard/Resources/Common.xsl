<?xml version="1.0" encoding="utf-8"?>
<!-- Shared parts of the views: page frame, style, and links that are "command:argument" URLs. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:param name="data-folder" />
  <xsl:param name="four-color-deck" />
  <xsl:param name="allow-translate" />

  <xsl:template name="style">
    <style type="text/css">
      body { font-family: Verdana, sans-serif; font-size: 9pt; }
      h1 { font-size: 14pt; } h2 { font-size: 11pt; }
      table.grid { border-collapse: collapse; }
      table.grid td, table.grid th { border: 1px solid #999; padding: 2px 6px; }
      .Success { color: green; } .Warning { color: #b80; } .Error { color: red; }
      .hero { font-weight: bold; }
    </style>
  </xsl:template>

  <xsl:template name="link">
    <xsl:param name="href" />
    <xsl:param name="text" />
    <a href="{$href}"><xsl:value-of select="$text" /></a>
  </xsl:template>

  <xsl:template name="translate-link">
    <xsl:param name="screen" />
    <xsl:if test="string($allow-translate) = 'true'">
      <p><a href="translate:{$screen}">{CommonStrings.TranslateLabel}</a></p>
    </xsl:if>
  </xsl:template>
</xsl:stylesheet>

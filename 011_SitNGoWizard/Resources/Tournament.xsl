<?xml version="1.0" encoding="utf-8"?>
<!-- The tournament view: one row per analysed game (<Tournament><Game .../>...</Tournament>), each a "game:" link. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:include href="Common.xsl" />
  <xsl:output method="html" encoding="utf-8" />

  <xsl:template match="Tournament">
    <html>
      <head><title><xsl:value-of select="@id" /></title><xsl:call-template name="style" /></head>
      <body>
        <h1><xsl:value-of select="@description" /></h1>
        <p><xsl:value-of select="@siteID" />&#160;<xsl:value-of select="@id" />&#160;<xsl:value-of select="@startTime" /></p>
        <table class="grid">
          <tr>
            <th>{AnalysisSummaryStrings.Game}</th><th>{AnalysisSummaryStrings.Blinds}</th><th>{AnalysisSummaryStrings.Status}</th>
            <th>{AnalysisSummaryStrings.Recommendation}</th><th>{AnalysisSummaryStrings.Difference}</th>
          </tr>
          <xsl:apply-templates select="Game" />
        </table>
        <xsl:call-template name="translate-link"><xsl:with-param name="screen">tournament</xsl:with-param></xsl:call-template>
      </body>
    </html>
  </xsl:template>

  <xsl:template match="Game">
    <tr class="{@status}">
      <td><a href="game:{@name}"><xsl:value-of select="@name" /></a></td>
      <td><xsl:value-of select="@smallBlind" />/<xsl:value-of select="@bigBlind" /></td>
      <td class="{@status}"><xsl:value-of select="@status" /></td>
      <td><xsl:value-of select="Summary/@recommendation" /></td>
      <td><xsl:value-of select="Summary/@diff" /></td>
    </tr>
  </xsl:template>
</xsl:stylesheet>

<?xml version="1.0" encoding="utf-8"?>
<!-- The game as a table: each player in a seat box (by relative seat), the analysis below. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:include href="Common.xsl" />
  <xsl:include href="Analysis.xsl" />
  <xsl:include href="Quiz.xsl" />
  <xsl:output method="html" encoding="utf-8" />
  <xsl:param name="game_id" />

  <xsl:template match="Game">
    <html>
      <head><title><xsl:value-of select="$game_id" /></title><xsl:call-template name="style" /></head>
      <body>
        <h1><xsl:value-of select="@tournamentID" />&#160;<xsl:value-of select="@name" /></h1>
        <table class="grid table">
          <tr><xsl:apply-templates select="Players/Player[position() &lt;= 5]" /></tr>
          <tr><td colspan="5" align="center"><a href="blinds:"><xsl:value-of select="@smallBlind" />/<xsl:value-of select="@bigBlind" /></a></td></tr>
          <tr><xsl:apply-templates select="Players/Player[position() &gt; 5]" /></tr>
        </table>
        <xsl:apply-templates select="QuizUI" />
        <xsl:call-template name="analysis-summary" />
        <xsl:call-template name="translate-link"><xsl:with-param name="screen">game</xsl:with-param></xsl:call-template>
      </body>
    </html>
  </xsl:template>

  <xsl:template match="Player">
    <td class="seat{@relativeSeat}">
      <a href="cards:{@id}"><xsl:value-of select="@displayID" /></a><br />
      <a href="stack:{@id}"><xsl:value-of select="@stack" /></a><br />
      <a href="action:{@id}"><xsl:value-of select="@action" /></a><br />
      <xsl:value-of select="@equity" />
    </td>
  </xsl:template>
</xsl:stylesheet>

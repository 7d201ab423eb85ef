<?xml version="1.0" encoding="utf-8"?>
<!-- The game as a list: blinds, players (stack, action, equity, range), then the analysis. -->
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
        <p>{AnalysisSummaryStrings.Blinds}: <a href="blinds:"><xsl:value-of select="@smallBlind" />/<xsl:value-of select="@bigBlind" /></a>
          &#160;{AnalysisSummaryStrings.Ante}: <xsl:value-of select="@ante" />&#160;<span class="{@status}"><xsl:value-of select="@status" /></span></p>
        <table class="grid players">
          <tr><th>{AnalysisSummaryStrings.Player}</th><th>{AnalysisSummaryStrings.Stack}</th><th>{AnalysisSummaryStrings.Action}</th><th>$EV</th><th /></tr>
          <xsl:apply-templates select="Players/Player" />
        </table>
        <xsl:apply-templates select="QuizUI" />
        <xsl:call-template name="analysis-summary" />
        <xsl:call-template name="translate-link"><xsl:with-param name="screen">game</xsl:with-param></xsl:call-template>
      </body>
    </html>
  </xsl:template>

  <xsl:template match="Player">
    <tr>
      <xsl:if test="position() - 1 = number(ancestor::Game/@heroIndex)"><xsl:attribute name="class">hero</xsl:attribute></xsl:if>
      <td><a href="cards:{@id}"><xsl:value-of select="@displayID" /></a></td>
      <td><a href="stack:{@id}"><xsl:value-of select="@stack" /></a></td>
      <td><a href="action:{@id}"><xsl:value-of select="@action" /></a></td>
      <td><xsl:value-of select="@equity" /></td>
      <td><xsl:if test="@firstHandRange"><a href="handrange:{@firstHandRangePath}"><xsl:value-of select="@firstHandRange" /></a></xsl:if></td>
    </tr>
  </xsl:template>
</xsl:stylesheet>

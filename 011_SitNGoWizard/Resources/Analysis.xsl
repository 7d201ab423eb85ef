<?xml version="1.0" encoding="utf-8"?>
<!-- The analysis summary of a game and its push/fold trees (PlayerActionTree, HeroAction, PlayerAction, Outcomes). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:template name="analysis-summary">
    <h2>{AnalysisSummaryStrings.Heading}</h2>
    <xsl:if test="@warning"><p class="Warning"><xsl:value-of select="@warning" /></p></xsl:if>
    <xsl:for-each select="Summary">
      <table class="grid summary">
        <tr><td>{AnalysisSummaryStrings.PushEquity}</td><td class="pushDEV"><xsl:value-of select="@pushDEV" /></td></tr>
        <tr><td>{AnalysisSummaryStrings.FoldEquity}</td><td class="foldDEV"><xsl:value-of select="@foldDEV" /></td></tr>
        <tr><td>{AnalysisSummaryStrings.Difference}</td><td><xsl:value-of select="@diff" /></td></tr>
        <tr><td>{AnalysisSummaryStrings.Edge}</td><td><a href="edge:{@edge}"><xsl:value-of select="@edge" /></a></td></tr>
        <tr><td>{AnalysisSummaryStrings.Recommendation}</td><td class="recommendation"><xsl:value-of select="@recommendation" /></td></tr>
      </table>
    </xsl:for-each>
    <p><a href="showdetails:HeroPush:true">Push details</a>&#160;<a href="showdetails:HeroFold:true">Fold details</a>&#160;<a href="herohandrange:">Hero hand range</a>&#160;<a href="gameoptions:">Options</a></p>
    <xsl:apply-templates select="PlayerActionTree" />
  </xsl:template>

  <xsl:template match="PlayerActionTree">
    <h2><xsl:value-of select="@viewMode" /></h2>
    <ul><xsl:apply-templates select="*" /></ul>
  </xsl:template>

  <xsl:template match="HeroAction|PlayerAction">
    <li>
      <a href="expand:{@path}:true"><xsl:value-of select="@displayID" /></a>&#160;<xsl:value-of select="@action" />
      <xsl:if test="@handRange">&#160;<a href="handrange:{@path}"><xsl:value-of select="@handRange" /></a></xsl:if>
      <xsl:if test="@probability">&#160;p=<xsl:value-of select="@probability" /></xsl:if>
      <xsl:if test="*"><ul><xsl:apply-templates select="*" /></ul></xsl:if>
    </li>
  </xsl:template>

  <xsl:template match="Outcomes">
    <li><table class="grid"><xsl:apply-templates select="Outcome" /></table></li>
  </xsl:template>

  <xsl:template match="Outcome">
    <tr><td><xsl:value-of select="@winner" /></td><td><xsl:value-of select="@probability" /></td><td><xsl:value-of select="@equity" /></td></tr>
  </xsl:template>
</xsl:stylesheet>

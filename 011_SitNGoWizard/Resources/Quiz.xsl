<?xml version="1.0" encoding="utf-8"?>
<!-- The quiz controls of an unanswered quiz game (<QuizUI score scorePercentage allowPush allowCall .../>). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:template match="QuizUI">
    <h2>{CommonStrings.QuizLabel}</h2>
    <p><xsl:value-of select="@score" /> (<xsl:value-of select="@scorePercentage" />%)</p>
    <p>
      <xsl:if test="@allowPush = 'True'"><a href="quiz:Push">Push</a>&#160;</xsl:if>
      <xsl:if test="@allowCall = 'True'"><a href="quiz:Call">Call</a>&#160;</xsl:if>
      <a href="quiz:Fold">Fold</a>&#160;<a href="quiz:quit">Quit</a>
    </p>
  </xsl:template>
</xsl:stylesheet>

<?xml version="1.0" encoding="utf-8"?>
<!-- The 13x13 starting hands (pairs on the diagonal, suited above, offsuit below) as "hand:" links. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8" />
  <xsl:variable name="ranks" select="'AKQJT98765432'" />

  <xsl:template match="/">
    <table class="grid handpicker">
      <xsl:call-template name="row"><xsl:with-param name="r" select="1" /></xsl:call-template>
    </table>
  </xsl:template>

  <xsl:template name="row">
    <xsl:param name="r" />
    <tr><xsl:call-template name="cell"><xsl:with-param name="r" select="$r" /><xsl:with-param name="c" select="1" /></xsl:call-template></tr>
    <xsl:if test="$r &lt; 13"><xsl:call-template name="row"><xsl:with-param name="r" select="$r + 1" /></xsl:call-template></xsl:if>
  </xsl:template>

  <xsl:template name="cell">
    <xsl:param name="r" />
    <xsl:param name="c" />
    <xsl:variable name="hand">
      <xsl:choose>
        <xsl:when test="$r = $c"><xsl:value-of select="concat(substring($ranks, $r, 1), substring($ranks, $c, 1))" /></xsl:when>
        <xsl:when test="$r &lt; $c"><xsl:value-of select="concat(substring($ranks, $r, 1), substring($ranks, $c, 1), 's')" /></xsl:when>
        <xsl:otherwise><xsl:value-of select="concat(substring($ranks, $c, 1), substring($ranks, $r, 1), 'o')" /></xsl:otherwise>
      </xsl:choose>
    </xsl:variable>
    <td><a href="hand:{$hand}"><xsl:value-of select="$hand" /></a></td>
    <xsl:if test="$c &lt; 13"><xsl:call-template name="cell"><xsl:with-param name="r" select="$r" /><xsl:with-param name="c" select="$c + 1" /></xsl:call-template></xsl:if>
  </xsl:template>
</xsl:stylesheet>

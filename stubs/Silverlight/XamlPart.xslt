<?xml version="1.0" encoding="utf-8"?>
<!-- Stand-in for Silverlight's build step: writes the part of a .xaml's class that it generates,
     a field for every x:Name and InitializeComponent, which loads the .xaml and finds each field. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:x="http://schemas.microsoft.com/winfx/2006/xaml">
  <xsl:output method="text" />
  <xsl:param name="file" />
  <xsl:param name="assembly" />
  <xsl:template match="/*">
    <xsl:text>// generated from </xsl:text><xsl:value-of select="$file" /><xsl:text> by stubs/Silverlight/XamlPart.xslt
namespace </xsl:text><xsl:value-of select="substring-before(@x:Class, '.')" /><xsl:text>
{
    public partial class </xsl:text><xsl:value-of select="substring-after(@x:Class, '.')" /><xsl:text>
    {
</xsl:text>
    <xsl:for-each select="//*[@x:Name]">
      <xsl:text>        internal System.Windows.Controls.</xsl:text><xsl:value-of select="concat(local-name(), ' ', @x:Name)" /><xsl:text>;
</xsl:text>
    </xsl:for-each>
    <xsl:text>
        public void InitializeComponent()
        {
            System.Windows.Application.LoadComponent(this, new System.Uri("/</xsl:text><xsl:value-of select="$assembly" /><xsl:text>;component/</xsl:text><xsl:value-of select="$file" /><xsl:text>", System.UriKind.Relative));
</xsl:text>
    <xsl:for-each select="//*[@x:Name]">
      <xsl:text>            this.</xsl:text><xsl:value-of select="@x:Name" /><xsl:text> = (System.Windows.Controls.</xsl:text><xsl:value-of select="local-name()" /><xsl:text>)this.FindName("</xsl:text><xsl:value-of select="@x:Name" /><xsl:text>");
</xsl:text>
    </xsl:for-each>
    <xsl:text>        }
    }
}
</xsl:text>
  </xsl:template>
</xsl:stylesheet>

using System.Xml.Xsl;

namespace XAct
{
    using System.IO;
    using System.Xml;


    /// <summary>
    /// Extension methods to the <see cref="Stream"/> type.
    /// </summary>
    public static class StreamExtensionsFF
    {
        /// <summary>
        /// Creates an XslCompiledTransform from an Xsls that must resolve.
        /// </summary>
        /// <param name="xslStream">The STREAM.</param>
        /// <param name="enabledScript">if set to <c>true</c> [enabled script].</param>
        /// <returns></returns>
        public static XslCompiledTransform CreateXslCompiledTransform(this Stream xslStream, bool enabledScript=true)
        {
            // XmlReader.Create over a stream leaves the stream open by default, so the caller
            // still owns and disposes xslStream.
            using (XmlReader textReader = XmlReader.Create(xslStream))
            {
                XslCompiledTransform xslt = new XslCompiledTransform();

                XsltSettings xsltSettings = new XsltSettings();
                xsltSettings.EnableScript = enabledScript;

                // A null resolver means xsl:import and xsl:include are not resolved, so the
                // stylesheet must be self-contained. Script blocks compile only when enabledScript
                // is true, which is the default.
                xslt.Load(textReader, xsltSettings, null);

                return xslt;
            }

            
        }
    }
}

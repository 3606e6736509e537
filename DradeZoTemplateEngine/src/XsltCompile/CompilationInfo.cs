using System.IO;

namespace DradeZo.TemplateEngine.XsltCompile
{
    /// <summary>
    /// Class names always go under DradeZo.Template.Xslt. With no name given, the source file name
    /// without its extension is used, e.g. "c:\x\page.xsl" becomes DradeZo.Template.Xslt.page.
    /// </summary>
    internal class CompilationInfo
    {
        private readonly string fullClassName;
        private readonly string sourceUri;

        public CompilationInfo(string sourceUri, string className)
        {
            this.sourceUri = sourceUri;
            if (!string.IsNullOrEmpty(className))
            {
                fullClassName = "DradeZo.Template.Xslt." + className;
            }
            else
            {
                fullClassName = "DradeZo.Template.Xslt." + GetDefaultClassName();
            }
        }

        public string SourceUri
        {
            get { return sourceUri; }
        }

        public string FullClassName
        {
            get { return fullClassName; }
        }

        public string GetDefaultClassName()
        {
            return Path.GetFileNameWithoutExtension(sourceUri);
        }
    }
}

namespace Cyritor.Shared.PdfAnnotation
{
    /// <summary>
    /// Used for persisting and creating a pdf annotation.
    /// </summary>
    public class PersistPdfAnnotationDto
    {
        /// <summary>
        /// The id of the project the pdf annotation belongs to.
        /// </summary>
        public string ProjectId { get; set; }
        /// <summary>
        /// The id of the updated document version of the pdf annotation.
        /// </summary>
        public string? DocumentVersionId { get; set; }
        /// <summary>
        /// The id of the pdf annotation.
        /// </summary>
        public string Id { get; set; } = string.Empty;
        /// <summary>
        /// A serialized string containing the information of the pdf annotation..
        /// </summary>
        public string XFDFString { get; set; }
        /// <summary>
        /// The id of an updated Issue.
        /// </summary>
        public string? LinkedIssueId { get; set; }
    }
}

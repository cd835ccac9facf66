namespace Cyritor.Shared.PdfAnnotation
{
    /// <summary>
    /// Contains the data of the pdf annotations used in the pdf viewer.
    /// </summary>
    public class PdfAnnotationDto
    {
        /// <summary>
        /// The id of the project the document version belongs to.
        /// </summary>
        public string ProjectId { get; set; }
        /// <summary>
        /// The id of the document version the pdf annotations are made on.
        /// </summary>
        public string? DocumentVersionId { get; set; }
        /// <summary>
        /// The id of the pdf annotation.
        /// </summary>
        public string Id { get; set; } = string.Empty;
        /// <summary>
        /// A serialized string containing the information for the pdf editor.
        /// </summary>
        public string XFDFString { get; set; }
        /// <summary>
        /// The id of the Issue the pdf annotation is linked to.
        /// </summary>
        public string? LinkedIssueId { get; set; }
    }
}

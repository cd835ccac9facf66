namespace client_dtos.Dtos
{
    /// <summary>
    /// The body of an error answer of the API.
    /// </summary>
    public class ErrorDto
    {
        public string TranslatedMessage { get; set; }
    }
}

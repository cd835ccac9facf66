namespace Cyritor.Shared.NovaAva
{
    /// <summary>
    /// Contains the data from the export answer of NovaAva/ RIB.
    /// </summary>
    public class NovaAvaExportResponseDto
    {
        /// <summary>
        /// Property names are lowercase and snake_case so that Newtonsoft.Json binds them directly
        /// to the fields of the export answer without attributes. Renaming them breaks the binding.
        /// </summary>
        public int id { get; set; }
        /// <summary>
        /// The project id in Nova Ava/ ribapp.
        /// </summary>
        public int project_id { get; set; }
        /// <summary>
        /// The user id in Nova Ava/ ribapp.
        /// This is dependent on the api key.
        /// </summary>
        public int user_id { get; set; }
        /// <summary>
        /// The name of the document version.
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// The description of the document version.
        /// </summary>
        public string description { get; set; }
        /// <summary>
        /// Taken as an integer from the answer. A non-numeric value there makes deserialization
        /// fail.
        /// </summary>
        public int version { get; set; }
        /// <summary>
        /// The notes to this version.
        /// </summary>
        public string notes { get; set; }
        /// <summary>
        /// Kept as raw text; the shown code maps it to no enum.
        /// </summary>
        public string status { get; set; }
        /// <summary>
        /// Seems to be the time the request was created.
        /// </summary>
        public string created_at { get; set; }
    }
}

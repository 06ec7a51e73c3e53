namespace Jalbeno.Kontakt
{
    /// <summary>
    /// How a person's search name is built from first name and name.
    /// </summary>
    public class SearchNameSetting
    {
        public int NumberOfCharsOfFirstName { get; set; }

        public string FirstNameCharDot { get; set; } = ".";

        public string NameDelimiter { get; set; } = " ";
    }
}

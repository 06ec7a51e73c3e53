namespace Jalbeno.Library.Forms.Notes
{
    /// <summary>
    /// How copies of a score are made in bulk: how many, their condition, and the formats of signature and code,
    /// where "[value]" is the copy's number counted from the start value.
    /// </summary>
    public class ScoreResourceObjectCreationParameters
    {
        public int Count { get; set; }

        public int? ConditionId { get; set; }

        public string SignatureFormat { get; set; }

        public int SignatureStart { get; set; } = 1;

        public string CodeFormat { get; set; }

        public int CodeStart { get; set; } = 1;
    }
}

namespace Jalbeno.DataClasses.Formulas.Formulas
{
    /// <summary>
    /// Which casts a cast formula counts.
    /// </summary>
    public enum CastCountType
    {
        Cast = 0,
        CastAndTrainee = 1
    }
}

namespace Jalbeno.DataClasses.Global
{
    /// <summary>
    /// The kinds of basic data the basic cache holds.
    /// </summary>
    public enum ts_BasicData
    {
        d_Arbeitsbereich,
        d_AZTypen,
        d_DienstplanArt,
        TimeAccount,
        ts_DataStatusTyp
    }
}

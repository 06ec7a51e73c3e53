namespace Jalbeno.DataClasses.Perso
{
    public enum eAppStatus
    {
        AppStatusActive,
        AppStatusDeleted
    }
}

/*
 * Signature for handlers that receive entries held back on saving.
 */
namespace Jalbeno.Perso.EinsatzPlan
{
    public delegate void ValidationErrorEventHandler(object sender, ValidationErrorEventArgs e);
}

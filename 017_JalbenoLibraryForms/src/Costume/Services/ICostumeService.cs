namespace Jalbeno.Library.Forms.Costume.Services;

/// <summary>
/// Copies costume parts and describes where pieces are used.
/// </summary>
public interface ICostumeService
{
}

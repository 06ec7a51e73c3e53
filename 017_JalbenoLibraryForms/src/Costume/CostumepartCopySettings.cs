namespace Jalbeno.Library.Forms.Costume;

/// <summary>
/// What a copy of a costume part takes over: the costumes using it, the field values, the first picture.
/// </summary>
public class CostumepartCopySettings
{
    public bool CopyUsings { get; set; }

    public bool CopyDynamicFields { get; set; }

    public bool CopyPicture { get; set; }
}

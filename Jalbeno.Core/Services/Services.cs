using Jalbeno.Core.Interfaces;

namespace Jalbeno.Core.Services
{
    /// <summary>
    /// Files the user opens and saves.
    /// </summary>
    public interface IFileService
    {
    }

    public class FileService : IFileService
    {
    }

    /// <summary>
    /// The string resources the modules register.
    /// </summary>
    public interface IResourceService
    {
    }

    public class ResourceService : IResourceService
    {
    }

    public class TaxService : ITaxService
    {
    }

    public class AbsenteeismService : IAbsenteeismService
    {
    }
}

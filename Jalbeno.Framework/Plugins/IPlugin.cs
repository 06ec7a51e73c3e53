namespace Jalbeno.Framework.Plugins
{
    /// <summary>
    /// A plugin chosen by its id, e.g. an export provider.
    /// </summary>
    public interface IPlugin
    {
        string Id { get; }

        string Name { get; }

        string Description { get; }

        string Version { get; }

        string Revision { get; }

        bool IsObsolete { get; }

        string ObsoleteDescription { get; }
    }
}

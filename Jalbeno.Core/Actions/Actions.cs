using System.Collections.Generic;

namespace Jalbeno.Core.Actions
{
    public enum ActionStyle
    {
        Default,
        Label,
        IconAndLabel,
        Menu,
        Separator
    }

    /// <summary>
    /// An entry of a menu or toolbar: placed under ParentId by OrderIndex, captioned by the string resource LabelId,
    /// running CommandId with CommandParameters.
    /// </summary>
    public class ActionConfiguration
    {
        public string Id { get; set; }
        public string ParentId { get; set; }
        public string LabelId { get; set; }
        public string Label { get; set; }
        public int OrderIndex { get; set; }
        public string IconId { get; set; }
        public string CommandId { get; set; }
        public Dictionary<string, string> CommandParameters { get; set; } = new Dictionary<string, string>();
        public ActionStyle Style { get; set; }
    }

    public interface IActionRegistrar
    {
        IActionRegistrar AsAction(ActionConfiguration actionConfiguration);
    }
}

using Jalbeno.Framework.Composite.Events;

namespace Jalbeno.Core.Events
{
    /// <summary>
    /// An attachment of a person was added, changed or deleted.
    /// </summary>
    public class PersonAttachmentChangedEvent : PubSubEvent<PersonAttachmentChangedData>
    {
    }
}

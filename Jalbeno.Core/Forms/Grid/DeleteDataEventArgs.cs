using System;

namespace Jalbeno.Core.Forms.Grid
{
    /// <summary>
    /// A row is to be deleted; a handler that deletes it itself sets Handled and Success.
    /// </summary>
    public class DeleteDataEventArgs : EventArgs
    {
        public DeleteDataEventArgs(object data)
        {
            Data = data;
        }

        public object Data { get; }

        public bool Handled { get; set; }

        public bool Success { get; set; }

        public bool SuppressFailMessage { get; set; }
    }
}

/*
 * Declares an internal, serializable exception type that adds no state. It offers the standard
 * empty, message, and message-with-inner-exception constructors.
 */
using System;

namespace TorviTor.Exceptions
{
    [Serializable]
    internal class FenbefenRenameCheckpointDeletionException : Exception
    {
        public FenbefenRenameCheckpointDeletionException()
        {
        }

        public FenbefenRenameCheckpointDeletionException(string message) : base(message)
        {
        }

        public FenbefenRenameCheckpointDeletionException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}

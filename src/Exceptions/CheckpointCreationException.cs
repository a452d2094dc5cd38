/*
 * Declares an internal, serializable exception type with the three usual constructors (empty,
 * message only, message plus inner exception) and adds no state.
 */
using System;

namespace TorviTor.Exceptions
{
    [Serializable]
    internal class CheckpointCreationException : Exception
    {
        public CheckpointCreationException()
        {
        }

        public CheckpointCreationException(string message) : base(message)
        {
        }

        public CheckpointCreationException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}

/*
 * Exception type that carries only a message, passed to the base Exception.
 */
using System; 

namespace Com.Cyvotix.FlipTheBoard.Exceptions {
    public class SetNamesNotFoundException : Exception {
        public SetNamesNotFoundException(string message)
            : base(message) {

        }
    }
}

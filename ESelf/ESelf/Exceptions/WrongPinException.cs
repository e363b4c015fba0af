/*
 * Separate exception type so callers can catch it by type; its four standard constructors forward
 * to Exception and it adds no members.
 */
using System;
using System.Runtime.Serialization;

namespace ESelf.Exceptions
{
    public class WrongPinException : Exception
    {
        public WrongPinException()
        {
        }

        public WrongPinException(string message) : base(message)
        {
        }

        public WrongPinException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected WrongPinException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}

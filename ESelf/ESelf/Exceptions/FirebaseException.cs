/*
 * Application exception type with the four standard Exception constructors, each passing its
 * arguments straight to the base class and adding no members.
 */
using System;
using System.Runtime.Serialization;

namespace ESelf.Exceptions
{
    public class FirebaseException : Exception
    {
        public FirebaseException()
        {
        }

        public FirebaseException(string message) : base(message)
        {
        }

        public FirebaseException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected FirebaseException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}

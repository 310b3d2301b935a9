/*
 * Reports a failed lookup of a stored object, carrying the object's type and primary key along
 * with a message built from them.
 */
using System;
using System.Runtime.Serialization;

namespace RENLAVO.PlatformComponents.Service.Base.Storage
{
    [Serializable]
    public class ObjectNotFoundException : ApplicationException
    {
        public Type ObjectType { get; }

        public string PrimaryKey { get; }

        protected ObjectNotFoundException()
        {
        }

        protected ObjectNotFoundException(string message)
            : base(message)
        {
        }

        protected ObjectNotFoundException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Only this constructor sets ObjectType and PrimaryKey; a null type leaves the message
        /// starting at " with primary key", because null concatenates as empty.
        /// </summary>
        public ObjectNotFoundException(Type objectType, string primaryKey)
            : this(objectType?.Name + " with primary key " + primaryKey + " not found")
        {
            this.ObjectType = objectType;
            this.PrimaryKey = primaryKey;
        }

        /// <summary>
        /// Restores only the base exception state, so ObjectType and PrimaryKey stay null.
        /// </summary>
        protected ObjectNotFoundException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}

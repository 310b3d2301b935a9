using System;
using System.Linq;
using Newtonsoft.Json;
using Realms;
using Newtonsoft.Json.Linq;
using de.bravavex.vellania.dd.BaseComponents;


namespace RENLAVO.PlatformComponents.RestEventQueueing.Events
{
    /// <summary>
    /// Realm object wrapper class allowing events to be serialized and queued in Realm-db.
    /// Dynamically contains a (Json serialized) event, distinguished by their class name
    /// </summary>
    public class QueuedEvent : RealmObject
    {

        /// <summary>
        /// Unique identifier for the queued event in Realm.
        /// </summary>
        [PrimaryKey]
        public int ID { get; set; }

        /// <summary>
        /// The type of the queued event.
        /// </summary>
        public string EventType { get; private set; }

        /// <summary>
        /// The actual event data, serialized to Json
        /// </summary>
        public string EventString { get; private set; }

        /// <summary>
        /// Cache of the deserialized event; it is not stored by Realm, so a fresh instance starts
        /// empty and is rebuilt from EventString on first read.
        /// </summary>
        private IQueueableEvent _event;

        /// <summary>
        /// Helper method to find type of serialized event in all accessible assemblies
        /// </summary>
        private static Type FindType(string fullName)
        {
            // First, try the easy way:
            Type type = Type.GetType(fullName);
            // Type.GetType without an assembly name only searches the calling assembly and
            // mscorlib, so event types from other assemblies fall through to the loop below.
            if (type != null)
            {
                return type;
            }

            // If not found: Try all those other assemblies:
            foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic))
            {
                // Dynamic assemblies are skipped above; the first loaded assembly that defines the
                // full name wins.
                type = a.GetType(fullName);
                if (type != null)
                {
                    return type;
                }
            }
            // Still not found: give up
            return null;
        }

        /// <summary>
        /// The event that is queued. When set, the event is serialized automatically to the <see cref="EventString"/>.
        /// Note: When an event is retrieved for the first time, it is deserialized and remembered for further retrievals.
        /// </summary>
        [Ignored]
        public IQueueableEvent Event
        {
            get
            {
                try
                {
                    // Deserialize on first call when string has been set
                    if (_event == null && EventString != null && EventType != null)
                    {
                        // If no assembly defines the stored type name, type is null and the string
                        // is deserialized untyped, which the "as" cast turns into null.
                        Type type = FindType(EventType);
                        _event = JsonConvert.DeserializeObject(EventString, type) as IQueueableEvent;
                    }
                    return _event;
                }
                catch (Exception exception)
                {
                    // Any deserialization failure is logged and reported as a null event rather
                    // than thrown, and nothing is cached, so the next read tries again.
                    Logger.Error("Failed to deserialize queueable event: " + exception.Message, exception);
                    return null;
                }
            }
            set
            {
                // EventString is written before EventType; setting null throws on GetType after
                // the string has already been replaced with "null".
                _event = value;
                EventString = JsonConvert.SerializeObject(_event, Formatting.Indented);
                // FullName without the assembly is stored, which is why the getter has to search
                // loaded assemblies to resolve it.
                EventType = value.GetType().FullName;
            }
        }


        /// <summary>
        /// Timestamp in UTC milliseconds of when the event was queued.
        /// Used for request timeout where no response was received.
        /// </summary>
        [Obsolete("Unused")]
        public long QueuedTimestamp { get; set; }

        /// <summary>
        /// Timestamp in UTC milliseconds of when the event can be retried at the earliest.
        /// Used for wait-time between to retries in case of some error.
        /// </summary>
        [Obsolete("Unused")]
        public long EarliestRetryTimestamp { get; set; }
        
        /// <summary>
        /// Constructor with an event
        /// The event will be serialized automatically, and the type name of the event is extracted.
        /// </summary>
        public QueuedEvent(IQueueableEvent queueableEvent)
        {
            QueuedTimestamp = DateTimeUtils.toUtcMillis(DateTime.Now);
            // 300000 ms is five minutes after queueing.
            EarliestRetryTimestamp = QueuedTimestamp + 300000L;
            // Set last so the serialized string and type name are filled from the given event.
            Event = queueableEvent;
        }

        /// <summary>
        /// Empty constructor for RealmDB
        /// </summary>
        public QueuedEvent() : base()
        {
        }
    }
}

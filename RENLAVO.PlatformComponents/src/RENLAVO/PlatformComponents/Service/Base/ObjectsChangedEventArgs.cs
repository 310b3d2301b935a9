/*
 * Event data announcing a change set of identifiable objects; the change set must pass an
 * emptiness check before it is stored.
 */
using System;
using RENLAVO.PlatformComponents.Service.Base.Util;

namespace RENLAVO.PlatformComponents.Service.Base
{
    public class ObjectsChangedEventArgs<T> : EventArgs
        where T : class, IIdentifiable
    {
        public ChangeSet<T> ChangeSet { get; }

        public ObjectsChangedEventArgs(ChangeSet<T> changeSet)
        {
            Check.ArgumentIsNotEmpty(changeSet, nameof(changeSet));
            ChangeSet = changeSet;
        }
    }
}

/*
 * Event arguments carrying a name, optional string properties and an optional exception, all
 * settable after construction.
 */
using System;
using System.Collections.Generic;

namespace de.bravavex.vellania.dd.SharedComponents
{
    public class SharedAppCenterEventArgs : EventArgs
    {
        public string Name { get; set; }

        public Dictionary<string, string> Properties { get; set; }

        public Exception Exception { get; set; }
    }
}

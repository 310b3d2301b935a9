/*
 * Pairs a display name with an action to invoke for that entry.
 */
using System;

namespace SharedUI.More.DeveloperView
{
    public class DeveloperViewItem
    {
        public string Name { get; set; }
        public Action ClickAction { get; set; }
    }
}

/*
 * Mutable property bag whose every property can be reassigned; the Obsolete attribute makes each
 * use compile with a warning pointing to MorePageItem.
 */
using System;

namespace de.bravavex.vellania.dd.SharedUI.More
{
    [Obsolete("Use MorePageItem")]
    public class MoreTableViewCellModel
    {
        /// <summary>
        /// Only this property starts true; the others keep their type defaults.
        /// </summary>
        public bool ArrowVisible { get; set; } = true;
        public bool HasIcon { get; set; }
        public string CellLabel { get; set; }
        public SettingsMenuIdentifier Identifier { get; set; }
        public string IconSource { get; set; }
        public string Reference { get; set; }
    }
}

/*
 * Identifies the entries of the settings menu; entries marked Obsolete still compile but make the
 * compiler warn wherever they are used.
 */
using System;

namespace de.bravavex.vellania.dd.SharedUI.More
{
    public enum SettingsMenuIdentifier
    {
        LOGIN,
        MYPROFILE,
        ACCOUNTBALANCE,
        ACHIEVEMENT,
        HELP,
        /// <summary>
        /// Obsolete members stay declared, so the implicit numeric values of every later member
        /// keep their positions.
        /// </summary>
        [Obsolete]
        SUPPORT,
        NOTIFICATION,
        [Obsolete]
        PRIVACYPOLICY,
        [Obsolete]
        TERMOFUSE,
        [Obsolete]
        REGISTERTERMSOFUSE,
        OPENSOURCELICENCE,

        [Obsolete]
        IMPRINT,
        DEVELOPERVIEW,
        APPSPECIFIC1,
        APPSPECIFIC2,
        APPSPECIFIC3,
        APPSPECIFIC4,
        APPSPECIFIC5,
        LEGALTEXT,
        PASSWORD,
        DataReport,
        DeleteAccount,
        LogoutAll,
        LOGOUT,
        GeoAreaSelection,
        SHARE
    }
}

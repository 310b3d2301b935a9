/*
 * Maps a post type to its UI presentation: image file names for the active and inactive
 * create-category buttons, a display name, a theme color and a German description text. Images and
 * colors are fixed switch tables. Names come from ClientPost.PostTypeEnumToName, while
 * PostTypeValueFeatureHelper sets the static ClientPost name texts from features. A type missing
 * from a table, such as NEWS_ITEM, makes the image and color methods throw ArgumentException. The
 * description method falls back to a default text instead.
 */
using de.bravavex.vellania.dd.SharedComponents.FeatureManagement;
using DorfFunkShared.UI;
using IO.Swagger.Model;
using Xamarin.Forms;

namespace DorfFunkShared.Shared.Util
{
    public static class PostTypeExtensions
    {
        /// <summary>
        /// Both image methods cover the same six types. A new post type needs a case here, in
        /// GetInactiveImage and in GetColor, or those calls throw.
        /// </summary>
        public static string GetActiveImage(this ClientPost.PostTypeEnum postType)
        {
            return postType switch
            {
                ClientPost.PostTypeEnum.GOSSIP => "btn_create_category_gossip_active.png",
                ClientPost.PostTypeEnum.OFFER => "btn_create_category_offer_active.png",
                ClientPost.PostTypeEnum.SEEKING => "btn_create_category_seeking_active.png",
                ClientPost.PostTypeEnum.HAPPENING => "btn_create_category_events_active.png",
                ClientPost.PostTypeEnum.SUGGESTION => "btn_create_category_suggestions_active.png",
                ClientPost.PostTypeEnum.SPECIAL_POST => "btn_create_category_dorfhelfer_active.png",
                _ => throw new System.ArgumentException($"No active image available for post type {postType}", nameof(postType))
            };
        }

        public static string GetInactiveImage(this ClientPost.PostTypeEnum postType)
        {
            return postType switch
            {
                ClientPost.PostTypeEnum.GOSSIP => "btn_create_category_gossip_inactive.png",
                ClientPost.PostTypeEnum.OFFER => "btn_create_category_offer_inactive.png",
                ClientPost.PostTypeEnum.SEEKING => "btn_create_category_seeking_inactive.png",
                ClientPost.PostTypeEnum.HAPPENING => "btn_create_category_events_inactive.png",
                ClientPost.PostTypeEnum.SUGGESTION => "btn_create_category_suggestions_inactive.png",
                ClientPost.PostTypeEnum.SPECIAL_POST => "btn_create_category_dorfhelfer_inactive.png",
                _ => throw new System.ArgumentException($"No inactive image available for post type {postType}", nameof(postType))
            };
        }

        /// <summary>
        /// Throws when ClientPost.PostTypeEnumToName yields null or an empty string, so callers
        /// never get an empty label. Otherwise the mapping is called a second time to produce the
        /// result.
        /// </summary>
        public static string GetName(this ClientPost.PostTypeEnum postType)
        {
            if (string.IsNullOrEmpty(ClientPost.PostTypeEnumToName(postType)))
            {
                throw new System.ArgumentException($"No name available for post type {postType}", nameof(postType));
            }
            return ClientPost.PostTypeEnumToName(postType);
        }

        /// <summary>
        /// Same check and same source as GetName, so it returns the same text.
        /// </summary>
        public static string GetItemName(this ClientPost.PostTypeEnum postType)
        {
            if (string.IsNullOrEmpty(ClientPost.PostTypeEnumToName(postType)))
            {
                throw new System.ArgumentException($"No name available for post type {postType}", nameof(postType));
            }
            return ClientPost.PostTypeEnumToName(postType);
        }

        /// <summary>
        /// Reads each color by key from Application.Current.Resources at call time, so it needs a
        /// running application whose resources hold every key. A missing key or a value that is not
        /// a Color throws.
        /// </summary>
        public static Color GetColor(this ClientPost.PostTypeEnum postType)
        {
            return postType switch
            {
                ClientPost.PostTypeEnum.GOSSIP => (Color)Application.Current.Resources["ddGossip"],
                ClientPost.PostTypeEnum.HAPPENING => (Color)Application.Current.Resources["ddHappening"],
                ClientPost.PostTypeEnum.OFFER => (Color)Application.Current.Resources["ddOffer"],
                ClientPost.PostTypeEnum.SEEKING => (Color)Application.Current.Resources["ddSeeking"],
                ClientPost.PostTypeEnum.SUGGESTION => (Color)Application.Current.Resources["ddSuggestion"],
                ClientPost.PostTypeEnum.SPECIAL_POST => (Color)Application.Current.Resources["ddSpecialPost"],
                _ => throw new System.ArgumentException($"No color available for post type {postType}", nameof(postType))
            };
        }

        public static string GetDescription(this ClientPost.PostTypeEnum postType)
        {
            // Never throws for an unknown type: such types, and GOSSIP itself, get the same text.
            // The SUGGESTION text is chosen by a feature flag checked on every call. The
            // SPECIAL_POST text embeds GetName, so it throws when that name is empty.
            return postType switch
            {
                ClientPost.PostTypeEnum.OFFER => "Biete eine Mitfahrgelegenheit, Werkzeug oder gleich dein handwerkliches Geschick an…",
                ClientPost.PostTypeEnum.HAPPENING => "Du planst die Party des Jahres oder den nächsten Flohmarkt? Mach deine Nachbarschaft darauf aufmerksam!",
                ClientPost.PostTypeEnum.SEEKING => "Wer suchet, der findet: Ob Werkzeug, Mitfahrgelegenheit oder Nachbarschaftshilfe…",
                ClientPost.PostTypeEnum.SUGGESTION => !FeatureManager.IsFeatureEnabled("DorfFunkFeatures.SuggestionStatus")
                    ? "Du sprühst vor Ideen? Melde deiner Gemeinde einen Vorschlag, Wunsch oder Mangel…"
                    : "Teile deinen Vorschlag, Wunsch oder Mangel mit der Gemeindeverwaltung…",
                ClientPost.PostTypeEnum.SPECIAL_POST => $"Im Kanal “{postType.GetName()}” kannst du deiner Umgebung Hilfe anbieten oder selbst nach Unterstützung fragen.",
                ClientPost.PostTypeEnum.GOSSIP =>
                "Von kurzen Fragen bis zu Gesprächen mit ordentlich Tiefgang…",
                _ => "Von kurzen Fragen bis zu Gesprächen mit ordentlich Tiefgang…"
            };
        }
    }
}

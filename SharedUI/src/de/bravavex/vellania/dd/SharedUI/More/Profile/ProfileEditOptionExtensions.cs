/*
 * Maps each profile photo option to the German label shown for it, through an extension method.
 */
namespace de.bravavex.vellania.dd.SharedUI.More.Profile
{
    static class ProfileEditOptionExtensions
    {
        public static string GetText(this ProfileEditOption profileEditOption)
        {
            switch (profileEditOption)
            {
                case ProfileEditOption.DELETEPHOTO:
                    return "Foto entfernen";
                case ProfileEditOption.TAKEAPHOTO:
                    return "Foto aufnehmen";
                case ProfileEditOption.PHOTOGALLERY:
                    return "Foto auswählen";
                // Any other option, including an undefined value cast to the enum, yields an empty
                // string instead of throwing.
                default:
                    return "";
            }
            
        }
    }
}

/*
 * Profile photo edit choices: delete it, pick from gallery, or take one.
 */
namespace de.bravavex.vellania.dd.SharedUI.More.Profile
{
    enum ProfileEditOption
    {
        DELETEPHOTO,
        PHOTOGALLERY,
        TAKEAPHOTO
    }
}

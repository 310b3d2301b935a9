/*
 * Who may see group content; values start at 1, not 0.
 */
namespace DorfFunkShared.Services.Group.Model
{
    public enum ContentVisibility
    {
        Anyone = 1,
        SameHomeArea = 2,
        Members = 3
    }
}

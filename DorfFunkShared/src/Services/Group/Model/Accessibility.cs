/*
 * Group join policies; values start at 1, so 0 has no name.
 */
namespace DorfFunkShared.Services.Group.Model
{
    public enum Accessibility
    {
        Public = 1,
        ApprovalRequired = 2
    }
}

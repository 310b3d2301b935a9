/*
 * Platform hook whose Get returns a base URL string.
 */
namespace de.bravavex.vellania.dd.SharedUI.More.Information
{
    public interface IBaseUrl
    {
        string Get();
    }
}

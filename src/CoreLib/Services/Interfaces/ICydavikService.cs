/*
 * Contract for looking up a site of type T by its name.
 */
namespace CoreLib.Services.Interfaces
{
    public interface ICydavikService<T>
    {
        T GetSite (string name);
    }
}

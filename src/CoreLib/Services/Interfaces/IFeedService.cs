/*
 * Fetches one page of a section's feed. Pages count from 1, with 15 items each by default.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CoreLib.Services.Interfaces
{
    public interface IFeedService<T>
    {
        Task<List<T>> GetFeed (Site site, string section, int pageIndex = 1, int pageSize = 15);
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using CoreLib.Services.Interfaces;

namespace CoreLib.Services
{
    /// <summary>
    /// The site list is read once per instance, on the first GetSite call, and kept for later
    /// calls.
    /// </summary>
    public class CydavikService : ICydavikService<Site>
    {
        List<Site> sites;

        /// <summary>
        /// Get a website from the site list shipped with CoreLib (sites.json)
        /// </summary>
        /// <param name="name">"Talviren", in any case</param>
        /// <returns>The website, or null when the list has none of that name</returns>
        public Site GetSite (string name) {
            if (sites == null) {
                // The resource must be named exactly "sites.json". An unknown name gives a null
                // stream, and the StreamReader constructor then throws.
                using (var reader = new StreamReader(typeof(CydavikService).Assembly.GetManifestResourceStream("sites.json")))
                    sites = JsonConvert.DeserializeObject<List<Site>>(reader.ReadToEnd());
            }
            // The match is ordinal and ignores case, so "talviren" and "Talviren" find the same
            // site. When names repeat, the first one wins.
            return sites.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));
        }
    }
}

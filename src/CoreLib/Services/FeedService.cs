/*
 * Fetches one page of a site's section feed over HTTP and turns the JSON reply into a list of
 * articles. GetFeed builds the request URL from the site's base URL, the section and the paging
 * values, and sends it through one shared HttpClient. On a success status it passes the body to
 * ParseFeed, which picks the JSON property that holds the items for that section and converts that
 * property's value into articles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using CoreLib.Services.Interfaces;

namespace CoreLib.Services
{
    public class FeedService : IFeedService<Article>
    {
        /// <summary>
        /// Static, so every FeedService instance and every call reuses the same client.
        /// </summary>
        static readonly HttpClient httpClient = new HttpClient();

        /// <summary>
        /// Get articles from a supplied website based on the specified section
        /// </summary>
        /// <param name="site">Website to retrieve articles from</param>
        /// <param name="section">"columnists"</param>
        /// <returns>Collection of articles from specified website</returns>
        public async Task<List<Article>> GetFeed (Site site, string section, int pageIndex = 1, int pageSize = 15) {
            try {
                // With section "videos", pageIndex 2 and pageSize 15 this yields
                // "/api/videos/?PageSize=15&PageIndex=2&token=…", which is added after site.Url;
                // no value is URL-encoded.
                string urlParameters = @"/api/" + section + @"/" + $@"?PageSize={pageSize}&PageIndex={pageIndex}&token=YOUR_API_TOKEN";
                string url = site.Url + urlParameters;
                HttpResponseMessage response = await httpClient.GetAsync(url);
                if (response.IsSuccessStatusCode) {
                    string data = await response.Content.ReadAsStringAsync ();
                    return ParseFeed(data, section);
                }
                else{
                    // A failing status code returns null instead of throwing, so callers must
                    // check for null.
                    return null;
                }
            }
            catch (Exception) {
                // Network errors and parse errors from ParseFeed reach the caller unchanged.
                throw;
            }
        }

        /// <summary>
        /// Parse returned JSON from an API query
        /// </summary>
        /// <param name="data">JSON string returned from the API</param>
        /// <param name="section">data/columnists</param>
        List<Article> ParseFeed (string data, string section) {
            try {
                string jsonNode = string.Empty;
                // Any section not listed leaves jsonNode as an empty string.
                switch (section)
                {
                    case "notebook":
                    case "columnists":
                    case "homepage":
                        jsonNode = "Articles";
                        break;
                    case "tipsheet":
                        jsonNode = "Posts";
                        break;
                    case "videos":
                        jsonNode = "Videos";
                        break;
                }
                var posts = JsonConvert.DeserializeObject<JObject>(data);
                // If the chosen property is absent, SelectToken returns null and this call throws.
                return posts.SelectToken(jsonNode).ToObject<List<Article>>();
            }
            catch (Exception){
                throw;
            }
        }
    }
}

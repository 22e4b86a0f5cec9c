/*
 * Plain data classes for a site, its sections and about links, and for feed articles with their
 * author. CydavikService fills Site and its lists by deserializing JSON.
 */
using System;
using System.Collections.Generic;

namespace CoreLib
{
    public class Site
    {
        public string Name { get; set; }
        public string Url { get; set; }
        public List<Section> Sections { get; set; }
        public List<AboutLink> AboutLinks { get; set; }
    }

    public class Section
    {
        public string Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// AppShell gives each section's flyout entry this route, which is reached as
        /// //root/{Route}.
        /// </summary>
        public string Route { get; set; }
    }

    public class AboutLink
    {
        public string Title { get; set; }
        public string Url { get; set; }
    }

    public class Article
    {
        public string Title { get; set; }
        public string Url { get; set; }
        public string Image { get; set; }
        public string VipImage { get; set; }
        public bool IsVip { get; set; }
        public DateTime PublishedDate { get; set; }
        public Author Author { get; set; }
    }

    public class Author
    {
        public string Name { get; set; }
    }

    public enum SystemObjectType
    {
    }
}

using System.Collections.Generic;

namespace TelmeZo.Models
{
    /// <summary>
    /// A help topic as the help API returns it; the list call leaves Sections empty, the topic
    /// call fills them.
    /// </summary>
    public class HelpTopic
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public List<Section> Sections { get; set; }
    }

    /// <summary>
    /// One titled block of a help topic; its content is HTML.
    /// </summary>
    public class Section
    {
        public string Title { get; set; }
        public string HtmlContent { get; set; }
    }
}

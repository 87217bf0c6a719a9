using System;
using AlmeTix.Shared.CmsContent.Models;

namespace AlmeTix.Shared.CmsContent.Service
{
    /// <summary>
    /// The CMS service's answer to a content request: the page body (null when only the timestamp
    /// was asked for) and when the page last changed.
    /// </summary>
    public class CmsContentResponse
    {
        public CmsBody Body { get; set; }
        public DateTimeOffset? LastChanged { get; set; }
    }
}

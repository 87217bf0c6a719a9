using System;

namespace AlmeTix.Shared.Helpers
{
    public static class StringHelper
    {
        /// <summary>
        /// The item number and option number an add-to-bag link carries in its query, under
        /// parameters whose names start with "item" and "option" ("?itemNumber=123-456&amp;option=01");
        /// null for a part the link does not give.
        /// </summary>
        public static (string itemNumber, string optionNumber) GetItemDetailsFromUrl(string url)
        {
            string itemNumber = null, optionNumber = null;
            var queryStart = url?.IndexOf('?') ?? -1;
            if (queryStart < 0)
                return (null, null);

            foreach (var pair in url.Substring(queryStart + 1).Split('&'))
            {
                var parts = pair.Split(new[] { '=' }, 2);
                if (parts.Length != 2)
                    continue;
                var value = Uri.UnescapeDataString(parts[1]);
                if (itemNumber == null && parts[0].StartsWith("item", StringComparison.OrdinalIgnoreCase))
                    itemNumber = value;
                else if (optionNumber == null && parts[0].StartsWith("option", StringComparison.OrdinalIgnoreCase))
                    optionNumber = value;
            }
            return (itemNumber, optionNumber);
        }
    }
}

/*
 * Turns each help section's HTML into a styled list row with clickable phone, email and store
 * finder links. GetView passes the HTML through TidyUpHtmlContent, renders it with Html.FromHtml,
 * and then adds spans to the rendered text. AddStoreLocatorLink makes the store finder text
 * clickable, and AddBulletTextAlignment indents bullet paragraphs. Both span steps search the
 * rendered text for markers that the tidy-up step planted (the storeFinderLink text and
 * BulletChar), so those three must stay in step.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Android.Content;
using Android.Text;
using Android.Text.Method;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using Next.Droid.Helpers;
using TelmeZo.Infrastructure;
using TelmeZo.Models;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Models;
using DroidView = Android.Views.View;

namespace Next.Droid.Adapters.Help
{
    public class HelpTopicSectionsAdapter : BaseAdapter<Section>
    {
        LayoutInflater inflator;
        public List<Section> Sections;

        public override int Count => Sections.Count;
        public override bool HasStableIds => false;
        public override Section this[int position] => Sections[position];

        public HelpTopicSectionsAdapter(Context context, List<Section> sections)
        {
            this.Sections = sections;
            this.inflator = context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater;
        }

        public override DroidView GetView(int position, DroidView convertView, ViewGroup parent)
        {
            convertView ??= inflator.Inflate(Resource.Layout.itemlayout_help_topic_section, parent, false);            

            var headerTextView = convertView.FindViewById<TextView>(Resource.Id.textview_help_topic_section_header);
            headerTextView.Text = Sections[position].Title;

            var contentTextView = convertView.FindViewById<TextView>(Resource.Id.textview_help_topic_section_content);
            
            string tidiedUpHtmlContent = TidyUpHtmlContent(Sections[position].HtmlContent);
            SpannableString fromHtmlSpannableString = new SpannableString(Html.FromHtml(tidiedUpHtmlContent.Trim()));
            // Both span steps search the rendered text, not the HTML, for their positions. Spans
            // leave the characters unchanged, so each step still finds its positions after the
            // other has run.
            SpannableString spanWithStoreLocatorLinkAdded = AddStoreLocatorLink(fromHtmlSpannableString, tidiedUpHtmlContent);
            SpannableString spanWithBulletLists = AddBulletTextAlignment(spanWithStoreLocatorLinkAdded, tidiedUpHtmlContent);

            contentTextView.TextFormatted = spanWithBulletLists;
            // LinkMovementMethod routes taps to the tel: and mailto: anchors and to the store
            // finder ClickableSpan; without it the links show but taps do nothing.
            contentTextView.MovementMethod = LinkMovementMethod.Instance;

            return convertView;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// Removes tel clicktocall icon from section content as icon not supported on android (html img)
        /// Fixes phone number links (wraps in a href = tel: )
        /// </summary>
        /// <param name="htmlContent"></param>
        /// <returns></returns>
        private string TidyUpHtmlContent(string htmlContent)
        {
            // Firstly remove the "click to call" icon. 
            htmlContent = htmlContent.Replace("<img src=\"/Images/structural/help/clickToCall.png\" alt=\"Click to call\" />", "");
            // Each replacement needs the leading space, and it wraps the number in a tel: anchor
            // whose target drops the spaces. For example, " 0300 000 0001" becomes an anchor to
            // tel:03000000001 that shows the spaced form. Inside the new anchor the number follows
            // '>' rather than a space, so no later replacement wraps it again.
            htmlContent = htmlContent.Replace(" 0300 000 0001", " <a href=\"tel:03000000001\">0300 000 0001</a>");
            htmlContent = htmlContent.Replace(" 0300 000 0002", " <a href=\"tel:03000000002\">0300 000 0002</a>");
            htmlContent = htmlContent.Replace(" 0300 000 0003", " <a href=\"tel:03000000003\">0300 000 0003</a>");
            htmlContent = htmlContent.Replace(" 0800 0000004", " <a href=\"tel:08000000004\">0800 0000004</a>");
            htmlContent = htmlContent.Replace(" 0800 000 0004", " <a href=\"tel:08000000004\">0800 000 0004</a>");
            htmlContent = htmlContent.Replace(" 0300 000 0005", " <a href=\"tel:03000000005\">0300 000 0005</a>");
            htmlContent = htmlContent.Replace(" 0300 000 0006", " <a href=\"tel:03000000006\">0300 000 0006</a>");
            htmlContent = htmlContent.Replace(" 0300 000 0007", " <a href=\"tel:03000000007\">0300 000 0007</a>");
            htmlContent = htmlContent.Replace(" 0300 000 0008", " <a href=\"tel:03000000008\">0300 000 0008</a>");
            htmlContent = htmlContent.Replace(" 0800 00 000 04", " <a href=\"tel:08000000004\">0800 00 000 04</a>");
            htmlContent = htmlContent.Replace(" 0300 000 0009", " <a href=\"tel:03000000009\">0300 000 0009</a>");
            htmlContent = htmlContent.Replace(" 0300 000 0010", " <a href=\"tel:03000000010\">0300 000 0010</a>");
            htmlContent = htmlContent.Replace(" 0300 000 0011", " <a href=\"tel:03000000011\">0300 000 0011</a>");
            htmlContent = htmlContent.Replace(" 1800000012", " <a href=\"tel:1800000012\">1800000012</a>");
            // Swaps the store locator anchor for its bare text so Html.FromHtml makes no URL span
            // for it. AddStoreLocatorLink later finds that text and attaches a ClickableSpan.
            htmlContent = htmlContent.Replace("<a href=\"/storelocator\">Use our Store Finder</a>", storeFinderLink);

            // List items become paragraphs that open with BulletChar (bold except in "num" items)
            // and close with a newline. AddBulletTextAlignment starts each indent at a bullet and
            // ends it at the next newline.
            htmlContent = htmlContent.Replace("<li>", "<p><b>" + BulletChar + "</b> ");
            htmlContent = htmlContent.Replace("<li class=\"num\">", "<p>" + BulletChar + " ");
            htmlContent = htmlContent.Replace("</li>", "\n</p>");
            htmlContent = htmlContent.Replace("<ul", "<p");
            htmlContent = htmlContent.Replace("</ul", "</p");
            htmlContent = removeLastInstanceOf(htmlContent, "<p>");
            htmlContent = removeLastInstanceOf(htmlContent, "</p>");
            htmlContent = htmlContent.Replace("&#163;", "£");
            htmlContent = correctEmailHrefs.Replace(htmlContent, "mailto:");

            return htmlContent;
        }

        /// <summary>
        /// Cuts out only the last ordinal match, so removing "&lt;p&gt;" from
        /// "a&lt;p&gt;b&lt;p&gt;c" gives "a&lt;p&gt;bc". With no match the input is returned
        /// unchanged.
        /// </summary>
        private string removeLastInstanceOf(string from, string toRemove)
        {
            int index = from.LastIndexOf(toRemove, System.StringComparison.Ordinal);
            if (index >= 0)
            {
                return from.Substring(0, index) + from.Substring(index + toRemove.Length);
            }
            return from;
        }

        /// <summary>
        /// LeadingMarginSpanStandard(20, 70) indents a bullet paragraph's first line by 20 pixels
        /// and its wrapped lines by 70, so wrapped text clears the bullet. The htmlContent argument
        /// is replaced by the rendered text because span positions index that text.
        /// </summary>
        private SpannableString AddBulletTextAlignment(SpannableString spanString, string htmlContent)
        {
            htmlContent = spanString.ToString();

            int currentBulletIndex = 0;

            // Keep going until we run out of bullets
            while (htmlContent.IndexOf(BulletChar, currentBulletIndex) > 0)
            {
                // For example, in "Intro\n• One\n• Two" the first span covers indices 6 to 11,
                // ending at the newline. The next search starts from that newline and finds the
                // second bullet, whose span runs to the end (17) because no newline follows.
                int startOfBulletText = htmlContent.IndexOf(BulletChar, currentBulletIndex);
                int endOfBulletText = htmlContent.IndexOf('\n', startOfBulletText);

                if (endOfBulletText == -1)
                {
                    endOfBulletText = htmlContent.Length;
                }

                spanString.SetSpan(new Android.Text.Style.LeadingMarginSpanStandard(20, 70), startOfBulletText, endOfBulletText, 0);

                currentBulletIndex = endOfBulletText;
            }

            return spanString;
        }

        /// <summary>
        /// The span goes on the first occurrence of the text in the rendered string.
        /// ExclusiveExclusive keeps text inserted at either edge out of the link.
        /// </summary>
        private SpannableString AddStoreLocatorLink(SpannableString spanString, string htmlContent)
        {
            if (htmlContent.Contains(storeFinderLink))
            {
                var nextClickableSpan = new NextClickableSpan();
                nextClickableSpan.Click += StoreLocatorSpan_Click;

                // To update the span with the full link, we need to find where it is in the adjusted string.
                var spanStart = spanString.ToString().IndexOf(
                    storeFinderLink,
                    System.StringComparison.Ordinal);
                spanString.SetSpan(
                    nextClickableSpan,
                    spanStart,
                    spanStart + storeFinderLink.Length,
                    SpanTypes.ExclusiveExclusive);
            }
            return spanString;
        }

        private void StoreLocatorSpan_Click(View obj)
        {
            MessageHub.Current.PublishAsync(new StoreLocatorMessage());
        }

        /// <summary>
        /// Matches the empty position just after href=" when the value reaches an @ with no quote
        /// or colon before it. Replacing that match inserts mailto:, so href="name@host" becomes
        /// href="mailto:name@host", and a value already holding mailto: is left alone.
        /// </summary>
        Regex correctEmailHrefs = new Regex("(?<=href=\")(?=[^\":@]*@[^\"@]*\")", RegexOptions.IgnoreCase);
        static char BulletChar = '•';
        string storeFinderLink = "Use our Store Finder";
    }

    /// <summary>
    /// Bridges ClickableSpan's callback to the Click delegate; a tap with no handler set does
    /// nothing.
    /// </summary>
    public class NextClickableSpan : ClickableSpan
    {

        public System.Action<DroidView> Click;

        public override void OnClick(DroidView widget)
        {
            Click?.Invoke(widget);
        }
    }
}

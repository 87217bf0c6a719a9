/*
 * Data holder for one keyed entry that pairs a display title with a value.
 */
namespace Catalogue.Entities.SofasBedsChairs
{
  public class Content
  {
    public string Key { get; set; }
    public string Title { get; set; }
    public string Value { get; set; }
  }
}

/*
 * Code-behind for a XAML page whose constructor only builds its markup-defined UI.
 */
namespace AlmeTix.Shared.Homepage
{
    public partial class HomepagePage
    {
        public HomepagePage()
        {
            InitializeComponent();
        }
    }
}

#pragma warning disable CS1591

namespace AlmeTix.Shared.Pdp {
    
    
    /// <summary>
    ///     A simple view to render the product code property on the PDP.
    /// </summary>
    public partial class ProductCodeView : global::Xamarin.Forms.ContentView {
        
        public ProductCodeView() {
            InitializeComponent();
        }
    }
}
#pragma warning restore CS1591

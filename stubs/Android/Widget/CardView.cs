// Stand-in for AndroidX.CardView.Widget.CardView: a frame around a tile's views.
using Android.Content;

namespace AndroidX.CardView.Widget
{
    public partial class CardView : Android.Widget.FrameLayout
    {
        public CardView(Context context) : base(context) { }
    }
}

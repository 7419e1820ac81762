// Stand-in for AndroidX StaggeredGridLayoutManager: rows are laid out by the RecyclerView stand-in, the span count is kept.
namespace AndroidX.RecyclerView.Widget
{
    public partial class StaggeredGridLayoutManager : RecyclerView.LayoutManager
    {
        public const int Vertical = 1, Horizontal = 0;
        public StaggeredGridLayoutManager(int spanCount, int orientation) { SpanCount = spanCount; Orientation = orientation; }
        public int SpanCount { get; set; }
        public int Orientation { get; set; }
    }
}

// Stand-in for AndroidX RecyclerView: the obsolete ViewHolder.Position (the layout position).
namespace AndroidX.RecyclerView.Widget
{
    public partial class RecyclerView
    {
        public abstract partial class ViewHolder
        {
            [System.Obsolete("Use LayoutPosition or AdapterPosition")]
            public int Position => LayoutPosition;
        }
    }
}

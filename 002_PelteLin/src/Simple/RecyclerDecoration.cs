/*
 * Puts a fixed bottom gap under every list item, the last one included.
 */
using Android.Graphics;
using Android.Views;
using AndroidX.RecyclerView.Widget;

namespace PelteLin.Simple
{
    /// <summary>
    /// 목록 항목 사이에 간격(px)을 둔다.
    /// </summary>
    public class RecyclerDecoration : RecyclerView.ItemDecoration
    {
        private readonly int mDivHeight;

        public RecyclerDecoration(int divHeight)
        {
            mDivHeight = divHeight;
        }

        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
            // The base call resets the rect, so only Bottom is non-zero: with 16, each item gets
            // 16 px below and none elsewhere.
            base.GetItemOffsets(outRect, view, parent, state);
            outRect.Bottom = mDivHeight;
        }
    }
}

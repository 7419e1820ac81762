using Android.Views;
using AndroidX.RecyclerView.Widget;

namespace PelteLin.Simple
{
    /// <summary>
    /// 목록 항목을 길게 누르면 그 항목의 ViewHolder를 화면(IOnLongClickListener)에 넘긴다.
    /// </summary>
    public class LongClickListenerHelper : Java.Lang.Object, View.IOnLongClickListener
    {
        private readonly RecyclerView.ViewHolder mViewHolder;
        private readonly IOnLongClickListener mListener;

        public LongClickListenerHelper(RecyclerView.ViewHolder viewHolder, IOnLongClickListener listener)
        {
            mViewHolder = viewHolder;
            mListener = listener;
        }

        public bool OnLongClick(View v)
        {
            mListener?.OnLongClick(mViewHolder);
            return true;
        }
    }
}

/*
 * Routes a row's long press to an IOnLongClickListener and hands it the row's ViewHolder instead
 * of the view. This lets the listener read the row's current adapter position.
 */
using Android.Views;
using AndroidX.RecyclerView.Widget;

namespace PelteLin.Simple
{
    /// <summary>
    /// 항목 뷰의 길게 누르기를 IOnLongClickListener.OnLongClick(holder) 로 넘긴다.
    /// </summary>
    public class LongClickListenerHelper : Java.Lang.Object, View.IOnLongClickListener
    {
        private readonly RecyclerView.ViewHolder mHolder;
        private readonly IOnLongClickListener mListener;

        public LongClickListenerHelper(RecyclerView.ViewHolder holder, IOnLongClickListener listener)
        {
            mHolder = holder;
            mListener = listener;
        }

        public bool OnLongClick(View v)
        {
            mListener?.OnLongClick(mHolder);
            // Always consumes the long press, even with no listener, so no click follows it.
            return true;
        }
    }
}

using AndroidX.RecyclerView.Widget;

namespace PelteLin.Simple
{
    /// <summary>
    /// 목록 항목 길게 누르기를 화면에 알린다.
    /// </summary>
    public interface IOnLongClickListener
    {
        void OnLongClick(RecyclerView.ViewHolder holder);
    }
}

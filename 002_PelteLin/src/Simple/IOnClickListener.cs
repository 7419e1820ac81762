using AndroidX.RecyclerView.Widget;

namespace PelteLin.Simple
{
    /// <summary>
    /// 목록 항목 클릭을 화면에 알린다.
    /// </summary>
    public interface IOnClickListener
    {
        void OnClick(RecyclerView.ViewHolder holder);
    }
}

namespace PelteLin.Simple
{
    /// <summary>
    /// 끌어서 순서 바꾸기/밀어서 지우기를 받는 어댑터.
    /// </summary>
    public interface IItemTouchHelperAdapter
    {
        bool OnItemMove(int fromPosition, int toPosition);
        void OnItemDismiss(int position);
    }
}

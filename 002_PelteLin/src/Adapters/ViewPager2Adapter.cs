/*
 * FragmentStateAdapter over a list of fragments it keeps itself. AddFragment appends and Clear
 * empties the list, and both then call NotifyDataSetChanged. CreateFragment returns the stored
 * instance at a position rather than building a new one, and GetItem is its bounds-checked form
 * for callers.
 */
using System;
using System.Collections.Generic;
using AndroidX.Fragment.App;
using AndroidX.ViewPager2.Adapter;
using PelteLin.Common;

namespace PelteLin.Adapters
{
    /// <summary>
    /// Pages of the main dashboard: one fragment a group, in the order they were added.
    /// </summary>
    public class ViewPager2Adapter : FragmentStateAdapter
    {
        /// <summary>
        /// Order of adding is page order.
        /// </summary>
        private List<Fragment> mFragmentList = new List<Fragment>();

        public ViewPager2Adapter(FragmentActivity activity) : base(activity)
        {
        }

        public override int ItemCount
        {
            get { return mFragmentList.Count; }
        }

        public override Fragment CreateFragment(int position)
        {
            // No bounds check; ViewPager2 asks only for positions below ItemCount.
            return mFragmentList[position];
        }

        /// <summary>
        /// The fragment of a page, or null when there is no such page.
        /// </summary>
        public Fragment GetItem(int position)
        {
            try
            {
                // A negative or too-large position gives null instead of throwing.
                if (position >= 0 && position < mFragmentList.Count)
                    return mFragmentList[position];
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }

            return null;
        }

        public void AddFragment(Fragment fragment, string title)
        {
            try
            {
                mFragmentList.Add(fragment);
                NotifyDataSetChanged();
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        public void Clear()
        {
            try
            {
                mFragmentList.Clear();
                NotifyDataSetChanged();
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }
    }
}
